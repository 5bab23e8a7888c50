// Part of the DB service stand-in (see DBServiceHost.cs): the IDBService / IDBAsyncService operations,
// JSON of the DBService data contracts in and out, the work done through Lib.DBMediator.DBMediator.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Text.RegularExpressions;
using Lib.DBMediator;
using Lib.DBServiceConnector.DBService;

namespace DBServiceStub
{
    class DBServiceWork
    {
        const int PoolMinSize = 1;
        const int PoolMaxSize = 10;

        readonly DBMediator _DBCtrl = new DBMediator();

        public E_ReturnCode Init(string strDBIP, string strDBName, string strDBAccount, string strDBPassword)
        {
            return _DBCtrl.Init(PoolMinSize, PoolMaxSize, DatabaseType.Firebird, strDBIP, strDBName, strDBAccount, strDBPassword);
        }

        public string GetServiceVersion()
        {
            return typeof(DBServiceWork).Assembly.GetName().Version.ToString();
        }

        public string QueryJSON(string strJSONQueryDataInfo)
        {
            return ToJSON(Query(FromJSON<QueryDataInfo>(strJSONQueryDataInfo), null));
        }

        /// <summary>
        /// Pushes the rows nPagingSize at a time (all at once when it is not above 0), then the end with the return codes.
        /// </summary>
        public void AsyncQueryJSON(string strJSONQueryDataInfo, Action<string, bool> Callback)
        {
            RecordSets RSs = Query(FromJSON<QueryDataInfo>(strJSONQueryDataInfo), Page => Callback(ToJSON(Page), false));
            Callback(ToJSON(RSs), true);
        }

        /// <summary>
        /// Runs every query of the list on one DB object; outside control mode all in one transaction of its own,
        /// in control mode inside whatever transaction the client began on its object.
        /// </summary>
        public string ExecuteJSON(string strJSONQueryDataInfos)
        {
            QueryDataInfos Infos = FromJSON<QueryDataInfos>(strJSONQueryDataInfos);
            ExecuteResults Results = new ExecuteResults { listExecuteResult = new List<ExecuteResult>() };
            uint nDBObjID = Infos.nDBObjID;

            E_ReturnCode ret = RentFor(Infos.bControlMode, ref nDBObjID);
            if (ret == E_ReturnCode.Success)
            {
                if (!Infos.bControlMode)
                {
                    ret = _DBCtrl.BeginTransaction(nDBObjID);
                }
                foreach (QueryDataInfo Info in Infos.listQueryDataInfo ?? new List<QueryDataInfo>())
                {
                    if (ret != E_ReturnCode.Success)
                    {
                        break;
                    }
                    int nRecAffected = 0;
                    long nDBReturnCode = 0;
                    ret = AddParameters(nDBObjID, Info.listParameter);
                    if (ret == E_ReturnCode.Success)
                    {
                        ret = _DBCtrl.Execute(nDBObjID, Info.strSPName, IsSPName(Info.strSPName), ref nRecAffected);
                    }
                    _DBCtrl.GetDBReturnCode(nDBObjID, ref nDBReturnCode);
                    Results.listExecuteResult.Add(new ExecuteResult { nRecAffected = nRecAffected, nDBReturnCode = (int)nDBReturnCode });
                }
                if (!Infos.bControlMode)
                {
                    if (ret == E_ReturnCode.Success)
                    {
                        ret = _DBCtrl.EndTransaction(nDBObjID);
                    }
                    else
                    {
                        _DBCtrl.CancelTransaction(nDBObjID);
                    }
                    _DBCtrl.Return(nDBObjID);
                }
            }

            Results.Returncode = (ServiceReturnCode)ret;
            return ToJSON(Results);
        }

        /// <summary>
        /// Rent, Reset, Return and the transaction calls on the DB object a control-mode client keeps between requests.
        /// </summary>
        public string DBServiceProcessJSON(string strJSONHandleDataInfo)
        {
            HandleDataInfo Handle = FromJSON<HandleDataInfo>(strJSONHandleDataInfo);
            uint nDBObjID = Handle.nDBObjID;
            E_ReturnCode ret;

            switch (Handle.MethodCode)
            {
                case DBServiceHandleCode.Rent:
                    ret = _DBCtrl.Rent(ref nDBObjID);
                    break;
                case DBServiceHandleCode.Reset:
                    ret = _DBCtrl.Reset(nDBObjID);
                    break;
                case DBServiceHandleCode.Return:
                    ret = _DBCtrl.Return(nDBObjID);
                    break;
                case DBServiceHandleCode.BeginTransaction:
                    ret = _DBCtrl.BeginTransaction(nDBObjID);
                    break;
                case DBServiceHandleCode.EndTransaction:
                    ret = _DBCtrl.EndTransaction(nDBObjID);
                    break;
                case DBServiceHandleCode.CancelTransaction:
                    ret = _DBCtrl.CancelTransaction(nDBObjID);
                    break;
                default:
                    ret = E_ReturnCode.InvalidArgument;
                    break;
            }

            Handle.nDBObjID = nDBObjID;
            Handle.Returncode = (ServiceReturnCode)ret;
            return ToJSON(Handle);
        }

