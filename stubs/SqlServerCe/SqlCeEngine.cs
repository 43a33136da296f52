// A stand-in for SQL Server Compact's SqlCeEngine (System.Data.SqlServerCe), handing on to SQLite
// through Mono.Data.Sqlite: CreateDatabase makes an empty SQLite file where the .sdf would be.
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine
    {
        private readonly string _connectionString;

        public SqlCeEngine(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Creates the empty database file that the connection string's Data Source names.
        /// </summary>
        public void CreateDatabase()
        {
            SqliteConnection.CreateFile(new SqliteConnectionStringBuilder(_connectionString).DataSource);
        }
    }
}
