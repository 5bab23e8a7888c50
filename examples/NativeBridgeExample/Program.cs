/*
 * Builds the implementation struct on the stack and drives NativeBridge through raw pointers,
 * pinning each argument string with fixed so its chars can be passed as char*. The root is created
 * and given a new Connector before any other bridge call, and it is freed at the end on every
 * path. Each step runs only while the code stays 0, so the first nonzero code skips the remaining
 * steps and is the code that gets reported. Take converts each string the bridge returns and frees
 * it at once.
 */
using System;
using System.Runtime.InteropServices;

using Lib.DBServiceConnector;

namespace NativeBridgeExample
{
    // Does a native caller's part of the bridge: makes the connector object with its handle root, runs one
    // SQL query (its '?' markers take the params in order) in MEDIATOR mode against Firebird, prints the rows.
    internal static unsafe class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 5)
            {
                Console.Error.WriteLine("usage: NativeBridgeExample.exe <firebird host> <database> <user> <password> <query> [params...]");
                return 2;
            }
            // A local struct does not move, so self stays valid for the whole of Main without
            // pinning.
            CDBServiceConnectorCPDerive cp = default;
            CDBServiceConnectorCPDerive* self = &cp;
            NativeBridge.CreateConnectorRoot(&self->root);
            NativeBridge.SetConnectorRoot(&self->root, new Connector());

            ConnectorReturnCode code;
            // The pointers are valid only inside the fixed block, so Init, which copies the
            // strings, must run within it.
            fixed (char* host = args[0], db = args[1], user = args[2], password = args[3])
            {
                code = NativeBridge.Init(self, Connector.Connector_Mode.MEDIATOR, Connector.Sync_Mode.SYNC, 1, 2, Connector.DatabaseType.Firebird, host, db, user, password);
            }
            uint nDBObjID = 0;
            if (code == 0)
            {
                code = NativeBridge.Rent(self, &nDBObjID);
            }
            for (int i = 5; code == 0 && i < args.Length; i++)
            {
                fixed (char* param = args[i])
                {
                    code = NativeBridge.AddParameter(self, nDBObjID, param);
                }
            }
            if (code == 0)
            {
                fixed (char* query = args[4])
                {
                    code = NativeBridge.Query(self, nDBObjID, query, false);
                }
            }
            if (code == 0)
            {
                char* value = null;
                int nFields = 0;
                // nFields ends as the number of names, which is the first index GetFieldName
                // refuses, and it bounds the field loop below.
                for (; NativeBridge.GetFieldName(self, nDBObjID, nFields, &value) == 0; nFields++)
                {
                    Console.Write((nFields > 0 ? "\t" : "") + Take(value));
                }
                Console.WriteLine();
                while (NativeBridge.GetRecord(self, nDBObjID) == 0)
                {
                    for (int i = 0; i < nFields && NativeBridge.GetField(self, nDBObjID, i, &value) == 0; i++)
                    {
                        Console.Write((i > 0 ? "\t" : "") + Take(value));
                    }
                    Console.WriteLine();
                }
                if (NativeBridge.GetVersion(self, &value) == 0)
                {
                    Console.WriteLine("Connector version " + Take(value));
                }
                NativeBridge.Return(self, nDBObjID);
            }
            NativeBridge.FreeConnectorRoot(&self->root);
            if (code != 0)
            {
                Console.Error.WriteLine("Failed: " + code);
                return 1;
            }
            return 0;
        }

        // The bridge hands strings out in native memory that the caller frees.
        static string Take(char* value)
        {
            // The string is copied before the block is freed, because the block is no longer valid
            // after FreeHGlobal.
            string text = new string(value);
            Marshal.FreeHGlobal((IntPtr)value);
            return text;
        }
    }
}
