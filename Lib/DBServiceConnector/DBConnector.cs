/*
 * Defines the contract a database connector follows: rent a handle, queue parameters, run queries
 * or executes, then walk the results record by record and field by field, with every outcome
 * reported as a ConnectorReturnCode. Each call after Rent takes the object ID that Rent returned.
 * Abstract members must be implemented, while the virtual ones cover optional features such as
 * control-mode renting, callback queries, server push, routing, multi-result executes and paging.
 * Those virtual members return InvalidFunctionCall unless a subclass overrides them.
 */
using System;

namespace Lib.DBServiceConnector
{
    public abstract class DBConnector
    {
        protected DBConnector()
        {
        }

        public abstract ConnectorReturnCode Init(Connector.Sync_Mode sMode, int nPoolMinSize, int nPoolMaxSize, Connector.DatabaseType DBType, string strDBIP, string strDBName, string strDBAccount, string strDBPassword);
        /// <summary>
        /// Hands back through nDBObjID the handle that the other per-handle calls take.
        /// </summary>
        public abstract ConnectorReturnCode Rent(ref uint nDBObjID);
        
        /// <summary>
        /// By default, control-mode renting is refused. ServiceConnector overrides this, and its
        /// one-argument Rent forwards here with false.
        /// </summary>
        public virtual ConnectorReturnCode Rent(ref uint nDBObjID, bool bControlMode)
        {
            return ConnectorReturnCode.InvalidFunctionCall;
        }
        public abstract ConnectorReturnCode Return(uint nDBObjID);
        public abstract ConnectorReturnCode Reset(uint nDBObjID);

        public abstract ConnectorReturnCode AddParameter(uint nDBObjID, string strParameter);
        public abstract ConnectorReturnCode AddBinaryParameter(uint nDBObjID, byte[] byAParameter, int nParamSizeBytes);

        public abstract ConnectorReturnCode SetCursorType(uint nDBObjID, Connector.CursorType Type);

        public abstract ConnectorReturnCode Query(uint nDBObjID, string strQuery, bool bSP);
        /// <summary>
        /// Overload that tags a query with a callback ID for pushed results; the three-argument
        /// form is the one every connector must support.
        /// </summary>
        public virtual ConnectorReturnCode Query(uint nDBObjID, string strQuery, bool bSP, uint nCallbackID)
        {
            return ConnectorReturnCode.InvalidFunctionCall;
        }
        public abstract ConnectorReturnCode QueryBinary(uint nDBObjID, string strQuery, bool bSP);
        public virtual ConnectorReturnCode QueryBinary(uint nDBObjID, string strQuery, bool bSP, uint nCallbackID)
        {
            return ConnectorReturnCode.InvalidFunctionCall;
        }
        public abstract ConnectorReturnCode Execute(uint nDBObjID, string strQuery, bool bSP, ref int nRecAffectedCnt);

        public abstract ConnectorReturnCode GetRecord(uint nDBObjID);
        /// <summary>
        /// Get field data of recent query(by Index number)
        /// </summary>
        /// <param name="nIndex">Zero-based field index</param>
        /// <param name="strFieldData">Retrieved field data in string</param>
        public abstract ConnectorReturnCode GetField(uint nDBObjID, int nIndex, ref string strFieldData);
        public abstract ConnectorReturnCode GetFieldCount(uint nDBObjID, ref int nCount);
        public abstract ConnectorReturnCode GetFieldName(uint nDBObjID, int nIndex, ref string strFieldName);

        public abstract ConnectorReturnCode GetBinaryData(uint nDBObjID, int nIndex, ref byte[] byABinaryData, int nBufSizeBytes);

        /// <summary>
        /// Begin transaction(Only SYNC Mode)
        /// </summary>
        public abstract ConnectorReturnCode BeginTransaction(uint nDBObjID);
        /// <summary>
        /// End transaction and commit work done.
        /// </summary>
        public abstract ConnectorReturnCode EndTransaction(uint nDBObjID);
        /// <summary>
        /// Cancel all works from BeginTransaction.
        /// </summary>
        public abstract ConnectorReturnCode CancelTransaction(uint nDBObjID);

        public abstract ConnectorReturnCode GetDBReturnCode(uint nDBObjID, ref long nDBReturnCode);
        public abstract ConnectorReturnCode GetServiceVersion(ref string strServiceVersion);

        /// <summary>
        /// Registers the function that receives pushed record sets, together with an instance
        /// pointer that is handed back on each call.
        /// </summary>
        public virtual ConnectorReturnCode SetServerPushCallback(Connector.CallbackRecordSets Callback, IntPtr pCallbackInstance)
        {
            return ConnectorReturnCode.InvalidFunctionCall;
        }

        public virtual ConnectorReturnCode AddRouteServer(string strRouteAddr)
        {
            return ConnectorReturnCode.InvalidFunctionCall;
        }

        /// <summary>
        /// Together with GetExecuteResult, this walks the per-statement results of an execute; the
        /// base class provides neither.
        /// </summary>
        public virtual ConnectorReturnCode MoveNextExecuteResult(uint nDBObjID)
        {
            return ConnectorReturnCode.InvalidFunctionCall;
        }

        public virtual ConnectorReturnCode GetExecuteResult(uint nDBObjID, ref int nRecAffected, ref long nDBReturnCode)
        {
            return ConnectorReturnCode.InvalidFunctionCall;
        }

        /// <summary>
        /// Paging size for result delivery, which means something only to connectors that override
        /// it.
        /// </summary>
        public virtual ConnectorReturnCode SetPagingSize(int nSize)
        {
            return ConnectorReturnCode.InvalidFunctionCall;
        }
    }
}
