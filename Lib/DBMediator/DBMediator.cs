using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
#pragma warning disable 618 // System.Data.SqlClient and System.Data.OracleClient are marked obsolete; they are the providers used here
#if NETFRAMEWORK
using System.Data.OracleClient;
#else
using Oracle.ManagedDataAccess.Client;
#endif

using Lib.LoggerCS;

namespace Lib.DBMediator
{
    public enum E_ReturnCode
    {
        Success = 0,
        InvalidArgument = 1,
        DBMediatorNotInitialized = 2,
        UnrentedObjectRequested = 3,
        DBConnectionFail = 4,
        MemoryAllocException = 5,
        MaxPoolSizeExceeded = 6,
        DBIsNotConnected = 7,
        QueryTimeException = 8,
        NotReturnedErrorCodeAtSP = 9,
        RecordSetNotExist = 10,
        EndofRecordSet = 11,
        InvalidFunctionCall = 12,
        ClientCursorNotSupported = 13,
        AlreadyTransactionStarted = 14,
        LoggerDllNotFound = 15,
        TransactionNotStarted = 16,
        EndofDBMediatorReturncode = 17
    }

    public enum DatabaseType
    {
        Oracle,
        Mssql,
        Firebird
    }

    public enum E_CursorType
    {
        Cursor_Server,
        Cursor_Client
    }

    /// <summary>
    /// Pool of database objects (one open ADO.NET connection each), rented and returned by id; Rent/Return are thread-safe.
    /// Init opens nPoolMinSize objects, Rent adds more up to nPoolMaxSize. Records are read forward (server cursor only).
    /// Parameters (AddParameter/AddBinaryParameter) bind by position:
    ///  - SQL text: to the '?' markers outside quoted literals, in order.
    ///  - stored procedure (bSP): to the procedure's inputs, in order.
    /// Query keeps them for the next query, Execute uses them up, Reset clears them.
    /// DB return code (GetDBReturnCode) of a stored procedure:
    ///  - Mssql: its RETURN value (EXEC @RETURN_VALUE = name ...), known once all records were read.
    ///  - Firebird: its first output when run by Execute (EXECUTE PROCEDURE); Query selects its rows (SELECT * FROM name(...)).
    ///  - Oracle: its last OUT argument (BEGIN name(..., :RETURN_VALUE); END;).
    /// NotReturnedErrorCodeAtSP: the last command gave no return code (not a stored procedure, or none returned).
    /// QueryTimeException: the database raised an error (a timeout included) while a command ran.
    /// </summary>
    public class DBMediator
    {
        private class DBObject
        {
            public uint nID;
            public bool bRented;
            public DbConnection Conn;
            public DbTransaction Tran;
            public List<object> listParam = new List<object>();
            public DbDataReader Reader;
            public DbParameter RetParam;
            public string[] FieldNames;
            public object[] Row;
            public long? nDBReturnCode;
        }

        private readonly object _Lock = new object();
        private readonly Dictionary<uint, DBObject> _Objects = new Dictionary<uint, DBObject>();
        private DatabaseType _DBType;
        private string _strConnection = null;
        private int _nPoolMaxSize = 0;
        private uint _nLastID = 0;

        public E_ReturnCode Init(int nPoolMinSize, int nPoolMaxSize, DatabaseType DBType, string strDBIP, string strDBName, string strDBAccount, string strDBPassword)
        {
            if (nPoolMinSize < 0 || nPoolMaxSize < 1 || nPoolMinSize > nPoolMaxSize)
            {
                return E_ReturnCode.InvalidArgument;
            }
            DbConnectionStringBuilder csb = new DbConnectionStringBuilder();
            csb["Data Source"] = (DBType == DatabaseType.Oracle) ? strDBIP + "/" + strDBName : strDBIP;
            if (DBType != DatabaseType.Oracle)
            {
                csb["Initial Catalog"] = strDBName;
            }
            csb["User ID"] = strDBAccount;
            csb["Password"] = strDBPassword;
            csb["Pooling"] = "false";

            lock (_Lock)
            {
                ClosePool();
                _DBType = DBType;
                _strConnection = csb.ConnectionString;
                _nPoolMaxSize = nPoolMaxSize;
                for (int i = 0; i < nPoolMinSize; i++)
                {
                    if (NewObject() == null)
                    {
                        ClosePool();
                        _strConnection = null;
                        return E_ReturnCode.DBConnectionFail;
                    }
                }
            }
            return E_ReturnCode.Success;
        }

