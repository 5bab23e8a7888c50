using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Threading;
using DBServiceStub;
using Lib.DBServiceConnector;
using Xunit;

namespace ConnectorTests
{
    // The DB service stand-in (stubs/DBService) started in-process on a free port, over the fixture's Firebird database.
    public class DBServiceFixture : IDisposable
    {
        /// <summary>
        /// Property initializers run before the constructor body, so the database already exists
        /// when Host.Start points the service at it.
        /// </summary>
        public FirebirdDatabase DB { get; } = new FirebirdDatabase();
        public DBServiceHost Host { get; } = new DBServiceHost();

        public DBServiceFixture()
        {
            Assert.Equal(Lib.DBMediator.E_ReturnCode.Success, Host.Start(IPAddress.Loopback, 0, DB.Host, DB.Database, DB.User, DB.Password));
        }

        public void Dispose()
        {
            // The host is stopped before the database is dropped, so the service is no longer
            // working on it. FirebirdDatabase.Dispose also ends any attachments still open.
            Host.Stop();
            DB.Dispose();
        }
    }

    public class ServiceTests : IClassFixture<DBServiceFixture>
    {
        private const ConnectorReturnCode Success = ConnectorReturnCode.Success;
        private readonly DBServiceFixture _Service;

        public ServiceTests(DBServiceFixture service)
        {
            _Service = service;
        }

        private Connector Init(Connector.Sync_Mode sMode)
        {
            Connector connector = new Connector();
            Assert.Equal(Success, connector.Init(Connector.Connector_Mode.SERVICE, sMode, 1, 4, Connector.DatabaseType.Firebird,
                "127.0.0.1:" + _Service.Host.Port, _Service.DB.Database, _Service.DB.User, _Service.DB.Password));
            return connector;
        }

        private static uint Rent(Connector connector)
        {
            uint nDBObjID = 0;
            Assert.Equal(Success, connector.Rent(ref nDBObjID));
            return nDBObjID;
        }

        // Return closes the reliable session: it must end at once, not by the binding's one-minute close timeout
        // (a slow machine may take most of a second to warm the close path up).
        private static void Return(Connector connector, uint nDBObjID)
        {
            Stopwatch sw = Stopwatch.StartNew();
            Assert.Equal(Success, connector.Return(nDBObjID));
            // The ten-second bound is well under the one-minute timeout and still leaves room for
            // a slow first close.
            Assert.True(sw.ElapsedMilliseconds < 10000, "Return took " + sw.ElapsedMilliseconds + " ms");
        }

        /// <summary>
        /// Walks the remaining records and collects the field at nIndex from each. The loop stops
        /// at the first GetRecord that is not Success, whether EndofRecordSet or a failure, so an
        /// error shows up as a shorter list.
        /// </summary>
        private static List<string> Column(Connector connector, uint nDBObjID, int nIndex)
        {
            List<string> listValue = new List<string>();
            string strValue = "";
            while (connector.GetRecord(nDBObjID) == Success)
            {
                Assert.Equal(Success, connector.GetField(nDBObjID, nIndex, ref strValue));
                listValue.Add(strValue);
            }
            return listValue;
        }

        /// <summary>
        /// Counts NOTES rows on the fixture's own connection, so it sees only what the service has
        /// committed.
        /// </summary>
        private int Count(string strWhere)
        {
            return Convert.ToInt32(_Service.DB.Scalar("SELECT COUNT(*) FROM NOTES WHERE " + strWhere));
        }

