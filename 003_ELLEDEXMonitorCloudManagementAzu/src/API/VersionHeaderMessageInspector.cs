/*
 * Client message inspector that stamps the x-ms-version header on each outgoing management request
 * that lacks it, leaving any version already set by the caller in place; replies pass through
 * untouched.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API
{
    internal class VersionHeaderMessageInspector : IClientMessageInspector
    {
        private const string SERVICE_VERSION_HEADER = "x-ms-version";
        // Use YYYY-ELLEDEX-DD  @see http://msdn.microsoft.com/en-us/library/windowsazure/ee460799.aspx        
        private const string SERVICE_VERSION_VALUE = "2012-08-01";

        public object BeforeSendRequest(ref Message request, System.ServiceModel.IClientChannel channel)
        {
            object property;
            // If the message already carries HTTP request properties, they are reused and only an
            // empty or missing header is filled; otherwise a new property holding just this header
            // is attached.
            if (request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out property))
            {
                var httpRequestMessageProperty = property as HttpRequestMessageProperty;
                if (httpRequestMessageProperty != null && string.IsNullOrEmpty(httpRequestMessageProperty.Headers[SERVICE_VERSION_HEADER]))
                    httpRequestMessageProperty.Headers[SERVICE_VERSION_HEADER] = SERVICE_VERSION_VALUE;
            }
            else
            {
                var httpRequestMessageProperty = new HttpRequestMessageProperty();
                
                httpRequestMessageProperty.Headers.Add(SERVICE_VERSION_HEADER, SERVICE_VERSION_VALUE);
                request.Properties.Add(HttpRequestMessageProperty.Name, httpRequestMessageProperty);
            }

            // No correlation state is needed because AfterReceiveReply does nothing.
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {            
        }
    }
}
