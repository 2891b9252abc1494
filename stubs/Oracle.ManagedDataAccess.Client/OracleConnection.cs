// Stand-in for Oracle's client, which needs an Oracle server that can't be had here: hands on to
// Npgsql, with PostgreSQL in the server's place. Data Source is in easy-connect form
// host[:port]/database.
namespace Oracle.ManagedDataAccess.Client
{
    using System.Data.Common;
    using Npgsql;

    public class OracleConnection
    {
        private readonly NpgsqlConnection connection;

        public OracleConnection(string connectionString)
        {
            var oracle = new DbConnectionStringBuilder { ConnectionString = connectionString };
            var address = oracle["Data Source"].ToString().Split('/');
            var host = address[0].Split(':');
            var npgsql = new NpgsqlConnectionStringBuilder
            {
                Host = host[0],
                Database = address.Length > 1 ? address[1] : null,
                Username = oracle["User ID"].ToString(),
                Password = oracle["Password"].ToString()
            };
            if (host.Length > 1)
            {
                npgsql.Port = int.Parse(host[1]);
            }

            connection = new NpgsqlConnection(npgsql.ConnectionString);
        }

        public void Open()
        {
            connection.Open();
        }

        public void Close()
        {
            connection.Close();
        }

        public NpgsqlCommand CreateCommand()
        {
            return connection.CreateCommand();
        }
    }
}
