// A stand-in for SQL Server Compact's SqlCeParameterCollection (System.Data.SqlServerCe), handing
// on to SQLite through Mono.Data.Sqlite. AddWithValue returns nothing here (the real one returns the
// parameter, which Core does not use).
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeParameterCollection
    {
        private readonly SqliteParameterCollection _parameters;

        internal SqlCeParameterCollection(SqliteParameterCollection parameters)
        {
            _parameters = parameters;
        }

        public void AddWithValue(string parameterName, object value)
        {
            _parameters.AddWithValue(parameterName, value);
        }
    }
}
