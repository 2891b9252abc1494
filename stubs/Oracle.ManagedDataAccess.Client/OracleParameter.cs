// Stand-in for Oracle's client parameter: an Npgsql parameter (see OracleConnection.cs).
namespace Oracle.ManagedDataAccess.Client
{
    using Npgsql;

    public class OracleParameter : NpgsqlParameter
    {
        public OracleParameter(string name, object value)
            : base(name, value)
        {
        }
    }
}
