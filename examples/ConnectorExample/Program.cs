/*
 * Parses both modes without regard to case, initialises a Connector for Firebird with pool sizes 1
 * and 4, rents one DB object and adds the extra arguments to it as parameters. ASYNC prints
 * whatever the push callback delivers and waits up to a minute for the end, while SYNC pulls the
 * field names and then each record. Once renting has succeeded, the rented object is given back on
 * every path. The exit code is 0 on success, 1 on a connector failure and 2 on too few arguments.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Lib.DBServiceConnector;

namespace ConnectorExample
{
    // Runs one SQL query (its '?' markers take the params in order) through Connector and prints field names and rows.
    // MEDIATOR: <host> is the Firebird host; SERVICE: <host:port> of the DB service (ASYNC waits for its end callback).
    internal class Program
    {
        static int Main(string[] args)
        {
            // Seven arguments are required, and anything after the query becomes a parameter.
            if (args.Length < 7)
            {
                Console.Error.WriteLine("usage: ConnectorExample MEDIATOR|SERVICE SYNC|ASYNC <host or host:port> <database> <user> <password> <query> [params...]");
                return 2;
            }
            // An unknown mode name makes Enum.Parse throw ArgumentException, and nothing here
            // catches it.
            Connector.Connector_Mode Mode = (Connector.Connector_Mode)Enum.Parse(typeof(Connector.Connector_Mode), args[0], true);
            Connector.Sync_Mode sMode = (Connector.Sync_Mode)Enum.Parse(typeof(Connector.Sync_Mode), args[1], true);

            Connector connector = new Connector();
            ConnectorReturnCode ret = connector.Init(Mode, sMode, 1, 4, Connector.DatabaseType.Firebird, args[2], args[3], args[4], args[5]);
            uint nDBObjID = 0;
            if (ret == ConnectorReturnCode.Success)
            {
                // nDBObjID names the rented object in every later call.
                ret = connector.Rent(ref nDBObjID);
            }
            if (ret != ConnectorReturnCode.Success)
            {
                Console.Error.WriteLine("Failed: " + ret);
                return 1;
            }
            for (int i = 7; i < args.Length; i++)
            {
                connector.AddParameter(nDBObjID, args[i]);
            }

            if (sMode == Connector.Sync_Mode.ASYNC)
            {
                ManualResetEvent evtEnd = new ManualResetEvent(false);
                // The callback captures this flag, so the header line is printed at most once,
                // from the first push that carries field names.
                bool bNamesPrinted = false;
                // IntPtr.Zero comes back as the callback's third argument, which this lambda does
                // not use.
                connector.SetServerPushCallback((RSs, bEndOfRecord, pInstance) =>
                {
                    if (!bNamesPrinted && RSs.listFieldName != null && RSs.listFieldName.Count > 0)
                    {
                        Console.WriteLine(string.Join("\t", RSs.listFieldName));
                        bNamesPrinted = true;
                    }
                    if (RSs.listRecordset != null)
                    {
                        foreach (Lib.DBServiceConnector.DBService.RecordSet RS in RSs.listRecordset)
                        {
                            Console.WriteLine(string.Join("\t", RS.listFieldData));
                        }
                    }
                    // The last push sets bEndOfRecord, and setting the event releases the wait
                    // below.
                    if (bEndOfRecord)
                    {
                        evtEnd.Set();
                    }
                }, IntPtr.Zero);
                ret = connector.Query(nDBObjID, args[6], false, 1);
                // Main waits only when Query was accepted. If no end push arrives within a minute,
                // the run counts as a ConnectorInternalError, though rows already printed stay
                // printed.
                if (ret == ConnectorReturnCode.Success && !evtEnd.WaitOne(TimeSpan.FromMinutes(1)))
                {
                    ret = ConnectorReturnCode.ConnectorInternalError;
                }
            }
            else
            {
                ret = connector.Query(nDBObjID, args[6], false);
                List<string> listRow = new List<string>();
                string strValue = "";
                // listRow.Count is the next field index. With three columns, indexes 0, 1 and 2
                // succeed and 3 fails, so the header has three names.
                while (ret == ConnectorReturnCode.Success && connector.GetFieldName(nDBObjID, listRow.Count, ref strValue) == ConnectorReturnCode.Success)
                {
                    listRow.Add(strValue);
                }
                Console.WriteLine(string.Join("\t", listRow));
                // listRow is reused as the row buffer, so each record prints as many fields as the
                // header has names.
                while (ret == ConnectorReturnCode.Success && connector.GetRecord(nDBObjID) == ConnectorReturnCode.Success)
                {
                    for (int i = 0; i < listRow.Count; i++)
                    {
                        connector.GetField(nDBObjID, i, ref strValue);
                        listRow[i] = strValue;
                    }
                    Console.WriteLine(string.Join("\t", listRow));
                }
            }
            connector.Return(nDBObjID);
            if (ret != ConnectorReturnCode.Success)
            {
                Console.Error.WriteLine("Failed: " + ret);
                return 1;
            }
            return 0;
        }
    }
}
