// A stand-in for SQL Server Compact's SqlCeConnection (System.Data.SqlServerCe), handing on to
// SQLite through Mono.Data.Sqlite; the connection string ("Data Source=file") is passed as it is.
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : IDisposable
    {
        internal readonly SqliteConnection Sqlite;

        public SqlCeConnection(string connectionString)
        {
            Sqlite = new SqliteConnection(connectionString);
        }

        public void Open()
        {
            Sqlite.Open();
        }

        public void Dispose()
        {
            Sqlite.Dispose();
        }
    }
}
