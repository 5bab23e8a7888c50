/*
 * Facade that the rest of the program calls for database work. Init picks a back end by
 * Connector_Mode and stores it in _Connector; every later call except GetVersion checks that field
 * and then forwards to that back end unchanged. A caller first calls Init, then Rent to obtain a
 * database object id. That id is passed to the parameter, cursor, query, execute, record, field
 * and transaction calls, and is given back with Return. Results come back only as
 * ConnectorReturnCode values, with data delivered through ref arguments. SetServerPushCallback
 * hands a CallbackRecordSets delegate and an instance pointer to the back end.
 */
using System;

using System.Reflection;

namespace Lib.DBServiceConnector
{
    public class Connector
    {
        #region DEFINE_CONSTANT
        /// <summary>
        /// The numeric values (Cursor_Server 0, Cursor_Client 1) matter because MediatorConnector
        /// casts this enum straight to the mediator's cursor type, so reordering members changes
        /// which cursor is requested.
        /// </summary>
        public enum CursorType 
	    { 
            Cursor_Server,
            Cursor_Client
        };

	    /// <summary>
	    /// Passed to the back end's Init, but MediatorConnector's Init drops it and never hands it
	    /// to the mediator.
	    /// </summary>
	    public enum Sync_Mode 
	    { 
		    SYNC,
		    ASYNC 
        };

	    /// <summary>
	    /// Init builds a ServiceConnector for SERVICE; any other value, MEDIATOR included, builds a
	    /// MediatorConnector.
	    /// </summary>
	    public enum Connector_Mode 
	    { 
		    SERVICE,
		    MEDIATOR
        };

        public enum TransactionState
        {
            NONE,
            RUNNING
        };

        /// <summary>
        /// Converted by number (Oracle 0, Mssql 1, Firebird 2) to the mediator's database type, so
        /// member order must stay aligned with it.
        /// </summary>
        public enum DatabaseType
        {
            Oracle,
            Mssql,
            Firebird
        }

        #endregion DEFINE_CONSTANT
        /// <summary>
        /// Signature of the handler given to SetServerPushCallback: it receives a batch of record
        /// sets, the bEndOfRecord flag and a raw instance pointer.
        /// </summary>
        public delegate void CallbackRecordSets(DBService.RecordSets RSs, bool bEndOfRecord, IntPtr pCallbackInstance);

        /// <summary>
        /// Null until Init runs, and every forwarding method tests this to return
        /// ConnectorNotInitialized (201).
        /// </summary>
        private DBConnector _Connector = null;

        /// <summary>
        /// The back end is assigned before its own Init is called, so _Connector is set even when
        /// that Init fails; later calls then forward to it instead of reporting
        /// ConnectorNotInitialized. Calling Init again replaces the earlier instance. Any failure
        /// from the back end, e.g. DBConnectionFail (4), is collapsed to InitializeFail (200), so
        /// the specific cause is not returned.
        /// </summary>
        public ConnectorReturnCode Init(Connector_Mode Mode, Sync_Mode sMode, int nPoolMinSize,
                int nPoolMaxSize, DatabaseType DBType, string strDBIP, string strDBName, string strDBAccount, string strDBPassword)
        {
            if (Mode == Connector_Mode.SERVICE)
            {
                _Connector = new ServiceConnector();
            }
            else
            {
                _Connector = new MediatorConnector();
            }


            if (ConnectorReturnCode.Success != _Connector.Init(sMode, nPoolMinSize, nPoolMaxSize, DBType, strDBIP, strDBName, strDBAccount, strDBPassword))
            {
                return ConnectorReturnCode.InitializeFail;
            }

            return ConnectorReturnCode.Success;
        }

        /// <summary>
        /// The back end writes the rented id into nDBObjID; that id is the handle every per-object
        /// call below takes.
        /// </summary>
        public ConnectorReturnCode Rent(ref uint nDBObjID)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.Rent(ref nDBObjID);
        }