        [Fact]
        public void SyncQueryBindsParametersAndRunsProcedures()
        {
            Connector connector = Init(Connector.Sync_Mode.SYNC);
            uint nDBObjID = Rent(connector);
            connector.AddParameter(nDBObjID, "2");
            // Only item 2 matches ID >= 2, so one record of two fields comes back, and the next
            // GetRecord gives EndofRecordSet.
            Assert.Equal(Success, connector.Query(nDBObjID, "SELECT ID, NAME FROM ITEMS WHERE ID >= ? ORDER BY ID", false));
            Assert.Equal(Success, connector.GetRecord(nDBObjID));
            int nCount = 0;
            string strName = "";
            Assert.Equal(Success, connector.GetFieldCount(nDBObjID, ref nCount));
            string strValue = "";
            Assert.Equal(Success, connector.GetFieldName(nDBObjID, 1, ref strName));
            Assert.Equal(Success, connector.GetField(nDBObjID, 1, ref strValue));
            Assert.Equal((2, "NAME", "pear"), (nCount, strName, strValue));
            Assert.Equal(ConnectorReturnCode.EndofRecordSet, connector.GetRecord(nDBObjID));

            // Reset comes first so that "1" is the only parameter. GET_ITEMS(1) then gives both
            // items, and Column takes NAME at index 1.
            connector.Reset(nDBObjID);
            connector.AddParameter(nDBObjID, "1");
            Assert.Equal(Success, connector.Query(nDBObjID, "GET_ITEMS", true));
            Assert.Equal(new[] { "apple", "pear" }, Column(connector, nDBObjID, 1));
            Return(connector, nDBObjID);
        }

        [Fact]
        public void QueryBinaryReturnsTheBlob()
        {
            byte[] byAData = { 0, 1, 2, 250, 255 };
            Connector connector = Init(Connector.Sync_Mode.SYNC);
            uint nDBObjID = Rent(connector);
            int nRecAffected = 0;
            connector.AddParameter(nDBObjID, "10");
            // The buffer is 16 bytes, but only the first five are sent because the length passed
            // is byAData.Length. The five bytes read back must equal the data exactly.
            byte[] byABuffer = new byte[16];
            byAData.CopyTo(byABuffer, 0);
            connector.AddBinaryParameter(nDBObjID, byABuffer, byAData.Length);
            Assert.Equal(Success, connector.Execute(nDBObjID, "INSERT INTO NOTES (ID, NAME, DATA) VALUES (?, 'blob', ?)", false, ref nRecAffected));

            connector.Reset(nDBObjID);
            connector.AddParameter(nDBObjID, "10");
            // The blob is at index 1, after NAME, and GetBinaryData reads it by that index.
            Assert.Equal(Success, connector.QueryBinary(nDBObjID, "SELECT NAME, DATA FROM NOTES WHERE ID = ?", false));
            Assert.Equal(Success, connector.GetRecord(nDBObjID));
            byte[] byARead = new byte[byAData.Length];
            Assert.Equal(Success, connector.GetBinaryData(nDBObjID, 1, ref byARead, byARead.Length));
            Assert.Equal(byAData, byARead);
            Return(connector, nDBObjID);
        }

        [Fact]
        public void ExecuteGivesAffectedRowsAndProcedureReturnCode()
        {
            Connector connector = Init(Connector.Sync_Mode.SYNC);
            uint nDBObjID = Rent(connector);
            int nRecAffected = 0;
            long nDBReturnCode = 0;
            // ITEMS holds IDs 1 and 2, so this inserts notes 21 and 22 named 'exec': two rows
            // affected.
            Assert.Equal(Success, connector.Execute(nDBObjID, "INSERT INTO NOTES (ID, NAME) SELECT ID + 20, 'exec' FROM ITEMS", false, ref nRecAffected));
            Assert.Equal(2, nRecAffected);
            Assert.Equal(Success, connector.Execute(nDBObjID, "UPDATE NOTES SET NAME = 'exec' WHERE ID = 22", false, ref nRecAffected));
            Assert.Equal(1, nRecAffected);

            connector.Reset(nDBObjID);
            connector.AddParameter(nDBObjID, "23");
            connector.AddParameter(nDBObjID, "exec");
            // ADD_NOTE(23, 'exec') makes three notes named 'exec', so its RC is 3. Straight after
            // Execute, GetDBReturnCode answers InvalidFunctionCall. Once MoveNextExecuteResult has
            // moved to the result, GetExecuteResult and GetDBReturnCode both give 3, and a further
            // move gives EndofExecuteResult.
            Assert.Equal(Success, connector.Execute(nDBObjID, "ADD_NOTE", true, ref nRecAffected));
            Assert.Equal(ConnectorReturnCode.InvalidFunctionCall, connector.GetDBReturnCode(nDBObjID, ref nDBReturnCode));
            Assert.Equal(Success, connector.MoveNextExecuteResult(nDBObjID));
            Assert.Equal(Success, connector.GetExecuteResult(nDBObjID, ref nRecAffected, ref nDBReturnCode));
            Assert.Equal(3L, nDBReturnCode);
            Assert.Equal(Success, connector.GetDBReturnCode(nDBObjID, ref nDBReturnCode));
            Assert.Equal(3L, nDBReturnCode);
            Assert.Equal(ConnectorReturnCode.EndofExecuteResult, connector.MoveNextExecuteResult(nDBObjID));
            Return(connector, nDBObjID);
        }

