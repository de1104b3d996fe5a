// Stand-in for System.Data.SqlClient: SQL Server can't be had here, so the members CPService calls
// hand on to MySqlConnector against MariaDB. Compiled into the service's assembly (see EltaNor.csproj).
using MySqlConnector;

namespace System.Data.SqlClient
{
    public class SqlConnection
    {
        internal readonly MySqlConnection Inner;

        public SqlConnection(string connectionString)
        {
            Inner = new MySqlConnection(connectionString);
        }

        public ConnectionState State
        {
            get { return Inner.State; }
        }

        public void Open()
        {
            Inner.Open();
        }

        public void Close()
        {
            Inner.Close();
        }
    }

    public class SqlCommand
    {
        internal readonly MySqlCommand Inner;
        private SqlConnection connection;

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            // SqlClient allows a null connection here and in the Connection setter, but in this
            // stub a null connection throws NullReferenceException when its Inner is read.
            Inner = new MySqlCommand(cmdText, connection.Inner);
            this.connection = connection;
        }

        public SqlConnection Connection
        {
            get { return connection; }
            set { connection = value; Inner.Connection = value.Inner; }
        }

        public CommandType CommandType
        {
            get { return Inner.CommandType; }
            set { Inner.CommandType = value; }
        }

        /// <summary>
        /// Gives MySqlConnector's parameter collection rather than the SqlParameterCollection that
        /// SqlClient gives.
        /// </summary>
        public MySqlParameterCollection Parameters
        {
            get { return Inner.Parameters; }
        }

        public SqlDataReader ExecuteReader()
        {
            return new SqlDataReader(Inner.ExecuteReader());
        }

        public int ExecuteNonQuery()
        {
            return Inner.ExecuteNonQuery();
        }
    }

    public class SqlDataReader
    {
        private readonly MySqlDataReader inner;

        internal SqlDataReader(MySqlDataReader inner)
        {
            this.inner = inner;
        }

        public object this[string name]
        {
            get { return inner[name]; }
        }

        public bool Read()
        {
            return inner.Read();
        }

        public void Close()
        {
            inner.Close();
        }
    }

    public class SqlDataAdapter
    {
        private readonly MySqlDataAdapter inner;

        public SqlDataAdapter(SqlCommand selectCommand)
        {
            inner = new MySqlDataAdapter(selectCommand.Inner);
        }

        public int Fill(DataSet dataSet)
        {
            return inner.Fill(dataSet);
        }
    }
}
