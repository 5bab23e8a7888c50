// Start of the DB service stand-in (see DBServiceHost.cs):
//   DBService <port> <dbhost> <database> <user> <password>
// listens on 127.0.0.1:<port> and works on the Firebird database <dbhost>:<database> until it is stopped.
using System;
using System.Net;
using System.Threading;

namespace DBServiceStub
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 5)
            {
                Console.Error.WriteLine("usage: DBService <port> <dbhost> <database> <user> <password>");
                return 1;
            }

            DBServiceHost host = new DBServiceHost();
            Lib.DBMediator.E_ReturnCode ret = host.Start(IPAddress.Loopback, int.Parse(args[0]), args[1], args[2], args[3], args[4]);
            if (ret != Lib.DBMediator.E_ReturnCode.Success)
            {
                Console.Error.WriteLine("DBMediator Init failed: " + ret);
                return 1;
            }

            Console.WriteLine("DBService stand-in listening on net.tcp://127.0.0.1:" + host.Port + "/DBService/");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