        [Fact]
        public void QueuedTransactionRunsAtEndAllOrNothing()
        {
            Connector connector = Init(Connector.Sync_Mode.SYNC);
            uint nDBObjID = Rent(connector);
            int nRecAffected = 0;
            // Statements inside the transaction are held back, so Count sees no 'tran' row until
            // EndTransaction runs both. After that, Execute runs at once again and reports one
            // affected row.
            Assert.Equal(Success, connector.BeginTransaction(nDBObjID));
            connector.Execute(nDBObjID, "INSERT INTO NOTES (ID, NAME) VALUES (30, 'tran')", false, ref nRecAffected);
            connector.Execute(nDBObjID, "INSERT INTO NOTES (ID, NAME) VALUES (31, 'tran')", false, ref nRecAffected);
            Assert.Equal(0, Count("NAME = 'tran'"));
            Assert.Equal(Success, connector.EndTransaction(nDBObjID));
            Assert.Equal(2, Count("NAME = 'tran'"));
            Assert.Equal(Success, connector.Execute(nDBObjID, "UPDATE NOTES SET NAME = 'tran' WHERE ID = 31", false, ref nRecAffected));
            Assert.Equal(1, nRecAffected);
            Return(connector, nDBObjID);

            // a failing statement takes the whole batch back
            nDBObjID = Rent(connector);
            connector.BeginTransaction(nDBObjID);
            connector.Execute(nDBObjID, "INSERT INTO NOTES (ID, NAME) VALUES (32, 'tran')", false, ref nRecAffected);
            // ID 30 was committed by the first batch, so this insert breaks the primary key when
            // EndTransaction runs the held-back statements.
            connector.Execute(nDBObjID, "INSERT INTO NOTES (ID, NAME) VALUES (30, 'again')", false, ref nRecAffected);
            Assert.Equal(ConnectorReturnCode.QueryTimeException, connector.EndTransaction(nDBObjID));
            Return(connector, nDBObjID);

            nDBObjID = Rent(connector);
            connector.BeginTransaction(nDBObjID);
            connector.Execute(nDBObjID, "INSERT INTO NOTES (ID, NAME) VALUES (33, 'tran')", false, ref nRecAffected);
            Assert.Equal(Success, connector.CancelTransaction(nDBObjID));
            Return(connector, nDBObjID);
            // Of IDs 30–33, only 30 and 31 from the first batch remain. 32 went with the failed
            // batch, 30 'again' never landed and 33 was cancelled, so the count is 2.
            Assert.Equal(2, Count("NAME = 'tran' OR NAME = 'again'"));
        }

