// A stand-in for SQL Server Compact's SqlCeCommand (System.Data.SqlServerCe), handing on to
// SQLite through Mono.Data.Sqlite: the SQL text and its @named parameters go to SQLite unchanged.
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : IDisposable
    {
        private readonly SqliteCommand _command;
        private readonly SqlCeParameterCollection _parameters;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            _command = new SqliteCommand(commandText, connection.Sqlite);
            _parameters = new SqlCeParameterCollection(_command.Parameters);
        }

        public SqlCeParameterCollection Parameters
        {
            get { return _parameters; }
        }

        public int ExecuteNonQuery()
        {
            return _command.ExecuteNonQuery();
        }

        /// <summary>
        /// The first column of the first row; null when there is no row.
        /// </summary>
        public object ExecuteScalar()
        {
            return _command.ExecuteScalar();
        }

        public void Dispose()
        {
            _command.Dispose();
        }
    }
}
