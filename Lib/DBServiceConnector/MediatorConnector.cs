/*
 * Runs database work in process through a Lib.DBMediator.DBMediator instance, and is what
 * Connector creates for any mode other than SERVICE. Each override forwards its arguments to the
 * matching mediator method on the single _DBCtrl field. It then converts the mediator's
 * E_ReturnCode into a ConnectorReturnCode through CastToConnectorReturnCode. Cursor and database
 * type arguments are converted by number, so their members must line up with the mediator's enums.
 * GetServiceVersion is the exception: it never touches _DBCtrl and reports the mediator assembly's
 * version.
 */
using System;

namespace Lib.DBServiceConnector
{
    internal class MediatorConnector : DBConnector
    {
        /// <summary>
        /// Created in the constructor and shared by every call on this connector, so all ids rented
        /// here belong to this one mediator.
        /// </summary>
        private Lib.DBMediator.DBMediator _DBCtrl = null;

        public MediatorConnector(){

            // The field is always null when the constructor runs, so each MediatorConnector gets
            // its own new mediator.
            if(this._DBCtrl == null){
                this._DBCtrl = new Lib.DBMediator.DBMediator();
            }
        }
        /// <summary>
        /// Codes whose numbers match ConnectorReturnCode are cast straight across, e.g.
        /// MaxPoolSizeExceeded stays 6. Four codes with different numbers are mapped by name into
        /// the 200 block, e.g. EndofRecordSet becomes 206. Any other value becomes
        /// DBMediatorInternlError (101), and the mediator's own value is lost.
        /// </summary>
        private static ConnectorReturnCode CastToConnectorReturnCode(Lib.DBMediator.E_ReturnCode MediatorRC)
        {
            switch (MediatorRC)
            {
                case Lib.DBMediator.E_ReturnCode.Success:
                case Lib.DBMediator.E_ReturnCode.DBConnectionFail:
                case Lib.DBMediator.E_ReturnCode.MaxPoolSizeExceeded:
                case Lib.DBMediator.E_ReturnCode.QueryTimeException:
                case Lib.DBMediator.E_ReturnCode.NotReturnedErrorCodeAtSP:
                case Lib.DBMediator.E_ReturnCode.LoggerDllNotFound:
                    // The cast keeps the number, so this relies on each listed mediator code
                    // having the same value as the ConnectorReturnCode of the same name.
                    return (ConnectorReturnCode)MediatorRC;
                case Lib.DBMediator.E_ReturnCode.InvalidArgument:
                    return ConnectorReturnCode.InvalidArgument;
                case Lib.DBMediator.E_ReturnCode.RecordSetNotExist:
                    return ConnectorReturnCode.RecordSetNotExist;
                case Lib.DBMediator.E_ReturnCode.EndofRecordSet:
                    return ConnectorReturnCode.EndofRecordSet;
                case Lib.DBMediator.E_ReturnCode.InvalidFunctionCall:
                    return ConnectorReturnCode.InvalidFunctionCall;
                default:
                    // DBMediator codes with no Connector counterpart.
                    return ConnectorReturnCode.DBMediatorInternlError;
            }
        }

        /// <summary>
        /// sMode is not passed on, so the sync setting makes no difference here. DBType is cast by
        /// number, e.g. Mssql (1) becomes the mediator's type with value 1.
        /// </summary>
        public override ConnectorReturnCode Init(Connector.Sync_Mode sMode, int nPoolMinSize, int nPoolMaxSize, Connector.DatabaseType DBType, string strDBIP, string strDBName, string strDBAccount, string strDBPassword)
        {
            Lib.DBMediator.E_ReturnCode ret = this._DBCtrl.Init(nPoolMinSize, nPoolMaxSize, (Lib.DBMediator.DatabaseType)DBType, strDBIP, strDBName, strDBAccount, strDBPassword);
            return MediatorConnector.CastToConnectorReturnCode(ret);
        }

        /// <summary>
        /// The mediator writes the new id into nDBObjID; a pool failure such as MaxPoolSizeExceeded
        /// passes through the cast table as 6.
        /// </summary>
        public override ConnectorReturnCode Rent(ref uint nDBObjID)
        {
            Lib.DBMediator.E_ReturnCode ret = this._DBCtrl.Rent(ref nDBObjID);
            return MediatorConnector.CastToConnectorReturnCode(ret);
        }
        public override ConnectorReturnCode Return(uint nDBObjID)
        {
            Lib.DBMediator.E_ReturnCode ret = this._DBCtrl.Return(nDBObjID);
            return MediatorConnector.CastToConnectorReturnCode(ret);
        }
        public override ConnectorReturnCode Reset(uint nDBObjID)
        {
            Lib.DBMediator.E_ReturnCode ret = this._DBCtrl.Reset(nDBObjID);
            return MediatorConnector.CastToConnectorReturnCode(ret);
        }
        public override ConnectorReturnCode AddParameter(uint nDBObjID, string strParameter)
        {
            Lib.DBMediator.E_ReturnCode ret = this._DBCtrl.AddParameter(nDBObjID, strParameter);
            return MediatorConnector.CastToConnectorReturnCode(ret);
        }

