/*
 * Declares generic Dapper-based data access for one entity type: lookup by int or long id, by
 * predicate or by raw SQL, listing, add, update, delete and raw execution. Most operations have an
 * overload that takes an IDbTransaction, so the call can join an open transaction.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;

namespace CYRAREL.SELNOVIA.Infrastructure.Interfaces
{
    public interface IRepository<T> where T : class
    {
        T Get(int id);
        T Get(int id, IDbTransaction transaction);
        T Get(long id, IDbTransaction transaction);
        T Get(long id);
        T Get(Expression<Func<T, bool>> predicate);
        T Get(string sql);
        T Get(string sql, IDbTransaction transaction);
        T Get(CommandDefinition command);
        IEnumerable<T> GetAll();
        IEnumerable<T> GetAll(Expression<Func<T, bool>> predicate);
        IEnumerable<T> GetAll(string sql);
        IEnumerable<T> GetAll(CommandDefinition command);
        long Add(T entity);
        long Add(T entity, IDbTransaction transaction);
        bool Update(T entity);
        bool Update(T entity, IDbTransaction transaction);
        void Delete(T entity);
        void Delete(T entity, IDbTransaction transaction);
        void Execute(string sql);
        /// <summary>
        /// The CommandDefinition form of Execute returns a long, while the plain SQL form returns
        /// nothing.
        /// </summary>
        long Execute(CommandDefinition command);
        object ExecuteSql(string sql);

    }
}
