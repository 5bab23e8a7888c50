/*
 * Drives NativeBridge's static entry points as a native caller would, over a connector struct held
 * in unmanaged memory whose gcroot field holds a managed Connector. Each test follows one
 * sequence. Create allocates the struct and roots a Connector. InitAndRent initializes it against
 * the Firebird fixture and rents an object id. The bridge calls take that id, and Destroy returns
 * the id, frees the root and then the memory. Strings the bridge hands back are native buffers
 * that Take copies and frees. The tests check return codes, row data, committed writes and that
 * failing calls leave out values untouched.
 */
using System;
using System.Runtime.InteropServices;
using ConnectorTests;
using Lib.DBServiceConnector;
using Xunit;

namespace DesktopTests
{
    // The bridge's forwarding through a real Connector in MEDIATOR mode, as a native caller drives it.
    public unsafe class NativeBridgeTests : IClassFixture<FirebirdDatabase>
    {
        /// <summary>
        /// Shared database fixture: supplies connection values and runs direct Scalar queries to
        /// verify what the bridge wrote.
        /// </summary>
        readonly FirebirdDatabase _Db;

        public NativeBridgeTests(FirebirdDatabase db)
        {
            _Db = db;
        }

        // The native connector object lives in unmanaged memory, as a C++ caller's would.
        CDBServiceConnectorCPDerive* Create()
        {
            // AllocHGlobal leaves the memory uninitialized, so the root is prepared by
            // CreateConnectorRoot before SetConnectorRoot stores the Connector in it.
            CDBServiceConnectorCPDerive* self = (CDBServiceConnectorCPDerive*)Marshal.AllocHGlobal(sizeof(CDBServiceConnectorCPDerive));
            NativeBridge.CreateConnectorRoot(&self->root);
            NativeBridge.SetConnectorRoot(&self->root, new Connector());
            return self;
        }

        uint InitAndRent(CDBServiceConnectorCPDerive* self)
        {
            // Pinning keeps each string's buffer fixed and null-terminated for the duration of the
            // Init call.
            fixed (char* host = _Db.Host, db = _Db.Database, user = _Db.User, password = _Db.Password)
            {
                Assert.Equal(ConnectorReturnCode.Success, NativeBridge.Init(self, Connector.Connector_Mode.MEDIATOR, Connector.Sync_Mode.SYNC, 1, 2, Connector.DatabaseType.Firebird, host, db, user, password));
            }
            // Rent writes the new id through this pointer only on success.
            uint nDBObjID = 0;
            Assert.Equal(ConnectorReturnCode.Success, NativeBridge.Rent(self, &nDBObjID));
            return nDBObjID;
        }

        static ConnectorReturnCode Destroy(CDBServiceConnectorCPDerive* self, uint nDBObjID)
        {
            // Return runs while the root still holds the Connector; the code is passed back so
            // callers may assert it after cleanup.
            ConnectorReturnCode code = NativeBridge.Return(self, nDBObjID);
            NativeBridge.FreeConnectorRoot(&self->root);
            Marshal.FreeHGlobal((IntPtr)self);
            return code;
        }

        static string Take(char* value)
        {
            // new string reads characters up to the terminating null.
            string text = new string(value);
            // The caller owns strings the bridge returns and releases them with FreeHGlobal.
            Marshal.FreeHGlobal((IntPtr)value);
            return text;
        }

        [Fact]
        public void RootHoldsTheConnectorUntilFreed()
        {
            // Stack storage; GetConnector reads null only after CreateConnectorRoot has run.
            gcroot root;
            NativeBridge.CreateConnectorRoot(&root);
            Assert.Null(NativeBridge.GetConnector(&root));
            Connector connector = new Connector();
            NativeBridge.SetConnectorRoot(&root, connector);
            Assert.Same(connector, NativeBridge.GetConnector(&root));
            NativeBridge.FreeConnectorRoot(&root);
            // After freeing, the root's first int reads zero, showing the handle was cleared.
            Assert.Equal(0, *(int*)&root);
        }

