namespace Lib.DBServiceConnector.DBAsyncService
{
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="DBAsyncService.IDBAsyncService", CallbackContract=typeof(IDBAsyncServiceCallback), SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IDBAsyncService
    {
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IDBAsyncService/QueryJSON")]
        void QueryJSON(string strJSONQueryDataInfos);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDBAsyncService/GetServiceVersion", ReplyAction="http://tempuri.org/IDBAsyncService/GetServiceVersionResponse")]
        string GetServiceVersion();
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IDBAsyncServiceCallback
    {
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IDBAsyncService/OnAsyncRecordsets")]
        void OnAsyncRecordsets(string strJSONRecordsets);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IDBAsyncService/OnAsyncEnd")]
        void OnAsyncEnd(string strJSONRecordsets);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface IDBAsyncServiceChannel : IDBAsyncService, System.ServiceModel.IClientChannel
    {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DBAsyncServiceClient : System.ServiceModel.DuplexClientBase<IDBAsyncService>, IDBAsyncService
    {
        
#if NETFRAMEWORK
        public DBAsyncServiceClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance)
        {
        }
        
        public DBAsyncServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName)
        {
        }
        
        public DBAsyncServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }
        
        public DBAsyncServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }
        
#endif
        public DBAsyncServiceClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress)
        {
        }
        
        public void QueryJSON(string strJSONQueryDataInfos)
        {
            base.Channel.QueryJSON(strJSONQueryDataInfos);
        }
        
        public string GetServiceVersion()
        {
            return base.Channel.GetServiceVersion();
        }
    }
}
