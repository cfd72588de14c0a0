using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.SQLite;

namespace Zallevia.FunctionTool.ElreVia.Pchecker
{
    public class SqLiteRepo : IDbRepository
    {
        private readonly SQLiteConnection _connection;

        public SqLiteRepo(SQLiteConnection connection)
        {
            _connection = connection ?? throw new ArgumentNullException(nameof(connection), "DB connection couldn't be null.");
        }

        public List<NameValueCollection> ExecuteReadStatement(string sql)
        {
            var command = _connection.CreateCommand();
            command.CommandText = sql;
            var result = new List<NameValueCollection>();
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                    result.Add(reader.GetValues());
            }
            return result;
        }
    }
}