        public override ConnectorReturnCode AddBinaryParameter(uint nDBObjID, byte[] byAParameter, int nParamSizeBytes)
        {
            Lib.DBMediator.E_ReturnCode ret = this._DBCtrl.AddBinaryParameter(nDBObjID, byAParameter, nParamSizeBytes);
            return MediatorConnector.CastToConnectorReturnCode(ret);
        }
        public override ConnectorReturnCode SetCursorType(uint nDBObjID, Connector.CursorType Type)
        {
            Lib.DBMediator.E_ReturnCode ret = this._DBCtrl.SetCursorType(nDBObjID, (Lib.DBMediator.E_CursorType)Type);
            return MediatorConnector.CastToConnectorReturnCode(ret);
        }

        public override ConnectorReturnCode Query(uint nDBObjID, string strQuery, bool bSP)
        {
            Lib.DBMediator.E_ReturnCode ret = this._DBCtrl.Query(nDBObjID, strQuery, bSP);
            return MediatorConnector.CastToConnectorReturnCode(ret);
        }

        public override ConnectorReturnCode QueryBinary(uint nDBObjID, string strQuery, bool bSP)
        {
            Lib.DBMediator.E_ReturnCode ret = this._DBCtrl.QueryBinary(nDBObjID, strQuery, bSP);
            return MediatorConnector.CastToConnectorReturnCode(ret);
        }

        public override ConnectorReturnCode Execute(uint nDBObjID, string strQuery, bool bSP, ref int nRecAffectedCnt)
        {
            // nRecAffectedCnt goes to the mediator by ref, so the caller's variable receives the
            // count directly.
            Lib.DBMediator.E_ReturnCode ret = this._DBCtrl.Execute(nDBObjID, strQuery, bSP, ref nRecAffectedCnt);
            return MediatorConnector.CastToConnectorReturnCode(ret);
        }

        /// <summary>
        /// Maps to the mediator's GetNextRecord, so each call advances one row; the end of data is
        /// reported as EndofRecordSet (206) through the cast table.
        /// </summary>
        public override ConnectorReturnCode GetRecord(uint nDBObjID)
        {
            Lib.DBMediator.E_ReturnCode ret = this._DBCtrl.GetNextRecord(nDBObjID);
            return MediatorConnector.CastToConnectorReturnCode(ret);
        }

        public override ConnectorReturnCode GetField(uint nDBObjID, int nIndex, ref string strFieldData)
        {
            Lib.DBMediator.E_ReturnCode ret = this._DBCtrl.GetField(nDBObjID, nIndex, ref strFieldData);
            return MediatorConnector.CastToConnectorReturnCode(ret);
        }
        public override ConnectorReturnCode GetFieldCount(uint nDBObjID, ref int nCount)
        {
            Lib.DBMediator.E_ReturnCode ret = this._DBCtrl.GetFieldCount(nDBObjID, ref nCount);
            return MediatorConnector.CastToConnectorReturnCode(ret);
        }
        public override ConnectorReturnCode GetFieldName(uint nDBObjID, int nIndex, ref string strFieldName)
        {
            Lib.DBMediator.E_ReturnCode ret = this._DBCtrl.GetFieldName(nDBObjID, nIndex, ref strFieldName);
            return MediatorConnector.CastToConnectorReturnCode(ret);
        }
        /// <summary>
        /// The buffer reference and its size go to the mediator unchanged, and it may fill or
        /// replace the array the caller passed.
        /// </summary>
        public override ConnectorReturnCode GetBinaryData(uint nDBObjID, int nIndex, ref byte[] byABinaryData, int nBufSizeBytes)
        {
            Lib.DBMediator.E_ReturnCode ret = this._DBCtrl.GetBinaryData(nDBObjID, nIndex, ref byABinaryData, nBufSizeBytes);
            return MediatorConnector.CastToConnectorReturnCode(ret);
        }

        public override ConnectorReturnCode BeginTransaction(uint nDBObjID)
        {
            Lib.DBMediator.E_ReturnCode ret = this._DBCtrl.BeginTransaction(nDBObjID);
            return MediatorConnector.CastToConnectorReturnCode(ret);
        }
        public override ConnectorReturnCode EndTransaction(uint nDBObjID)
        {
            Lib.DBMediator.E_ReturnCode ret = this._DBCtrl.EndTransaction(nDBObjID);
            return MediatorConnector.CastToConnectorReturnCode(ret);
        }
        public override ConnectorReturnCode CancelTransaction(uint nDBObjID)
        {
            Lib.DBMediator.E_ReturnCode ret = this._DBCtrl.CancelTransaction(nDBObjID);
            return MediatorConnector.CastToConnectorReturnCode(ret);
        }

        public override ConnectorReturnCode GetDBReturnCode(uint nDBObjID, ref Int64 nDBReturnCode)
        {
            Lib.DBMediator.E_ReturnCode ret = this._DBCtrl.GetDBReturnCode(nDBObjID, ref nDBReturnCode);
            return MediatorConnector.CastToConnectorReturnCode(ret);
        }

        public override ConnectorReturnCode GetServiceVersion(ref string strServiceVersion)
        {
            // Reads the version of the assembly that defines DBMediator, so the result follows
            // whichever mediator library is loaded. It always returns Success and does not depend
            // on _DBCtrl having been initialized.
            strServiceVersion = (System.Reflection.Assembly.GetAssembly(typeof(Lib.DBMediator.DBMediator))).GetName().Version.ToString();
            return ConnectorReturnCode.Success;
        }
    }
}
