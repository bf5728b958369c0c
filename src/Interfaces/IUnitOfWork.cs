/*
 * Declares a unit of work that exposes one IRepository per database entity, a transaction
 * lifecycle, and raw-SQL list queries mapped to any class. Callers begin a transaction, pass it to
 * the repository overloads that accept one, and then commit or roll back. It is IDisposable, so it
 * can be used in a using block.
 */
using Dapper;
using CYRAREL.SELNOVIA.Infrastructure.Models.Database;
using System;
using System.Collections.Generic;
using System.Data;

namespace CYRAREL.SELNOVIA.Infrastructure.Interfaces
{
    public interface IUnitOfWork : IDisposable
    {
        /// <summary>
        /// Begin hands out the IDbTransaction that repository overloads accept. Commit and Rollback
        /// take no argument, so the unit of work must keep track of the current transaction itself.
        /// </summary>
        IDbTransaction Begin();
        void Commit();
        void Rollback();

        /// <summary>
        /// GetCustomList maps query rows to any class T, for results that do not belong to a single
        /// repository's entity.
        /// </summary>
        IEnumerable<T> GetCustomList<T>(string sql) where T : class;
        IEnumerable<T> GetCustomList<T>(CommandDefinition cd) where T : class;
        IRepository<Libraries> LibraryRepository { get; }
        IRepository<Menus> MenuRepository { get; }
        IRepository<RolePermissions> RolePermissionsRepository { get; }
        IRepository<Roles> RolesRepository { get; }
        IRepository<Users> UsersRepository { get; }
        IRepository<Contacts> ContactsRepository { get; }
        IRepository<Appointments> AppointmentsRepository { get; }
        IRepository<Categories> CategoryRepository { get; }
        IRepository<FieldSets> FieldSetRepository { get; }
        IRepository<Fields> FieldRepository { get; }
        IRepository<CategoryFieldSets> CategoryFieldSetRepository { get; }
        IRepository<CategoryFieldSetDetails> CategoryFieldSetDetailRepository { get; }
        IRepository<Variants> VariantRepository { get; }
        IRepository<VariantOptions> VariantOptionsRepository { get; }
        IRepository<CategoryVariants> CategoryVariantRepository { get; }
        IRepository<CategoryVariantOptions> CategoryVariantOptionRepository { get; }
        IRepository<Products> ProductRepository { get; }
        IRepository<ProductImages> ProductImageRepository { get; }
        IRepository<ProductSpecifications> ProductSpecificationRepository { get; }
        IRepository<RelatedProducts> RelatedProductRepository { get; }
        IRepository<CategoryGroups> CategoryGroupRepository { get; }
        IRepository<CategoryGroupDetails> CategoryGroupDetailRepository { get; }
        IRepository<BlogPosts> BlogPostsRepository { get; }
        IRepository<Customers> CustomersRepository { get; }
        IRepository<Estimates> EstimatesRepository { get; }

    }
}