        [Fact]
        public void EndedCancelledOrReturnedTransactionIsLeft()
        {
            Connector connector = Init(Connector.Sync_Mode.SYNC);
            uint nDBObjID = Rent(connector);
            int nRecAffected = 0;
            // Three ways of leaving a transaction are tried here. Each is followed by a plain
            // Execute that must run at once, with one affected row, rather than be held back.
            // CancelTransaction drops 90 and 91 is kept. EndTransaction commits 92 and lets Query
            // through again. Return drops 94, and the next rental runs 95.
            connector.BeginTransaction(nDBObjID);
            connector.Execute(nDBObjID, "INSERT INTO NOTES (ID, NAME) VALUES (90, 'left')", false, ref nRecAffected);
            Assert.Equal(Success, connector.CancelTransaction(nDBObjID));
            connector.Reset(nDBObjID);
            Assert.Equal(Success, connector.Execute(nDBObjID, "INSERT INTO NOTES (ID, NAME) VALUES (91, 'left')", false, ref nRecAffected));
            Assert.Equal(1, nRecAffected);

            connector.Reset(nDBObjID);
            connector.BeginTransaction(nDBObjID);
            connector.Execute(nDBObjID, "INSERT INTO NOTES (ID, NAME) VALUES (92, 'left')", false, ref nRecAffected);
            Assert.Equal(Success, connector.EndTransaction(nDBObjID));
            connector.Reset(nDBObjID);
            Assert.Equal(Success, connector.Query(nDBObjID, "SELECT NAME FROM NOTES WHERE ID = 92", false));
            connector.Reset(nDBObjID);
            Assert.Equal(Success, connector.Execute(nDBObjID, "INSERT INTO NOTES (ID, NAME) VALUES (93, 'left')", false, ref nRecAffected));
            Assert.Equal(1, nRecAffected);

            connector.Reset(nDBObjID);
            connector.BeginTransaction(nDBObjID);
            connector.Execute(nDBObjID, "INSERT INTO NOTES (ID, NAME) VALUES (94, 'left')", false, ref nRecAffected);
            Return(connector, nDBObjID);
            nDBObjID = Rent(connector);
            connector.Execute(nDBObjID, "INSERT INTO NOTES (ID, NAME) VALUES (95, 'left')", false, ref nRecAffected);
            Return(connector, nDBObjID);
            // Rows 91, 92, 93 and 95 were kept, four in all; 90 and 94 never arrive.
            Assert.Equal(4, Count("NAME = 'left'"));
            Assert.Equal(0, Count("ID IN (90, 94)"));
        }

        [Fact]
        public void ControlModeKeepsOneObjectAndItsTransaction()
        {
            Connector connector = Init(Connector.Sync_Mode.SYNC);
            uint nDBObjID = 0;
            int nRecAffected = 0;
            // The true flag rents in control mode. There, statements inside the transaction run at
            // once on the object's own transaction, so Execute reports one row and a later Query
            // on the same object sees 'ctl'. Count, on another connection, sees nothing
            // uncommitted.
            Assert.Equal(Success, connector.Rent(ref nDBObjID, true));
            Assert.Equal(Success, connector.BeginTransaction(nDBObjID));
            Assert.Equal(Success, connector.Execute(nDBObjID, "INSERT INTO NOTES (ID, NAME) VALUES (40, 'ctl')", false, ref nRecAffected));
            Assert.Equal(1, nRecAffected);

            // Reset clears the object between calls but keeps the open transaction, which the
            // Query and the later Cancel both rely on.
            Assert.Equal(Success, connector.Reset(nDBObjID));
            Assert.Equal(Success, connector.Query(nDBObjID, "SELECT NAME FROM NOTES WHERE ID = 40", false));
            Assert.Equal(new[] { "ctl" }, Column(connector, nDBObjID, 0));
            Assert.Equal(0, Count("ID = 40"));

            // Cancelling rolls back the insert, so ID 40 is still absent after Return.
            Assert.Equal(Success, connector.CancelTransaction(nDBObjID));
            Return(connector, nDBObjID);
            Assert.Equal(0, Count("ID = 40"));
        }