        public E_ReturnCode Rent(ref uint nDBObjID)
        {
            lock (_Lock)
            {
                if (_strConnection == null)
                {
                    return E_ReturnCode.DBMediatorNotInitialized;
                }
                DBObject obj = _Objects.Values.FirstOrDefault(o => !o.bRented);
                if (obj == null)
                {
                    if (_Objects.Count >= _nPoolMaxSize)
                    {
                        return E_ReturnCode.MaxPoolSizeExceeded;
                    }
                    obj = NewObject();
                    if (obj == null)
                    {
                        return E_ReturnCode.DBConnectionFail;
                    }
                }
                obj.bRented = true;
                nDBObjID = obj.nID;
                return E_ReturnCode.Success;
            }
        }

        public E_ReturnCode Return(uint nDBObjID)
        {
            lock (_Lock)
            {
                DBObject o;
                E_ReturnCode ret = Get(nDBObjID, out o);
                if (ret != E_ReturnCode.Success)
                {
                    return ret;
                }
                ClearResult(o);
                o.listParam.Clear();
                Finish(o, false);
                o.bRented = false;
                return E_ReturnCode.Success;
            }
        }

        public E_ReturnCode Reset(uint nDBObjID)
        {
            DBObject o;
            E_ReturnCode ret = Get(nDBObjID, out o);
            if (ret == E_ReturnCode.Success)
            {
                ClearResult(o);
                o.listParam.Clear();
            }
            return ret;
        }

        public E_ReturnCode AddParameter(uint nDBObjID, string strParameter)
        {
            DBObject o;
            E_ReturnCode ret = Get(nDBObjID, out o);
            if (ret == E_ReturnCode.Success)
            {
                o.listParam.Add((object)strParameter ?? DBNull.Value);
            }
            return ret;
        }

        public E_ReturnCode AddBinaryParameter(uint nDBObjID, byte[] byAParameter, int nParamSizeBytes)
        {
            DBObject o;
            E_ReturnCode ret = Get(nDBObjID, out o);
            if (ret != E_ReturnCode.Success)
            {
                return ret;
            }
            if (byAParameter == null || nParamSizeBytes < 0 || nParamSizeBytes > byAParameter.Length)
            {
                return E_ReturnCode.InvalidArgument;
            }
            byte[] byParam = new byte[nParamSizeBytes];
            Array.Copy(byAParameter, byParam, nParamSizeBytes);
            o.listParam.Add(byParam);
            return E_ReturnCode.Success;
        }

        public E_ReturnCode SetCursorType(uint nDBObjID, E_CursorType Type)
        {
            DBObject o;
            E_ReturnCode ret = Get(nDBObjID, out o);
            if (ret == E_ReturnCode.Success && Type == E_CursorType.Cursor_Client)
            {
                return E_ReturnCode.ClientCursorNotSupported;
            }
            return ret;
        }

        public E_ReturnCode Query(uint nDBObjID, string strQuery, bool bSP)
        {
            DBObject o;
            E_ReturnCode ret = GetConnected(nDBObjID, out o);
            if (ret != E_ReturnCode.Success)
            {
                return ret;
            }
            ClearResult(o);
            try
            {
                o.Reader = NewCommand(o, strQuery, bSP, true).ExecuteReader();
                o.FieldNames = Enumerable.Range(0, o.Reader.FieldCount).Select(o.Reader.GetName).ToArray();
            }
            catch (Exception ex)
            {
                CGxLogger.GxLog(E_LogLevel.Error, string.Format("Query failed ({0}) : {1}", strQuery, ex.Message));
                ClearResult(o);
                return E_ReturnCode.QueryTimeException;
            }
            return E_ReturnCode.Success;
        }

