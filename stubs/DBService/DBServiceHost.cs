// Stand-in for the DB service server that SERVICE mode of Lib.DBServiceConnector talks to (not to be had here).
// It hosts net.tcp://HOST:PORT/DBService/DBService.svc (IDBService) and /DBService/DBAsyncService.svc
// (IDBAsyncService with its callbacks) and speaks what the project's own WCF client sends with NetTcpBinding,
// Security None and a reliable session: .NET Message Framing (duplex session), binary session encoding,
// WS-ReliableMessaging February 2005, WS-Addressing 1.0 and SOAP 1.2, written by hand over a TcpListener.
// The work behind the operations is done by DBServiceWork through Lib.DBMediator.DBMediator.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using Lib.LoggerCS;

namespace DBServiceStub
{
    public class DBServiceHost : IDisposable
    {
        TcpListener _Listener = null;
        DBServiceWork _Work = null;
        readonly List<TcpClient> _listClient = new List<TcpClient>();

        public int Port { get; private set; }

        /// <summary>
        /// Initializes the DBMediator pool against Firebird and listens on Address:nPort (0 picks a free port, see Port).
        /// </summary>
        public Lib.DBMediator.E_ReturnCode Start(IPAddress Address, int nPort, string strDBIP, string strDBName, string strDBAccount, string strDBPassword)
        {
            _Work = new DBServiceWork();
            Lib.DBMediator.E_ReturnCode ret = _Work.Init(strDBIP, strDBName, strDBAccount, strDBPassword);
            if (ret != Lib.DBMediator.E_ReturnCode.Success)
            {
                return ret;
            }

            _Listener = new TcpListener(Address, nPort);
            _Listener.Start();
            Port = ((IPEndPoint)_Listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true }.Start();
            return ret;
        }

        void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = _Listener.AcceptTcpClient();
                    client.NoDelay = true;
                    lock (_listClient)
                    {
                        _listClient.Add(client);
                    }
                    new Thread(() =>
                    {
                        new DBServiceSession(client, _Work).Run();
                        lock (_listClient)
                        {
                            _listClient.Remove(client);
                        }
                    }) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // listener stopped
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public void Stop()
        {
            if (_Listener == null)
            {
                return;
            }
            _Listener.Stop();
            _Listener = null;
            lock (_listClient)
            {
                foreach (TcpClient client in _listClient)
                {
                    client.Close();
                }
            }
        }

        public void Dispose()
        {
            Stop();
        }
    }

    /// <summary>
    /// One client connection: framing records, the reliable session in both directions and the service operations.
    /// </summary>
    class DBServiceSession
    {
        internal const string RM = "http://schemas.xmlsoap.org/ws/2005/02/rm";
        const string SyncService = "http://tempuri.org/IDBService/";
        const string AsyncService = "http://tempuri.org/IDBAsyncService/";
        static readonly XNamespace RmNs = RM;
        static readonly XNamespace TempuriNs = "http://tempuri.org/";
        static readonly XNamespace WsaNs = "http://www.w3.org/2005/08/addressing";

        readonly TcpClient _Client;
        readonly Stream _Stream;
        readonly DBServiceWork _Work;
        // a session encoder keeps an in-band dictionary per direction: one instance reads, the other writes
        readonly MessageEncoder _ReadEncoder = new BinaryMessageEncodingBindingElement().CreateMessageEncoderFactory().CreateSessionEncoder();
        readonly MessageEncoder _WriteEncoder = new BinaryMessageEncodingBindingElement().CreateMessageEncoderFactory().CreateSessionEncoder();
        readonly BufferManager _BufferManager = BufferManager.CreateBufferManager(0, int.MaxValue);

        string _strVia = "";
        string _strInSeqID = null;      // the client's sequence, identified by this server
        string _strOutSeqID = null;     // the server's sequence, offered by the client
        long _nInLast = 0;
        long _nOutLast = 0;

