/*
 * The native side's types that NativeBridge.cs names, laid out at the offsets it reads (a 32-bit
 * C++ layout: a vtable pointer first, 4-byte pointers and ints after it). The E_* names are
 * Connector's own enums, since the bridge passes them to Connector unchanged.
 */
global using E_DBSCCP_ReturnCode = Lib.DBServiceConnector.ConnectorReturnCode;
global using E_Connector_Mode = Lib.DBServiceConnector.Connector.Connector_Mode;
global using E_Sync_Mode = Lib.DBServiceConnector.Connector.Sync_Mode;
global using E_DatabaseType = Lib.DBServiceConnector.Connector.DatabaseType;
global using E_CursorType = Lib.DBServiceConnector.Connector.CursorType;

using System.Runtime.InteropServices;

/// <summary>
/// The handle root, the native side's gcroot<Connector^>: one pointer-sized slot holding the GCHandle of the Connector.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct gcroot
{
    internal void* handle;
}

/// <summary>
/// The exported interface class: only its vtable pointer.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct ClibDBServiceConnectorCP
{
    [FieldOffset(0)] internal int vfptr;
}

/// <summary>
/// The implementation class: the interface's vtable pointer, then the handle root at offset 4.
/// </summary>
[StructLayout(LayoutKind.Explicit)]
internal struct CDBServiceConnectorCPDerive
{
    [FieldOffset(0)] internal ClibDBServiceConnectorCP @base;
    [FieldOffset(4)] internal gcroot root;
}

/// <summary>
/// One record: vtable pointer, then the vector of its fields at offset 4.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
internal unsafe struct CRecordSet
{
    [FieldOffset(4)] internal std.StringVector* fields;
}

/// <summary>
/// A query's result: vtable pointer, the record vector, the field-name vector, the result code and
/// the current record position (-1 before the first).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
internal unsafe struct CRecordSets
{
    [FieldOffset(4)] internal std.RecordSetVector* sets;
    [FieldOffset(8)] internal std.StringVector* names;
    [FieldOffset(12)] internal int code;
    [FieldOffset(16)] internal int position;
}

internal static class std
{
    /// <summary>
    /// A vector of strings (a record's fields, or the field names): first, last and end-of-storage pointers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct StringVector
    {
    }

    /// <summary>
    /// A vector of CRecordSet pointers, laid out as StringVector.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct RecordSetVector
    {
    }
}

internal partial class NativeBridge
{
    /// <summary>
    /// The native vector's _Xran: reports an index out of range, as its at() does.
    /// </summary>
    internal static unsafe void _Xran(std.RecordSetVector* vector)
    {
        throw new System.ArgumentOutOfRangeException("_Pos", "invalid vector<T> subscript");
    }
}
