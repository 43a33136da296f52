using System;
using System.Data.SqlServerCe;
using System.IO;

namespace Velnetix.Ehc.Core
{
    /// <summary>
    /// The user's new-word list, a SQL Server Compact database in the user's application-data
    /// folder. The host program adds and removes the words; the parsers ask whether a word is in it.
    /// </summary>
    public class SqlCeBase
    {
        private const string DATABASE_FILE = "NewWordList.sdf";
        private const string SCHEMA_RESOURCE = "Velnetix.Ehc.Core.NewWordList.sql";

        /// <summary>
        /// True when the word is in the user's new-word list.
        /// </summary>
        public static bool IsInNWL(string word)
        {
            using (SqlCeConnection connection = OpenConnection())
            using (SqlCeCommand command = new SqlCeCommand("SELECT Word FROM NewWordList WHERE Word = @word", connection))
            {
                command.Parameters.AddWithValue("@word", word);
                return command.ExecuteScalar() != null;
            }
        }

        /// <summary>
        /// Opens the database, first creating it with the schema that ships with Core when the file
        /// is not there yet.
        /// </summary>
        private static SqlCeConnection OpenConnection()
        {
            string path = Path.Combine(SettingHelper.UserApplicationDataFolder, DATABASE_FILE);
            string connectionString = "Data Source=" + path;
            bool isNew = !File.Exists(path);
            if (isNew)
            {
                SqlCeEngine engine = new SqlCeEngine(connectionString);
                engine.CreateDatabase();
            }

            SqlCeConnection connection = new SqlCeConnection(connectionString);
            connection.Open();
            if (isNew)
            {
                CreateSchema(connection);
            }
            return connection;
        }

        /// <summary>
        /// Runs the statements of the embedded schema one by one, as SQL Server Compact takes one
        /// statement per command.
        /// </summary>
        private static void CreateSchema(SqlCeConnection connection)
        {
            string schema;
            using (Stream stream = typeof(SqlCeBase).Assembly.GetManifestResourceStream(SCHEMA_RESOURCE))
            using (StreamReader reader = new StreamReader(stream))
            {
                schema = reader.ReadToEnd();
            }

            foreach (string statement in schema.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (TextHelper.IsNullOrWhiteSpace(statement)) continue;
                using (SqlCeCommand command = new SqlCeCommand(statement, connection))
                {
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