        [Fact]
        public void AsyncQueryPushesPagesThenTheEnd()
        {
            Connector connector = Init(Connector.Sync_Mode.ASYNC);
            List<string> listCall = new List<string>();
            ManualResetEvent evtEnd = new ManualResetEvent(false);
            // Each push is recorded as callback ID, return code and the page's names (NAME is
            // field 1), with ":end" added on the final push. The event is set on that final push,
            // so the test waits on it rather than for a fixed time.
            connector.SetServerPushCallback((RSs, bEndOfRecord, pInstance) =>
            {
                List<string> listRow = RSs.listRecordset.ConvertAll(RS => RS.listFieldData[1]);
                listCall.Add(RSs.nCallbackID + ":" + RSs.Returncode + ":" + string.Join(",", listRow) + (bEndOfRecord ? ":end" : ""));
                if (bEndOfRecord)
                {
                    evtEnd.Set();
                }
            }, IntPtr.Zero);
            // A paging size of 1 gives one row per push: apple, then pear, then a last push with
            // no rows that carries the end flag. All are tagged with the 7 passed to Query.
            connector.SetPagingSize(1);
            uint nDBObjID = Rent(connector);
            connector.AddParameter(nDBObjID, "1");
            Assert.Equal(Success, connector.Query(nDBObjID, "SELECT ID, NAME FROM ITEMS WHERE ID >= ? ORDER BY ID", false, 7));
            Assert.True(evtEnd.WaitOne(TimeSpan.FromSeconds(30)));
            Assert.Equal(new[] { "7:Success:apple", "7:Success:pear", "7:Success::end" }, listCall);
            Return(connector, nDBObjID);
        }

        [Fact]
        public void GetServiceVersionAsksTheService()
        {
            Connector connector = Init(Connector.Sync_Mode.SYNC);
            string strVersion = "";
            // Before any Rent, GetServiceVersion answers ConnectorNotInitialized even though Init
            // succeeded. After a rental it returns the version of the assembly that holds
            // DBServiceHost.
            Assert.Equal(ConnectorReturnCode.ConnectorNotInitialized, connector.GetServiceVersion(ref strVersion));
            uint nDBObjID = Rent(connector);
            Assert.Equal(Success, connector.GetServiceVersion(ref strVersion));
            Assert.Equal(typeof(DBServiceHost).Assembly.GetName().Version.ToString(), strVersion);
            Return(connector, nDBObjID);
        }

        [Fact]
        public void WrongUseIsRefused()
        {
            Connector connector = Init(Connector.Sync_Mode.SYNC);
            uint nDBObjID = Rent(connector);
            // Renting again with the ID of an object that is still rented gives AlreadyRented.
            Assert.Equal(ConnectorReturnCode.AlreadyRented, connector.Rent(ref nDBObjID));
            // Server cursors, which MEDIATOR mode accepts, are refused here.
            Assert.Equal(ConnectorReturnCode.UnSupportedParameter, connector.SetCursorType(nDBObjID, Connector.CursorType.Cursor_Server));
            Assert.Equal(ConnectorReturnCode.QueryTimeException, connector.Query(nDBObjID, "SELECT NO_SUCH_FIELD FROM ITEMS", false));
            connector.Reset(nDBObjID);
            connector.BeginTransaction(nDBObjID);
            // Once a transaction is open, Execute calls are held back and Query is refused with
            // InvalidFunctionCall.
            Assert.Equal(ConnectorReturnCode.InvalidFunctionCall, connector.Query(nDBObjID, "SELECT ID FROM ITEMS", false));
            Return(connector, nDBObjID);

            // Renting in control mode with an ASYNC connector is refused with ControlModeFail.
            Assert.Equal(ConnectorReturnCode.ControlModeFail, Init(Connector.Sync_Mode.ASYNC).Rent(ref nDBObjID, true));
        }
    }
}