        public DBServiceSession(TcpClient client, DBServiceWork work)
        {
            _Client = client;
            _Stream = client.GetStream();
            _Work = work;
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    int nRecord = _Stream.ReadByte();
                    switch (nRecord)
                    {
                        case 0x00: // version
                            // The version bytes here, like the mode and encoding bytes at 0x01 and
                            // 0x03, are read and dropped without any check in this stub, whereas a
                            // WCF net.tcp listener answers a value it does not support with a
                            // Fault record and closes.
                            ReadBytes(2);
                            break;
                        case 0x01: // mode (duplex)
                        case 0x03: // known encoding (binary session)
                            ReadBytes(1);
                            break;
                        case 0x02: // via
                            _strVia = Encoding.UTF8.GetString(ReadBytes(ReadSize()));
                            break;
                        case 0x0C: // preamble end
                            if (!_strVia.EndsWith("/DBService/DBService.svc") && !_strVia.EndsWith("/DBService/DBAsyncService.svc"))
                            {
                                byte[] byAFault = Encoding.UTF8.GetBytes("http://schemas.microsoft.com/ws/2006/05/framing/faults/EndpointNotFound");
                                WriteRecord(0x08, byAFault);
                                return;
                            }
                            WriteRecord(0x0B, null);
                            break;
                        case 0x06: // sized envelope
                            Handle(_ReadEncoder.ReadMessage(new ArraySegment<byte>(ReadBytes(ReadSize())), _BufferManager));
                            break;
                        case 0x07: // end
                            WriteRecord(0x07, null);
                            return;
                        default:
                            return;
                    }
                }
            }
            catch (Exception ex)
            {
                if (!(ex is IOException || ex is ObjectDisposedException))
                {
                    CGxLogger.GxLog(E_LogLevel.Error, string.Format("DBService session ended : {0}", ex));
                }
            }
            finally
            {
                _Client.Close();
            }
        }

        void Handle(Message msg)
        {
            string strAction = msg.Headers.Action;
            UniqueId RequestID = msg.Headers.MessageId;
            XElement Sequence = ReadHeader(msg, "Sequence");
            XElement Body = msg.IsEmpty ? null : (XElement)XNode.ReadFrom(msg.GetReaderAtBodyContents());

            // the client opens its sequence and offers the one the server answers in
            if (strAction == RM + "/CreateSequence")
            {
                _strOutSeqID = (string)Body.Element(RmNs + "Offer").Element(RmNs + "Identifier");
                _strInSeqID = "urn:uuid:" + Guid.NewGuid();
                Send(RM + "/CreateSequenceResponse", RequestID, false, new XElement(RmNs + "CreateSequenceResponse",
                    new XElement(RmNs + "Identifier", _strInSeqID),
                    new XElement(RmNs + "Accept", new XElement(RmNs + "AcksTo", new XElement(WsaNs + "Address", _strVia)))));
                return;
            }

            if (Sequence != null)
            {
                long nNumber = (long)Sequence.Element(RmNs + "MessageNumber");
                // Any number other than the next expected one is only acknowledged and then
                // dropped, as if it were a resend; a WCF reliable session with ordered delivery
                // instead buffers early messages within its transfer window and delivers them in
                // order.
                if (nNumber != _nInLast + 1)
                {
                    Send(RM + "/SequenceAcknowledgement", null, false, null);   // a resent message, handled already
                    return;
                }
                _nInLast = nNumber;
            }

            string strArg = Body != null && Body.HasElements ? (string)((XElement)Body.FirstNode) : null;
            switch (strAction)
            {
                case RM + "/AckRequested":
                    Send(RM + "/SequenceAcknowledgement", null, false, null);
                    break;
                // the client's Close: its LastMessage and TerminateSequence are answered in kind, ending both sequences at once
                case RM + "/LastMessage":
                    Send(RM + "/LastMessage", null, true, null);
                    break;
                case RM + "/TerminateSequence":
                    Send(RM + "/TerminateSequence", null, false, new XElement(RmNs + "TerminateSequence", new XElement(RmNs + "Identifier", _strOutSeqID)));
                    break;
                case SyncService + "QueryJSON":
                    Reply(RequestID, strAction, _Work.QueryJSON(strArg));
                    break;
                case SyncService + "ExecuteJSON":
                    Reply(RequestID, strAction, _Work.ExecuteJSON(strArg));
                    break;
                case SyncService + "DBServiceProcessJSON":
                    Reply(RequestID, strAction, _Work.DBServiceProcessJSON(strArg));
                    break;
                case SyncService + "GetServiceVersion":
                case AsyncService + "GetServiceVersion":
                    Reply(RequestID, strAction, _Work.GetServiceVersion());
                    break;
                case AsyncService + "QueryJSON":   // one-way: acknowledged, then the callbacks go in the server's sequence
                    Send(RM + "/SequenceAcknowledgement", null, false, null);
                    _Work.AsyncQueryJSON(strArg, (strJSONRecordsets, bEnd) =>
                        Send(AsyncService + (bEnd ? "OnAsyncEnd" : "OnAsyncRecordsets"), null, true,
                            new XElement(TempuriNs + (bEnd ? "OnAsyncEnd" : "OnAsyncRecordsets"), new XElement(TempuriNs + "strJSONRecordsets", strJSONRecordsets))));
                    break;
            }
        }

        void Reply(UniqueId RequestID, string strAction, string strResult)
        {
            string strOperation = strAction.Substring(strAction.LastIndexOf('/') + 1);
            Send(strAction + "Response", RequestID, true,
                new XElement(TempuriNs + (strOperation + "Response"), new XElement(TempuriNs + (strOperation + "Result"), strResult)));
        }

        /// <summary>
        /// Sends a message; bInSequence puts it in the server's sequence. Every message acknowledges what the client sent.
        /// </summary>
        void Send(string strAction, UniqueId RelatesTo, bool bInSequence, XElement Body)
        {
            Message msg = Body == null
                ? Message.CreateMessage(MessageVersion.Soap12WSAddressing10, strAction)
                : Message.CreateMessage(MessageVersion.Soap12WSAddressing10, strAction, Body.CreateReader());
            if (RelatesTo != null)
            {
                msg.Headers.RelatesTo = RelatesTo;
            }
            // Messages sent in the server's sequence are written once and never sent again, even
            // if the client does not acknowledge them, unlike a WCF reliable session, which
            // retransmits until it gets an acknowledgement.
            if (bInSequence)
            {
                bool bLast = strAction == RM + "/LastMessage";
                msg.Headers.Add(new RmHeader("Sequence", new XElement(RmNs + "Identifier", _strOutSeqID),
                    new XElement(RmNs + "MessageNumber", ++_nOutLast), bLast ? new XElement(RmNs + "LastMessage") : null));
            }
            if (_nInLast > 0)
            {
                msg.Headers.Add(new RmHeader("SequenceAcknowledgement", new XElement(RmNs + "Identifier", _strInSeqID),
                    new XElement(RmNs + "AcknowledgementRange", new XAttribute("Upper", _nInLast), new XAttribute("Lower", 1))));
            }
            ArraySegment<byte> Payload = _WriteEncoder.WriteMessage(msg, int.MaxValue, _BufferManager);
            WriteRecord(0x06, Payload.AsSpan().ToArray());
            _BufferManager.ReturnBuffer(Payload.Array);
        }

        static XElement ReadHeader(Message msg, string strName)
        {
            int nIndex = msg.Headers.FindHeader(strName, RM);
            return nIndex < 0 ? null : (XElement)XNode.ReadFrom(msg.Headers.GetReaderAtHeader(nIndex));
        }

        void WriteRecord(byte byType, byte[] byAData)
        {
            MemoryStream Record = new MemoryStream();
            Record.WriteByte(byType);
            if (byAData != null)
            {
                for (uint nSize = (uint)byAData.Length; ; nSize >>= 7)
                {
                    Record.WriteByte((byte)(nSize < 0x80 ? nSize : (nSize & 0x7F) | 0x80));
                    if (nSize < 0x80)
                    {
                        break;
                    }
                }
                Record.Write(byAData, 0, byAData.Length);
            }
            Record.WriteTo(_Stream);
        }

        int ReadSize()
        {
            int nSize = 0;
            for (int nShift = 0; ; nShift += 7)
            {
                int nByte = _Stream.ReadByte();
                if (nByte < 0)
                {
                    throw new EndOfStreamException();
                }
                nSize |= (nByte & 0x7F) << nShift;
                if ((nByte & 0x80) == 0)
                {
                    return nSize;
                }
            }
        }

        byte[] ReadBytes(int nCount)
        {
            byte[] byAData = new byte[nCount];
            _Stream.ReadExactly(byAData, 0, nCount);
            return byAData;
        }
    }

    /// <summary>
    /// A WS-ReliableMessaging header (Sequence, SequenceAcknowledgement) written from its child elements.
    /// </summary>
    class RmHeader : MessageHeader
    {
        readonly string _strName;
        readonly XElement[] _Content;

        public RmHeader(string strName, params XElement[] Content)
        {
            _strName = strName;
            _Content = Content;
        }

        public override string Name { get { return _strName; } }
        public override string Namespace { get { return DBServiceSession.RM; } }

        protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion)
        {
            foreach (XElement Element in _Content)
            {
                Element?.WriteTo(writer);
            }
        }
    }
}
