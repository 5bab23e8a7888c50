/*
 * Tests the Connector in MEDIATOR mode against a new Firebird database from the FirebirdDatabase
 * class fixture. Each test calls Init and rents a pooled object by its ID, then runs parameters,
 * queries, record walks, executes and transactions through it and checks each ConnectorReturnCode.
 * All tests in the class share one database, so rows added to NOTES stay for later tests. Each
 * test inserts its own IDs (10, 20–21, 30–32), so inserts never clash on the primary key, whatever
 * order the tests run in. Direct Scalar calls on the fixture check from outside the connector what
 * was committed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Lib.DBServiceConnector;
using Xunit;

namespace ConnectorTests
{
    public class MediatorTests : IClassFixture<FirebirdDatabase>
    {
        private readonly FirebirdDatabase _DB;

        public MediatorTests(FirebirdDatabase db)
        {
            _DB = db;
        }

        /// <summary>
        /// Each test builds its own Connector, so pools are never shared between tests. The
        /// defaults of 1 and 2 go to Init as the pool's minimum and maximum sizes; the pool test
        /// passes 0 and 3 instead.
        /// </summary>
        private Connector Init(int nPoolMinSize = 1, int nPoolMaxSize = 2)
        {
            Connector connector = new Connector();
            Assert.Equal(ConnectorReturnCode.Success, connector.Init(Connector.Connector_Mode.MEDIATOR, Connector.Sync_Mode.SYNC,
                nPoolMinSize, nPoolMaxSize, Connector.DatabaseType.Firebird, _DB.Host, _DB.Database, _DB.User, _DB.Password));
            return connector;
        }

        /// <summary>
        /// Rent fills the ID through ref, and every later call on the rented object takes that ID
        /// as its handle.
        /// </summary>
        private static uint Rent(Connector connector)
        {
            uint nDBObjID = 0;
            Assert.Equal(ConnectorReturnCode.Success, connector.Rent(ref nDBObjID));
            return nDBObjID;
        }

        /// <summary>
        /// Reads the current record as strings: the field count first, then each field by
        /// zero-based index, so a test can compare a whole row at once. GetRecord must already have
        /// moved to the row.
        /// </summary>
        private static string[] Row(Connector connector, uint nDBObjID)
        {
            int nCount = 0;
            Assert.Equal(ConnectorReturnCode.Success, connector.GetFieldCount(nDBObjID, ref nCount));
            string[] row = new string[nCount];
            for (int i = 0; i < nCount; i++)
            {
                Assert.Equal(ConnectorReturnCode.Success, connector.GetField(nDBObjID, i, ref row[i]));
            }
            return row;
        }

        [Fact]
        public void QueryBindsParametersAndWalksRowsWithFieldNames()
        {
            Connector connector = Init();
            uint nDBObjID = Rent(connector);
            // MEDIATOR mode accepts server-side cursors; the service tests show that SERVICE mode
            // refuses the same call with UnSupportedParameter.
            Assert.Equal(ConnectorReturnCode.Success, connector.SetCursorType(nDBObjID, Connector.CursorType.Cursor_Server));
            connector.AddParameter(nDBObjID, "1");
            // A '?' is bound, in order, to the values given by AddParameter. The quoted 'a?' is a
            // string literal, so only the '?' after >= takes "1", and the literal comes back
            // unchanged as the third field.
            Assert.Equal(ConnectorReturnCode.Success, connector.Query(nDBObjID, "SELECT ID, NAME, 'a?' AS Q FROM ITEMS WHERE ID >= ? ORDER BY ID", false));

            string strName = "";
            // Field indexes are zero-based, so index 1 is NAME. The name is read before the first
            // GetRecord.
            Assert.Equal(ConnectorReturnCode.Success, connector.GetFieldName(nDBObjID, 1, ref strName));
            Assert.Equal("NAME", strName);
            Assert.Equal(ConnectorReturnCode.Success, connector.GetRecord(nDBObjID));
            Assert.Equal(new[] { "1", "apple", "a?" }, Row(connector, nDBObjID));
            Assert.Equal(ConnectorReturnCode.Success, connector.GetRecord(nDBObjID));
            Assert.Equal(new[] { "2", "pear", "a?" }, Row(connector, nDBObjID));
            // After the two rows, GetRecord answers EndofRecordSet rather than Success.
            Assert.Equal(ConnectorReturnCode.EndofRecordSet, connector.GetRecord(nDBObjID));
            Assert.Equal(ConnectorReturnCode.Success, connector.Return(nDBObjID));
        }

        [Fact]
        public void ResetDropsParametersAndResults()
        {
            Connector connector = Init();
            uint nDBObjID = Rent(connector);
            connector.AddParameter(nDBObjID, "1");
            Assert.Equal(ConnectorReturnCode.Success, connector.Query(nDBObjID, "SELECT NAME FROM ITEMS WHERE ID = ?", false));
            // Reset drops both the result and the bound parameters, so GetRecord then fails. The
            // next query is given only "2" and returns pear; had the "1" stayed, it would bind to
            // the single '?' and give apple.
            Assert.Equal(ConnectorReturnCode.Success, connector.Reset(nDBObjID));
            Assert.NotEqual(ConnectorReturnCode.Success, connector.GetRecord(nDBObjID));

            connector.AddParameter(nDBObjID, "2");
            Assert.Equal(ConnectorReturnCode.Success, connector.Query(nDBObjID, "SELECT NAME FROM ITEMS WHERE ID = ?", false));
            Assert.Equal(ConnectorReturnCode.Success, connector.GetRecord(nDBObjID));
            Assert.Equal(new[] { "pear" }, Row(connector, nDBObjID));
            connector.Return(nDBObjID);
        }

        [Fact]
        public void StoredProcedureQueryReturnsItsRows()
        {
            Connector connector = Init();
            uint nDBObjID = Rent(connector);
            connector.AddParameter(nDBObjID, "2");
            // The true flag runs GET_ITEMS as a stored procedure with MIN_ID = 2, so only item 2
            // comes back.
            Assert.Equal(ConnectorReturnCode.Success, connector.Query(nDBObjID, "GET_ITEMS", true));
            Assert.Equal(ConnectorReturnCode.Success, connector.GetRecord(nDBObjID));
            Assert.Equal(new[] { "2", "pear" }, Row(connector, nDBObjID));
            Assert.NotEqual(ConnectorReturnCode.Success, connector.GetRecord(nDBObjID));
            long nDBReturnCode = 0;
            // A selectable procedure run through Query gives no RC output, so GetDBReturnCode
            // answers NotReturnedErrorCodeAtSP.
            Assert.Equal(ConnectorReturnCode.NotReturnedErrorCodeAtSP, connector.GetDBReturnCode(nDBObjID, ref nDBReturnCode));
            connector.Return(nDBObjID);
        }

        [Fact]
        public void BinaryParameterOfGivenSizeComesBackThroughGetBinaryData()
        {
            Connector connector = Init();
            uint nDBObjID = Rent(connector);
            byte[] byAData = { 0, 1, 2, 250, 255, 9 };
            connector.AddParameter(nDBObjID, "10");
            // The size argument limits what is sent: with 5, only the first five of the six bytes
            // reach the blob. That is why the read-back is compared with Take(5).
            connector.AddBinaryParameter(nDBObjID, byAData, 5);
            int nRecAffectedCnt = 0;
            Assert.Equal(ConnectorReturnCode.Success, connector.Execute(nDBObjID, "INSERT INTO NOTES (ID, DATA) VALUES (?, ?)", false, ref nRecAffectedCnt));

            // The SELECT is given just the ID, with no Reset after the INSERT's two parameters.
            connector.AddParameter(nDBObjID, "10");
            // QueryBinary is used for the blob column; GetBinaryData then copies field 0 into the
            // buffer, up to the given length.
            Assert.Equal(ConnectorReturnCode.Success, connector.QueryBinary(nDBObjID, "SELECT DATA FROM NOTES WHERE ID = ?", false));
            Assert.Equal(ConnectorReturnCode.Success, connector.GetRecord(nDBObjID));
            byte[] byABuffer = new byte[5];
            Assert.Equal(ConnectorReturnCode.Success, connector.GetBinaryData(nDBObjID, 0, ref byABuffer, byABuffer.Length));
            Assert.Equal(byAData.Take(5), byABuffer);
            connector.Return(nDBObjID);
        }

        [Fact]
        public void ExecuteGivesAffectedCountAndStoredProcedureReturnCode()
        {
            Connector connector = Init();
            uint nDBObjID = Rent(connector);
            int nRecAffectedCnt = 0;
            connector.AddParameter(nDBObjID, "0");
            // ID > 0 matches both fixture items, so two rows count as affected even though NAME is
            // set to itself.
            Assert.Equal(ConnectorReturnCode.Success, connector.Execute(nDBObjID, "UPDATE ITEMS SET NAME = NAME WHERE ID > ?", false, ref nRecAffectedCnt));
            Assert.Equal(2, nRecAffectedCnt);

            long nDBReturnCode = 0;
            // Both calls insert a note named 'twice', and ADD_NOTE returns in RC the number of
            // notes with that name: 1 after ID 20, 2 after ID 21. GetDBReturnCode then gives the
            // RC of the last run, 2.
            foreach (int nID in new[] { 20, 21 })
            {
                connector.AddParameter(nDBObjID, nID.ToString());
                connector.AddParameter(nDBObjID, "twice");
                Assert.Equal(ConnectorReturnCode.Success, connector.Execute(nDBObjID, "ADD_NOTE", true, ref nRecAffectedCnt));
            }
            Assert.Equal(ConnectorReturnCode.Success, connector.GetDBReturnCode(nDBObjID, ref nDBReturnCode));
            Assert.Equal(2, nDBReturnCode);

            // A statement the database rejects comes back as QueryTimeException.
            Assert.Equal(ConnectorReturnCode.QueryTimeException, connector.Execute(nDBObjID, "UPDATE NO_SUCH_TABLE SET X = 1", false, ref nRecAffectedCnt));
            connector.Return(nDBObjID);
        }

        [Fact]
        public void EndTransactionCommitsAndCancelTransactionRollsBack()
        {
            Connector connector = Init();
            uint nDBObjID = Rent(connector);
            int nRecAffectedCnt = 0;
            // The same steps run twice: EndTransaction commits ID 30 and CancelTransaction rolls
            // back ID 31. From outside, one row remains, with ID 30.
            foreach (int nID in new[] { 30, 31 })
            {
                Assert.Equal(ConnectorReturnCode.Success, connector.BeginTransaction(nDBObjID));
                connector.AddParameter(nDBObjID, nID.ToString());
                Assert.Equal(ConnectorReturnCode.Success, connector.Execute(nDBObjID, "INSERT INTO NOTES (ID) VALUES (?)", false, ref nRecAffectedCnt));
                Assert.Equal(ConnectorReturnCode.Success, nID == 30 ? connector.EndTransaction(nDBObjID) : connector.CancelTransaction(nDBObjID));
            }
            Assert.Equal(1, Convert.ToInt32(_DB.Scalar("SELECT COUNT(*) FROM NOTES WHERE ID IN (30, 31)")));
            Assert.Equal(30, Convert.ToInt32(_DB.Scalar("SELECT MAX(ID) FROM NOTES WHERE ID IN (30, 31)")));
            // With no transaction open, EndTransaction is refused.
            Assert.NotEqual(ConnectorReturnCode.Success, connector.EndTransaction(nDBObjID));

            // Returning an object while its transaction is still open rolls it back, so ID 32 is
            // not in NOTES afterwards.
            Assert.Equal(ConnectorReturnCode.Success, connector.BeginTransaction(nDBObjID));
            connector.AddParameter(nDBObjID, "32");
            connector.Execute(nDBObjID, "INSERT INTO NOTES (ID) VALUES (?)", false, ref nRecAffectedCnt);
            Assert.Equal(ConnectorReturnCode.Success, connector.Return(nDBObjID));
            Assert.Equal(0, Convert.ToInt32(_DB.Scalar("SELECT COUNT(*) FROM NOTES WHERE ID = 32")));
        }

        [Fact]
        public void VersionsAreTheLibraryVersion()
        {
            Connector connector = Init();
            string strVersion = "", strServiceVersion = "";
            Assert.Equal(ConnectorReturnCode.Success, connector.GetVersion(ref strVersion));
            Assert.Equal(ConnectorReturnCode.Success, connector.GetServiceVersion(ref strServiceVersion));
            Assert.Equal("1.0.0.0", strVersion);
            Assert.Equal(strVersion, strServiceVersion);
        }

        [Fact]
        public void PoolRentsUpToMaxSizeAcrossThreadsAndReusesReturnedObjects()
        {
            // With a minimum of 0 and a maximum of 3, six rents race in parallel. Exactly three
            // succeed with distinct IDs and the other three get MaxPoolSizeExceeded, whichever
            // threads win.
            Connector connector = Init(0, 3);
            ConnectorReturnCode[] rets = new ConnectorReturnCode[6];
            uint[] ids = new uint[6];
            Parallel.For(0, 6, i => rets[i] = connector.Rent(ref ids[i]));
            Assert.Equal(3, rets.Count(r => r == ConnectorReturnCode.Success));
            Assert.Equal(3, rets.Count(r => r == ConnectorReturnCode.MaxPoolSizeExceeded));
            uint[] rented = Enumerable.Range(0, 6).Where(i => rets[i] == ConnectorReturnCode.Success).Select(i => ids[i]).ToArray();
            Assert.Equal(3, rented.Distinct().Count());

            // Returning the same ID twice fails the second time. Renting again while the other two
            // are still out hands back that same ID, the only free object.
            Assert.Equal(ConnectorReturnCode.Success, connector.Return(rented[0]));
            Assert.NotEqual(ConnectorReturnCode.Success, connector.Return(rented[0]));
            Assert.Equal(rented[0], Rent(connector));
        }

        [Fact]
        public void CallsBeforeInitAndBadLoginFail()
        {
            Connector connector = new Connector();
            uint nDBObjID = 0;
            // Before Init, Rent and Query both answer ConnectorNotInitialized, whatever the ID.
            Assert.Equal(ConnectorReturnCode.ConnectorNotInitialized, connector.Rent(ref nDBObjID));
            Assert.Equal(ConnectorReturnCode.ConnectorNotInitialized, connector.Query(nDBObjID, "SELECT 1 FROM RDB$DATABASE", false));
            // A wrong password makes Init itself return InitializeFail.
            Assert.Equal(ConnectorReturnCode.InitializeFail, connector.Init(Connector.Connector_Mode.MEDIATOR, Connector.Sync_Mode.SYNC,
                1, 2, Connector.DatabaseType.Firebird, _DB.Host, _DB.Database, _DB.User, _DB.Password + "wrong"));
        }
    }
}