        // The reader hands binary fields as they are, so a binary query is a plain query here.
        public E_ReturnCode QueryBinary(uint nDBObjID, string strQuery, bool bSP)
        {
            return Query(nDBObjID, strQuery, bSP);
        }

        public E_ReturnCode Execute(uint nDBObjID, string strQuery, bool bSP, ref int nRecAffectedCnt)
        {
            DBObject o;
            E_ReturnCode ret = GetConnected(nDBObjID, out o);
            if (ret != E_ReturnCode.Success)
            {
                return ret;
            }
            ClearResult(o);
            try
            {
                nRecAffectedCnt = NewCommand(o, strQuery, bSP, false).ExecuteNonQuery();
                ReadReturnCode(o);
            }
            catch (Exception ex)
            {
                CGxLogger.GxLog(E_LogLevel.Error, string.Format("Execute failed ({0}) : {1}", strQuery, ex.Message));
                return E_ReturnCode.QueryTimeException;
            }
            finally
            {
                o.listParam.Clear();
            }
            return E_ReturnCode.Success;
        }

        public E_ReturnCode GetNextRecord(uint nDBObjID)
        {
            DBObject o;
            E_ReturnCode ret = GetRecordSet(nDBObjID, out o);
            if (ret != E_ReturnCode.Success)
            {
                return ret;
            }
            try
            {
                if (o.Reader != null && o.Reader.Read())
                {
                    o.Row = new object[o.Reader.FieldCount];
                    o.Reader.GetValues(o.Row);
                    return E_ReturnCode.Success;
                }
            }
            catch (Exception ex)
            {
                CGxLogger.GxLog(E_LogLevel.Error, string.Format("Reading a record failed : {0}", ex.Message));
                ret = E_ReturnCode.QueryTimeException;
            }
            o.Row = null;
            CloseReader(o);
            return (ret != E_ReturnCode.Success) ? ret : E_ReturnCode.EndofRecordSet;
        }