        [Fact]
        public void QueryRowsComeBackInNativeMemory()
        {
            CDBServiceConnectorCPDerive* self = Create();
            uint nDBObjID = InitAndRent(self);
            // The single parameter "2" binds to the ?, selecting IDs 1 and 2 in ID order.
            fixed (char* param = "2", query = "SELECT ID, NAME FROM ITEMS WHERE ID <= ? ORDER BY ID")
            {
                Assert.Equal(ConnectorReturnCode.Success, NativeBridge.AddParameter(self, nDBObjID, param));
                Assert.Equal(ConnectorReturnCode.Success, NativeBridge.Query(self, nDBObjID, query, false));
            }
            char* value = null;
            // Field indexes are zero-based, so 1 is the NAME column of the query.
            Assert.Equal(ConnectorReturnCode.Success, NativeBridge.GetFieldName(self, nDBObjID, 1, &value));
            Assert.Equal("NAME", Take(value));
            string rows = "";
            // GetRecord returns 0 while it moved to a row; any other value ends the loop.
            while (NativeBridge.GetRecord(self, nDBObjID) == 0)
            {
                Assert.Equal(ConnectorReturnCode.Success, NativeBridge.GetField(self, nDBObjID, 1, &value));
                rows += Take(value) + ";";
            }
            Assert.Equal("apple;pear;", rows);
            Assert.Equal(ConnectorReturnCode.Success, NativeBridge.GetVersion(self, &value));
            // The reported version is the Connector assembly's version string.
            Assert.Equal(typeof(Connector).Assembly.GetName().Version.ToString(), Take(value));
            Assert.Equal(ConnectorReturnCode.Success, Destroy(self, nDBObjID));
        }

        [Fact]
        public void TransactionsCommitOrCancel()
        {
            CDBServiceConnectorCPDerive* self = Create();
            uint nDBObjID = InitAndRent(self);
            fixed (char* kept = "INSERT INTO NOTES (ID, NAME) VALUES (71, 'kept')", dropped = "INSERT INTO NOTES (ID, NAME) VALUES (72, 'dropped')")
            {
                Assert.Equal(ConnectorReturnCode.Success, NativeBridge.BeginTransaction(self, nDBObjID));
                // The query's own code is ignored; the final Scalar check shows the effect.
                NativeBridge.Query(self, nDBObjID, dropped, false);
                Assert.Equal(ConnectorReturnCode.Success, NativeBridge.CancelTransaction(self, nDBObjID));
                Assert.Equal(ConnectorReturnCode.Success, NativeBridge.BeginTransaction(self, nDBObjID));
                NativeBridge.Query(self, nDBObjID, kept, false);
                Assert.Equal(ConnectorReturnCode.Success, NativeBridge.EndTransaction(self, nDBObjID));
            }
            // LIST joins the names present, so exactly "kept" means row 72 was rolled back and row
            // 71 committed.
            Assert.Equal("kept", _Db.Scalar("SELECT LIST(NAME) FROM NOTES WHERE ID IN (71, 72)"));
            Destroy(self, nDBObjID);
        }

        [Fact]
        public void ExecuteRunsEachStatementWithItsOwnParameters()
        {
            CDBServiceConnectorCPDerive* self = Create();
            uint nDBObjID = InitAndRent(self);
            fixed (char* insert = "INSERT INTO NOTES (ID, NAME) VALUES (?, 'executed')", first = "81", second = "82")
            {
                // Each Execute binds the parameter added just before it, so the two inserts get 81
                // and 82.
                NativeBridge.AddParameter(self, nDBObjID, first);
                Assert.Equal(ConnectorReturnCode.Success, NativeBridge.Execute(self, nDBObjID, insert, false));
                NativeBridge.AddParameter(self, nDBObjID, second);
                Assert.Equal(ConnectorReturnCode.Success, NativeBridge.Execute(self, nDBObjID, insert, false, 5));
            }
            // Convert is used because Scalar's COUNT result is not read as a specific numeric
            // type.
            Assert.Equal(2, Convert.ToInt32(_Db.Scalar("SELECT COUNT(*) FROM NOTES WHERE ID IN (81, 82) AND NAME = 'executed'")));
            Destroy(self, nDBObjID);
        }

        [Fact]
        public void AnErrorLeavesTheOutPointerAlone()
        {
            CDBServiceConnectorCPDerive* self = Create();
            // Sentinel value to detect whether a failing Rent writes through the pointer.
            uint nDBObjID = 77;
            Assert.Equal(ConnectorReturnCode.ConnectorNotInitialized, NativeBridge.Rent(self, &nDBObjID));
            Assert.Equal(77u, nDBObjID);
            nDBObjID = InitAndRent(self);
            // Sentinel pointer, only compared and never dereferenced.
            char* value = (char*)1;
            // No query has run on this id, so reading a field cannot succeed.
            Assert.NotEqual(ConnectorReturnCode.Success, NativeBridge.GetField(self, nDBObjID, 0, &value));
            Assert.Equal((IntPtr)1, (IntPtr)value);
            Destroy(self, nDBObjID);
        }
    }
}
