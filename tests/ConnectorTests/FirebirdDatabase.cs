using System;
using FirebirdSql.Data.FirebirdClient;

namespace ConnectorTests
{
    // xunit class fixture: a fresh Firebird database file, dropped on Dispose. It holds
    //  ITEMS (ID, NAME, DATA blob) with rows (1, 'apple'), (2, 'pear'); NOTES (ID, NAME, DATA blob), empty;
    //  GET_ITEMS(MIN_ID) selectable, returns (ID, NAME) of the items with ID >= MIN_ID, ordered by ID;
    //  ADD_NOTE(ID, NAME) executable, inserts a note and returns RC = number of notes with that NAME.
    // Host: FIREBIRD_HOST (default 127.0.0.1); account: ISC_USER (default SYSDBA) / ISC_PASSWORD.
    public class FirebirdDatabase : IDisposable
    {
        public string Host { get; } = Environment.GetEnvironmentVariable("FIREBIRD_HOST") ?? "127.0.0.1";
        public string User { get; } = Environment.GetEnvironmentVariable("ISC_USER") ?? "SYSDBA";
        public string Password { get; } = Environment.GetEnvironmentVariable("ISC_PASSWORD") ?? "";
        public string Database { get; } = "/tmp/connector-tests-" + Guid.NewGuid().ToString("N") + ".fdb";

        public string ConnectionString
        {
            get { return new FbConnectionStringBuilder { DataSource = Host, Database = Database, UserID = User, Password = Password, Pooling = false }.ToString(); }
        }

        public FirebirdDatabase()
        {
            FbConnection.CreateDatabase(ConnectionString, forcedWrites: false);
            Scalar("CREATE TABLE ITEMS (ID INTEGER NOT NULL PRIMARY KEY, NAME VARCHAR(40), DATA BLOB SUB_TYPE 0)");
            Scalar("CREATE TABLE NOTES (ID INTEGER NOT NULL PRIMARY KEY, NAME VARCHAR(40), DATA BLOB SUB_TYPE 0)");
            Scalar("INSERT INTO ITEMS (ID, NAME) VALUES (@p0, @p1)", 1, "apple");
            Scalar("INSERT INTO ITEMS (ID, NAME) VALUES (@p0, @p1)", 2, "pear");
            Scalar("CREATE PROCEDURE GET_ITEMS (MIN_ID INTEGER) RETURNS (ID INTEGER, NAME VARCHAR(40)) AS BEGIN "
                + "FOR SELECT ID, NAME FROM ITEMS WHERE ID >= :MIN_ID ORDER BY ID INTO :ID, :NAME DO SUSPEND; END");
            Scalar("CREATE PROCEDURE ADD_NOTE (ID INTEGER, NAME VARCHAR(40)) RETURNS (RC INTEGER) AS BEGIN "
                + "INSERT INTO NOTES (ID, NAME) VALUES (:ID, :NAME); SELECT COUNT(*) FROM NOTES WHERE NAME = :NAME INTO :RC; END");
        }

        // Runs one statement (values bind to @p0, @p1, ...) on its own connection; returns the first field of the first row, if any.
        public object Scalar(string strSql, params object[] values)
        {
            using (FbConnection conn = new FbConnection(ConnectionString))
            {
                conn.Open();
                using (FbCommand cmd = new FbCommand(strSql, conn))
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        cmd.Parameters.AddWithValue("@p" + i, values[i]);
                    }
                    return cmd.ExecuteScalar();
                }
            }
        }

        public void Dispose()
        {
            // Pools under test keep their connections open: end them first.
            Scalar("DELETE FROM MON$ATTACHMENTS WHERE MON$ATTACHMENT_ID <> CURRENT_CONNECTION");
            FbConnection.DropDatabase(ConnectionString);
        }
    }
}
