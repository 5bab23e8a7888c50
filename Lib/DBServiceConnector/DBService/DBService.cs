namespace Lib.DBServiceConnector.DBService
{
    using System.Runtime.Serialization;
    using System.ServiceModel;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "DataType", Namespace = "http://schemas.datacontract.org/2004/07/Server.DBServiceLibrary")]
    public enum DataType : int
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        STRING = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        BINARY = 1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ServiceReturnCode", Namespace = "http://schemas.datacontract.org/2004/07/Server.DBServiceLibrary")]
    public enum ServiceReturnCode : int
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidArgument = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DBMediatorNotInitialized = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnrentedObjectRequested = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DBConnectionFail = 4,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MemoryAllocException = 5,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MaxPoolSizeExceeded = 6,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DBIsNotConnected = 7,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        QueryTimeException = 8,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotReturnedErrorCodeAtSP = 9,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        RecordSetNotExist = 10,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EndofRecordSet = 11,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidFunctionCall = 12,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClientCursorNotSupported = 13,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        AlreadyTransactionStarted = 14,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        LoggerDllNotFound = 15,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        TransactionNotStarted = 16,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EndofDBMediatorReturncode = 17,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ServiceInternalError = 100,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DBMediatorInternlError = 101,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        RequestParameterIsNULL = 102,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "DBServiceHandleCode", Namespace = "http://schemas.datacontract.org/2004/07/Server.DBServiceLibrary")]
    public enum DBServiceHandleCode : int
    {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Rent = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Reset = 1,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        Return = 2,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        BeginTransaction = 3,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        EndTransaction = 4,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        CancelTransaction = 5,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "Parameter", Namespace = "http://schemas.datacontract.org/2004/07/Server.DBServiceLibrary")]
    public partial class Parameter : object
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Lib.DBServiceConnector.DBService.DataType ParamDataType { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strParameterData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] binaryParam { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "QueryDataInfo", Namespace = "http://schemas.datacontract.org/2004/07/Server.DBServiceLibrary")]
    public partial class QueryDataInfo : object
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint nDBObjID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool bControlMode { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint nCallbackID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string strSPName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool bLOBReturn { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int nPagingSize { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Lib.DBServiceConnector.DBService.Parameter> listParameter { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "QueryDataInfos", Namespace = "http://schemas.datacontract.org/2004/07/Server.DBServiceLibrary")]
    public partial class QueryDataInfos : object
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint nDBObjID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool bControlMode { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Lib.DBServiceConnector.DBService.QueryDataInfo> listQueryDataInfo { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "RecordSet", Namespace = "http://schemas.datacontract.org/2004/07/Server.DBServiceLibrary")]
    public partial class RecordSet : object
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> listFieldData { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] binaryData { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "RecordSets", Namespace = "http://schemas.datacontract.org/2004/07/Server.DBServiceLibrary")]
    public partial class RecordSets : object
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint nCallbackID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<string> listFieldName { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Lib.DBServiceConnector.DBService.RecordSet> listRecordset { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int nDBReturnCode { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Lib.DBServiceConnector.DBService.ServiceReturnCode Returncode { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ExecuteResult", Namespace = "http://schemas.datacontract.org/2004/07/Server.DBServiceLibrary")]
    public partial class ExecuteResult : object
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int nRecAffected { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int nDBReturnCode { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ExecuteResults", Namespace = "http://schemas.datacontract.org/2004/07/Server.DBServiceLibrary")]
    public partial class ExecuteResults : object
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Lib.DBServiceConnector.DBService.ExecuteResult> listExecuteResult { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Lib.DBServiceConnector.DBService.ServiceReturnCode Returncode { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name = "HandleDataInfo", Namespace = "http://schemas.datacontract.org/2004/07/Server.DBServiceLibrary")]
    public partial class HandleDataInfo : object
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public uint nDBObjID { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Lib.DBServiceConnector.DBService.DBServiceHandleCode MethodCode { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Lib.DBServiceConnector.DBService.ServiceReturnCode Returncode { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "DBService.IDBService")]
    public interface IDBService
    {

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IDBService/QueryJSON", ReplyAction = "http://tempuri.org/IDBService/QueryJSONResponse")]
        string QueryJSON(string strJSONQueryDataInfo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IDBService/Query", ReplyAction = "http://tempuri.org/IDBService/QueryResponse")]
        Lib.DBServiceConnector.DBService.RecordSets Query(Lib.DBServiceConnector.DBService.QueryDataInfo ReqQueryDataInfo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IDBService/ExecuteJSON", ReplyAction = "http://tempuri.org/IDBService/ExecuteJSONResponse")]
        string ExecuteJSON(string strJSONQueryDataInfos);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IDBService/Execute", ReplyAction = "http://tempuri.org/IDBService/ExecuteResponse")]
        Lib.DBServiceConnector.DBService.ExecuteResults Execute(Lib.DBServiceConnector.DBService.QueryDataInfos ReqQueryDataInfos);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IDBService/DBServiceProcessJSON", ReplyAction = "http://tempuri.org/IDBService/DBServiceProcessJSONResponse")]
        string DBServiceProcessJSON(string strJSONHandleDataInfo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IDBService/DBServiceProcess", ReplyAction = "http://tempuri.org/IDBService/DBServiceProcessResponse")]
        Lib.DBServiceConnector.DBService.HandleDataInfo DBServiceProcess(Lib.DBServiceConnector.DBService.HandleDataInfo ReqHandleDataInfo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IDBService/GetServiceVersion", ReplyAction = "http://tempuri.org/IDBService/GetServiceVersionResponse")]
        string GetServiceVersion();
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IDBServiceChannel : Lib.DBServiceConnector.DBService.IDBService, System.ServiceModel.IClientChannel
    {
    }
}
