namespace ELLEDEX.Monitor.CommandTasks.WSRemoteDesktop {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Web.Services.WebServiceBindingAttribute(Name="RemoteDesktopSoap", Namespace="http://service.example/RemoteDesktop")]
    public class RemoteDesktop : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback SendAgentInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendAgentFrameBufferUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendAgentCursorUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetAgentEventsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendAgentUpdateToClientsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendClientEventsToAgentOperationCompleted;
        
        private System.Threading.SendOrPostCallback SubscribeClientOperationCompleted;
        
        private System.Threading.SendOrPostCallback UnsubscribeClientOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClientCursorUpdatesOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClientBufferUpdateOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetClientUpdatesOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public RemoteDesktop() {
            this.Url = global::ELLEDEX.Monitor.CommandTasks.Properties.Settings.Default.pcmontask_WSRemoteDesktop_RemoteDesktop;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event SendAgentInfoCompletedEventHandler SendAgentInfoCompleted;
        
        /// <remarks/>
        public event SendAgentFrameBufferUpdateCompletedEventHandler SendAgentFrameBufferUpdateCompleted;
        
        /// <remarks/>
        public event SendAgentCursorUpdateCompletedEventHandler SendAgentCursorUpdateCompleted;
        
        /// <remarks/>
        public event GetAgentEventsCompletedEventHandler GetAgentEventsCompleted;
        
        /// <remarks/>
        public event SendAgentUpdateToClientsCompletedEventHandler SendAgentUpdateToClientsCompleted;
        
        /// <remarks/>
        public event SendClientEventsToAgentCompletedEventHandler SendClientEventsToAgentCompleted;
        
        /// <remarks/>
        public event SubscribeClientCompletedEventHandler SubscribeClientCompleted;
        
        /// <remarks/>
        public event UnsubscribeClientCompletedEventHandler UnsubscribeClientCompleted;
        
        /// <remarks/>
        public event GetClientCursorUpdatesCompletedEventHandler GetClientCursorUpdatesCompleted;
        
        /// <remarks/>
        public event GetClientBufferUpdateCompletedEventHandler GetClientBufferUpdateCompleted;
        
        /// <remarks/>
        public event GetClientUpdatesCompletedEventHandler GetClientUpdatesCompleted;

        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://service.example/RemoteDesktop/SendAgentInfo", RequestNamespace="http://service.example/RemoteDesktop", ResponseNamespace="http://service.example/RemoteDesktop", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SendAgentInfo(string username, string password, string computerIdentifier, string applicationIdentifier, RDAgent agent) {
            this.Invoke("SendAgentInfo", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        agent});
        }
        
        /// <remarks/>
        public void SendAgentInfoAsync(string username, string password, string computerIdentifier, string applicationIdentifier, RDAgent agent) {
            this.SendAgentInfoAsync(username, password, computerIdentifier, applicationIdentifier, agent, null);
        }
        
        /// <remarks/>
        public void SendAgentInfoAsync(string username, string password, string computerIdentifier, string applicationIdentifier, RDAgent agent, object userState) {
            if ((this.SendAgentInfoOperationCompleted == null)) {
                this.SendAgentInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendAgentInfoOperationCompleted);
            }
            this.InvokeAsync("SendAgentInfo", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        agent}, this.SendAgentInfoOperationCompleted, userState);
        }
        
        private void OnSendAgentInfoOperationCompleted(object arg) {
            if ((this.SendAgentInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendAgentInfoCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://service.example/RemoteDesktop/SendAgentFrameBufferUpdate", RequestNamespace="http://service.example/RemoteDesktop", ResponseNamespace="http://service.example/RemoteDesktop", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SendAgentFrameBufferUpdate(string username, string password, string computerIdentifier, string applicationIdentifier, string agentId, RDBufferUpdate update) {
            this.Invoke("SendAgentFrameBufferUpdate", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        agentId,
                        update});
        }
        
        /// <remarks/>
        public void SendAgentFrameBufferUpdateAsync(string username, string password, string computerIdentifier, string applicationIdentifier, string agentId, RDBufferUpdate update) {
            this.SendAgentFrameBufferUpdateAsync(username, password, computerIdentifier, applicationIdentifier, agentId, update, null);
        }
        
        /// <remarks/>
        public void SendAgentFrameBufferUpdateAsync(string username, string password, string computerIdentifier, string applicationIdentifier, string agentId, RDBufferUpdate update, object userState) {
            if ((this.SendAgentFrameBufferUpdateOperationCompleted == null)) {
                this.SendAgentFrameBufferUpdateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendAgentFrameBufferUpdateOperationCompleted);
            }
            this.InvokeAsync("SendAgentFrameBufferUpdate", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        agentId,
                        update}, this.SendAgentFrameBufferUpdateOperationCompleted, userState);
        }
        
        private void OnSendAgentFrameBufferUpdateOperationCompleted(object arg) {
            if ((this.SendAgentFrameBufferUpdateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendAgentFrameBufferUpdateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://service.example/RemoteDesktop/SendAgentCursorUpdate", RequestNamespace="http://service.example/RemoteDesktop", ResponseNamespace="http://service.example/RemoteDesktop", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SendAgentCursorUpdate(string username, string password, string computerIdentifier, string applicationIdentifier, string agentId, RDCursorUpdate update) {
            this.Invoke("SendAgentCursorUpdate", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        agentId,
                        update});
        }
        
        /// <remarks/>
        public void SendAgentCursorUpdateAsync(string username, string password, string computerIdentifier, string applicationIdentifier, string agentId, RDCursorUpdate update) {
            this.SendAgentCursorUpdateAsync(username, password, computerIdentifier, applicationIdentifier, agentId, update, null);
        }
        
        /// <remarks/>
        public void SendAgentCursorUpdateAsync(string username, string password, string computerIdentifier, string applicationIdentifier, string agentId, RDCursorUpdate update, object userState) {
            if ((this.SendAgentCursorUpdateOperationCompleted == null)) {
                this.SendAgentCursorUpdateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendAgentCursorUpdateOperationCompleted);
            }
            this.InvokeAsync("SendAgentCursorUpdate", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        agentId,
                        update}, this.SendAgentCursorUpdateOperationCompleted, userState);
        }
        
        private void OnSendAgentCursorUpdateOperationCompleted(object arg) {
            if ((this.SendAgentCursorUpdateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendAgentCursorUpdateCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://service.example/RemoteDesktop/GetAgentEvents", RequestNamespace="http://service.example/RemoteDesktop", ResponseNamespace="http://service.example/RemoteDesktop", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RDAgentEvents GetAgentEvents(string username, string password, string computerIdentifier, string applicationIdentifier, string agentId) {
            object[] results = this.Invoke("GetAgentEvents", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        agentId});
            return ((RDAgentEvents)(results[0]));
        }
        
        /// <remarks/>
        public void GetAgentEventsAsync(string username, string password, string computerIdentifier, string applicationIdentifier, string agentId) {
            this.GetAgentEventsAsync(username, password, computerIdentifier, applicationIdentifier, agentId, null);
        }
        
        /// <remarks/>
        public void GetAgentEventsAsync(string username, string password, string computerIdentifier, string applicationIdentifier, string agentId, object userState) {
            if ((this.GetAgentEventsOperationCompleted == null)) {
                this.GetAgentEventsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAgentEventsOperationCompleted);
            }
            this.InvokeAsync("GetAgentEvents", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        agentId}, this.GetAgentEventsOperationCompleted, userState);
        }
        
        private void OnGetAgentEventsOperationCompleted(object arg) {
            if ((this.GetAgentEventsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAgentEventsCompleted(this, new GetAgentEventsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://service.example/RemoteDesktop/SendAgentUpdateToClients", RequestNamespace="http://service.example/RemoteDesktop", ResponseNamespace="http://service.example/RemoteDesktop", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SendAgentUpdateToClients(string username, string password, string computerIdentifier, string applicationIdentifier, string agentId, RDClientUpdates updates) {
            this.Invoke("SendAgentUpdateToClients", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        agentId,
                        updates});
        }
        
        /// <remarks/>
        public void SendAgentUpdateToClientsAsync(string username, string password, string computerIdentifier, string applicationIdentifier, string agentId, RDClientUpdates updates) {
            this.SendAgentUpdateToClientsAsync(username, password, computerIdentifier, applicationIdentifier, agentId, updates, null);
        }
        
        /// <remarks/>
        public void SendAgentUpdateToClientsAsync(string username, string password, string computerIdentifier, string applicationIdentifier, string agentId, RDClientUpdates updates, object userState) {
            if ((this.SendAgentUpdateToClientsOperationCompleted == null)) {
                this.SendAgentUpdateToClientsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendAgentUpdateToClientsOperationCompleted);
            }
            this.InvokeAsync("SendAgentUpdateToClients", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        agentId,
                        updates}, this.SendAgentUpdateToClientsOperationCompleted, userState);
        }
        
        private void OnSendAgentUpdateToClientsOperationCompleted(object arg) {
            if ((this.SendAgentUpdateToClientsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendAgentUpdateToClientsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://service.example/RemoteDesktop/SendClientEventsToAgent", RequestNamespace="http://service.example/RemoteDesktop", ResponseNamespace="http://service.example/RemoteDesktop", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SendClientEventsToAgent(string username, string password, string computerIdentifier, string applicationIdentifier, string deviceIdentifier, string clientId, RDAgentEvents events) {
            this.Invoke("SendClientEventsToAgent", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        deviceIdentifier,
                        clientId,
                        events});
        }
        
        /// <remarks/>
        public void SendClientEventsToAgentAsync(string username, string password, string computerIdentifier, string applicationIdentifier, string deviceIdentifier, string clientId, RDAgentEvents events) {
            this.SendClientEventsToAgentAsync(username, password, computerIdentifier, applicationIdentifier, deviceIdentifier, clientId, events, null);
        }
        
        /// <remarks/>
        public void SendClientEventsToAgentAsync(string username, string password, string computerIdentifier, string applicationIdentifier, string deviceIdentifier, string clientId, RDAgentEvents events, object userState) {
            if ((this.SendClientEventsToAgentOperationCompleted == null)) {
                this.SendClientEventsToAgentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendClientEventsToAgentOperationCompleted);
            }
            this.InvokeAsync("SendClientEventsToAgent", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        deviceIdentifier,
                        clientId,
                        events}, this.SendClientEventsToAgentOperationCompleted, userState);
        }
        
        private void OnSendClientEventsToAgentOperationCompleted(object arg) {
            if ((this.SendClientEventsToAgentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendClientEventsToAgentCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://service.example/RemoteDesktop/SubscribeClient", RequestNamespace="http://service.example/RemoteDesktop", ResponseNamespace="http://service.example/RemoteDesktop", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RDAgent SubscribeClient(string username, string password, string computerIdentifier, string applicationIdentifier, string deviceIdentifier, string agentId, RDClient client) {
            object[] results = this.Invoke("SubscribeClient", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        deviceIdentifier,
                        agentId,
                        client});
            return ((RDAgent)(results[0]));
        }
        
        /// <remarks/>
        public void SubscribeClientAsync(string username, string password, string computerIdentifier, string applicationIdentifier, string deviceIdentifier, string agentId, RDClient client) {
            this.SubscribeClientAsync(username, password, computerIdentifier, applicationIdentifier, deviceIdentifier, agentId, client, null);
        }
        
        /// <remarks/>
        public void SubscribeClientAsync(string username, string password, string computerIdentifier, string applicationIdentifier, string deviceIdentifier, string agentId, RDClient client, object userState) {
            if ((this.SubscribeClientOperationCompleted == null)) {
                this.SubscribeClientOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSubscribeClientOperationCompleted);
            }
            this.InvokeAsync("SubscribeClient", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        deviceIdentifier,
                        agentId,
                        client}, this.SubscribeClientOperationCompleted, userState);
        }
        
        private void OnSubscribeClientOperationCompleted(object arg) {
            if ((this.SubscribeClientCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SubscribeClientCompleted(this, new SubscribeClientCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://service.example/RemoteDesktop/UnsubscribeClient", RequestNamespace="http://service.example/RemoteDesktop", ResponseNamespace="http://service.example/RemoteDesktop", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UnsubscribeClient(string username, string password, string computerIdentifier, string applicationIdentifier, string deviceIdentifier, string clientId) {
            this.Invoke("UnsubscribeClient", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        deviceIdentifier,
                        clientId});
        }
        
        /// <remarks/>
        public void UnsubscribeClientAsync(string username, string password, string computerIdentifier, string applicationIdentifier, string deviceIdentifier, string clientId) {
            this.UnsubscribeClientAsync(username, password, computerIdentifier, applicationIdentifier, deviceIdentifier, clientId, null);
        }
        
        /// <remarks/>
        public void UnsubscribeClientAsync(string username, string password, string computerIdentifier, string applicationIdentifier, string deviceIdentifier, string clientId, object userState) {
            if ((this.UnsubscribeClientOperationCompleted == null)) {
                this.UnsubscribeClientOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUnsubscribeClientOperationCompleted);
            }
            this.InvokeAsync("UnsubscribeClient", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        deviceIdentifier,
                        clientId}, this.UnsubscribeClientOperationCompleted, userState);
        }
        
        private void OnUnsubscribeClientOperationCompleted(object arg) {
            if ((this.UnsubscribeClientCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UnsubscribeClientCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://service.example/RemoteDesktop/GetClientCursorUpdates", RequestNamespace="http://service.example/RemoteDesktop", ResponseNamespace="http://service.example/RemoteDesktop", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RDCursorUpdate GetClientCursorUpdates(string username, string password, string computerIdentifier, string applicationIdentifier, string deviceIdentifier, string clientId) {
            object[] results = this.Invoke("GetClientCursorUpdates", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        deviceIdentifier,
                        clientId});
            return ((RDCursorUpdate)(results[0]));
        }
        
        /// <remarks/>
        public void GetClientCursorUpdatesAsync(string username, string password, string computerIdentifier, string applicationIdentifier, string deviceIdentifier, string clientId) {
            this.GetClientCursorUpdatesAsync(username, password, computerIdentifier, applicationIdentifier, deviceIdentifier, clientId, null);
        }
        
        /// <remarks/>
        public void GetClientCursorUpdatesAsync(string username, string password, string computerIdentifier, string applicationIdentifier, string deviceIdentifier, string clientId, object userState) {
            if ((this.GetClientCursorUpdatesOperationCompleted == null)) {
                this.GetClientCursorUpdatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetClientCursorUpdatesOperationCompleted);
            }
            this.InvokeAsync("GetClientCursorUpdates", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        deviceIdentifier,
                        clientId}, this.GetClientCursorUpdatesOperationCompleted, userState);
        }
        
        private void OnGetClientCursorUpdatesOperationCompleted(object arg) {
            if ((this.GetClientCursorUpdatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetClientCursorUpdatesCompleted(this, new GetClientCursorUpdatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://service.example/RemoteDesktop/GetClientBufferUpdate", RequestNamespace="http://service.example/RemoteDesktop", ResponseNamespace="http://service.example/RemoteDesktop", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RDBufferUpdate GetClientBufferUpdate(string username, string password, string computerIdentifier, string applicationIdentifier, string deviceIdentifier, string clientId) {
            object[] results = this.Invoke("GetClientBufferUpdate", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        deviceIdentifier,
                        clientId});
            return ((RDBufferUpdate)(results[0]));
        }
        
        /// <remarks/>
        public void GetClientBufferUpdateAsync(string username, string password, string computerIdentifier, string applicationIdentifier, string deviceIdentifier, string clientId) {
            this.GetClientBufferUpdateAsync(username, password, computerIdentifier, applicationIdentifier, deviceIdentifier, clientId, null);
        }
        
        /// <remarks/>
        public void GetClientBufferUpdateAsync(string username, string password, string computerIdentifier, string applicationIdentifier, string deviceIdentifier, string clientId, object userState) {
            if ((this.GetClientBufferUpdateOperationCompleted == null)) {
                this.GetClientBufferUpdateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetClientBufferUpdateOperationCompleted);
            }
            this.InvokeAsync("GetClientBufferUpdate", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        deviceIdentifier,
                        clientId}, this.GetClientBufferUpdateOperationCompleted, userState);
        }
        
        private void OnGetClientBufferUpdateOperationCompleted(object arg) {
            if ((this.GetClientBufferUpdateCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetClientBufferUpdateCompleted(this, new GetClientBufferUpdateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://service.example/RemoteDesktop/GetClientUpdates", RequestNamespace="http://service.example/RemoteDesktop", ResponseNamespace="http://service.example/RemoteDesktop", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RDClientUpdates GetClientUpdates(string username, string password, string computerIdentifier, string applicationIdentifier, string deviceIdentifier, string clientId) {
            object[] results = this.Invoke("GetClientUpdates", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        deviceIdentifier,
                        clientId});
            return ((RDClientUpdates)(results[0]));
        }
        
        /// <remarks/>
        public void GetClientUpdatesAsync(string username, string password, string computerIdentifier, string applicationIdentifier, string deviceIdentifier, string clientId) {
            this.GetClientUpdatesAsync(username, password, computerIdentifier, applicationIdentifier, deviceIdentifier, clientId, null);
        }
        
        /// <remarks/>
        public void GetClientUpdatesAsync(string username, string password, string computerIdentifier, string applicationIdentifier, string deviceIdentifier, string clientId, object userState) {
            if ((this.GetClientUpdatesOperationCompleted == null)) {
                this.GetClientUpdatesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetClientUpdatesOperationCompleted);
            }
            this.InvokeAsync("GetClientUpdates", new object[] {
                        username,
                        password,
                        computerIdentifier,
                        applicationIdentifier,
                        deviceIdentifier,
                        clientId}, this.GetClientUpdatesOperationCompleted, userState);
        }
        
        private void OnGetClientUpdatesOperationCompleted(object arg) {
            if ((this.GetClientUpdatesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetClientUpdatesCompleted(this, new GetClientUpdatesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
