/*
 * Implements DBConnector by talking to a remote database service over WCF net.tcp, packing each
 * request as JSON with DataContractJsonSerializer. Init only picks the mode and endpoint. Rent
 * opens a plain channel in SYNC mode, or in ASYNC mode a duplex channel whose CallbackHandler
 * routes pushed record sets back into AsyncCallback. In SYNC mode, AddParameter builds
 * _QueryDataInfo; Query sends it and stores the reply in _RecordSets for GetRecord and GetField to
 * walk, while Execute moves it into the _QueryDataInfos batch, which is sent at once or held until
 * EndTransaction. In control mode, Rent, Return, Reset and the transaction calls are forwarded to
 * the service through DBServiceProcess.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Description;

using Lib.LoggerCS;


namespace Lib.DBServiceConnector
{
    public class ServiceConnector : DBConnector
    {
        /// <summary>
        /// Endpoint URI built by Init from the host argument; SYNC and ASYNC modes point at
        /// different service paths.
        /// </summary>
        string _strServerAddr = "";

        /// <summary>
        /// Channel for SYNC mode, created by Rent and cleared by Return. A non-null value is what
        /// marks the connector as rented in SYNC mode.
        /// </summary>
        DBService.IDBService _proxy = null;
        /// <summary>
        /// Duplex channel for ASYNC mode; its callbacks come back through CallbackHandler into
        /// AsyncCallback.
        /// </summary>
        DBAsyncService.IDBAsyncService _AsyncProxy = null;

        /// <summary>
        /// Batch of statements for Execute. Queued entries stay here while a transaction runs and
        /// are sent together by EndTransaction.
        /// </summary>
        DBService.QueryDataInfos _QueryDataInfos = null;
        /// <summary>
        /// Statement being assembled: AddParameter and AddBinaryParameter append to it, and Query
        /// or Execute fill in the text.
        /// </summary>
        DBService.QueryDataInfo _QueryDataInfo = null;
        /// <summary>
        /// Result of the last SYNC query. Execute clears it, so GetDBReturnCode then falls back to
        /// the execute results.
        /// </summary>
        DBService.RecordSets _RecordSets = null;
        /// <summary>
        /// RUNNING makes Execute queue instead of send, makes Query refuse, and makes
        /// DataInitialization keep the pending batch.
        /// </summary>
        Connector.TransactionState _TransactionState = Connector.TransactionState.NONE;
        Connector.Sync_Mode _SyncMode;
        Connector.CallbackRecordSets _Callback = null;

        IntPtr _pCallbackInstance = IntPtr.Zero;

        /// <summary>
        /// Starts at -1 so the first GetRecord lands on record 0; the field readers reject any
        /// index outside the list.
        /// </summary>
        int _nCurrRecordIndex = -1;

        /// <summary>
        /// Result of the last Execute or EndTransaction; MoveNextExecuteResult walks its
        /// per-statement list.
        /// </summary>
        DBService.ExecuteResults _ExecuteResults = null;
        /// <summary>
        /// Cursor into _ExecuteResults.listExecuteResult; it stays -1 until MoveNextExecuteResult
        /// is called.
        /// </summary>
        int _nCurrExResultIndex = -1;

        /// <summary>
        /// Sent with each ASYNC query; zero unless SetPagingSize was called.
        /// </summary>
        int _nPagingSize = 0;
        /// <summary>
        /// Callback IDs whose pushed batches are dropped. Each ID suppresses one batch, since
        /// CallbackCancelCheck removes it on a match.
        /// </summary>
        List<uint> _listCallbackCancel = null;

        /******************************************************************************************
                 * 2018.12.11] Add. DBRentServer 모드 구현시 사용
        ******************************************************************************************/
        bool _bControlMode = false;


        #region DBConnector API 구현부
        /// <summary>
        /// Only the mode and strDBIP are used here, strDBIP as the host part of a net.tcp URI; no
        /// channel is created until Rent.
        /// </summary>
        public override ConnectorReturnCode Init(Connector.Sync_Mode sMode, int nPoolMinSize, int nPoolMaxSize, Connector.DatabaseType DBType, string strDBIP, string strDBName, string strDBAccount, string strDBPassword)
        {
            _SyncMode = sMode;
            if (_SyncMode == Connector.Sync_Mode.SYNC)
            {
                _strServerAddr = "net.tcp://" + strDBIP + "/DBService/DBService.svc";
            }
            else
            {
                _strServerAddr = "net.tcp://" + strDBIP + "/DBService/DBAsyncService.svc";
            }

            return ConnectorReturnCode.Success;
        }

        /////////////////////////////////////////////////////////////////
        private ConnectorReturnCode DBServiceProcess(ref uint nDBObjID, DBService.DBServiceHandleCode eDBSHandle)
        {
            // Control-mode commands travel only over the SYNC proxy, so a connector without one
            // reports ConnectorNotInitialized.
            if (_proxy == null)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }

            // The request carries just the handle ID and the command. The service answers with the
            // same structure, filling in the ID and Returncode.
            DBService.HandleDataInfo DBSHandle = new DBService.HandleDataInfo
            {
                nDBObjID = nDBObjID,
                MethodCode = eDBSHandle
            };

            try
            {
                string strJSONQuery = MakeJSONFromQueryData(DBSHandle, typeof(DBService.HandleDataInfo));
                string strResultJSON = _proxy.DBServiceProcessJSON(strJSONQuery);

                MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(strResultJSON));
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(DBService.HandleDataInfo));
                DBSHandle = serializer.ReadObject(memoryStream) as DBService.HandleDataInfo;
                memoryStream.Close();
            }
            catch (Exception ex)
            {
                // Any transport or serialization failure is logged and turned into
                // ConnectorInternalError, leaving nDBObjID unchanged.
                CGxLogger.GxLog(E_LogLevel.Error, string.Format("Exception : {0}", ex.Message));
                return ConnectorReturnCode.ConnectorInternalError;
            }

            // For Rent, this is where the service-assigned ID reaches the caller; the service's
            // numeric Returncode is cast straight to ConnectorReturnCode.
            nDBObjID = DBSHandle.nDBObjID;

            return (ConnectorReturnCode)DBSHandle.Returncode;
        }
        /////////////////////////////////////////////////////////////////

        /////////////////////////////////////////////////////////////////
        public override ConnectorReturnCode Rent(ref uint nDBObjID)
        {
            // Plain renting: no service-side handle is requested.
            return Rent(ref nDBObjID, false);
        }

        public override ConnectorReturnCode Rent(ref uint nDBObjID, bool bControlMode)
        {
            // A connector holds one channel at a time, and the check looks only at the proxy
            // belonging to the current mode.
            if ((_SyncMode == Connector.Sync_Mode.SYNC && _proxy != null) || (_SyncMode == Connector.Sync_Mode.ASYNC && _AsyncProxy != null))
            {
                return ConnectorReturnCode.AlreadyRented;
            }

            _bControlMode = bControlMode;

            // Control mode needs the SYNC proxy for DBServiceProcess, so ASYNC combined with
            // control mode is refused before any channel is built.
            if (_SyncMode == Connector.Sync_Mode.ASYNC && _bControlMode == true)
            {
                return ConnectorReturnCode.ControlModeFail;
            }

            // Clearing the transaction state first lets DataInitialization replace the batch and
            // the pending statement.
            _TransactionState = Connector.TransactionState.NONE;
            this.DataInitialization();

            Uri serverAddr = new Uri(_strServerAddr);

            // Message and string limits are raised to int.MaxValue so large record sets fit. Sends
            // may take up to five minutes, and the reliable session stays open through twenty
            // minutes of inactivity.
            NetTcpBinding binding = new NetTcpBinding
            {
                MaxBufferSize = int.MaxValue,
                MaxReceivedMessageSize = int.MaxValue,
                SendTimeout = new TimeSpan(0, 5, 0),
            };
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.Security.Mode = SecurityMode.None;
            binding.ReliableSession.Enabled = true;
            binding.ReliableSession.InactivityTimeout = new TimeSpan(0, 20, 0);
            try
            {
                if (_SyncMode == Connector.Sync_Mode.SYNC)
                {
                    // Create SyncProxy
                    _proxy = new ChannelFactory<DBService.IDBService>(new ServiceEndpoint(ContractDescription.GetContract(typeof(DBService.IDBService)), binding, new EndpointAddress(serverAddr))).CreateChannel();
                }
                else
                {
                    // Create AsyncProxy
                    var callback = new InstanceContext(new CallbackHandler(this));
                    // The CallbackHandler holds this connector, so pushed results reach
                    // AsyncCallback for as long as the channel lives.
                    _AsyncProxy = new DuplexChannelFactory<DBAsyncService.IDBAsyncService>(callback, binding, new EndpointAddress(serverAddr)).CreateChannel();

                }

            }
            catch (EndpointNotFoundException)
            {
                // Only a missing endpoint is mapped to a return code here; other exceptions from
                // channel creation propagate to the caller.
                CGxLogger.GxLog(E_LogLevel.Error, string.Format("Endpoint Not Found Exception ({0})", _strServerAddr));
                return ConnectorReturnCode.DBServiceEndpointNotfound;
            }

            if (_bControlMode == true)
            {
                // The service assigns the handle ID, which DBServiceProcess writes back into
                // nDBObjID.
                return DBServiceProcess(ref nDBObjID, DBService.DBServiceHandleCode.Rent);
            }
            else
            {
                // Without control mode the ID is a fixed 1, and outside control mode the other
                // methods do not send it to the service.
                nDBObjID = 1;
                return ConnectorReturnCode.Success;
            }
        }
        /////////////////////////////////////////////////////////////////

        /////////////////////////////////////////////////////////////////
        public override ConnectorReturnCode Return(uint nDBObjID)
        {
            ConnectorReturnCode retCode;

            // The service-side handle is released while the proxy is still open, since
            // DBServiceProcess needs it; its result becomes the return value.
            if (_bControlMode == true)
            {
                retCode = DBServiceProcess(ref nDBObjID, DBService.DBServiceHandleCode.Return);
            }
            else
            {
                retCode = ConnectorReturnCode.Success;
            }

            if (_SyncMode == Connector.Sync_Mode.SYNC)
            {
                // Clean SyncProxy
                if (_proxy == null)
                {
                    return ConnectorReturnCode.ConnectorNotInitialized;
                }

                var clientChannel = (ICommunicationObject)_proxy;
                // Close throws on a faulted channel, so Abort tears it down instead and the proxy
                // is still cleared, allowing a new Rent.
                try
                {
                    clientChannel.Close();
                }
                catch
                {
                    clientChannel.Abort();
                }

                this.DataInitialization();
                // Nulling the proxy is what lets Rent succeed again.
                _proxy = null;
            }
            else
            {
                // Clean AsyncProxy
                if (_AsyncProxy == null)
                {
                    return ConnectorReturnCode.ConnectorNotInitialized;
                }

                var clientChannel = (ICommunicationObject)_AsyncProxy;
                try
                {
                    clientChannel.Close();
                }
                catch
                {
                    clientChannel.Abort();
                }
                _AsyncProxy = null;
            }

            return retCode;
        }
        /////////////////////////////////////////////////////////////////

        /////////////////////////////////////////////////////////////////
        public override ConnectorReturnCode Reset(uint nDBObjID)
        {
            // Clears queued parameters, results and cursors locally. A running transaction keeps
            // its batch because DataInitialization checks the state.
            this.DataInitialization();
            if (_bControlMode == true)
            {
                return DBServiceProcess(ref nDBObjID, DBService.DBServiceHandleCode.Reset);
            }
            else
            {
                return ConnectorReturnCode.Success;
            }
        }

        /////////////////////////////////////////////////////////////////
        public override ConnectorReturnCode AddParameter(uint nDBObjID, string strParameter)
        {
            if (_QueryDataInfo == null)
            {
                _QueryDataInfo = new DBService.QueryDataInfo();
            }
            // The list is created on demand, for example after Execute swaps in a fresh
            // QueryDataInfo that has none.
            if (_QueryDataInfo.listParameter == null)
            {
                _QueryDataInfo.listParameter = new List<DBService.Parameter>();
            }

            // Parameters are sent in the order they are added, each tagged with its data type.
            DBService.Parameter parameter = new DBService.Parameter();
            parameter.ParamDataType = DBService.DataType.STRING;
            parameter.strParameterData = strParameter;
            _QueryDataInfo.listParameter.Add(parameter);
            return ConnectorReturnCode.Success;
        }


        public override ConnectorReturnCode AddBinaryParameter(uint nDBObjID, byte[] byAParameter, int nParamSizeBytes)
        {
            if (_QueryDataInfo == null)
            {
                _QueryDataInfo = new DBService.QueryDataInfo();
            }
            if (_QueryDataInfo.listParameter == null)
            {
                _QueryDataInfo.listParameter = new List<DBService.Parameter>();
            }

            DBService.Parameter parameter = new DBService.Parameter();
            parameter.ParamDataType = DBService.DataType.BINARY;
            // Only the first nParamSizeBytes bytes are kept. A 10-byte buffer with size 4 sends 4
            // bytes, a size larger than the buffer keeps the whole buffer, and zero or less keeps
            // none.
            parameter.binaryParam = byAParameter.Take(nParamSizeBytes).ToArray();
            _QueryDataInfo.listParameter.Add(parameter);
            return ConnectorReturnCode.Success;
        }

        /////////////////////////////////////////////////////////////////
        public override ConnectorReturnCode SetCursorType(uint nDBObjID, Connector.CursorType Type)
        {
            // Server-side cursors are refused; any other type is accepted without being stored.
            if (Type == Connector.CursorType.Cursor_Server)
            {
                return ConnectorReturnCode.UnSupportedParameter;
            }

            return ConnectorReturnCode.Success;
        }


        /////////////////////////////////////////////////////////////////
        public override ConnectorReturnCode Query(uint nDBObjID, string strQuery, bool bSP)
        {
            // Callback ID 0 is used when the caller gives none.
            return Query(nDBObjID, strQuery, bSP, 0);
        }

        public override ConnectorReturnCode Query(uint nDBObjID, string strQuery, bool bSP, uint nCallbackID)
        {
            if (_TransactionState == Connector.TransactionState.RUNNING)
            {
                return ConnectorReturnCode.InvalidFunctionCall;//should use Execute
            }

            // Created by Rent through DataInitialization, so this catches calls made before
            // renting.
            if (_QueryDataInfo == null)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            /////////////////////////////////////////////////////////////////
            /// 2018.12.11] Add: 
            /// 초기 Entry를 들어온 DBObjID와 동일하게 설정한다.
            if(_bControlMode == true)
            {
                _QueryDataInfo.nDBObjID = nDBObjID;
                _QueryDataInfo.bControlMode = _bControlMode;
            }
            /////////////////////////////////////////////////////////////////

            _ExecuteResults = null;

            // The statement object is not replaced after sending, so its parameters remain on it
            // until Reset, Execute or a new Rent.
            _QueryDataInfo.nCallbackID = nCallbackID;
            _QueryDataInfo.strSPName = strQuery;

            // In SYNC mode the result lands in _RecordSets. In ASYNC mode nothing is stored here,
            // and results arrive later via AsyncCallback.
            return this.Query(_QueryDataInfo, ref _RecordSets);
        }

        public override ConnectorReturnCode QueryBinary(uint nDBObjID, string strQuery, bool bSP)
        {
            return QueryBinary(nDBObjID, strQuery, bSP, 0);
        }

        public override ConnectorReturnCode QueryBinary(uint nDBObjID, string strQuery, bool bSP, uint nCallbackID = 0)
        {
            // Sets bLOBReturn on the pending statement, which then takes the normal Query path and
            // keeps the flag for later queries on the same object.
            _QueryDataInfo.bLOBReturn = true;
            return this.Query(nDBObjID, strQuery, bSP, nCallbackID);
        }

        public override ConnectorReturnCode Execute(uint nDBObjID, string strQuery, bool bSP, ref int nRecAffectedCnt)
        {
            // Batched executes exist only in SYNC mode.
            if (_SyncMode == Connector.Sync_Mode.ASYNC)
            {
                return ConnectorReturnCode.InvalidFunctionCall;
            }

            if (_QueryDataInfos == null || _QueryDataInfo == null)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }

            /////////////////////////////////////////////////////////////////
            /// 2018.12.11] Add: 
            /// 초기 Entry를 들어온 DBObjID와 동일하게 설정한다.
            if (_bControlMode == true)
            {
                _QueryDataInfos.nDBObjID = nDBObjID;
                _QueryDataInfos.bControlMode = _bControlMode;
            }
            /////////////////////////////////////////////////////////////////

            _QueryDataInfo.strSPName = strQuery;
            if (_QueryDataInfos.listQueryDataInfo == null)
            {
                _QueryDataInfos.listQueryDataInfo = new List<DBService.QueryDataInfo>();
            }
            // The pending statement joins the batch, and a fresh one without a parameter list
            // takes its place, so the next AddParameter starts clean.
            _QueryDataInfos.listQueryDataInfo.Add(_QueryDataInfo);
            _QueryDataInfo = new DBService.QueryDataInfo();

            nRecAffectedCnt = 0;
            _RecordSets = null;

            // Inside a transaction the statement is only queued. nRecAffectedCnt stays 0, and
            // EndTransaction sends the batch.
            if (_TransactionState == Connector.TransactionState.RUNNING)
            {
                return ConnectorReturnCode.Success;
            }

            // Sends the whole batch. The internal Execute nulls its list afterwards, so later
            // statements start a new batch.
            ConnectorReturnCode retCode = this.Execute(_QueryDataInfos, ref _ExecuteResults);

            if ((_ExecuteResults != null) && (_ExecuteResults.listExecuteResult != null) && (_ExecuteResults.listExecuteResult.Count > 0))
            {
                // Only the first statement's count is reported here; MoveNextExecuteResult and
                // GetExecuteResult reach the rest.
                nRecAffectedCnt = _ExecuteResults.listExecuteResult[0].nRecAffected;
            }

            return retCode;
        }

        /////////////////////////////////////////////////////////////////
        public override ConnectorReturnCode GetRecord(uint nDBObjID)
        {
            if (_RecordSets != null && _RecordSets.listRecordset != null)
            {
                // Advances before checking, so after a fresh query the first call moves from -1 to
                // 0. With three records, the fourth call returns EndofRecordSet, and later calls
                // keep advancing past the end.
                ++_nCurrRecordIndex;
                if (_nCurrRecordIndex >= 0 && _nCurrRecordIndex < _RecordSets.listRecordset.Count)
                {
                    return ConnectorReturnCode.Success;
                }
                else
                {
                    return ConnectorReturnCode.EndofRecordSet;
                }
            }
            else
            {
                return ConnectorReturnCode.RecordSetNotExist;
            }
        }

        /// <summary>
        /// Get field data of recent query(by Index number)
        /// </summary>
        /// <param name="nIndex">Zero-based field index</param>
        /// <param name="strFieldData">Retrieved field data in string</param>
        public override ConnectorReturnCode GetField(uint nDBObjID, int nIndex, ref string strFieldData)
        {
            strFieldData = "";

            if (_RecordSets != null && _RecordSets.listRecordset != null)
            {
                // Requires a successful GetRecord first; the -1 starting index gives
                // InvalidFunctionCall.
                if (_nCurrRecordIndex < 0 || _nCurrRecordIndex >= _RecordSets.listRecordset.Count)
                {
                    return ConnectorReturnCode.InvalidFunctionCall;
                }
                if (nIndex < 0 || nIndex >= _RecordSets.listRecordset[_nCurrRecordIndex].listFieldData.Count)
                {
                    return ConnectorReturnCode.InvalidArgument;
                }
                // Fields come back as strings from the deserialized record set.
                strFieldData = _RecordSets.listRecordset[_nCurrRecordIndex].listFieldData[nIndex];
                return ConnectorReturnCode.Success;
            }
            else
            {
                return ConnectorReturnCode.RecordSetNotExist;
            }
        }


        public override ConnectorReturnCode GetFieldCount(uint nDBObjID, ref int nCount)
        {
            if (_RecordSets != null && _RecordSets.listRecordset != null)
            {
                if (_nCurrRecordIndex < 0 || _nCurrRecordIndex >= _RecordSets.listRecordset.Count)
                {
                    return ConnectorReturnCode.InvalidFunctionCall;
                }
                if (_RecordSets.listRecordset[_nCurrRecordIndex].listFieldData != null)
                {
                    nCount = _RecordSets.listRecordset[_nCurrRecordIndex].listFieldData.Count;
                    return ConnectorReturnCode.Success;
                }
                else
                {
                    CGxLogger.GxLog(E_LogLevel.Error, string.Format("No data in Current RecordSet!"));
                    return ConnectorReturnCode.ConnectorInternalError;
                }
            }
            else
            {
                return ConnectorReturnCode.RecordSetNotExist;
            }
        }

        public override ConnectorReturnCode GetFieldName(uint nDBObjID, int nIndex, ref string strFieldName)
        {
            strFieldName = "";

            // Field names belong to the whole record set, so this works before the first
            // GetRecord.
            if (_RecordSets != null && _RecordSets.listFieldName != null)
            {
                if (nIndex < 0 || nIndex >= _RecordSets.listFieldName.Count)
                {
                    return ConnectorReturnCode.InvalidArgument;
                }
                strFieldName = _RecordSets.listFieldName[nIndex];
                return ConnectorReturnCode.Success;
            }
            else
            {
                return ConnectorReturnCode.RecordSetNotExist;
            }
        }

        public override ConnectorReturnCode GetBinaryData(uint nDBObjID, int nIndex, ref byte[] byABinaryData, int nBufSizeBytes)
        {
            if (_RecordSets != null && _RecordSets.listRecordset != null)
            {
                if (_nCurrRecordIndex < 0 || _nCurrRecordIndex >= _RecordSets.listRecordset.Count)
                {
                    return ConnectorReturnCode.InvalidFunctionCall;
                }
                // Copies the current record's binaryData to the start of the caller's array, which
                // must hold at least that many bytes or Array.CopyTo throws.
                _RecordSets.listRecordset[_nCurrRecordIndex].binaryData.CopyTo(byABinaryData, 0);
                return ConnectorReturnCode.Success;
            }
            else
            {
                return ConnectorReturnCode.RecordSetNotExist;
            }
        }

        public override ConnectorReturnCode BeginTransaction(uint nDBObjID)
        {
            // In control mode the transaction lives on the service side; otherwise it is emulated
            // locally by holding Execute batches.
            if (_bControlMode == true)
            {
                return DBServiceProcess(ref nDBObjID, DBService.DBServiceHandleCode.BeginTransaction);
            }
            else
            {
                _TransactionState = Connector.TransactionState.RUNNING;
                // A batch whose list is non-null still holds statements not yet sent, and it is
                // replaced so the transaction starts empty.
                if (_QueryDataInfos == null || _QueryDataInfos.listQueryDataInfo != null)
                {
                    _QueryDataInfos = new DBService.QueryDataInfos();
                }
                return ConnectorReturnCode.Success;
            }
        }

        public override ConnectorReturnCode EndTransaction(uint nDBObjID)
        {
            if (_bControlMode == true)
            {
                return DBServiceProcess(ref nDBObjID, DBService.DBServiceHandleCode.EndTransaction);
            }

            if (_TransactionState == Connector.TransactionState.RUNNING && _QueryDataInfos != null)
            {
                // Sends every statement queued since BeginTransaction in one ExecuteJSON call, and
                // the results are then read with MoveNextExecuteResult. The state returns to NONE
                // whatever the outcome.
                ConnectorReturnCode retCode = this.Execute(_QueryDataInfos, ref _ExecuteResults);
                _TransactionState = Connector.TransactionState.NONE;
                return retCode;
            }
            // Without a running local transaction there is nothing to commit.
            return ConnectorReturnCode.InvalidFunctionCall;
        }

        public override ConnectorReturnCode CancelTransaction(uint nDBObjID)
        {
            if (_bControlMode == true)
            {
                return DBServiceProcess(ref nDBObjID, DBService.DBServiceHandleCode.CancelTransaction);
            }

            if (_TransactionState == Connector.TransactionState.RUNNING)
            {
                // The state goes to NONE before Reset so that DataInitialization discards the
                // queued batch instead of keeping it.
                _TransactionState = Connector.TransactionState.NONE;
                this.Reset(0);
                return ConnectorReturnCode.Success;
            }
            return ConnectorReturnCode.InvalidFunctionCall;
        }

        public override ConnectorReturnCode GetDBReturnCode(uint nDBObjID, ref long nDBReturnCode)
        {
            // A query result takes precedence. Execute clears _RecordSets and Query clears
            // _ExecuteResults, so normally only the latest kind is present.
            if (_RecordSets != null)
            {
                nDBReturnCode = _RecordSets.nDBReturnCode;
            }
            else if (_ExecuteResults != null && _ExecuteResults.listExecuteResult != null && _ExecuteResults.listExecuteResult.Count > 0)
            {
                // Needs MoveNextExecuteResult first, because the index starts at -1.
                if (_nCurrExResultIndex < 0 || _nCurrExResultIndex >= _ExecuteResults.listExecuteResult.Count)
                {
                    return ConnectorReturnCode.InvalidFunctionCall;
                }
                nDBReturnCode = _ExecuteResults.listExecuteResult[_nCurrExResultIndex].nDBReturnCode;
            }
            else
            {
                return ConnectorReturnCode.InvalidFunctionCall;
            }

            return ConnectorReturnCode.Success;
        }

        public override ConnectorReturnCode GetServiceVersion(ref string strServiceVersion)
        {
            // Asks the SYNC proxy only, so in ASYNC mode this reports ConnectorNotInitialized.
            if (_proxy == null)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;             
            }

            strServiceVersion = "";
            try
            {
                strServiceVersion = _proxy.GetServiceVersion();
            }
            catch (Exception ex)
            {
                CGxLogger.GxLog(E_LogLevel.Error, string.Format("Exception : {0}", ex.Message));
            }

            // An empty version, including one left empty by an exception, is treated as failure.
            if (strServiceVersion != "")
            {
                return ConnectorReturnCode.Success;
            }
            else
            {
                CGxLogger.GxLog(E_LogLevel.Warn, string.Format("Service version is empty"));
                return ConnectorReturnCode.ConnectorInternalError;
            }
        }

        ///////////////////////////////////////////////
        public void AsyncCallback(DBService.RecordSets RSs, bool bEndOfRecord)
        {
            // Only partial batches can be suppressed by cancellation; the end notification is
            // always passed on, so the receiver sees the query finish.
            if (bEndOfRecord == false)
            {
                bool bCancel = CallbackCancelCheck(RSs.nCallbackID);
                if (bCancel == true)
                {
                    return;
                }
            }

            // The instance pointer from SetServerPushCallback is passed back as given, and a
            // callback must be registered before results arrive.
            _Callback(RSs, bEndOfRecord, _pCallbackInstance);
        }

        public override ConnectorReturnCode SetServerPushCallback(Connector.CallbackRecordSets Callback, IntPtr pCallbackInstance)
        {
             // Stored for AsyncCallback; replacing it affects only batches that arrive afterwards.
             _Callback = Callback;
             _pCallbackInstance = pCallbackInstance;
             return ConnectorReturnCode.Success;
        }

        public override ConnectorReturnCode AddRouteServer(string strRouteAddr)
        {
            // Accepted without effect; this connector uses only the address from Init.
            return ConnectorReturnCode.Success;
        }

        public override ConnectorReturnCode MoveNextExecuteResult(uint nDBObjID)
        {
            if (_ExecuteResults == null || _ExecuteResults.listExecuteResult == null)
            {
                return ConnectorReturnCode.InvalidFunctionCall;
            }

            // Stops before stepping past the last entry. With two results the index goes from -1
            // to 0 to 1, and a third call returns EndofExecuteResult because 1 + 2 > 2.
            if (_nCurrExResultIndex + 2 > _ExecuteResults.listExecuteResult.Count)
            {
                return ConnectorReturnCode.EndofExecuteResult;
            }

            _nCurrExResultIndex++;
            return ConnectorReturnCode.Success;
        }


        public override ConnectorReturnCode GetExecuteResult(uint nDBObjID, ref int nRecAffected, ref long nDBReturnCode)
        {
            // -1 means MoveNextExecuteResult has not been called since the last execute.
            if (_ExecuteResults == null || _ExecuteResults.listExecuteResult == null || _nCurrExResultIndex == -1)
            {
                return ConnectorReturnCode.InvalidFunctionCall;
            }
            nRecAffected = _ExecuteResults.listExecuteResult[_nCurrExResultIndex].nRecAffected;
            nDBReturnCode = _ExecuteResults.listExecuteResult[_nCurrExResultIndex].nDBReturnCode;
            return ConnectorReturnCode.Success;
        }

        public override ConnectorReturnCode SetPagingSize(int nSize)
        {
            // Read only by the ASYNC query path, which copies it into each request.
            _nPagingSize = nSize;
            return ConnectorReturnCode.Success;
        }
        #endregion // DBConnector API 구현부



        #region _Internal Method
        /// <summary>
        /// Shared send path for Query. In SYNC mode the reply is deserialized into rsResult, and
        /// its Returncode becomes the result.
        /// </summary>
        ConnectorReturnCode Query(DBService.QueryDataInfo QueryData, ref DBService.RecordSets rsResult)
        {
            if (_SyncMode == Connector.Sync_Mode.SYNC)
            {
                // Using SyncProxy
                if (_proxy == null)
                {
                    return ConnectorReturnCode.ConnectorNotInitialized;
                }

                try
                {
                    string strJSONQuery = MakeJSONFromQueryData(QueryData, typeof(DBService.QueryDataInfo));
                    string strResultJSON = _proxy.QueryJSON(strJSONQuery);

                    MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(strResultJSON));
                    DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(DBService.RecordSets));
                    rsResult = serializer.ReadObject(memoryStream) as DBService.RecordSets;
                    memoryStream.Close();
                }
                catch (Exception ex)
                {
                    CGxLogger.GxLog(E_LogLevel.Error, string.Format("Exception : {0}", ex.Message));
                    return ConnectorReturnCode.ConnectorInternalError;
                }

                return (ConnectorReturnCode)rsResult.Returncode;
            }
            else
            {
                // Using AsyncProxy
                if (_AsyncProxy == null)
                {
                    return ConnectorReturnCode.ConnectorNotInitialized;
                }

                // The ASYNC branch sends the connector's _QueryDataInfo with the current paging
                // size, and Success means only that the request was sent.
                _QueryDataInfo.nPagingSize = _nPagingSize;

                try
                {
                    string strJSONQuery = MakeJSONFromQueryData(_QueryDataInfo, typeof(DBService.QueryDataInfo));
                    _AsyncProxy.QueryJSON(strJSONQuery);
                }
                catch (Exception ex)
                {
                    CGxLogger.GxLog(E_LogLevel.Error, string.Format("Exception : {0}", ex.Message));
                    return ConnectorReturnCode.ConnectorInternalError;
                }

                return ConnectorReturnCode.Success;
            }
        }

        /// <summary>
        /// Sends a QueryDataInfos batch over ExecuteJSON and deserializes the ExecuteResults reply;
        /// ASYNC mode and a missing proxy are rejected up front.
        /// </summary>
        ConnectorReturnCode Execute(DBService.QueryDataInfos ExecuteData, ref DBService.ExecuteResults exResults)
        {
            if (_SyncMode == Connector.Sync_Mode.ASYNC)
            {
                return ConnectorReturnCode.InvalidFunctionCall;
            }

            if (_proxy == null)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }

            try
            {
                string strJSONQuery = MakeJSONFromQueryData(ExecuteData, typeof(DBService.QueryDataInfos));
                // The batch is serialized before its list is cleared, so the request still carries
                // every queued statement while the connector's batch is left empty for the next
                // round.
                ExecuteData.listQueryDataInfo = null;
                string strResultJSON = _proxy.ExecuteJSON(strJSONQuery);

                MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(strResultJSON));
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(DBService.ExecuteResults));
                exResults = serializer.ReadObject(memoryStream) as DBService.ExecuteResults;
                memoryStream.Close();
            }
            catch (Exception ex)
            {
                CGxLogger.GxLog(E_LogLevel.Error, string.Format("Exception : {0}", ex.Message));
                return ConnectorReturnCode.ConnectorInternalError;
            }

            return (ConnectorReturnCode)exResults.Returncode;
        }

        /// <summary>
        /// Serializes obj as the given data-contract type and returns the UTF-8 text, the form each
        /// JSON service call here sends.
        /// </summary>
        string MakeJSONFromQueryData(object obj, Type type)
        {
            string strJSON = "";

            DataContractJsonSerializer serializer = new DataContractJsonSerializer(type);
            MemoryStream memoryStream = new MemoryStream();
            serializer.WriteObject(memoryStream, obj);
            strJSON = Encoding.UTF8.GetString(memoryStream.ToArray());
            memoryStream.Close();

            return strJSON;
        }

        void DataInitialization()
        {
            // While a transaction runs, the batch and the pending statement survive so Reset does
            // not lose queued work; results and both cursors are always cleared.
            if (_TransactionState != Connector.TransactionState.RUNNING)
            {
                _QueryDataInfos = new DBService.QueryDataInfos();
                _QueryDataInfo = new DBService.QueryDataInfo();
            }
       
            _RecordSets = null;
            _nCurrRecordIndex = -1;

            _ExecuteResults = null;
            _nCurrExResultIndex = -1;
        }

        bool CallbackCancelCheck(uint nCallbackID)
        {
            // List.Remove deletes only the first matching entry, so an ID added twice cancels two
            // batches.
            if (_listCallbackCancel != null && _listCallbackCancel.Remove(nCallbackID) == true)
            {
                return true;
            }

            return false;
        }

        #endregion // _Internal Method
    }
}
