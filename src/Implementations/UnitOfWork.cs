/*
 * Owns a single open SQLite connection built from the DefaultConnection connection string and
 * hands out typed repositories that all run on it. Each repository property builds a fresh
 * Repository on every read, which is cheap because table and column data are cached per type.
 * Transactions are started through Begin and must be passed explicitly into repository calls.
 * Commit and Rollback act on the one most recently begun.
 */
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
            // Opened once here and kept open until Dispose, so every repository and custom query
            // shares it.
            _connection.Open();
        }

        public IRepository<Libraries> LibraryRepository => Create<Libraries>();
        public IRepository<Menus> MenuRepository => Create<Menus>();
        public IRepository<RolePermissions> RolePermissionsRepository => Create<RolePermissions>();
        public IRepository<Roles> RolesRepository => Create<Roles>();
        public IRepository<Users> UsersRepository => Create<Users>();
        public IRepository<Contacts> ContactsRepository => Create<Contacts>();
        public IRepository<Appointments> AppointmentsRepository => Create<Appointments>();
        public IRepository<Categories> CategoryRepository => Create<Categories>();
        public IRepository<FieldSets> FieldSetRepository => Create<FieldSets>();
        public IRepository<Fields> FieldRepository => Create<Fields>();
        public IRepository<CategoryFieldSets> CategoryFieldSetRepository => Create<CategoryFieldSets>();
        public IRepository<CategoryFieldSetDetails> CategoryFieldSetDetailRepository => Create<CategoryFieldSetDetails>();
        public IRepository<Variants> VariantRepository => Create<Variants>();
        public IRepository<VariantOptions> VariantOptionsRepository => Create<VariantOptions>();
        public IRepository<CategoryVariants> CategoryVariantRepository => Create<CategoryVariants>();
        public IRepository<CategoryVariantOptions> CategoryVariantOptionRepository => Create<CategoryVariantOptions>();
        public IRepository<Products> ProductRepository => Create<Products>();
        public IRepository<ProductImages> ProductImageRepository => Create<ProductImages>();
        public IRepository<ProductSpecifications> ProductSpecificationRepository => Create<ProductSpecifications>();
        public IRepository<RelatedProducts> RelatedProductRepository => Create<RelatedProducts>();
        public IRepository<CategoryGroups> CategoryGroupRepository => Create<CategoryGroups>();
        public IRepository<CategoryGroupDetails> CategoryGroupDetailRepository => Create<CategoryGroupDetails>();
        public IRepository<BlogPosts> BlogPostsRepository => Create<BlogPosts>();
        public IRepository<Customers> CustomersRepository => Create<Customers>();
        public IRepository<Estimates> EstimatesRepository => Create<Estimates>();

        private IRepository<T> Create<T>() where T : class => new Repository<T>(_connection);

        /// <summary>
        /// Stores the new transaction for Commit, Rollback and Dispose. While it is pending,
        /// Microsoft.Data.Sqlite rejects commands on this connection that do not carry it, so pass
        /// the returned object to the repository overloads.
        /// </summary>
        public IDbTransaction Begin() => _transaction = _connection.BeginTransaction();

        /// <summary>
        /// Requires a prior Begin; otherwise _transaction is null and the call throws.
        /// </summary>
        public void Commit() => _transaction.Commit();

        public void Rollback() => _transaction.Rollback();

        /// <summary>
        /// Runs caller-written SQL and maps the rows onto any class T, not only the repository
        /// entity types.
        /// </summary>
        public IEnumerable<T> GetCustomList<T>(string sql) where T : class => _connection.Query<T>(sql);

        public IEnumerable<T> GetCustomList<T>(CommandDefinition cd) where T : class => _connection.Query<T>(cd);

        public void Dispose()
        {
            // The transaction may never have been begun, hence the null check. It is disposed
            // before the connection that owns it.
            _transaction?.Dispose();
            _connection.Dispose();
        }
    }
}