        public E_ReturnCode GetField(uint nDBObjID, int nIndex, ref string strFieldData)
        {
            object value = null;
            E_ReturnCode ret = GetValue(nDBObjID, nIndex, ref value);
            if (ret == E_ReturnCode.Success)
            {
                strFieldData = (value is byte[]) ? Convert.ToBase64String((byte[])value) : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            return ret;
        }

        public E_ReturnCode GetFieldCount(uint nDBObjID, ref int nCount)
        {
            DBObject o;
            E_ReturnCode ret = GetRecordSet(nDBObjID, out o);
            if (ret == E_ReturnCode.Success)
            {
                nCount = o.FieldNames.Length;
            }
            return ret;
        }

        public E_ReturnCode GetFieldName(uint nDBObjID, int nIndex, ref string strFieldName)
        {
            DBObject o;
            E_ReturnCode ret = GetRecordSet(nDBObjID, out o);
            if (ret != E_ReturnCode.Success)
            {
                return ret;
            }
            if (nIndex < 0 || nIndex >= o.FieldNames.Length)
            {
                return E_ReturnCode.InvalidArgument;
            }
            strFieldName = o.FieldNames[nIndex];
            return E_ReturnCode.Success;
        }

        // Copies the binary field into byABinaryData (allocated when missing or short); nBufSizeBytes is the most the caller takes.
        public E_ReturnCode GetBinaryData(uint nDBObjID, int nIndex, ref byte[] byABinaryData, int nBufSizeBytes)
        {
            object value = null;
            E_ReturnCode ret = GetValue(nDBObjID, nIndex, ref value);
            if (ret != E_ReturnCode.Success)
            {
                return ret;
            }
            byte[] byData = (value is DBNull) ? new byte[0] : value as byte[];
            if (byData == null || byData.Length > nBufSizeBytes)
            {
                return E_ReturnCode.InvalidArgument;
            }
            if (byABinaryData == null || byABinaryData.Length < byData.Length)
            {
                byABinaryData = new byte[byData.Length];
            }
            Array.Copy(byData, byABinaryData, byData.Length);
            return E_ReturnCode.Success;
        }

        public E_ReturnCode BeginTransaction(uint nDBObjID)
        {
            DBObject o;
            E_ReturnCode ret = GetConnected(nDBObjID, out o);
            if (ret != E_ReturnCode.Success)
            {
                return ret;
            }
            if (o.Tran != null)
            {
                return E_ReturnCode.AlreadyTransactionStarted;
            }
            ClearResult(o);
            try
            {
                o.Tran = o.Conn.BeginTransaction();
            }
            catch (Exception ex)
            {
                CGxLogger.GxLog(E_LogLevel.Error, string.Format("BeginTransaction failed : {0}", ex.Message));
                return E_ReturnCode.QueryTimeException;
            }
            return E_ReturnCode.Success;
        }

        public E_ReturnCode EndTransaction(uint nDBObjID)
        {
            DBObject o;
            E_ReturnCode ret = Get(nDBObjID, out o);
            return (ret != E_ReturnCode.Success) ? ret : Finish(o, true);
        }

        public E_ReturnCode CancelTransaction(uint nDBObjID)
        {
            DBObject o;
            E_ReturnCode ret = Get(nDBObjID, out o);
            return (ret != E_ReturnCode.Success) ? ret : Finish(o, false);
        }

        public E_ReturnCode GetDBReturnCode(uint nDBObjID, ref long nDBReturnCode)
        {
            DBObject o;
            E_ReturnCode ret = Get(nDBObjID, out o);
            if (ret != E_ReturnCode.Success)
            {
                return ret;
            }
            if (!o.nDBReturnCode.HasValue)
            {
                return E_ReturnCode.NotReturnedErrorCodeAtSP;
            }
            nDBReturnCode = o.nDBReturnCode.Value;
            return E_ReturnCode.Success;
        }

        #region _Internal Method
        private E_ReturnCode Get(uint nDBObjID, out DBObject o)
        {
            lock (_Lock)
            {
                if (_strConnection == null)
                {
                    o = null;
                    return E_ReturnCode.DBMediatorNotInitialized;
                }
                if (!_Objects.TryGetValue(nDBObjID, out o) || !o.bRented)
                {
                    return E_ReturnCode.UnrentedObjectRequested;
                }
                return E_ReturnCode.Success;
            }
        }

        private E_ReturnCode GetConnected(uint nDBObjID, out DBObject o)
        {
            E_ReturnCode ret = Get(nDBObjID, out o);
            if (ret == E_ReturnCode.Success && o.Conn.State != ConnectionState.Open)
            {
                return E_ReturnCode.DBIsNotConnected;
            }
            return ret;
        }

        private E_ReturnCode GetRecordSet(uint nDBObjID, out DBObject o)
        {
            E_ReturnCode ret = Get(nDBObjID, out o);
            if (ret == E_ReturnCode.Success && o.FieldNames == null)
            {
                return E_ReturnCode.RecordSetNotExist;
            }
            return ret;
        }

        private E_ReturnCode GetValue(uint nDBObjID, int nIndex, ref object value)
        {
            DBObject o;
            E_ReturnCode ret = GetRecordSet(nDBObjID, out o);
            if (ret != E_ReturnCode.Success)
            {
                return ret;
            }
            if (o.Row == null)
            {
                return E_ReturnCode.InvalidFunctionCall;
            }
            if (nIndex < 0 || nIndex >= o.Row.Length)
            {
                return E_ReturnCode.InvalidArgument;
            }
            value = o.Row[nIndex];
            return E_ReturnCode.Success;
        }

        private DBObject NewObject()
        {
            DbConnection conn;
            switch (_DBType)
            {
                case DatabaseType.Firebird: conn = new FbConnection(_strConnection); break;
                case DatabaseType.Mssql: conn = new SqlConnection(_strConnection); break;
                default: conn = new OracleConnection(_strConnection); break;
            }
            try
            {
                conn.Open();
            }
            catch (Exception ex)
            {
                CGxLogger.GxLog(E_LogLevel.Error, string.Format("DB connection failed : {0}", ex.Message));
                conn.Dispose();
                return null;
            }
            DBObject o = new DBObject { nID = ++_nLastID, Conn = conn };
            _Objects.Add(o.nID, o);
            return o;
        }

        private DbCommand NewCommand(DBObject o, string strQuery, bool bSP, bool bQuery)
        {
            DbCommand cmd = o.Conn.CreateCommand();
            cmd.Transaction = o.Tran;
            string strPrefix = (_DBType == DatabaseType.Oracle) ? ":" : "@";
            List<string> listMarker = new List<string>();
            for (int i = 0; i < o.listParam.Count; i++)
            {
                DbParameter p = cmd.CreateParameter();
                p.ParameterName = "p" + i;
                p.Value = o.listParam[i];
                if (o.listParam[i] is byte[])
                {
                    p.DbType = DbType.Binary;
                }
                cmd.Parameters.Add(p);
                listMarker.Add(strPrefix + p.ParameterName);
            }
            if (!bSP)
            {
                StringBuilder sb = new StringBuilder();
                bool bQuoted = false;
                int n = 0;
                foreach (char c in strQuery)
                {
                    bQuoted ^= (c == '\'');
                    sb.Append((c == '?' && !bQuoted) ? strPrefix + "p" + n++ : c.ToString());
                }
                cmd.CommandText = sb.ToString();
                return cmd;
            }
            if (_DBType == DatabaseType.Firebird)
            {
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = strQuery;
            }
            else if (_DBType == DatabaseType.Mssql)
            {
                cmd.CommandText = "EXEC @RETURN_VALUE = " + strQuery + " " + string.Join(", ", listMarker.ToArray());
            }
            else
            {
                listMarker.Add(":RETURN_VALUE");
                cmd.CommandText = "BEGIN " + strQuery + "(" + string.Join(", ", listMarker.ToArray()) + "); END;";
            }
            if (_DBType != DatabaseType.Firebird || !bQuery)
            {
                o.RetParam = cmd.CreateParameter();
                o.RetParam.ParameterName = "RETURN_VALUE";
                o.RetParam.DbType = (_DBType == DatabaseType.Mssql) ? DbType.Int32 : DbType.Int64;
                o.RetParam.Direction = ParameterDirection.Output;
                cmd.Parameters.Add(o.RetParam);
            }
            return cmd;
        }

        private static void ReadReturnCode(DBObject o)
        {
            if (o.RetParam != null && o.RetParam.Value != null && !(o.RetParam.Value is DBNull))
            {
                o.nDBReturnCode = Convert.ToInt64(o.RetParam.Value, CultureInfo.InvariantCulture);
            }
        }

        private static void CloseReader(DBObject o)
        {
            if (o.Reader != null)
            {
                o.Reader.Dispose();
                o.Reader = null;
                ReadReturnCode(o);
            }
        }

        private static void ClearResult(DBObject o)
        {
            CloseReader(o);
            o.FieldNames = null;
            o.Row = null;
            o.RetParam = null;
            o.nDBReturnCode = null;
        }

        private static E_ReturnCode Finish(DBObject o, bool bCommit)
        {
            if (o.Tran == null)
            {
                return E_ReturnCode.TransactionNotStarted;
            }
            CloseReader(o);
            try
            {
                if (bCommit)
                {
                    o.Tran.Commit();
                }
                else
                {
                    o.Tran.Rollback();
                }
            }
            catch (Exception ex)
            {
                CGxLogger.GxLog(E_LogLevel.Error, string.Format("Transaction end failed : {0}", ex.Message));
                return E_ReturnCode.QueryTimeException;
            }
            finally
            {
                o.Tran.Dispose();
                o.Tran = null;
            }
            return E_ReturnCode.Success;
        }

        private void ClosePool()
        {
            foreach (DBObject o in _Objects.Values)
            {
                try
                {
                    ClearResult(o);
                    Finish(o, false);
                    o.Conn.Dispose();
                }
                catch (Exception ex)
                {
                    CGxLogger.GxLog(E_LogLevel.Warn, string.Format("DB object close failed : {0}", ex.Message));
                }
            }
            _Objects.Clear();
        }
        #endregion // _Internal Method
    }
}
