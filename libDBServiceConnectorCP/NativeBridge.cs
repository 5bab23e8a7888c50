internal partial class NativeBridge  {

        /// <summary>
        /// Copies only the field-vector pointer at offset 4, leaving the target's vtable slot as it
        /// was. Both records then share one vector, and target is returned so calls can chain.
        /// </summary>
        internal static unsafe CRecordSet* AssignRecordSet (CRecordSet* target, CRecordSet* source)
        {
            *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
            return target;
        }


        /// <summary>
        /// Copies sets, names, code and position (offsets 4 to 16) one int at a time. Only the
        /// vector pointers are copied, not the vectors, so both objects read the same records and
        /// names, and the target takes the source's read position.
        /// </summary>
        internal static unsafe CRecordSets* AssignRecordSets (CRecordSets* target, CRecordSets* source)
        {
            *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
            *(int*)((nint)target + 8) = *(int*)((nint)source + 8);
            *(int*)((nint)target + 12) = *(int*)((nint)source + 12);
            *(int*)((nint)target + 16) = *(int*)((nint)source + 16);
            return target;
        }


        /// <summary>
        /// Copies nothing: the interface struct holds only its vtable pointer, and the target keeps
        /// its own.
        /// </summary>
        internal static unsafe ClibDBServiceConnectorCP* AssignConnectorCP (ClibDBServiceConnectorCP* target, ClibDBServiceConnectorCP* source)
        {
            return target;
        }


        /// <summary>
        /// Each char* must point at a null-terminated UTF-16 string. new string(char*) copies up to
        /// the first null char, so the native buffers need only live for this call, and the enums
        /// and pool sizes reach Connector unchanged.
        /// </summary>
        internal static unsafe E_DBSCCP_ReturnCode Init (CDBServiceConnectorCPDerive* self, E_Connector_Mode Mode, E_Sync_Mode sMode, int nPoolMinSize, int nPoolMaxSize, E_DatabaseType DBType, char* strDBIP, char* strDBName, char* strDBAccount, char* strDBPassword)
        {
            return GetConnector(&self->root).Init(Mode, sMode, nPoolMinSize, nPoolMaxSize, DBType, new string(strDBIP), new string(strDBName), new string(strDBAccount), new string(strDBPassword));
        }


        /// <summary>
        /// Rents through a local and writes *nDBObjID only on Success, so after a failure the
        /// caller's variable keeps its old value (the example starts it at 0).
        /// </summary>
        internal static unsafe E_DBSCCP_ReturnCode Rent (CDBServiceConnectorCPDerive* self, uint* nDBObjID)
        {
            uint value = 0;
            E_DBSCCP_ReturnCode code = GetConnector(&self->root).Rent(ref value);
            if (code == E_DBSCCP_ReturnCode.Success) {
                *nDBObjID = value;
            }
            return code;
        }


        internal static unsafe E_DBSCCP_ReturnCode Return (CDBServiceConnectorCPDerive* self, uint nDBObjID)
        {
            return GetConnector(&self->root).Return(nDBObjID);
        }


        internal static unsafe E_DBSCCP_ReturnCode Reset (CDBServiceConnectorCPDerive* self, uint nDBObjID)
        {
            return GetConnector(&self->root).Reset(nDBObjID);
        }


        internal static unsafe E_DBSCCP_ReturnCode AddParameter (CDBServiceConnectorCPDerive* self, uint nDBObjID, char* strParameter)
        {
            return GetConnector(&self->root).AddParameter(nDBObjID, new string(strParameter));
        }


        /// <summary>
        /// Copies nParamSizeBytes bytes from native memory into a new managed array before
        /// Connector sees them. A size of zero gives an empty array, and a negative size makes the
        /// allocation throw OverflowException before anything is copied.
        /// </summary>
        internal static unsafe E_DBSCCP_ReturnCode AddBinaryParameter (CDBServiceConnectorCPDerive* self, uint nDBObjID, byte* byAParameter, int nParamSizeBytes)
        {
            byte[] buffer = new byte[nParamSizeBytes];
            System.Runtime.InteropServices.Marshal.Copy((System.IntPtr)byAParameter, buffer, 0, nParamSizeBytes);
            return GetConnector(&self->root).AddBinaryParameter(nDBObjID, buffer, nParamSizeBytes);
        }


        internal static unsafe E_DBSCCP_ReturnCode SetCursorType (CDBServiceConnectorCPDerive* self, uint nDBObjID, E_CursorType Type)
        {
            return GetConnector(&self->root).SetCursorType(nDBObjID, Type);
        }


        internal static unsafe E_DBSCCP_ReturnCode Query (CDBServiceConnectorCPDerive* self, uint nDBObjID, char* strQuery, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bSP)
        {
            return GetConnector(&self->root).Query(nDBObjID, new string(strQuery), bSP);
        }


        internal static unsafe E_DBSCCP_ReturnCode Query (CDBServiceConnectorCPDerive* self, uint nDBObjID, char* strQuery, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bSP, uint nCallbackID)
        {
            return GetConnector(&self->root).Query(nDBObjID, new string(strQuery), bSP, nCallbackID);
        }


        /// <summary>
        /// Connector writes the affected-record count into a local that is then dropped, so the
        /// native caller gets only the return code.
        /// </summary>
        internal static unsafe E_DBSCCP_ReturnCode Execute (CDBServiceConnectorCPDerive* self, uint nDBObjID, char* strQuery, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bSP)
        {
            int nRecAffectedCnt = 0;
            return GetConnector(&self->root).Execute(nDBObjID, new string(strQuery), bSP, ref nRecAffectedCnt);
        }


        internal static unsafe E_DBSCCP_ReturnCode Execute (CDBServiceConnectorCPDerive* self, uint nDBObjID, char* strQuery, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bSP, uint nCallbackID)
        {
            int nRecAffectedCnt = 0;
            return GetConnector(&self->root).Execute(nDBObjID, new string(strQuery), bSP, ref nRecAffectedCnt);
        }


        internal static unsafe E_DBSCCP_ReturnCode GetRecord (CDBServiceConnectorCPDerive* self, uint nDBObjID)
        {
            return GetConnector(&self->root).GetRecord(nDBObjID);
        }


        /// <summary>
        /// On Success, copies the value into a new null-terminated UTF-16 block from
        /// Marshal.StringToHGlobalUni and stores its address. The caller owns that block and must
        /// release it with Marshal.FreeHGlobal, as the example's Take does. On failure nothing is
        /// allocated and *strFieldData is left untouched.
        /// </summary>
        internal static unsafe E_DBSCCP_ReturnCode GetField (CDBServiceConnectorCPDerive* self, uint nDBObjID, int nIndex, char** strFieldData)
        {
            string value = "";
            E_DBSCCP_ReturnCode code = GetConnector(&self->root).GetField(nDBObjID, nIndex, ref value);
            if (code == E_DBSCCP_ReturnCode.Success) {
                *strFieldData = (char*)System.Runtime.InteropServices.Marshal.StringToHGlobalUni(value).ToPointer();
            }
            return code;
        }


        /// <summary>
        /// Follows the same allocation rule as GetField. A caller counts names by asking for 0, 1,
        /// 2 and so on until the first non-Success code.
        /// </summary>
        internal static unsafe E_DBSCCP_ReturnCode GetFieldName (CDBServiceConnectorCPDerive* self, uint nDBObjID, int nIndex, char** strFieldName)
        {
            string value = "";
            E_DBSCCP_ReturnCode code = GetConnector(&self->root).GetFieldName(nDBObjID, nIndex, ref value);
            if (code == E_DBSCCP_ReturnCode.Success) {
                *strFieldName = (char*)System.Runtime.InteropServices.Marshal.StringToHGlobalUni(value).ToPointer();
            }
            return code;
        }


        internal static unsafe E_DBSCCP_ReturnCode BeginTransaction (CDBServiceConnectorCPDerive* self, uint nDBObjID)
        {
            return GetConnector(&self->root).BeginTransaction(nDBObjID);
        }


        internal static unsafe E_DBSCCP_ReturnCode EndTransaction (CDBServiceConnectorCPDerive* self, uint nDBObjID)
        {
            return GetConnector(&self->root).EndTransaction(nDBObjID);
        }


        internal static unsafe E_DBSCCP_ReturnCode CancelTransaction (CDBServiceConnectorCPDerive* self, uint nDBObjID)
        {
            return GetConnector(&self->root).CancelTransaction(nDBObjID);
        }


        /// <summary>
        /// Is not tied to a rented object, and hands its string out in a block the caller frees, as
        /// GetField does.
        /// </summary>
        internal static unsafe E_DBSCCP_ReturnCode GetVersion (CDBServiceConnectorCPDerive* self, char** strVersion)
        {
            string value = "";
            E_DBSCCP_ReturnCode code = GetConnector(&self->root).GetVersion(ref value);
            if (code == E_DBSCCP_ReturnCode.Success) {
                *strVersion = (char*)System.Runtime.InteropServices.Marshal.StringToHGlobalUni(value).ToPointer();
            }
            return code;
        }


        internal static unsafe E_DBSCCP_ReturnCode GetServiceVersion (CDBServiceConnectorCPDerive* self, char** strServiceVersion)
        {
            string value = "";
            E_DBSCCP_ReturnCode code = GetConnector(&self->root).GetServiceVersion(ref value);
            if (code == E_DBSCCP_ReturnCode.Success) {
                *strServiceVersion = (char*)System.Runtime.InteropServices.Marshal.StringToHGlobalUni(value).ToPointer();
            }
            return code;
        }


        internal static unsafe E_DBSCCP_ReturnCode MoveNextExecuteResult (CDBServiceConnectorCPDerive* self, uint nDBObjID)
        {
            return GetConnector(&self->root).MoveNextExecuteResult(nDBObjID);
        }


        /// <summary>
        /// Applies to the whole connector, since it takes no object id.
        /// </summary>
        internal static unsafe E_DBSCCP_ReturnCode SetPagingSize (CDBServiceConnectorCPDerive* self, int nSize)
        {
            return GetConnector(&self->root).SetPagingSize(nSize);
        }


        /// <summary>
        /// Allocates a Normal GCHandle with no target and stores its value in the slot. The calls
        /// must then run in order: SetConnectorRoot, the connector calls, then FreeConnectorRoot.
        /// Until a Connector is set, GetConnector gives null and every connector call throws
        /// NullReferenceException. While the Connector is set, the handle keeps it alive, though
        /// native memory holds only the raw handle value.
        /// </summary>
        [System.Security.SecuritySafeCritical] [System.Diagnostics.DebuggerStepThrough] internal static unsafe gcroot* CreateConnectorRoot (gcroot* root)
        {
            System.IntPtr handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
            root->handle = handle.ToPointer();
            return root;
        }


        /// <summary>
        /// Reads the handle from the slot's first four bytes, as in the 32-bit layout, frees it so
        /// it no longer holds the Connector, and zeroes the slot.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough] [System.Security.SecurityCritical] internal static unsafe void FreeConnectorRoot (gcroot* root)
        {
            nint pointer = new System.IntPtr(*(int*)root);
            System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
            handle.Free();
            *(int*)root = 0;
        }


        /// <summary>
        /// Replaces the handle's target, so a Connector set earlier is no longer held by this
        /// handle.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough] [System.Security.SecurityCritical] internal static unsafe gcroot* SetConnectorRoot (gcroot* root, Lib.DBServiceConnector.Connector connector)
        {
            nint pointer = new System.IntPtr(*(int*)root);
            System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
            handle.Target = connector;
            return root;
        }


        /// <summary>
        /// Each method that takes self reaches Connector through here, rebuilding the GCHandle from
        /// the slot and casting its target.
        /// </summary>
        [System.Security.SecuritySafeCritical] internal static unsafe Lib.DBServiceConnector.Connector GetConnector (gcroot* root)
        {
            nint pointer = new System.IntPtr(*(int*)root);
            System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
            return (Lib.DBServiceConnector.Connector)handle.Target;
        }


        internal static unsafe int GetRecordFieldCount (CRecordSet* recordSet)
        {
            return (int)FieldVectorSize(recordSet->fields);
        }


        internal static unsafe int GetRecordSetCount (CRecordSets* recordSets)
        {
            return (int)RecordSetVectorSize(recordSets->sets);
        }


        /// <summary>
        /// Sets position to -1 so the next NextRecordSet returns the record at index 0.
        /// </summary>
        internal static unsafe void ResetRecordSetPosition (CRecordSets* recordSets)
        {
            recordSets->position = -1;
        }


        /// <summary>
        /// Advances position by one while a record remains and returns that record; past the end it
        /// returns null and leaves position as it is. With two records starting from -1, the calls
        /// return index 0, then index 1, then null, with position staying 1. The size check runs
        /// first, so RecordSetVectorAt never throws from here.
        /// </summary>
        internal static unsafe CRecordSet* NextRecordSet (CRecordSets* recordSets)
        {
            CRecordSet* next;
            int index;
            std.RecordSetVector* sets = recordSets->sets;
            if ((int)RecordSetVectorSize(sets) > recordSets->position + 1) {
                index = recordSets->position + 1;
                recordSets->position = index;
                next = *RecordSetVectorAt(sets, (uint)index);
            }
            else {
                next = null;
            }
            return next;
        }


        internal static unsafe int GetFieldNameCount (CRecordSets* recordSets)
        {
            return (int)FieldVectorSize(recordSets->names);
        }


        /// <summary>
        /// Returns the stored int as is, without converting it to a ConnectorReturnCode.
        /// </summary>
        internal static unsafe int GetResultCode (CRecordSets* recordSets)
        {
            return recordSets->code;
        }


        /// <summary>
        /// Takes the pointer at offset 4 (one past the last element) minus the pointer at offset 0
        /// (the first element) in bytes, then shifts right by 2 to count 4-byte slots. Subtraction
        /// binds tighter than &gt;&gt;, so it is the difference that is shifted: first 0x1000 and
        /// last 0x100C give 12 &gt;&gt; 2 = 3.
        /// </summary>
        internal static unsafe uint FieldVectorSize (std.StringVector* vector)
        {
            return (uint)(*(int*)((nint)vector + 4) - *(int*)vector >> 2);
        }


        /// <summary>
        /// Uses the same computation as FieldVectorSize, over the vector of CRecordSet pointers.
        /// </summary>
        internal static unsafe uint RecordSetVectorSize (std.RecordSetVector* vector)
        {
            return (uint)(*(int*)((nint)vector + 4) - *(int*)vector >> 2);
        }


        /// <summary>
        /// A _Pos at or past the size throws ArgumentOutOfRangeException through _Xran, so with 3
        /// elements the last allowed index is 2. Otherwise it returns the address of slot _Pos,
        /// counted from the first-element pointer at offset 0.
        /// </summary>
        internal static unsafe CRecordSet** RecordSetVectorAt (std.RecordSetVector* vector, uint _Pos)
        {
            if (RecordSetVectorSize(vector) <= _Pos) {
                _Xran(vector);
            }
            return *(CRecordSet***)vector + _Pos;
        }
    }
