/*
 * Result codes returned by Connector calls. Codes 4 to 15 must keep their numbers because
 * MediatorConnector converts those mediator codes by a plain cast. Codes from 200 up are produced
 * by the connector layer itself or remapped from mediator codes by name.
 */
namespace Lib.DBServiceConnector
{
    public enum ConnectorReturnCode
    {
        Success = 0,
        //Below return values are DBMediator's user defined E_ReturnCode.
        DBConnectionFail = 4,
        MaxPoolSizeExceeded = 6,
        QueryTimeException = 8,
        NotReturnedErrorCodeAtSP = 9,
        LoggerDllNotFound = 15,
        EndofDBMediatorReturncode = (LoggerDllNotFound+1), //16
        
        //Below return values are DBConnector defined
        ServiceInternalError = 100,
        DBMediatorInternlError = 101,
        RequestParameterIsNULL = 102,


        
        
        InitializeFail = 200,
        ConnectorNotInitialized = 201,
        DBServiceEndpointNotfound = 202,
        UnSupportedParameter = 203,
        InvalidFunctionCall = 204,
        ConnectorInternalError = 205,
        EndofRecordSet = 206,
        RecordSetNotExist = 207,
        InvalidArgument = 208,
        EndofExecuteResult = 209,
        AlreadyRented = 210,
        ControlModeFail = 211
    }

}
