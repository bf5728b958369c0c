using CYRAREL.SELNOVIA.Infrastructure.Interfaces;
using CYRAREL.SELNOVIA.Infrastructure.Models.Database;
using Dapper;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using System.Data;

namespace CYRAREL.SELNOVIA.Infrastructure.Implementations
{
    public class UnitOfWork : IUnitOfWork
    {
        private readonly SqliteConnection _connection;
        private IDbTransaction _transaction;

        public UnitOfWork(IConfiguration configuration)
        {
            _connection = new SqliteConnection(configuration.GetConnectionString("DefaultConnection"));
            _connection.Open();
        }

        public IRepository<Libraries> LibraryRepository => new Repository<Libraries>(_connection);
        public IRepository<Menus> MenuRepository => new Repository<Menus>(_connection);
        public IRepository<RolePermissions> RolePermissionsRepository => new Repository<RolePermissions>(_connection);
        public IRepository<Roles> RolesRepository => new Repository<Roles>(_connection);
        public IRepository<Users> UsersRepository => new Repository<Users>(_connection);
        public IRepository<Contacts> ContactsRepository => new Repository<Contacts>(_connection);
        public IRepository<Appointments> AppointmentsRepository => new Repository<Appointments>(_connection);
        public IRepository<Categories> CategoryRepository => new Repository<Categories>(_connection);
        public IRepository<FieldSets> FieldSetRepository => new Repository<FieldSets>(_connection);
        public IRepository<Fields> FieldRepository => new Repository<Fields>(_connection);
        public IRepository<CategoryFieldSets> CategoryFieldSetRepository => new Repository<CategoryFieldSets>(_connection);
        public IRepository<CategoryFieldSetDetails> CategoryFieldSetDetailRepository => new Repository<CategoryFieldSetDetails>(_connection);
        public IRepository<Variants> VariantRepository => new Repository<Variants>(_connection);
        public IRepository<VariantOptions> VariantOptionsRepository => new Repository<VariantOptions>(_connection);
        public IRepository<CategoryVariants> CategoryVariantRepository => new Repository<CategoryVariants>(_connection);
        public IRepository<CategoryVariantOptions> CategoryVariantOptionRepository => new Repository<CategoryVariantOptions>(_connection);
        public IRepository<Products> ProductRepository => new Repository<Products>(_connection);
        public IRepository<ProductImages> ProductImageRepository => new Repository<ProductImages>(_connection);
        public IRepository<ProductSpecifications> ProductSpecificationRepository => new Repository<ProductSpecifications>(_connection);
        public IRepository<RelatedProducts> RelatedProductRepository => new Repository<RelatedProducts>(_connection);
        public IRepository<CategoryGroups> CategoryGroupRepository => new Repository<CategoryGroups>(_connection);
        public IRepository<CategoryGroupDetails> CategoryGroupDetailRepository => new Repository<CategoryGroupDetails>(_connection);
        public IRepository<BlogPosts> BlogPostsRepository => new Repository<BlogPosts>(_connection);
        public IRepository<Customers> CustomersRepository => new Repository<Customers>(_connection);
        public IRepository<Estimates> EstimatesRepository => new Repository<Estimates>(_connection);

        public IDbTransaction Begin() => _transaction = _connection.BeginTransaction();

        public void Commit() => _transaction.Commit();

        public void Rollback() => _transaction.Rollback();

        public IEnumerable<T> GetCustomList<T>(string sql) where T : class => _connection.Query<T>(sql);

        public IEnumerable<T> GetCustomList<T>(CommandDefinition cd) where T : class => _connection.Query<T>(cd);

        public void Dispose()
        {
            _transaction?.Dispose();
            _connection.Dispose();
        }
    }
}