        /// <summary>
        /// Same as Rent, except bControlMode is also handed to the back end.
        /// </summary>
        public ConnectorReturnCode Rent(ref uint nDBObjID, bool bControlMode)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.Rent(ref nDBObjID, bControlMode);
        }

        public ConnectorReturnCode Return(uint nDBObjID)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.Return(nDBObjID);
        }

        public ConnectorReturnCode Reset(uint nDBObjID)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.Reset(nDBObjID);
        }

        public ConnectorReturnCode AddParameter(uint nDBObjID, string strParameter)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.AddParameter(nDBObjID, strParameter);
        }

        public ConnectorReturnCode AddBinaryParameter(uint nDBObjID, byte[] byAParameter, int nParamSizeBytes)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.AddBinaryParameter(nDBObjID, byAParameter, nParamSizeBytes);
        }

        public ConnectorReturnCode SetCursorType(uint nDBObjID, CursorType Type)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.SetCursorType(nDBObjID, Type);
        }

        /// <summary>
        /// The record and field getters take the same id, so the result of a query stays with the
        /// rented object in the back end until it is read. The overload below also forwards
        /// nCallbackID.
        /// </summary>
        public ConnectorReturnCode Query(uint nDBObjID, string strQuery, bool bSP)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.Query(nDBObjID, strQuery, bSP);
        }
        public ConnectorReturnCode Query(uint nDBObjID, string strQuery, bool bSP, uint nCallbackID)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.Query(nDBObjID, strQuery, bSP, nCallbackID);
        }

        public ConnectorReturnCode QueryBinary(uint nDBObjID, string strQuery, bool bSP)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }

            return _Connector.QueryBinary(nDBObjID, strQuery, bSP);
        }

        public ConnectorReturnCode QueryBinary(uint nDBObjID, string strQuery, bool bSP, uint nCallbackID)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }

            return _Connector.QueryBinary(nDBObjID, strQuery, bSP, nCallbackID);
        }

        /// <summary>
        /// nRecAffectedCnt is written by the back end, not by this method.
        /// </summary>
        public ConnectorReturnCode Execute(uint nDBObjID, string strQuery, bool bSP, ref int nRecAffectedCnt)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.Execute(nDBObjID, strQuery, bSP, ref nRecAffectedCnt);
        }


        /// <summary>
        /// In mediator mode this becomes GetNextRecord, so each call advances one row, and running
        /// past the last row returns EndofRecordSet (206).
        /// </summary>
        public ConnectorReturnCode GetRecord(uint nDBObjID)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.GetRecord(nDBObjID);
        }

        public ConnectorReturnCode GetField(uint nDBObjID, int nIndex, ref string strFieldData)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.GetField(nDBObjID, nIndex, ref strFieldData);
        }

        public ConnectorReturnCode GetFieldCount(uint nDBObjID, ref int nCount)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.GetFieldCount(nDBObjID, ref nCount);
        }

        public ConnectorReturnCode GetFieldName(uint nDBObjID, int nIndex, ref string strFieldName)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.GetFieldName(nDBObjID, nIndex, ref strFieldName);
        }

        /// <summary>
        /// byABinaryData is passed by ref so the back end can fill or replace the buffer;
        /// nBufSizeBytes is forwarded as given.
        /// </summary>
        public ConnectorReturnCode GetBinaryData(uint nDBObjID, int nIndex, ref byte[] byABinaryData, int nBufSizeBytes)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.GetBinaryData(nDBObjID, nIndex, ref byABinaryData, nBufSizeBytes);
        }

        public ConnectorReturnCode BeginTransaction(uint nDBObjID)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.BeginTransaction(nDBObjID);
        }

        public ConnectorReturnCode EndTransaction(uint nDBObjID)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.EndTransaction(nDBObjID);
        }
        public ConnectorReturnCode CancelTransaction(uint nDBObjID)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.CancelTransaction(nDBObjID);
        }

        public ConnectorReturnCode GetDBReturnCode(uint nDBObjID, ref Int64 nDBReturnCode)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.GetDBReturnCode(nDBObjID, ref nDBReturnCode);
        }

        public ConnectorReturnCode SetServerPushCallback(CallbackRecordSets Callback, IntPtr pCallbackInstance)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }

            return _Connector.SetServerPushCallback(Callback, pCallbackInstance);

        }

        public ConnectorReturnCode GetVersion(ref string strVersion)
        {
            strVersion = (System.Reflection.Assembly.GetExecutingAssembly()).GetName().Version.ToString();

            if (strVersion != "")
            {
                return ConnectorReturnCode.Success;
            }
            return ConnectorReturnCode.ConnectorInternalError;
        }

        /// <summary>
        /// Unlike GetVersion, this asks the back end; MediatorConnector answers with the mediator
        /// assembly's version.
        /// </summary>
        public ConnectorReturnCode GetServiceVersion(ref string strServiceVersion)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }

            return _Connector.GetServiceVersion(ref strServiceVersion);
        }

        public ConnectorReturnCode MoveNextExecuteResult(uint nDBObjID)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.MoveNextExecuteResult(nDBObjID);
        }

        /// <summary>
        /// The affected-row count and the database return code for the id's current result both
        /// come back through ref arguments.
        /// </summary>
        public ConnectorReturnCode GetExecuteResult(uint nDBObjID, ref int nRecAffected, ref Int64 nDBReturnCode)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }
            return _Connector.GetExecuteResult(nDBObjID, ref nRecAffected, ref nDBReturnCode);
        }

        /// <summary>
        /// Takes no object id, so the size goes to the back end as a whole rather than to one
        /// rented object.
        /// </summary>
        public ConnectorReturnCode SetPagingSize(int nSize)
        {
            if (null == _Connector)
            {
                return ConnectorReturnCode.ConnectorNotInitialized;
            }

            return _Connector.SetPagingSize(nSize);
        }

    }
}
