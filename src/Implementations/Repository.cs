/*
 * Maps one entity class to a same-named SQLite table through Dapper, building SELECT, INSERT,
 * UPDATE and DELETE text from the class's public properties. All commands run on a connection the
 * caller hands in, with an optional transaction. The table name and column list are read once per
 * closed generic type and shared by every instance.
 */
using CYRAREL.SELNOVIA.Infrastructure.Interfaces;
using Dapper;
using System.Data;
using System.Linq.Expressions;
using System.Reflection;

namespace CYRAREL.SELNOVIA.Infrastructure.Implementations
{
    public class Repository<T> : IRepository<T> where T : class
    {
        private static readonly string _table = typeof(T).Name;
        /// <summary>
        /// Keeps one property per name. A property hidden with new, such as Estimates.Status,
        /// appears twice in reflection, and only the first one returned is kept, so no column is
        /// listed twice.
        /// </summary>
        private static readonly PropertyInfo[] _columns = typeof(T).GetProperties().GroupBy(p => p.Name).Select(g => g.First()).ToArray();
        private readonly IDbConnection _connection;

        public Repository(IDbConnection connection)
        {
            _connection = connection;
        }

        public T Get(int id) => Get((long)id, null);

        public T Get(int id, IDbTransaction transaction) => Get((long)id, transaction);

        public T Get(long id) => Get(id, null);

        /// <summary>
        /// Returns null when no row has that Id; the int overloads widen to long and land here.
        /// </summary>
        public T Get(long id, IDbTransaction transaction) =>
            _connection.QueryFirstOrDefault<T>($"SELECT * FROM {_table} WHERE Id = @id", new { id }, transaction);

        /// <summary>
        /// Reads the whole table through GetAll(predicate), filters it in memory, then takes the
        /// first match or null.
        /// </summary>
        public T Get(Expression<Func<T, bool>> predicate) => GetAll(predicate).FirstOrDefault();

        public T Get(string sql) => _connection.QueryFirstOrDefault<T>(sql);

        public T Get(string sql, IDbTransaction transaction) => _connection.QueryFirstOrDefault<T>(sql, transaction: transaction);

        public T Get(CommandDefinition command) => _connection.QueryFirstOrDefault<T>(command);

        public IEnumerable<T> GetAll() => _connection.Query<T>($"SELECT * FROM {_table}");

        public IEnumerable<T> GetAll(Expression<Func<T, bool>> predicate) => GetAll().Where(predicate.Compile());

        public IEnumerable<T> GetAll(string sql) => _connection.Query<T>(sql);

        public IEnumerable<T> GetAll(CommandDefinition command) => _connection.Query<T>(command);

        public long Add(T entity) => Add(entity, null);

        public long Add(T entity, IDbTransaction transaction)
        {
            var columns = Columns("Id").ToList();
            // Both lists come from the same ordered sequence, so names and parameters line up. For
            // a class Tag with Id and Name this gives INSERT INTO Tag (Name) VALUES (@Name);
            // SELECT last_insert_rowid(); and the scalar is the new row's Id.
            var sql = $"INSERT INTO {_table} ({string.Join(", ", columns)}) VALUES (@{string.Join(", @", columns)}); SELECT last_insert_rowid();";
            return _connection.ExecuteScalar<long>(sql, Parameters(entity), transaction);
        }

        public bool Update(T entity) => Update(entity, null);

        public bool Update(T entity, IDbTransaction transaction)
        {
            // Id, CreatedBy and CreatedOn are left out of SET, so they keep their stored values.
            // The result is true only when a row with that Id changed.
            var assignments = Columns("Id", "CreatedBy", "CreatedOn").Select(c => $"{c} = @{c}");
            return _connection.Execute($"UPDATE {_table} SET {string.Join(", ", assignments)} WHERE Id = @Id", Parameters(entity), transaction) > 0;
        }

        public void Delete(T entity) => Delete(entity, null);

        public void Delete(T entity, IDbTransaction transaction) =>
            _connection.Execute($"DELETE FROM {_table} WHERE Id = @Id", Parameters(entity), transaction);

        public void Execute(string sql) => _connection.Execute(sql);

        public long Execute(CommandDefinition command) => _connection.Execute(command);

        public object ExecuteSql(string sql) => _connection.ExecuteScalar(sql);

        private static IEnumerable<string> Columns(params string[] except) => _columns.Select(p => p.Name).Except(except);

        private static DynamicParameters Parameters(T entity)
        {
            var parameters = new DynamicParameters();
            foreach (var column in _columns)
            {
                // Every property is supplied, including Id, so the same set serves INSERT, UPDATE
                // and DELETE.
                parameters.Add(column.Name, column.GetValue(entity));
            }
            return parameters;
        }
    }
}
