namespace MonitorAgent.Monitor.Service.Manager.ServerService {
    using System;
    using System.ComponentModel;
    
    
    public partial class ServerClient : System.ServiceModel.ClientBase<IServer>, IServer {
        
        public void SetSqlServerLog(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerLogsData logsData) {
            base.Channel.SetSqlServerLog(username, password, computerIdentifier, logsData);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSqlServerLog(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerLogsData logsData, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSqlServerLog(username, password, computerIdentifier, logsData, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetSqlServerLog(System.IAsyncResult result) {
            base.Channel.EndSetSqlServerLog(result);
        }
        
        private System.IAsyncResult OnBeginSetSqlServerLog(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.SqlServerLogsData logsData = ((MonitorAgent.Monitor.Types.SqlServerLogsData)(inValues[3]));
            return this.BeginSetSqlServerLog(username, password, computerIdentifier, logsData, callback, asyncState);
        }
        
        private object[] OnEndSetSqlServerLog(System.IAsyncResult result) {
            this.EndSetSqlServerLog(result);
            return null;
        }
        
        private void OnSetSqlServerLogCompleted(object state) {
            if ((this.SetSqlServerLogCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetSqlServerLogCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSqlServerLogAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerLogsData logsData) {
            this.SetSqlServerLogAsync(username, password, computerIdentifier, logsData, null);
        }
        
        public void SetSqlServerLogAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerLogsData logsData, object userState) {
            if ((this.onBeginSetSqlServerLogDelegate == null)) {
                this.onBeginSetSqlServerLogDelegate = new BeginOperationDelegate(this.OnBeginSetSqlServerLog);
            }
            if ((this.onEndSetSqlServerLogDelegate == null)) {
                this.onEndSetSqlServerLogDelegate = new EndOperationDelegate(this.OnEndSetSqlServerLog);
            }
            if ((this.onSetSqlServerLogCompletedDelegate == null)) {
                this.onSetSqlServerLogCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSqlServerLogCompleted);
            }
            base.InvokeAsync(this.onBeginSetSqlServerLogDelegate, new object[] {username, password, computerIdentifier, logsData}, this.onEndSetSqlServerLogDelegate, this.onSetSqlServerLogCompletedDelegate, userState);
        }
        
        public void SetSqlServerQueryResult(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlQueryResult queryResult) {
            base.Channel.SetSqlServerQueryResult(username, password, computerIdentifier, queryResult);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSqlServerQueryResult(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlQueryResult queryResult, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSqlServerQueryResult(username, password, computerIdentifier, queryResult, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetSqlServerQueryResult(System.IAsyncResult result) {
            base.Channel.EndSetSqlServerQueryResult(result);
        }
        
        private System.IAsyncResult OnBeginSetSqlServerQueryResult(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.SqlQueryResult queryResult = ((MonitorAgent.Monitor.Types.SqlQueryResult)(inValues[3]));
            return this.BeginSetSqlServerQueryResult(username, password, computerIdentifier, queryResult, callback, asyncState);
        }
        
        private object[] OnEndSetSqlServerQueryResult(System.IAsyncResult result) {
            this.EndSetSqlServerQueryResult(result);
            return null;
        }
        
        private void OnSetSqlServerQueryResultCompleted(object state) {
            if ((this.SetSqlServerQueryResultCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetSqlServerQueryResultCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSqlServerQueryResultAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlQueryResult queryResult) {
            this.SetSqlServerQueryResultAsync(username, password, computerIdentifier, queryResult, null);
        }
        
        public void SetSqlServerQueryResultAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlQueryResult queryResult, object userState) {
            if ((this.onBeginSetSqlServerQueryResultDelegate == null)) {
                this.onBeginSetSqlServerQueryResultDelegate = new BeginOperationDelegate(this.OnBeginSetSqlServerQueryResult);
            }
            if ((this.onEndSetSqlServerQueryResultDelegate == null)) {
                this.onEndSetSqlServerQueryResultDelegate = new EndOperationDelegate(this.OnEndSetSqlServerQueryResult);
            }
            if ((this.onSetSqlServerQueryResultCompletedDelegate == null)) {
                this.onSetSqlServerQueryResultCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSqlServerQueryResultCompleted);
            }
            base.InvokeAsync(this.onBeginSetSqlServerQueryResultDelegate, new object[] {username, password, computerIdentifier, queryResult}, this.onEndSetSqlServerQueryResultDelegate, this.onSetSqlServerQueryResultCompletedDelegate, userState);
        }
        
        public void SetSqlServerAgentInfo(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgent agentInfo) {
            base.Channel.SetSqlServerAgentInfo(username, password, computerIdentifier, agentInfo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSqlServerAgentInfo(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgent agentInfo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSqlServerAgentInfo(username, password, computerIdentifier, agentInfo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetSqlServerAgentInfo(System.IAsyncResult result) {
            base.Channel.EndSetSqlServerAgentInfo(result);
        }
        
        private System.IAsyncResult OnBeginSetSqlServerAgentInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.SqlServerAgent agentInfo = ((MonitorAgent.Monitor.Types.SqlServerAgent)(inValues[3]));
            return this.BeginSetSqlServerAgentInfo(username, password, computerIdentifier, agentInfo, callback, asyncState);
        }
        
        private object[] OnEndSetSqlServerAgentInfo(System.IAsyncResult result) {
            this.EndSetSqlServerAgentInfo(result);
            return null;
        }
        
        private void OnSetSqlServerAgentInfoCompleted(object state) {
            if ((this.SetSqlServerAgentInfoCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetSqlServerAgentInfoCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSqlServerAgentInfoAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgent agentInfo) {
            this.SetSqlServerAgentInfoAsync(username, password, computerIdentifier, agentInfo, null);
        }
        
        public void SetSqlServerAgentInfoAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgent agentInfo, object userState) {
            if ((this.onBeginSetSqlServerAgentInfoDelegate == null)) {
                this.onBeginSetSqlServerAgentInfoDelegate = new BeginOperationDelegate(this.OnBeginSetSqlServerAgentInfo);
            }
            if ((this.onEndSetSqlServerAgentInfoDelegate == null)) {
                this.onEndSetSqlServerAgentInfoDelegate = new EndOperationDelegate(this.OnEndSetSqlServerAgentInfo);
            }
            if ((this.onSetSqlServerAgentInfoCompletedDelegate == null)) {
                this.onSetSqlServerAgentInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSqlServerAgentInfoCompleted);
            }
            base.InvokeAsync(this.onBeginSetSqlServerAgentInfoDelegate, new object[] {username, password, computerIdentifier, agentInfo}, this.onEndSetSqlServerAgentInfoDelegate, this.onSetSqlServerAgentInfoCompletedDelegate, userState);
        }
        
        public void SetSqlServerAgentJobInfo(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgentJobInfo jobInfo) {
            base.Channel.SetSqlServerAgentJobInfo(username, password, computerIdentifier, jobInfo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSqlServerAgentJobInfo(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgentJobInfo jobInfo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSqlServerAgentJobInfo(username, password, computerIdentifier, jobInfo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetSqlServerAgentJobInfo(System.IAsyncResult result) {
            base.Channel.EndSetSqlServerAgentJobInfo(result);
        }
        
        private System.IAsyncResult OnBeginSetSqlServerAgentJobInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.SqlServerAgentJobInfo jobInfo = ((MonitorAgent.Monitor.Types.SqlServerAgentJobInfo)(inValues[3]));
            return this.BeginSetSqlServerAgentJobInfo(username, password, computerIdentifier, jobInfo, callback, asyncState);
        }
        
        private object[] OnEndSetSqlServerAgentJobInfo(System.IAsyncResult result) {
            this.EndSetSqlServerAgentJobInfo(result);
            return null;
        }
        
        private void OnSetSqlServerAgentJobInfoCompleted(object state) {
            if ((this.SetSqlServerAgentJobInfoCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetSqlServerAgentJobInfoCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSqlServerAgentJobInfoAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgentJobInfo jobInfo) {
            this.SetSqlServerAgentJobInfoAsync(username, password, computerIdentifier, jobInfo, null);
        }
        
        public void SetSqlServerAgentJobInfoAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgentJobInfo jobInfo, object userState) {
            if ((this.onBeginSetSqlServerAgentJobInfoDelegate == null)) {
                this.onBeginSetSqlServerAgentJobInfoDelegate = new BeginOperationDelegate(this.OnBeginSetSqlServerAgentJobInfo);
            }
            if ((this.onEndSetSqlServerAgentJobInfoDelegate == null)) {
                this.onEndSetSqlServerAgentJobInfoDelegate = new EndOperationDelegate(this.OnEndSetSqlServerAgentJobInfo);
            }
            if ((this.onSetSqlServerAgentJobInfoCompletedDelegate == null)) {
                this.onSetSqlServerAgentJobInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSqlServerAgentJobInfoCompleted);
            }
            base.InvokeAsync(this.onBeginSetSqlServerAgentJobInfoDelegate, new object[] {username, password, computerIdentifier, jobInfo}, this.onEndSetSqlServerAgentJobInfoDelegate, this.onSetSqlServerAgentJobInfoCompletedDelegate, userState);
        }
        
        public void SetSqlServerAgentLog(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgentLogsData agentLogsData) {
            base.Channel.SetSqlServerAgentLog(username, password, computerIdentifier, agentLogsData);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSqlServerAgentLog(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgentLogsData agentLogsData, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSqlServerAgentLog(username, password, computerIdentifier, agentLogsData, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetSqlServerAgentLog(System.IAsyncResult result) {
            base.Channel.EndSetSqlServerAgentLog(result);
        }
        
        private System.IAsyncResult OnBeginSetSqlServerAgentLog(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.SqlServerAgentLogsData agentLogsData = ((MonitorAgent.Monitor.Types.SqlServerAgentLogsData)(inValues[3]));
            return this.BeginSetSqlServerAgentLog(username, password, computerIdentifier, agentLogsData, callback, asyncState);
        }
        
        private object[] OnEndSetSqlServerAgentLog(System.IAsyncResult result) {
            this.EndSetSqlServerAgentLog(result);
            return null;
        }
        
        private void OnSetSqlServerAgentLogCompleted(object state) {
            if ((this.SetSqlServerAgentLogCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetSqlServerAgentLogCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSqlServerAgentLogAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgentLogsData agentLogsData) {
            this.SetSqlServerAgentLogAsync(username, password, computerIdentifier, agentLogsData, null);
        }
        
        public void SetSqlServerAgentLogAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgentLogsData agentLogsData, object userState) {
            if ((this.onBeginSetSqlServerAgentLogDelegate == null)) {
                this.onBeginSetSqlServerAgentLogDelegate = new BeginOperationDelegate(this.OnBeginSetSqlServerAgentLog);
            }
            if ((this.onEndSetSqlServerAgentLogDelegate == null)) {
                this.onEndSetSqlServerAgentLogDelegate = new EndOperationDelegate(this.OnEndSetSqlServerAgentLog);
            }
            if ((this.onSetSqlServerAgentLogCompletedDelegate == null)) {
                this.onSetSqlServerAgentLogCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSqlServerAgentLogCompleted);
            }
            base.InvokeAsync(this.onBeginSetSqlServerAgentLogDelegate, new object[] {username, password, computerIdentifier, agentLogsData}, this.onEndSetSqlServerAgentLogDelegate, this.onSetSqlServerAgentLogCompletedDelegate, userState);
        }
        
        public void SetSqlServerAgentJobHistoryInfo(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgentJobsHistoryData jobsHistoryData) {
            base.Channel.SetSqlServerAgentJobHistoryInfo(username, password, computerIdentifier, jobsHistoryData);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSqlServerAgentJobHistoryInfo(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgentJobsHistoryData jobsHistoryData, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSqlServerAgentJobHistoryInfo(username, password, computerIdentifier, jobsHistoryData, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetSqlServerAgentJobHistoryInfo(System.IAsyncResult result) {
            base.Channel.EndSetSqlServerAgentJobHistoryInfo(result);
        }
        
        private System.IAsyncResult OnBeginSetSqlServerAgentJobHistoryInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.SqlServerAgentJobsHistoryData jobsHistoryData = ((MonitorAgent.Monitor.Types.SqlServerAgentJobsHistoryData)(inValues[3]));
            return this.BeginSetSqlServerAgentJobHistoryInfo(username, password, computerIdentifier, jobsHistoryData, callback, asyncState);
        }
        
        private object[] OnEndSetSqlServerAgentJobHistoryInfo(System.IAsyncResult result) {
            this.EndSetSqlServerAgentJobHistoryInfo(result);
            return null;
        }
        
        private void OnSetSqlServerAgentJobHistoryInfoCompleted(object state) {
            if ((this.SetSqlServerAgentJobHistoryInfoCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetSqlServerAgentJobHistoryInfoCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSqlServerAgentJobHistoryInfoAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgentJobsHistoryData jobsHistoryData) {
            this.SetSqlServerAgentJobHistoryInfoAsync(username, password, computerIdentifier, jobsHistoryData, null);
        }
        
        public void SetSqlServerAgentJobHistoryInfoAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgentJobsHistoryData jobsHistoryData, object userState) {
            if ((this.onBeginSetSqlServerAgentJobHistoryInfoDelegate == null)) {
                this.onBeginSetSqlServerAgentJobHistoryInfoDelegate = new BeginOperationDelegate(this.OnBeginSetSqlServerAgentJobHistoryInfo);
            }
            if ((this.onEndSetSqlServerAgentJobHistoryInfoDelegate == null)) {
                this.onEndSetSqlServerAgentJobHistoryInfoDelegate = new EndOperationDelegate(this.OnEndSetSqlServerAgentJobHistoryInfo);
            }
            if ((this.onSetSqlServerAgentJobHistoryInfoCompletedDelegate == null)) {
                this.onSetSqlServerAgentJobHistoryInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSqlServerAgentJobHistoryInfoCompleted);
            }
            base.InvokeAsync(this.onBeginSetSqlServerAgentJobHistoryInfoDelegate, new object[] {username, password, computerIdentifier, jobsHistoryData}, this.onEndSetSqlServerAgentJobHistoryInfoDelegate, this.onSetSqlServerAgentJobHistoryInfoCompletedDelegate, userState);
        }
        
        public void SetSqlServerQueryBookmarks(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlQueryBookmarks bookmarks) {
            base.Channel.SetSqlServerQueryBookmarks(username, password, computerIdentifier, bookmarks);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSqlServerQueryBookmarks(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlQueryBookmarks bookmarks, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSqlServerQueryBookmarks(username, password, computerIdentifier, bookmarks, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetSqlServerQueryBookmarks(System.IAsyncResult result) {
            base.Channel.EndSetSqlServerQueryBookmarks(result);
        }
        
        private System.IAsyncResult OnBeginSetSqlServerQueryBookmarks(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.SqlQueryBookmarks bookmarks = ((MonitorAgent.Monitor.Types.SqlQueryBookmarks)(inValues[3]));
            return this.BeginSetSqlServerQueryBookmarks(username, password, computerIdentifier, bookmarks, callback, asyncState);
        }
        
        private object[] OnEndSetSqlServerQueryBookmarks(System.IAsyncResult result) {
            this.EndSetSqlServerQueryBookmarks(result);
            return null;
        }
        
        private void OnSetSqlServerQueryBookmarksCompleted(object state) {
            if ((this.SetSqlServerQueryBookmarksCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetSqlServerQueryBookmarksCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSqlServerQueryBookmarksAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlQueryBookmarks bookmarks) {
            this.SetSqlServerQueryBookmarksAsync(username, password, computerIdentifier, bookmarks, null);
        }
        
        public void SetSqlServerQueryBookmarksAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlQueryBookmarks bookmarks, object userState) {
            if ((this.onBeginSetSqlServerQueryBookmarksDelegate == null)) {
                this.onBeginSetSqlServerQueryBookmarksDelegate = new BeginOperationDelegate(this.OnBeginSetSqlServerQueryBookmarks);
            }
            if ((this.onEndSetSqlServerQueryBookmarksDelegate == null)) {
                this.onEndSetSqlServerQueryBookmarksDelegate = new EndOperationDelegate(this.OnEndSetSqlServerQueryBookmarks);
            }
            if ((this.onSetSqlServerQueryBookmarksCompletedDelegate == null)) {
                this.onSetSqlServerQueryBookmarksCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSqlServerQueryBookmarksCompleted);
            }
            base.InvokeAsync(this.onBeginSetSqlServerQueryBookmarksDelegate, new object[] {username, password, computerIdentifier, bookmarks}, this.onEndSetSqlServerQueryBookmarksDelegate, this.onSetSqlServerQueryBookmarksCompletedDelegate, userState);
        }
        
        public void SetComputerStatistics(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ComputerStatistics statistics) {
            base.Channel.SetComputerStatistics(username, password, computerIdentifier, statistics);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetComputerStatistics(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ComputerStatistics statistics, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetComputerStatistics(username, password, computerIdentifier, statistics, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetComputerStatistics(System.IAsyncResult result) {
            base.Channel.EndSetComputerStatistics(result);
        }
        
        private System.IAsyncResult OnBeginSetComputerStatistics(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.ComputerStatistics statistics = ((MonitorAgent.Monitor.Types.ComputerStatistics)(inValues[3]));
            return this.BeginSetComputerStatistics(username, password, computerIdentifier, statistics, callback, asyncState);
        }
        
        private object[] OnEndSetComputerStatistics(System.IAsyncResult result) {
            this.EndSetComputerStatistics(result);
            return null;
        }
        
        private void OnSetComputerStatisticsCompleted(object state) {
            if ((this.SetComputerStatisticsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetComputerStatisticsCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetComputerStatisticsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ComputerStatistics statistics) {
            this.SetComputerStatisticsAsync(username, password, computerIdentifier, statistics, null);
        }
        
        public void SetComputerStatisticsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ComputerStatistics statistics, object userState) {
            if ((this.onBeginSetComputerStatisticsDelegate == null)) {
                this.onBeginSetComputerStatisticsDelegate = new BeginOperationDelegate(this.OnBeginSetComputerStatistics);
            }
            if ((this.onEndSetComputerStatisticsDelegate == null)) {
                this.onEndSetComputerStatisticsDelegate = new EndOperationDelegate(this.OnEndSetComputerStatistics);
            }
            if ((this.onSetComputerStatisticsCompletedDelegate == null)) {
                this.onSetComputerStatisticsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetComputerStatisticsCompleted);
            }
            base.InvokeAsync(this.onBeginSetComputerStatisticsDelegate, new object[] {username, password, computerIdentifier, statistics}, this.onEndSetComputerStatisticsDelegate, this.onSetComputerStatisticsCompletedDelegate, userState);
        }
        
        public void SetUserChats(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.UserChats userChats) {
            base.Channel.SetUserChats(username, password, computerIdentifier, userChats);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetUserChats(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.UserChats userChats, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetUserChats(username, password, computerIdentifier, userChats, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetUserChats(System.IAsyncResult result) {
            base.Channel.EndSetUserChats(result);
        }
        
        private System.IAsyncResult OnBeginSetUserChats(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.UserChats userChats = ((MonitorAgent.Monitor.Types.UserChats)(inValues[3]));
            return this.BeginSetUserChats(username, password, computerIdentifier, userChats, callback, asyncState);
        }
        
        private object[] OnEndSetUserChats(System.IAsyncResult result) {
            this.EndSetUserChats(result);
            return null;
        }
        
        private void OnSetUserChatsCompleted(object state) {
            if ((this.SetUserChatsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetUserChatsCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetUserChatsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.UserChats userChats) {
            this.SetUserChatsAsync(username, password, computerIdentifier, userChats, null);
        }
        
        public void SetUserChatsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.UserChats userChats, object userState) {
            if ((this.onBeginSetUserChatsDelegate == null)) {
                this.onBeginSetUserChatsDelegate = new BeginOperationDelegate(this.OnBeginSetUserChats);
            }
            if ((this.onEndSetUserChatsDelegate == null)) {
                this.onEndSetUserChatsDelegate = new EndOperationDelegate(this.OnEndSetUserChats);
            }
            if ((this.onSetUserChatsCompletedDelegate == null)) {
                this.onSetUserChatsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetUserChatsCompleted);
            }
            base.InvokeAsync(this.onBeginSetUserChatsDelegate, new object[] {username, password, computerIdentifier, userChats}, this.onEndSetUserChatsDelegate, this.onSetUserChatsCompletedDelegate, userState);
        }
        
        public void SetUserChatDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.UserChatDetails userChatDetails) {
            base.Channel.SetUserChatDetails(username, password, computerIdentifier, userChatDetails);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetUserChatDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.UserChatDetails userChatDetails, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetUserChatDetails(username, password, computerIdentifier, userChatDetails, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetUserChatDetails(System.IAsyncResult result) {
            base.Channel.EndSetUserChatDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetUserChatDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.UserChatDetails userChatDetails = ((MonitorAgent.Monitor.Types.UserChatDetails)(inValues[3]));
            return this.BeginSetUserChatDetails(username, password, computerIdentifier, userChatDetails, callback, asyncState);
        }
        
        private object[] OnEndSetUserChatDetails(System.IAsyncResult result) {
            this.EndSetUserChatDetails(result);
            return null;
        }
        
        private void OnSetUserChatDetailsCompleted(object state) {
            if ((this.SetUserChatDetailsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetUserChatDetailsCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetUserChatDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.UserChatDetails userChatDetails) {
            this.SetUserChatDetailsAsync(username, password, computerIdentifier, userChatDetails, null);
        }
        
        public void SetUserChatDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.UserChatDetails userChatDetails, object userState) {
            if ((this.onBeginSetUserChatDetailsDelegate == null)) {
                this.onBeginSetUserChatDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetUserChatDetails);
            }
            if ((this.onEndSetUserChatDetailsDelegate == null)) {
                this.onEndSetUserChatDetailsDelegate = new EndOperationDelegate(this.OnEndSetUserChatDetails);
            }
            if ((this.onSetUserChatDetailsCompletedDelegate == null)) {
                this.onSetUserChatDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetUserChatDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetUserChatDetailsDelegate, new object[] {username, password, computerIdentifier, userChatDetails}, this.onEndSetUserChatDetailsDelegate, this.onSetUserChatDetailsCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.ReportCollectionSettings GetReportCollectionSettings(string username, string password) {
            return base.Channel.GetReportCollectionSettings(username, password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetReportCollectionSettings(string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetReportCollectionSettings(username, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.ReportCollectionSettings EndGetReportCollectionSettings(System.IAsyncResult result) {
            return base.Channel.EndGetReportCollectionSettings(result);
        }
        
        private System.IAsyncResult OnBeginGetReportCollectionSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return this.BeginGetReportCollectionSettings(username, password, callback, asyncState);
        }
        
        private object[] OnEndGetReportCollectionSettings(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.ReportCollectionSettings retVal = this.EndGetReportCollectionSettings(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetReportCollectionSettingsCompleted(object state) {
            if ((this.GetReportCollectionSettingsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetReportCollectionSettingsCompletedHandler(this, new GetReportCollectionSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetReportCollectionSettingsAsync(string username, string password) {
            this.GetReportCollectionSettingsAsync(username, password, null);
        }
        
        public void GetReportCollectionSettingsAsync(string username, string password, object userState) {
            if ((this.onBeginGetReportCollectionSettingsDelegate == null)) {
                this.onBeginGetReportCollectionSettingsDelegate = new BeginOperationDelegate(this.OnBeginGetReportCollectionSettings);
            }
            if ((this.onEndGetReportCollectionSettingsDelegate == null)) {
                this.onEndGetReportCollectionSettingsDelegate = new EndOperationDelegate(this.OnEndGetReportCollectionSettings);
            }
            if ((this.onGetReportCollectionSettingsCompletedDelegate == null)) {
                this.onGetReportCollectionSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetReportCollectionSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetReportCollectionSettingsDelegate, new object[] {username, password}, this.onEndGetReportCollectionSettingsDelegate, this.onGetReportCollectionSettingsCompletedDelegate, userState);
        }
        
        public bool SetReportCollectionSettings(string username, string password, MonitorAgent.Monitor.Types.ReportCollectionSettings settings) {
            return base.Channel.SetReportCollectionSettings(username, password, settings);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetReportCollectionSettings(string username, string password, MonitorAgent.Monitor.Types.ReportCollectionSettings settings, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetReportCollectionSettings(username, password, settings, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSetReportCollectionSettings(System.IAsyncResult result) {
            return base.Channel.EndSetReportCollectionSettings(result);
        }
        
        private System.IAsyncResult OnBeginSetReportCollectionSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            MonitorAgent.Monitor.Types.ReportCollectionSettings settings = ((MonitorAgent.Monitor.Types.ReportCollectionSettings)(inValues[2]));
            return this.BeginSetReportCollectionSettings(username, password, settings, callback, asyncState);
        }
        
        private object[] OnEndSetReportCollectionSettings(System.IAsyncResult result) {
            bool retVal = this.EndSetReportCollectionSettings(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSetReportCollectionSettingsCompleted(object state) {
            if ((this.SetReportCollectionSettingsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetReportCollectionSettingsCompletedHandler(this, new SetReportCollectionSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetReportCollectionSettingsAsync(string username, string password, MonitorAgent.Monitor.Types.ReportCollectionSettings settings) {
            this.SetReportCollectionSettingsAsync(username, password, settings, null);
        }
        
        public void SetReportCollectionSettingsAsync(string username, string password, MonitorAgent.Monitor.Types.ReportCollectionSettings settings, object userState) {
            if ((this.onBeginSetReportCollectionSettingsDelegate == null)) {
                this.onBeginSetReportCollectionSettingsDelegate = new BeginOperationDelegate(this.OnBeginSetReportCollectionSettings);
            }
            if ((this.onEndSetReportCollectionSettingsDelegate == null)) {
                this.onEndSetReportCollectionSettingsDelegate = new EndOperationDelegate(this.OnEndSetReportCollectionSettings);
            }
            if ((this.onSetReportCollectionSettingsCompletedDelegate == null)) {
                this.onSetReportCollectionSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetReportCollectionSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginSetReportCollectionSettingsDelegate, new object[] {username, password, settings}, this.onEndSetReportCollectionSettingsDelegate, this.onSetReportCollectionSettingsCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.GroupPoliciesInfo GetGroupPolicies(string username, string password) {
            return base.Channel.GetGroupPolicies(username, password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetGroupPolicies(string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGroupPolicies(username, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.GroupPoliciesInfo EndGetGroupPolicies(System.IAsyncResult result) {
            return base.Channel.EndGetGroupPolicies(result);
        }
        
        private System.IAsyncResult OnBeginGetGroupPolicies(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return this.BeginGetGroupPolicies(username, password, callback, asyncState);
        }
        
        private object[] OnEndGetGroupPolicies(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.GroupPoliciesInfo retVal = this.EndGetGroupPolicies(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetGroupPoliciesCompleted(object state) {
            if ((this.GetGroupPoliciesCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetGroupPoliciesCompletedHandler(this, new GetGroupPoliciesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetGroupPoliciesAsync(string username, string password) {
            this.GetGroupPoliciesAsync(username, password, null);
        }
        
        public void GetGroupPoliciesAsync(string username, string password, object userState) {
            if ((this.onBeginGetGroupPoliciesDelegate == null)) {
                this.onBeginGetGroupPoliciesDelegate = new BeginOperationDelegate(this.OnBeginGetGroupPolicies);
            }
            if ((this.onEndGetGroupPoliciesDelegate == null)) {
                this.onEndGetGroupPoliciesDelegate = new EndOperationDelegate(this.OnEndGetGroupPolicies);
            }
            if ((this.onGetGroupPoliciesCompletedDelegate == null)) {
                this.onGetGroupPoliciesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGroupPoliciesCompleted);
            }
            base.InvokeAsync(this.onBeginGetGroupPoliciesDelegate, new object[] {username, password}, this.onEndGetGroupPoliciesDelegate, this.onGetGroupPoliciesCompletedDelegate, userState);
        }
        
        public string GetGroupPolicyXml(string username, string password, string name) {
            return base.Channel.GetGroupPolicyXml(username, password, name);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetGroupPolicyXml(string username, string password, string name, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGroupPolicyXml(username, password, name, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetGroupPolicyXml(System.IAsyncResult result) {
            return base.Channel.EndGetGroupPolicyXml(result);
        }
        
        private System.IAsyncResult OnBeginGetGroupPolicyXml(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string name = ((string)(inValues[2]));
            return this.BeginGetGroupPolicyXml(username, password, name, callback, asyncState);
        }
        
        private object[] OnEndGetGroupPolicyXml(System.IAsyncResult result) {
            string retVal = this.EndGetGroupPolicyXml(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetGroupPolicyXmlCompleted(object state) {
            if ((this.GetGroupPolicyXmlCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetGroupPolicyXmlCompletedHandler(this, new GetGroupPolicyXmlCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetGroupPolicyXmlAsync(string username, string password, string name) {
            this.GetGroupPolicyXmlAsync(username, password, name, null);
        }
        
        public void GetGroupPolicyXmlAsync(string username, string password, string name, object userState) {
            if ((this.onBeginGetGroupPolicyXmlDelegate == null)) {
                this.onBeginGetGroupPolicyXmlDelegate = new BeginOperationDelegate(this.OnBeginGetGroupPolicyXml);
            }
            if ((this.onEndGetGroupPolicyXmlDelegate == null)) {
                this.onEndGetGroupPolicyXmlDelegate = new EndOperationDelegate(this.OnEndGetGroupPolicyXml);
            }
            if ((this.onGetGroupPolicyXmlCompletedDelegate == null)) {
                this.onGetGroupPolicyXmlCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetGroupPolicyXmlCompleted);
            }
            base.InvokeAsync(this.onBeginGetGroupPolicyXmlDelegate, new object[] {username, password, name}, this.onEndGetGroupPolicyXmlDelegate, this.onGetGroupPolicyXmlCompletedDelegate, userState);
        }
        
        public bool SetGroupPolicyXml(string username, string password, string groupName, string groupPolicyXml) {
            return base.Channel.SetGroupPolicyXml(username, password, groupName, groupPolicyXml);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetGroupPolicyXml(string username, string password, string groupName, string groupPolicyXml, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetGroupPolicyXml(username, password, groupName, groupPolicyXml, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSetGroupPolicyXml(System.IAsyncResult result) {
            return base.Channel.EndSetGroupPolicyXml(result);
        }
        
        private System.IAsyncResult OnBeginSetGroupPolicyXml(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string groupName = ((string)(inValues[2]));
            string groupPolicyXml = ((string)(inValues[3]));
            return this.BeginSetGroupPolicyXml(username, password, groupName, groupPolicyXml, callback, asyncState);
        }
        
        private object[] OnEndSetGroupPolicyXml(System.IAsyncResult result) {
            bool retVal = this.EndSetGroupPolicyXml(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSetGroupPolicyXmlCompleted(object state) {
            if ((this.SetGroupPolicyXmlCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetGroupPolicyXmlCompletedHandler(this, new SetGroupPolicyXmlCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetGroupPolicyXmlAsync(string username, string password, string groupName, string groupPolicyXml) {
            this.SetGroupPolicyXmlAsync(username, password, groupName, groupPolicyXml, null);
        }
        
        public void SetGroupPolicyXmlAsync(string username, string password, string groupName, string groupPolicyXml, object userState) {
            if ((this.onBeginSetGroupPolicyXmlDelegate == null)) {
                this.onBeginSetGroupPolicyXmlDelegate = new BeginOperationDelegate(this.OnBeginSetGroupPolicyXml);
            }
            if ((this.onEndSetGroupPolicyXmlDelegate == null)) {
                this.onEndSetGroupPolicyXmlDelegate = new EndOperationDelegate(this.OnEndSetGroupPolicyXml);
            }
            if ((this.onSetGroupPolicyXmlCompletedDelegate == null)) {
                this.onSetGroupPolicyXmlCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetGroupPolicyXmlCompleted);
            }
            base.InvokeAsync(this.onBeginSetGroupPolicyXmlDelegate, new object[] {username, password, groupName, groupPolicyXml}, this.onEndSetGroupPolicyXmlDelegate, this.onSetGroupPolicyXmlCompletedDelegate, userState);
        }
        
        public bool DeleteGroupPolicy(string username, string password, string name) {
            return base.Channel.DeleteGroupPolicy(username, password, name);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteGroupPolicy(string username, string password, string name, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteGroupPolicy(username, password, name, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndDeleteGroupPolicy(System.IAsyncResult result) {
            return base.Channel.EndDeleteGroupPolicy(result);
        }
        
        private System.IAsyncResult OnBeginDeleteGroupPolicy(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string name = ((string)(inValues[2]));
            return this.BeginDeleteGroupPolicy(username, password, name, callback, asyncState);
        }
        
        private object[] OnEndDeleteGroupPolicy(System.IAsyncResult result) {
            bool retVal = this.EndDeleteGroupPolicy(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDeleteGroupPolicyCompleted(object state) {
            if ((this.DeleteGroupPolicyCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DeleteGroupPolicyCompletedHandler(this, new DeleteGroupPolicyCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteGroupPolicyAsync(string username, string password, string name) {
            this.DeleteGroupPolicyAsync(username, password, name, null);
        }
        
        public void DeleteGroupPolicyAsync(string username, string password, string name, object userState) {
            if ((this.onBeginDeleteGroupPolicyDelegate == null)) {
                this.onBeginDeleteGroupPolicyDelegate = new BeginOperationDelegate(this.OnBeginDeleteGroupPolicy);
            }
            if ((this.onEndDeleteGroupPolicyDelegate == null)) {
                this.onEndDeleteGroupPolicyDelegate = new EndOperationDelegate(this.OnEndDeleteGroupPolicy);
            }
            if ((this.onDeleteGroupPolicyCompletedDelegate == null)) {
                this.onDeleteGroupPolicyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteGroupPolicyCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteGroupPolicyDelegate, new object[] {username, password, name}, this.onEndDeleteGroupPolicyDelegate, this.onDeleteGroupPolicyCompletedDelegate, userState);
        }
        
        public void SetPingResponses(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PingResponseResults responses) {
            base.Channel.SetPingResponses(username, password, computerIdentifier, responses);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetPingResponses(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PingResponseResults responses, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetPingResponses(username, password, computerIdentifier, responses, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetPingResponses(System.IAsyncResult result) {
            base.Channel.EndSetPingResponses(result);
        }
        
        private System.IAsyncResult OnBeginSetPingResponses(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.PingResponseResults responses = ((MonitorAgent.Monitor.Types.PingResponseResults)(inValues[3]));
            return this.BeginSetPingResponses(username, password, computerIdentifier, responses, callback, asyncState);
        }
        
        private object[] OnEndSetPingResponses(System.IAsyncResult result) {
            this.EndSetPingResponses(result);
            return null;
        }
        
        private void OnSetPingResponsesCompleted(object state) {
            if ((this.SetPingResponsesCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetPingResponsesCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetPingResponsesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PingResponseResults responses) {
            this.SetPingResponsesAsync(username, password, computerIdentifier, responses, null);
        }
        
        public void SetPingResponsesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PingResponseResults responses, object userState) {
            if ((this.onBeginSetPingResponsesDelegate == null)) {
                this.onBeginSetPingResponsesDelegate = new BeginOperationDelegate(this.OnBeginSetPingResponses);
            }
            if ((this.onEndSetPingResponsesDelegate == null)) {
                this.onEndSetPingResponsesDelegate = new EndOperationDelegate(this.OnEndSetPingResponses);
            }
            if ((this.onSetPingResponsesCompletedDelegate == null)) {
                this.onSetPingResponsesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetPingResponsesCompleted);
            }
            base.InvokeAsync(this.onBeginSetPingResponsesDelegate, new object[] {username, password, computerIdentifier, responses}, this.onEndSetPingResponsesDelegate, this.onSetPingResponsesCompletedDelegate, userState);
        }
        
        public void SetPingResponseHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PingResponseResultHistory history) {
            base.Channel.SetPingResponseHistory(username, password, computerIdentifier, history);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetPingResponseHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PingResponseResultHistory history, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetPingResponseHistory(username, password, computerIdentifier, history, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetPingResponseHistory(System.IAsyncResult result) {
            base.Channel.EndSetPingResponseHistory(result);
        }
        
        private System.IAsyncResult OnBeginSetPingResponseHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.PingResponseResultHistory history = ((MonitorAgent.Monitor.Types.PingResponseResultHistory)(inValues[3]));
            return this.BeginSetPingResponseHistory(username, password, computerIdentifier, history, callback, asyncState);
        }
        
        private object[] OnEndSetPingResponseHistory(System.IAsyncResult result) {
            this.EndSetPingResponseHistory(result);
            return null;
        }
        
        private void OnSetPingResponseHistoryCompleted(object state) {
            if ((this.SetPingResponseHistoryCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetPingResponseHistoryCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetPingResponseHistoryAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PingResponseResultHistory history) {
            this.SetPingResponseHistoryAsync(username, password, computerIdentifier, history, null);
        }
        
        public void SetPingResponseHistoryAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PingResponseResultHistory history, object userState) {
            if ((this.onBeginSetPingResponseHistoryDelegate == null)) {
                this.onBeginSetPingResponseHistoryDelegate = new BeginOperationDelegate(this.OnBeginSetPingResponseHistory);
            }
            if ((this.onEndSetPingResponseHistoryDelegate == null)) {
                this.onEndSetPingResponseHistoryDelegate = new EndOperationDelegate(this.OnEndSetPingResponseHistory);
            }
            if ((this.onSetPingResponseHistoryCompletedDelegate == null)) {
                this.onSetPingResponseHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetPingResponseHistoryCompleted);
            }
            base.InvokeAsync(this.onBeginSetPingResponseHistoryDelegate, new object[] {username, password, computerIdentifier, history}, this.onEndSetPingResponseHistoryDelegate, this.onSetPingResponseHistoryCompletedDelegate, userState);
        }
        
        public void SetSSLCertificates(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SSLCertificates certificates) {
            base.Channel.SetSSLCertificates(username, password, computerIdentifier, certificates);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSSLCertificates(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SSLCertificates certificates, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSSLCertificates(username, password, computerIdentifier, certificates, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetSSLCertificates(System.IAsyncResult result) {
            base.Channel.EndSetSSLCertificates(result);
        }
        
        private System.IAsyncResult OnBeginSetSSLCertificates(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.SSLCertificates certificates = ((MonitorAgent.Monitor.Types.SSLCertificates)(inValues[3]));
            return this.BeginSetSSLCertificates(username, password, computerIdentifier, certificates, callback, asyncState);
        }
        
        private object[] OnEndSetSSLCertificates(System.IAsyncResult result) {
            this.EndSetSSLCertificates(result);
            return null;
        }
        
        private void OnSetSSLCertificatesCompleted(object state) {
            if ((this.SetSSLCertificatesCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetSSLCertificatesCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSSLCertificatesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SSLCertificates certificates) {
            this.SetSSLCertificatesAsync(username, password, computerIdentifier, certificates, null);
        }
        
        public void SetSSLCertificatesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SSLCertificates certificates, object userState) {
            if ((this.onBeginSetSSLCertificatesDelegate == null)) {
                this.onBeginSetSSLCertificatesDelegate = new BeginOperationDelegate(this.OnBeginSetSSLCertificates);
            }
            if ((this.onEndSetSSLCertificatesDelegate == null)) {
                this.onEndSetSSLCertificatesDelegate = new EndOperationDelegate(this.OnEndSetSSLCertificates);
            }
            if ((this.onSetSSLCertificatesCompletedDelegate == null)) {
                this.onSetSSLCertificatesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSSLCertificatesCompleted);
            }
            base.InvokeAsync(this.onBeginSetSSLCertificatesDelegate, new object[] {username, password, computerIdentifier, certificates}, this.onEndSetSSLCertificatesDelegate, this.onSetSSLCertificatesCompletedDelegate, userState);
        }
        
        public void SetXenServerHosts(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerHosts hosts) {
            base.Channel.SetXenServerHosts(username, password, computerIdentifier, hosts);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetXenServerHosts(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerHosts hosts, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetXenServerHosts(username, password, computerIdentifier, hosts, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetXenServerHosts(System.IAsyncResult result) {
            base.Channel.EndSetXenServerHosts(result);
        }
        
        private System.IAsyncResult OnBeginSetXenServerHosts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.XenServerHosts hosts = ((MonitorAgent.Monitor.Types.XenServerHosts)(inValues[3]));
            return this.BeginSetXenServerHosts(username, password, computerIdentifier, hosts, callback, asyncState);
        }
        
        private object[] OnEndSetXenServerHosts(System.IAsyncResult result) {
            this.EndSetXenServerHosts(result);
            return null;
        }
        
        private void OnSetXenServerHostsCompleted(object state) {
            if ((this.SetXenServerHostsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetXenServerHostsCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetXenServerHostsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerHosts hosts) {
            this.SetXenServerHostsAsync(username, password, computerIdentifier, hosts, null);
        }
        
        public void SetXenServerHostsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerHosts hosts, object userState) {
            if ((this.onBeginSetXenServerHostsDelegate == null)) {
                this.onBeginSetXenServerHostsDelegate = new BeginOperationDelegate(this.OnBeginSetXenServerHosts);
            }
            if ((this.onEndSetXenServerHostsDelegate == null)) {
                this.onEndSetXenServerHostsDelegate = new EndOperationDelegate(this.OnEndSetXenServerHosts);
            }
            if ((this.onSetXenServerHostsCompletedDelegate == null)) {
                this.onSetXenServerHostsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetXenServerHostsCompleted);
            }
            base.InvokeAsync(this.onBeginSetXenServerHostsDelegate, new object[] {username, password, computerIdentifier, hosts}, this.onEndSetXenServerHostsDelegate, this.onSetXenServerHostsCompletedDelegate, userState);
        }
        
        public void SetXenServerVMs(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerVMs vms) {
            base.Channel.SetXenServerVMs(username, password, computerIdentifier, vms);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetXenServerVMs(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerVMs vms, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetXenServerVMs(username, password, computerIdentifier, vms, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetXenServerVMs(System.IAsyncResult result) {
            base.Channel.EndSetXenServerVMs(result);
        }
        
        private System.IAsyncResult OnBeginSetXenServerVMs(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.XenServerVMs vms = ((MonitorAgent.Monitor.Types.XenServerVMs)(inValues[3]));
            return this.BeginSetXenServerVMs(username, password, computerIdentifier, vms, callback, asyncState);
        }
        
        private object[] OnEndSetXenServerVMs(System.IAsyncResult result) {
            this.EndSetXenServerVMs(result);
            return null;
        }
        
        private void OnSetXenServerVMsCompleted(object state) {
            if ((this.SetXenServerVMsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetXenServerVMsCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetXenServerVMsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerVMs vms) {
            this.SetXenServerVMsAsync(username, password, computerIdentifier, vms, null);
        }
        
        public void SetXenServerVMsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerVMs vms, object userState) {
            if ((this.onBeginSetXenServerVMsDelegate == null)) {
                this.onBeginSetXenServerVMsDelegate = new BeginOperationDelegate(this.OnBeginSetXenServerVMs);
            }
            if ((this.onEndSetXenServerVMsDelegate == null)) {
                this.onEndSetXenServerVMsDelegate = new EndOperationDelegate(this.OnEndSetXenServerVMs);
            }
            if ((this.onSetXenServerVMsCompletedDelegate == null)) {
                this.onSetXenServerVMsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetXenServerVMsCompleted);
            }
            base.InvokeAsync(this.onBeginSetXenServerVMsDelegate, new object[] {username, password, computerIdentifier, vms}, this.onEndSetXenServerVMsDelegate, this.onSetXenServerVMsCompletedDelegate, userState);
        }
        
        public void SetXenServerHostDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerHostDetails host) {
            base.Channel.SetXenServerHostDetails(username, password, computerIdentifier, host);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetXenServerHostDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerHostDetails host, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetXenServerHostDetails(username, password, computerIdentifier, host, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetXenServerHostDetails(System.IAsyncResult result) {
            base.Channel.EndSetXenServerHostDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetXenServerHostDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.XenServerHostDetails host = ((MonitorAgent.Monitor.Types.XenServerHostDetails)(inValues[3]));
            return this.BeginSetXenServerHostDetails(username, password, computerIdentifier, host, callback, asyncState);
        }
        
        private object[] OnEndSetXenServerHostDetails(System.IAsyncResult result) {
            this.EndSetXenServerHostDetails(result);
            return null;
        }
        
        private void OnSetXenServerHostDetailsCompleted(object state) {
            if ((this.SetXenServerHostDetailsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetXenServerHostDetailsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetXenServerHostDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerHostDetails host) {
            this.SetXenServerHostDetailsAsync(username, password, computerIdentifier, host, null);
        }
        
        public void SetXenServerHostDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerHostDetails host, object userState) {
            if ((this.onBeginSetXenServerHostDetailsDelegate == null)) {
                this.onBeginSetXenServerHostDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetXenServerHostDetails);
            }
            if ((this.onEndSetXenServerHostDetailsDelegate == null)) {
                this.onEndSetXenServerHostDetailsDelegate = new EndOperationDelegate(this.OnEndSetXenServerHostDetails);
            }
            if ((this.onSetXenServerHostDetailsCompletedDelegate == null)) {
                this.onSetXenServerHostDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetXenServerHostDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetXenServerHostDetailsDelegate, new object[] {username, password, computerIdentifier, host}, this.onEndSetXenServerHostDetailsDelegate, this.onSetXenServerHostDetailsCompletedDelegate, userState);
        }
        
        public void SetXenServerVMDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerVMDetails vm) {
            base.Channel.SetXenServerVMDetails(username, password, computerIdentifier, vm);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetXenServerVMDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerVMDetails vm, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetXenServerVMDetails(username, password, computerIdentifier, vm, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetXenServerVMDetails(System.IAsyncResult result) {
            base.Channel.EndSetXenServerVMDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetXenServerVMDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.XenServerVMDetails vm = ((MonitorAgent.Monitor.Types.XenServerVMDetails)(inValues[3]));
            return this.BeginSetXenServerVMDetails(username, password, computerIdentifier, vm, callback, asyncState);
        }
        
        private object[] OnEndSetXenServerVMDetails(System.IAsyncResult result) {
            this.EndSetXenServerVMDetails(result);
            return null;
        }
        
        private void OnSetXenServerVMDetailsCompleted(object state) {
            if ((this.SetXenServerVMDetailsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetXenServerVMDetailsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetXenServerVMDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerVMDetails vm) {
            this.SetXenServerVMDetailsAsync(username, password, computerIdentifier, vm, null);
        }
        
        public void SetXenServerVMDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerVMDetails vm, object userState) {
            if ((this.onBeginSetXenServerVMDetailsDelegate == null)) {
                this.onBeginSetXenServerVMDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetXenServerVMDetails);
            }
            if ((this.onEndSetXenServerVMDetailsDelegate == null)) {
                this.onEndSetXenServerVMDetailsDelegate = new EndOperationDelegate(this.OnEndSetXenServerVMDetails);
            }
            if ((this.onSetXenServerVMDetailsCompletedDelegate == null)) {
                this.onSetXenServerVMDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetXenServerVMDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetXenServerVMDetailsDelegate, new object[] {username, password, computerIdentifier, vm}, this.onEndSetXenServerVMDetailsDelegate, this.onSetXenServerVMDetailsCompletedDelegate, userState);
        }
        
        public void SetXenServerVMSnapshots(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerVMSnapshots snapshots) {
            base.Channel.SetXenServerVMSnapshots(username, password, computerIdentifier, snapshots);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetXenServerVMSnapshots(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerVMSnapshots snapshots, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetXenServerVMSnapshots(username, password, computerIdentifier, snapshots, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetXenServerVMSnapshots(System.IAsyncResult result) {
            base.Channel.EndSetXenServerVMSnapshots(result);
        }
        
        private System.IAsyncResult OnBeginSetXenServerVMSnapshots(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.XenServerVMSnapshots snapshots = ((MonitorAgent.Monitor.Types.XenServerVMSnapshots)(inValues[3]));
            return this.BeginSetXenServerVMSnapshots(username, password, computerIdentifier, snapshots, callback, asyncState);
        }
        
        private object[] OnEndSetXenServerVMSnapshots(System.IAsyncResult result) {
            this.EndSetXenServerVMSnapshots(result);
            return null;
        }
        
        private void OnSetXenServerVMSnapshotsCompleted(object state) {
            if ((this.SetXenServerVMSnapshotsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetXenServerVMSnapshotsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetXenServerVMSnapshotsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerVMSnapshots snapshots) {
            this.SetXenServerVMSnapshotsAsync(username, password, computerIdentifier, snapshots, null);
        }
        
        public void SetXenServerVMSnapshotsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerVMSnapshots snapshots, object userState) {
            if ((this.onBeginSetXenServerVMSnapshotsDelegate == null)) {
                this.onBeginSetXenServerVMSnapshotsDelegate = new BeginOperationDelegate(this.OnBeginSetXenServerVMSnapshots);
            }
            if ((this.onEndSetXenServerVMSnapshotsDelegate == null)) {
                this.onEndSetXenServerVMSnapshotsDelegate = new EndOperationDelegate(this.OnEndSetXenServerVMSnapshots);
            }
            if ((this.onSetXenServerVMSnapshotsCompletedDelegate == null)) {
                this.onSetXenServerVMSnapshotsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetXenServerVMSnapshotsCompleted);
            }
            base.InvokeAsync(this.onBeginSetXenServerVMSnapshotsDelegate, new object[] {username, password, computerIdentifier, snapshots}, this.onEndSetXenServerVMSnapshotsDelegate, this.onSetXenServerVMSnapshotsCompletedDelegate, userState);
        }
        
        public void SetUrls(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.WebUrls urls) {
            base.Channel.SetUrls(username, password, computerIdentifier, urls);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetUrls(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.WebUrls urls, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetUrls(username, password, computerIdentifier, urls, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetUrls(System.IAsyncResult result) {
            base.Channel.EndSetUrls(result);
        }
        
        private System.IAsyncResult OnBeginSetUrls(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.WebUrls urls = ((MonitorAgent.Monitor.Types.WebUrls)(inValues[3]));
            return this.BeginSetUrls(username, password, computerIdentifier, urls, callback, asyncState);
        }
        
        private object[] OnEndSetUrls(System.IAsyncResult result) {
            this.EndSetUrls(result);
            return null;
        }
        
        private void OnSetUrlsCompleted(object state) {
            if ((this.SetUrlsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetUrlsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetUrlsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.WebUrls urls) {
            this.SetUrlsAsync(username, password, computerIdentifier, urls, null);
        }
        
        public void SetUrlsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.WebUrls urls, object userState) {
            if ((this.onBeginSetUrlsDelegate == null)) {
                this.onBeginSetUrlsDelegate = new BeginOperationDelegate(this.OnBeginSetUrls);
            }
            if ((this.onEndSetUrlsDelegate == null)) {
                this.onEndSetUrlsDelegate = new EndOperationDelegate(this.OnEndSetUrls);
            }
            if ((this.onSetUrlsCompletedDelegate == null)) {
                this.onSetUrlsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetUrlsCompleted);
            }
            base.InvokeAsync(this.onBeginSetUrlsDelegate, new object[] {username, password, computerIdentifier, urls}, this.onEndSetUrlsDelegate, this.onSetUrlsCompletedDelegate, userState);
        }
        
        public void SetRDAgents(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.RDAgents agents) {
            base.Channel.SetRDAgents(username, password, computerIdentifier, agents);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetRDAgents(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.RDAgents agents, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetRDAgents(username, password, computerIdentifier, agents, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetRDAgents(System.IAsyncResult result) {
            base.Channel.EndSetRDAgents(result);
        }
        
        private System.IAsyncResult OnBeginSetRDAgents(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.RDAgents agents = ((MonitorAgent.Monitor.Types.RDAgents)(inValues[3]));
            return this.BeginSetRDAgents(username, password, computerIdentifier, agents, callback, asyncState);
        }
        
        private object[] OnEndSetRDAgents(System.IAsyncResult result) {
            this.EndSetRDAgents(result);
            return null;
        }
        
        private void OnSetRDAgentsCompleted(object state) {
            if ((this.SetRDAgentsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetRDAgentsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetRDAgentsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.RDAgents agents) {
            this.SetRDAgentsAsync(username, password, computerIdentifier, agents, null);
        }
        
        public void SetRDAgentsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.RDAgents agents, object userState) {
            if ((this.onBeginSetRDAgentsDelegate == null)) {
                this.onBeginSetRDAgentsDelegate = new BeginOperationDelegate(this.OnBeginSetRDAgents);
            }
            if ((this.onEndSetRDAgentsDelegate == null)) {
                this.onEndSetRDAgentsDelegate = new EndOperationDelegate(this.OnEndSetRDAgents);
            }
            if ((this.onSetRDAgentsCompletedDelegate == null)) {
                this.onSetRDAgentsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetRDAgentsCompleted);
            }
            base.InvokeAsync(this.onBeginSetRDAgentsDelegate, new object[] {username, password, computerIdentifier, agents}, this.onEndSetRDAgentsDelegate, this.onSetRDAgentsCompletedDelegate, userState);
        }
        
        public void SetAmazonRegions(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonRegions regions) {
            base.Channel.SetAmazonRegions(username, password, computerIdentifier, regions);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetAmazonRegions(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonRegions regions, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAmazonRegions(username, password, computerIdentifier, regions, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetAmazonRegions(System.IAsyncResult result) {
            base.Channel.EndSetAmazonRegions(result);
        }
        
        private System.IAsyncResult OnBeginSetAmazonRegions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.AmazonRegions regions = ((MonitorAgent.Monitor.Types.AmazonRegions)(inValues[3]));
            return this.BeginSetAmazonRegions(username, password, computerIdentifier, regions, callback, asyncState);
        }
        
        private object[] OnEndSetAmazonRegions(System.IAsyncResult result) {
            this.EndSetAmazonRegions(result);
            return null;
        }
        
        private void OnSetAmazonRegionsCompleted(object state) {
            if ((this.SetAmazonRegionsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetAmazonRegionsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetAmazonRegionsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonRegions regions) {
            this.SetAmazonRegionsAsync(username, password, computerIdentifier, regions, null);
        }
        
        public void SetAmazonRegionsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonRegions regions, object userState) {
            if ((this.onBeginSetAmazonRegionsDelegate == null)) {
                this.onBeginSetAmazonRegionsDelegate = new BeginOperationDelegate(this.OnBeginSetAmazonRegions);
            }
            if ((this.onEndSetAmazonRegionsDelegate == null)) {
                this.onEndSetAmazonRegionsDelegate = new EndOperationDelegate(this.OnEndSetAmazonRegions);
            }
            if ((this.onSetAmazonRegionsCompletedDelegate == null)) {
                this.onSetAmazonRegionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAmazonRegionsCompleted);
            }
            base.InvokeAsync(this.onBeginSetAmazonRegionsDelegate, new object[] {username, password, computerIdentifier, regions}, this.onEndSetAmazonRegionsDelegate, this.onSetAmazonRegionsCompletedDelegate, userState);
        }
        
        public void SetAmazonOverview(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonOverview overview) {
            base.Channel.SetAmazonOverview(username, password, computerIdentifier, overview);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetAmazonOverview(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonOverview overview, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAmazonOverview(username, password, computerIdentifier, overview, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetAmazonOverview(System.IAsyncResult result) {
            base.Channel.EndSetAmazonOverview(result);
        }
        
        private System.IAsyncResult OnBeginSetAmazonOverview(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.AmazonOverview overview = ((MonitorAgent.Monitor.Types.AmazonOverview)(inValues[3]));
            return this.BeginSetAmazonOverview(username, password, computerIdentifier, overview, callback, asyncState);
        }
        
        private object[] OnEndSetAmazonOverview(System.IAsyncResult result) {
            this.EndSetAmazonOverview(result);
            return null;
        }
        
        private void OnSetAmazonOverviewCompleted(object state) {
            if ((this.SetAmazonOverviewCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetAmazonOverviewCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetAmazonOverviewAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonOverview overview) {
            this.SetAmazonOverviewAsync(username, password, computerIdentifier, overview, null);
        }
        
        public void SetAmazonOverviewAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonOverview overview, object userState) {
            if ((this.onBeginSetAmazonOverviewDelegate == null)) {
                this.onBeginSetAmazonOverviewDelegate = new BeginOperationDelegate(this.OnBeginSetAmazonOverview);
            }
            if ((this.onEndSetAmazonOverviewDelegate == null)) {
                this.onEndSetAmazonOverviewDelegate = new EndOperationDelegate(this.OnEndSetAmazonOverview);
            }
            if ((this.onSetAmazonOverviewCompletedDelegate == null)) {
                this.onSetAmazonOverviewCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAmazonOverviewCompleted);
            }
            base.InvokeAsync(this.onBeginSetAmazonOverviewDelegate, new object[] {username, password, computerIdentifier, overview}, this.onEndSetAmazonOverviewDelegate, this.onSetAmazonOverviewCompletedDelegate, userState);
        }
        
        public void SetAmazonVirtualMachinesInstances(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonVirtualMachineInstances virtualMachineInstances) {
            base.Channel.SetAmazonVirtualMachinesInstances(username, password, computerIdentifier, virtualMachineInstances);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetAmazonVirtualMachinesInstances(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonVirtualMachineInstances virtualMachineInstances, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAmazonVirtualMachinesInstances(username, password, computerIdentifier, virtualMachineInstances, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetAmazonVirtualMachinesInstances(System.IAsyncResult result) {
            base.Channel.EndSetAmazonVirtualMachinesInstances(result);
        }
        
        private System.IAsyncResult OnBeginSetAmazonVirtualMachinesInstances(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.AmazonVirtualMachineInstances virtualMachineInstances = ((MonitorAgent.Monitor.Types.AmazonVirtualMachineInstances)(inValues[3]));
            return this.BeginSetAmazonVirtualMachinesInstances(username, password, computerIdentifier, virtualMachineInstances, callback, asyncState);
        }
        
        private object[] OnEndSetAmazonVirtualMachinesInstances(System.IAsyncResult result) {
            this.EndSetAmazonVirtualMachinesInstances(result);
            return null;
        }
        
        private void OnSetAmazonVirtualMachinesInstancesCompleted(object state) {
            if ((this.SetAmazonVirtualMachinesInstancesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetAmazonVirtualMachinesInstancesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetAmazonVirtualMachinesInstancesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonVirtualMachineInstances virtualMachineInstances) {
            this.SetAmazonVirtualMachinesInstancesAsync(username, password, computerIdentifier, virtualMachineInstances, null);
        }
        
        public void SetAmazonVirtualMachinesInstancesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonVirtualMachineInstances virtualMachineInstances, object userState) {
            if ((this.onBeginSetAmazonVirtualMachinesInstancesDelegate == null)) {
                this.onBeginSetAmazonVirtualMachinesInstancesDelegate = new BeginOperationDelegate(this.OnBeginSetAmazonVirtualMachinesInstances);
            }
            if ((this.onEndSetAmazonVirtualMachinesInstancesDelegate == null)) {
                this.onEndSetAmazonVirtualMachinesInstancesDelegate = new EndOperationDelegate(this.OnEndSetAmazonVirtualMachinesInstances);
            }
            if ((this.onSetAmazonVirtualMachinesInstancesCompletedDelegate == null)) {
                this.onSetAmazonVirtualMachinesInstancesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAmazonVirtualMachinesInstancesCompleted);
            }
            base.InvokeAsync(this.onBeginSetAmazonVirtualMachinesInstancesDelegate, new object[] {username, password, computerIdentifier, virtualMachineInstances}, this.onEndSetAmazonVirtualMachinesInstancesDelegate, this.onSetAmazonVirtualMachinesInstancesCompletedDelegate, userState);
        }
        
        public void SetAmazonVirtualMachineInstanceDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonVirtualMachineInstanceDetails details) {
            base.Channel.SetAmazonVirtualMachineInstanceDetails(username, password, computerIdentifier, details);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetAmazonVirtualMachineInstanceDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonVirtualMachineInstanceDetails details, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAmazonVirtualMachineInstanceDetails(username, password, computerIdentifier, details, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetAmazonVirtualMachineInstanceDetails(System.IAsyncResult result) {
            base.Channel.EndSetAmazonVirtualMachineInstanceDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetAmazonVirtualMachineInstanceDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.AmazonVirtualMachineInstanceDetails details = ((MonitorAgent.Monitor.Types.AmazonVirtualMachineInstanceDetails)(inValues[3]));
            return this.BeginSetAmazonVirtualMachineInstanceDetails(username, password, computerIdentifier, details, callback, asyncState);
        }
        
        private object[] OnEndSetAmazonVirtualMachineInstanceDetails(System.IAsyncResult result) {
            this.EndSetAmazonVirtualMachineInstanceDetails(result);
            return null;
        }
        
        private void OnSetAmazonVirtualMachineInstanceDetailsCompleted(object state) {
            if ((this.SetAmazonVirtualMachineInstanceDetailsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetAmazonVirtualMachineInstanceDetailsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetAmazonVirtualMachineInstanceDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonVirtualMachineInstanceDetails details) {
            this.SetAmazonVirtualMachineInstanceDetailsAsync(username, password, computerIdentifier, details, null);
        }
        
        public void SetAmazonVirtualMachineInstanceDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonVirtualMachineInstanceDetails details, object userState) {
            if ((this.onBeginSetAmazonVirtualMachineInstanceDetailsDelegate == null)) {
                this.onBeginSetAmazonVirtualMachineInstanceDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetAmazonVirtualMachineInstanceDetails);
            }
            if ((this.onEndSetAmazonVirtualMachineInstanceDetailsDelegate == null)) {
                this.onEndSetAmazonVirtualMachineInstanceDetailsDelegate = new EndOperationDelegate(this.OnEndSetAmazonVirtualMachineInstanceDetails);
            }
            if ((this.onSetAmazonVirtualMachineInstanceDetailsCompletedDelegate == null)) {
                this.onSetAmazonVirtualMachineInstanceDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAmazonVirtualMachineInstanceDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetAmazonVirtualMachineInstanceDetailsDelegate, new object[] {username, password, computerIdentifier, details}, this.onEndSetAmazonVirtualMachineInstanceDetailsDelegate, this.onSetAmazonVirtualMachineInstanceDetailsCompletedDelegate, userState);
        }
        
        public void SetAmazonAlarms(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonAlarms alarms) {
            base.Channel.SetAmazonAlarms(username, password, computerIdentifier, alarms);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetAmazonAlarms(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonAlarms alarms, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAmazonAlarms(username, password, computerIdentifier, alarms, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetAmazonAlarms(System.IAsyncResult result) {
            base.Channel.EndSetAmazonAlarms(result);
        }
        
        private System.IAsyncResult OnBeginSetAmazonAlarms(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.AmazonAlarms alarms = ((MonitorAgent.Monitor.Types.AmazonAlarms)(inValues[3]));
            return this.BeginSetAmazonAlarms(username, password, computerIdentifier, alarms, callback, asyncState);
        }
        
        private object[] OnEndSetAmazonAlarms(System.IAsyncResult result) {
            this.EndSetAmazonAlarms(result);
            return null;
        }
        
        private void OnSetAmazonAlarmsCompleted(object state) {
            if ((this.SetAmazonAlarmsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetAmazonAlarmsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetAmazonAlarmsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonAlarms alarms) {
            this.SetAmazonAlarmsAsync(username, password, computerIdentifier, alarms, null);
        }
        
        public void SetAmazonAlarmsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonAlarms alarms, object userState) {
            if ((this.onBeginSetAmazonAlarmsDelegate == null)) {
                this.onBeginSetAmazonAlarmsDelegate = new BeginOperationDelegate(this.OnBeginSetAmazonAlarms);
            }
            if ((this.onEndSetAmazonAlarmsDelegate == null)) {
                this.onEndSetAmazonAlarmsDelegate = new EndOperationDelegate(this.OnEndSetAmazonAlarms);
            }
            if ((this.onSetAmazonAlarmsCompletedDelegate == null)) {
                this.onSetAmazonAlarmsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAmazonAlarmsCompleted);
            }
            base.InvokeAsync(this.onBeginSetAmazonAlarmsDelegate, new object[] {username, password, computerIdentifier, alarms}, this.onEndSetAmazonAlarmsDelegate, this.onSetAmazonAlarmsCompletedDelegate, userState);
        }
        
        public void SetAmazonAlarmDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonAlarmDetails alarmDetails) {
            base.Channel.SetAmazonAlarmDetails(username, password, computerIdentifier, alarmDetails);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetAmazonAlarmDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonAlarmDetails alarmDetails, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAmazonAlarmDetails(username, password, computerIdentifier, alarmDetails, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetAmazonAlarmDetails(System.IAsyncResult result) {
            base.Channel.EndSetAmazonAlarmDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetAmazonAlarmDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.AmazonAlarmDetails alarmDetails = ((MonitorAgent.Monitor.Types.AmazonAlarmDetails)(inValues[3]));
            return this.BeginSetAmazonAlarmDetails(username, password, computerIdentifier, alarmDetails, callback, asyncState);
        }
        
        private object[] OnEndSetAmazonAlarmDetails(System.IAsyncResult result) {
            this.EndSetAmazonAlarmDetails(result);
            return null;
        }
        
        private void OnSetAmazonAlarmDetailsCompleted(object state) {
            if ((this.SetAmazonAlarmDetailsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetAmazonAlarmDetailsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetAmazonAlarmDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonAlarmDetails alarmDetails) {
            this.SetAmazonAlarmDetailsAsync(username, password, computerIdentifier, alarmDetails, null);
        }
        
        public void SetAmazonAlarmDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonAlarmDetails alarmDetails, object userState) {
            if ((this.onBeginSetAmazonAlarmDetailsDelegate == null)) {
                this.onBeginSetAmazonAlarmDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetAmazonAlarmDetails);
            }
            if ((this.onEndSetAmazonAlarmDetailsDelegate == null)) {
                this.onEndSetAmazonAlarmDetailsDelegate = new EndOperationDelegate(this.OnEndSetAmazonAlarmDetails);
            }
            if ((this.onSetAmazonAlarmDetailsCompletedDelegate == null)) {
                this.onSetAmazonAlarmDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAmazonAlarmDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetAmazonAlarmDetailsDelegate, new object[] {username, password, computerIdentifier, alarmDetails}, this.onEndSetAmazonAlarmDetailsDelegate, this.onSetAmazonAlarmDetailsCompletedDelegate, userState);
        }
        
        public void SetAzureSubscriptions(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureSubscriptions subscriptions) {
            base.Channel.SetAzureSubscriptions(username, password, computerIdentifier, subscriptions);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetAzureSubscriptions(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureSubscriptions subscriptions, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAzureSubscriptions(username, password, computerIdentifier, subscriptions, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetAzureSubscriptions(System.IAsyncResult result) {
            base.Channel.EndSetAzureSubscriptions(result);
        }
        
        private System.IAsyncResult OnBeginSetAzureSubscriptions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.AzureSubscriptions subscriptions = ((MonitorAgent.Monitor.Types.AzureSubscriptions)(inValues[3]));
            return this.BeginSetAzureSubscriptions(username, password, computerIdentifier, subscriptions, callback, asyncState);
        }
        
        private object[] OnEndSetAzureSubscriptions(System.IAsyncResult result) {
            this.EndSetAzureSubscriptions(result);
            return null;
        }
        
        private void OnSetAzureSubscriptionsCompleted(object state) {
            if ((this.SetAzureSubscriptionsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetAzureSubscriptionsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetAzureSubscriptionsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureSubscriptions subscriptions) {
            this.SetAzureSubscriptionsAsync(username, password, computerIdentifier, subscriptions, null);
        }
        
        public void SetAzureSubscriptionsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureSubscriptions subscriptions, object userState) {
            if ((this.onBeginSetAzureSubscriptionsDelegate == null)) {
                this.onBeginSetAzureSubscriptionsDelegate = new BeginOperationDelegate(this.OnBeginSetAzureSubscriptions);
            }
            if ((this.onEndSetAzureSubscriptionsDelegate == null)) {
                this.onEndSetAzureSubscriptionsDelegate = new EndOperationDelegate(this.OnEndSetAzureSubscriptions);
            }
            if ((this.onSetAzureSubscriptionsCompletedDelegate == null)) {
                this.onSetAzureSubscriptionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAzureSubscriptionsCompleted);
            }
            base.InvokeAsync(this.onBeginSetAzureSubscriptionsDelegate, new object[] {username, password, computerIdentifier, subscriptions}, this.onEndSetAzureSubscriptionsDelegate, this.onSetAzureSubscriptionsCompletedDelegate, userState);
        }
        
        public void SetAzureSubscriptionOverview(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureSubscriptionOverview overview) {
            base.Channel.SetAzureSubscriptionOverview(username, password, computerIdentifier, overview);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetAzureSubscriptionOverview(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureSubscriptionOverview overview, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAzureSubscriptionOverview(username, password, computerIdentifier, overview, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetAzureSubscriptionOverview(System.IAsyncResult result) {
            base.Channel.EndSetAzureSubscriptionOverview(result);
        }
        
        private System.IAsyncResult OnBeginSetAzureSubscriptionOverview(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.AzureSubscriptionOverview overview = ((MonitorAgent.Monitor.Types.AzureSubscriptionOverview)(inValues[3]));
            return this.BeginSetAzureSubscriptionOverview(username, password, computerIdentifier, overview, callback, asyncState);
        }
        
        private object[] OnEndSetAzureSubscriptionOverview(System.IAsyncResult result) {
            this.EndSetAzureSubscriptionOverview(result);
            return null;
        }
        
        private void OnSetAzureSubscriptionOverviewCompleted(object state) {
            if ((this.SetAzureSubscriptionOverviewCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetAzureSubscriptionOverviewCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetAzureSubscriptionOverviewAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureSubscriptionOverview overview) {
            this.SetAzureSubscriptionOverviewAsync(username, password, computerIdentifier, overview, null);
        }
        
        public void SetAzureSubscriptionOverviewAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureSubscriptionOverview overview, object userState) {
            if ((this.onBeginSetAzureSubscriptionOverviewDelegate == null)) {
                this.onBeginSetAzureSubscriptionOverviewDelegate = new BeginOperationDelegate(this.OnBeginSetAzureSubscriptionOverview);
            }
            if ((this.onEndSetAzureSubscriptionOverviewDelegate == null)) {
                this.onEndSetAzureSubscriptionOverviewDelegate = new EndOperationDelegate(this.OnEndSetAzureSubscriptionOverview);
            }
            if ((this.onSetAzureSubscriptionOverviewCompletedDelegate == null)) {
                this.onSetAzureSubscriptionOverviewCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAzureSubscriptionOverviewCompleted);
            }
            base.InvokeAsync(this.onBeginSetAzureSubscriptionOverviewDelegate, new object[] {username, password, computerIdentifier, overview}, this.onEndSetAzureSubscriptionOverviewDelegate, this.onSetAzureSubscriptionOverviewCompletedDelegate, userState);
        }
        
        public void SetAzureSubscriptionDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureSubscriptionDetails details) {
            base.Channel.SetAzureSubscriptionDetails(username, password, computerIdentifier, details);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetAzureSubscriptionDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureSubscriptionDetails details, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAzureSubscriptionDetails(username, password, computerIdentifier, details, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetAzureSubscriptionDetails(System.IAsyncResult result) {
            base.Channel.EndSetAzureSubscriptionDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetAzureSubscriptionDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.AzureSubscriptionDetails details = ((MonitorAgent.Monitor.Types.AzureSubscriptionDetails)(inValues[3]));
            return this.BeginSetAzureSubscriptionDetails(username, password, computerIdentifier, details, callback, asyncState);
        }
        
        private object[] OnEndSetAzureSubscriptionDetails(System.IAsyncResult result) {
            this.EndSetAzureSubscriptionDetails(result);
            return null;
        }
        
        private void OnSetAzureSubscriptionDetailsCompleted(object state) {
            if ((this.SetAzureSubscriptionDetailsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetAzureSubscriptionDetailsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetAzureSubscriptionDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureSubscriptionDetails details) {
            this.SetAzureSubscriptionDetailsAsync(username, password, computerIdentifier, details, null);
        }
        
        public void SetAzureSubscriptionDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureSubscriptionDetails details, object userState) {
            if ((this.onBeginSetAzureSubscriptionDetailsDelegate == null)) {
                this.onBeginSetAzureSubscriptionDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetAzureSubscriptionDetails);
            }
            if ((this.onEndSetAzureSubscriptionDetailsDelegate == null)) {
                this.onEndSetAzureSubscriptionDetailsDelegate = new EndOperationDelegate(this.OnEndSetAzureSubscriptionDetails);
            }
            if ((this.onSetAzureSubscriptionDetailsCompletedDelegate == null)) {
                this.onSetAzureSubscriptionDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAzureSubscriptionDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetAzureSubscriptionDetailsDelegate, new object[] {username, password, computerIdentifier, details}, this.onEndSetAzureSubscriptionDetailsDelegate, this.onSetAzureSubscriptionDetailsCompletedDelegate, userState);
        }
        
        public void SetAzureVirtualMachinesInstances(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureVirtualMachineInstances virtualMachineInstances) {
            base.Channel.SetAzureVirtualMachinesInstances(username, password, computerIdentifier, virtualMachineInstances);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetAzureVirtualMachinesInstances(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureVirtualMachineInstances virtualMachineInstances, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAzureVirtualMachinesInstances(username, password, computerIdentifier, virtualMachineInstances, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetAzureVirtualMachinesInstances(System.IAsyncResult result) {
            base.Channel.EndSetAzureVirtualMachinesInstances(result);
        }
        
        private System.IAsyncResult OnBeginSetAzureVirtualMachinesInstances(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.AzureVirtualMachineInstances virtualMachineInstances = ((MonitorAgent.Monitor.Types.AzureVirtualMachineInstances)(inValues[3]));
            return this.BeginSetAzureVirtualMachinesInstances(username, password, computerIdentifier, virtualMachineInstances, callback, asyncState);
        }
        
        private object[] OnEndSetAzureVirtualMachinesInstances(System.IAsyncResult result) {
            this.EndSetAzureVirtualMachinesInstances(result);
            return null;
        }
        
        private void OnSetAzureVirtualMachinesInstancesCompleted(object state) {
            if ((this.SetAzureVirtualMachinesInstancesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetAzureVirtualMachinesInstancesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetAzureVirtualMachinesInstancesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureVirtualMachineInstances virtualMachineInstances) {
            this.SetAzureVirtualMachinesInstancesAsync(username, password, computerIdentifier, virtualMachineInstances, null);
        }
        
        public void SetAzureVirtualMachinesInstancesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureVirtualMachineInstances virtualMachineInstances, object userState) {
            if ((this.onBeginSetAzureVirtualMachinesInstancesDelegate == null)) {
                this.onBeginSetAzureVirtualMachinesInstancesDelegate = new BeginOperationDelegate(this.OnBeginSetAzureVirtualMachinesInstances);
            }
            if ((this.onEndSetAzureVirtualMachinesInstancesDelegate == null)) {
                this.onEndSetAzureVirtualMachinesInstancesDelegate = new EndOperationDelegate(this.OnEndSetAzureVirtualMachinesInstances);
            }
            if ((this.onSetAzureVirtualMachinesInstancesCompletedDelegate == null)) {
                this.onSetAzureVirtualMachinesInstancesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAzureVirtualMachinesInstancesCompleted);
            }
            base.InvokeAsync(this.onBeginSetAzureVirtualMachinesInstancesDelegate, new object[] {username, password, computerIdentifier, virtualMachineInstances}, this.onEndSetAzureVirtualMachinesInstancesDelegate, this.onSetAzureVirtualMachinesInstancesCompletedDelegate, userState);
        }
        
        public void SetAzureVirtualMachineInstanceDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureVirtualMachineInstanceDetails details) {
            base.Channel.SetAzureVirtualMachineInstanceDetails(username, password, computerIdentifier, details);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetAzureVirtualMachineInstanceDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureVirtualMachineInstanceDetails details, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAzureVirtualMachineInstanceDetails(username, password, computerIdentifier, details, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetAzureVirtualMachineInstanceDetails(System.IAsyncResult result) {
            base.Channel.EndSetAzureVirtualMachineInstanceDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetAzureVirtualMachineInstanceDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.AzureVirtualMachineInstanceDetails details = ((MonitorAgent.Monitor.Types.AzureVirtualMachineInstanceDetails)(inValues[3]));
            return this.BeginSetAzureVirtualMachineInstanceDetails(username, password, computerIdentifier, details, callback, asyncState);
        }
        
        private object[] OnEndSetAzureVirtualMachineInstanceDetails(System.IAsyncResult result) {
            this.EndSetAzureVirtualMachineInstanceDetails(result);
            return null;
        }
        
        private void OnSetAzureVirtualMachineInstanceDetailsCompleted(object state) {
            if ((this.SetAzureVirtualMachineInstanceDetailsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetAzureVirtualMachineInstanceDetailsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetAzureVirtualMachineInstanceDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureVirtualMachineInstanceDetails details) {
            this.SetAzureVirtualMachineInstanceDetailsAsync(username, password, computerIdentifier, details, null);
        }
        
        public void SetAzureVirtualMachineInstanceDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureVirtualMachineInstanceDetails details, object userState) {
            if ((this.onBeginSetAzureVirtualMachineInstanceDetailsDelegate == null)) {
                this.onBeginSetAzureVirtualMachineInstanceDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetAzureVirtualMachineInstanceDetails);
            }
            if ((this.onEndSetAzureVirtualMachineInstanceDetailsDelegate == null)) {
                this.onEndSetAzureVirtualMachineInstanceDetailsDelegate = new EndOperationDelegate(this.OnEndSetAzureVirtualMachineInstanceDetails);
            }
            if ((this.onSetAzureVirtualMachineInstanceDetailsCompletedDelegate == null)) {
                this.onSetAzureVirtualMachineInstanceDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAzureVirtualMachineInstanceDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetAzureVirtualMachineInstanceDetailsDelegate, new object[] {username, password, computerIdentifier, details}, this.onEndSetAzureVirtualMachineInstanceDetailsDelegate, this.onSetAzureVirtualMachineInstanceDetailsCompletedDelegate, userState);
        }
        
        public void SetExchangeServers(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeServers servers) {
            base.Channel.SetExchangeServers(username, password, computerIdentifier, servers);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetExchangeServers(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeServers servers, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetExchangeServers(username, password, computerIdentifier, servers, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetExchangeServers(System.IAsyncResult result) {
            base.Channel.EndSetExchangeServers(result);
        }
        
        private System.IAsyncResult OnBeginSetExchangeServers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.ExchangeServers servers = ((MonitorAgent.Monitor.Types.ExchangeServers)(inValues[3]));
            return this.BeginSetExchangeServers(username, password, computerIdentifier, servers, callback, asyncState);
        }
        
        private object[] OnEndSetExchangeServers(System.IAsyncResult result) {
            this.EndSetExchangeServers(result);
            return null;
        }
        
        private void OnSetExchangeServersCompleted(object state) {
            if ((this.SetExchangeServersCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetExchangeServersCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetExchangeServersAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeServers servers) {
            this.SetExchangeServersAsync(username, password, computerIdentifier, servers, null);
        }
        
        public void SetExchangeServersAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeServers servers, object userState) {
            if ((this.onBeginSetExchangeServersDelegate == null)) {
                this.onBeginSetExchangeServersDelegate = new BeginOperationDelegate(this.OnBeginSetExchangeServers);
            }
            if ((this.onEndSetExchangeServersDelegate == null)) {
                this.onEndSetExchangeServersDelegate = new EndOperationDelegate(this.OnEndSetExchangeServers);
            }
            if ((this.onSetExchangeServersCompletedDelegate == null)) {
                this.onSetExchangeServersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetExchangeServersCompleted);
            }
            base.InvokeAsync(this.onBeginSetExchangeServersDelegate, new object[] {username, password, computerIdentifier, servers}, this.onEndSetExchangeServersDelegate, this.onSetExchangeServersCompletedDelegate, userState);
        }
        
        public void SetExchangeMailboxes(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxesSearchResult mailboxes) {
            base.Channel.SetExchangeMailboxes(username, password, computerIdentifier, mailboxes);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetExchangeMailboxes(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxesSearchResult mailboxes, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetExchangeMailboxes(username, password, computerIdentifier, mailboxes, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetExchangeMailboxes(System.IAsyncResult result) {
            base.Channel.EndSetExchangeMailboxes(result);
        }
        
        private System.IAsyncResult OnBeginSetExchangeMailboxes(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.ExchangeMailboxesSearchResult mailboxes = ((MonitorAgent.Monitor.Types.ExchangeMailboxesSearchResult)(inValues[3]));
            return this.BeginSetExchangeMailboxes(username, password, computerIdentifier, mailboxes, callback, asyncState);
        }
        
        private object[] OnEndSetExchangeMailboxes(System.IAsyncResult result) {
            this.EndSetExchangeMailboxes(result);
            return null;
        }
        
        private void OnSetExchangeMailboxesCompleted(object state) {
            if ((this.SetExchangeMailboxesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetExchangeMailboxesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetExchangeMailboxesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxesSearchResult mailboxes) {
            this.SetExchangeMailboxesAsync(username, password, computerIdentifier, mailboxes, null);
        }
        
        public void SetExchangeMailboxesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxesSearchResult mailboxes, object userState) {
            if ((this.onBeginSetExchangeMailboxesDelegate == null)) {
                this.onBeginSetExchangeMailboxesDelegate = new BeginOperationDelegate(this.OnBeginSetExchangeMailboxes);
            }
            if ((this.onEndSetExchangeMailboxesDelegate == null)) {
                this.onEndSetExchangeMailboxesDelegate = new EndOperationDelegate(this.OnEndSetExchangeMailboxes);
            }
            if ((this.onSetExchangeMailboxesCompletedDelegate == null)) {
                this.onSetExchangeMailboxesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetExchangeMailboxesCompleted);
            }
            base.InvokeAsync(this.onBeginSetExchangeMailboxesDelegate, new object[] {username, password, computerIdentifier, mailboxes}, this.onEndSetExchangeMailboxesDelegate, this.onSetExchangeMailboxesCompletedDelegate, userState);
        }
        
        public void SetExchangeMailbox(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailbox mailbox) {
            base.Channel.SetExchangeMailbox(username, password, computerIdentifier, mailbox);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetExchangeMailbox(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailbox mailbox, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetExchangeMailbox(username, password, computerIdentifier, mailbox, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetExchangeMailbox(System.IAsyncResult result) {
            base.Channel.EndSetExchangeMailbox(result);
        }
        
        private System.IAsyncResult OnBeginSetExchangeMailbox(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.ExchangeMailbox mailbox = ((MonitorAgent.Monitor.Types.ExchangeMailbox)(inValues[3]));
            return this.BeginSetExchangeMailbox(username, password, computerIdentifier, mailbox, callback, asyncState);
        }
        
        private object[] OnEndSetExchangeMailbox(System.IAsyncResult result) {
            this.EndSetExchangeMailbox(result);
            return null;
        }
        
        private void OnSetExchangeMailboxCompleted(object state) {
            if ((this.SetExchangeMailboxCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetExchangeMailboxCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetExchangeMailboxAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailbox mailbox) {
            this.SetExchangeMailboxAsync(username, password, computerIdentifier, mailbox, null);
        }
        
        public void SetExchangeMailboxAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailbox mailbox, object userState) {
            if ((this.onBeginSetExchangeMailboxDelegate == null)) {
                this.onBeginSetExchangeMailboxDelegate = new BeginOperationDelegate(this.OnBeginSetExchangeMailbox);
            }
            if ((this.onEndSetExchangeMailboxDelegate == null)) {
                this.onEndSetExchangeMailboxDelegate = new EndOperationDelegate(this.OnEndSetExchangeMailbox);
            }
            if ((this.onSetExchangeMailboxCompletedDelegate == null)) {
                this.onSetExchangeMailboxCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetExchangeMailboxCompleted);
            }
            base.InvokeAsync(this.onBeginSetExchangeMailboxDelegate, new object[] {username, password, computerIdentifier, mailbox}, this.onEndSetExchangeMailboxDelegate, this.onSetExchangeMailboxCompletedDelegate, userState);
        }
        
        public void SetExchangeMailboxStatistics(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxStatistics statistics) {
            base.Channel.SetExchangeMailboxStatistics(username, password, computerIdentifier, statistics);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetExchangeMailboxStatistics(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxStatistics statistics, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetExchangeMailboxStatistics(username, password, computerIdentifier, statistics, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetExchangeMailboxStatistics(System.IAsyncResult result) {
            base.Channel.EndSetExchangeMailboxStatistics(result);
        }
        
        private System.IAsyncResult OnBeginSetExchangeMailboxStatistics(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.ExchangeMailboxStatistics statistics = ((MonitorAgent.Monitor.Types.ExchangeMailboxStatistics)(inValues[3]));
            return this.BeginSetExchangeMailboxStatistics(username, password, computerIdentifier, statistics, callback, asyncState);
        }
        
        private object[] OnEndSetExchangeMailboxStatistics(System.IAsyncResult result) {
            this.EndSetExchangeMailboxStatistics(result);
            return null;
        }
        
        private void OnSetExchangeMailboxStatisticsCompleted(object state) {
            if ((this.SetExchangeMailboxStatisticsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetExchangeMailboxStatisticsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetExchangeMailboxStatisticsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxStatistics statistics) {
            this.SetExchangeMailboxStatisticsAsync(username, password, computerIdentifier, statistics, null);
        }
        
        public void SetExchangeMailboxStatisticsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxStatistics statistics, object userState) {
            if ((this.onBeginSetExchangeMailboxStatisticsDelegate == null)) {
                this.onBeginSetExchangeMailboxStatisticsDelegate = new BeginOperationDelegate(this.OnBeginSetExchangeMailboxStatistics);
            }
            if ((this.onEndSetExchangeMailboxStatisticsDelegate == null)) {
                this.onEndSetExchangeMailboxStatisticsDelegate = new EndOperationDelegate(this.OnEndSetExchangeMailboxStatistics);
            }
            if ((this.onSetExchangeMailboxStatisticsCompletedDelegate == null)) {
                this.onSetExchangeMailboxStatisticsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetExchangeMailboxStatisticsCompleted);
            }
            base.InvokeAsync(this.onBeginSetExchangeMailboxStatisticsDelegate, new object[] {username, password, computerIdentifier, statistics}, this.onEndSetExchangeMailboxStatisticsDelegate, this.onSetExchangeMailboxStatisticsCompletedDelegate, userState);
        }
        
        public void SetExchangeMailboxMAPIConnectivity(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxMAPIConnectivity connectivity) {
            base.Channel.SetExchangeMailboxMAPIConnectivity(username, password, computerIdentifier, connectivity);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetExchangeMailboxMAPIConnectivity(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxMAPIConnectivity connectivity, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetExchangeMailboxMAPIConnectivity(username, password, computerIdentifier, connectivity, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetExchangeMailboxMAPIConnectivity(System.IAsyncResult result) {
            base.Channel.EndSetExchangeMailboxMAPIConnectivity(result);
        }
        
        private System.IAsyncResult OnBeginSetExchangeMailboxMAPIConnectivity(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.ExchangeMailboxMAPIConnectivity connectivity = ((MonitorAgent.Monitor.Types.ExchangeMailboxMAPIConnectivity)(inValues[3]));
            return this.BeginSetExchangeMailboxMAPIConnectivity(username, password, computerIdentifier, connectivity, callback, asyncState);
        }
        
        private object[] OnEndSetExchangeMailboxMAPIConnectivity(System.IAsyncResult result) {
            this.EndSetExchangeMailboxMAPIConnectivity(result);
            return null;
        }
        
        private void OnSetExchangeMailboxMAPIConnectivityCompleted(object state) {
            if ((this.SetExchangeMailboxMAPIConnectivityCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetExchangeMailboxMAPIConnectivityCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetExchangeMailboxMAPIConnectivityAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxMAPIConnectivity connectivity) {
            this.SetExchangeMailboxMAPIConnectivityAsync(username, password, computerIdentifier, connectivity, null);
        }
        
        public void SetExchangeMailboxMAPIConnectivityAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxMAPIConnectivity connectivity, object userState) {
            if ((this.onBeginSetExchangeMailboxMAPIConnectivityDelegate == null)) {
                this.onBeginSetExchangeMailboxMAPIConnectivityDelegate = new BeginOperationDelegate(this.OnBeginSetExchangeMailboxMAPIConnectivity);
            }
            if ((this.onEndSetExchangeMailboxMAPIConnectivityDelegate == null)) {
                this.onEndSetExchangeMailboxMAPIConnectivityDelegate = new EndOperationDelegate(this.OnEndSetExchangeMailboxMAPIConnectivity);
            }
            if ((this.onSetExchangeMailboxMAPIConnectivityCompletedDelegate == null)) {
                this.onSetExchangeMailboxMAPIConnectivityCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetExchangeMailboxMAPIConnectivityCompleted);
            }
            base.InvokeAsync(this.onBeginSetExchangeMailboxMAPIConnectivityDelegate, new object[] {username, password, computerIdentifier, connectivity}, this.onEndSetExchangeMailboxMAPIConnectivityDelegate, this.onSetExchangeMailboxMAPIConnectivityCompletedDelegate, userState);
        }
        
        public void SetExchangeActiveQueues(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeQueues queues) {
            base.Channel.SetExchangeActiveQueues(username, password, computerIdentifier, queues);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetExchangeActiveQueues(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeQueues queues, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetExchangeActiveQueues(username, password, computerIdentifier, queues, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetExchangeActiveQueues(System.IAsyncResult result) {
            base.Channel.EndSetExchangeActiveQueues(result);
        }
        
        private System.IAsyncResult OnBeginSetExchangeActiveQueues(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.ExchangeQueues queues = ((MonitorAgent.Monitor.Types.ExchangeQueues)(inValues[3]));
            return this.BeginSetExchangeActiveQueues(username, password, computerIdentifier, queues, callback, asyncState);
        }
        
        private object[] OnEndSetExchangeActiveQueues(System.IAsyncResult result) {
            this.EndSetExchangeActiveQueues(result);
            return null;
        }
        
        private void OnSetExchangeActiveQueuesCompleted(object state) {
            if ((this.SetExchangeActiveQueuesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetExchangeActiveQueuesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetExchangeActiveQueuesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeQueues queues) {
            this.SetExchangeActiveQueuesAsync(username, password, computerIdentifier, queues, null);
        }
        
        public void SetExchangeActiveQueuesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeQueues queues, object userState) {
            if ((this.onBeginSetExchangeActiveQueuesDelegate == null)) {
                this.onBeginSetExchangeActiveQueuesDelegate = new BeginOperationDelegate(this.OnBeginSetExchangeActiveQueues);
            }
            if ((this.onEndSetExchangeActiveQueuesDelegate == null)) {
                this.onEndSetExchangeActiveQueuesDelegate = new EndOperationDelegate(this.OnEndSetExchangeActiveQueues);
            }
            if ((this.onSetExchangeActiveQueuesCompletedDelegate == null)) {
                this.onSetExchangeActiveQueuesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetExchangeActiveQueuesCompleted);
            }
            base.InvokeAsync(this.onBeginSetExchangeActiveQueuesDelegate, new object[] {username, password, computerIdentifier, queues}, this.onEndSetExchangeActiveQueuesDelegate, this.onSetExchangeActiveQueuesCompletedDelegate, userState);
        }
        
        public void SetExchangeQueue(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeQueue queue) {
            base.Channel.SetExchangeQueue(username, password, computerIdentifier, queue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetExchangeQueue(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeQueue queue, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetExchangeQueue(username, password, computerIdentifier, queue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetExchangeQueue(System.IAsyncResult result) {
            base.Channel.EndSetExchangeQueue(result);
        }
        
        private System.IAsyncResult OnBeginSetExchangeQueue(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.ExchangeQueue queue = ((MonitorAgent.Monitor.Types.ExchangeQueue)(inValues[3]));
            return this.BeginSetExchangeQueue(username, password, computerIdentifier, queue, callback, asyncState);
        }
        
        private object[] OnEndSetExchangeQueue(System.IAsyncResult result) {
            this.EndSetExchangeQueue(result);
            return null;
        }
        
        private void OnSetExchangeQueueCompleted(object state) {
            if ((this.SetExchangeQueueCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetExchangeQueueCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetExchangeQueueAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeQueue queue) {
            this.SetExchangeQueueAsync(username, password, computerIdentifier, queue, null);
        }
        
        public void SetExchangeQueueAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeQueue queue, object userState) {
            if ((this.onBeginSetExchangeQueueDelegate == null)) {
                this.onBeginSetExchangeQueueDelegate = new BeginOperationDelegate(this.OnBeginSetExchangeQueue);
            }
            if ((this.onEndSetExchangeQueueDelegate == null)) {
                this.onEndSetExchangeQueueDelegate = new EndOperationDelegate(this.OnEndSetExchangeQueue);
            }
            if ((this.onSetExchangeQueueCompletedDelegate == null)) {
                this.onSetExchangeQueueCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetExchangeQueueCompleted);
            }
            base.InvokeAsync(this.onBeginSetExchangeQueueDelegate, new object[] {username, password, computerIdentifier, queue}, this.onEndSetExchangeQueueDelegate, this.onSetExchangeQueueCompletedDelegate, userState);
        }
        
        public void SetExchangeServerHealth(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeServerHealth health) {
            base.Channel.SetExchangeServerHealth(username, password, computerIdentifier, health);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetExchangeServerHealth(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeServerHealth health, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetExchangeServerHealth(username, password, computerIdentifier, health, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetExchangeServerHealth(System.IAsyncResult result) {
            base.Channel.EndSetExchangeServerHealth(result);
        }
        
        private System.IAsyncResult OnBeginSetExchangeServerHealth(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.ExchangeServerHealth health = ((MonitorAgent.Monitor.Types.ExchangeServerHealth)(inValues[3]));
            return this.BeginSetExchangeServerHealth(username, password, computerIdentifier, health, callback, asyncState);
        }
        
        private object[] OnEndSetExchangeServerHealth(System.IAsyncResult result) {
            this.EndSetExchangeServerHealth(result);
            return null;
        }
        
        private void OnSetExchangeServerHealthCompleted(object state) {
            if ((this.SetExchangeServerHealthCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetExchangeServerHealthCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetExchangeServerHealthAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeServerHealth health) {
            this.SetExchangeServerHealthAsync(username, password, computerIdentifier, health, null);
        }
        
        public void SetExchangeServerHealthAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeServerHealth health, object userState) {
            if ((this.onBeginSetExchangeServerHealthDelegate == null)) {
                this.onBeginSetExchangeServerHealthDelegate = new BeginOperationDelegate(this.OnBeginSetExchangeServerHealth);
            }
            if ((this.onEndSetExchangeServerHealthDelegate == null)) {
                this.onEndSetExchangeServerHealthDelegate = new EndOperationDelegate(this.OnEndSetExchangeServerHealth);
            }
            if ((this.onSetExchangeServerHealthCompletedDelegate == null)) {
                this.onSetExchangeServerHealthCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetExchangeServerHealthCompleted);
            }
            base.InvokeAsync(this.onBeginSetExchangeServerHealthDelegate, new object[] {username, password, computerIdentifier, health}, this.onEndSetExchangeServerHealthDelegate, this.onSetExchangeServerHealthCompletedDelegate, userState);
        }
        
        public void SetExchangeMailboxProtocols(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxProtocols protocols) {
            base.Channel.SetExchangeMailboxProtocols(username, password, computerIdentifier, protocols);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetExchangeMailboxProtocols(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxProtocols protocols, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetExchangeMailboxProtocols(username, password, computerIdentifier, protocols, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetExchangeMailboxProtocols(System.IAsyncResult result) {
            base.Channel.EndSetExchangeMailboxProtocols(result);
        }
        
        private System.IAsyncResult OnBeginSetExchangeMailboxProtocols(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.ExchangeMailboxProtocols protocols = ((MonitorAgent.Monitor.Types.ExchangeMailboxProtocols)(inValues[3]));
            return this.BeginSetExchangeMailboxProtocols(username, password, computerIdentifier, protocols, callback, asyncState);
        }
        
        private object[] OnEndSetExchangeMailboxProtocols(System.IAsyncResult result) {
            this.EndSetExchangeMailboxProtocols(result);
            return null;
        }
        
        private void OnSetExchangeMailboxProtocolsCompleted(object state) {
            if ((this.SetExchangeMailboxProtocolsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetExchangeMailboxProtocolsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetExchangeMailboxProtocolsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxProtocols protocols) {
            this.SetExchangeMailboxProtocolsAsync(username, password, computerIdentifier, protocols, null);
        }
        
        public void SetExchangeMailboxProtocolsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxProtocols protocols, object userState) {
            if ((this.onBeginSetExchangeMailboxProtocolsDelegate == null)) {
                this.onBeginSetExchangeMailboxProtocolsDelegate = new BeginOperationDelegate(this.OnBeginSetExchangeMailboxProtocols);
            }
            if ((this.onEndSetExchangeMailboxProtocolsDelegate == null)) {
                this.onEndSetExchangeMailboxProtocolsDelegate = new EndOperationDelegate(this.OnEndSetExchangeMailboxProtocols);
            }
            if ((this.onSetExchangeMailboxProtocolsCompletedDelegate == null)) {
                this.onSetExchangeMailboxProtocolsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetExchangeMailboxProtocolsCompleted);
            }
            base.InvokeAsync(this.onBeginSetExchangeMailboxProtocolsDelegate, new object[] {username, password, computerIdentifier, protocols}, this.onEndSetExchangeMailboxProtocolsDelegate, this.onSetExchangeMailboxProtocolsCompletedDelegate, userState);
        }
        
        public void SetPerformanceCounterCategories(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CounterCategories categories) {
            base.Channel.SetPerformanceCounterCategories(username, password, computerIdentifier, categories);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetPerformanceCounterCategories(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CounterCategories categories, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetPerformanceCounterCategories(username, password, computerIdentifier, categories, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetPerformanceCounterCategories(System.IAsyncResult result) {
            base.Channel.EndSetPerformanceCounterCategories(result);
        }
        
        private System.IAsyncResult OnBeginSetPerformanceCounterCategories(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.CounterCategories categories = ((MonitorAgent.Monitor.Types.CounterCategories)(inValues[3]));
            return this.BeginSetPerformanceCounterCategories(username, password, computerIdentifier, categories, callback, asyncState);
        }
        
        private object[] OnEndSetPerformanceCounterCategories(System.IAsyncResult result) {
            this.EndSetPerformanceCounterCategories(result);
            return null;
        }
        
        private void OnSetPerformanceCounterCategoriesCompleted(object state) {
            if ((this.SetPerformanceCounterCategoriesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetPerformanceCounterCategoriesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetPerformanceCounterCategoriesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CounterCategories categories) {
            this.SetPerformanceCounterCategoriesAsync(username, password, computerIdentifier, categories, null);
        }
        
        public void SetPerformanceCounterCategoriesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CounterCategories categories, object userState) {
            if ((this.onBeginSetPerformanceCounterCategoriesDelegate == null)) {
                this.onBeginSetPerformanceCounterCategoriesDelegate = new BeginOperationDelegate(this.OnBeginSetPerformanceCounterCategories);
            }
            if ((this.onEndSetPerformanceCounterCategoriesDelegate == null)) {
                this.onEndSetPerformanceCounterCategoriesDelegate = new EndOperationDelegate(this.OnEndSetPerformanceCounterCategories);
            }
            if ((this.onSetPerformanceCounterCategoriesCompletedDelegate == null)) {
                this.onSetPerformanceCounterCategoriesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetPerformanceCounterCategoriesCompleted);
            }
            base.InvokeAsync(this.onBeginSetPerformanceCounterCategoriesDelegate, new object[] {username, password, computerIdentifier, categories}, this.onEndSetPerformanceCounterCategoriesDelegate, this.onSetPerformanceCounterCategoriesCompletedDelegate, userState);
        }
        
        public void SetPerformanceCounterCategory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CounterCategory category) {
            base.Channel.SetPerformanceCounterCategory(username, password, computerIdentifier, category);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetPerformanceCounterCategory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CounterCategory category, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetPerformanceCounterCategory(username, password, computerIdentifier, category, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetPerformanceCounterCategory(System.IAsyncResult result) {
            base.Channel.EndSetPerformanceCounterCategory(result);
        }
        
        private System.IAsyncResult OnBeginSetPerformanceCounterCategory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.CounterCategory category = ((MonitorAgent.Monitor.Types.CounterCategory)(inValues[3]));
            return this.BeginSetPerformanceCounterCategory(username, password, computerIdentifier, category, callback, asyncState);
        }
        
        private object[] OnEndSetPerformanceCounterCategory(System.IAsyncResult result) {
            this.EndSetPerformanceCounterCategory(result);
            return null;
        }
        
        private void OnSetPerformanceCounterCategoryCompleted(object state) {
            if ((this.SetPerformanceCounterCategoryCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetPerformanceCounterCategoryCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetPerformanceCounterCategoryAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CounterCategory category) {
            this.SetPerformanceCounterCategoryAsync(username, password, computerIdentifier, category, null);
        }
        
        public void SetPerformanceCounterCategoryAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CounterCategory category, object userState) {
            if ((this.onBeginSetPerformanceCounterCategoryDelegate == null)) {
                this.onBeginSetPerformanceCounterCategoryDelegate = new BeginOperationDelegate(this.OnBeginSetPerformanceCounterCategory);
            }
            if ((this.onEndSetPerformanceCounterCategoryDelegate == null)) {
                this.onEndSetPerformanceCounterCategoryDelegate = new EndOperationDelegate(this.OnEndSetPerformanceCounterCategory);
            }
            if ((this.onSetPerformanceCounterCategoryCompletedDelegate == null)) {
                this.onSetPerformanceCounterCategoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetPerformanceCounterCategoryCompleted);
            }
            base.InvokeAsync(this.onBeginSetPerformanceCounterCategoryDelegate, new object[] {username, password, computerIdentifier, category}, this.onEndSetPerformanceCounterCategoryDelegate, this.onSetPerformanceCounterCategoryCompletedDelegate, userState);
        }
        
        public void SetPerformanceCounterHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CounterHistory history) {
            base.Channel.SetPerformanceCounterHistory(username, password, computerIdentifier, history);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetPerformanceCounterHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CounterHistory history, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetPerformanceCounterHistory(username, password, computerIdentifier, history, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetPerformanceCounterHistory(System.IAsyncResult result) {
            base.Channel.EndSetPerformanceCounterHistory(result);
        }
        
        private System.IAsyncResult OnBeginSetPerformanceCounterHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.CounterHistory history = ((MonitorAgent.Monitor.Types.CounterHistory)(inValues[3]));
            return this.BeginSetPerformanceCounterHistory(username, password, computerIdentifier, history, callback, asyncState);
        }
        
        private object[] OnEndSetPerformanceCounterHistory(System.IAsyncResult result) {
            this.EndSetPerformanceCounterHistory(result);
            return null;
        }
        
        private void OnSetPerformanceCounterHistoryCompleted(object state) {
            if ((this.SetPerformanceCounterHistoryCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetPerformanceCounterHistoryCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetPerformanceCounterHistoryAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CounterHistory history) {
            this.SetPerformanceCounterHistoryAsync(username, password, computerIdentifier, history, null);
        }
        
        public void SetPerformanceCounterHistoryAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CounterHistory history, object userState) {
            if ((this.onBeginSetPerformanceCounterHistoryDelegate == null)) {
                this.onBeginSetPerformanceCounterHistoryDelegate = new BeginOperationDelegate(this.OnBeginSetPerformanceCounterHistory);
            }
            if ((this.onEndSetPerformanceCounterHistoryDelegate == null)) {
                this.onEndSetPerformanceCounterHistoryDelegate = new EndOperationDelegate(this.OnEndSetPerformanceCounterHistory);
            }
            if ((this.onSetPerformanceCounterHistoryCompletedDelegate == null)) {
                this.onSetPerformanceCounterHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetPerformanceCounterHistoryCompleted);
            }
            base.InvokeAsync(this.onBeginSetPerformanceCounterHistoryDelegate, new object[] {username, password, computerIdentifier, history}, this.onEndSetPerformanceCounterHistoryDelegate, this.onSetPerformanceCounterHistoryCompletedDelegate, userState);
        }
        
        public void SetInstalledApplications(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.InstalledApplications installedApplications) {
            base.Channel.SetInstalledApplications(username, password, computerIdentifier, installedApplications);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetInstalledApplications(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.InstalledApplications installedApplications, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetInstalledApplications(username, password, computerIdentifier, installedApplications, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetInstalledApplications(System.IAsyncResult result) {
            base.Channel.EndSetInstalledApplications(result);
        }
        
        private System.IAsyncResult OnBeginSetInstalledApplications(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.InstalledApplications installedApplications = ((MonitorAgent.Monitor.Types.InstalledApplications)(inValues[3]));
            return this.BeginSetInstalledApplications(username, password, computerIdentifier, installedApplications, callback, asyncState);
        }
        
        private object[] OnEndSetInstalledApplications(System.IAsyncResult result) {
            this.EndSetInstalledApplications(result);
            return null;
        }
        
        private void OnSetInstalledApplicationsCompleted(object state) {
            if ((this.SetInstalledApplicationsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetInstalledApplicationsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetInstalledApplicationsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.InstalledApplications installedApplications) {
            this.SetInstalledApplicationsAsync(username, password, computerIdentifier, installedApplications, null);
        }
        
        public void SetInstalledApplicationsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.InstalledApplications installedApplications, object userState) {
            if ((this.onBeginSetInstalledApplicationsDelegate == null)) {
                this.onBeginSetInstalledApplicationsDelegate = new BeginOperationDelegate(this.OnBeginSetInstalledApplications);
            }
            if ((this.onEndSetInstalledApplicationsDelegate == null)) {
                this.onEndSetInstalledApplicationsDelegate = new EndOperationDelegate(this.OnEndSetInstalledApplications);
            }
            if ((this.onSetInstalledApplicationsCompletedDelegate == null)) {
                this.onSetInstalledApplicationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetInstalledApplicationsCompleted);
            }
            base.InvokeAsync(this.onBeginSetInstalledApplicationsDelegate, new object[] {username, password, computerIdentifier, installedApplications}, this.onEndSetInstalledApplicationsDelegate, this.onSetInstalledApplicationsCompletedDelegate, userState);
        }
        
        public void SetInstalledApplicationDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.InstalledApplicationDetails installedApplicationDetails) {
            base.Channel.SetInstalledApplicationDetails(username, password, computerIdentifier, installedApplicationDetails);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetInstalledApplicationDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.InstalledApplicationDetails installedApplicationDetails, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetInstalledApplicationDetails(username, password, computerIdentifier, installedApplicationDetails, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetInstalledApplicationDetails(System.IAsyncResult result) {
            base.Channel.EndSetInstalledApplicationDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetInstalledApplicationDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.InstalledApplicationDetails installedApplicationDetails = ((MonitorAgent.Monitor.Types.InstalledApplicationDetails)(inValues[3]));
            return this.BeginSetInstalledApplicationDetails(username, password, computerIdentifier, installedApplicationDetails, callback, asyncState);
        }
        
        private object[] OnEndSetInstalledApplicationDetails(System.IAsyncResult result) {
            this.EndSetInstalledApplicationDetails(result);
            return null;
        }
        
        private void OnSetInstalledApplicationDetailsCompleted(object state) {
            if ((this.SetInstalledApplicationDetailsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetInstalledApplicationDetailsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetInstalledApplicationDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.InstalledApplicationDetails installedApplicationDetails) {
            this.SetInstalledApplicationDetailsAsync(username, password, computerIdentifier, installedApplicationDetails, null);
        }
        
        public void SetInstalledApplicationDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.InstalledApplicationDetails installedApplicationDetails, object userState) {
            if ((this.onBeginSetInstalledApplicationDetailsDelegate == null)) {
                this.onBeginSetInstalledApplicationDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetInstalledApplicationDetails);
            }
            if ((this.onEndSetInstalledApplicationDetailsDelegate == null)) {
                this.onEndSetInstalledApplicationDetailsDelegate = new EndOperationDelegate(this.OnEndSetInstalledApplicationDetails);
            }
            if ((this.onSetInstalledApplicationDetailsCompletedDelegate == null)) {
                this.onSetInstalledApplicationDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetInstalledApplicationDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetInstalledApplicationDetailsDelegate, new object[] {username, password, computerIdentifier, installedApplicationDetails}, this.onEndSetInstalledApplicationDetailsDelegate, this.onSetInstalledApplicationDetailsCompletedDelegate, userState);
        }
        
        public void SetVirtualServer(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VirtualServer virtualServer) {
            base.Channel.SetVirtualServer(username, password, computerIdentifier, virtualServer);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetVirtualServer(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VirtualServer virtualServer, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetVirtualServer(username, password, computerIdentifier, virtualServer, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetVirtualServer(System.IAsyncResult result) {
            base.Channel.EndSetVirtualServer(result);
        }
        
        private System.IAsyncResult OnBeginSetVirtualServer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.VirtualServer virtualServer = ((MonitorAgent.Monitor.Types.VirtualServer)(inValues[3]));
            return this.BeginSetVirtualServer(username, password, computerIdentifier, virtualServer, callback, asyncState);
        }
        
        private object[] OnEndSetVirtualServer(System.IAsyncResult result) {
            this.EndSetVirtualServer(result);
            return null;
        }
        
        private void OnSetVirtualServerCompleted(object state) {
            if ((this.SetVirtualServerCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetVirtualServerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetVirtualServerAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VirtualServer virtualServer) {
            this.SetVirtualServerAsync(username, password, computerIdentifier, virtualServer, null);
        }
        
        public void SetVirtualServerAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VirtualServer virtualServer, object userState) {
            if ((this.onBeginSetVirtualServerDelegate == null)) {
                this.onBeginSetVirtualServerDelegate = new BeginOperationDelegate(this.OnBeginSetVirtualServer);
            }
            if ((this.onEndSetVirtualServerDelegate == null)) {
                this.onEndSetVirtualServerDelegate = new EndOperationDelegate(this.OnEndSetVirtualServer);
            }
            if ((this.onSetVirtualServerCompletedDelegate == null)) {
                this.onSetVirtualServerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetVirtualServerCompleted);
            }
            base.InvokeAsync(this.onBeginSetVirtualServerDelegate, new object[] {username, password, computerIdentifier, virtualServer}, this.onEndSetVirtualServerDelegate, this.onSetVirtualServerCompletedDelegate, userState);
        }
        
        public void SetVirtualMachineDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VirtualMachineDetails virtualMachineDetails) {
            base.Channel.SetVirtualMachineDetails(username, password, computerIdentifier, virtualMachineDetails);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetVirtualMachineDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VirtualMachineDetails virtualMachineDetails, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetVirtualMachineDetails(username, password, computerIdentifier, virtualMachineDetails, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetVirtualMachineDetails(System.IAsyncResult result) {
            base.Channel.EndSetVirtualMachineDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetVirtualMachineDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.VirtualMachineDetails virtualMachineDetails = ((MonitorAgent.Monitor.Types.VirtualMachineDetails)(inValues[3]));
            return this.BeginSetVirtualMachineDetails(username, password, computerIdentifier, virtualMachineDetails, callback, asyncState);
        }
        
        private object[] OnEndSetVirtualMachineDetails(System.IAsyncResult result) {
            this.EndSetVirtualMachineDetails(result);
            return null;
        }
        
        private void OnSetVirtualMachineDetailsCompleted(object state) {
            if ((this.SetVirtualMachineDetailsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetVirtualMachineDetailsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetVirtualMachineDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VirtualMachineDetails virtualMachineDetails) {
            this.SetVirtualMachineDetailsAsync(username, password, computerIdentifier, virtualMachineDetails, null);
        }
        
        public void SetVirtualMachineDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VirtualMachineDetails virtualMachineDetails, object userState) {
            if ((this.onBeginSetVirtualMachineDetailsDelegate == null)) {
                this.onBeginSetVirtualMachineDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetVirtualMachineDetails);
            }
            if ((this.onEndSetVirtualMachineDetailsDelegate == null)) {
                this.onEndSetVirtualMachineDetailsDelegate = new EndOperationDelegate(this.OnEndSetVirtualMachineDetails);
            }
            if ((this.onSetVirtualMachineDetailsCompletedDelegate == null)) {
                this.onSetVirtualMachineDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetVirtualMachineDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetVirtualMachineDetailsDelegate, new object[] {username, password, computerIdentifier, virtualMachineDetails}, this.onEndSetVirtualMachineDetailsDelegate, this.onSetVirtualMachineDetailsCompletedDelegate, userState);
        }
        
        public void SetVMwareTopology(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareTopology topology) {
            base.Channel.SetVMwareTopology(username, password, computerIdentifier, topology);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetVMwareTopology(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareTopology topology, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetVMwareTopology(username, password, computerIdentifier, topology, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetVMwareTopology(System.IAsyncResult result) {
            base.Channel.EndSetVMwareTopology(result);
        }
        
        private System.IAsyncResult OnBeginSetVMwareTopology(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.VMwareTopology topology = ((MonitorAgent.Monitor.Types.VMwareTopology)(inValues[3]));
            return this.BeginSetVMwareTopology(username, password, computerIdentifier, topology, callback, asyncState);
        }
        
        private object[] OnEndSetVMwareTopology(System.IAsyncResult result) {
            this.EndSetVMwareTopology(result);
            return null;
        }
        
        private void OnSetVMwareTopologyCompleted(object state) {
            if ((this.SetVMwareTopologyCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetVMwareTopologyCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetVMwareTopologyAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareTopology topology) {
            this.SetVMwareTopologyAsync(username, password, computerIdentifier, topology, null);
        }
        
        public void SetVMwareTopologyAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareTopology topology, object userState) {
            if ((this.onBeginSetVMwareTopologyDelegate == null)) {
                this.onBeginSetVMwareTopologyDelegate = new BeginOperationDelegate(this.OnBeginSetVMwareTopology);
            }
            if ((this.onEndSetVMwareTopologyDelegate == null)) {
                this.onEndSetVMwareTopologyDelegate = new EndOperationDelegate(this.OnEndSetVMwareTopology);
            }
            if ((this.onSetVMwareTopologyCompletedDelegate == null)) {
                this.onSetVMwareTopologyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetVMwareTopologyCompleted);
            }
            base.InvokeAsync(this.onBeginSetVMwareTopologyDelegate, new object[] {username, password, computerIdentifier, topology}, this.onEndSetVMwareTopologyDelegate, this.onSetVMwareTopologyCompletedDelegate, userState);
        }
        
        public void SetVMwareDatacenterDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareDatacenterDetails datacenterDetails) {
            base.Channel.SetVMwareDatacenterDetails(username, password, computerIdentifier, datacenterDetails);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetVMwareDatacenterDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareDatacenterDetails datacenterDetails, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetVMwareDatacenterDetails(username, password, computerIdentifier, datacenterDetails, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetVMwareDatacenterDetails(System.IAsyncResult result) {
            base.Channel.EndSetVMwareDatacenterDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetVMwareDatacenterDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.VMwareDatacenterDetails datacenterDetails = ((MonitorAgent.Monitor.Types.VMwareDatacenterDetails)(inValues[3]));
            return this.BeginSetVMwareDatacenterDetails(username, password, computerIdentifier, datacenterDetails, callback, asyncState);
        }
        
        private object[] OnEndSetVMwareDatacenterDetails(System.IAsyncResult result) {
            this.EndSetVMwareDatacenterDetails(result);
            return null;
        }
        
        private void OnSetVMwareDatacenterDetailsCompleted(object state) {
            if ((this.SetVMwareDatacenterDetailsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetVMwareDatacenterDetailsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetVMwareDatacenterDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareDatacenterDetails datacenterDetails) {
            this.SetVMwareDatacenterDetailsAsync(username, password, computerIdentifier, datacenterDetails, null);
        }
        
        public void SetVMwareDatacenterDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareDatacenterDetails datacenterDetails, object userState) {
            if ((this.onBeginSetVMwareDatacenterDetailsDelegate == null)) {
                this.onBeginSetVMwareDatacenterDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetVMwareDatacenterDetails);
            }
            if ((this.onEndSetVMwareDatacenterDetailsDelegate == null)) {
                this.onEndSetVMwareDatacenterDetailsDelegate = new EndOperationDelegate(this.OnEndSetVMwareDatacenterDetails);
            }
            if ((this.onSetVMwareDatacenterDetailsCompletedDelegate == null)) {
                this.onSetVMwareDatacenterDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetVMwareDatacenterDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetVMwareDatacenterDetailsDelegate, new object[] {username, password, computerIdentifier, datacenterDetails}, this.onEndSetVMwareDatacenterDetailsDelegate, this.onSetVMwareDatacenterDetailsCompletedDelegate, userState);
        }
        
        public void SetVMwareClusterDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareClusterDetails clusterDetails) {
            base.Channel.SetVMwareClusterDetails(username, password, computerIdentifier, clusterDetails);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetVMwareClusterDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareClusterDetails clusterDetails, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetVMwareClusterDetails(username, password, computerIdentifier, clusterDetails, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetVMwareClusterDetails(System.IAsyncResult result) {
            base.Channel.EndSetVMwareClusterDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetVMwareClusterDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.VMwareClusterDetails clusterDetails = ((MonitorAgent.Monitor.Types.VMwareClusterDetails)(inValues[3]));
            return this.BeginSetVMwareClusterDetails(username, password, computerIdentifier, clusterDetails, callback, asyncState);
        }
        
        private object[] OnEndSetVMwareClusterDetails(System.IAsyncResult result) {
            this.EndSetVMwareClusterDetails(result);
            return null;
        }
        
        private void OnSetVMwareClusterDetailsCompleted(object state) {
            if ((this.SetVMwareClusterDetailsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetVMwareClusterDetailsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetVMwareClusterDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareClusterDetails clusterDetails) {
            this.SetVMwareClusterDetailsAsync(username, password, computerIdentifier, clusterDetails, null);
        }
        
        public void SetVMwareClusterDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareClusterDetails clusterDetails, object userState) {
            if ((this.onBeginSetVMwareClusterDetailsDelegate == null)) {
                this.onBeginSetVMwareClusterDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetVMwareClusterDetails);
            }
            if ((this.onEndSetVMwareClusterDetailsDelegate == null)) {
                this.onEndSetVMwareClusterDetailsDelegate = new EndOperationDelegate(this.OnEndSetVMwareClusterDetails);
            }
            if ((this.onSetVMwareClusterDetailsCompletedDelegate == null)) {
                this.onSetVMwareClusterDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetVMwareClusterDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetVMwareClusterDetailsDelegate, new object[] {username, password, computerIdentifier, clusterDetails}, this.onEndSetVMwareClusterDetailsDelegate, this.onSetVMwareClusterDetailsCompletedDelegate, userState);
        }
        
        public void SetVMwareHostDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareHostDetails hostDetails) {
            base.Channel.SetVMwareHostDetails(username, password, computerIdentifier, hostDetails);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetVMwareHostDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareHostDetails hostDetails, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetVMwareHostDetails(username, password, computerIdentifier, hostDetails, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetVMwareHostDetails(System.IAsyncResult result) {
            base.Channel.EndSetVMwareHostDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetVMwareHostDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.VMwareHostDetails hostDetails = ((MonitorAgent.Monitor.Types.VMwareHostDetails)(inValues[3]));
            return this.BeginSetVMwareHostDetails(username, password, computerIdentifier, hostDetails, callback, asyncState);
        }
        
        private object[] OnEndSetVMwareHostDetails(System.IAsyncResult result) {
            this.EndSetVMwareHostDetails(result);
            return null;
        }
        
        private void OnSetVMwareHostDetailsCompleted(object state) {
            if ((this.SetVMwareHostDetailsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetVMwareHostDetailsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetVMwareHostDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareHostDetails hostDetails) {
            this.SetVMwareHostDetailsAsync(username, password, computerIdentifier, hostDetails, null);
        }
        
        public void SetVMwareHostDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareHostDetails hostDetails, object userState) {
            if ((this.onBeginSetVMwareHostDetailsDelegate == null)) {
                this.onBeginSetVMwareHostDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetVMwareHostDetails);
            }
            if ((this.onEndSetVMwareHostDetailsDelegate == null)) {
                this.onEndSetVMwareHostDetailsDelegate = new EndOperationDelegate(this.OnEndSetVMwareHostDetails);
            }
            if ((this.onSetVMwareHostDetailsCompletedDelegate == null)) {
                this.onSetVMwareHostDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetVMwareHostDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetVMwareHostDetailsDelegate, new object[] {username, password, computerIdentifier, hostDetails}, this.onEndSetVMwareHostDetailsDelegate, this.onSetVMwareHostDetailsCompletedDelegate, userState);
        }
        
        public void SetVMwareVirtualMachineDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareVirtualMachineDetails virtualMachineDetails) {
            base.Channel.SetVMwareVirtualMachineDetails(username, password, computerIdentifier, virtualMachineDetails);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetVMwareVirtualMachineDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareVirtualMachineDetails virtualMachineDetails, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetVMwareVirtualMachineDetails(username, password, computerIdentifier, virtualMachineDetails, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetVMwareVirtualMachineDetails(System.IAsyncResult result) {
            base.Channel.EndSetVMwareVirtualMachineDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetVMwareVirtualMachineDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.VMwareVirtualMachineDetails virtualMachineDetails = ((MonitorAgent.Monitor.Types.VMwareVirtualMachineDetails)(inValues[3]));
            return this.BeginSetVMwareVirtualMachineDetails(username, password, computerIdentifier, virtualMachineDetails, callback, asyncState);
        }
        
        private object[] OnEndSetVMwareVirtualMachineDetails(System.IAsyncResult result) {
            this.EndSetVMwareVirtualMachineDetails(result);
            return null;
        }
        
        private void OnSetVMwareVirtualMachineDetailsCompleted(object state) {
            if ((this.SetVMwareVirtualMachineDetailsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetVMwareVirtualMachineDetailsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetVMwareVirtualMachineDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareVirtualMachineDetails virtualMachineDetails) {
            this.SetVMwareVirtualMachineDetailsAsync(username, password, computerIdentifier, virtualMachineDetails, null);
        }
        
        public void SetVMwareVirtualMachineDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareVirtualMachineDetails virtualMachineDetails, object userState) {
            if ((this.onBeginSetVMwareVirtualMachineDetailsDelegate == null)) {
                this.onBeginSetVMwareVirtualMachineDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetVMwareVirtualMachineDetails);
            }
            if ((this.onEndSetVMwareVirtualMachineDetailsDelegate == null)) {
                this.onEndSetVMwareVirtualMachineDetailsDelegate = new EndOperationDelegate(this.OnEndSetVMwareVirtualMachineDetails);
            }
            if ((this.onSetVMwareVirtualMachineDetailsCompletedDelegate == null)) {
                this.onSetVMwareVirtualMachineDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetVMwareVirtualMachineDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetVMwareVirtualMachineDetailsDelegate, new object[] {username, password, computerIdentifier, virtualMachineDetails}, this.onEndSetVMwareVirtualMachineDetailsDelegate, this.onSetVMwareVirtualMachineDetailsCompletedDelegate, userState);
        }
        
        public void SetVMwareSearchResult(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareSearchResult searchResult) {
            base.Channel.SetVMwareSearchResult(username, password, computerIdentifier, searchResult);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetVMwareSearchResult(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareSearchResult searchResult, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetVMwareSearchResult(username, password, computerIdentifier, searchResult, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetVMwareSearchResult(System.IAsyncResult result) {
            base.Channel.EndSetVMwareSearchResult(result);
        }
        
        private System.IAsyncResult OnBeginSetVMwareSearchResult(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.VMwareSearchResult searchResult = ((MonitorAgent.Monitor.Types.VMwareSearchResult)(inValues[3]));
            return this.BeginSetVMwareSearchResult(username, password, computerIdentifier, searchResult, callback, asyncState);
        }
        
        private object[] OnEndSetVMwareSearchResult(System.IAsyncResult result) {
            this.EndSetVMwareSearchResult(result);
            return null;
        }
        
        private void OnSetVMwareSearchResultCompleted(object state) {
            if ((this.SetVMwareSearchResultCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetVMwareSearchResultCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetVMwareSearchResultAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareSearchResult searchResult) {
            this.SetVMwareSearchResultAsync(username, password, computerIdentifier, searchResult, null);
        }
        
        public void SetVMwareSearchResultAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareSearchResult searchResult, object userState) {
            if ((this.onBeginSetVMwareSearchResultDelegate == null)) {
                this.onBeginSetVMwareSearchResultDelegate = new BeginOperationDelegate(this.OnBeginSetVMwareSearchResult);
            }
            if ((this.onEndSetVMwareSearchResultDelegate == null)) {
                this.onEndSetVMwareSearchResultDelegate = new EndOperationDelegate(this.OnEndSetVMwareSearchResult);
            }
            if ((this.onSetVMwareSearchResultCompletedDelegate == null)) {
                this.onSetVMwareSearchResultCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetVMwareSearchResultCompleted);
            }
            base.InvokeAsync(this.onBeginSetVMwareSearchResultDelegate, new object[] {username, password, computerIdentifier, searchResult}, this.onEndSetVMwareSearchResultDelegate, this.onSetVMwareSearchResultCompletedDelegate, userState);
        }
        
        public void SetVMwareVirtualMachineSnapshots(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareVirtualMachineSnapshots snapshots) {
            base.Channel.SetVMwareVirtualMachineSnapshots(username, password, computerIdentifier, snapshots);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetVMwareVirtualMachineSnapshots(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareVirtualMachineSnapshots snapshots, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetVMwareVirtualMachineSnapshots(username, password, computerIdentifier, snapshots, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetVMwareVirtualMachineSnapshots(System.IAsyncResult result) {
            base.Channel.EndSetVMwareVirtualMachineSnapshots(result);
        }
        
        private System.IAsyncResult OnBeginSetVMwareVirtualMachineSnapshots(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.VMwareVirtualMachineSnapshots snapshots = ((MonitorAgent.Monitor.Types.VMwareVirtualMachineSnapshots)(inValues[3]));
            return this.BeginSetVMwareVirtualMachineSnapshots(username, password, computerIdentifier, snapshots, callback, asyncState);
        }
        
        private object[] OnEndSetVMwareVirtualMachineSnapshots(System.IAsyncResult result) {
            this.EndSetVMwareVirtualMachineSnapshots(result);
            return null;
        }
        
        private void OnSetVMwareVirtualMachineSnapshotsCompleted(object state) {
            if ((this.SetVMwareVirtualMachineSnapshotsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetVMwareVirtualMachineSnapshotsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetVMwareVirtualMachineSnapshotsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareVirtualMachineSnapshots snapshots) {
            this.SetVMwareVirtualMachineSnapshotsAsync(username, password, computerIdentifier, snapshots, null);
        }
        
        public void SetVMwareVirtualMachineSnapshotsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareVirtualMachineSnapshots snapshots, object userState) {
            if ((this.onBeginSetVMwareVirtualMachineSnapshotsDelegate == null)) {
                this.onBeginSetVMwareVirtualMachineSnapshotsDelegate = new BeginOperationDelegate(this.OnBeginSetVMwareVirtualMachineSnapshots);
            }
            if ((this.onEndSetVMwareVirtualMachineSnapshotsDelegate == null)) {
                this.onEndSetVMwareVirtualMachineSnapshotsDelegate = new EndOperationDelegate(this.OnEndSetVMwareVirtualMachineSnapshots);
            }
            if ((this.onSetVMwareVirtualMachineSnapshotsCompletedDelegate == null)) {
                this.onSetVMwareVirtualMachineSnapshotsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetVMwareVirtualMachineSnapshotsCompleted);
            }
            base.InvokeAsync(this.onBeginSetVMwareVirtualMachineSnapshotsDelegate, new object[] {username, password, computerIdentifier, snapshots}, this.onEndSetVMwareVirtualMachineSnapshotsDelegate, this.onSetVMwareVirtualMachineSnapshotsCompletedDelegate, userState);
        }
        
        public void SetScreens(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.Screens screens) {
            base.Channel.SetScreens(username, password, computerIdentifier, screens);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetScreens(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.Screens screens, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetScreens(username, password, computerIdentifier, screens, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetScreens(System.IAsyncResult result) {
            base.Channel.EndSetScreens(result);
        }
        
        private System.IAsyncResult OnBeginSetScreens(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.Screens screens = ((MonitorAgent.Monitor.Types.Screens)(inValues[3]));
            return this.BeginSetScreens(username, password, computerIdentifier, screens, callback, asyncState);
        }
        
        private object[] OnEndSetScreens(System.IAsyncResult result) {
            this.EndSetScreens(result);
            return null;
        }
        
        private void OnSetScreensCompleted(object state) {
            if ((this.SetScreensCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetScreensCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetScreensAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.Screens screens) {
            this.SetScreensAsync(username, password, computerIdentifier, screens, null);
        }
        
        public void SetScreensAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.Screens screens, object userState) {
            if ((this.onBeginSetScreensDelegate == null)) {
                this.onBeginSetScreensDelegate = new BeginOperationDelegate(this.OnBeginSetScreens);
            }
            if ((this.onEndSetScreensDelegate == null)) {
                this.onEndSetScreensDelegate = new EndOperationDelegate(this.OnEndSetScreens);
            }
            if ((this.onSetScreensCompletedDelegate == null)) {
                this.onSetScreensCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetScreensCompleted);
            }
            base.InvokeAsync(this.onBeginSetScreensDelegate, new object[] {username, password, computerIdentifier, screens}, this.onEndSetScreensDelegate, this.onSetScreensCompletedDelegate, userState);
        }
        
        public void SetScreenDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ScreenDetails screenDetails) {
            base.Channel.SetScreenDetails(username, password, computerIdentifier, screenDetails);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetScreenDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ScreenDetails screenDetails, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetScreenDetails(username, password, computerIdentifier, screenDetails, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetScreenDetails(System.IAsyncResult result) {
            base.Channel.EndSetScreenDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetScreenDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.ScreenDetails screenDetails = ((MonitorAgent.Monitor.Types.ScreenDetails)(inValues[3]));
            return this.BeginSetScreenDetails(username, password, computerIdentifier, screenDetails, callback, asyncState);
        }
        
        private object[] OnEndSetScreenDetails(System.IAsyncResult result) {
            this.EndSetScreenDetails(result);
            return null;
        }
        
        private void OnSetScreenDetailsCompleted(object state) {
            if ((this.SetScreenDetailsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetScreenDetailsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetScreenDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ScreenDetails screenDetails) {
            this.SetScreenDetailsAsync(username, password, computerIdentifier, screenDetails, null);
        }
        
        public void SetScreenDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ScreenDetails screenDetails, object userState) {
            if ((this.onBeginSetScreenDetailsDelegate == null)) {
                this.onBeginSetScreenDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetScreenDetails);
            }
            if ((this.onEndSetScreenDetailsDelegate == null)) {
                this.onEndSetScreenDetailsDelegate = new EndOperationDelegate(this.OnEndSetScreenDetails);
            }
            if ((this.onSetScreenDetailsCompletedDelegate == null)) {
                this.onSetScreenDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetScreenDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetScreenDetailsDelegate, new object[] {username, password, computerIdentifier, screenDetails}, this.onEndSetScreenDetailsDelegate, this.onSetScreenDetailsCompletedDelegate, userState);
        }
        
        public void SetWebcamDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.WebcamDetails webcamDetails) {
            base.Channel.SetWebcamDetails(username, password, computerIdentifier, webcamDetails);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetWebcamDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.WebcamDetails webcamDetails, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetWebcamDetails(username, password, computerIdentifier, webcamDetails, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetWebcamDetails(System.IAsyncResult result) {
            base.Channel.EndSetWebcamDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetWebcamDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.WebcamDetails webcamDetails = ((MonitorAgent.Monitor.Types.WebcamDetails)(inValues[3]));
            return this.BeginSetWebcamDetails(username, password, computerIdentifier, webcamDetails, callback, asyncState);
        }
        
        private object[] OnEndSetWebcamDetails(System.IAsyncResult result) {
            this.EndSetWebcamDetails(result);
            return null;
        }
        
        private void OnSetWebcamDetailsCompleted(object state) {
            if ((this.SetWebcamDetailsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetWebcamDetailsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetWebcamDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.WebcamDetails webcamDetails) {
            this.SetWebcamDetailsAsync(username, password, computerIdentifier, webcamDetails, null);
        }
        
        public void SetWebcamDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.WebcamDetails webcamDetails, object userState) {
            if ((this.onBeginSetWebcamDetailsDelegate == null)) {
                this.onBeginSetWebcamDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetWebcamDetails);
            }
            if ((this.onEndSetWebcamDetailsDelegate == null)) {
                this.onEndSetWebcamDetailsDelegate = new EndOperationDelegate(this.OnEndSetWebcamDetails);
            }
            if ((this.onSetWebcamDetailsCompletedDelegate == null)) {
                this.onSetWebcamDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetWebcamDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetWebcamDetailsDelegate, new object[] {username, password, computerIdentifier, webcamDetails}, this.onEndSetWebcamDetailsDelegate, this.onSetWebcamDetailsCompletedDelegate, userState);
        }
        
        public void SetPrinters(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.Printers printers) {
            base.Channel.SetPrinters(username, password, computerIdentifier, printers);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetPrinters(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.Printers printers, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetPrinters(username, password, computerIdentifier, printers, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetPrinters(System.IAsyncResult result) {
            base.Channel.EndSetPrinters(result);
        }
        
        private System.IAsyncResult OnBeginSetPrinters(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.Printers printers = ((MonitorAgent.Monitor.Types.Printers)(inValues[3]));
            return this.BeginSetPrinters(username, password, computerIdentifier, printers, callback, asyncState);
        }
        
        private object[] OnEndSetPrinters(System.IAsyncResult result) {
            this.EndSetPrinters(result);
            return null;
        }
        
        private void OnSetPrintersCompleted(object state) {
            if ((this.SetPrintersCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetPrintersCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetPrintersAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.Printers printers) {
            this.SetPrintersAsync(username, password, computerIdentifier, printers, null);
        }
        
        public void SetPrintersAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.Printers printers, object userState) {
            if ((this.onBeginSetPrintersDelegate == null)) {
                this.onBeginSetPrintersDelegate = new BeginOperationDelegate(this.OnBeginSetPrinters);
            }
            if ((this.onEndSetPrintersDelegate == null)) {
                this.onEndSetPrintersDelegate = new EndOperationDelegate(this.OnEndSetPrinters);
            }
            if ((this.onSetPrintersCompletedDelegate == null)) {
                this.onSetPrintersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetPrintersCompleted);
            }
            base.InvokeAsync(this.onBeginSetPrintersDelegate, new object[] {username, password, computerIdentifier, printers}, this.onEndSetPrintersDelegate, this.onSetPrintersCompletedDelegate, userState);
        }
        
        public void SetPrinterDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PrinterDetails printerDetails) {
            base.Channel.SetPrinterDetails(username, password, computerIdentifier, printerDetails);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetPrinterDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PrinterDetails printerDetails, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetPrinterDetails(username, password, computerIdentifier, printerDetails, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetPrinterDetails(System.IAsyncResult result) {
            base.Channel.EndSetPrinterDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetPrinterDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.PrinterDetails printerDetails = ((MonitorAgent.Monitor.Types.PrinterDetails)(inValues[3]));
            return this.BeginSetPrinterDetails(username, password, computerIdentifier, printerDetails, callback, asyncState);
        }
        
        private object[] OnEndSetPrinterDetails(System.IAsyncResult result) {
            this.EndSetPrinterDetails(result);
            return null;
        }
        
        private void OnSetPrinterDetailsCompleted(object state) {
            if ((this.SetPrinterDetailsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetPrinterDetailsCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetPrinterDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PrinterDetails printerDetails) {
            this.SetPrinterDetailsAsync(username, password, computerIdentifier, printerDetails, null);
        }
        
        public void SetPrinterDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PrinterDetails printerDetails, object userState) {
            if ((this.onBeginSetPrinterDetailsDelegate == null)) {
                this.onBeginSetPrinterDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetPrinterDetails);
            }
            if ((this.onEndSetPrinterDetailsDelegate == null)) {
                this.onEndSetPrinterDetailsDelegate = new EndOperationDelegate(this.OnEndSetPrinterDetails);
            }
            if ((this.onSetPrinterDetailsCompletedDelegate == null)) {
                this.onSetPrinterDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetPrinterDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetPrinterDetailsDelegate, new object[] {username, password, computerIdentifier, printerDetails}, this.onEndSetPrinterDetailsDelegate, this.onSetPrinterDetailsCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.PaymentPreview GetPaymentPreview(string username, string password, MonitorAgent.Monitor.Types.PaymentRequest paymentRequest) {
            return base.Channel.GetPaymentPreview(username, password, paymentRequest);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPaymentPreview(string username, string password, MonitorAgent.Monitor.Types.PaymentRequest paymentRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPaymentPreview(username, password, paymentRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.PaymentPreview EndGetPaymentPreview(System.IAsyncResult result) {
            return base.Channel.EndGetPaymentPreview(result);
        }
        
        private System.IAsyncResult OnBeginGetPaymentPreview(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            MonitorAgent.Monitor.Types.PaymentRequest paymentRequest = ((MonitorAgent.Monitor.Types.PaymentRequest)(inValues[2]));
            return this.BeginGetPaymentPreview(username, password, paymentRequest, callback, asyncState);
        }
        
        private object[] OnEndGetPaymentPreview(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.PaymentPreview retVal = this.EndGetPaymentPreview(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetPaymentPreviewCompleted(object state) {
            if ((this.GetPaymentPreviewCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetPaymentPreviewCompletedHandler(this, new GetPaymentPreviewCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPaymentPreviewAsync(string username, string password, MonitorAgent.Monitor.Types.PaymentRequest paymentRequest) {
            this.GetPaymentPreviewAsync(username, password, paymentRequest, null);
        }
        
        public void GetPaymentPreviewAsync(string username, string password, MonitorAgent.Monitor.Types.PaymentRequest paymentRequest, object userState) {
            if ((this.onBeginGetPaymentPreviewDelegate == null)) {
                this.onBeginGetPaymentPreviewDelegate = new BeginOperationDelegate(this.OnBeginGetPaymentPreview);
            }
            if ((this.onEndGetPaymentPreviewDelegate == null)) {
                this.onEndGetPaymentPreviewDelegate = new EndOperationDelegate(this.OnEndGetPaymentPreview);
            }
            if ((this.onGetPaymentPreviewCompletedDelegate == null)) {
                this.onGetPaymentPreviewCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPaymentPreviewCompleted);
            }
            base.InvokeAsync(this.onBeginGetPaymentPreviewDelegate, new object[] {username, password, paymentRequest}, this.onEndGetPaymentPreviewDelegate, this.onGetPaymentPreviewCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.PaymentConfirmation ProcessPayment(string username, string password, MonitorAgent.Monitor.Types.PaymentRequest paymentRequest) {
            return base.Channel.ProcessPayment(username, password, paymentRequest);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginProcessPayment(string username, string password, MonitorAgent.Monitor.Types.PaymentRequest paymentRequest, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginProcessPayment(username, password, paymentRequest, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.PaymentConfirmation EndProcessPayment(System.IAsyncResult result) {
            return base.Channel.EndProcessPayment(result);
        }
        
        private System.IAsyncResult OnBeginProcessPayment(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            MonitorAgent.Monitor.Types.PaymentRequest paymentRequest = ((MonitorAgent.Monitor.Types.PaymentRequest)(inValues[2]));
            return this.BeginProcessPayment(username, password, paymentRequest, callback, asyncState);
        }
        
        private object[] OnEndProcessPayment(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.PaymentConfirmation retVal = this.EndProcessPayment(result);
            return new object[] {
                    retVal};
        }
        
        private void OnProcessPaymentCompleted(object state) {
            if ((this.ProcessPaymentCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ProcessPaymentCompletedHandler(this, new ProcessPaymentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ProcessPaymentAsync(string username, string password, MonitorAgent.Monitor.Types.PaymentRequest paymentRequest) {
            this.ProcessPaymentAsync(username, password, paymentRequest, null);
        }
        
        public void ProcessPaymentAsync(string username, string password, MonitorAgent.Monitor.Types.PaymentRequest paymentRequest, object userState) {
            if ((this.onBeginProcessPaymentDelegate == null)) {
                this.onBeginProcessPaymentDelegate = new BeginOperationDelegate(this.OnBeginProcessPayment);
            }
            if ((this.onEndProcessPaymentDelegate == null)) {
                this.onEndProcessPaymentDelegate = new EndOperationDelegate(this.OnEndProcessPayment);
            }
            if ((this.onProcessPaymentCompletedDelegate == null)) {
                this.onProcessPaymentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnProcessPaymentCompleted);
            }
            base.InvokeAsync(this.onBeginProcessPaymentDelegate, new object[] {username, password, paymentRequest}, this.onEndProcessPaymentDelegate, this.onProcessPaymentCompletedDelegate, userState);
        }
        
        public void SetPluginPageDetails(string username, string password, string computerIdentifier, string pluginClassName, int pageId, MonitorAgent.Monitor.Types.PluginPage pageDetails) {
            base.Channel.SetPluginPageDetails(username, password, computerIdentifier, pluginClassName, pageId, pageDetails);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetPluginPageDetails(string username, string password, string computerIdentifier, string pluginClassName, int pageId, MonitorAgent.Monitor.Types.PluginPage pageDetails, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetPluginPageDetails(username, password, computerIdentifier, pluginClassName, pageId, pageDetails, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetPluginPageDetails(System.IAsyncResult result) {
            base.Channel.EndSetPluginPageDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetPluginPageDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            string pluginClassName = ((string)(inValues[3]));
            int pageId = ((int)(inValues[4]));
            MonitorAgent.Monitor.Types.PluginPage pageDetails = ((MonitorAgent.Monitor.Types.PluginPage)(inValues[5]));
            return this.BeginSetPluginPageDetails(username, password, computerIdentifier, pluginClassName, pageId, pageDetails, callback, asyncState);
        }
        
        private object[] OnEndSetPluginPageDetails(System.IAsyncResult result) {
            this.EndSetPluginPageDetails(result);
            return null;
        }
        
        private void OnSetPluginPageDetailsCompleted(object state) {
            if ((this.SetPluginPageDetailsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetPluginPageDetailsCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetPluginPageDetailsAsync(string username, string password, string computerIdentifier, string pluginClassName, int pageId, MonitorAgent.Monitor.Types.PluginPage pageDetails) {
            this.SetPluginPageDetailsAsync(username, password, computerIdentifier, pluginClassName, pageId, pageDetails, null);
        }
        
        public void SetPluginPageDetailsAsync(string username, string password, string computerIdentifier, string pluginClassName, int pageId, MonitorAgent.Monitor.Types.PluginPage pageDetails, object userState) {
            if ((this.onBeginSetPluginPageDetailsDelegate == null)) {
                this.onBeginSetPluginPageDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetPluginPageDetails);
            }
            if ((this.onEndSetPluginPageDetailsDelegate == null)) {
                this.onEndSetPluginPageDetailsDelegate = new EndOperationDelegate(this.OnEndSetPluginPageDetails);
            }
            if ((this.onSetPluginPageDetailsCompletedDelegate == null)) {
                this.onSetPluginPageDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetPluginPageDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetPluginPageDetailsDelegate, new object[] {username, password, computerIdentifier, pluginClassName, pageId, pageDetails}, this.onEndSetPluginPageDetailsDelegate, this.onSetPluginPageDetailsCompletedDelegate, userState);
        }
        
        public bool ChangeAccountPassword(string username, string password, MonitorAgent.Monitor.Types.NewPasswordDetails newPasswordDetails, string computerIdentifier) {
            return base.Channel.ChangeAccountPassword(username, password, newPasswordDetails, computerIdentifier);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginChangeAccountPassword(string username, string password, MonitorAgent.Monitor.Types.NewPasswordDetails newPasswordDetails, string computerIdentifier, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangeAccountPassword(username, password, newPasswordDetails, computerIdentifier, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndChangeAccountPassword(System.IAsyncResult result) {
            return base.Channel.EndChangeAccountPassword(result);
        }
        
        private System.IAsyncResult OnBeginChangeAccountPassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            MonitorAgent.Monitor.Types.NewPasswordDetails newPasswordDetails = ((MonitorAgent.Monitor.Types.NewPasswordDetails)(inValues[2]));
            string computerIdentifier = ((string)(inValues[3]));
            return this.BeginChangeAccountPassword(username, password, newPasswordDetails, computerIdentifier, callback, asyncState);
        }
        
        private object[] OnEndChangeAccountPassword(System.IAsyncResult result) {
            bool retVal = this.EndChangeAccountPassword(result);
            return new object[] {
                    retVal};
        }
        
        private void OnChangeAccountPasswordCompleted(object state) {
            if ((this.ChangeAccountPasswordCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ChangeAccountPasswordCompletedHandler(this, new ChangeAccountPasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ChangeAccountPasswordAsync(string username, string password, MonitorAgent.Monitor.Types.NewPasswordDetails newPasswordDetails, string computerIdentifier) {
            this.ChangeAccountPasswordAsync(username, password, newPasswordDetails, computerIdentifier, null);
        }
        
        public void ChangeAccountPasswordAsync(string username, string password, MonitorAgent.Monitor.Types.NewPasswordDetails newPasswordDetails, string computerIdentifier, object userState) {
            if ((this.onBeginChangeAccountPasswordDelegate == null)) {
                this.onBeginChangeAccountPasswordDelegate = new BeginOperationDelegate(this.OnBeginChangeAccountPassword);
            }
            if ((this.onEndChangeAccountPasswordDelegate == null)) {
                this.onEndChangeAccountPasswordDelegate = new EndOperationDelegate(this.OnEndChangeAccountPassword);
            }
            if ((this.onChangeAccountPasswordCompletedDelegate == null)) {
                this.onChangeAccountPasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnChangeAccountPasswordCompleted);
            }
            base.InvokeAsync(this.onBeginChangeAccountPasswordDelegate, new object[] {username, password, newPasswordDetails, computerIdentifier}, this.onEndChangeAccountPasswordDelegate, this.onChangeAccountPasswordCompletedDelegate, userState);
        }
        
        public bool AcknowledgeCommandRequest(string username, string password, string computerIdentifier, int requestId) {
            return base.Channel.AcknowledgeCommandRequest(username, password, computerIdentifier, requestId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAcknowledgeCommandRequest(string username, string password, string computerIdentifier, int requestId, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAcknowledgeCommandRequest(username, password, computerIdentifier, requestId, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndAcknowledgeCommandRequest(System.IAsyncResult result) {
            return base.Channel.EndAcknowledgeCommandRequest(result);
        }
        
        private System.IAsyncResult OnBeginAcknowledgeCommandRequest(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            int requestId = ((int)(inValues[3]));
            return this.BeginAcknowledgeCommandRequest(username, password, computerIdentifier, requestId, callback, asyncState);
        }
        
        private object[] OnEndAcknowledgeCommandRequest(System.IAsyncResult result) {
            bool retVal = this.EndAcknowledgeCommandRequest(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAcknowledgeCommandRequestCompleted(object state) {
            if ((this.AcknowledgeCommandRequestCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AcknowledgeCommandRequestCompletedHandler(this, new AcknowledgeCommandRequestCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AcknowledgeCommandRequestAsync(string username, string password, string computerIdentifier, int requestId) {
            this.AcknowledgeCommandRequestAsync(username, password, computerIdentifier, requestId, null);
        }
        
        public void AcknowledgeCommandRequestAsync(string username, string password, string computerIdentifier, int requestId, object userState) {
            if ((this.onBeginAcknowledgeCommandRequestDelegate == null)) {
                this.onBeginAcknowledgeCommandRequestDelegate = new BeginOperationDelegate(this.OnBeginAcknowledgeCommandRequest);
            }
            if ((this.onEndAcknowledgeCommandRequestDelegate == null)) {
                this.onEndAcknowledgeCommandRequestDelegate = new EndOperationDelegate(this.OnEndAcknowledgeCommandRequest);
            }
            if ((this.onAcknowledgeCommandRequestCompletedDelegate == null)) {
                this.onAcknowledgeCommandRequestCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAcknowledgeCommandRequestCompleted);
            }
            base.InvokeAsync(this.onBeginAcknowledgeCommandRequestDelegate, new object[] {username, password, computerIdentifier, requestId}, this.onEndAcknowledgeCommandRequestDelegate, this.onAcknowledgeCommandRequestCompletedDelegate, userState);
        }
        
        public bool ResetAccountPassword(string username, string resetCode, MonitorAgent.Monitor.Types.NewPasswordDetails newPasswordDetails, string computerIdentifier) {
            return base.Channel.ResetAccountPassword(username, resetCode, newPasswordDetails, computerIdentifier);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginResetAccountPassword(string username, string resetCode, MonitorAgent.Monitor.Types.NewPasswordDetails newPasswordDetails, string computerIdentifier, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResetAccountPassword(username, resetCode, newPasswordDetails, computerIdentifier, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndResetAccountPassword(System.IAsyncResult result) {
            return base.Channel.EndResetAccountPassword(result);
        }
        
        private System.IAsyncResult OnBeginResetAccountPassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string resetCode = ((string)(inValues[1]));
            MonitorAgent.Monitor.Types.NewPasswordDetails newPasswordDetails = ((MonitorAgent.Monitor.Types.NewPasswordDetails)(inValues[2]));
            string computerIdentifier = ((string)(inValues[3]));
            return this.BeginResetAccountPassword(username, resetCode, newPasswordDetails, computerIdentifier, callback, asyncState);
        }
        
        private object[] OnEndResetAccountPassword(System.IAsyncResult result) {
            bool retVal = this.EndResetAccountPassword(result);
            return new object[] {
                    retVal};
        }
        
        private void OnResetAccountPasswordCompleted(object state) {
            if ((this.ResetAccountPasswordCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ResetAccountPasswordCompletedHandler(this, new ResetAccountPasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ResetAccountPasswordAsync(string username, string resetCode, MonitorAgent.Monitor.Types.NewPasswordDetails newPasswordDetails, string computerIdentifier) {
            this.ResetAccountPasswordAsync(username, resetCode, newPasswordDetails, computerIdentifier, null);
        }
        
        public void ResetAccountPasswordAsync(string username, string resetCode, MonitorAgent.Monitor.Types.NewPasswordDetails newPasswordDetails, string computerIdentifier, object userState) {
            if ((this.onBeginResetAccountPasswordDelegate == null)) {
                this.onBeginResetAccountPasswordDelegate = new BeginOperationDelegate(this.OnBeginResetAccountPassword);
            }
            if ((this.onEndResetAccountPasswordDelegate == null)) {
                this.onEndResetAccountPasswordDelegate = new EndOperationDelegate(this.OnEndResetAccountPassword);
            }
            if ((this.onResetAccountPasswordCompletedDelegate == null)) {
                this.onResetAccountPasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnResetAccountPasswordCompleted);
            }
            base.InvokeAsync(this.onBeginResetAccountPasswordDelegate, new object[] {username, resetCode, newPasswordDetails, computerIdentifier}, this.onEndResetAccountPasswordDelegate, this.onResetAccountPasswordCompletedDelegate, userState);
        }
        
        public bool SendUsernameReminder(string email, string validationCode) {
            return base.Channel.SendUsernameReminder(email, validationCode);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendUsernameReminder(string email, string validationCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendUsernameReminder(email, validationCode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSendUsernameReminder(System.IAsyncResult result) {
            return base.Channel.EndSendUsernameReminder(result);
        }
        
        private System.IAsyncResult OnBeginSendUsernameReminder(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string email = ((string)(inValues[0]));
            string validationCode = ((string)(inValues[1]));
            return this.BeginSendUsernameReminder(email, validationCode, callback, asyncState);
        }
        
        private object[] OnEndSendUsernameReminder(System.IAsyncResult result) {
            bool retVal = this.EndSendUsernameReminder(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSendUsernameReminderCompleted(object state) {
            if ((this.SendUsernameReminderCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SendUsernameReminderCompletedHandler(this, new SendUsernameReminderCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SendUsernameReminderAsync(string email, string validationCode) {
            this.SendUsernameReminderAsync(email, validationCode, null);
        }
        
        public void SendUsernameReminderAsync(string email, string validationCode, object userState) {
            if ((this.onBeginSendUsernameReminderDelegate == null)) {
                this.onBeginSendUsernameReminderDelegate = new BeginOperationDelegate(this.OnBeginSendUsernameReminder);
            }
            if ((this.onEndSendUsernameReminderDelegate == null)) {
                this.onEndSendUsernameReminderDelegate = new EndOperationDelegate(this.OnEndSendUsernameReminder);
            }
            if ((this.onSendUsernameReminderCompletedDelegate == null)) {
                this.onSendUsernameReminderCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendUsernameReminderCompleted);
            }
            base.InvokeAsync(this.onBeginSendUsernameReminderDelegate, new object[] {email, validationCode}, this.onEndSendUsernameReminderDelegate, this.onSendUsernameReminderCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.TwoStepAuthenticationSettings GetTwoStepAuthenticationSettings(string username, string password) {
            return base.Channel.GetTwoStepAuthenticationSettings(username, password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetTwoStepAuthenticationSettings(string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetTwoStepAuthenticationSettings(username, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.TwoStepAuthenticationSettings EndGetTwoStepAuthenticationSettings(System.IAsyncResult result) {
            return base.Channel.EndGetTwoStepAuthenticationSettings(result);
        }
        
        private System.IAsyncResult OnBeginGetTwoStepAuthenticationSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return this.BeginGetTwoStepAuthenticationSettings(username, password, callback, asyncState);
        }
        
        private object[] OnEndGetTwoStepAuthenticationSettings(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.TwoStepAuthenticationSettings retVal = this.EndGetTwoStepAuthenticationSettings(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetTwoStepAuthenticationSettingsCompleted(object state) {
            if ((this.GetTwoStepAuthenticationSettingsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetTwoStepAuthenticationSettingsCompletedHandler(this, new GetTwoStepAuthenticationSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetTwoStepAuthenticationSettingsAsync(string username, string password) {
            this.GetTwoStepAuthenticationSettingsAsync(username, password, null);
        }
        
        public void GetTwoStepAuthenticationSettingsAsync(string username, string password, object userState) {
            if ((this.onBeginGetTwoStepAuthenticationSettingsDelegate == null)) {
                this.onBeginGetTwoStepAuthenticationSettingsDelegate = new BeginOperationDelegate(this.OnBeginGetTwoStepAuthenticationSettings);
            }
            if ((this.onEndGetTwoStepAuthenticationSettingsDelegate == null)) {
                this.onEndGetTwoStepAuthenticationSettingsDelegate = new EndOperationDelegate(this.OnEndGetTwoStepAuthenticationSettings);
            }
            if ((this.onGetTwoStepAuthenticationSettingsCompletedDelegate == null)) {
                this.onGetTwoStepAuthenticationSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetTwoStepAuthenticationSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginGetTwoStepAuthenticationSettingsDelegate, new object[] {username, password}, this.onEndGetTwoStepAuthenticationSettingsDelegate, this.onGetTwoStepAuthenticationSettingsCompletedDelegate, userState);
        }
        
        public bool SetTwoStepAuthenticationSettings(string username, string password, MonitorAgent.Monitor.Types.TwoStepAuthenticationSettings settings) {
            return base.Channel.SetTwoStepAuthenticationSettings(username, password, settings);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetTwoStepAuthenticationSettings(string username, string password, MonitorAgent.Monitor.Types.TwoStepAuthenticationSettings settings, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetTwoStepAuthenticationSettings(username, password, settings, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSetTwoStepAuthenticationSettings(System.IAsyncResult result) {
            return base.Channel.EndSetTwoStepAuthenticationSettings(result);
        }
        
        private System.IAsyncResult OnBeginSetTwoStepAuthenticationSettings(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            MonitorAgent.Monitor.Types.TwoStepAuthenticationSettings settings = ((MonitorAgent.Monitor.Types.TwoStepAuthenticationSettings)(inValues[2]));
            return this.BeginSetTwoStepAuthenticationSettings(username, password, settings, callback, asyncState);
        }
        
        private object[] OnEndSetTwoStepAuthenticationSettings(System.IAsyncResult result) {
            bool retVal = this.EndSetTwoStepAuthenticationSettings(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSetTwoStepAuthenticationSettingsCompleted(object state) {
            if ((this.SetTwoStepAuthenticationSettingsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetTwoStepAuthenticationSettingsCompletedHandler(this, new SetTwoStepAuthenticationSettingsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetTwoStepAuthenticationSettingsAsync(string username, string password, MonitorAgent.Monitor.Types.TwoStepAuthenticationSettings settings) {
            this.SetTwoStepAuthenticationSettingsAsync(username, password, settings, null);
        }
        
        public void SetTwoStepAuthenticationSettingsAsync(string username, string password, MonitorAgent.Monitor.Types.TwoStepAuthenticationSettings settings, object userState) {
            if ((this.onBeginSetTwoStepAuthenticationSettingsDelegate == null)) {
                this.onBeginSetTwoStepAuthenticationSettingsDelegate = new BeginOperationDelegate(this.OnBeginSetTwoStepAuthenticationSettings);
            }
            if ((this.onEndSetTwoStepAuthenticationSettingsDelegate == null)) {
                this.onEndSetTwoStepAuthenticationSettingsDelegate = new EndOperationDelegate(this.OnEndSetTwoStepAuthenticationSettings);
            }
            if ((this.onSetTwoStepAuthenticationSettingsCompletedDelegate == null)) {
                this.onSetTwoStepAuthenticationSettingsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetTwoStepAuthenticationSettingsCompleted);
            }
            base.InvokeAsync(this.onBeginSetTwoStepAuthenticationSettingsDelegate, new object[] {username, password, settings}, this.onEndSetTwoStepAuthenticationSettingsDelegate, this.onSetTwoStepAuthenticationSettingsCompletedDelegate, userState);
        }
        
        public string RequestTwoStepAuthentication(string username, string password, string computerOrDeviceIdentifier, string requestingApplication, string requestedFeature, string requestingComputerOrDevice) {
            return base.Channel.RequestTwoStepAuthentication(username, password, computerOrDeviceIdentifier, requestingApplication, requestedFeature, requestingComputerOrDevice);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRequestTwoStepAuthentication(string username, string password, string computerOrDeviceIdentifier, string requestingApplication, string requestedFeature, string requestingComputerOrDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRequestTwoStepAuthentication(username, password, computerOrDeviceIdentifier, requestingApplication, requestedFeature, requestingComputerOrDevice, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndRequestTwoStepAuthentication(System.IAsyncResult result) {
            return base.Channel.EndRequestTwoStepAuthentication(result);
        }
        
        private System.IAsyncResult OnBeginRequestTwoStepAuthentication(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerOrDeviceIdentifier = ((string)(inValues[2]));
            string requestingApplication = ((string)(inValues[3]));
            string requestedFeature = ((string)(inValues[4]));
            string requestingComputerOrDevice = ((string)(inValues[5]));
            return this.BeginRequestTwoStepAuthentication(username, password, computerOrDeviceIdentifier, requestingApplication, requestedFeature, requestingComputerOrDevice, callback, asyncState);
        }
        
        private object[] OnEndRequestTwoStepAuthentication(System.IAsyncResult result) {
            string retVal = this.EndRequestTwoStepAuthentication(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRequestTwoStepAuthenticationCompleted(object state) {
            if ((this.RequestTwoStepAuthenticationCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RequestTwoStepAuthenticationCompletedHandler(this, new RequestTwoStepAuthenticationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RequestTwoStepAuthenticationAsync(string username, string password, string computerOrDeviceIdentifier, string requestingApplication, string requestedFeature, string requestingComputerOrDevice) {
            this.RequestTwoStepAuthenticationAsync(username, password, computerOrDeviceIdentifier, requestingApplication, requestedFeature, requestingComputerOrDevice, null);
        }
        
        public void RequestTwoStepAuthenticationAsync(string username, string password, string computerOrDeviceIdentifier, string requestingApplication, string requestedFeature, string requestingComputerOrDevice, object userState) {
            if ((this.onBeginRequestTwoStepAuthenticationDelegate == null)) {
                this.onBeginRequestTwoStepAuthenticationDelegate = new BeginOperationDelegate(this.OnBeginRequestTwoStepAuthentication);
            }
            if ((this.onEndRequestTwoStepAuthenticationDelegate == null)) {
                this.onEndRequestTwoStepAuthenticationDelegate = new EndOperationDelegate(this.OnEndRequestTwoStepAuthentication);
            }
            if ((this.onRequestTwoStepAuthenticationCompletedDelegate == null)) {
                this.onRequestTwoStepAuthenticationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRequestTwoStepAuthenticationCompleted);
            }
            base.InvokeAsync(this.onBeginRequestTwoStepAuthenticationDelegate, new object[] {username, password, computerOrDeviceIdentifier, requestingApplication, requestedFeature, requestingComputerOrDevice}, this.onEndRequestTwoStepAuthenticationDelegate, this.onRequestTwoStepAuthenticationCompletedDelegate, userState);
        }
        
        public bool ValidateTwoStepAuthentication(string username, string password, string computerOrDeviceIdentifier, string authenticationToken, string authenticationCode) {
            return base.Channel.ValidateTwoStepAuthentication(username, password, computerOrDeviceIdentifier, authenticationToken, authenticationCode);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginValidateTwoStepAuthentication(string username, string password, string computerOrDeviceIdentifier, string authenticationToken, string authenticationCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginValidateTwoStepAuthentication(username, password, computerOrDeviceIdentifier, authenticationToken, authenticationCode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndValidateTwoStepAuthentication(System.IAsyncResult result) {
            return base.Channel.EndValidateTwoStepAuthentication(result);
        }
        
        private System.IAsyncResult OnBeginValidateTwoStepAuthentication(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerOrDeviceIdentifier = ((string)(inValues[2]));
            string authenticationToken = ((string)(inValues[3]));
            string authenticationCode = ((string)(inValues[4]));
            return this.BeginValidateTwoStepAuthentication(username, password, computerOrDeviceIdentifier, authenticationToken, authenticationCode, callback, asyncState);
        }
        
        private object[] OnEndValidateTwoStepAuthentication(System.IAsyncResult result) {
            bool retVal = this.EndValidateTwoStepAuthentication(result);
            return new object[] {
                    retVal};
        }
        
        private void OnValidateTwoStepAuthenticationCompleted(object state) {
            if ((this.ValidateTwoStepAuthenticationCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ValidateTwoStepAuthenticationCompletedHandler(this, new ValidateTwoStepAuthenticationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ValidateTwoStepAuthenticationAsync(string username, string password, string computerOrDeviceIdentifier, string authenticationToken, string authenticationCode) {
            this.ValidateTwoStepAuthenticationAsync(username, password, computerOrDeviceIdentifier, authenticationToken, authenticationCode, null);
        }
        
        public void ValidateTwoStepAuthenticationAsync(string username, string password, string computerOrDeviceIdentifier, string authenticationToken, string authenticationCode, object userState) {
            if ((this.onBeginValidateTwoStepAuthenticationDelegate == null)) {
                this.onBeginValidateTwoStepAuthenticationDelegate = new BeginOperationDelegate(this.OnBeginValidateTwoStepAuthentication);
            }
            if ((this.onEndValidateTwoStepAuthenticationDelegate == null)) {
                this.onEndValidateTwoStepAuthenticationDelegate = new EndOperationDelegate(this.OnEndValidateTwoStepAuthentication);
            }
            if ((this.onValidateTwoStepAuthenticationCompletedDelegate == null)) {
                this.onValidateTwoStepAuthenticationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnValidateTwoStepAuthenticationCompleted);
            }
            base.InvokeAsync(this.onBeginValidateTwoStepAuthenticationDelegate, new object[] {username, password, computerOrDeviceIdentifier, authenticationToken, authenticationCode}, this.onEndValidateTwoStepAuthenticationDelegate, this.onValidateTwoStepAuthenticationCompletedDelegate, userState);
        }
        
        public void SetSqlServerInfo(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.DbServer serverInfo) {
            base.Channel.SetSqlServerInfo(username, password, computerIdentifier, serverInfo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSqlServerInfo(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.DbServer serverInfo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSqlServerInfo(username, password, computerIdentifier, serverInfo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetSqlServerInfo(System.IAsyncResult result) {
            base.Channel.EndSetSqlServerInfo(result);
        }
        
        private System.IAsyncResult OnBeginSetSqlServerInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.DbServer serverInfo = ((MonitorAgent.Monitor.Types.DbServer)(inValues[3]));
            return this.BeginSetSqlServerInfo(username, password, computerIdentifier, serverInfo, callback, asyncState);
        }
        
        private object[] OnEndSetSqlServerInfo(System.IAsyncResult result) {
            this.EndSetSqlServerInfo(result);
            return null;
        }
        
        private void OnSetSqlServerInfoCompleted(object state) {
            if ((this.SetSqlServerInfoCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetSqlServerInfoCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSqlServerInfoAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.DbServer serverInfo) {
            this.SetSqlServerInfoAsync(username, password, computerIdentifier, serverInfo, null);
        }
        
        public void SetSqlServerInfoAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.DbServer serverInfo, object userState) {
            if ((this.onBeginSetSqlServerInfoDelegate == null)) {
                this.onBeginSetSqlServerInfoDelegate = new BeginOperationDelegate(this.OnBeginSetSqlServerInfo);
            }
            if ((this.onEndSetSqlServerInfoDelegate == null)) {
                this.onEndSetSqlServerInfoDelegate = new EndOperationDelegate(this.OnEndSetSqlServerInfo);
            }
            if ((this.onSetSqlServerInfoCompletedDelegate == null)) {
                this.onSetSqlServerInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSqlServerInfoCompleted);
            }
            base.InvokeAsync(this.onBeginSetSqlServerInfoDelegate, new object[] {username, password, computerIdentifier, serverInfo}, this.onEndSetSqlServerInfoDelegate, this.onSetSqlServerInfoCompletedDelegate, userState);
        }
        
        public void SetSqlServerDatabases(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.DbDatabases databases) {
            base.Channel.SetSqlServerDatabases(username, password, computerIdentifier, databases);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSqlServerDatabases(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.DbDatabases databases, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSqlServerDatabases(username, password, computerIdentifier, databases, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetSqlServerDatabases(System.IAsyncResult result) {
            base.Channel.EndSetSqlServerDatabases(result);
        }
        
        private System.IAsyncResult OnBeginSetSqlServerDatabases(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.DbDatabases databases = ((MonitorAgent.Monitor.Types.DbDatabases)(inValues[3]));
            return this.BeginSetSqlServerDatabases(username, password, computerIdentifier, databases, callback, asyncState);
        }
        
        private object[] OnEndSetSqlServerDatabases(System.IAsyncResult result) {
            this.EndSetSqlServerDatabases(result);
            return null;
        }
        
        private void OnSetSqlServerDatabasesCompleted(object state) {
            if ((this.SetSqlServerDatabasesCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetSqlServerDatabasesCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSqlServerDatabasesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.DbDatabases databases) {
            this.SetSqlServerDatabasesAsync(username, password, computerIdentifier, databases, null);
        }
        
        public void SetSqlServerDatabasesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.DbDatabases databases, object userState) {
            if ((this.onBeginSetSqlServerDatabasesDelegate == null)) {
                this.onBeginSetSqlServerDatabasesDelegate = new BeginOperationDelegate(this.OnBeginSetSqlServerDatabases);
            }
            if ((this.onEndSetSqlServerDatabasesDelegate == null)) {
                this.onEndSetSqlServerDatabasesDelegate = new EndOperationDelegate(this.OnEndSetSqlServerDatabases);
            }
            if ((this.onSetSqlServerDatabasesCompletedDelegate == null)) {
                this.onSetSqlServerDatabasesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSqlServerDatabasesCompleted);
            }
            base.InvokeAsync(this.onBeginSetSqlServerDatabasesDelegate, new object[] {username, password, computerIdentifier, databases}, this.onEndSetSqlServerDatabasesDelegate, this.onSetSqlServerDatabasesCompletedDelegate, userState);
        }
        
        public void SetSqlServerDatabaseTables(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.DbTables databaseTables) {
            base.Channel.SetSqlServerDatabaseTables(username, password, computerIdentifier, databaseTables);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetSqlServerDatabaseTables(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.DbTables databaseTables, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetSqlServerDatabaseTables(username, password, computerIdentifier, databaseTables, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetSqlServerDatabaseTables(System.IAsyncResult result) {
            base.Channel.EndSetSqlServerDatabaseTables(result);
        }
        
        private System.IAsyncResult OnBeginSetSqlServerDatabaseTables(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.DbTables databaseTables = ((MonitorAgent.Monitor.Types.DbTables)(inValues[3]));
            return this.BeginSetSqlServerDatabaseTables(username, password, computerIdentifier, databaseTables, callback, asyncState);
        }
        
        private object[] OnEndSetSqlServerDatabaseTables(System.IAsyncResult result) {
            this.EndSetSqlServerDatabaseTables(result);
            return null;
        }
        
        private void OnSetSqlServerDatabaseTablesCompleted(object state) {
            if ((this.SetSqlServerDatabaseTablesCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetSqlServerDatabaseTablesCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetSqlServerDatabaseTablesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.DbTables databaseTables) {
            this.SetSqlServerDatabaseTablesAsync(username, password, computerIdentifier, databaseTables, null);
        }
        
        public void SetSqlServerDatabaseTablesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.DbTables databaseTables, object userState) {
            if ((this.onBeginSetSqlServerDatabaseTablesDelegate == null)) {
                this.onBeginSetSqlServerDatabaseTablesDelegate = new BeginOperationDelegate(this.OnBeginSetSqlServerDatabaseTables);
            }
            if ((this.onEndSetSqlServerDatabaseTablesDelegate == null)) {
                this.onEndSetSqlServerDatabaseTablesDelegate = new EndOperationDelegate(this.OnEndSetSqlServerDatabaseTables);
            }
            if ((this.onSetSqlServerDatabaseTablesCompletedDelegate == null)) {
                this.onSetSqlServerDatabaseTablesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetSqlServerDatabaseTablesCompleted);
            }
            base.InvokeAsync(this.onBeginSetSqlServerDatabaseTablesDelegate, new object[] {username, password, computerIdentifier, databaseTables}, this.onEndSetSqlServerDatabaseTablesDelegate, this.onSetSqlServerDatabaseTablesCompletedDelegate, userState);
        }
        
        public void SetTerminalState(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.TerminalState state) {
            base.Channel.SetTerminalState(username, password, computerIdentifier, state);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetTerminalState(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.TerminalState state, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetTerminalState(username, password, computerIdentifier, state, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetTerminalState(System.IAsyncResult result) {
            base.Channel.EndSetTerminalState(result);
        }
        
        private System.IAsyncResult OnBeginSetTerminalState(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.TerminalState state = ((MonitorAgent.Monitor.Types.TerminalState)(inValues[3]));
            return this.BeginSetTerminalState(username, password, computerIdentifier, state, callback, asyncState);
        }
        
        private object[] OnEndSetTerminalState(System.IAsyncResult result) {
            this.EndSetTerminalState(result);
            return null;
        }
        
        private void OnSetTerminalStateCompleted(object state) {
            if ((this.SetTerminalStateCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetTerminalStateCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetTerminalStateAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.TerminalState state) {
            this.SetTerminalStateAsync(username, password, computerIdentifier, state, null);
        }
        
        public void SetTerminalStateAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.TerminalState state, object userState) {
            if ((this.onBeginSetTerminalStateDelegate == null)) {
                this.onBeginSetTerminalStateDelegate = new BeginOperationDelegate(this.OnBeginSetTerminalState);
            }
            if ((this.onEndSetTerminalStateDelegate == null)) {
                this.onEndSetTerminalStateDelegate = new EndOperationDelegate(this.OnEndSetTerminalState);
            }
            if ((this.onSetTerminalStateCompletedDelegate == null)) {
                this.onSetTerminalStateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetTerminalStateCompleted);
            }
            base.InvokeAsync(this.onBeginSetTerminalStateDelegate, new object[] {username, password, computerIdentifier, state}, this.onEndSetTerminalStateDelegate, this.onSetTerminalStateCompletedDelegate, userState);
        }
        
        public void SetPowerShellState(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PowerShellState state) {
            base.Channel.SetPowerShellState(username, password, computerIdentifier, state);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetPowerShellState(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PowerShellState state, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetPowerShellState(username, password, computerIdentifier, state, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetPowerShellState(System.IAsyncResult result) {
            base.Channel.EndSetPowerShellState(result);
        }
        
        private System.IAsyncResult OnBeginSetPowerShellState(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.PowerShellState state = ((MonitorAgent.Monitor.Types.PowerShellState)(inValues[3]));
            return this.BeginSetPowerShellState(username, password, computerIdentifier, state, callback, asyncState);
        }
        
        private object[] OnEndSetPowerShellState(System.IAsyncResult result) {
            this.EndSetPowerShellState(result);
            return null;
        }
        
        private void OnSetPowerShellStateCompleted(object state) {
            if ((this.SetPowerShellStateCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetPowerShellStateCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetPowerShellStateAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PowerShellState state) {
            this.SetPowerShellStateAsync(username, password, computerIdentifier, state, null);
        }
        
        public void SetPowerShellStateAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PowerShellState state, object userState) {
            if ((this.onBeginSetPowerShellStateDelegate == null)) {
                this.onBeginSetPowerShellStateDelegate = new BeginOperationDelegate(this.OnBeginSetPowerShellState);
            }
            if ((this.onEndSetPowerShellStateDelegate == null)) {
                this.onEndSetPowerShellStateDelegate = new EndOperationDelegate(this.OnEndSetPowerShellState);
            }
            if ((this.onSetPowerShellStateCompletedDelegate == null)) {
                this.onSetPowerShellStateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetPowerShellStateCompleted);
            }
            base.InvokeAsync(this.onBeginSetPowerShellStateDelegate, new object[] {username, password, computerIdentifier, state}, this.onEndSetPowerShellStateDelegate, this.onSetPowerShellStateCompletedDelegate, userState);
        }
        
        public void SetEventLogSources(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.EventLogSources eventLogSources) {
            base.Channel.SetEventLogSources(username, password, computerIdentifier, eventLogSources);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetEventLogSources(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.EventLogSources eventLogSources, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetEventLogSources(username, password, computerIdentifier, eventLogSources, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetEventLogSources(System.IAsyncResult result) {
            base.Channel.EndSetEventLogSources(result);
        }
        
        private System.IAsyncResult OnBeginSetEventLogSources(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.EventLogSources eventLogSources = ((MonitorAgent.Monitor.Types.EventLogSources)(inValues[3]));
            return this.BeginSetEventLogSources(username, password, computerIdentifier, eventLogSources, callback, asyncState);
        }
        
        private object[] OnEndSetEventLogSources(System.IAsyncResult result) {
            this.EndSetEventLogSources(result);
            return null;
        }
        
        private void OnSetEventLogSourcesCompleted(object state) {
            if ((this.SetEventLogSourcesCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetEventLogSourcesCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetEventLogSourcesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.EventLogSources eventLogSources) {
            this.SetEventLogSourcesAsync(username, password, computerIdentifier, eventLogSources, null);
        }
        
        public void SetEventLogSourcesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.EventLogSources eventLogSources, object userState) {
            if ((this.onBeginSetEventLogSourcesDelegate == null)) {
                this.onBeginSetEventLogSourcesDelegate = new BeginOperationDelegate(this.OnBeginSetEventLogSources);
            }
            if ((this.onEndSetEventLogSourcesDelegate == null)) {
                this.onEndSetEventLogSourcesDelegate = new EndOperationDelegate(this.OnEndSetEventLogSources);
            }
            if ((this.onSetEventLogSourcesCompletedDelegate == null)) {
                this.onSetEventLogSourcesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetEventLogSourcesCompleted);
            }
            base.InvokeAsync(this.onBeginSetEventLogSourcesDelegate, new object[] {username, password, computerIdentifier, eventLogSources}, this.onEndSetEventLogSourcesDelegate, this.onSetEventLogSourcesCompletedDelegate, userState);
        }
        
        public void SetEventLogItems(string username, string password, string computerIdentifier, string deviceIdentifier, string eventLogSourceIdentifier, int fromIndex, MonitorAgent.Monitor.Types.EventLogItem[] eventLogItems) {
            base.Channel.SetEventLogItems(username, password, computerIdentifier, deviceIdentifier, eventLogSourceIdentifier, fromIndex, eventLogItems);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetEventLogItems(string username, string password, string computerIdentifier, string deviceIdentifier, string eventLogSourceIdentifier, int fromIndex, MonitorAgent.Monitor.Types.EventLogItem[] eventLogItems, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetEventLogItems(username, password, computerIdentifier, deviceIdentifier, eventLogSourceIdentifier, fromIndex, eventLogItems, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetEventLogItems(System.IAsyncResult result) {
            base.Channel.EndSetEventLogItems(result);
        }
        
        private System.IAsyncResult OnBeginSetEventLogItems(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            string deviceIdentifier = ((string)(inValues[3]));
            string eventLogSourceIdentifier = ((string)(inValues[4]));
            int fromIndex = ((int)(inValues[5]));
            MonitorAgent.Monitor.Types.EventLogItem[] eventLogItems = ((MonitorAgent.Monitor.Types.EventLogItem[])(inValues[6]));
            return this.BeginSetEventLogItems(username, password, computerIdentifier, deviceIdentifier, eventLogSourceIdentifier, fromIndex, eventLogItems, callback, asyncState);
        }
        
        private object[] OnEndSetEventLogItems(System.IAsyncResult result) {
            this.EndSetEventLogItems(result);
            return null;
        }
        
        private void OnSetEventLogItemsCompleted(object state) {
            if ((this.SetEventLogItemsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetEventLogItemsCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetEventLogItemsAsync(string username, string password, string computerIdentifier, string deviceIdentifier, string eventLogSourceIdentifier, int fromIndex, MonitorAgent.Monitor.Types.EventLogItem[] eventLogItems) {
            this.SetEventLogItemsAsync(username, password, computerIdentifier, deviceIdentifier, eventLogSourceIdentifier, fromIndex, eventLogItems, null);
        }
        
        public void SetEventLogItemsAsync(string username, string password, string computerIdentifier, string deviceIdentifier, string eventLogSourceIdentifier, int fromIndex, MonitorAgent.Monitor.Types.EventLogItem[] eventLogItems, object userState) {
            if ((this.onBeginSetEventLogItemsDelegate == null)) {
                this.onBeginSetEventLogItemsDelegate = new BeginOperationDelegate(this.OnBeginSetEventLogItems);
            }
            if ((this.onEndSetEventLogItemsDelegate == null)) {
                this.onEndSetEventLogItemsDelegate = new EndOperationDelegate(this.OnEndSetEventLogItems);
            }
            if ((this.onSetEventLogItemsCompletedDelegate == null)) {
                this.onSetEventLogItemsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetEventLogItemsCompleted);
            }
            base.InvokeAsync(this.onBeginSetEventLogItemsDelegate, new object[] {username, password, computerIdentifier, deviceIdentifier, eventLogSourceIdentifier, fromIndex, eventLogItems}, this.onEndSetEventLogItemsDelegate, this.onSetEventLogItemsCompletedDelegate, userState);
        }
        
        public void SetEventLogItemsByType(string username, string password, string computerIdentifier, string deviceIdentifier, string eventLogSourceIdentifier, int fromIndex, bool includeErrors, bool includeWarnings, bool includeInformations, MonitorAgent.Monitor.Types.EventLogItem[] eventLogItems) {
            base.Channel.SetEventLogItemsByType(username, password, computerIdentifier, deviceIdentifier, eventLogSourceIdentifier, fromIndex, includeErrors, includeWarnings, includeInformations, eventLogItems);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetEventLogItemsByType(string username, string password, string computerIdentifier, string deviceIdentifier, string eventLogSourceIdentifier, int fromIndex, bool includeErrors, bool includeWarnings, bool includeInformations, MonitorAgent.Monitor.Types.EventLogItem[] eventLogItems, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetEventLogItemsByType(username, password, computerIdentifier, deviceIdentifier, eventLogSourceIdentifier, fromIndex, includeErrors, includeWarnings, includeInformations, eventLogItems, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetEventLogItemsByType(System.IAsyncResult result) {
            base.Channel.EndSetEventLogItemsByType(result);
        }
        
        private System.IAsyncResult OnBeginSetEventLogItemsByType(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            string deviceIdentifier = ((string)(inValues[3]));
            string eventLogSourceIdentifier = ((string)(inValues[4]));
            int fromIndex = ((int)(inValues[5]));
            bool includeErrors = ((bool)(inValues[6]));
            bool includeWarnings = ((bool)(inValues[7]));
            bool includeInformations = ((bool)(inValues[8]));
            MonitorAgent.Monitor.Types.EventLogItem[] eventLogItems = ((MonitorAgent.Monitor.Types.EventLogItem[])(inValues[9]));
            return this.BeginSetEventLogItemsByType(username, password, computerIdentifier, deviceIdentifier, eventLogSourceIdentifier, fromIndex, includeErrors, includeWarnings, includeInformations, eventLogItems, callback, asyncState);
        }
        
        private object[] OnEndSetEventLogItemsByType(System.IAsyncResult result) {
            this.EndSetEventLogItemsByType(result);
            return null;
        }
        
        private void OnSetEventLogItemsByTypeCompleted(object state) {
            if ((this.SetEventLogItemsByTypeCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetEventLogItemsByTypeCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetEventLogItemsByTypeAsync(string username, string password, string computerIdentifier, string deviceIdentifier, string eventLogSourceIdentifier, int fromIndex, bool includeErrors, bool includeWarnings, bool includeInformations, MonitorAgent.Monitor.Types.EventLogItem[] eventLogItems) {
            this.SetEventLogItemsByTypeAsync(username, password, computerIdentifier, deviceIdentifier, eventLogSourceIdentifier, fromIndex, includeErrors, includeWarnings, includeInformations, eventLogItems, null);
        }
        
        public void SetEventLogItemsByTypeAsync(string username, string password, string computerIdentifier, string deviceIdentifier, string eventLogSourceIdentifier, int fromIndex, bool includeErrors, bool includeWarnings, bool includeInformations, MonitorAgent.Monitor.Types.EventLogItem[] eventLogItems, object userState) {
            if ((this.onBeginSetEventLogItemsByTypeDelegate == null)) {
                this.onBeginSetEventLogItemsByTypeDelegate = new BeginOperationDelegate(this.OnBeginSetEventLogItemsByType);
            }
            if ((this.onEndSetEventLogItemsByTypeDelegate == null)) {
                this.onEndSetEventLogItemsByTypeDelegate = new EndOperationDelegate(this.OnEndSetEventLogItemsByType);
            }
            if ((this.onSetEventLogItemsByTypeCompletedDelegate == null)) {
                this.onSetEventLogItemsByTypeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetEventLogItemsByTypeCompleted);
            }
            base.InvokeAsync(this.onBeginSetEventLogItemsByTypeDelegate, new object[] {username, password, computerIdentifier, deviceIdentifier, eventLogSourceIdentifier, fromIndex, includeErrors, includeWarnings, includeInformations, eventLogItems}, this.onEndSetEventLogItemsByTypeDelegate, this.onSetEventLogItemsByTypeCompletedDelegate, userState);
        }
        
        public void SetEventLogItemDetails(string username, string password, string computerIdentifier, string deviceIdentifier, string eventLogSourceIdentifier, int index, MonitorAgent.Monitor.Types.EventLogItemDetails eventLogItemDetails) {
            base.Channel.SetEventLogItemDetails(username, password, computerIdentifier, deviceIdentifier, eventLogSourceIdentifier, index, eventLogItemDetails);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetEventLogItemDetails(string username, string password, string computerIdentifier, string deviceIdentifier, string eventLogSourceIdentifier, int index, MonitorAgent.Monitor.Types.EventLogItemDetails eventLogItemDetails, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetEventLogItemDetails(username, password, computerIdentifier, deviceIdentifier, eventLogSourceIdentifier, index, eventLogItemDetails, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetEventLogItemDetails(System.IAsyncResult result) {
            base.Channel.EndSetEventLogItemDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetEventLogItemDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            string deviceIdentifier = ((string)(inValues[3]));
            string eventLogSourceIdentifier = ((string)(inValues[4]));
            int index = ((int)(inValues[5]));
            MonitorAgent.Monitor.Types.EventLogItemDetails eventLogItemDetails = ((MonitorAgent.Monitor.Types.EventLogItemDetails)(inValues[6]));
            return this.BeginSetEventLogItemDetails(username, password, computerIdentifier, deviceIdentifier, eventLogSourceIdentifier, index, eventLogItemDetails, callback, asyncState);
        }
        
        private object[] OnEndSetEventLogItemDetails(System.IAsyncResult result) {
            this.EndSetEventLogItemDetails(result);
            return null;
        }
        
        private void OnSetEventLogItemDetailsCompleted(object state) {
            if ((this.SetEventLogItemDetailsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetEventLogItemDetailsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetEventLogItemDetailsAsync(string username, string password, string computerIdentifier, string deviceIdentifier, string eventLogSourceIdentifier, int index, MonitorAgent.Monitor.Types.EventLogItemDetails eventLogItemDetails) {
            this.SetEventLogItemDetailsAsync(username, password, computerIdentifier, deviceIdentifier, eventLogSourceIdentifier, index, eventLogItemDetails, null);
        }
        
        public void SetEventLogItemDetailsAsync(string username, string password, string computerIdentifier, string deviceIdentifier, string eventLogSourceIdentifier, int index, MonitorAgent.Monitor.Types.EventLogItemDetails eventLogItemDetails, object userState) {
            if ((this.onBeginSetEventLogItemDetailsDelegate == null)) {
                this.onBeginSetEventLogItemDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetEventLogItemDetails);
            }
            if ((this.onEndSetEventLogItemDetailsDelegate == null)) {
                this.onEndSetEventLogItemDetailsDelegate = new EndOperationDelegate(this.OnEndSetEventLogItemDetails);
            }
            if ((this.onSetEventLogItemDetailsCompletedDelegate == null)) {
                this.onSetEventLogItemDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetEventLogItemDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetEventLogItemDetailsDelegate, new object[] {username, password, computerIdentifier, deviceIdentifier, eventLogSourceIdentifier, index, eventLogItemDetails}, this.onEndSetEventLogItemDetailsDelegate, this.onSetEventLogItemDetailsCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.ServiceUpdateInfo CheckForUpdate(int computerType, string currentVersion) {
            return base.Channel.CheckForUpdate(computerType, currentVersion);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCheckForUpdate(int computerType, string currentVersion, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCheckForUpdate(computerType, currentVersion, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.ServiceUpdateInfo EndCheckForUpdate(System.IAsyncResult result) {
            return base.Channel.EndCheckForUpdate(result);
        }
        
        private System.IAsyncResult OnBeginCheckForUpdate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int computerType = ((int)(inValues[0]));
            string currentVersion = ((string)(inValues[1]));
            return this.BeginCheckForUpdate(computerType, currentVersion, callback, asyncState);
        }
        
        private object[] OnEndCheckForUpdate(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.ServiceUpdateInfo retVal = this.EndCheckForUpdate(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCheckForUpdateCompleted(object state) {
            if ((this.CheckForUpdateCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CheckForUpdateCompleted(this, new CheckForUpdateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CheckForUpdateAsync(int computerType, string currentVersion) {
            this.CheckForUpdateAsync(computerType, currentVersion, null);
        }
        
        public void CheckForUpdateAsync(int computerType, string currentVersion, object userState) {
            if ((this.onBeginCheckForUpdateDelegate == null)) {
                this.onBeginCheckForUpdateDelegate = new BeginOperationDelegate(this.OnBeginCheckForUpdate);
            }
            if ((this.onEndCheckForUpdateDelegate == null)) {
                this.onEndCheckForUpdateDelegate = new EndOperationDelegate(this.OnEndCheckForUpdate);
            }
            if ((this.onCheckForUpdateCompletedDelegate == null)) {
                this.onCheckForUpdateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCheckForUpdateCompleted);
            }
            base.InvokeAsync(this.onBeginCheckForUpdateDelegate, new object[] {computerType, currentVersion}, this.onEndCheckForUpdateDelegate, this.onCheckForUpdateCompletedDelegate, userState);
        }
        
        public void SetCPUHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CPUHistory cpuHistory) {
            base.Channel.SetCPUHistory(username, password, computerIdentifier, cpuHistory);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetCPUHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CPUHistory cpuHistory, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetCPUHistory(username, password, computerIdentifier, cpuHistory, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetCPUHistory(System.IAsyncResult result) {
            base.Channel.EndSetCPUHistory(result);
        }
        
        private System.IAsyncResult OnBeginSetCPUHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.CPUHistory cpuHistory = ((MonitorAgent.Monitor.Types.CPUHistory)(inValues[3]));
            return this.BeginSetCPUHistory(username, password, computerIdentifier, cpuHistory, callback, asyncState);
        }
        
        private object[] OnEndSetCPUHistory(System.IAsyncResult result) {
            this.EndSetCPUHistory(result);
            return null;
        }
        
        private void OnSetCPUHistoryCompleted(object state) {
            if ((this.SetCPUHistoryCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetCPUHistoryCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetCPUHistoryAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CPUHistory cpuHistory) {
            this.SetCPUHistoryAsync(username, password, computerIdentifier, cpuHistory, null);
        }
        
        public void SetCPUHistoryAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CPUHistory cpuHistory, object userState) {
            if ((this.onBeginSetCPUHistoryDelegate == null)) {
                this.onBeginSetCPUHistoryDelegate = new BeginOperationDelegate(this.OnBeginSetCPUHistory);
            }
            if ((this.onEndSetCPUHistoryDelegate == null)) {
                this.onEndSetCPUHistoryDelegate = new EndOperationDelegate(this.OnEndSetCPUHistory);
            }
            if ((this.onSetCPUHistoryCompletedDelegate == null)) {
                this.onSetCPUHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetCPUHistoryCompleted);
            }
            base.InvokeAsync(this.onBeginSetCPUHistoryDelegate, new object[] {username, password, computerIdentifier, cpuHistory}, this.onEndSetCPUHistoryDelegate, this.onSetCPUHistoryCompletedDelegate, userState);
        }
        
        public void SetMemoryHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.MemoryHistory memoryHistory) {
            base.Channel.SetMemoryHistory(username, password, computerIdentifier, memoryHistory);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetMemoryHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.MemoryHistory memoryHistory, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetMemoryHistory(username, password, computerIdentifier, memoryHistory, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetMemoryHistory(System.IAsyncResult result) {
            base.Channel.EndSetMemoryHistory(result);
        }
        
        private System.IAsyncResult OnBeginSetMemoryHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.MemoryHistory memoryHistory = ((MonitorAgent.Monitor.Types.MemoryHistory)(inValues[3]));
            return this.BeginSetMemoryHistory(username, password, computerIdentifier, memoryHistory, callback, asyncState);
        }
        
        private object[] OnEndSetMemoryHistory(System.IAsyncResult result) {
            this.EndSetMemoryHistory(result);
            return null;
        }
        
        private void OnSetMemoryHistoryCompleted(object state) {
            if ((this.SetMemoryHistoryCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetMemoryHistoryCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetMemoryHistoryAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.MemoryHistory memoryHistory) {
            this.SetMemoryHistoryAsync(username, password, computerIdentifier, memoryHistory, null);
        }
        
        public void SetMemoryHistoryAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.MemoryHistory memoryHistory, object userState) {
            if ((this.onBeginSetMemoryHistoryDelegate == null)) {
                this.onBeginSetMemoryHistoryDelegate = new BeginOperationDelegate(this.OnBeginSetMemoryHistory);
            }
            if ((this.onEndSetMemoryHistoryDelegate == null)) {
                this.onEndSetMemoryHistoryDelegate = new EndOperationDelegate(this.OnEndSetMemoryHistory);
            }
            if ((this.onSetMemoryHistoryCompletedDelegate == null)) {
                this.onSetMemoryHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetMemoryHistoryCompleted);
            }
            base.InvokeAsync(this.onBeginSetMemoryHistoryDelegate, new object[] {username, password, computerIdentifier, memoryHistory}, this.onEndSetMemoryHistoryDelegate, this.onSetMemoryHistoryCompletedDelegate, userState);
        }
        
        public void SetNetworkHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.NetworkHistory networkHistory) {
            base.Channel.SetNetworkHistory(username, password, computerIdentifier, networkHistory);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetNetworkHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.NetworkHistory networkHistory, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetNetworkHistory(username, password, computerIdentifier, networkHistory, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetNetworkHistory(System.IAsyncResult result) {
            base.Channel.EndSetNetworkHistory(result);
        }
        
        private System.IAsyncResult OnBeginSetNetworkHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.NetworkHistory networkHistory = ((MonitorAgent.Monitor.Types.NetworkHistory)(inValues[3]));
            return this.BeginSetNetworkHistory(username, password, computerIdentifier, networkHistory, callback, asyncState);
        }
        
        private object[] OnEndSetNetworkHistory(System.IAsyncResult result) {
            this.EndSetNetworkHistory(result);
            return null;
        }
        
        private void OnSetNetworkHistoryCompleted(object state) {
            if ((this.SetNetworkHistoryCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetNetworkHistoryCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetNetworkHistoryAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.NetworkHistory networkHistory) {
            this.SetNetworkHistoryAsync(username, password, computerIdentifier, networkHistory, null);
        }
        
        public void SetNetworkHistoryAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.NetworkHistory networkHistory, object userState) {
            if ((this.onBeginSetNetworkHistoryDelegate == null)) {
                this.onBeginSetNetworkHistoryDelegate = new BeginOperationDelegate(this.OnBeginSetNetworkHistory);
            }
            if ((this.onEndSetNetworkHistoryDelegate == null)) {
                this.onEndSetNetworkHistoryDelegate = new EndOperationDelegate(this.OnEndSetNetworkHistory);
            }
            if ((this.onSetNetworkHistoryCompletedDelegate == null)) {
                this.onSetNetworkHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetNetworkHistoryCompleted);
            }
            base.InvokeAsync(this.onBeginSetNetworkHistoryDelegate, new object[] {username, password, computerIdentifier, networkHistory}, this.onEndSetNetworkHistoryDelegate, this.onSetNetworkHistoryCompletedDelegate, userState);
        }
        
        public void SetPingHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PingHistory pingHistory) {
            base.Channel.SetPingHistory(username, password, computerIdentifier, pingHistory);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetPingHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PingHistory pingHistory, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetPingHistory(username, password, computerIdentifier, pingHistory, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetPingHistory(System.IAsyncResult result) {
            base.Channel.EndSetPingHistory(result);
        }
        
        private System.IAsyncResult OnBeginSetPingHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.PingHistory pingHistory = ((MonitorAgent.Monitor.Types.PingHistory)(inValues[3]));
            return this.BeginSetPingHistory(username, password, computerIdentifier, pingHistory, callback, asyncState);
        }
        
        private object[] OnEndSetPingHistory(System.IAsyncResult result) {
            this.EndSetPingHistory(result);
            return null;
        }
        
        private void OnSetPingHistoryCompleted(object state) {
            if ((this.SetPingHistoryCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetPingHistoryCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetPingHistoryAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PingHistory pingHistory) {
            this.SetPingHistoryAsync(username, password, computerIdentifier, pingHistory, null);
        }
        
        public void SetPingHistoryAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PingHistory pingHistory, object userState) {
            if ((this.onBeginSetPingHistoryDelegate == null)) {
                this.onBeginSetPingHistoryDelegate = new BeginOperationDelegate(this.OnBeginSetPingHistory);
            }
            if ((this.onEndSetPingHistoryDelegate == null)) {
                this.onEndSetPingHistoryDelegate = new EndOperationDelegate(this.OnEndSetPingHistory);
            }
            if ((this.onSetPingHistoryCompletedDelegate == null)) {
                this.onSetPingHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetPingHistoryCompleted);
            }
            base.InvokeAsync(this.onBeginSetPingHistoryDelegate, new object[] {username, password, computerIdentifier, pingHistory}, this.onEndSetPingHistoryDelegate, this.onSetPingHistoryCompletedDelegate, userState);
        }
        
        public void SetTemperatureHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.TemperatureHistory temperatureHistory) {
            base.Channel.SetTemperatureHistory(username, password, computerIdentifier, temperatureHistory);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetTemperatureHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.TemperatureHistory temperatureHistory, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetTemperatureHistory(username, password, computerIdentifier, temperatureHistory, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetTemperatureHistory(System.IAsyncResult result) {
            base.Channel.EndSetTemperatureHistory(result);
        }
        
        private System.IAsyncResult OnBeginSetTemperatureHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.TemperatureHistory temperatureHistory = ((MonitorAgent.Monitor.Types.TemperatureHistory)(inValues[3]));
            return this.BeginSetTemperatureHistory(username, password, computerIdentifier, temperatureHistory, callback, asyncState);
        }
        
        private object[] OnEndSetTemperatureHistory(System.IAsyncResult result) {
            this.EndSetTemperatureHistory(result);
            return null;
        }
        
        private void OnSetTemperatureHistoryCompleted(object state) {
            if ((this.SetTemperatureHistoryCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetTemperatureHistoryCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetTemperatureHistoryAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.TemperatureHistory temperatureHistory) {
            this.SetTemperatureHistoryAsync(username, password, computerIdentifier, temperatureHistory, null);
        }
        
        public void SetTemperatureHistoryAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.TemperatureHistory temperatureHistory, object userState) {
            if ((this.onBeginSetTemperatureHistoryDelegate == null)) {
                this.onBeginSetTemperatureHistoryDelegate = new BeginOperationDelegate(this.OnBeginSetTemperatureHistory);
            }
            if ((this.onEndSetTemperatureHistoryDelegate == null)) {
                this.onEndSetTemperatureHistoryDelegate = new EndOperationDelegate(this.OnEndSetTemperatureHistory);
            }
            if ((this.onSetTemperatureHistoryCompletedDelegate == null)) {
                this.onSetTemperatureHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetTemperatureHistoryCompleted);
            }
            base.InvokeAsync(this.onBeginSetTemperatureHistoryDelegate, new object[] {username, password, computerIdentifier, temperatureHistory}, this.onEndSetTemperatureHistoryDelegate, this.onSetTemperatureHistoryCompletedDelegate, userState);
        }
        
        public void SetFanHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FanHistory fanHistory) {
            base.Channel.SetFanHistory(username, password, computerIdentifier, fanHistory);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetFanHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FanHistory fanHistory, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetFanHistory(username, password, computerIdentifier, fanHistory, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetFanHistory(System.IAsyncResult result) {
            base.Channel.EndSetFanHistory(result);
        }
        
        private System.IAsyncResult OnBeginSetFanHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.FanHistory fanHistory = ((MonitorAgent.Monitor.Types.FanHistory)(inValues[3]));
            return this.BeginSetFanHistory(username, password, computerIdentifier, fanHistory, callback, asyncState);
        }
        
        private object[] OnEndSetFanHistory(System.IAsyncResult result) {
            this.EndSetFanHistory(result);
            return null;
        }
        
        private void OnSetFanHistoryCompleted(object state) {
            if ((this.SetFanHistoryCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetFanHistoryCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetFanHistoryAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FanHistory fanHistory) {
            this.SetFanHistoryAsync(username, password, computerIdentifier, fanHistory, null);
        }
        
        public void SetFanHistoryAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FanHistory fanHistory, object userState) {
            if ((this.onBeginSetFanHistoryDelegate == null)) {
                this.onBeginSetFanHistoryDelegate = new BeginOperationDelegate(this.OnBeginSetFanHistory);
            }
            if ((this.onEndSetFanHistoryDelegate == null)) {
                this.onEndSetFanHistoryDelegate = new EndOperationDelegate(this.OnEndSetFanHistory);
            }
            if ((this.onSetFanHistoryCompletedDelegate == null)) {
                this.onSetFanHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetFanHistoryCompleted);
            }
            base.InvokeAsync(this.onBeginSetFanHistoryDelegate, new object[] {username, password, computerIdentifier, fanHistory}, this.onEndSetFanHistoryDelegate, this.onSetFanHistoryCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.AssociatedAccount[] GetAssociatedAccounts(string username, string password) {
            return base.Channel.GetAssociatedAccounts(username, password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAssociatedAccounts(string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAssociatedAccounts(username, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.AssociatedAccount[] EndGetAssociatedAccounts(System.IAsyncResult result) {
            return base.Channel.EndGetAssociatedAccounts(result);
        }
        
        private System.IAsyncResult OnBeginGetAssociatedAccounts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return this.BeginGetAssociatedAccounts(username, password, callback, asyncState);
        }
        
        private object[] OnEndGetAssociatedAccounts(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.AssociatedAccount[] retVal = this.EndGetAssociatedAccounts(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAssociatedAccountsCompleted(object state) {
            if ((this.GetAssociatedAccountsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetAssociatedAccountsCompleted(this, new GetAssociatedAccountsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAssociatedAccountsAsync(string username, string password) {
            this.GetAssociatedAccountsAsync(username, password, null);
        }
        
        public void GetAssociatedAccountsAsync(string username, string password, object userState) {
            if ((this.onBeginGetAssociatedAccountsDelegate == null)) {
                this.onBeginGetAssociatedAccountsDelegate = new BeginOperationDelegate(this.OnBeginGetAssociatedAccounts);
            }
            if ((this.onEndGetAssociatedAccountsDelegate == null)) {
                this.onEndGetAssociatedAccountsDelegate = new EndOperationDelegate(this.OnEndGetAssociatedAccounts);
            }
            if ((this.onGetAssociatedAccountsCompletedDelegate == null)) {
                this.onGetAssociatedAccountsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAssociatedAccountsCompleted);
            }
            base.InvokeAsync(this.onBeginGetAssociatedAccountsDelegate, new object[] {username, password}, this.onEndGetAssociatedAccountsDelegate, this.onGetAssociatedAccountsCompletedDelegate, userState);
        }
        
        public bool SetAssociatedAccounts(string username, string password, MonitorAgent.Monitor.Types.AssociatedAccount[] associatedAccounts) {
            return base.Channel.SetAssociatedAccounts(username, password, associatedAccounts);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetAssociatedAccounts(string username, string password, MonitorAgent.Monitor.Types.AssociatedAccount[] associatedAccounts, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetAssociatedAccounts(username, password, associatedAccounts, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSetAssociatedAccounts(System.IAsyncResult result) {
            return base.Channel.EndSetAssociatedAccounts(result);
        }
        
        private System.IAsyncResult OnBeginSetAssociatedAccounts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            MonitorAgent.Monitor.Types.AssociatedAccount[] associatedAccounts = ((MonitorAgent.Monitor.Types.AssociatedAccount[])(inValues[2]));
            return this.BeginSetAssociatedAccounts(username, password, associatedAccounts, callback, asyncState);
        }
        
        private object[] OnEndSetAssociatedAccounts(System.IAsyncResult result) {
            bool retVal = this.EndSetAssociatedAccounts(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSetAssociatedAccountsCompleted(object state) {
            if ((this.SetAssociatedAccountsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetAssociatedAccountsCompleted(this, new SetAssociatedAccountsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetAssociatedAccountsAsync(string username, string password, MonitorAgent.Monitor.Types.AssociatedAccount[] associatedAccounts) {
            this.SetAssociatedAccountsAsync(username, password, associatedAccounts, null);
        }
        
        public void SetAssociatedAccountsAsync(string username, string password, MonitorAgent.Monitor.Types.AssociatedAccount[] associatedAccounts, object userState) {
            if ((this.onBeginSetAssociatedAccountsDelegate == null)) {
                this.onBeginSetAssociatedAccountsDelegate = new BeginOperationDelegate(this.OnBeginSetAssociatedAccounts);
            }
            if ((this.onEndSetAssociatedAccountsDelegate == null)) {
                this.onEndSetAssociatedAccountsDelegate = new EndOperationDelegate(this.OnEndSetAssociatedAccounts);
            }
            if ((this.onSetAssociatedAccountsCompletedDelegate == null)) {
                this.onSetAssociatedAccountsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetAssociatedAccountsCompleted);
            }
            base.InvokeAsync(this.onBeginSetAssociatedAccountsDelegate, new object[] {username, password, associatedAccounts}, this.onEndSetAssociatedAccountsDelegate, this.onSetAssociatedAccountsCompletedDelegate, userState);
        }
        
        public bool SendPasswordResetCode(string username, string emailAddress, string computerIdentifier, string requestCode) {
            return base.Channel.SendPasswordResetCode(username, emailAddress, computerIdentifier, requestCode);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendPasswordResetCode(string username, string emailAddress, string computerIdentifier, string requestCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendPasswordResetCode(username, emailAddress, computerIdentifier, requestCode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSendPasswordResetCode(System.IAsyncResult result) {
            return base.Channel.EndSendPasswordResetCode(result);
        }
        
        private System.IAsyncResult OnBeginSendPasswordResetCode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string emailAddress = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            string requestCode = ((string)(inValues[3]));
            return this.BeginSendPasswordResetCode(username, emailAddress, computerIdentifier, requestCode, callback, asyncState);
        }
        
        private object[] OnEndSendPasswordResetCode(System.IAsyncResult result) {
            bool retVal = this.EndSendPasswordResetCode(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSendPasswordResetCodeCompleted(object state) {
            if ((this.SendPasswordResetCodeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SendPasswordResetCodeCompleted(this, new SendPasswordResetCodeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SendPasswordResetCodeAsync(string username, string emailAddress, string computerIdentifier, string requestCode) {
            this.SendPasswordResetCodeAsync(username, emailAddress, computerIdentifier, requestCode, null);
        }
        
        public void SendPasswordResetCodeAsync(string username, string emailAddress, string computerIdentifier, string requestCode, object userState) {
            if ((this.onBeginSendPasswordResetCodeDelegate == null)) {
                this.onBeginSendPasswordResetCodeDelegate = new BeginOperationDelegate(this.OnBeginSendPasswordResetCode);
            }
            if ((this.onEndSendPasswordResetCodeDelegate == null)) {
                this.onEndSendPasswordResetCodeDelegate = new EndOperationDelegate(this.OnEndSendPasswordResetCode);
            }
            if ((this.onSendPasswordResetCodeCompletedDelegate == null)) {
                this.onSendPasswordResetCodeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendPasswordResetCodeCompleted);
            }
            base.InvokeAsync(this.onBeginSendPasswordResetCodeDelegate, new object[] {username, emailAddress, computerIdentifier, requestCode}, this.onEndSendPasswordResetCodeDelegate, this.onSendPasswordResetCodeCompletedDelegate, userState);
        }
        
        public bool ResetPassword(string username, string resetCode, string computerIdentifier, string newPassword) {
            return base.Channel.ResetPassword(username, resetCode, computerIdentifier, newPassword);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginResetPassword(string username, string resetCode, string computerIdentifier, string newPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginResetPassword(username, resetCode, computerIdentifier, newPassword, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndResetPassword(System.IAsyncResult result) {
            return base.Channel.EndResetPassword(result);
        }
        
        private System.IAsyncResult OnBeginResetPassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string resetCode = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            string newPassword = ((string)(inValues[3]));
            return this.BeginResetPassword(username, resetCode, computerIdentifier, newPassword, callback, asyncState);
        }
        
        private object[] OnEndResetPassword(System.IAsyncResult result) {
            bool retVal = this.EndResetPassword(result);
            return new object[] {
                    retVal};
        }
        
        private void OnResetPasswordCompleted(object state) {
            if ((this.ResetPasswordCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ResetPasswordCompleted(this, new ResetPasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ResetPasswordAsync(string username, string resetCode, string computerIdentifier, string newPassword) {
            this.ResetPasswordAsync(username, resetCode, computerIdentifier, newPassword, null);
        }
        
        public void ResetPasswordAsync(string username, string resetCode, string computerIdentifier, string newPassword, object userState) {
            if ((this.onBeginResetPasswordDelegate == null)) {
                this.onBeginResetPasswordDelegate = new BeginOperationDelegate(this.OnBeginResetPassword);
            }
            if ((this.onEndResetPasswordDelegate == null)) {
                this.onEndResetPasswordDelegate = new EndOperationDelegate(this.OnEndResetPassword);
            }
            if ((this.onResetPasswordCompletedDelegate == null)) {
                this.onResetPasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnResetPasswordCompleted);
            }
            base.InvokeAsync(this.onBeginResetPasswordDelegate, new object[] {username, resetCode, computerIdentifier, newPassword}, this.onEndResetPasswordDelegate, this.onResetPasswordCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.FeatureType[] HasFeatures(MonitorAgent.Monitor.Types.FeatureType[] features) {
            return base.Channel.HasFeatures(features);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginHasFeatures(MonitorAgent.Monitor.Types.FeatureType[] features, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginHasFeatures(features, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.FeatureType[] EndHasFeatures(System.IAsyncResult result) {
            return base.Channel.EndHasFeatures(result);
        }
        
        private System.IAsyncResult OnBeginHasFeatures(object[] inValues, System.AsyncCallback callback, object asyncState) {
            MonitorAgent.Monitor.Types.FeatureType[] features = ((MonitorAgent.Monitor.Types.FeatureType[])(inValues[0]));
            return this.BeginHasFeatures(features, callback, asyncState);
        }
        
        private object[] OnEndHasFeatures(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.FeatureType[] retVal = this.EndHasFeatures(result);
            return new object[] {
                    retVal};
        }
        
        private void OnHasFeaturesCompleted(object state) {
            if ((this.HasFeaturesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.HasFeaturesCompleted(this, new HasFeaturesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void HasFeaturesAsync(MonitorAgent.Monitor.Types.FeatureType[] features) {
            this.HasFeaturesAsync(features, null);
        }
        
        public void HasFeaturesAsync(MonitorAgent.Monitor.Types.FeatureType[] features, object userState) {
            if ((this.onBeginHasFeaturesDelegate == null)) {
                this.onBeginHasFeaturesDelegate = new BeginOperationDelegate(this.OnBeginHasFeatures);
            }
            if ((this.onEndHasFeaturesDelegate == null)) {
                this.onEndHasFeaturesDelegate = new EndOperationDelegate(this.OnEndHasFeatures);
            }
            if ((this.onHasFeaturesCompletedDelegate == null)) {
                this.onHasFeaturesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnHasFeaturesCompleted);
            }
            base.InvokeAsync(this.onBeginHasFeaturesDelegate, new object[] {features}, this.onEndHasFeaturesDelegate, this.onHasFeaturesCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.ServerInfo GetServerInfo() {
            return base.Channel.GetServerInfo();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetServerInfo(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetServerInfo(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.ServerInfo EndGetServerInfo(System.IAsyncResult result) {
            return base.Channel.EndGetServerInfo(result);
        }
        
        private System.IAsyncResult OnBeginGetServerInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginGetServerInfo(callback, asyncState);
        }
        
        private object[] OnEndGetServerInfo(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.ServerInfo retVal = this.EndGetServerInfo(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetServerInfoCompleted(object state) {
            if ((this.GetServerInfoCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetServerInfoCompleted(this, new GetServerInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetServerInfoAsync() {
            this.GetServerInfoAsync(null);
        }
        
        public void GetServerInfoAsync(object userState) {
            if ((this.onBeginGetServerInfoDelegate == null)) {
                this.onBeginGetServerInfoDelegate = new BeginOperationDelegate(this.OnBeginGetServerInfo);
            }
            if ((this.onEndGetServerInfoDelegate == null)) {
                this.onEndGetServerInfoDelegate = new EndOperationDelegate(this.OnEndGetServerInfo);
            }
            if ((this.onGetServerInfoCompletedDelegate == null)) {
                this.onGetServerInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServerInfoCompleted);
            }
            base.InvokeAsync(this.onBeginGetServerInfoDelegate, new object[] {}, this.onEndGetServerInfoDelegate, this.onGetServerInfoCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.ServerInfo GetServerInfoForAccount(string username, string password) {
            return base.Channel.GetServerInfoForAccount(username, password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetServerInfoForAccount(string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetServerInfoForAccount(username, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.ServerInfo EndGetServerInfoForAccount(System.IAsyncResult result) {
            return base.Channel.EndGetServerInfoForAccount(result);
        }
        
        private System.IAsyncResult OnBeginGetServerInfoForAccount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return this.BeginGetServerInfoForAccount(username, password, callback, asyncState);
        }
        
        private object[] OnEndGetServerInfoForAccount(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.ServerInfo retVal = this.EndGetServerInfoForAccount(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetServerInfoForAccountCompleted(object state) {
            if ((this.GetServerInfoForAccountCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetServerInfoForAccountCompleted(this, new GetServerInfoForAccountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetServerInfoForAccountAsync(string username, string password) {
            this.GetServerInfoForAccountAsync(username, password, null);
        }
        
        public void GetServerInfoForAccountAsync(string username, string password, object userState) {
            if ((this.onBeginGetServerInfoForAccountDelegate == null)) {
                this.onBeginGetServerInfoForAccountDelegate = new BeginOperationDelegate(this.OnBeginGetServerInfoForAccount);
            }
            if ((this.onEndGetServerInfoForAccountDelegate == null)) {
                this.onEndGetServerInfoForAccountDelegate = new EndOperationDelegate(this.OnEndGetServerInfoForAccount);
            }
            if ((this.onGetServerInfoForAccountCompletedDelegate == null)) {
                this.onGetServerInfoForAccountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetServerInfoForAccountCompleted);
            }
            base.InvokeAsync(this.onBeginGetServerInfoForAccountDelegate, new object[] {username, password}, this.onEndGetServerInfoForAccountDelegate, this.onGetServerInfoForAccountCompletedDelegate, userState);
        }
        
        public void SetPortStatuses(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PortStatuses portStatues) {
            base.Channel.SetPortStatuses(username, password, computerIdentifier, portStatues);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetPortStatuses(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PortStatuses portStatues, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetPortStatuses(username, password, computerIdentifier, portStatues, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetPortStatuses(System.IAsyncResult result) {
            base.Channel.EndSetPortStatuses(result);
        }
        
        private System.IAsyncResult OnBeginSetPortStatuses(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.PortStatuses portStatues = ((MonitorAgent.Monitor.Types.PortStatuses)(inValues[3]));
            return this.BeginSetPortStatuses(username, password, computerIdentifier, portStatues, callback, asyncState);
        }
        
        private object[] OnEndSetPortStatuses(System.IAsyncResult result) {
            this.EndSetPortStatuses(result);
            return null;
        }
        
        private void OnSetPortStatusesCompleted(object state) {
            if ((this.SetPortStatusesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetPortStatusesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetPortStatusesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PortStatuses portStatues) {
            this.SetPortStatusesAsync(username, password, computerIdentifier, portStatues, null);
        }
        
        public void SetPortStatusesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PortStatuses portStatues, object userState) {
            if ((this.onBeginSetPortStatusesDelegate == null)) {
                this.onBeginSetPortStatusesDelegate = new BeginOperationDelegate(this.OnBeginSetPortStatuses);
            }
            if ((this.onEndSetPortStatusesDelegate == null)) {
                this.onEndSetPortStatusesDelegate = new EndOperationDelegate(this.OnEndSetPortStatuses);
            }
            if ((this.onSetPortStatusesCompletedDelegate == null)) {
                this.onSetPortStatusesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetPortStatusesCompleted);
            }
            base.InvokeAsync(this.onBeginSetPortStatusesDelegate, new object[] {username, password, computerIdentifier, portStatues}, this.onEndSetPortStatusesDelegate, this.onSetPortStatusesCompletedDelegate, userState);
        }
        
        public void SetIISDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.IISDetails iisDetails) {
            base.Channel.SetIISDetails(username, password, computerIdentifier, iisDetails);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetIISDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.IISDetails iisDetails, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetIISDetails(username, password, computerIdentifier, iisDetails, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetIISDetails(System.IAsyncResult result) {
            base.Channel.EndSetIISDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetIISDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.IISDetails iisDetails = ((MonitorAgent.Monitor.Types.IISDetails)(inValues[3]));
            return this.BeginSetIISDetails(username, password, computerIdentifier, iisDetails, callback, asyncState);
        }
        
        private object[] OnEndSetIISDetails(System.IAsyncResult result) {
            this.EndSetIISDetails(result);
            return null;
        }
        
        private void OnSetIISDetailsCompleted(object state) {
            if ((this.SetIISDetailsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetIISDetailsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetIISDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.IISDetails iisDetails) {
            this.SetIISDetailsAsync(username, password, computerIdentifier, iisDetails, null);
        }
        
        public void SetIISDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.IISDetails iisDetails, object userState) {
            if ((this.onBeginSetIISDetailsDelegate == null)) {
                this.onBeginSetIISDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetIISDetails);
            }
            if ((this.onEndSetIISDetailsDelegate == null)) {
                this.onEndSetIISDetailsDelegate = new EndOperationDelegate(this.OnEndSetIISDetails);
            }
            if ((this.onSetIISDetailsCompletedDelegate == null)) {
                this.onSetIISDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetIISDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetIISDetailsDelegate, new object[] {username, password, computerIdentifier, iisDetails}, this.onEndSetIISDetailsDelegate, this.onSetIISDetailsCompletedDelegate, userState);
        }
        
        public void SetIISWebSites(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.IISWebSites iisWebSites) {
            base.Channel.SetIISWebSites(username, password, computerIdentifier, iisWebSites);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetIISWebSites(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.IISWebSites iisWebSites, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetIISWebSites(username, password, computerIdentifier, iisWebSites, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetIISWebSites(System.IAsyncResult result) {
            base.Channel.EndSetIISWebSites(result);
        }
        
        private System.IAsyncResult OnBeginSetIISWebSites(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.IISWebSites iisWebSites = ((MonitorAgent.Monitor.Types.IISWebSites)(inValues[3]));
            return this.BeginSetIISWebSites(username, password, computerIdentifier, iisWebSites, callback, asyncState);
        }
        
        private object[] OnEndSetIISWebSites(System.IAsyncResult result) {
            this.EndSetIISWebSites(result);
            return null;
        }
        
        private void OnSetIISWebSitesCompleted(object state) {
            if ((this.SetIISWebSitesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetIISWebSitesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetIISWebSitesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.IISWebSites iisWebSites) {
            this.SetIISWebSitesAsync(username, password, computerIdentifier, iisWebSites, null);
        }
        
        public void SetIISWebSitesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.IISWebSites iisWebSites, object userState) {
            if ((this.onBeginSetIISWebSitesDelegate == null)) {
                this.onBeginSetIISWebSitesDelegate = new BeginOperationDelegate(this.OnBeginSetIISWebSites);
            }
            if ((this.onEndSetIISWebSitesDelegate == null)) {
                this.onEndSetIISWebSitesDelegate = new EndOperationDelegate(this.OnEndSetIISWebSites);
            }
            if ((this.onSetIISWebSitesCompletedDelegate == null)) {
                this.onSetIISWebSitesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetIISWebSitesCompleted);
            }
            base.InvokeAsync(this.onBeginSetIISWebSitesDelegate, new object[] {username, password, computerIdentifier, iisWebSites}, this.onEndSetIISWebSitesDelegate, this.onSetIISWebSitesCompletedDelegate, userState);
        }
        
        public void SetIISApplicationPools(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.IISApplicationPools iisApplicationPools) {
            base.Channel.SetIISApplicationPools(username, password, computerIdentifier, iisApplicationPools);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetIISApplicationPools(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.IISApplicationPools iisApplicationPools, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetIISApplicationPools(username, password, computerIdentifier, iisApplicationPools, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetIISApplicationPools(System.IAsyncResult result) {
            base.Channel.EndSetIISApplicationPools(result);
        }
        
        private System.IAsyncResult OnBeginSetIISApplicationPools(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.IISApplicationPools iisApplicationPools = ((MonitorAgent.Monitor.Types.IISApplicationPools)(inValues[3]));
            return this.BeginSetIISApplicationPools(username, password, computerIdentifier, iisApplicationPools, callback, asyncState);
        }
        
        private object[] OnEndSetIISApplicationPools(System.IAsyncResult result) {
            this.EndSetIISApplicationPools(result);
            return null;
        }
        
        private void OnSetIISApplicationPoolsCompleted(object state) {
            if ((this.SetIISApplicationPoolsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetIISApplicationPoolsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetIISApplicationPoolsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.IISApplicationPools iisApplicationPools) {
            this.SetIISApplicationPoolsAsync(username, password, computerIdentifier, iisApplicationPools, null);
        }
        
        public void SetIISApplicationPoolsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.IISApplicationPools iisApplicationPools, object userState) {
            if ((this.onBeginSetIISApplicationPoolsDelegate == null)) {
                this.onBeginSetIISApplicationPoolsDelegate = new BeginOperationDelegate(this.OnBeginSetIISApplicationPools);
            }
            if ((this.onEndSetIISApplicationPoolsDelegate == null)) {
                this.onEndSetIISApplicationPoolsDelegate = new EndOperationDelegate(this.OnEndSetIISApplicationPools);
            }
            if ((this.onSetIISApplicationPoolsCompletedDelegate == null)) {
                this.onSetIISApplicationPoolsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetIISApplicationPoolsCompleted);
            }
            base.InvokeAsync(this.onBeginSetIISApplicationPoolsDelegate, new object[] {username, password, computerIdentifier, iisApplicationPools}, this.onEndSetIISApplicationPoolsDelegate, this.onSetIISApplicationPoolsCompletedDelegate, userState);
        }
        
        public void ReportError(MonitorAgent.Monitor.Types.ErrorType error) {
            base.Channel.ReportError(error);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginReportError(MonitorAgent.Monitor.Types.ErrorType error, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginReportError(error, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndReportError(System.IAsyncResult result) {
            base.Channel.EndReportError(result);
        }
        
        private System.IAsyncResult OnBeginReportError(object[] inValues, System.AsyncCallback callback, object asyncState) {
            MonitorAgent.Monitor.Types.ErrorType error = ((MonitorAgent.Monitor.Types.ErrorType)(inValues[0]));
            return this.BeginReportError(error, callback, asyncState);
        }
        
        private object[] OnEndReportError(System.IAsyncResult result) {
            this.EndReportError(result);
            return null;
        }
        
        private void OnReportErrorCompleted(object state) {
            if ((this.ReportErrorCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ReportErrorCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ReportErrorAsync(MonitorAgent.Monitor.Types.ErrorType error) {
            this.ReportErrorAsync(error, null);
        }
        
        public void ReportErrorAsync(MonitorAgent.Monitor.Types.ErrorType error, object userState) {
            if ((this.onBeginReportErrorDelegate == null)) {
                this.onBeginReportErrorDelegate = new BeginOperationDelegate(this.OnBeginReportError);
            }
            if ((this.onEndReportErrorDelegate == null)) {
                this.onEndReportErrorDelegate = new EndOperationDelegate(this.OnEndReportError);
            }
            if ((this.onReportErrorCompletedDelegate == null)) {
                this.onReportErrorCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnReportErrorCompleted);
            }
            base.InvokeAsync(this.onBeginReportErrorDelegate, new object[] {error}, this.onEndReportErrorDelegate, this.onReportErrorCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.IPRestriction[] GetIPRestrictions(string username, string password) {
            return base.Channel.GetIPRestrictions(username, password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetIPRestrictions(string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetIPRestrictions(username, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.IPRestriction[] EndGetIPRestrictions(System.IAsyncResult result) {
            return base.Channel.EndGetIPRestrictions(result);
        }
        
        private System.IAsyncResult OnBeginGetIPRestrictions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return this.BeginGetIPRestrictions(username, password, callback, asyncState);
        }
        
        private object[] OnEndGetIPRestrictions(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.IPRestriction[] retVal = this.EndGetIPRestrictions(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetIPRestrictionsCompleted(object state) {
            if ((this.GetIPRestrictionsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetIPRestrictionsCompleted(this, new GetIPRestrictionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetIPRestrictionsAsync(string username, string password) {
            this.GetIPRestrictionsAsync(username, password, null);
        }
        
        public void GetIPRestrictionsAsync(string username, string password, object userState) {
            if ((this.onBeginGetIPRestrictionsDelegate == null)) {
                this.onBeginGetIPRestrictionsDelegate = new BeginOperationDelegate(this.OnBeginGetIPRestrictions);
            }
            if ((this.onEndGetIPRestrictionsDelegate == null)) {
                this.onEndGetIPRestrictionsDelegate = new EndOperationDelegate(this.OnEndGetIPRestrictions);
            }
            if ((this.onGetIPRestrictionsCompletedDelegate == null)) {
                this.onGetIPRestrictionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetIPRestrictionsCompleted);
            }
            base.InvokeAsync(this.onBeginGetIPRestrictionsDelegate, new object[] {username, password}, this.onEndGetIPRestrictionsDelegate, this.onGetIPRestrictionsCompletedDelegate, userState);
        }
        
        public bool SetIPRestrictions(string username, string password, MonitorAgent.Monitor.Types.IPRestriction[] ipRestrictions) {
            return base.Channel.SetIPRestrictions(username, password, ipRestrictions);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetIPRestrictions(string username, string password, MonitorAgent.Monitor.Types.IPRestriction[] ipRestrictions, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetIPRestrictions(username, password, ipRestrictions, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSetIPRestrictions(System.IAsyncResult result) {
            return base.Channel.EndSetIPRestrictions(result);
        }
        
        private System.IAsyncResult OnBeginSetIPRestrictions(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            MonitorAgent.Monitor.Types.IPRestriction[] ipRestrictions = ((MonitorAgent.Monitor.Types.IPRestriction[])(inValues[2]));
            return this.BeginSetIPRestrictions(username, password, ipRestrictions, callback, asyncState);
        }
        
        private object[] OnEndSetIPRestrictions(System.IAsyncResult result) {
            bool retVal = this.EndSetIPRestrictions(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSetIPRestrictionsCompleted(object state) {
            if ((this.SetIPRestrictionsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetIPRestrictionsCompleted(this, new SetIPRestrictionsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetIPRestrictionsAsync(string username, string password, MonitorAgent.Monitor.Types.IPRestriction[] ipRestrictions) {
            this.SetIPRestrictionsAsync(username, password, ipRestrictions, null);
        }
        
        public void SetIPRestrictionsAsync(string username, string password, MonitorAgent.Monitor.Types.IPRestriction[] ipRestrictions, object userState) {
            if ((this.onBeginSetIPRestrictionsDelegate == null)) {
                this.onBeginSetIPRestrictionsDelegate = new BeginOperationDelegate(this.OnBeginSetIPRestrictions);
            }
            if ((this.onEndSetIPRestrictionsDelegate == null)) {
                this.onEndSetIPRestrictionsDelegate = new EndOperationDelegate(this.OnEndSetIPRestrictions);
            }
            if ((this.onSetIPRestrictionsCompletedDelegate == null)) {
                this.onSetIPRestrictionsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetIPRestrictionsCompleted);
            }
            base.InvokeAsync(this.onBeginSetIPRestrictionsDelegate, new object[] {username, password, ipRestrictions}, this.onEndSetIPRestrictionsDelegate, this.onSetIPRestrictionsCompletedDelegate, userState);
        }
        
        public void SetADDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADDetails adDetails) {
            base.Channel.SetADDetails(username, password, computerIdentifier, adDetails);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetADDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADDetails adDetails, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetADDetails(username, password, computerIdentifier, adDetails, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetADDetails(System.IAsyncResult result) {
            base.Channel.EndSetADDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetADDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.ADDetails adDetails = ((MonitorAgent.Monitor.Types.ADDetails)(inValues[3]));
            return this.BeginSetADDetails(username, password, computerIdentifier, adDetails, callback, asyncState);
        }
        
        private object[] OnEndSetADDetails(System.IAsyncResult result) {
            this.EndSetADDetails(result);
            return null;
        }
        
        private void OnSetADDetailsCompleted(object state) {
            if ((this.SetADDetailsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetADDetailsCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetADDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADDetails adDetails) {
            this.SetADDetailsAsync(username, password, computerIdentifier, adDetails, null);
        }
        
        public void SetADDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADDetails adDetails, object userState) {
            if ((this.onBeginSetADDetailsDelegate == null)) {
                this.onBeginSetADDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetADDetails);
            }
            if ((this.onEndSetADDetailsDelegate == null)) {
                this.onEndSetADDetailsDelegate = new EndOperationDelegate(this.OnEndSetADDetails);
            }
            if ((this.onSetADDetailsCompletedDelegate == null)) {
                this.onSetADDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetADDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetADDetailsDelegate, new object[] {username, password, computerIdentifier, adDetails}, this.onEndSetADDetailsDelegate, this.onSetADDetailsCompletedDelegate, userState);
        }
        
        public void SetADUserSearchResult(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADUserSearchResult searchResult) {
            base.Channel.SetADUserSearchResult(username, password, computerIdentifier, searchResult);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetADUserSearchResult(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADUserSearchResult searchResult, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetADUserSearchResult(username, password, computerIdentifier, searchResult, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetADUserSearchResult(System.IAsyncResult result) {
            base.Channel.EndSetADUserSearchResult(result);
        }
        
        private System.IAsyncResult OnBeginSetADUserSearchResult(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.ADUserSearchResult searchResult = ((MonitorAgent.Monitor.Types.ADUserSearchResult)(inValues[3]));
            return this.BeginSetADUserSearchResult(username, password, computerIdentifier, searchResult, callback, asyncState);
        }
        
        private object[] OnEndSetADUserSearchResult(System.IAsyncResult result) {
            this.EndSetADUserSearchResult(result);
            return null;
        }
        
        private void OnSetADUserSearchResultCompleted(object state) {
            if ((this.SetADUserSearchResultCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetADUserSearchResultCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetADUserSearchResultAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADUserSearchResult searchResult) {
            this.SetADUserSearchResultAsync(username, password, computerIdentifier, searchResult, null);
        }
        
        public void SetADUserSearchResultAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADUserSearchResult searchResult, object userState) {
            if ((this.onBeginSetADUserSearchResultDelegate == null)) {
                this.onBeginSetADUserSearchResultDelegate = new BeginOperationDelegate(this.OnBeginSetADUserSearchResult);
            }
            if ((this.onEndSetADUserSearchResultDelegate == null)) {
                this.onEndSetADUserSearchResultDelegate = new EndOperationDelegate(this.OnEndSetADUserSearchResult);
            }
            if ((this.onSetADUserSearchResultCompletedDelegate == null)) {
                this.onSetADUserSearchResultCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetADUserSearchResultCompleted);
            }
            base.InvokeAsync(this.onBeginSetADUserSearchResultDelegate, new object[] {username, password, computerIdentifier, searchResult}, this.onEndSetADUserSearchResultDelegate, this.onSetADUserSearchResultCompletedDelegate, userState);
        }
        
        public void SetADLockedUsers(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADLockedUsers lockedUsers) {
            base.Channel.SetADLockedUsers(username, password, computerIdentifier, lockedUsers);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetADLockedUsers(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADLockedUsers lockedUsers, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetADLockedUsers(username, password, computerIdentifier, lockedUsers, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetADLockedUsers(System.IAsyncResult result) {
            base.Channel.EndSetADLockedUsers(result);
        }
        
        private System.IAsyncResult OnBeginSetADLockedUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.ADLockedUsers lockedUsers = ((MonitorAgent.Monitor.Types.ADLockedUsers)(inValues[3]));
            return this.BeginSetADLockedUsers(username, password, computerIdentifier, lockedUsers, callback, asyncState);
        }
        
        private object[] OnEndSetADLockedUsers(System.IAsyncResult result) {
            this.EndSetADLockedUsers(result);
            return null;
        }
        
        private void OnSetADLockedUsersCompleted(object state) {
            if ((this.SetADLockedUsersCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetADLockedUsersCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetADLockedUsersAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADLockedUsers lockedUsers) {
            this.SetADLockedUsersAsync(username, password, computerIdentifier, lockedUsers, null);
        }
        
        public void SetADLockedUsersAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADLockedUsers lockedUsers, object userState) {
            if ((this.onBeginSetADLockedUsersDelegate == null)) {
                this.onBeginSetADLockedUsersDelegate = new BeginOperationDelegate(this.OnBeginSetADLockedUsers);
            }
            if ((this.onEndSetADLockedUsersDelegate == null)) {
                this.onEndSetADLockedUsersDelegate = new EndOperationDelegate(this.OnEndSetADLockedUsers);
            }
            if ((this.onSetADLockedUsersCompletedDelegate == null)) {
                this.onSetADLockedUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetADLockedUsersCompleted);
            }
            base.InvokeAsync(this.onBeginSetADLockedUsersDelegate, new object[] {username, password, computerIdentifier, lockedUsers}, this.onEndSetADLockedUsersDelegate, this.onSetADLockedUsersCompletedDelegate, userState);
        }
        
        public void SetADUser(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADUser adUser) {
            base.Channel.SetADUser(username, password, computerIdentifier, adUser);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetADUser(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADUser adUser, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetADUser(username, password, computerIdentifier, adUser, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetADUser(System.IAsyncResult result) {
            base.Channel.EndSetADUser(result);
        }
        
        private System.IAsyncResult OnBeginSetADUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.ADUser adUser = ((MonitorAgent.Monitor.Types.ADUser)(inValues[3]));
            return this.BeginSetADUser(username, password, computerIdentifier, adUser, callback, asyncState);
        }
        
        private object[] OnEndSetADUser(System.IAsyncResult result) {
            this.EndSetADUser(result);
            return null;
        }
        
        private void OnSetADUserCompleted(object state) {
            if ((this.SetADUserCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetADUserCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetADUserAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADUser adUser) {
            this.SetADUserAsync(username, password, computerIdentifier, adUser, null);
        }
        
        public void SetADUserAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADUser adUser, object userState) {
            if ((this.onBeginSetADUserDelegate == null)) {
                this.onBeginSetADUserDelegate = new BeginOperationDelegate(this.OnBeginSetADUser);
            }
            if ((this.onEndSetADUserDelegate == null)) {
                this.onEndSetADUserDelegate = new EndOperationDelegate(this.OnEndSetADUser);
            }
            if ((this.onSetADUserCompletedDelegate == null)) {
                this.onSetADUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetADUserCompleted);
            }
            base.InvokeAsync(this.onBeginSetADUserDelegate, new object[] {username, password, computerIdentifier, adUser}, this.onEndSetADUserDelegate, this.onSetADUserCompletedDelegate, userState);
        }
        
        public void SetADGroupSearchResult(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADGroupSearchResult searchResult) {
            base.Channel.SetADGroupSearchResult(username, password, computerIdentifier, searchResult);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetADGroupSearchResult(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADGroupSearchResult searchResult, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetADGroupSearchResult(username, password, computerIdentifier, searchResult, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetADGroupSearchResult(System.IAsyncResult result) {
            base.Channel.EndSetADGroupSearchResult(result);
        }
        
        private System.IAsyncResult OnBeginSetADGroupSearchResult(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.ADGroupSearchResult searchResult = ((MonitorAgent.Monitor.Types.ADGroupSearchResult)(inValues[3]));
            return this.BeginSetADGroupSearchResult(username, password, computerIdentifier, searchResult, callback, asyncState);
        }
        
        private object[] OnEndSetADGroupSearchResult(System.IAsyncResult result) {
            this.EndSetADGroupSearchResult(result);
            return null;
        }
        
        private void OnSetADGroupSearchResultCompleted(object state) {
            if ((this.SetADGroupSearchResultCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetADGroupSearchResultCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetADGroupSearchResultAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADGroupSearchResult searchResult) {
            this.SetADGroupSearchResultAsync(username, password, computerIdentifier, searchResult, null);
        }
        
        public void SetADGroupSearchResultAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADGroupSearchResult searchResult, object userState) {
            if ((this.onBeginSetADGroupSearchResultDelegate == null)) {
                this.onBeginSetADGroupSearchResultDelegate = new BeginOperationDelegate(this.OnBeginSetADGroupSearchResult);
            }
            if ((this.onEndSetADGroupSearchResultDelegate == null)) {
                this.onEndSetADGroupSearchResultDelegate = new EndOperationDelegate(this.OnEndSetADGroupSearchResult);
            }
            if ((this.onSetADGroupSearchResultCompletedDelegate == null)) {
                this.onSetADGroupSearchResultCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetADGroupSearchResultCompleted);
            }
            base.InvokeAsync(this.onBeginSetADGroupSearchResultDelegate, new object[] {username, password, computerIdentifier, searchResult}, this.onEndSetADGroupSearchResultDelegate, this.onSetADGroupSearchResultCompletedDelegate, userState);
        }
        
        public void SetADGroup(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADGroup adGroup) {
            base.Channel.SetADGroup(username, password, computerIdentifier, adGroup);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetADGroup(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADGroup adGroup, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetADGroup(username, password, computerIdentifier, adGroup, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetADGroup(System.IAsyncResult result) {
            base.Channel.EndSetADGroup(result);
        }
        
        private System.IAsyncResult OnBeginSetADGroup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.ADGroup adGroup = ((MonitorAgent.Monitor.Types.ADGroup)(inValues[3]));
            return this.BeginSetADGroup(username, password, computerIdentifier, adGroup, callback, asyncState);
        }
        
        private object[] OnEndSetADGroup(System.IAsyncResult result) {
            this.EndSetADGroup(result);
            return null;
        }
        
        private void OnSetADGroupCompleted(object state) {
            if ((this.SetADGroupCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetADGroupCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetADGroupAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADGroup adGroup) {
            this.SetADGroupAsync(username, password, computerIdentifier, adGroup, null);
        }
        
        public void SetADGroupAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADGroup adGroup, object userState) {
            if ((this.onBeginSetADGroupDelegate == null)) {
                this.onBeginSetADGroupDelegate = new BeginOperationDelegate(this.OnBeginSetADGroup);
            }
            if ((this.onEndSetADGroupDelegate == null)) {
                this.onEndSetADGroupDelegate = new EndOperationDelegate(this.OnEndSetADGroup);
            }
            if ((this.onSetADGroupCompletedDelegate == null)) {
                this.onSetADGroupCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetADGroupCompleted);
            }
            base.InvokeAsync(this.onBeginSetADGroupDelegate, new object[] {username, password, computerIdentifier, adGroup}, this.onEndSetADGroupDelegate, this.onSetADGroupCompletedDelegate, userState);
        }
        
        public void SetADUserGroups(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADUserGroups adUserGroups) {
            base.Channel.SetADUserGroups(username, password, computerIdentifier, adUserGroups);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetADUserGroups(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADUserGroups adUserGroups, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetADUserGroups(username, password, computerIdentifier, adUserGroups, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetADUserGroups(System.IAsyncResult result) {
            base.Channel.EndSetADUserGroups(result);
        }
        
        private System.IAsyncResult OnBeginSetADUserGroups(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.ADUserGroups adUserGroups = ((MonitorAgent.Monitor.Types.ADUserGroups)(inValues[3]));
            return this.BeginSetADUserGroups(username, password, computerIdentifier, adUserGroups, callback, asyncState);
        }
        
        private object[] OnEndSetADUserGroups(System.IAsyncResult result) {
            this.EndSetADUserGroups(result);
            return null;
        }
        
        private void OnSetADUserGroupsCompleted(object state) {
            if ((this.SetADUserGroupsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetADUserGroupsCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetADUserGroupsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADUserGroups adUserGroups) {
            this.SetADUserGroupsAsync(username, password, computerIdentifier, adUserGroups, null);
        }
        
        public void SetADUserGroupsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADUserGroups adUserGroups, object userState) {
            if ((this.onBeginSetADUserGroupsDelegate == null)) {
                this.onBeginSetADUserGroupsDelegate = new BeginOperationDelegate(this.OnBeginSetADUserGroups);
            }
            if ((this.onEndSetADUserGroupsDelegate == null)) {
                this.onEndSetADUserGroupsDelegate = new EndOperationDelegate(this.OnEndSetADUserGroups);
            }
            if ((this.onSetADUserGroupsCompletedDelegate == null)) {
                this.onSetADUserGroupsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetADUserGroupsCompleted);
            }
            base.InvokeAsync(this.onBeginSetADUserGroupsDelegate, new object[] {username, password, computerIdentifier, adUserGroups}, this.onEndSetADUserGroupsDelegate, this.onSetADUserGroupsCompletedDelegate, userState);
        }
        
        public void SetPCConfigurationXml(string username, string password, string computerIdentifier, string pcConfigurationXml) {
            base.Channel.SetPCConfigurationXml(username, password, computerIdentifier, pcConfigurationXml);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetPCConfigurationXml(string username, string password, string computerIdentifier, string pcConfigurationXml, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetPCConfigurationXml(username, password, computerIdentifier, pcConfigurationXml, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetPCConfigurationXml(System.IAsyncResult result) {
            base.Channel.EndSetPCConfigurationXml(result);
        }
        
        private System.IAsyncResult OnBeginSetPCConfigurationXml(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            string pcConfigurationXml = ((string)(inValues[3]));
            return this.BeginSetPCConfigurationXml(username, password, computerIdentifier, pcConfigurationXml, callback, asyncState);
        }
        
        private object[] OnEndSetPCConfigurationXml(System.IAsyncResult result) {
            this.EndSetPCConfigurationXml(result);
            return null;
        }
        
        private void OnSetPCConfigurationXmlCompleted(object state) {
            if ((this.SetPCConfigurationXmlCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetPCConfigurationXmlCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetPCConfigurationXmlAsync(string username, string password, string computerIdentifier, string pcConfigurationXml) {
            this.SetPCConfigurationXmlAsync(username, password, computerIdentifier, pcConfigurationXml, null);
        }
        
        public void SetPCConfigurationXmlAsync(string username, string password, string computerIdentifier, string pcConfigurationXml, object userState) {
            if ((this.onBeginSetPCConfigurationXmlDelegate == null)) {
                this.onBeginSetPCConfigurationXmlDelegate = new BeginOperationDelegate(this.OnBeginSetPCConfigurationXml);
            }
            if ((this.onEndSetPCConfigurationXmlDelegate == null)) {
                this.onEndSetPCConfigurationXmlDelegate = new EndOperationDelegate(this.OnEndSetPCConfigurationXml);
            }
            if ((this.onSetPCConfigurationXmlCompletedDelegate == null)) {
                this.onSetPCConfigurationXmlCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetPCConfigurationXmlCompleted);
            }
            base.InvokeAsync(this.onBeginSetPCConfigurationXmlDelegate, new object[] {username, password, computerIdentifier, pcConfigurationXml}, this.onEndSetPCConfigurationXmlDelegate, this.onSetPCConfigurationXmlCompletedDelegate, userState);
        }
        
        public string GetPCConfigurationXml(string username, string password, string computerIdentifier) {
            return base.Channel.GetPCConfigurationXml(username, password, computerIdentifier);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPCConfigurationXml(string username, string password, string computerIdentifier, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPCConfigurationXml(username, password, computerIdentifier, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetPCConfigurationXml(System.IAsyncResult result) {
            return base.Channel.EndGetPCConfigurationXml(result);
        }
        
        private System.IAsyncResult OnBeginGetPCConfigurationXml(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            return this.BeginGetPCConfigurationXml(username, password, computerIdentifier, callback, asyncState);
        }
        
        private object[] OnEndGetPCConfigurationXml(System.IAsyncResult result) {
            string retVal = this.EndGetPCConfigurationXml(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetPCConfigurationXmlCompleted(object state) {
            if ((this.GetPCConfigurationXmlCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetPCConfigurationXmlCompletedHandler(this, new GetPCConfigurationXmlCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPCConfigurationXmlAsync(string username, string password, string computerIdentifier) {
            this.GetPCConfigurationXmlAsync(username, password, computerIdentifier, null);
        }
        
        public void GetPCConfigurationXmlAsync(string username, string password, string computerIdentifier, object userState) {
            if ((this.onBeginGetPCConfigurationXmlDelegate == null)) {
                this.onBeginGetPCConfigurationXmlDelegate = new BeginOperationDelegate(this.OnBeginGetPCConfigurationXml);
            }
            if ((this.onEndGetPCConfigurationXmlDelegate == null)) {
                this.onEndGetPCConfigurationXmlDelegate = new EndOperationDelegate(this.OnEndGetPCConfigurationXml);
            }
            if ((this.onGetPCConfigurationXmlCompletedDelegate == null)) {
                this.onGetPCConfigurationXmlCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPCConfigurationXmlCompleted);
            }
            base.InvokeAsync(this.onBeginGetPCConfigurationXmlDelegate, new object[] {username, password, computerIdentifier}, this.onEndGetPCConfigurationXmlDelegate, this.onGetPCConfigurationXmlCompletedDelegate, userState);
        }
        
        public void ReloadPCConfigurationXml(string username, string password, string computerIdentifier, string pcConfigurationXml) {
            base.Channel.ReloadPCConfigurationXml(username, password, computerIdentifier, pcConfigurationXml);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginReloadPCConfigurationXml(string username, string password, string computerIdentifier, string pcConfigurationXml, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginReloadPCConfigurationXml(username, password, computerIdentifier, pcConfigurationXml, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndReloadPCConfigurationXml(System.IAsyncResult result) {
            base.Channel.EndReloadPCConfigurationXml(result);
        }
        
        private System.IAsyncResult OnBeginReloadPCConfigurationXml(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            string pcConfigurationXml = ((string)(inValues[3]));
            return this.BeginReloadPCConfigurationXml(username, password, computerIdentifier, pcConfigurationXml, callback, asyncState);
        }
        
        private object[] OnEndReloadPCConfigurationXml(System.IAsyncResult result) {
            this.EndReloadPCConfigurationXml(result);
            return null;
        }
        
        private void OnReloadPCConfigurationXmlCompleted(object state) {
            if ((this.ReloadPCConfigurationXmlCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ReloadPCConfigurationXmlCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ReloadPCConfigurationXmlAsync(string username, string password, string computerIdentifier, string pcConfigurationXml) {
            this.ReloadPCConfigurationXmlAsync(username, password, computerIdentifier, pcConfigurationXml, null);
        }
        
        public void ReloadPCConfigurationXmlAsync(string username, string password, string computerIdentifier, string pcConfigurationXml, object userState) {
            if ((this.onBeginReloadPCConfigurationXmlDelegate == null)) {
                this.onBeginReloadPCConfigurationXmlDelegate = new BeginOperationDelegate(this.OnBeginReloadPCConfigurationXml);
            }
            if ((this.onEndReloadPCConfigurationXmlDelegate == null)) {
                this.onEndReloadPCConfigurationXmlDelegate = new EndOperationDelegate(this.OnEndReloadPCConfigurationXml);
            }
            if ((this.onReloadPCConfigurationXmlCompletedDelegate == null)) {
                this.onReloadPCConfigurationXmlCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnReloadPCConfigurationXmlCompleted);
            }
            base.InvokeAsync(this.onBeginReloadPCConfigurationXmlDelegate, new object[] {username, password, computerIdentifier, pcConfigurationXml}, this.onEndReloadPCConfigurationXmlDelegate, this.onReloadPCConfigurationXmlCompletedDelegate, userState);
        }
        
        public string GetPCConfigurationXmlToReload(string username, string password, string computerIdentifier) {
            return base.Channel.GetPCConfigurationXmlToReload(username, password, computerIdentifier);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPCConfigurationXmlToReload(string username, string password, string computerIdentifier, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPCConfigurationXmlToReload(username, password, computerIdentifier, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGetPCConfigurationXmlToReload(System.IAsyncResult result) {
            return base.Channel.EndGetPCConfigurationXmlToReload(result);
        }
        
        private System.IAsyncResult OnBeginGetPCConfigurationXmlToReload(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            return this.BeginGetPCConfigurationXmlToReload(username, password, computerIdentifier, callback, asyncState);
        }
        
        private object[] OnEndGetPCConfigurationXmlToReload(System.IAsyncResult result) {
            string retVal = this.EndGetPCConfigurationXmlToReload(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetPCConfigurationXmlToReloadCompleted(object state) {
            if ((this.GetPCConfigurationXmlToReloadCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetPCConfigurationXmlToReloadCompletedHandler(this, new GetPCConfigurationXmlToReloadCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPCConfigurationXmlToReloadAsync(string username, string password, string computerIdentifier) {
            this.GetPCConfigurationXmlToReloadAsync(username, password, computerIdentifier, null);
        }
        
        public void GetPCConfigurationXmlToReloadAsync(string username, string password, string computerIdentifier, object userState) {
            if ((this.onBeginGetPCConfigurationXmlToReloadDelegate == null)) {
                this.onBeginGetPCConfigurationXmlToReloadDelegate = new BeginOperationDelegate(this.OnBeginGetPCConfigurationXmlToReload);
            }
            if ((this.onEndGetPCConfigurationXmlToReloadDelegate == null)) {
                this.onEndGetPCConfigurationXmlToReloadDelegate = new EndOperationDelegate(this.OnEndGetPCConfigurationXmlToReload);
            }
            if ((this.onGetPCConfigurationXmlToReloadCompletedDelegate == null)) {
                this.onGetPCConfigurationXmlToReloadCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPCConfigurationXmlToReloadCompleted);
            }
            base.InvokeAsync(this.onBeginGetPCConfigurationXmlToReloadDelegate, new object[] {username, password, computerIdentifier}, this.onEndGetPCConfigurationXmlToReloadDelegate, this.onGetPCConfigurationXmlToReloadCompletedDelegate, userState);
        }
        
        public void SetFolderContent(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FolderContent folderContents) {
            base.Channel.SetFolderContent(username, password, computerIdentifier, folderContents);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetFolderContent(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FolderContent folderContents, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetFolderContent(username, password, computerIdentifier, folderContents, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetFolderContent(System.IAsyncResult result) {
            base.Channel.EndSetFolderContent(result);
        }
        
        private System.IAsyncResult OnBeginSetFolderContent(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.FolderContent folderContents = ((MonitorAgent.Monitor.Types.FolderContent)(inValues[3]));
            return this.BeginSetFolderContent(username, password, computerIdentifier, folderContents, callback, asyncState);
        }
        
        private object[] OnEndSetFolderContent(System.IAsyncResult result) {
            this.EndSetFolderContent(result);
            return null;
        }
        
        private void OnSetFolderContentCompleted(object state) {
            if ((this.SetFolderContentCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetFolderContentCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetFolderContentAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FolderContent folderContents) {
            this.SetFolderContentAsync(username, password, computerIdentifier, folderContents, null);
        }
        
        public void SetFolderContentAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FolderContent folderContents, object userState) {
            if ((this.onBeginSetFolderContentDelegate == null)) {
                this.onBeginSetFolderContentDelegate = new BeginOperationDelegate(this.OnBeginSetFolderContent);
            }
            if ((this.onEndSetFolderContentDelegate == null)) {
                this.onEndSetFolderContentDelegate = new EndOperationDelegate(this.OnEndSetFolderContent);
            }
            if ((this.onSetFolderContentCompletedDelegate == null)) {
                this.onSetFolderContentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetFolderContentCompleted);
            }
            base.InvokeAsync(this.onBeginSetFolderContentDelegate, new object[] {username, password, computerIdentifier, folderContents}, this.onEndSetFolderContentDelegate, this.onSetFolderContentCompletedDelegate, userState);
        }
        
        public void SetFileContent(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FileContent fileContent) {
            base.Channel.SetFileContent(username, password, computerIdentifier, fileContent);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetFileContent(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FileContent fileContent, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetFileContent(username, password, computerIdentifier, fileContent, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetFileContent(System.IAsyncResult result) {
            base.Channel.EndSetFileContent(result);
        }
        
        private System.IAsyncResult OnBeginSetFileContent(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.FileContent fileContent = ((MonitorAgent.Monitor.Types.FileContent)(inValues[3]));
            return this.BeginSetFileContent(username, password, computerIdentifier, fileContent, callback, asyncState);
        }
        
        private object[] OnEndSetFileContent(System.IAsyncResult result) {
            this.EndSetFileContent(result);
            return null;
        }
        
        private void OnSetFileContentCompleted(object state) {
            if ((this.SetFileContentCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetFileContentCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetFileContentAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FileContent fileContent) {
            this.SetFileContentAsync(username, password, computerIdentifier, fileContent, null);
        }
        
        public void SetFileContentAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FileContent fileContent, object userState) {
            if ((this.onBeginSetFileContentDelegate == null)) {
                this.onBeginSetFileContentDelegate = new BeginOperationDelegate(this.OnBeginSetFileContent);
            }
            if ((this.onEndSetFileContentDelegate == null)) {
                this.onEndSetFileContentDelegate = new EndOperationDelegate(this.OnEndSetFileContent);
            }
            if ((this.onSetFileContentCompletedDelegate == null)) {
                this.onSetFileContentCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetFileContentCompleted);
            }
            base.InvokeAsync(this.onBeginSetFileContentDelegate, new object[] {username, password, computerIdentifier, fileContent}, this.onEndSetFileContentDelegate, this.onSetFileContentCompletedDelegate, userState);
        }
        
        public void SetFileTail(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FileTail fileTail) {
            base.Channel.SetFileTail(username, password, computerIdentifier, fileTail);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetFileTail(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FileTail fileTail, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetFileTail(username, password, computerIdentifier, fileTail, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetFileTail(System.IAsyncResult result) {
            base.Channel.EndSetFileTail(result);
        }
        
        private System.IAsyncResult OnBeginSetFileTail(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.FileTail fileTail = ((MonitorAgent.Monitor.Types.FileTail)(inValues[3]));
            return this.BeginSetFileTail(username, password, computerIdentifier, fileTail, callback, asyncState);
        }
        
        private object[] OnEndSetFileTail(System.IAsyncResult result) {
            this.EndSetFileTail(result);
            return null;
        }
        
        private void OnSetFileTailCompleted(object state) {
            if ((this.SetFileTailCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetFileTailCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetFileTailAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FileTail fileTail) {
            this.SetFileTailAsync(username, password, computerIdentifier, fileTail, null);
        }
        
        public void SetFileTailAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FileTail fileTail, object userState) {
            if ((this.onBeginSetFileTailDelegate == null)) {
                this.onBeginSetFileTailDelegate = new BeginOperationDelegate(this.OnBeginSetFileTail);
            }
            if ((this.onEndSetFileTailDelegate == null)) {
                this.onEndSetFileTailDelegate = new EndOperationDelegate(this.OnEndSetFileTail);
            }
            if ((this.onSetFileTailCompletedDelegate == null)) {
                this.onSetFileTailCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetFileTailCompleted);
            }
            base.InvokeAsync(this.onBeginSetFileTailDelegate, new object[] {username, password, computerIdentifier, fileTail}, this.onEndSetFileTailDelegate, this.onSetFileTailCompletedDelegate, userState);
        }
        
        public void SetWUUpdatesStatus(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.WUStatus wuUpdatesStatus) {
            base.Channel.SetWUUpdatesStatus(username, password, computerIdentifier, wuUpdatesStatus);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetWUUpdatesStatus(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.WUStatus wuUpdatesStatus, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetWUUpdatesStatus(username, password, computerIdentifier, wuUpdatesStatus, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetWUUpdatesStatus(System.IAsyncResult result) {
            base.Channel.EndSetWUUpdatesStatus(result);
        }
        
        private System.IAsyncResult OnBeginSetWUUpdatesStatus(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.WUStatus wuUpdatesStatus = ((MonitorAgent.Monitor.Types.WUStatus)(inValues[3]));
            return this.BeginSetWUUpdatesStatus(username, password, computerIdentifier, wuUpdatesStatus, callback, asyncState);
        }
        
        private object[] OnEndSetWUUpdatesStatus(System.IAsyncResult result) {
            this.EndSetWUUpdatesStatus(result);
            return null;
        }
        
        private void OnSetWUUpdatesStatusCompleted(object state) {
            if ((this.SetWUUpdatesStatusCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetWUUpdatesStatusCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetWUUpdatesStatusAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.WUStatus wuUpdatesStatus) {
            this.SetWUUpdatesStatusAsync(username, password, computerIdentifier, wuUpdatesStatus, null);
        }
        
        public void SetWUUpdatesStatusAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.WUStatus wuUpdatesStatus, object userState) {
            if ((this.onBeginSetWUUpdatesStatusDelegate == null)) {
                this.onBeginSetWUUpdatesStatusDelegate = new BeginOperationDelegate(this.OnBeginSetWUUpdatesStatus);
            }
            if ((this.onEndSetWUUpdatesStatusDelegate == null)) {
                this.onEndSetWUUpdatesStatusDelegate = new EndOperationDelegate(this.OnEndSetWUUpdatesStatus);
            }
            if ((this.onSetWUUpdatesStatusCompletedDelegate == null)) {
                this.onSetWUUpdatesStatusCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetWUUpdatesStatusCompleted);
            }
            base.InvokeAsync(this.onBeginSetWUUpdatesStatusDelegate, new object[] {username, password, computerIdentifier, wuUpdatesStatus}, this.onEndSetWUUpdatesStatusDelegate, this.onSetWUUpdatesStatusCompletedDelegate, userState);
        }
        
        public bool IsValidAccount(string username, string password) {
            return base.Channel.IsValidAccount(username, password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginIsValidAccount(string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginIsValidAccount(username, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndIsValidAccount(System.IAsyncResult result) {
            return base.Channel.EndIsValidAccount(result);
        }
        
        private System.IAsyncResult OnBeginIsValidAccount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return this.BeginIsValidAccount(username, password, callback, asyncState);
        }
        
        private object[] OnEndIsValidAccount(System.IAsyncResult result) {
            bool retVal = this.EndIsValidAccount(result);
            return new object[] {
                    retVal};
        }
        
        private void OnIsValidAccountCompleted(object state) {
            if ((this.IsValidAccountCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.IsValidAccountCompletedHandler(this, new IsValidAccountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void IsValidAccountAsync(string username, string password) {
            this.IsValidAccountAsync(username, password, null);
        }
        
        public void IsValidAccountAsync(string username, string password, object userState) {
            if ((this.onBeginIsValidAccountDelegate == null)) {
                this.onBeginIsValidAccountDelegate = new BeginOperationDelegate(this.OnBeginIsValidAccount);
            }
            if ((this.onEndIsValidAccountDelegate == null)) {
                this.onEndIsValidAccountDelegate = new EndOperationDelegate(this.OnEndIsValidAccount);
            }
            if ((this.onIsValidAccountCompletedDelegate == null)) {
                this.onIsValidAccountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnIsValidAccountCompleted);
            }
            base.InvokeAsync(this.onBeginIsValidAccountDelegate, new object[] {username, password}, this.onEndIsValidAccountDelegate, this.onIsValidAccountCompletedDelegate, userState);
        }
        
        public string ValidateAccountWithErrorMessage(string username, string password) {
            return base.Channel.ValidateAccountWithErrorMessage(username, password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginValidateAccountWithErrorMessage(string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginValidateAccountWithErrorMessage(username, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndValidateAccountWithErrorMessage(System.IAsyncResult result) {
            return base.Channel.EndValidateAccountWithErrorMessage(result);
        }
        
        private System.IAsyncResult OnBeginValidateAccountWithErrorMessage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return this.BeginValidateAccountWithErrorMessage(username, password, callback, asyncState);
        }
        
        private object[] OnEndValidateAccountWithErrorMessage(System.IAsyncResult result) {
            string retVal = this.EndValidateAccountWithErrorMessage(result);
            return new object[] {
                    retVal};
        }
        
        private void OnValidateAccountWithErrorMessageCompleted(object state) {
            if ((this.ValidateAccountWithErrorMessageCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ValidateAccountWithErrorMessageCompletedHandler(this, new ValidateAccountWithErrorMessageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ValidateAccountWithErrorMessageAsync(string username, string password) {
            this.ValidateAccountWithErrorMessageAsync(username, password, null);
        }
        
        public void ValidateAccountWithErrorMessageAsync(string username, string password, object userState) {
            if ((this.onBeginValidateAccountWithErrorMessageDelegate == null)) {
                this.onBeginValidateAccountWithErrorMessageDelegate = new BeginOperationDelegate(this.OnBeginValidateAccountWithErrorMessage);
            }
            if ((this.onEndValidateAccountWithErrorMessageDelegate == null)) {
                this.onEndValidateAccountWithErrorMessageDelegate = new EndOperationDelegate(this.OnEndValidateAccountWithErrorMessage);
            }
            if ((this.onValidateAccountWithErrorMessageCompletedDelegate == null)) {
                this.onValidateAccountWithErrorMessageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnValidateAccountWithErrorMessageCompleted);
            }
            base.InvokeAsync(this.onBeginValidateAccountWithErrorMessageDelegate, new object[] {username, password}, this.onEndValidateAccountWithErrorMessageDelegate, this.onValidateAccountWithErrorMessageCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.PaymentContext GetPaymentContext(string username, string password) {
            return base.Channel.GetPaymentContext(username, password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetPaymentContext(string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetPaymentContext(username, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.PaymentContext EndGetPaymentContext(System.IAsyncResult result) {
            return base.Channel.EndGetPaymentContext(result);
        }
        
        private System.IAsyncResult OnBeginGetPaymentContext(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return this.BeginGetPaymentContext(username, password, callback, asyncState);
        }
        
        private object[] OnEndGetPaymentContext(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.PaymentContext retVal = this.EndGetPaymentContext(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetPaymentContextCompleted(object state) {
            if ((this.GetPaymentContextCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetPaymentContextCompletedHandler(this, new GetPaymentContextCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetPaymentContextAsync(string username, string password) {
            this.GetPaymentContextAsync(username, password, null);
        }
        
        public void GetPaymentContextAsync(string username, string password, object userState) {
            if ((this.onBeginGetPaymentContextDelegate == null)) {
                this.onBeginGetPaymentContextDelegate = new BeginOperationDelegate(this.OnBeginGetPaymentContext);
            }
            if ((this.onEndGetPaymentContextDelegate == null)) {
                this.onEndGetPaymentContextDelegate = new EndOperationDelegate(this.OnEndGetPaymentContext);
            }
            if ((this.onGetPaymentContextCompletedDelegate == null)) {
                this.onGetPaymentContextCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetPaymentContextCompleted);
            }
            base.InvokeAsync(this.onBeginGetPaymentContextDelegate, new object[] {username, password}, this.onEndGetPaymentContextDelegate, this.onGetPaymentContextCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.AccountInfo GetAccountInfo(string username, string password) {
            return base.Channel.GetAccountInfo(username, password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetAccountInfo(string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAccountInfo(username, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.AccountInfo EndGetAccountInfo(System.IAsyncResult result) {
            return base.Channel.EndGetAccountInfo(result);
        }
        
        private System.IAsyncResult OnBeginGetAccountInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return this.BeginGetAccountInfo(username, password, callback, asyncState);
        }
        
        private object[] OnEndGetAccountInfo(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.AccountInfo retVal = this.EndGetAccountInfo(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetAccountInfoCompleted(object state) {
            if ((this.GetAccountInfoCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetAccountInfoCompletedHandler(this, new GetAccountInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetAccountInfoAsync(string username, string password) {
            this.GetAccountInfoAsync(username, password, null);
        }
        
        public void GetAccountInfoAsync(string username, string password, object userState) {
            if ((this.onBeginGetAccountInfoDelegate == null)) {
                this.onBeginGetAccountInfoDelegate = new BeginOperationDelegate(this.OnBeginGetAccountInfo);
            }
            if ((this.onEndGetAccountInfoDelegate == null)) {
                this.onEndGetAccountInfoDelegate = new EndOperationDelegate(this.OnEndGetAccountInfo);
            }
            if ((this.onGetAccountInfoCompletedDelegate == null)) {
                this.onGetAccountInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetAccountInfoCompleted);
            }
            base.InvokeAsync(this.onBeginGetAccountInfoDelegate, new object[] {username, password}, this.onEndGetAccountInfoDelegate, this.onGetAccountInfoCompletedDelegate, userState);
        }
        
        public bool UpdateAccountInfo(MonitorAgent.Monitor.Types.AccountDetails accountDetails) {
            return base.Channel.UpdateAccountInfo(accountDetails);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUpdateAccountInfo(MonitorAgent.Monitor.Types.AccountDetails accountDetails, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateAccountInfo(accountDetails, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUpdateAccountInfo(System.IAsyncResult result) {
            return base.Channel.EndUpdateAccountInfo(result);
        }
        
        private System.IAsyncResult OnBeginUpdateAccountInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            MonitorAgent.Monitor.Types.AccountDetails accountDetails = ((MonitorAgent.Monitor.Types.AccountDetails)(inValues[0]));
            return this.BeginUpdateAccountInfo(accountDetails, callback, asyncState);
        }
        
        private object[] OnEndUpdateAccountInfo(System.IAsyncResult result) {
            bool retVal = this.EndUpdateAccountInfo(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUpdateAccountInfoCompleted(object state) {
            if ((this.UpdateAccountInfoCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UpdateAccountInfoCompletedHandler(this, new UpdateAccountInfoCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UpdateAccountInfoAsync(MonitorAgent.Monitor.Types.AccountDetails accountDetails) {
            this.UpdateAccountInfoAsync(accountDetails, null);
        }
        
        public void UpdateAccountInfoAsync(MonitorAgent.Monitor.Types.AccountDetails accountDetails, object userState) {
            if ((this.onBeginUpdateAccountInfoDelegate == null)) {
                this.onBeginUpdateAccountInfoDelegate = new BeginOperationDelegate(this.OnBeginUpdateAccountInfo);
            }
            if ((this.onEndUpdateAccountInfoDelegate == null)) {
                this.onEndUpdateAccountInfoDelegate = new EndOperationDelegate(this.OnEndUpdateAccountInfo);
            }
            if ((this.onUpdateAccountInfoCompletedDelegate == null)) {
                this.onUpdateAccountInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUpdateAccountInfoCompleted);
            }
            base.InvokeAsync(this.onBeginUpdateAccountInfoDelegate, new object[] {accountDetails}, this.onEndUpdateAccountInfoDelegate, this.onUpdateAccountInfoCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.Request[] RegisterOnline(string username, string password, string computerIdentifier) {
            return base.Channel.RegisterOnline(username, password, computerIdentifier);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegisterOnline(string username, string password, string computerIdentifier, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterOnline(username, password, computerIdentifier, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.Request[] EndRegisterOnline(System.IAsyncResult result) {
            return base.Channel.EndRegisterOnline(result);
        }
        
        private System.IAsyncResult OnBeginRegisterOnline(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            return this.BeginRegisterOnline(username, password, computerIdentifier, callback, asyncState);
        }
        
        private object[] OnEndRegisterOnline(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.Request[] retVal = this.EndRegisterOnline(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRegisterOnlineCompleted(object state) {
            if ((this.RegisterOnlineCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RegisterOnlineCompletedHandler(this, new RegisterOnlineCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterOnlineAsync(string username, string password, string computerIdentifier) {
            this.RegisterOnlineAsync(username, password, computerIdentifier, null);
        }
        
        public void RegisterOnlineAsync(string username, string password, string computerIdentifier, object userState) {
            if ((this.onBeginRegisterOnlineDelegate == null)) {
                this.onBeginRegisterOnlineDelegate = new BeginOperationDelegate(this.OnBeginRegisterOnline);
            }
            if ((this.onEndRegisterOnlineDelegate == null)) {
                this.onEndRegisterOnlineDelegate = new EndOperationDelegate(this.OnEndRegisterOnline);
            }
            if ((this.onRegisterOnlineCompletedDelegate == null)) {
                this.onRegisterOnlineCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterOnlineCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterOnlineDelegate, new object[] {username, password, computerIdentifier}, this.onEndRegisterOnlineDelegate, this.onRegisterOnlineCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.Request[] RegisterComputer(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer) {
            return base.Channel.RegisterComputer(username, password, computer);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegisterComputer(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterComputer(username, password, computer, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.Request[] EndRegisterComputer(System.IAsyncResult result) {
            return base.Channel.EndRegisterComputer(result);
        }
        
        private System.IAsyncResult OnBeginRegisterComputer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            MonitorAgent.Monitor.Types.ComputerInformation computer = ((MonitorAgent.Monitor.Types.ComputerInformation)(inValues[2]));
            return this.BeginRegisterComputer(username, password, computer, callback, asyncState);
        }
        
        private object[] OnEndRegisterComputer(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.Request[] retVal = this.EndRegisterComputer(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRegisterComputerCompleted(object state) {
            if ((this.RegisterComputerCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RegisterComputerCompletedHandler(this, new RegisterComputerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterComputerAsync(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer) {
            this.RegisterComputerAsync(username, password, computer, null);
        }
        
        public void RegisterComputerAsync(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer, object userState) {
            if ((this.onBeginRegisterComputerDelegate == null)) {
                this.onBeginRegisterComputerDelegate = new BeginOperationDelegate(this.OnBeginRegisterComputer);
            }
            if ((this.onEndRegisterComputerDelegate == null)) {
                this.onEndRegisterComputerDelegate = new EndOperationDelegate(this.OnEndRegisterComputer);
            }
            if ((this.onRegisterComputerCompletedDelegate == null)) {
                this.onRegisterComputerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterComputerCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterComputerDelegate, new object[] {username, password, computer}, this.onEndRegisterComputerDelegate, this.onRegisterComputerCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.Request[] RegisterWindowsComputer(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer) {
            return base.Channel.RegisterWindowsComputer(username, password, computer);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegisterWindowsComputer(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterWindowsComputer(username, password, computer, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.Request[] EndRegisterWindowsComputer(System.IAsyncResult result) {
            return base.Channel.EndRegisterWindowsComputer(result);
        }
        
        private System.IAsyncResult OnBeginRegisterWindowsComputer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            MonitorAgent.Monitor.Types.ComputerInformation computer = ((MonitorAgent.Monitor.Types.ComputerInformation)(inValues[2]));
            return this.BeginRegisterWindowsComputer(username, password, computer, callback, asyncState);
        }
        
        private object[] OnEndRegisterWindowsComputer(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.Request[] retVal = this.EndRegisterWindowsComputer(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRegisterWindowsComputerCompleted(object state) {
            if ((this.RegisterWindowsComputerCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RegisterWindowsComputerCompletedHandler(this, new RegisterWindowsComputerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterWindowsComputerAsync(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer) {
            this.RegisterWindowsComputerAsync(username, password, computer, null);
        }
        
        public void RegisterWindowsComputerAsync(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer, object userState) {
            if ((this.onBeginRegisterWindowsComputerDelegate == null)) {
                this.onBeginRegisterWindowsComputerDelegate = new BeginOperationDelegate(this.OnBeginRegisterWindowsComputer);
            }
            if ((this.onEndRegisterWindowsComputerDelegate == null)) {
                this.onEndRegisterWindowsComputerDelegate = new EndOperationDelegate(this.OnEndRegisterWindowsComputer);
            }
            if ((this.onRegisterWindowsComputerCompletedDelegate == null)) {
                this.onRegisterWindowsComputerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterWindowsComputerCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterWindowsComputerDelegate, new object[] {username, password, computer}, this.onEndRegisterWindowsComputerDelegate, this.onRegisterWindowsComputerCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.Request[] RegisterLinuxComputer(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer) {
            return base.Channel.RegisterLinuxComputer(username, password, computer);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegisterLinuxComputer(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterLinuxComputer(username, password, computer, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.Request[] EndRegisterLinuxComputer(System.IAsyncResult result) {
            return base.Channel.EndRegisterLinuxComputer(result);
        }
        
        private System.IAsyncResult OnBeginRegisterLinuxComputer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            MonitorAgent.Monitor.Types.ComputerInformation computer = ((MonitorAgent.Monitor.Types.ComputerInformation)(inValues[2]));
            return this.BeginRegisterLinuxComputer(username, password, computer, callback, asyncState);
        }
        
        private object[] OnEndRegisterLinuxComputer(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.Request[] retVal = this.EndRegisterLinuxComputer(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRegisterLinuxComputerCompleted(object state) {
            if ((this.RegisterLinuxComputerCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RegisterLinuxComputerCompletedHandler(this, new RegisterLinuxComputerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterLinuxComputerAsync(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer) {
            this.RegisterLinuxComputerAsync(username, password, computer, null);
        }
        
        public void RegisterLinuxComputerAsync(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer, object userState) {
            if ((this.onBeginRegisterLinuxComputerDelegate == null)) {
                this.onBeginRegisterLinuxComputerDelegate = new BeginOperationDelegate(this.OnBeginRegisterLinuxComputer);
            }
            if ((this.onEndRegisterLinuxComputerDelegate == null)) {
                this.onEndRegisterLinuxComputerDelegate = new EndOperationDelegate(this.OnEndRegisterLinuxComputer);
            }
            if ((this.onRegisterLinuxComputerCompletedDelegate == null)) {
                this.onRegisterLinuxComputerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterLinuxComputerCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterLinuxComputerDelegate, new object[] {username, password, computer}, this.onEndRegisterLinuxComputerDelegate, this.onRegisterLinuxComputerCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.Request[] RegisterMacComputer(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer) {
            return base.Channel.RegisterMacComputer(username, password, computer);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegisterMacComputer(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterMacComputer(username, password, computer, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.Request[] EndRegisterMacComputer(System.IAsyncResult result) {
            return base.Channel.EndRegisterMacComputer(result);
        }
        
        private System.IAsyncResult OnBeginRegisterMacComputer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            MonitorAgent.Monitor.Types.ComputerInformation computer = ((MonitorAgent.Monitor.Types.ComputerInformation)(inValues[2]));
            return this.BeginRegisterMacComputer(username, password, computer, callback, asyncState);
        }
        
        private object[] OnEndRegisterMacComputer(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.Request[] retVal = this.EndRegisterMacComputer(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRegisterMacComputerCompleted(object state) {
            if ((this.RegisterMacComputerCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RegisterMacComputerCompletedHandler(this, new RegisterMacComputerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterMacComputerAsync(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer) {
            this.RegisterMacComputerAsync(username, password, computer, null);
        }
        
        public void RegisterMacComputerAsync(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer, object userState) {
            if ((this.onBeginRegisterMacComputerDelegate == null)) {
                this.onBeginRegisterMacComputerDelegate = new BeginOperationDelegate(this.OnBeginRegisterMacComputer);
            }
            if ((this.onEndRegisterMacComputerDelegate == null)) {
                this.onEndRegisterMacComputerDelegate = new EndOperationDelegate(this.OnEndRegisterMacComputer);
            }
            if ((this.onRegisterMacComputerCompletedDelegate == null)) {
                this.onRegisterMacComputerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterMacComputerCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterMacComputerDelegate, new object[] {username, password, computer}, this.onEndRegisterMacComputerDelegate, this.onRegisterMacComputerCompletedDelegate, userState);
        }
        
        public void RegisterNetworkInterfaces(string username, string password, string computerIdentifier, string[] macAddresses) {
            base.Channel.RegisterNetworkInterfaces(username, password, computerIdentifier, macAddresses);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRegisterNetworkInterfaces(string username, string password, string computerIdentifier, string[] macAddresses, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterNetworkInterfaces(username, password, computerIdentifier, macAddresses, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRegisterNetworkInterfaces(System.IAsyncResult result) {
            base.Channel.EndRegisterNetworkInterfaces(result);
        }
        
        private System.IAsyncResult OnBeginRegisterNetworkInterfaces(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            string[] macAddresses = ((string[])(inValues[3]));
            return this.BeginRegisterNetworkInterfaces(username, password, computerIdentifier, macAddresses, callback, asyncState);
        }
        
        private object[] OnEndRegisterNetworkInterfaces(System.IAsyncResult result) {
            this.EndRegisterNetworkInterfaces(result);
            return null;
        }
        
        private void OnRegisterNetworkInterfacesCompleted(object state) {
            if ((this.RegisterNetworkInterfacesCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RegisterNetworkInterfacesCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterNetworkInterfacesAsync(string username, string password, string computerIdentifier, string[] macAddresses) {
            this.RegisterNetworkInterfacesAsync(username, password, computerIdentifier, macAddresses, null);
        }
        
        public void RegisterNetworkInterfacesAsync(string username, string password, string computerIdentifier, string[] macAddresses, object userState) {
            if ((this.onBeginRegisterNetworkInterfacesDelegate == null)) {
                this.onBeginRegisterNetworkInterfacesDelegate = new BeginOperationDelegate(this.OnBeginRegisterNetworkInterfaces);
            }
            if ((this.onEndRegisterNetworkInterfacesDelegate == null)) {
                this.onEndRegisterNetworkInterfacesDelegate = new EndOperationDelegate(this.OnEndRegisterNetworkInterfaces);
            }
            if ((this.onRegisterNetworkInterfacesCompletedDelegate == null)) {
                this.onRegisterNetworkInterfacesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterNetworkInterfacesCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterNetworkInterfacesDelegate, new object[] {username, password, computerIdentifier, macAddresses}, this.onEndRegisterNetworkInterfacesDelegate, this.onRegisterNetworkInterfacesCompletedDelegate, userState);
        }
        
        public void SetServices(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.InstalledServices services) {
            base.Channel.SetServices(username, password, computerIdentifier, services);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetServices(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.InstalledServices services, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetServices(username, password, computerIdentifier, services, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetServices(System.IAsyncResult result) {
            base.Channel.EndSetServices(result);
        }
        
        private System.IAsyncResult OnBeginSetServices(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.InstalledServices services = ((MonitorAgent.Monitor.Types.InstalledServices)(inValues[3]));
            return this.BeginSetServices(username, password, computerIdentifier, services, callback, asyncState);
        }
        
        private object[] OnEndSetServices(System.IAsyncResult result) {
            this.EndSetServices(result);
            return null;
        }
        
        private void OnSetServicesCompleted(object state) {
            if ((this.SetServicesCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetServicesCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetServicesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.InstalledServices services) {
            this.SetServicesAsync(username, password, computerIdentifier, services, null);
        }
        
        public void SetServicesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.InstalledServices services, object userState) {
            if ((this.onBeginSetServicesDelegate == null)) {
                this.onBeginSetServicesDelegate = new BeginOperationDelegate(this.OnBeginSetServices);
            }
            if ((this.onEndSetServicesDelegate == null)) {
                this.onEndSetServicesDelegate = new EndOperationDelegate(this.OnEndSetServices);
            }
            if ((this.onSetServicesCompletedDelegate == null)) {
                this.onSetServicesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetServicesCompleted);
            }
            base.InvokeAsync(this.onBeginSetServicesDelegate, new object[] {username, password, computerIdentifier, services}, this.onEndSetServicesDelegate, this.onSetServicesCompletedDelegate, userState);
        }
        
        public void SetProcesses(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.RunningProcesses processes) {
            base.Channel.SetProcesses(username, password, computerIdentifier, processes);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetProcesses(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.RunningProcesses processes, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetProcesses(username, password, computerIdentifier, processes, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetProcesses(System.IAsyncResult result) {
            base.Channel.EndSetProcesses(result);
        }
        
        private System.IAsyncResult OnBeginSetProcesses(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.RunningProcesses processes = ((MonitorAgent.Monitor.Types.RunningProcesses)(inValues[3]));
            return this.BeginSetProcesses(username, password, computerIdentifier, processes, callback, asyncState);
        }
        
        private object[] OnEndSetProcesses(System.IAsyncResult result) {
            this.EndSetProcesses(result);
            return null;
        }
        
        private void OnSetProcessesCompleted(object state) {
            if ((this.SetProcessesCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetProcessesCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetProcessesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.RunningProcesses processes) {
            this.SetProcessesAsync(username, password, computerIdentifier, processes, null);
        }
        
        public void SetProcessesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.RunningProcesses processes, object userState) {
            if ((this.onBeginSetProcessesDelegate == null)) {
                this.onBeginSetProcessesDelegate = new BeginOperationDelegate(this.OnBeginSetProcesses);
            }
            if ((this.onEndSetProcessesDelegate == null)) {
                this.onEndSetProcessesDelegate = new EndOperationDelegate(this.OnEndSetProcesses);
            }
            if ((this.onSetProcessesCompletedDelegate == null)) {
                this.onSetProcessesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetProcessesCompleted);
            }
            base.InvokeAsync(this.onBeginSetProcessesDelegate, new object[] {username, password, computerIdentifier, processes}, this.onEndSetProcessesDelegate, this.onSetProcessesCompletedDelegate, userState);
        }
        
        public void SetComputerDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ComputerDetails details) {
            base.Channel.SetComputerDetails(username, password, computerIdentifier, details);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetComputerDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ComputerDetails details, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetComputerDetails(username, password, computerIdentifier, details, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetComputerDetails(System.IAsyncResult result) {
            base.Channel.EndSetComputerDetails(result);
        }
        
        private System.IAsyncResult OnBeginSetComputerDetails(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.ComputerDetails details = ((MonitorAgent.Monitor.Types.ComputerDetails)(inValues[3]));
            return this.BeginSetComputerDetails(username, password, computerIdentifier, details, callback, asyncState);
        }
        
        private object[] OnEndSetComputerDetails(System.IAsyncResult result) {
            this.EndSetComputerDetails(result);
            return null;
        }
        
        private void OnSetComputerDetailsCompleted(object state) {
            if ((this.SetComputerDetailsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetComputerDetailsCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetComputerDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ComputerDetails details) {
            this.SetComputerDetailsAsync(username, password, computerIdentifier, details, null);
        }
        
        public void SetComputerDetailsAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ComputerDetails details, object userState) {
            if ((this.onBeginSetComputerDetailsDelegate == null)) {
                this.onBeginSetComputerDetailsDelegate = new BeginOperationDelegate(this.OnBeginSetComputerDetails);
            }
            if ((this.onEndSetComputerDetailsDelegate == null)) {
                this.onEndSetComputerDetailsDelegate = new EndOperationDelegate(this.OnEndSetComputerDetails);
            }
            if ((this.onSetComputerDetailsCompletedDelegate == null)) {
                this.onSetComputerDetailsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetComputerDetailsCompleted);
            }
            base.InvokeAsync(this.onBeginSetComputerDetailsDelegate, new object[] {username, password, computerIdentifier, details}, this.onEndSetComputerDetailsDelegate, this.onSetComputerDetailsCompletedDelegate, userState);
        }
        
        public void SetHardwareInfo(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.HardwareInfo hardwareInfo) {
            base.Channel.SetHardwareInfo(username, password, computerIdentifier, hardwareInfo);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetHardwareInfo(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.HardwareInfo hardwareInfo, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetHardwareInfo(username, password, computerIdentifier, hardwareInfo, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetHardwareInfo(System.IAsyncResult result) {
            base.Channel.EndSetHardwareInfo(result);
        }
        
        private System.IAsyncResult OnBeginSetHardwareInfo(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.HardwareInfo hardwareInfo = ((MonitorAgent.Monitor.Types.HardwareInfo)(inValues[3]));
            return this.BeginSetHardwareInfo(username, password, computerIdentifier, hardwareInfo, callback, asyncState);
        }
        
        private object[] OnEndSetHardwareInfo(System.IAsyncResult result) {
            this.EndSetHardwareInfo(result);
            return null;
        }
        
        private void OnSetHardwareInfoCompleted(object state) {
            if ((this.SetHardwareInfoCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetHardwareInfoCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetHardwareInfoAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.HardwareInfo hardwareInfo) {
            this.SetHardwareInfoAsync(username, password, computerIdentifier, hardwareInfo, null);
        }
        
        public void SetHardwareInfoAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.HardwareInfo hardwareInfo, object userState) {
            if ((this.onBeginSetHardwareInfoDelegate == null)) {
                this.onBeginSetHardwareInfoDelegate = new BeginOperationDelegate(this.OnBeginSetHardwareInfo);
            }
            if ((this.onEndSetHardwareInfoDelegate == null)) {
                this.onEndSetHardwareInfoDelegate = new EndOperationDelegate(this.OnEndSetHardwareInfo);
            }
            if ((this.onSetHardwareInfoCompletedDelegate == null)) {
                this.onSetHardwareInfoCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetHardwareInfoCompleted);
            }
            base.InvokeAsync(this.onBeginSetHardwareInfoDelegate, new object[] {username, password, computerIdentifier, hardwareInfo}, this.onEndSetHardwareInfoDelegate, this.onSetHardwareInfoCompletedDelegate, userState);
        }
        
        public void SetHardwareHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.HardwareHistory history) {
            base.Channel.SetHardwareHistory(username, password, computerIdentifier, history);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetHardwareHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.HardwareHistory history, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetHardwareHistory(username, password, computerIdentifier, history, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetHardwareHistory(System.IAsyncResult result) {
            base.Channel.EndSetHardwareHistory(result);
        }
        
        private System.IAsyncResult OnBeginSetHardwareHistory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.HardwareHistory history = ((MonitorAgent.Monitor.Types.HardwareHistory)(inValues[3]));
            return this.BeginSetHardwareHistory(username, password, computerIdentifier, history, callback, asyncState);
        }
        
        private object[] OnEndSetHardwareHistory(System.IAsyncResult result) {
            this.EndSetHardwareHistory(result);
            return null;
        }
        
        private void OnSetHardwareHistoryCompleted(object state) {
            if ((this.SetHardwareHistoryCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetHardwareHistoryCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetHardwareHistoryAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.HardwareHistory history) {
            this.SetHardwareHistoryAsync(username, password, computerIdentifier, history, null);
        }
        
        public void SetHardwareHistoryAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.HardwareHistory history, object userState) {
            if ((this.onBeginSetHardwareHistoryDelegate == null)) {
                this.onBeginSetHardwareHistoryDelegate = new BeginOperationDelegate(this.OnBeginSetHardwareHistory);
            }
            if ((this.onEndSetHardwareHistoryDelegate == null)) {
                this.onEndSetHardwareHistoryDelegate = new EndOperationDelegate(this.OnEndSetHardwareHistory);
            }
            if ((this.onSetHardwareHistoryCompletedDelegate == null)) {
                this.onSetHardwareHistoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetHardwareHistoryCompleted);
            }
            base.InvokeAsync(this.onBeginSetHardwareHistoryDelegate, new object[] {username, password, computerIdentifier, history}, this.onEndSetHardwareHistoryDelegate, this.onSetHardwareHistoryCompletedDelegate, userState);
        }
        
        public void SetHardDrives(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.HardDrives hardDrives) {
            base.Channel.SetHardDrives(username, password, computerIdentifier, hardDrives);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetHardDrives(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.HardDrives hardDrives, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetHardDrives(username, password, computerIdentifier, hardDrives, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetHardDrives(System.IAsyncResult result) {
            base.Channel.EndSetHardDrives(result);
        }
        
        private System.IAsyncResult OnBeginSetHardDrives(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.HardDrives hardDrives = ((MonitorAgent.Monitor.Types.HardDrives)(inValues[3]));
            return this.BeginSetHardDrives(username, password, computerIdentifier, hardDrives, callback, asyncState);
        }
        
        private object[] OnEndSetHardDrives(System.IAsyncResult result) {
            this.EndSetHardDrives(result);
            return null;
        }
        
        private void OnSetHardDrivesCompleted(object state) {
            if ((this.SetHardDrivesCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetHardDrivesCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetHardDrivesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.HardDrives hardDrives) {
            this.SetHardDrivesAsync(username, password, computerIdentifier, hardDrives, null);
        }
        
        public void SetHardDrivesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.HardDrives hardDrives, object userState) {
            if ((this.onBeginSetHardDrivesDelegate == null)) {
                this.onBeginSetHardDrivesDelegate = new BeginOperationDelegate(this.OnBeginSetHardDrives);
            }
            if ((this.onEndSetHardDrivesDelegate == null)) {
                this.onEndSetHardDrivesDelegate = new EndOperationDelegate(this.OnEndSetHardDrives);
            }
            if ((this.onSetHardDrivesCompletedDelegate == null)) {
                this.onSetHardDrivesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetHardDrivesCompleted);
            }
            base.InvokeAsync(this.onBeginSetHardDrivesDelegate, new object[] {username, password, computerIdentifier, hardDrives}, this.onEndSetHardDrivesDelegate, this.onSetHardDrivesCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.MobileDevice[] GetRegisteredMobileDevices(string username, string password) {
            return base.Channel.GetRegisteredMobileDevices(username, password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRegisteredMobileDevices(string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRegisteredMobileDevices(username, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.MobileDevice[] EndGetRegisteredMobileDevices(System.IAsyncResult result) {
            return base.Channel.EndGetRegisteredMobileDevices(result);
        }
        
        private System.IAsyncResult OnBeginGetRegisteredMobileDevices(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return this.BeginGetRegisteredMobileDevices(username, password, callback, asyncState);
        }
        
        private object[] OnEndGetRegisteredMobileDevices(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.MobileDevice[] retVal = this.EndGetRegisteredMobileDevices(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetRegisteredMobileDevicesCompleted(object state) {
            if ((this.GetRegisteredMobileDevicesCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetRegisteredMobileDevicesCompletedHandler(this, new GetRegisteredMobileDevicesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetRegisteredMobileDevicesAsync(string username, string password) {
            this.GetRegisteredMobileDevicesAsync(username, password, null);
        }
        
        public void GetRegisteredMobileDevicesAsync(string username, string password, object userState) {
            if ((this.onBeginGetRegisteredMobileDevicesDelegate == null)) {
                this.onBeginGetRegisteredMobileDevicesDelegate = new BeginOperationDelegate(this.OnBeginGetRegisteredMobileDevices);
            }
            if ((this.onEndGetRegisteredMobileDevicesDelegate == null)) {
                this.onEndGetRegisteredMobileDevicesDelegate = new EndOperationDelegate(this.OnEndGetRegisteredMobileDevices);
            }
            if ((this.onGetRegisteredMobileDevicesCompletedDelegate == null)) {
                this.onGetRegisteredMobileDevicesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRegisteredMobileDevicesCompleted);
            }
            base.InvokeAsync(this.onBeginGetRegisteredMobileDevicesDelegate, new object[] {username, password}, this.onEndGetRegisteredMobileDevicesDelegate, this.onGetRegisteredMobileDevicesCompletedDelegate, userState);
        }
        
        public bool BlockUnblockMobileDevice(string username, string password, string mobileDeviceIdentifier, bool block) {
            return base.Channel.BlockUnblockMobileDevice(username, password, mobileDeviceIdentifier, block);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginBlockUnblockMobileDevice(string username, string password, string mobileDeviceIdentifier, bool block, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginBlockUnblockMobileDevice(username, password, mobileDeviceIdentifier, block, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndBlockUnblockMobileDevice(System.IAsyncResult result) {
            return base.Channel.EndBlockUnblockMobileDevice(result);
        }
        
        private System.IAsyncResult OnBeginBlockUnblockMobileDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string mobileDeviceIdentifier = ((string)(inValues[2]));
            bool block = ((bool)(inValues[3]));
            return this.BeginBlockUnblockMobileDevice(username, password, mobileDeviceIdentifier, block, callback, asyncState);
        }
        
        private object[] OnEndBlockUnblockMobileDevice(System.IAsyncResult result) {
            bool retVal = this.EndBlockUnblockMobileDevice(result);
            return new object[] {
                    retVal};
        }
        
        private void OnBlockUnblockMobileDeviceCompleted(object state) {
            if ((this.BlockUnblockMobileDeviceCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.BlockUnblockMobileDeviceCompletedHandler(this, new BlockUnblockMobileDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void BlockUnblockMobileDeviceAsync(string username, string password, string mobileDeviceIdentifier, bool block) {
            this.BlockUnblockMobileDeviceAsync(username, password, mobileDeviceIdentifier, block, null);
        }
        
        public void BlockUnblockMobileDeviceAsync(string username, string password, string mobileDeviceIdentifier, bool block, object userState) {
            if ((this.onBeginBlockUnblockMobileDeviceDelegate == null)) {
                this.onBeginBlockUnblockMobileDeviceDelegate = new BeginOperationDelegate(this.OnBeginBlockUnblockMobileDevice);
            }
            if ((this.onEndBlockUnblockMobileDeviceDelegate == null)) {
                this.onEndBlockUnblockMobileDeviceDelegate = new EndOperationDelegate(this.OnEndBlockUnblockMobileDevice);
            }
            if ((this.onBlockUnblockMobileDeviceCompletedDelegate == null)) {
                this.onBlockUnblockMobileDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnBlockUnblockMobileDeviceCompleted);
            }
            base.InvokeAsync(this.onBeginBlockUnblockMobileDeviceDelegate, new object[] {username, password, mobileDeviceIdentifier, block}, this.onEndBlockUnblockMobileDeviceDelegate, this.onBlockUnblockMobileDeviceCompletedDelegate, userState);
        }
        
        public bool DeleteMobileDevice(string username, string password, string mobileDeviceIdentifier) {
            return base.Channel.DeleteMobileDevice(username, password, mobileDeviceIdentifier);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDeleteMobileDevice(string username, string password, string mobileDeviceIdentifier, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDeleteMobileDevice(username, password, mobileDeviceIdentifier, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndDeleteMobileDevice(System.IAsyncResult result) {
            return base.Channel.EndDeleteMobileDevice(result);
        }
        
        private System.IAsyncResult OnBeginDeleteMobileDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string mobileDeviceIdentifier = ((string)(inValues[2]));
            return this.BeginDeleteMobileDevice(username, password, mobileDeviceIdentifier, callback, asyncState);
        }
        
        private object[] OnEndDeleteMobileDevice(System.IAsyncResult result) {
            bool retVal = this.EndDeleteMobileDevice(result);
            return new object[] {
                    retVal};
        }
        
        private void OnDeleteMobileDeviceCompleted(object state) {
            if ((this.DeleteMobileDeviceCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DeleteMobileDeviceCompletedHandler(this, new DeleteMobileDeviceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DeleteMobileDeviceAsync(string username, string password, string mobileDeviceIdentifier) {
            this.DeleteMobileDeviceAsync(username, password, mobileDeviceIdentifier, null);
        }
        
        public void DeleteMobileDeviceAsync(string username, string password, string mobileDeviceIdentifier, object userState) {
            if ((this.onBeginDeleteMobileDeviceDelegate == null)) {
                this.onBeginDeleteMobileDeviceDelegate = new BeginOperationDelegate(this.OnBeginDeleteMobileDevice);
            }
            if ((this.onEndDeleteMobileDeviceDelegate == null)) {
                this.onEndDeleteMobileDeviceDelegate = new EndOperationDelegate(this.OnEndDeleteMobileDevice);
            }
            if ((this.onDeleteMobileDeviceCompletedDelegate == null)) {
                this.onDeleteMobileDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDeleteMobileDeviceCompleted);
            }
            base.InvokeAsync(this.onBeginDeleteMobileDeviceDelegate, new object[] {username, password, mobileDeviceIdentifier}, this.onEndDeleteMobileDeviceDelegate, this.onDeleteMobileDeviceCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.MobileDeviceAccessPolicy GetMobileDeviceAccessPolicy(string username, string password, string mobileDeviceIdentifier) {
            return base.Channel.GetMobileDeviceAccessPolicy(username, password, mobileDeviceIdentifier);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetMobileDeviceAccessPolicy(string username, string password, string mobileDeviceIdentifier, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetMobileDeviceAccessPolicy(username, password, mobileDeviceIdentifier, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.MobileDeviceAccessPolicy EndGetMobileDeviceAccessPolicy(System.IAsyncResult result) {
            return base.Channel.EndGetMobileDeviceAccessPolicy(result);
        }
        
        private System.IAsyncResult OnBeginGetMobileDeviceAccessPolicy(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string mobileDeviceIdentifier = ((string)(inValues[2]));
            return this.BeginGetMobileDeviceAccessPolicy(username, password, mobileDeviceIdentifier, callback, asyncState);
        }
        
        private object[] OnEndGetMobileDeviceAccessPolicy(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.MobileDeviceAccessPolicy retVal = this.EndGetMobileDeviceAccessPolicy(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetMobileDeviceAccessPolicyCompleted(object state) {
            if ((this.GetMobileDeviceAccessPolicyCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetMobileDeviceAccessPolicyCompletedHandler(this, new GetMobileDeviceAccessPolicyCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetMobileDeviceAccessPolicyAsync(string username, string password, string mobileDeviceIdentifier) {
            this.GetMobileDeviceAccessPolicyAsync(username, password, mobileDeviceIdentifier, null);
        }
        
        public void GetMobileDeviceAccessPolicyAsync(string username, string password, string mobileDeviceIdentifier, object userState) {
            if ((this.onBeginGetMobileDeviceAccessPolicyDelegate == null)) {
                this.onBeginGetMobileDeviceAccessPolicyDelegate = new BeginOperationDelegate(this.OnBeginGetMobileDeviceAccessPolicy);
            }
            if ((this.onEndGetMobileDeviceAccessPolicyDelegate == null)) {
                this.onEndGetMobileDeviceAccessPolicyDelegate = new EndOperationDelegate(this.OnEndGetMobileDeviceAccessPolicy);
            }
            if ((this.onGetMobileDeviceAccessPolicyCompletedDelegate == null)) {
                this.onGetMobileDeviceAccessPolicyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetMobileDeviceAccessPolicyCompleted);
            }
            base.InvokeAsync(this.onBeginGetMobileDeviceAccessPolicyDelegate, new object[] {username, password, mobileDeviceIdentifier}, this.onEndGetMobileDeviceAccessPolicyDelegate, this.onGetMobileDeviceAccessPolicyCompletedDelegate, userState);
        }
        
        public bool SetMobileDeviceAccessPolicy(string username, string password, MonitorAgent.Monitor.Types.MobileDeviceAccessPolicy mobileDevicePolicy) {
            return base.Channel.SetMobileDeviceAccessPolicy(username, password, mobileDevicePolicy);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetMobileDeviceAccessPolicy(string username, string password, MonitorAgent.Monitor.Types.MobileDeviceAccessPolicy mobileDevicePolicy, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetMobileDeviceAccessPolicy(username, password, mobileDevicePolicy, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSetMobileDeviceAccessPolicy(System.IAsyncResult result) {
            return base.Channel.EndSetMobileDeviceAccessPolicy(result);
        }
        
        private System.IAsyncResult OnBeginSetMobileDeviceAccessPolicy(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            MonitorAgent.Monitor.Types.MobileDeviceAccessPolicy mobileDevicePolicy = ((MonitorAgent.Monitor.Types.MobileDeviceAccessPolicy)(inValues[2]));
            return this.BeginSetMobileDeviceAccessPolicy(username, password, mobileDevicePolicy, callback, asyncState);
        }
        
        private object[] OnEndSetMobileDeviceAccessPolicy(System.IAsyncResult result) {
            bool retVal = this.EndSetMobileDeviceAccessPolicy(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSetMobileDeviceAccessPolicyCompleted(object state) {
            if ((this.SetMobileDeviceAccessPolicyCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetMobileDeviceAccessPolicyCompletedHandler(this, new SetMobileDeviceAccessPolicyCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetMobileDeviceAccessPolicyAsync(string username, string password, MonitorAgent.Monitor.Types.MobileDeviceAccessPolicy mobileDevicePolicy) {
            this.SetMobileDeviceAccessPolicyAsync(username, password, mobileDevicePolicy, null);
        }
        
        public void SetMobileDeviceAccessPolicyAsync(string username, string password, MonitorAgent.Monitor.Types.MobileDeviceAccessPolicy mobileDevicePolicy, object userState) {
            if ((this.onBeginSetMobileDeviceAccessPolicyDelegate == null)) {
                this.onBeginSetMobileDeviceAccessPolicyDelegate = new BeginOperationDelegate(this.OnBeginSetMobileDeviceAccessPolicy);
            }
            if ((this.onEndSetMobileDeviceAccessPolicyDelegate == null)) {
                this.onEndSetMobileDeviceAccessPolicyDelegate = new EndOperationDelegate(this.OnEndSetMobileDeviceAccessPolicy);
            }
            if ((this.onSetMobileDeviceAccessPolicyCompletedDelegate == null)) {
                this.onSetMobileDeviceAccessPolicyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetMobileDeviceAccessPolicyCompleted);
            }
            base.InvokeAsync(this.onBeginSetMobileDeviceAccessPolicyDelegate, new object[] {username, password, mobileDevicePolicy}, this.onEndSetMobileDeviceAccessPolicyDelegate, this.onSetMobileDeviceAccessPolicyCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.ComputerInformation[] GetRegisteredComputersAccountOnly(string username, string password) {
            return base.Channel.GetRegisteredComputersAccountOnly(username, password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRegisteredComputersAccountOnly(string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRegisteredComputersAccountOnly(username, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.ComputerInformation[] EndGetRegisteredComputersAccountOnly(System.IAsyncResult result) {
            return base.Channel.EndGetRegisteredComputersAccountOnly(result);
        }
        
        private System.IAsyncResult OnBeginGetRegisteredComputersAccountOnly(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return this.BeginGetRegisteredComputersAccountOnly(username, password, callback, asyncState);
        }
        
        private object[] OnEndGetRegisteredComputersAccountOnly(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.ComputerInformation[] retVal = this.EndGetRegisteredComputersAccountOnly(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetRegisteredComputersAccountOnlyCompleted(object state) {
            if ((this.GetRegisteredComputersAccountOnlyCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetRegisteredComputersAccountOnlyCompletedHandler(this, new GetRegisteredComputersAccountOnlyCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetRegisteredComputersAccountOnlyAsync(string username, string password) {
            this.GetRegisteredComputersAccountOnlyAsync(username, password, null);
        }
        
        public void GetRegisteredComputersAccountOnlyAsync(string username, string password, object userState) {
            if ((this.onBeginGetRegisteredComputersAccountOnlyDelegate == null)) {
                this.onBeginGetRegisteredComputersAccountOnlyDelegate = new BeginOperationDelegate(this.OnBeginGetRegisteredComputersAccountOnly);
            }
            if ((this.onEndGetRegisteredComputersAccountOnlyDelegate == null)) {
                this.onEndGetRegisteredComputersAccountOnlyDelegate = new EndOperationDelegate(this.OnEndGetRegisteredComputersAccountOnly);
            }
            if ((this.onGetRegisteredComputersAccountOnlyCompletedDelegate == null)) {
                this.onGetRegisteredComputersAccountOnlyCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRegisteredComputersAccountOnlyCompleted);
            }
            base.InvokeAsync(this.onBeginGetRegisteredComputersAccountOnlyDelegate, new object[] {username, password}, this.onEndGetRegisteredComputersAccountOnlyDelegate, this.onGetRegisteredComputersAccountOnlyCompletedDelegate, userState);
        }
        
        public MonitorAgent.Monitor.Types.ComputerInformation[] GetRegisteredComputers(string username, string password) {
            return base.Channel.GetRegisteredComputers(username, password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetRegisteredComputers(string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetRegisteredComputers(username, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.ComputerInformation[] EndGetRegisteredComputers(System.IAsyncResult result) {
            return base.Channel.EndGetRegisteredComputers(result);
        }
        
        private System.IAsyncResult OnBeginGetRegisteredComputers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return this.BeginGetRegisteredComputers(username, password, callback, asyncState);
        }
        
        private object[] OnEndGetRegisteredComputers(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.ComputerInformation[] retVal = this.EndGetRegisteredComputers(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetRegisteredComputersCompleted(object state) {
            if ((this.GetRegisteredComputersCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetRegisteredComputersCompletedHandler(this, new GetRegisteredComputersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetRegisteredComputersAsync(string username, string password) {
            this.GetRegisteredComputersAsync(username, password, null);
        }
        
        public void GetRegisteredComputersAsync(string username, string password, object userState) {
            if ((this.onBeginGetRegisteredComputersDelegate == null)) {
                this.onBeginGetRegisteredComputersDelegate = new BeginOperationDelegate(this.OnBeginGetRegisteredComputers);
            }
            if ((this.onEndGetRegisteredComputersDelegate == null)) {
                this.onEndGetRegisteredComputersDelegate = new EndOperationDelegate(this.OnEndGetRegisteredComputers);
            }
            if ((this.onGetRegisteredComputersCompletedDelegate == null)) {
                this.onGetRegisteredComputersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetRegisteredComputersCompleted);
            }
            base.InvokeAsync(this.onBeginGetRegisteredComputersDelegate, new object[] {username, password}, this.onEndGetRegisteredComputersDelegate, this.onGetRegisteredComputersCompletedDelegate, userState);
        }
        
        public bool CompletelyRemoveRegisteredComputer(string username, string password, string computerIdentifier, string confirmationCode) {
            return base.Channel.CompletelyRemoveRegisteredComputer(username, password, computerIdentifier, confirmationCode);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCompletelyRemoveRegisteredComputer(string username, string password, string computerIdentifier, string confirmationCode, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCompletelyRemoveRegisteredComputer(username, password, computerIdentifier, confirmationCode, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndCompletelyRemoveRegisteredComputer(System.IAsyncResult result) {
            return base.Channel.EndCompletelyRemoveRegisteredComputer(result);
        }
        
        private System.IAsyncResult OnBeginCompletelyRemoveRegisteredComputer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            string confirmationCode = ((string)(inValues[3]));
            return this.BeginCompletelyRemoveRegisteredComputer(username, password, computerIdentifier, confirmationCode, callback, asyncState);
        }
        
        private object[] OnEndCompletelyRemoveRegisteredComputer(System.IAsyncResult result) {
            bool retVal = this.EndCompletelyRemoveRegisteredComputer(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCompletelyRemoveRegisteredComputerCompleted(object state) {
            if ((this.CompletelyRemoveRegisteredComputerCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CompletelyRemoveRegisteredComputerCompletedHandler(this, new CompletelyRemoveRegisteredComputerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CompletelyRemoveRegisteredComputerAsync(string username, string password, string computerIdentifier, string confirmationCode) {
            this.CompletelyRemoveRegisteredComputerAsync(username, password, computerIdentifier, confirmationCode, null);
        }
        
        public void CompletelyRemoveRegisteredComputerAsync(string username, string password, string computerIdentifier, string confirmationCode, object userState) {
            if ((this.onBeginCompletelyRemoveRegisteredComputerDelegate == null)) {
                this.onBeginCompletelyRemoveRegisteredComputerDelegate = new BeginOperationDelegate(this.OnBeginCompletelyRemoveRegisteredComputer);
            }
            if ((this.onEndCompletelyRemoveRegisteredComputerDelegate == null)) {
                this.onEndCompletelyRemoveRegisteredComputerDelegate = new EndOperationDelegate(this.OnEndCompletelyRemoveRegisteredComputer);
            }
            if ((this.onCompletelyRemoveRegisteredComputerCompletedDelegate == null)) {
                this.onCompletelyRemoveRegisteredComputerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCompletelyRemoveRegisteredComputerCompleted);
            }
            base.InvokeAsync(this.onBeginCompletelyRemoveRegisteredComputerDelegate, new object[] {username, password, computerIdentifier, confirmationCode}, this.onEndCompletelyRemoveRegisteredComputerDelegate, this.onCompletelyRemoveRegisteredComputerCompletedDelegate, userState);
        }
        
        public bool RemoveRegisteredComputer(string username, string password, string computerIdentifier) {
            return base.Channel.RemoveRegisteredComputer(username, password, computerIdentifier);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveRegisteredComputer(string username, string password, string computerIdentifier, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveRegisteredComputer(username, password, computerIdentifier, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndRemoveRegisteredComputer(System.IAsyncResult result) {
            return base.Channel.EndRemoveRegisteredComputer(result);
        }
        
        private System.IAsyncResult OnBeginRemoveRegisteredComputer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            return this.BeginRemoveRegisteredComputer(username, password, computerIdentifier, callback, asyncState);
        }
        
        private object[] OnEndRemoveRegisteredComputer(System.IAsyncResult result) {
            bool retVal = this.EndRemoveRegisteredComputer(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRemoveRegisteredComputerCompleted(object state) {
            if ((this.RemoveRegisteredComputerCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveRegisteredComputerCompletedHandler(this, new RemoveRegisteredComputerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveRegisteredComputerAsync(string username, string password, string computerIdentifier) {
            this.RemoveRegisteredComputerAsync(username, password, computerIdentifier, null);
        }
        
        public void RemoveRegisteredComputerAsync(string username, string password, string computerIdentifier, object userState) {
            if ((this.onBeginRemoveRegisteredComputerDelegate == null)) {
                this.onBeginRemoveRegisteredComputerDelegate = new BeginOperationDelegate(this.OnBeginRemoveRegisteredComputer);
            }
            if ((this.onEndRemoveRegisteredComputerDelegate == null)) {
                this.onEndRemoveRegisteredComputerDelegate = new EndOperationDelegate(this.OnEndRemoveRegisteredComputer);
            }
            if ((this.onRemoveRegisteredComputerCompletedDelegate == null)) {
                this.onRemoveRegisteredComputerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveRegisteredComputerCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveRegisteredComputerDelegate, new object[] {username, password, computerIdentifier}, this.onEndRemoveRegisteredComputerDelegate, this.onRemoveRegisteredComputerCompletedDelegate, userState);
        }
        
        public bool ChangePassword(string username, string password, string newPassword) {
            return base.Channel.ChangePassword(username, password, newPassword);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginChangePassword(string username, string password, string newPassword, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangePassword(username, password, newPassword, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndChangePassword(System.IAsyncResult result) {
            return base.Channel.EndChangePassword(result);
        }
        
        private System.IAsyncResult OnBeginChangePassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string newPassword = ((string)(inValues[2]));
            return this.BeginChangePassword(username, password, newPassword, callback, asyncState);
        }
        
        private object[] OnEndChangePassword(System.IAsyncResult result) {
            bool retVal = this.EndChangePassword(result);
            return new object[] {
                    retVal};
        }
        
        private void OnChangePasswordCompleted(object state) {
            if ((this.ChangePasswordCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ChangePasswordCompletedHandler(this, new ChangePasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ChangePasswordAsync(string username, string password, string newPassword) {
            this.ChangePasswordAsync(username, password, newPassword, null);
        }
        
        public void ChangePasswordAsync(string username, string password, string newPassword, object userState) {
            if ((this.onBeginChangePasswordDelegate == null)) {
                this.onBeginChangePasswordDelegate = new BeginOperationDelegate(this.OnBeginChangePassword);
            }
            if ((this.onEndChangePasswordDelegate == null)) {
                this.onEndChangePasswordDelegate = new EndOperationDelegate(this.OnEndChangePassword);
            }
            if ((this.onChangePasswordCompletedDelegate == null)) {
                this.onChangePasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnChangePasswordCompleted);
            }
            base.InvokeAsync(this.onBeginChangePasswordDelegate, new object[] {username, password, newPassword}, this.onEndChangePasswordDelegate, this.onChangePasswordCompletedDelegate, userState);
        }
        
        public bool ChangeEmailAddress(string username, string password, string activationCode, string newEmailAddress) {
            return base.Channel.ChangeEmailAddress(username, password, activationCode, newEmailAddress);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginChangeEmailAddress(string username, string password, string activationCode, string newEmailAddress, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginChangeEmailAddress(username, password, activationCode, newEmailAddress, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndChangeEmailAddress(System.IAsyncResult result) {
            return base.Channel.EndChangeEmailAddress(result);
        }
        
        private System.IAsyncResult OnBeginChangeEmailAddress(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string activationCode = ((string)(inValues[2]));
            string newEmailAddress = ((string)(inValues[3]));
            return this.BeginChangeEmailAddress(username, password, activationCode, newEmailAddress, callback, asyncState);
        }
        
        private object[] OnEndChangeEmailAddress(System.IAsyncResult result) {
            bool retVal = this.EndChangeEmailAddress(result);
            return new object[] {
                    retVal};
        }
        
        private void OnChangeEmailAddressCompleted(object state) {
            if ((this.ChangeEmailAddressCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ChangeEmailAddressCompletedHandler(this, new ChangeEmailAddressCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ChangeEmailAddressAsync(string username, string password, string activationCode, string newEmailAddress) {
            this.ChangeEmailAddressAsync(username, password, activationCode, newEmailAddress, null);
        }
        
        public void ChangeEmailAddressAsync(string username, string password, string activationCode, string newEmailAddress, object userState) {
            if ((this.onBeginChangeEmailAddressDelegate == null)) {
                this.onBeginChangeEmailAddressDelegate = new BeginOperationDelegate(this.OnBeginChangeEmailAddress);
            }
            if ((this.onEndChangeEmailAddressDelegate == null)) {
                this.onEndChangeEmailAddressDelegate = new EndOperationDelegate(this.OnEndChangeEmailAddress);
            }
            if ((this.onChangeEmailAddressCompletedDelegate == null)) {
                this.onChangeEmailAddressCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnChangeEmailAddressCompleted);
            }
            base.InvokeAsync(this.onBeginChangeEmailAddressDelegate, new object[] {username, password, activationCode, newEmailAddress}, this.onEndChangeEmailAddressDelegate, this.onChangeEmailAddressCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public event System.EventHandler<ChangeEmailAddressCompletedEventArgs> ChangeEmailAddressCompleted {
            add {
                CombineHandler(ref this.ChangeEmailAddressCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.ChangeEmailAddressCompletedHandler, value);
            }
        }
        
        public bool UsernameIsAvailable(string username) {
            return base.Channel.UsernameIsAvailable(username);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginUsernameIsAvailable(string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUsernameIsAvailable(username, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndUsernameIsAvailable(System.IAsyncResult result) {
            return base.Channel.EndUsernameIsAvailable(result);
        }
        
        private System.IAsyncResult OnBeginUsernameIsAvailable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            return this.BeginUsernameIsAvailable(username, callback, asyncState);
        }
        
        private object[] OnEndUsernameIsAvailable(System.IAsyncResult result) {
            bool retVal = this.EndUsernameIsAvailable(result);
            return new object[] {
                    retVal};
        }
        
        private void OnUsernameIsAvailableCompleted(object state) {
            if ((this.UsernameIsAvailableCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.UsernameIsAvailableCompletedHandler(this, new UsernameIsAvailableCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void UsernameIsAvailableAsync(string username) {
            this.UsernameIsAvailableAsync(username, null);
        }
        
        public void UsernameIsAvailableAsync(string username, object userState) {
            if ((this.onBeginUsernameIsAvailableDelegate == null)) {
                this.onBeginUsernameIsAvailableDelegate = new BeginOperationDelegate(this.OnBeginUsernameIsAvailable);
            }
            if ((this.onEndUsernameIsAvailableDelegate == null)) {
                this.onEndUsernameIsAvailableDelegate = new EndOperationDelegate(this.OnEndUsernameIsAvailable);
            }
            if ((this.onUsernameIsAvailableCompletedDelegate == null)) {
                this.onUsernameIsAvailableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnUsernameIsAvailableCompleted);
            }
            base.InvokeAsync(this.onBeginUsernameIsAvailableDelegate, new object[] {username}, this.onEndUsernameIsAvailableDelegate, this.onUsernameIsAvailableCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public event System.EventHandler<UsernameIsAvailableCompletedEventArgs> UsernameIsAvailableCompleted {
            add {
                CombineHandler(ref this.UsernameIsAvailableCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.UsernameIsAvailableCompletedHandler, value);
            }
        }
        
        public bool EmailAddressIsAvailable(string emailAddress) {
            return base.Channel.EmailAddressIsAvailable(emailAddress);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginEmailAddressIsAvailable(string emailAddress, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEmailAddressIsAvailable(emailAddress, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndEmailAddressIsAvailable(System.IAsyncResult result) {
            return base.Channel.EndEmailAddressIsAvailable(result);
        }
        
        private System.IAsyncResult OnBeginEmailAddressIsAvailable(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string emailAddress = ((string)(inValues[0]));
            return this.BeginEmailAddressIsAvailable(emailAddress, callback, asyncState);
        }
        
        private object[] OnEndEmailAddressIsAvailable(System.IAsyncResult result) {
            bool retVal = this.EndEmailAddressIsAvailable(result);
            return new object[] {
                    retVal};
        }
        
        private void OnEmailAddressIsAvailableCompleted(object state) {
            if ((this.EmailAddressIsAvailableCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.EmailAddressIsAvailableCompletedHandler(this, new EmailAddressIsAvailableCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void EmailAddressIsAvailableAsync(string emailAddress) {
            this.EmailAddressIsAvailableAsync(emailAddress, null);
        }
        
        public void EmailAddressIsAvailableAsync(string emailAddress, object userState) {
            if ((this.onBeginEmailAddressIsAvailableDelegate == null)) {
                this.onBeginEmailAddressIsAvailableDelegate = new BeginOperationDelegate(this.OnBeginEmailAddressIsAvailable);
            }
            if ((this.onEndEmailAddressIsAvailableDelegate == null)) {
                this.onEndEmailAddressIsAvailableDelegate = new EndOperationDelegate(this.OnEndEmailAddressIsAvailable);
            }
            if ((this.onEmailAddressIsAvailableCompletedDelegate == null)) {
                this.onEmailAddressIsAvailableCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnEmailAddressIsAvailableCompleted);
            }
            base.InvokeAsync(this.onBeginEmailAddressIsAvailableDelegate, new object[] {emailAddress}, this.onEndEmailAddressIsAvailableDelegate, this.onEmailAddressIsAvailableCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public event System.EventHandler<EmailAddressIsAvailableCompletedEventArgs> EmailAddressIsAvailableCompleted {
            add {
                CombineHandler(ref this.EmailAddressIsAvailableCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.EmailAddressIsAvailableCompletedHandler, value);
            }
        }
        
        public string GenerateEmailActivationCode(string emailAddress, string fullName) {
            return base.Channel.GenerateEmailActivationCode(emailAddress, fullName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGenerateEmailActivationCode(string emailAddress, string fullName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGenerateEmailActivationCode(emailAddress, fullName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndGenerateEmailActivationCode(System.IAsyncResult result) {
            return base.Channel.EndGenerateEmailActivationCode(result);
        }
        
        private System.IAsyncResult OnBeginGenerateEmailActivationCode(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string emailAddress = ((string)(inValues[0]));
            string fullName = ((string)(inValues[1]));
            return this.BeginGenerateEmailActivationCode(emailAddress, fullName, callback, asyncState);
        }
        
        private object[] OnEndGenerateEmailActivationCode(System.IAsyncResult result) {
            string retVal = this.EndGenerateEmailActivationCode(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGenerateEmailActivationCodeCompleted(object state) {
            if ((this.GenerateEmailActivationCodeCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GenerateEmailActivationCodeCompletedHandler(this, new GenerateEmailActivationCodeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GenerateEmailActivationCodeAsync(string emailAddress, string fullName) {
            this.GenerateEmailActivationCodeAsync(emailAddress, fullName, null);
        }
        
        public void GenerateEmailActivationCodeAsync(string emailAddress, string fullName, object userState) {
            if ((this.onBeginGenerateEmailActivationCodeDelegate == null)) {
                this.onBeginGenerateEmailActivationCodeDelegate = new BeginOperationDelegate(this.OnBeginGenerateEmailActivationCode);
            }
            if ((this.onEndGenerateEmailActivationCodeDelegate == null)) {
                this.onEndGenerateEmailActivationCodeDelegate = new EndOperationDelegate(this.OnEndGenerateEmailActivationCode);
            }
            if ((this.onGenerateEmailActivationCodeCompletedDelegate == null)) {
                this.onGenerateEmailActivationCodeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGenerateEmailActivationCodeCompleted);
            }
            base.InvokeAsync(this.onBeginGenerateEmailActivationCodeDelegate, new object[] {emailAddress, fullName}, this.onEndGenerateEmailActivationCodeDelegate, this.onGenerateEmailActivationCodeCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public event System.EventHandler<GenerateEmailActivationCodeCompletedEventArgs> GenerateEmailActivationCodeCompleted {
            add {
                CombineHandler(ref this.GenerateEmailActivationCodeCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.GenerateEmailActivationCodeCompletedHandler, value);
            }
        }
        
        public bool CreateAccount(MonitorAgent.Monitor.Types.AccountDetails accountDetails) {
            return base.Channel.CreateAccount(accountDetails);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCreateAccount(MonitorAgent.Monitor.Types.AccountDetails accountDetails, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCreateAccount(accountDetails, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndCreateAccount(System.IAsyncResult result) {
            return base.Channel.EndCreateAccount(result);
        }
        
        private System.IAsyncResult OnBeginCreateAccount(object[] inValues, System.AsyncCallback callback, object asyncState) {
            MonitorAgent.Monitor.Types.AccountDetails accountDetails = ((MonitorAgent.Monitor.Types.AccountDetails)(inValues[0]));
            return this.BeginCreateAccount(accountDetails, callback, asyncState);
        }
        
        private object[] OnEndCreateAccount(System.IAsyncResult result) {
            bool retVal = this.EndCreateAccount(result);
            return new object[] {
                    retVal};
        }
        
        private void OnCreateAccountCompleted(object state) {
            if ((this.CreateAccountCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CreateAccountCompletedHandler(this, new CreateAccountCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CreateAccountAsync(MonitorAgent.Monitor.Types.AccountDetails accountDetails) {
            this.CreateAccountAsync(accountDetails, null);
        }
        
        public void CreateAccountAsync(MonitorAgent.Monitor.Types.AccountDetails accountDetails, object userState) {
            if ((this.onBeginCreateAccountDelegate == null)) {
                this.onBeginCreateAccountDelegate = new BeginOperationDelegate(this.OnBeginCreateAccount);
            }
            if ((this.onEndCreateAccountDelegate == null)) {
                this.onEndCreateAccountDelegate = new EndOperationDelegate(this.OnEndCreateAccount);
            }
            if ((this.onCreateAccountCompletedDelegate == null)) {
                this.onCreateAccountCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCreateAccountCompleted);
            }
            base.InvokeAsync(this.onBeginCreateAccountDelegate, new object[] {accountDetails}, this.onEndCreateAccountDelegate, this.onCreateAccountCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public event System.EventHandler<CreateAccountCompletedEventArgs> CreateAccountCompleted {
            add {
                CombineHandler(ref this.CreateAccountCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.CreateAccountCompletedHandler, value);
            }
        }
        
        public bool RecoverPassword(string username) {
            return base.Channel.RecoverPassword(username);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRecoverPassword(string username, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRecoverPassword(username, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndRecoverPassword(System.IAsyncResult result) {
            return base.Channel.EndRecoverPassword(result);
        }
        
        private System.IAsyncResult OnBeginRecoverPassword(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            return this.BeginRecoverPassword(username, callback, asyncState);
        }
        
        private object[] OnEndRecoverPassword(System.IAsyncResult result) {
            bool retVal = this.EndRecoverPassword(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRecoverPasswordCompleted(object state) {
            if ((this.RecoverPasswordCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RecoverPasswordCompletedHandler(this, new RecoverPasswordCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RecoverPasswordAsync(string username) {
            this.RecoverPasswordAsync(username, null);
        }
        
        public void RecoverPasswordAsync(string username, object userState) {
            if ((this.onBeginRecoverPasswordDelegate == null)) {
                this.onBeginRecoverPasswordDelegate = new BeginOperationDelegate(this.OnBeginRecoverPassword);
            }
            if ((this.onEndRecoverPasswordDelegate == null)) {
                this.onEndRecoverPasswordDelegate = new EndOperationDelegate(this.OnEndRecoverPassword);
            }
            if ((this.onRecoverPasswordCompletedDelegate == null)) {
                this.onRecoverPasswordCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRecoverPasswordCompleted);
            }
            base.InvokeAsync(this.onBeginRecoverPasswordDelegate, new object[] {username}, this.onEndRecoverPasswordDelegate, this.onRecoverPasswordCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public event System.EventHandler<RecoverPasswordCompletedEventArgs> RecoverPasswordCompleted {
            add {
                CombineHandler(ref this.RecoverPasswordCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.RecoverPasswordCompletedHandler, value);
            }
        }
        
        public void SendNotificationToDevice(string username, string password, string deviceIdentifier, string message, int badgeCount) {
            base.Channel.SendNotificationToDevice(username, password, deviceIdentifier, message, badgeCount);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendNotificationToDevice(string username, string password, string deviceIdentifier, string message, int badgeCount, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendNotificationToDevice(username, password, deviceIdentifier, message, badgeCount, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSendNotificationToDevice(System.IAsyncResult result) {
            base.Channel.EndSendNotificationToDevice(result);
        }
        
        private System.IAsyncResult OnBeginSendNotificationToDevice(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string deviceIdentifier = ((string)(inValues[2]));
            string message = ((string)(inValues[3]));
            int badgeCount = ((int)(inValues[4]));
            return this.BeginSendNotificationToDevice(username, password, deviceIdentifier, message, badgeCount, callback, asyncState);
        }
        
        private object[] OnEndSendNotificationToDevice(System.IAsyncResult result) {
            this.EndSendNotificationToDevice(result);
            return null;
        }
        
        private void OnSendNotificationToDeviceCompleted(object state) {
            if ((this.SendNotificationToDeviceCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SendNotificationToDeviceCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SendNotificationToDeviceAsync(string username, string password, string deviceIdentifier, string message, int badgeCount) {
            this.SendNotificationToDeviceAsync(username, password, deviceIdentifier, message, badgeCount, null);
        }
        
        public void SendNotificationToDeviceAsync(string username, string password, string deviceIdentifier, string message, int badgeCount, object userState) {
            if ((this.onBeginSendNotificationToDeviceDelegate == null)) {
                this.onBeginSendNotificationToDeviceDelegate = new BeginOperationDelegate(this.OnBeginSendNotificationToDevice);
            }
            if ((this.onEndSendNotificationToDeviceDelegate == null)) {
                this.onEndSendNotificationToDeviceDelegate = new EndOperationDelegate(this.OnEndSendNotificationToDevice);
            }
            if ((this.onSendNotificationToDeviceCompletedDelegate == null)) {
                this.onSendNotificationToDeviceCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendNotificationToDeviceCompleted);
            }
            base.InvokeAsync(this.onBeginSendNotificationToDeviceDelegate, new object[] {username, password, deviceIdentifier, message, badgeCount}, this.onEndSendNotificationToDeviceDelegate, this.onSendNotificationToDeviceCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SendNotificationToDeviceCompleted {
            add {
                CombineHandler(ref this.SendNotificationToDeviceCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SendNotificationToDeviceCompletedHandler, value);
            }
        }
        
        public void SendNotificationToAllDevices(string username, string password, string message, int badgeCount) {
            base.Channel.SendNotificationToAllDevices(username, password, message, badgeCount);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendNotificationToAllDevices(string username, string password, string message, int badgeCount, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendNotificationToAllDevices(username, password, message, badgeCount, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSendNotificationToAllDevices(System.IAsyncResult result) {
            base.Channel.EndSendNotificationToAllDevices(result);
        }
        
        private System.IAsyncResult OnBeginSendNotificationToAllDevices(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string message = ((string)(inValues[2]));
            int badgeCount = ((int)(inValues[3]));
            return this.BeginSendNotificationToAllDevices(username, password, message, badgeCount, callback, asyncState);
        }
        
        private object[] OnEndSendNotificationToAllDevices(System.IAsyncResult result) {
            this.EndSendNotificationToAllDevices(result);
            return null;
        }
        
        private void OnSendNotificationToAllDevicesCompleted(object state) {
            if ((this.SendNotificationToAllDevicesCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SendNotificationToAllDevicesCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SendNotificationToAllDevicesAsync(string username, string password, string message, int badgeCount) {
            this.SendNotificationToAllDevicesAsync(username, password, message, badgeCount, null);
        }
        
        public void SendNotificationToAllDevicesAsync(string username, string password, string message, int badgeCount, object userState) {
            if ((this.onBeginSendNotificationToAllDevicesDelegate == null)) {
                this.onBeginSendNotificationToAllDevicesDelegate = new BeginOperationDelegate(this.OnBeginSendNotificationToAllDevices);
            }
            if ((this.onEndSendNotificationToAllDevicesDelegate == null)) {
                this.onEndSendNotificationToAllDevicesDelegate = new EndOperationDelegate(this.OnEndSendNotificationToAllDevices);
            }
            if ((this.onSendNotificationToAllDevicesCompletedDelegate == null)) {
                this.onSendNotificationToAllDevicesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendNotificationToAllDevicesCompleted);
            }
            base.InvokeAsync(this.onBeginSendNotificationToAllDevicesDelegate, new object[] {username, password, message, badgeCount}, this.onEndSendNotificationToAllDevicesDelegate, this.onSendNotificationToAllDevicesCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SendNotificationToAllDevicesCompleted {
            add {
                CombineHandler(ref this.SendNotificationToAllDevicesCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SendNotificationToAllDevicesCompletedHandler, value);
            }
        }
        
        public bool AddNotification(string username, string password, string notificationIdentifier, MonitorAgent.Monitor.Types.NotificationPriority priority, string message, string computerIdentifier) {
            return base.Channel.AddNotification(username, password, notificationIdentifier, priority, message, computerIdentifier);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNotification(string username, string password, string notificationIdentifier, MonitorAgent.Monitor.Types.NotificationPriority priority, string message, string computerIdentifier, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddNotification(username, password, notificationIdentifier, priority, message, computerIdentifier, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndAddNotification(System.IAsyncResult result) {
            return base.Channel.EndAddNotification(result);
        }
        
        private System.IAsyncResult OnBeginAddNotification(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string notificationIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.NotificationPriority priority = ((MonitorAgent.Monitor.Types.NotificationPriority)(inValues[3]));
            string message = ((string)(inValues[4]));
            string computerIdentifier = ((string)(inValues[5]));
            return this.BeginAddNotification(username, password, notificationIdentifier, priority, message, computerIdentifier, callback, asyncState);
        }
        
        private object[] OnEndAddNotification(System.IAsyncResult result) {
            bool retVal = this.EndAddNotification(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddNotificationCompleted(object state) {
            if ((this.AddNotificationCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddNotificationCompletedHandler(this, new AddNotificationCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddNotificationAsync(string username, string password, string notificationIdentifier, MonitorAgent.Monitor.Types.NotificationPriority priority, string message, string computerIdentifier) {
            this.AddNotificationAsync(username, password, notificationIdentifier, priority, message, computerIdentifier, null);
        }
        
        public void AddNotificationAsync(string username, string password, string notificationIdentifier, MonitorAgent.Monitor.Types.NotificationPriority priority, string message, string computerIdentifier, object userState) {
            if ((this.onBeginAddNotificationDelegate == null)) {
                this.onBeginAddNotificationDelegate = new BeginOperationDelegate(this.OnBeginAddNotification);
            }
            if ((this.onEndAddNotificationDelegate == null)) {
                this.onEndAddNotificationDelegate = new EndOperationDelegate(this.OnEndAddNotification);
            }
            if ((this.onAddNotificationCompletedDelegate == null)) {
                this.onAddNotificationCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNotificationCompleted);
            }
            base.InvokeAsync(this.onBeginAddNotificationDelegate, new object[] {username, password, notificationIdentifier, priority, message, computerIdentifier}, this.onEndAddNotificationDelegate, this.onAddNotificationCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public event System.EventHandler<AddNotificationCompletedEventArgs> AddNotificationCompleted {
            add {
                CombineHandler(ref this.AddNotificationCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.AddNotificationCompletedHandler, value);
            }
        }
        
        public bool AddNotificationWithTitle(string username, string password, string notificationIdentifier, MonitorAgent.Monitor.Types.NotificationPriority priority, string title, string message, string computerIdentifier) {
            return base.Channel.AddNotificationWithTitle(username, password, notificationIdentifier, priority, title, message, computerIdentifier);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddNotificationWithTitle(string username, string password, string notificationIdentifier, MonitorAgent.Monitor.Types.NotificationPriority priority, string title, string message, string computerIdentifier, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddNotificationWithTitle(username, password, notificationIdentifier, priority, title, message, computerIdentifier, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndAddNotificationWithTitle(System.IAsyncResult result) {
            return base.Channel.EndAddNotificationWithTitle(result);
        }
        
        private System.IAsyncResult OnBeginAddNotificationWithTitle(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string notificationIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.NotificationPriority priority = ((MonitorAgent.Monitor.Types.NotificationPriority)(inValues[3]));
            string title = ((string)(inValues[4]));
            string message = ((string)(inValues[5]));
            string computerIdentifier = ((string)(inValues[6]));
            return this.BeginAddNotificationWithTitle(username, password, notificationIdentifier, priority, title, message, computerIdentifier, callback, asyncState);
        }
        
        private object[] OnEndAddNotificationWithTitle(System.IAsyncResult result) {
            bool retVal = this.EndAddNotificationWithTitle(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddNotificationWithTitleCompleted(object state) {
            if ((this.AddNotificationWithTitleCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddNotificationWithTitleCompletedHandler(this, new AddNotificationWithTitleCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddNotificationWithTitleAsync(string username, string password, string notificationIdentifier, MonitorAgent.Monitor.Types.NotificationPriority priority, string title, string message, string computerIdentifier) {
            this.AddNotificationWithTitleAsync(username, password, notificationIdentifier, priority, title, message, computerIdentifier, null);
        }
        
        public void AddNotificationWithTitleAsync(string username, string password, string notificationIdentifier, MonitorAgent.Monitor.Types.NotificationPriority priority, string title, string message, string computerIdentifier, object userState) {
            if ((this.onBeginAddNotificationWithTitleDelegate == null)) {
                this.onBeginAddNotificationWithTitleDelegate = new BeginOperationDelegate(this.OnBeginAddNotificationWithTitle);
            }
            if ((this.onEndAddNotificationWithTitleDelegate == null)) {
                this.onEndAddNotificationWithTitleDelegate = new EndOperationDelegate(this.OnEndAddNotificationWithTitle);
            }
            if ((this.onAddNotificationWithTitleCompletedDelegate == null)) {
                this.onAddNotificationWithTitleCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddNotificationWithTitleCompleted);
            }
            base.InvokeAsync(this.onBeginAddNotificationWithTitleDelegate, new object[] {username, password, notificationIdentifier, priority, title, message, computerIdentifier}, this.onEndAddNotificationWithTitleDelegate, this.onAddNotificationWithTitleCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public event System.EventHandler<AddNotificationWithTitleCompletedEventArgs> AddNotificationWithTitleCompleted {
            add {
                CombineHandler(ref this.AddNotificationWithTitleCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.AddNotificationWithTitleCompletedHandler, value);
            }
        }
        
        public MonitorAgent.Monitor.Types.Notification[] GetCurrentNotifications(string username, string password) {
            return base.Channel.GetCurrentNotifications(username, password);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCurrentNotifications(string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCurrentNotifications(username, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.Notification[] EndGetCurrentNotifications(System.IAsyncResult result) {
            return base.Channel.EndGetCurrentNotifications(result);
        }
        
        private System.IAsyncResult OnBeginGetCurrentNotifications(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return this.BeginGetCurrentNotifications(username, password, callback, asyncState);
        }
        
        private object[] OnEndGetCurrentNotifications(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.Notification[] retVal = this.EndGetCurrentNotifications(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCurrentNotificationsCompleted(object state) {
            if ((this.GetCurrentNotificationsCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCurrentNotificationsCompletedHandler(this, new GetCurrentNotificationsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCurrentNotificationsAsync(string username, string password) {
            this.GetCurrentNotificationsAsync(username, password, null);
        }
        
        public void GetCurrentNotificationsAsync(string username, string password, object userState) {
            if ((this.onBeginGetCurrentNotificationsDelegate == null)) {
                this.onBeginGetCurrentNotificationsDelegate = new BeginOperationDelegate(this.OnBeginGetCurrentNotifications);
            }
            if ((this.onEndGetCurrentNotificationsDelegate == null)) {
                this.onEndGetCurrentNotificationsDelegate = new EndOperationDelegate(this.OnEndGetCurrentNotifications);
            }
            if ((this.onGetCurrentNotificationsCompletedDelegate == null)) {
                this.onGetCurrentNotificationsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCurrentNotificationsCompleted);
            }
            base.InvokeAsync(this.onBeginGetCurrentNotificationsDelegate, new object[] {username, password}, this.onEndGetCurrentNotificationsDelegate, this.onGetCurrentNotificationsCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public event System.EventHandler<GetCurrentNotificationsCompletedEventArgs> GetCurrentNotificationsCompleted {
            add {
                CombineHandler(ref this.GetCurrentNotificationsCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.GetCurrentNotificationsCompletedHandler, value);
            }
        }
        
        public MonitorAgent.Monitor.Types.Notification[] GetCurrentNotificationsForComputer(string username, string password, string computerIdentifier) {
            return base.Channel.GetCurrentNotificationsForComputer(username, password, computerIdentifier);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetCurrentNotificationsForComputer(string username, string password, string computerIdentifier, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetCurrentNotificationsForComputer(username, password, computerIdentifier, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public MonitorAgent.Monitor.Types.Notification[] EndGetCurrentNotificationsForComputer(System.IAsyncResult result) {
            return base.Channel.EndGetCurrentNotificationsForComputer(result);
        }
        
        private System.IAsyncResult OnBeginGetCurrentNotificationsForComputer(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            return this.BeginGetCurrentNotificationsForComputer(username, password, computerIdentifier, callback, asyncState);
        }
        
        private object[] OnEndGetCurrentNotificationsForComputer(System.IAsyncResult result) {
            MonitorAgent.Monitor.Types.Notification[] retVal = this.EndGetCurrentNotificationsForComputer(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetCurrentNotificationsForComputerCompleted(object state) {
            if ((this.GetCurrentNotificationsForComputerCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetCurrentNotificationsForComputerCompletedHandler(this, new GetCurrentNotificationsForComputerCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetCurrentNotificationsForComputerAsync(string username, string password, string computerIdentifier) {
            this.GetCurrentNotificationsForComputerAsync(username, password, computerIdentifier, null);
        }
        
        public void GetCurrentNotificationsForComputerAsync(string username, string password, string computerIdentifier, object userState) {
            if ((this.onBeginGetCurrentNotificationsForComputerDelegate == null)) {
                this.onBeginGetCurrentNotificationsForComputerDelegate = new BeginOperationDelegate(this.OnBeginGetCurrentNotificationsForComputer);
            }
            if ((this.onEndGetCurrentNotificationsForComputerDelegate == null)) {
                this.onEndGetCurrentNotificationsForComputerDelegate = new EndOperationDelegate(this.OnEndGetCurrentNotificationsForComputer);
            }
            if ((this.onGetCurrentNotificationsForComputerCompletedDelegate == null)) {
                this.onGetCurrentNotificationsForComputerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetCurrentNotificationsForComputerCompleted);
            }
            base.InvokeAsync(this.onBeginGetCurrentNotificationsForComputerDelegate, new object[] {username, password, computerIdentifier}, this.onEndGetCurrentNotificationsForComputerDelegate, this.onGetCurrentNotificationsForComputerCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public event System.EventHandler<GetCurrentNotificationsForComputerCompletedEventArgs> GetCurrentNotificationsForComputerCompleted {
            add {
                CombineHandler(ref this.GetCurrentNotificationsForComputerCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.GetCurrentNotificationsForComputerCompletedHandler, value);
            }
        }
        
        public void SetTasks(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.Tasks tasks) {
            base.Channel.SetTasks(username, password, computerIdentifier, tasks);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetTasks(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.Tasks tasks, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetTasks(username, password, computerIdentifier, tasks, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetTasks(System.IAsyncResult result) {
            base.Channel.EndSetTasks(result);
        }
        
        private System.IAsyncResult OnBeginSetTasks(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.Tasks tasks = ((MonitorAgent.Monitor.Types.Tasks)(inValues[3]));
            return this.BeginSetTasks(username, password, computerIdentifier, tasks, callback, asyncState);
        }
        
        private object[] OnEndSetTasks(System.IAsyncResult result) {
            this.EndSetTasks(result);
            return null;
        }
        
        private void OnSetTasksCompleted(object state) {
            if ((this.SetTasksCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetTasksCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetTasksAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.Tasks tasks) {
            this.SetTasksAsync(username, password, computerIdentifier, tasks, null);
        }
        
        public void SetTasksAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.Tasks tasks, object userState) {
            if ((this.onBeginSetTasksDelegate == null)) {
                this.onBeginSetTasksDelegate = new BeginOperationDelegate(this.OnBeginSetTasks);
            }
            if ((this.onEndSetTasksDelegate == null)) {
                this.onEndSetTasksDelegate = new EndOperationDelegate(this.OnEndSetTasks);
            }
            if ((this.onSetTasksCompletedDelegate == null)) {
                this.onSetTasksCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetTasksCompleted);
            }
            base.InvokeAsync(this.onBeginSetTasksDelegate, new object[] {username, password, computerIdentifier, tasks}, this.onEndSetTasksDelegate, this.onSetTasksCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetTasksCompleted {
            add {
                CombineHandler(ref this.SetTasksCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SetTasksCompletedHandler, value);
            }
        }
        
        public void SetLoggedInUsers(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.LoggedInUsers users) {
            base.Channel.SetLoggedInUsers(username, password, computerIdentifier, users);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetLoggedInUsers(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.LoggedInUsers users, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetLoggedInUsers(username, password, computerIdentifier, users, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetLoggedInUsers(System.IAsyncResult result) {
            base.Channel.EndSetLoggedInUsers(result);
        }
        
        private System.IAsyncResult OnBeginSetLoggedInUsers(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.LoggedInUsers users = ((MonitorAgent.Monitor.Types.LoggedInUsers)(inValues[3]));
            return this.BeginSetLoggedInUsers(username, password, computerIdentifier, users, callback, asyncState);
        }
        
        private object[] OnEndSetLoggedInUsers(System.IAsyncResult result) {
            this.EndSetLoggedInUsers(result);
            return null;
        }
        
        private void OnSetLoggedInUsersCompleted(object state) {
            if ((this.SetLoggedInUsersCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetLoggedInUsersCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetLoggedInUsersAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.LoggedInUsers users) {
            this.SetLoggedInUsersAsync(username, password, computerIdentifier, users, null);
        }
        
        public void SetLoggedInUsersAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.LoggedInUsers users, object userState) {
            if ((this.onBeginSetLoggedInUsersDelegate == null)) {
                this.onBeginSetLoggedInUsersDelegate = new BeginOperationDelegate(this.OnBeginSetLoggedInUsers);
            }
            if ((this.onEndSetLoggedInUsersDelegate == null)) {
                this.onEndSetLoggedInUsersDelegate = new EndOperationDelegate(this.OnEndSetLoggedInUsers);
            }
            if ((this.onSetLoggedInUsersCompletedDelegate == null)) {
                this.onSetLoggedInUsersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetLoggedInUsersCompleted);
            }
            base.InvokeAsync(this.onBeginSetLoggedInUsersDelegate, new object[] {username, password, computerIdentifier, users}, this.onEndSetLoggedInUsersDelegate, this.onSetLoggedInUsersCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetLoggedInUsersCompleted {
            add {
                CombineHandler(ref this.SetLoggedInUsersCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SetLoggedInUsersCompletedHandler, value);
            }
        }
        
        public void SetNetworkStatuses(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.NetworkStatuses statuses) {
            base.Channel.SetNetworkStatuses(username, password, computerIdentifier, statuses);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetNetworkStatuses(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.NetworkStatuses statuses, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetNetworkStatuses(username, password, computerIdentifier, statuses, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetNetworkStatuses(System.IAsyncResult result) {
            base.Channel.EndSetNetworkStatuses(result);
        }
        
        private System.IAsyncResult OnBeginSetNetworkStatuses(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            string computerIdentifier = ((string)(inValues[2]));
            MonitorAgent.Monitor.Types.NetworkStatuses statuses = ((MonitorAgent.Monitor.Types.NetworkStatuses)(inValues[3]));
            return this.BeginSetNetworkStatuses(username, password, computerIdentifier, statuses, callback, asyncState);
        }
        
        private object[] OnEndSetNetworkStatuses(System.IAsyncResult result) {
            this.EndSetNetworkStatuses(result);
            return null;
        }
        
        private void OnSetNetworkStatusesCompleted(object state) {
            if ((this.SetNetworkStatusesCompletedHandler != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetNetworkStatusesCompletedHandler(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetNetworkStatusesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.NetworkStatuses statuses) {
            this.SetNetworkStatusesAsync(username, password, computerIdentifier, statuses, null);
        }
        
        public void SetNetworkStatusesAsync(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.NetworkStatuses statuses, object userState) {
            if ((this.onBeginSetNetworkStatusesDelegate == null)) {
                this.onBeginSetNetworkStatusesDelegate = new BeginOperationDelegate(this.OnBeginSetNetworkStatuses);
            }
            if ((this.onEndSetNetworkStatusesDelegate == null)) {
                this.onEndSetNetworkStatusesDelegate = new EndOperationDelegate(this.OnEndSetNetworkStatuses);
            }
            if ((this.onSetNetworkStatusesCompletedDelegate == null)) {
                this.onSetNetworkStatusesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetNetworkStatusesCompleted);
            }
            base.InvokeAsync(this.onBeginSetNetworkStatusesDelegate, new object[] {username, password, computerIdentifier, statuses}, this.onEndSetNetworkStatusesDelegate, this.onSetNetworkStatusesCompletedDelegate, userState);
        }
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetNetworkStatusesCompleted {
            add {
                CombineHandler(ref this.SetNetworkStatusesCompletedHandler, value);
            }
            remove {
                RemoveHandler(ref this.SetNetworkStatusesCompletedHandler, value);
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetReportCollectionSettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetReportCollectionSettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.ReportCollectionSettings Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.ReportCollectionSettings)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SetReportCollectionSettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SetReportCollectionSettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetGroupPoliciesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetGroupPoliciesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.GroupPoliciesInfo Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.GroupPoliciesInfo)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetGroupPolicyXmlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetGroupPolicyXmlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SetGroupPolicyXmlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SetGroupPolicyXmlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class DeleteGroupPolicyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public DeleteGroupPolicyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetPaymentPreviewCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetPaymentPreviewCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.PaymentPreview Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.PaymentPreview)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ProcessPaymentCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public ProcessPaymentCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.PaymentConfirmation Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.PaymentConfirmation)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ChangeAccountPasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public ChangeAccountPasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class AcknowledgeCommandRequestCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public AcknowledgeCommandRequestCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ResetAccountPasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public ResetAccountPasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SendUsernameReminderCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SendUsernameReminderCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetTwoStepAuthenticationSettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetTwoStepAuthenticationSettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.TwoStepAuthenticationSettings Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.TwoStepAuthenticationSettings)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SetTwoStepAuthenticationSettingsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SetTwoStepAuthenticationSettingsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class RequestTwoStepAuthenticationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public RequestTwoStepAuthenticationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ValidateTwoStepAuthenticationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public ValidateTwoStepAuthenticationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class CheckForUpdateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public CheckForUpdateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.ServiceUpdateInfo Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.ServiceUpdateInfo)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetAssociatedAccountsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetAssociatedAccountsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.AssociatedAccount[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.AssociatedAccount[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SetAssociatedAccountsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SetAssociatedAccountsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SendPasswordResetCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SendPasswordResetCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ResetPasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public ResetPasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class HasFeaturesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public HasFeaturesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.FeatureType[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.FeatureType[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetServerInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetServerInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.ServerInfo Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.ServerInfo)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetServerInfoForAccountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetServerInfoForAccountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.ServerInfo Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.ServerInfo)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetIPRestrictionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetIPRestrictionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.IPRestriction[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.IPRestriction[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SetIPRestrictionsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SetIPRestrictionsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetPCConfigurationXmlCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetPCConfigurationXmlCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetPCConfigurationXmlToReloadCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetPCConfigurationXmlToReloadCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class IsValidAccountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public IsValidAccountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ValidateAccountWithErrorMessageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public ValidateAccountWithErrorMessageCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetPaymentContextCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetPaymentContextCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.PaymentContext Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.PaymentContext)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetAccountInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetAccountInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.AccountInfo Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.AccountInfo)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class UpdateAccountInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public UpdateAccountInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class RegisterOnlineCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public RegisterOnlineCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.Request[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.Request[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class RegisterComputerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public RegisterComputerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.Request[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.Request[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class RegisterWindowsComputerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public RegisterWindowsComputerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.Request[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.Request[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class RegisterLinuxComputerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public RegisterLinuxComputerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.Request[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.Request[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class RegisterMacComputerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public RegisterMacComputerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.Request[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.Request[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetRegisteredMobileDevicesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetRegisteredMobileDevicesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.MobileDevice[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.MobileDevice[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class BlockUnblockMobileDeviceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public BlockUnblockMobileDeviceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class DeleteMobileDeviceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public DeleteMobileDeviceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetMobileDeviceAccessPolicyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetMobileDeviceAccessPolicyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.MobileDeviceAccessPolicy Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.MobileDeviceAccessPolicy)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SetMobileDeviceAccessPolicyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SetMobileDeviceAccessPolicyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetRegisteredComputersAccountOnlyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetRegisteredComputersAccountOnlyCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.ComputerInformation[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.ComputerInformation[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetRegisteredComputersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetRegisteredComputersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.ComputerInformation[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.ComputerInformation[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class CompletelyRemoveRegisteredComputerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public CompletelyRemoveRegisteredComputerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class RemoveRegisteredComputerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public RemoveRegisteredComputerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ChangePasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public ChangePasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ChangeEmailAddressCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public ChangeEmailAddressCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class UsernameIsAvailableCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public UsernameIsAvailableCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class EmailAddressIsAvailableCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public EmailAddressIsAvailableCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GenerateEmailActivationCodeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GenerateEmailActivationCodeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class CreateAccountCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public CreateAccountCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class RecoverPasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public RecoverPasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class AddNotificationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public AddNotificationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class AddNotificationWithTitleCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public AddNotificationWithTitleCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetCurrentNotificationsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetCurrentNotificationsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.Notification[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.Notification[])(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class GetCurrentNotificationsForComputerCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetCurrentNotificationsForComputerCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public MonitorAgent.Monitor.Types.Notification[] Result {
            get {
                base.RaiseExceptionIfNecessary();
                return ((MonitorAgent.Monitor.Types.Notification[])(this.results[0]));
            }
        }
    }
}
