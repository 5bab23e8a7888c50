/*
 * Receives record sets pushed by the asynchronous database service over a duplex channel, turns
 * each JSON payload into a DBService.RecordSets object and hands it to the owning
 * ServiceConnector. Intermediate batches arrive through OnAsyncRecordsets and the final one
 * through OnAsyncEnd; the two differ only in the end-of-records flag they pass on.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Json;
using System.ServiceModel;

namespace Lib.DBServiceConnector
{
    public class CallbackHandler : DBAsyncService.IDBAsyncServiceCallback
    {
        private ServiceConnector _ServiceConnector = null;

        public CallbackHandler(ServiceConnector parent)
        {
            _ServiceConnector = parent;
        }

        public void OnAsyncRecordsets(string strJSONRecordsets)
        {
            MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(strJSONRecordsets));
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(DBService.RecordSets));
            DBService.RecordSets rs = serializer.ReadObject(memoryStream) as DBService.RecordSets;
            memoryStream.Close();

            // false marks a partial batch, which AsyncCallback may drop if its callback ID was
            // cancelled.
            _ServiceConnector.AsyncCallback(rs, false);
        }

        public void OnAsyncEnd(string strJSONRecordsets)
        {
            MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(strJSONRecordsets));
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(DBService.RecordSets));
            DBService.RecordSets rs = serializer.ReadObject(memoryStream) as DBService.RecordSets;
            memoryStream.Close();

            _ServiceConnector.AsyncCallback(rs, true);
        }
    }
}
