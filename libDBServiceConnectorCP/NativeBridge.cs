internal partial class NativeBridge  {

        internal static unsafe CRecordSet* AssignRecordSet (CRecordSet* target, CRecordSet* source)
        {
            *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
            CRecordSet* result = target;
            return result;
        }


        internal static unsafe CRecordSets* AssignRecordSets (CRecordSets* target, CRecordSets* source)
        {
            *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
            *(int*)((nint)target + 8) = *(int*)((nint)source + 8);
            *(int*)((nint)target + 12) = *(int*)((nint)source + 12);
            *(int*)((nint)target + 16) = *(int*)((nint)source + 16);
            CRecordSets* result = target;
            return result;
        }


        internal static unsafe ClibDBServiceConnectorCP* AssignConnectorCP (ClibDBServiceConnectorCP* target, ClibDBServiceConnectorCP* source)
        {
            ClibDBServiceConnectorCP* result = target;
            return result;
        }


        internal static unsafe E_DBSCCP_ReturnCode Init (CDBServiceConnectorCPDerive* self, E_Connector_Mode Mode, E_Sync_Mode sMode, int nPoolMinSize, int nPoolMaxSize, E_DatabaseType DBType, char* strDBIP, char* strDBName, char* strDBAccount, char* strDBPassword)
        {
            E_DBSCCP_ReturnCode code = GetConnector((gcroot*)((nint)self + 4)).Init(Mode, sMode, nPoolMinSize, nPoolMaxSize, DBType, new string(strDBIP), new string(strDBName), new string(strDBAccount), new string(strDBPassword));
            return code;
        }


        internal static unsafe E_DBSCCP_ReturnCode Rent (CDBServiceConnectorCPDerive* self, uint* nDBObjID)
        {
            E_DBSCCP_ReturnCode code;
            uint value = 0;
            code = GetConnector((gcroot*)((nint)self + 4)).Rent(ref value);
            E_DBSCCP_ReturnCode result;
            if (code == 0) {
                *nDBObjID = value;
            }
            result = code;
            return result;
        }


        internal static unsafe E_DBSCCP_ReturnCode Return (CDBServiceConnectorCPDerive* self, uint nDBObjID)
        {
            E_DBSCCP_ReturnCode code = GetConnector((gcroot*)((nint)self + 4)).Return(nDBObjID);
            return code;
        }


        internal static unsafe E_DBSCCP_ReturnCode Reset (CDBServiceConnectorCPDerive* self, uint nDBObjID)
        {
            E_DBSCCP_ReturnCode code = GetConnector((gcroot*)((nint)self + 4)).Reset(nDBObjID);
            return code;
        }


        internal static unsafe E_DBSCCP_ReturnCode AddParameter (CDBServiceConnectorCPDerive* self, uint nDBObjID, char* strParameter)
        {
            E_DBSCCP_ReturnCode code = GetConnector((gcroot*)((nint)self + 4)).AddParameter(nDBObjID, new string(strParameter));
            return code;
        }


        internal static unsafe E_DBSCCP_ReturnCode AddBinaryParameter (CDBServiceConnectorCPDerive* self, uint nDBObjID, byte* byAParameter, int nParamSizeBytes)
        {
            byte[] buffer = null;
            buffer = new byte[nParamSizeBytes];
            System.Runtime.InteropServices.Marshal.Copy((System.IntPtr)(void*)byAParameter, buffer, 0, nParamSizeBytes);
            E_DBSCCP_ReturnCode code = GetConnector((gcroot*)((nint)self + 4)).AddBinaryParameter(nDBObjID, buffer, nParamSizeBytes);
            return code;
        }


        internal static unsafe E_DBSCCP_ReturnCode SetCursorType (CDBServiceConnectorCPDerive* self, uint nDBObjID, E_CursorType Type)
        {
            E_DBSCCP_ReturnCode code = GetConnector((gcroot*)((nint)self + 4)).SetCursorType(nDBObjID, Type);
            return code;
        }


        internal static unsafe E_DBSCCP_ReturnCode Query (CDBServiceConnectorCPDerive* self, uint nDBObjID, char* strQuery, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bSP)
        {
            E_DBSCCP_ReturnCode code = GetConnector((gcroot*)((nint)self + 4)).Query(nDBObjID, new string(strQuery), bSP);
            return code;
        }


        internal static unsafe E_DBSCCP_ReturnCode Query (CDBServiceConnectorCPDerive* self, uint nDBObjID, char* strQuery, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bSP, uint nCallbackID)
        {
            E_DBSCCP_ReturnCode code = GetConnector((gcroot*)((nint)self + 4)).Query(nDBObjID, new string(strQuery), bSP, nCallbackID);
            return code;
        }


        internal static unsafe E_DBSCCP_ReturnCode Execute (CDBServiceConnectorCPDerive* self, uint nDBObjID, char* strQuery, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bSP)
        {
            int nRecAffectedCnt = 0;
            E_DBSCCP_ReturnCode code = GetConnector((gcroot*)((nint)self + 4)).Execute(nDBObjID, new string(strQuery), bSP, ref nRecAffectedCnt);
            return code;
        }


        internal static unsafe E_DBSCCP_ReturnCode Execute (CDBServiceConnectorCPDerive* self, uint nDBObjID, char* strQuery, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bSP, uint nCallbackID)
        {
            int nRecAffectedCnt = 0;
            E_DBSCCP_ReturnCode code = GetConnector((gcroot*)((nint)self + 4)).Execute(nDBObjID, new string(strQuery), bSP, ref nRecAffectedCnt);
            return code;
        }


        internal static unsafe E_DBSCCP_ReturnCode GetRecord (CDBServiceConnectorCPDerive* self, uint nDBObjID)
        {
            E_DBSCCP_ReturnCode code = GetConnector((gcroot*)((nint)self + 4)).GetRecord(nDBObjID);
            return code;
        }


        internal static unsafe E_DBSCCP_ReturnCode GetField (CDBServiceConnectorCPDerive* self, uint nDBObjID, int nIndex, char** strFieldData)
        {
            E_DBSCCP_ReturnCode code;
            string value = null;
            value = "";
            code = GetConnector((gcroot*)((nint)self + 4)).GetField(nDBObjID, nIndex, ref value);
            E_DBSCCP_ReturnCode result;
            if (code == 0) {
                System.IntPtr buffer = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(value);
                *strFieldData = (char*)buffer.ToPointer();
            }
            result = code;
            return result;
        }


        internal static unsafe E_DBSCCP_ReturnCode GetFieldName (CDBServiceConnectorCPDerive* self, uint nDBObjID, int nIndex, char** strFieldName)
        {
            E_DBSCCP_ReturnCode code;
            string value = null;
            value = "";
            code = GetConnector((gcroot*)((nint)self + 4)).GetFieldName(nDBObjID, nIndex, ref value);
            E_DBSCCP_ReturnCode result;
            if (code == 0) {
                System.IntPtr buffer = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(value);
                *strFieldName = (char*)buffer.ToPointer();
            }
            result = code;
            return result;
        }


        internal static unsafe E_DBSCCP_ReturnCode BeginTransaction (CDBServiceConnectorCPDerive* self, uint nDBObjID)
        {
            E_DBSCCP_ReturnCode code = GetConnector((gcroot*)((nint)self + 4)).BeginTransaction(nDBObjID);
            return code;
        }


        internal static unsafe E_DBSCCP_ReturnCode EndTransaction (CDBServiceConnectorCPDerive* self, uint nDBObjID)
        {
            E_DBSCCP_ReturnCode code = GetConnector((gcroot*)((nint)self + 4)).EndTransaction(nDBObjID);
            return code;
        }


        internal static unsafe E_DBSCCP_ReturnCode CancelTransaction (CDBServiceConnectorCPDerive* self, uint nDBObjID)
        {
            E_DBSCCP_ReturnCode code = GetConnector((gcroot*)((nint)self + 4)).CancelTransaction(nDBObjID);
            return code;
        }


        internal static unsafe E_DBSCCP_ReturnCode GetVersion (CDBServiceConnectorCPDerive* self, char** strVersion)
        {
            E_DBSCCP_ReturnCode code;
            string value = null;
            value = "";
            code = GetConnector((gcroot*)((nint)self + 4)).GetVersion(ref value);
            E_DBSCCP_ReturnCode result;
            if (code == 0) {
                System.IntPtr buffer = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(value);
                *strVersion = (char*)buffer.ToPointer();
            }
            result = code;
            return result;
        }


        internal static unsafe E_DBSCCP_ReturnCode GetServiceVersion (CDBServiceConnectorCPDerive* self, char** strServiceVersion)
        {
            E_DBSCCP_ReturnCode code;
            string value = null;
            value = "";
            code = GetConnector((gcroot*)((nint)self + 4)).GetServiceVersion(ref value);
            E_DBSCCP_ReturnCode result;
            if (code == 0) {
                System.IntPtr buffer = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(value);
                *strServiceVersion = (char*)buffer.ToPointer();
            }
            result = code;
            return result;
        }


        internal static unsafe E_DBSCCP_ReturnCode MoveNextExecuteResult (CDBServiceConnectorCPDerive* self, uint nDBObjID)
        {
            E_DBSCCP_ReturnCode code = GetConnector((gcroot*)((nint)self + 4)).MoveNextExecuteResult(nDBObjID);
            return code;
        }


        internal static unsafe E_DBSCCP_ReturnCode SetPagingSize (CDBServiceConnectorCPDerive* self, int nSize)
        {
            E_DBSCCP_ReturnCode code = GetConnector((gcroot*)((nint)self + 4)).SetPagingSize(nSize);
            E_DBSCCP_ReturnCode result = code;
            return result;
        }


        [System.Security.SecuritySafeCritical] [System.Diagnostics.DebuggerStepThrough] internal static unsafe gcroot* CreateConnectorRoot (gcroot* root)
        {
            System.IntPtr handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
            *(void**)root = handle.ToPointer();
            return root;
        }


        [System.Diagnostics.DebuggerStepThrough] [System.Security.SecurityCritical] internal static unsafe void FreeConnectorRoot (gcroot* root)
        {
            nint pointer = new System.IntPtr(*(int*)root);
            System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
            handle.Free();
            *(int*)root = 0;
        }


        [System.Diagnostics.DebuggerStepThrough] [System.Security.SecurityCritical] internal static unsafe gcroot* SetConnectorRoot (gcroot* root, Lib.DBServiceConnector.Connector connector)
        {
            gcroot* result;
            nint pointer = new System.IntPtr(*(int*)root);
            System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
            handle.Target = (object)connector;
            result = root;
            return result;
        }


        [System.Security.SecuritySafeCritical] internal static unsafe Lib.DBServiceConnector.Connector GetConnector (gcroot* root)
        {
            Lib.DBServiceConnector.Connector connector;
            nint pointer = new System.IntPtr(*(int*)root);
            System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
            connector = (Lib.DBServiceConnector.Connector)handle.Target;
            return connector;
        }


        internal static unsafe int GetRecordFieldCount (CRecordSet* recordSet)
        {
            int count;
            std.StringVector* fields = *(std.StringVector**)((nint)recordSet + 4);
            count = (int)FieldVectorSize(fields);
            return count;
        }


        internal static unsafe int GetRecordSetCount (CRecordSets* recordSets)
        {
            int count;
            std.RecordSetVector* sets = *(std.RecordSetVector**)((nint)recordSets + 4);
            count = (int)RecordSetVectorSize(sets);
            return count;
        }


        internal static unsafe void ResetRecordSetPosition (CRecordSets* recordSets)
        {
            *(int*)((nint)recordSets + 16) = -1;
        }


        internal static unsafe CRecordSet* NextRecordSet (CRecordSets* recordSets)
        {
            CRecordSet* next;
            int index;
            std.RecordSetVector* sets = *(std.RecordSetVector**)((nint)recordSets + 4);
            if ((int)RecordSetVectorSize(sets) > *(int*)((nint)recordSets + 16) + 1) {
                index = *(int*)((nint)recordSets + 16) + 1;
                *(int*)((nint)recordSets + 16) = index;
                next = *RecordSetVectorAt(sets, (uint)index);
            }
            else {
                next = null;
            }
            return next;
        }


        internal static unsafe int GetFieldNameCount (CRecordSets* recordSets)
        {
            int count;
            std.StringVector* names = *(std.StringVector**)((nint)recordSets + 8);
            count = (int)FieldVectorSize(names);
            return count;
        }


        internal static unsafe int GetResultCode (CRecordSets* recordSets)
        {
            int code = *(int*)((nint)recordSets + 12);
            return code;
        }


        internal static unsafe uint FieldVectorSize (std.StringVector* vector)
        {
            uint size = (uint)(*(int*)((nint)vector + 4) - *(int*)vector >> 2);
            return size;
        }


        internal static unsafe uint RecordSetVectorSize (std.RecordSetVector* vector)
        {
            uint size = (uint)(*(int*)((nint)vector + 4) - *(int*)vector >> 2);
            return size;
        }


        internal static unsafe CRecordSet** RecordSetVectorAt (std.RecordSetVector* vector, uint _Pos)
        {
            if (RecordSetVectorSize(vector) <= _Pos) {
                _Xran(vector);
            }
            CRecordSet** item = *(CRecordSet***)vector + _Pos;
            return item;
        }
    }