        /// <summary>
        /// One query on a DB object rented for it (in control mode: on the client's object). With Page set,
        /// the rows go to it a page at a time as they are read, the last page short, and the record sets returned hold none.
        /// </summary>
        RecordSets Query(QueryDataInfo Info, Action<RecordSets> Page)
        {
            RecordSets RSs = new RecordSets { nCallbackID = Info.nCallbackID, listFieldName = new List<string>(), listRecordset = new List<RecordSet>() };
            uint nDBObjID = Info.nDBObjID;

            E_ReturnCode ret = RentFor(Info.bControlMode, ref nDBObjID);
            if (ret == E_ReturnCode.Success)
            {
                bool bSP = IsSPName(Info.strSPName);
                ret = AddParameters(nDBObjID, Info.listParameter);
                if (ret == E_ReturnCode.Success)
                {
                    ret = Info.bLOBReturn ? _DBCtrl.QueryBinary(nDBObjID, Info.strSPName, bSP) : _DBCtrl.Query(nDBObjID, Info.strSPName, bSP);
                }
                if (ret == E_ReturnCode.Success)
                {
                    ret = ReadRecords(nDBObjID, Info, RSs, Page);
                }
                long nDBReturnCode = 0;
                _DBCtrl.GetDBReturnCode(nDBObjID, ref nDBReturnCode);
                RSs.nDBReturnCode = (int)nDBReturnCode;
                if (!Info.bControlMode)
                {
                    _DBCtrl.Return(nDBObjID);
                }
            }

            RSs.Returncode = (ServiceReturnCode)ret;
            return RSs;
        }

        E_ReturnCode ReadRecords(uint nDBObjID, QueryDataInfo Info, RecordSets RSs, Action<RecordSets> Page)
        {
            int nFieldCount = 0;
            E_ReturnCode ret = _DBCtrl.GetFieldCount(nDBObjID, ref nFieldCount);
            for (int i = 0; i < nFieldCount && ret == E_ReturnCode.Success; i++)
            {
                string strFieldName = "";
                ret = _DBCtrl.GetFieldName(nDBObjID, i, ref strFieldName);
                RSs.listFieldName.Add(strFieldName);
            }

            while (ret == E_ReturnCode.Success && (ret = _DBCtrl.GetNextRecord(nDBObjID)) == E_ReturnCode.Success)
            {
                RecordSet RS = new RecordSet { listFieldData = new List<string>() };
                for (int i = 0; i < nFieldCount && ret == E_ReturnCode.Success; i++)
                {
                    string strFieldData = "";
                    ret = _DBCtrl.GetField(nDBObjID, i, ref strFieldData);
                    RS.listFieldData.Add(strFieldData);
                }
                if (Info.bLOBReturn)
                {
                    RS.binaryData = ReadBinary(nDBObjID, nFieldCount);
                }
                RSs.listRecordset.Add(RS);
                if (Page != null && RSs.listRecordset.Count == Info.nPagingSize)
                {
                    Page(RSs);
                    RSs.listRecordset = new List<RecordSet>();
                }
            }
            if (Page != null && RSs.listRecordset.Count > 0)
            {
                Page(RSs);
                RSs.listRecordset = new List<RecordSet>();
            }

            return ret == E_ReturnCode.EndofRecordSet ? E_ReturnCode.Success : ret;
        }

        /// <summary>
        /// RecordSet has one binaryData per row: the stand-in takes the row's first field that reads as binary.
        /// </summary>
        byte[] ReadBinary(uint nDBObjID, int nFieldCount)
        {
            for (int i = 0; i < nFieldCount; i++)
            {
                byte[] byABinaryData = null;
                if (_DBCtrl.GetBinaryData(nDBObjID, i, ref byABinaryData, int.MaxValue) == E_ReturnCode.Success)
                {
                    return byABinaryData;
                }
            }
            return null;
        }

        /// <summary>
        /// Outside control mode a request rents a DB object for itself (and returns it after); in control mode it runs on
        /// the client's object, cleared first of what an earlier request left there, as the request carries all its parameters.
        /// </summary>
        E_ReturnCode RentFor(bool bControlMode, ref uint nDBObjID)
        {
            return bControlMode ? _DBCtrl.Reset(nDBObjID) : _DBCtrl.Rent(ref nDBObjID);
        }

        E_ReturnCode AddParameters(uint nDBObjID, List<Parameter> listParameter)
        {
            E_ReturnCode ret = E_ReturnCode.Success;
            foreach (Parameter param in listParameter ?? new List<Parameter>())
            {
                ret = param.ParamDataType == DataType.BINARY
                    ? _DBCtrl.AddBinaryParameter(nDBObjID, param.binaryParam, param.binaryParam.Length)
                    : _DBCtrl.AddParameter(nDBObjID, param.strParameterData);
                if (ret != E_ReturnCode.Success)
                {
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// QueryDataInfo carries the query in strSPName and no stored-procedure flag: the stand-in takes a bare
        /// identifier (e.g. "SP_GET_ITEMS") as a stored procedure name and anything else as SQL text.
        /// </summary>
        static bool IsSPName(string strQuery)
        {
            return Regex.IsMatch(strQuery ?? "", @"^\s*[A-Za-z_][A-Za-z0-9_$]*\s*$");
        }

        static T FromJSON<T>(string strJSON)
        {
            using (MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(strJSON)))
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(memoryStream);
            }
        }

        static string ToJSON<T>(T obj)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(memoryStream, obj);
                return Encoding.UTF8.GetString(memoryStream.ToArray());
            }
        }
    }
}
