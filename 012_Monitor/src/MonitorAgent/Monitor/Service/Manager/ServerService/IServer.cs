namespace MonitorAgent.Monitor.Service.Manager.ServerService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServerService.IServer")]
    public interface IServer {

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSqlServerLog", ReplyAction="http://tempuri.org/IServer/SetSqlServerLogResponse")]
        void SetSqlServerLog(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerLogsData logsData);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSqlServerLog", ReplyAction="http://tempuri.org/IServer/SetSqlServerLogResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetSqlServerLog(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerLogsData logsData, System.AsyncCallback callback, object asyncState);
        
        void EndSetSqlServerLog(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSqlServerQueryResult", ReplyAction="http://tempuri.org/IServer/SetSqlServerQueryResultResponse")]
        void SetSqlServerQueryResult(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlQueryResult queryResult);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSqlServerQueryResult", ReplyAction="http://tempuri.org/IServer/SetSqlServerQueryResultResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetSqlServerQueryResult(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlQueryResult queryResult, System.AsyncCallback callback, object asyncState);
        
        void EndSetSqlServerQueryResult(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSqlServerAgentInfo", ReplyAction="http://tempuri.org/IServer/SetSqlServerAgentInfoResponse")]
        void SetSqlServerAgentInfo(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgent agentInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSqlServerAgentInfo", ReplyAction="http://tempuri.org/IServer/SetSqlServerAgentInfoResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetSqlServerAgentInfo(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgent agentInfo, System.AsyncCallback callback, object asyncState);
        
        void EndSetSqlServerAgentInfo(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSqlServerAgentJobInfo", ReplyAction="http://tempuri.org/IServer/SetSqlServerAgentJobInfoResponse")]
        void SetSqlServerAgentJobInfo(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgentJobInfo jobInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSqlServerAgentJobInfo", ReplyAction="http://tempuri.org/IServer/SetSqlServerAgentJobInfoResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetSqlServerAgentJobInfo(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgentJobInfo jobInfo, System.AsyncCallback callback, object asyncState);
        
        void EndSetSqlServerAgentJobInfo(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSqlServerAgentLog", ReplyAction="http://tempuri.org/IServer/SetSqlServerAgentLogResponse")]
        void SetSqlServerAgentLog(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgentLogsData agentLogsData);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSqlServerAgentLog", ReplyAction="http://tempuri.org/IServer/SetSqlServerAgentLogResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetSqlServerAgentLog(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgentLogsData agentLogsData, System.AsyncCallback callback, object asyncState);
        
        void EndSetSqlServerAgentLog(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSqlServerAgentJobHistoryInfo", ReplyAction="http://tempuri.org/IServer/SetSqlServerAgentJobHistoryInfoResponse")]
        void SetSqlServerAgentJobHistoryInfo(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgentJobsHistoryData jobsHistoryData);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSqlServerAgentJobHistoryInfo", ReplyAction="http://tempuri.org/IServer/SetSqlServerAgentJobHistoryInfoResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetSqlServerAgentJobHistoryInfo(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlServerAgentJobsHistoryData jobsHistoryData, System.AsyncCallback callback, object asyncState);
        
        void EndSetSqlServerAgentJobHistoryInfo(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSqlServerQueryBookmarks", ReplyAction="http://tempuri.org/IServer/SetSqlServerQueryBookmarksResponse")]
        void SetSqlServerQueryBookmarks(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlQueryBookmarks bookmarks);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSqlServerQueryBookmarks", ReplyAction="http://tempuri.org/IServer/SetSqlServerQueryBookmarksResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetSqlServerQueryBookmarks(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SqlQueryBookmarks bookmarks, System.AsyncCallback callback, object asyncState);
        
        void EndSetSqlServerQueryBookmarks(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetComputerStatistics", ReplyAction="http://tempuri.org/IServer/SetComputerStatisticsResponse")]
        void SetComputerStatistics(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ComputerStatistics statistics);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetComputerStatistics", ReplyAction="http://tempuri.org/IServer/SetComputerStatisticsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetComputerStatistics(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ComputerStatistics statistics, System.AsyncCallback callback, object asyncState);
        
        void EndSetComputerStatistics(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetUserChats", ReplyAction="http://tempuri.org/IServer/SetUserChatsResponse")]
        void SetUserChats(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.UserChats userChats);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetUserChats", ReplyAction="http://tempuri.org/IServer/SetUserChatsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetUserChats(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.UserChats userChats, System.AsyncCallback callback, object asyncState);
        
        void EndSetUserChats(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetUserChatDetails", ReplyAction="http://tempuri.org/IServer/SetUserChatDetailsResponse")]
        void SetUserChatDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.UserChatDetails userChatDetails);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetUserChatDetails", ReplyAction="http://tempuri.org/IServer/SetUserChatDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetUserChatDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.UserChatDetails userChatDetails, System.AsyncCallback callback, object asyncState);
        
        void EndSetUserChatDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetReportCollectionSettings", ReplyAction="http://tempuri.org/IServer/GetReportCollectionSettingsResponse")]
        MonitorAgent.Monitor.Types.ReportCollectionSettings GetReportCollectionSettings(string username, string password);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetReportCollectionSettings", ReplyAction="http://tempuri.org/IServer/GetReportCollectionSettingsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginGetReportCollectionSettings(string username, string password, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.ReportCollectionSettings EndGetReportCollectionSettings(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetReportCollectionSettings", ReplyAction="http://tempuri.org/IServer/SetReportCollectionSettingsResponse")]
        bool SetReportCollectionSettings(string username, string password, MonitorAgent.Monitor.Types.ReportCollectionSettings settings);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetReportCollectionSettings", ReplyAction="http://tempuri.org/IServer/SetReportCollectionSettingsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetReportCollectionSettings(string username, string password, MonitorAgent.Monitor.Types.ReportCollectionSettings settings, System.AsyncCallback callback, object asyncState);
        
        bool EndSetReportCollectionSettings(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetGroupPolicies", ReplyAction="http://tempuri.org/IServer/GetGroupPoliciesResponse")]
        MonitorAgent.Monitor.Types.GroupPoliciesInfo GetGroupPolicies(string username, string password);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetGroupPolicies", ReplyAction="http://tempuri.org/IServer/GetGroupPoliciesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginGetGroupPolicies(string username, string password, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.GroupPoliciesInfo EndGetGroupPolicies(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetGroupPolicyXml", ReplyAction="http://tempuri.org/IServer/GetGroupPolicyXmlResponse")]
        string GetGroupPolicyXml(string username, string password, string name);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetGroupPolicyXml", ReplyAction="http://tempuri.org/IServer/GetGroupPolicyXmlResponse", AsyncPattern=true)]
        System.IAsyncResult BeginGetGroupPolicyXml(string username, string password, string name, System.AsyncCallback callback, object asyncState);
        
        string EndGetGroupPolicyXml(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetGroupPolicyXml", ReplyAction="http://tempuri.org/IServer/SetGroupPolicyXmlResponse")]
        bool SetGroupPolicyXml(string username, string password, string groupName, string groupPolicyXml);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetGroupPolicyXml", ReplyAction="http://tempuri.org/IServer/SetGroupPolicyXmlResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetGroupPolicyXml(string username, string password, string groupName, string groupPolicyXml, System.AsyncCallback callback, object asyncState);
        
        bool EndSetGroupPolicyXml(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/DeleteGroupPolicy", ReplyAction="http://tempuri.org/IServer/DeleteGroupPolicyResponse")]
        bool DeleteGroupPolicy(string username, string password, string name);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/DeleteGroupPolicy", ReplyAction="http://tempuri.org/IServer/DeleteGroupPolicyResponse", AsyncPattern=true)]
        System.IAsyncResult BeginDeleteGroupPolicy(string username, string password, string name, System.AsyncCallback callback, object asyncState);
        
        bool EndDeleteGroupPolicy(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPingResponses", ReplyAction="http://tempuri.org/IServer/SetPingResponsesResponse")]
        void SetPingResponses(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PingResponseResults responses);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPingResponses", ReplyAction="http://tempuri.org/IServer/SetPingResponsesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetPingResponses(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PingResponseResults responses, System.AsyncCallback callback, object asyncState);
        
        void EndSetPingResponses(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPingResponseHistory", ReplyAction="http://tempuri.org/IServer/SetPingResponseHistoryResponse")]
        void SetPingResponseHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PingResponseResultHistory history);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPingResponseHistory", ReplyAction="http://tempuri.org/IServer/SetPingResponseHistoryResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetPingResponseHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PingResponseResultHistory history, System.AsyncCallback callback, object asyncState);
        
        void EndSetPingResponseHistory(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSSLCertificates", ReplyAction="http://tempuri.org/IServer/SetSSLCertificatesResponse")]
        void SetSSLCertificates(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SSLCertificates certificates);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSSLCertificates", ReplyAction="http://tempuri.org/IServer/SetSSLCertificatesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetSSLCertificates(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.SSLCertificates certificates, System.AsyncCallback callback, object asyncState);
        
        void EndSetSSLCertificates(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetXenServerHosts", ReplyAction="http://tempuri.org/IServer/SetXenServerHostsResponse")]
        void SetXenServerHosts(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerHosts hosts);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetXenServerHosts", ReplyAction="http://tempuri.org/IServer/SetXenServerHostsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetXenServerHosts(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerHosts hosts, System.AsyncCallback callback, object asyncState);
        
        void EndSetXenServerHosts(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetXenServerVMs", ReplyAction="http://tempuri.org/IServer/SetXenServerVMsResponse")]
        void SetXenServerVMs(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerVMs vms);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetXenServerVMs", ReplyAction="http://tempuri.org/IServer/SetXenServerVMsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetXenServerVMs(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerVMs vms, System.AsyncCallback callback, object asyncState);
        
        void EndSetXenServerVMs(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetXenServerHostDetails", ReplyAction="http://tempuri.org/IServer/SetXenServerHostDetailsResponse")]
        void SetXenServerHostDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerHostDetails host);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetXenServerHostDetails", ReplyAction="http://tempuri.org/IServer/SetXenServerHostDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetXenServerHostDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerHostDetails host, System.AsyncCallback callback, object asyncState);
        
        void EndSetXenServerHostDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetXenServerVMDetails", ReplyAction="http://tempuri.org/IServer/SetXenServerVMDetailsResponse")]
        void SetXenServerVMDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerVMDetails vm);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetXenServerVMDetails", ReplyAction="http://tempuri.org/IServer/SetXenServerVMDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetXenServerVMDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerVMDetails vm, System.AsyncCallback callback, object asyncState);
        
        void EndSetXenServerVMDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetXenServerVMSnapshots", ReplyAction="http://tempuri.org/IServer/SetXenServerVMSnapshotsResponse")]
        void SetXenServerVMSnapshots(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerVMSnapshots snapshots);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetXenServerVMSnapshots", ReplyAction="http://tempuri.org/IServer/SetXenServerVMSnapshotsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetXenServerVMSnapshots(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.XenServerVMSnapshots snapshots, System.AsyncCallback callback, object asyncState);
        
        void EndSetXenServerVMSnapshots(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetUrls", ReplyAction="http://tempuri.org/IServer/SetUrlsResponse")]
        void SetUrls(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.WebUrls urls);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetUrls", ReplyAction="http://tempuri.org/IServer/SetUrlsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetUrls(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.WebUrls urls, System.AsyncCallback callback, object asyncState);
        
        void EndSetUrls(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetRDAgents", ReplyAction="http://tempuri.org/IServer/SetRDAgentsResponse")]
        void SetRDAgents(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.RDAgents agents);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetRDAgents", ReplyAction="http://tempuri.org/IServer/SetRDAgentsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetRDAgents(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.RDAgents agents, System.AsyncCallback callback, object asyncState);
        
        void EndSetRDAgents(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAmazonRegions", ReplyAction="http://tempuri.org/IServer/SetAmazonRegionsResponse")]
        void SetAmazonRegions(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonRegions regions);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAmazonRegions", ReplyAction="http://tempuri.org/IServer/SetAmazonRegionsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetAmazonRegions(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonRegions regions, System.AsyncCallback callback, object asyncState);
        
        void EndSetAmazonRegions(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAmazonOverview", ReplyAction="http://tempuri.org/IServer/SetAmazonOverviewResponse")]
        void SetAmazonOverview(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonOverview overview);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAmazonOverview", ReplyAction="http://tempuri.org/IServer/SetAmazonOverviewResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetAmazonOverview(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonOverview overview, System.AsyncCallback callback, object asyncState);
        
        void EndSetAmazonOverview(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAmazonVirtualMachinesInstances", ReplyAction="http://tempuri.org/IServer/SetAmazonVirtualMachinesInstancesResponse")]
        void SetAmazonVirtualMachinesInstances(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonVirtualMachineInstances virtualMachineInstances);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAmazonVirtualMachinesInstances", ReplyAction="http://tempuri.org/IServer/SetAmazonVirtualMachinesInstancesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetAmazonVirtualMachinesInstances(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonVirtualMachineInstances virtualMachineInstances, System.AsyncCallback callback, object asyncState);
        
        void EndSetAmazonVirtualMachinesInstances(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAmazonVirtualMachineInstanceDetails", ReplyAction="http://tempuri.org/IServer/SetAmazonVirtualMachineInstanceDetailsResponse")]
        void SetAmazonVirtualMachineInstanceDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonVirtualMachineInstanceDetails details);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAmazonVirtualMachineInstanceDetails", ReplyAction="http://tempuri.org/IServer/SetAmazonVirtualMachineInstanceDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetAmazonVirtualMachineInstanceDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonVirtualMachineInstanceDetails details, System.AsyncCallback callback, object asyncState);
        
        void EndSetAmazonVirtualMachineInstanceDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAmazonAlarms", ReplyAction="http://tempuri.org/IServer/SetAmazonAlarmsResponse")]
        void SetAmazonAlarms(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonAlarms alarms);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAmazonAlarms", ReplyAction="http://tempuri.org/IServer/SetAmazonAlarmsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetAmazonAlarms(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonAlarms alarms, System.AsyncCallback callback, object asyncState);
        
        void EndSetAmazonAlarms(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAmazonAlarmDetails", ReplyAction="http://tempuri.org/IServer/SetAmazonAlarmDetailsResponse")]
        void SetAmazonAlarmDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonAlarmDetails alarmDetails);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAmazonAlarmDetails", ReplyAction="http://tempuri.org/IServer/SetAmazonAlarmDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetAmazonAlarmDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AmazonAlarmDetails alarmDetails, System.AsyncCallback callback, object asyncState);
        
        void EndSetAmazonAlarmDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAzureSubscriptions", ReplyAction="http://tempuri.org/IServer/SetAzureSubscriptionsResponse")]
        void SetAzureSubscriptions(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureSubscriptions subscriptions);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAzureSubscriptions", ReplyAction="http://tempuri.org/IServer/SetAzureSubscriptionsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetAzureSubscriptions(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureSubscriptions subscriptions, System.AsyncCallback callback, object asyncState);
        
        void EndSetAzureSubscriptions(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAzureSubscriptionOverview", ReplyAction="http://tempuri.org/IServer/SetAzureSubscriptionOverviewResponse")]
        void SetAzureSubscriptionOverview(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureSubscriptionOverview overview);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAzureSubscriptionOverview", ReplyAction="http://tempuri.org/IServer/SetAzureSubscriptionOverviewResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetAzureSubscriptionOverview(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureSubscriptionOverview overview, System.AsyncCallback callback, object asyncState);
        
        void EndSetAzureSubscriptionOverview(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAzureSubscriptionDetails", ReplyAction="http://tempuri.org/IServer/SetAzureSubscriptionDetailsResponse")]
        void SetAzureSubscriptionDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureSubscriptionDetails details);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAzureSubscriptionDetails", ReplyAction="http://tempuri.org/IServer/SetAzureSubscriptionDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetAzureSubscriptionDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureSubscriptionDetails details, System.AsyncCallback callback, object asyncState);
        
        void EndSetAzureSubscriptionDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAzureVirtualMachinesInstances", ReplyAction="http://tempuri.org/IServer/SetAzureVirtualMachinesInstancesResponse")]
        void SetAzureVirtualMachinesInstances(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureVirtualMachineInstances virtualMachineInstances);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAzureVirtualMachinesInstances", ReplyAction="http://tempuri.org/IServer/SetAzureVirtualMachinesInstancesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetAzureVirtualMachinesInstances(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureVirtualMachineInstances virtualMachineInstances, System.AsyncCallback callback, object asyncState);
        
        void EndSetAzureVirtualMachinesInstances(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAzureVirtualMachineInstanceDetails", ReplyAction="http://tempuri.org/IServer/SetAzureVirtualMachineInstanceDetailsResponse")]
        void SetAzureVirtualMachineInstanceDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureVirtualMachineInstanceDetails details);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAzureVirtualMachineInstanceDetails", ReplyAction="http://tempuri.org/IServer/SetAzureVirtualMachineInstanceDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetAzureVirtualMachineInstanceDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.AzureVirtualMachineInstanceDetails details, System.AsyncCallback callback, object asyncState);
        
        void EndSetAzureVirtualMachineInstanceDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetExchangeServers", ReplyAction="http://tempuri.org/IServer/SetExchangeServersResponse")]
        void SetExchangeServers(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeServers servers);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetExchangeServers", ReplyAction="http://tempuri.org/IServer/SetExchangeServersResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetExchangeServers(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeServers servers, System.AsyncCallback callback, object asyncState);
        
        void EndSetExchangeServers(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetExchangeMailboxes", ReplyAction="http://tempuri.org/IServer/SetExchangeMailboxesResponse")]
        void SetExchangeMailboxes(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxesSearchResult mailboxes);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetExchangeMailboxes", ReplyAction="http://tempuri.org/IServer/SetExchangeMailboxesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetExchangeMailboxes(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxesSearchResult mailboxes, System.AsyncCallback callback, object asyncState);
        
        void EndSetExchangeMailboxes(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetExchangeMailbox", ReplyAction="http://tempuri.org/IServer/SetExchangeMailboxResponse")]
        void SetExchangeMailbox(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailbox mailbox);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetExchangeMailbox", ReplyAction="http://tempuri.org/IServer/SetExchangeMailboxResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetExchangeMailbox(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailbox mailbox, System.AsyncCallback callback, object asyncState);
        
        void EndSetExchangeMailbox(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetExchangeMailboxStatistics", ReplyAction="http://tempuri.org/IServer/SetExchangeMailboxStatisticsResponse")]
        void SetExchangeMailboxStatistics(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxStatistics statistics);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetExchangeMailboxStatistics", ReplyAction="http://tempuri.org/IServer/SetExchangeMailboxStatisticsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetExchangeMailboxStatistics(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxStatistics statistics, System.AsyncCallback callback, object asyncState);
        
        void EndSetExchangeMailboxStatistics(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetExchangeMailboxMAPIConnectivity", ReplyAction="http://tempuri.org/IServer/SetExchangeMailboxMAPIConnectivityResponse")]
        void SetExchangeMailboxMAPIConnectivity(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxMAPIConnectivity connectivity);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetExchangeMailboxMAPIConnectivity", ReplyAction="http://tempuri.org/IServer/SetExchangeMailboxMAPIConnectivityResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetExchangeMailboxMAPIConnectivity(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxMAPIConnectivity connectivity, System.AsyncCallback callback, object asyncState);
        
        void EndSetExchangeMailboxMAPIConnectivity(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetExchangeActiveQueues", ReplyAction="http://tempuri.org/IServer/SetExchangeActiveQueuesResponse")]
        void SetExchangeActiveQueues(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeQueues queues);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetExchangeActiveQueues", ReplyAction="http://tempuri.org/IServer/SetExchangeActiveQueuesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetExchangeActiveQueues(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeQueues queues, System.AsyncCallback callback, object asyncState);
        
        void EndSetExchangeActiveQueues(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetExchangeQueue", ReplyAction="http://tempuri.org/IServer/SetExchangeQueueResponse")]
        void SetExchangeQueue(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeQueue queue);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetExchangeQueue", ReplyAction="http://tempuri.org/IServer/SetExchangeQueueResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetExchangeQueue(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeQueue queue, System.AsyncCallback callback, object asyncState);
        
        void EndSetExchangeQueue(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetExchangeServerHealth", ReplyAction="http://tempuri.org/IServer/SetExchangeServerHealthResponse")]
        void SetExchangeServerHealth(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeServerHealth health);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetExchangeServerHealth", ReplyAction="http://tempuri.org/IServer/SetExchangeServerHealthResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetExchangeServerHealth(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeServerHealth health, System.AsyncCallback callback, object asyncState);
        
        void EndSetExchangeServerHealth(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetExchangeMailboxProtocols", ReplyAction="http://tempuri.org/IServer/SetExchangeMailboxProtocolsResponse")]
        void SetExchangeMailboxProtocols(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxProtocols protocols);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetExchangeMailboxProtocols", ReplyAction="http://tempuri.org/IServer/SetExchangeMailboxProtocolsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetExchangeMailboxProtocols(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ExchangeMailboxProtocols protocols, System.AsyncCallback callback, object asyncState);
        
        void EndSetExchangeMailboxProtocols(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPerformanceCounterCategories", ReplyAction="http://tempuri.org/IServer/SetPerformanceCounterCategoriesResponse")]
        void SetPerformanceCounterCategories(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CounterCategories categories);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPerformanceCounterCategories", ReplyAction="http://tempuri.org/IServer/SetPerformanceCounterCategoriesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetPerformanceCounterCategories(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CounterCategories categories, System.AsyncCallback callback, object asyncState);
        
        void EndSetPerformanceCounterCategories(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPerformanceCounterCategory", ReplyAction="http://tempuri.org/IServer/SetPerformanceCounterCategoryResponse")]
        void SetPerformanceCounterCategory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CounterCategory category);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPerformanceCounterCategory", ReplyAction="http://tempuri.org/IServer/SetPerformanceCounterCategoryResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetPerformanceCounterCategory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CounterCategory category, System.AsyncCallback callback, object asyncState);
        
        void EndSetPerformanceCounterCategory(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPerformanceCounterHistory", ReplyAction="http://tempuri.org/IServer/SetPerformanceCounterHistoryResponse")]
        void SetPerformanceCounterHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CounterHistory history);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPerformanceCounterHistory", ReplyAction="http://tempuri.org/IServer/SetPerformanceCounterHistoryResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetPerformanceCounterHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CounterHistory history, System.AsyncCallback callback, object asyncState);
        
        void EndSetPerformanceCounterHistory(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetInstalledApplications", ReplyAction="http://tempuri.org/IServer/SetInstalledApplicationsResponse")]
        void SetInstalledApplications(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.InstalledApplications installedApplications);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetInstalledApplications", ReplyAction="http://tempuri.org/IServer/SetInstalledApplicationsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetInstalledApplications(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.InstalledApplications installedApplications, System.AsyncCallback callback, object asyncState);
        
        void EndSetInstalledApplications(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetInstalledApplicationDetails", ReplyAction="http://tempuri.org/IServer/SetInstalledApplicationDetailsResponse")]
        void SetInstalledApplicationDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.InstalledApplicationDetails installedApplicationDetails);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetInstalledApplicationDetails", ReplyAction="http://tempuri.org/IServer/SetInstalledApplicationDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetInstalledApplicationDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.InstalledApplicationDetails installedApplicationDetails, System.AsyncCallback callback, object asyncState);
        
        void EndSetInstalledApplicationDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetVirtualServer", ReplyAction="http://tempuri.org/IServer/SetVirtualServerResponse")]
        void SetVirtualServer(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VirtualServer virtualServer);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetVirtualServer", ReplyAction="http://tempuri.org/IServer/SetVirtualServerResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetVirtualServer(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VirtualServer virtualServer, System.AsyncCallback callback, object asyncState);
        
        void EndSetVirtualServer(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetVirtualMachineDetails", ReplyAction="http://tempuri.org/IServer/SetVirtualMachineDetailsResponse")]
        void SetVirtualMachineDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VirtualMachineDetails virtualMachineDetails);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetVirtualMachineDetails", ReplyAction="http://tempuri.org/IServer/SetVirtualMachineDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetVirtualMachineDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VirtualMachineDetails virtualMachineDetails, System.AsyncCallback callback, object asyncState);
        
        void EndSetVirtualMachineDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetVMwareTopology", ReplyAction="http://tempuri.org/IServer/SetVMwareTopologyResponse")]
        void SetVMwareTopology(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareTopology topology);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetVMwareTopology", ReplyAction="http://tempuri.org/IServer/SetVMwareTopologyResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetVMwareTopology(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareTopology topology, System.AsyncCallback callback, object asyncState);
        
        void EndSetVMwareTopology(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetVMwareDatacenterDetails", ReplyAction="http://tempuri.org/IServer/SetVMwareDatacenterDetailsResponse")]
        void SetVMwareDatacenterDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareDatacenterDetails datacenterDetails);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetVMwareDatacenterDetails", ReplyAction="http://tempuri.org/IServer/SetVMwareDatacenterDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetVMwareDatacenterDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareDatacenterDetails datacenterDetails, System.AsyncCallback callback, object asyncState);
        
        void EndSetVMwareDatacenterDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetVMwareClusterDetails", ReplyAction="http://tempuri.org/IServer/SetVMwareClusterDetailsResponse")]
        void SetVMwareClusterDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareClusterDetails clusterDetails);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetVMwareClusterDetails", ReplyAction="http://tempuri.org/IServer/SetVMwareClusterDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetVMwareClusterDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareClusterDetails clusterDetails, System.AsyncCallback callback, object asyncState);
        
        void EndSetVMwareClusterDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetVMwareHostDetails", ReplyAction="http://tempuri.org/IServer/SetVMwareHostDetailsResponse")]
        void SetVMwareHostDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareHostDetails hostDetails);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetVMwareHostDetails", ReplyAction="http://tempuri.org/IServer/SetVMwareHostDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetVMwareHostDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareHostDetails hostDetails, System.AsyncCallback callback, object asyncState);
        
        void EndSetVMwareHostDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetVMwareVirtualMachineDetails", ReplyAction="http://tempuri.org/IServer/SetVMwareVirtualMachineDetailsResponse")]
        void SetVMwareVirtualMachineDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareVirtualMachineDetails virtualMachineDetails);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetVMwareVirtualMachineDetails", ReplyAction="http://tempuri.org/IServer/SetVMwareVirtualMachineDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetVMwareVirtualMachineDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareVirtualMachineDetails virtualMachineDetails, System.AsyncCallback callback, object asyncState);
        
        void EndSetVMwareVirtualMachineDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetVMwareSearchResult", ReplyAction="http://tempuri.org/IServer/SetVMwareSearchResultResponse")]
        void SetVMwareSearchResult(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareSearchResult searchResult);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetVMwareSearchResult", ReplyAction="http://tempuri.org/IServer/SetVMwareSearchResultResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetVMwareSearchResult(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareSearchResult searchResult, System.AsyncCallback callback, object asyncState);
        
        void EndSetVMwareSearchResult(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetVMwareVirtualMachineSnapshots", ReplyAction="http://tempuri.org/IServer/SetVMwareVirtualMachineSnapshotsResponse")]
        void SetVMwareVirtualMachineSnapshots(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareVirtualMachineSnapshots snapshots);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetVMwareVirtualMachineSnapshots", ReplyAction="http://tempuri.org/IServer/SetVMwareVirtualMachineSnapshotsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetVMwareVirtualMachineSnapshots(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.VMwareVirtualMachineSnapshots snapshots, System.AsyncCallback callback, object asyncState);
        
        void EndSetVMwareVirtualMachineSnapshots(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetScreens", ReplyAction="http://tempuri.org/IServer/SetScreensResponse")]
        void SetScreens(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.Screens screens);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetScreens", ReplyAction="http://tempuri.org/IServer/SetScreensResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetScreens(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.Screens screens, System.AsyncCallback callback, object asyncState);
        
        void EndSetScreens(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetScreenDetails", ReplyAction="http://tempuri.org/IServer/SetScreenDetailsResponse")]
        void SetScreenDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ScreenDetails screenDetails);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetScreenDetails", ReplyAction="http://tempuri.org/IServer/SetScreenDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetScreenDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ScreenDetails screenDetails, System.AsyncCallback callback, object asyncState);
        
        void EndSetScreenDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetWebcamDetails", ReplyAction="http://tempuri.org/IServer/SetWebcamDetailsResponse")]
        void SetWebcamDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.WebcamDetails webcamDetails);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetWebcamDetails", ReplyAction="http://tempuri.org/IServer/SetWebcamDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetWebcamDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.WebcamDetails webcamDetails, System.AsyncCallback callback, object asyncState);
        
        void EndSetWebcamDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPrinters", ReplyAction="http://tempuri.org/IServer/SetPrintersResponse")]
        void SetPrinters(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.Printers printers);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPrinters", ReplyAction="http://tempuri.org/IServer/SetPrintersResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetPrinters(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.Printers printers, System.AsyncCallback callback, object asyncState);
        
        void EndSetPrinters(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPrinterDetails", ReplyAction="http://tempuri.org/IServer/SetPrinterDetailsResponse")]
        void SetPrinterDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PrinterDetails printerDetails);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPrinterDetails", ReplyAction="http://tempuri.org/IServer/SetPrinterDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetPrinterDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PrinterDetails printerDetails, System.AsyncCallback callback, object asyncState);
        
        void EndSetPrinterDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetPaymentPreview", ReplyAction="http://tempuri.org/IServer/GetPaymentPreviewResponse")]
        MonitorAgent.Monitor.Types.PaymentPreview GetPaymentPreview(string username, string password, MonitorAgent.Monitor.Types.PaymentRequest paymentRequest);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetPaymentPreview", ReplyAction="http://tempuri.org/IServer/GetPaymentPreviewResponse", AsyncPattern=true)]
        System.IAsyncResult BeginGetPaymentPreview(string username, string password, MonitorAgent.Monitor.Types.PaymentRequest paymentRequest, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.PaymentPreview EndGetPaymentPreview(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/ProcessPayment", ReplyAction="http://tempuri.org/IServer/ProcessPaymentResponse")]
        MonitorAgent.Monitor.Types.PaymentConfirmation ProcessPayment(string username, string password, MonitorAgent.Monitor.Types.PaymentRequest paymentRequest);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/ProcessPayment", ReplyAction="http://tempuri.org/IServer/ProcessPaymentResponse", AsyncPattern=true)]
        System.IAsyncResult BeginProcessPayment(string username, string password, MonitorAgent.Monitor.Types.PaymentRequest paymentRequest, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.PaymentConfirmation EndProcessPayment(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPluginPageDetails", ReplyAction="http://tempuri.org/IServer/SetPluginPageDetailsResponse")]
        void SetPluginPageDetails(string username, string password, string computerIdentifier, string pluginClassName, int pageId, MonitorAgent.Monitor.Types.PluginPage pageDetails);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPluginPageDetails", ReplyAction="http://tempuri.org/IServer/SetPluginPageDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetPluginPageDetails(string username, string password, string computerIdentifier, string pluginClassName, int pageId, MonitorAgent.Monitor.Types.PluginPage pageDetails, System.AsyncCallback callback, object asyncState);
        
        void EndSetPluginPageDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/ChangeAccountPassword", ReplyAction="http://tempuri.org/IServer/ChangeAccountPasswordResponse")]
        bool ChangeAccountPassword(string username, string password, MonitorAgent.Monitor.Types.NewPasswordDetails newPasswordDetails, string computerIdentifier);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/ChangeAccountPassword", ReplyAction="http://tempuri.org/IServer/ChangeAccountPasswordResponse", AsyncPattern=true)]
        System.IAsyncResult BeginChangeAccountPassword(string username, string password, MonitorAgent.Monitor.Types.NewPasswordDetails newPasswordDetails, string computerIdentifier, System.AsyncCallback callback, object asyncState);
        
        bool EndChangeAccountPassword(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/AcknowledgeCommandRequest", ReplyAction="http://tempuri.org/IServer/AcknowledgeCommandRequestResponse")]
        bool AcknowledgeCommandRequest(string username, string password, string computerIdentifier, int requestId);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/AcknowledgeCommandRequest", ReplyAction="http://tempuri.org/IServer/AcknowledgeCommandRequestResponse", AsyncPattern=true)]
        System.IAsyncResult BeginAcknowledgeCommandRequest(string username, string password, string computerIdentifier, int requestId, System.AsyncCallback callback, object asyncState);
        
        bool EndAcknowledgeCommandRequest(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/ResetAccountPassword", ReplyAction="http://tempuri.org/IServer/ResetAccountPasswordResponse")]
        bool ResetAccountPassword(string username, string resetCode, MonitorAgent.Monitor.Types.NewPasswordDetails newPasswordDetails, string computerIdentifier);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/ResetAccountPassword", ReplyAction="http://tempuri.org/IServer/ResetAccountPasswordResponse", AsyncPattern=true)]
        System.IAsyncResult BeginResetAccountPassword(string username, string resetCode, MonitorAgent.Monitor.Types.NewPasswordDetails newPasswordDetails, string computerIdentifier, System.AsyncCallback callback, object asyncState);
        
        bool EndResetAccountPassword(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SendUsernameReminder", ReplyAction="http://tempuri.org/IServer/SendUsernameReminderResponse")]
        bool SendUsernameReminder(string email, string validationCode);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SendUsernameReminder", ReplyAction="http://tempuri.org/IServer/SendUsernameReminderResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSendUsernameReminder(string email, string validationCode, System.AsyncCallback callback, object asyncState);
        
        bool EndSendUsernameReminder(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetTwoStepAuthenticationSettings", ReplyAction="http://tempuri.org/IServer/GetTwoStepAuthenticationSettingsResponse")]
        MonitorAgent.Monitor.Types.TwoStepAuthenticationSettings GetTwoStepAuthenticationSettings(string username, string password);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetTwoStepAuthenticationSettings", ReplyAction="http://tempuri.org/IServer/GetTwoStepAuthenticationSettingsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginGetTwoStepAuthenticationSettings(string username, string password, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.TwoStepAuthenticationSettings EndGetTwoStepAuthenticationSettings(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetTwoStepAuthenticationSettings", ReplyAction="http://tempuri.org/IServer/SetTwoStepAuthenticationSettingsResponse")]
        bool SetTwoStepAuthenticationSettings(string username, string password, MonitorAgent.Monitor.Types.TwoStepAuthenticationSettings settings);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetTwoStepAuthenticationSettings", ReplyAction="http://tempuri.org/IServer/SetTwoStepAuthenticationSettingsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetTwoStepAuthenticationSettings(string username, string password, MonitorAgent.Monitor.Types.TwoStepAuthenticationSettings settings, System.AsyncCallback callback, object asyncState);
        
        bool EndSetTwoStepAuthenticationSettings(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/RequestTwoStepAuthentication", ReplyAction="http://tempuri.org/IServer/RequestTwoStepAuthenticationResponse")]
        string RequestTwoStepAuthentication(string username, string password, string computerOrDeviceIdentifier, string requestingApplication, string requestedFeature, string requestingComputerOrDevice);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/RequestTwoStepAuthentication", ReplyAction="http://tempuri.org/IServer/RequestTwoStepAuthenticationResponse", AsyncPattern=true)]
        System.IAsyncResult BeginRequestTwoStepAuthentication(string username, string password, string computerOrDeviceIdentifier, string requestingApplication, string requestedFeature, string requestingComputerOrDevice, System.AsyncCallback callback, object asyncState);
        
        string EndRequestTwoStepAuthentication(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/ValidateTwoStepAuthentication", ReplyAction="http://tempuri.org/IServer/ValidateTwoStepAuthenticationResponse")]
        bool ValidateTwoStepAuthentication(string username, string password, string computerOrDeviceIdentifier, string authenticationToken, string authenticationCode);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/ValidateTwoStepAuthentication", ReplyAction="http://tempuri.org/IServer/ValidateTwoStepAuthenticationResponse", AsyncPattern=true)]
        System.IAsyncResult BeginValidateTwoStepAuthentication(string username, string password, string computerOrDeviceIdentifier, string authenticationToken, string authenticationCode, System.AsyncCallback callback, object asyncState);
        
        bool EndValidateTwoStepAuthentication(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSqlServerInfo", ReplyAction="http://tempuri.org/IServer/SetSqlServerInfoResponse")]
        void SetSqlServerInfo(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.DbServer serverInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSqlServerInfo", ReplyAction="http://tempuri.org/IServer/SetSqlServerInfoResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetSqlServerInfo(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.DbServer serverInfo, System.AsyncCallback callback, object asyncState);
        
        void EndSetSqlServerInfo(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSqlServerDatabases", ReplyAction="http://tempuri.org/IServer/SetSqlServerDatabasesResponse")]
        void SetSqlServerDatabases(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.DbDatabases databases);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSqlServerDatabases", ReplyAction="http://tempuri.org/IServer/SetSqlServerDatabasesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetSqlServerDatabases(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.DbDatabases databases, System.AsyncCallback callback, object asyncState);
        
        void EndSetSqlServerDatabases(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSqlServerDatabaseTables", ReplyAction="http://tempuri.org/IServer/SetSqlServerDatabaseTablesResponse")]
        void SetSqlServerDatabaseTables(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.DbTables databaseTables);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetSqlServerDatabaseTables", ReplyAction="http://tempuri.org/IServer/SetSqlServerDatabaseTablesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetSqlServerDatabaseTables(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.DbTables databaseTables, System.AsyncCallback callback, object asyncState);
        
        void EndSetSqlServerDatabaseTables(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetTerminalState", ReplyAction="http://tempuri.org/IServer/SetTerminalStateResponse")]
        void SetTerminalState(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.TerminalState state);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetTerminalState", ReplyAction="http://tempuri.org/IServer/SetTerminalStateResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetTerminalState(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.TerminalState state, System.AsyncCallback callback, object asyncState);
        
        void EndSetTerminalState(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPowerShellState", ReplyAction="http://tempuri.org/IServer/SetPowerShellStateResponse")]
        void SetPowerShellState(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PowerShellState state);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPowerShellState", ReplyAction="http://tempuri.org/IServer/SetPowerShellStateResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetPowerShellState(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PowerShellState state, System.AsyncCallback callback, object asyncState);
        
        void EndSetPowerShellState(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetEventLogSources", ReplyAction="http://tempuri.org/IServer/SetEventLogSourcesResponse")]
        void SetEventLogSources(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.EventLogSources eventLogSources);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetEventLogSources", ReplyAction="http://tempuri.org/IServer/SetEventLogSourcesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetEventLogSources(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.EventLogSources eventLogSources, System.AsyncCallback callback, object asyncState);
        
        void EndSetEventLogSources(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetEventLogItems", ReplyAction="http://tempuri.org/IServer/SetEventLogItemsResponse")]
        void SetEventLogItems(string username, string password, string computerIdentifier, string deviceIdentifier, string eventLogSourceIdentifier, int fromIndex, MonitorAgent.Monitor.Types.EventLogItem[] eventLogItems);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetEventLogItems", ReplyAction="http://tempuri.org/IServer/SetEventLogItemsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetEventLogItems(string username, string password, string computerIdentifier, string deviceIdentifier, string eventLogSourceIdentifier, int fromIndex, MonitorAgent.Monitor.Types.EventLogItem[] eventLogItems, System.AsyncCallback callback, object asyncState);
        
        void EndSetEventLogItems(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetEventLogItemsByType", ReplyAction="http://tempuri.org/IServer/SetEventLogItemsByTypeResponse")]
        void SetEventLogItemsByType(string username, string password, string computerIdentifier, string deviceIdentifier, string eventLogSourceIdentifier, int fromIndex, bool includeErrors, bool includeWarnings, bool includeInformations, MonitorAgent.Monitor.Types.EventLogItem[] eventLogItems);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetEventLogItemsByType", ReplyAction="http://tempuri.org/IServer/SetEventLogItemsByTypeResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetEventLogItemsByType(string username, string password, string computerIdentifier, string deviceIdentifier, string eventLogSourceIdentifier, int fromIndex, bool includeErrors, bool includeWarnings, bool includeInformations, MonitorAgent.Monitor.Types.EventLogItem[] eventLogItems, System.AsyncCallback callback, object asyncState);
        
        void EndSetEventLogItemsByType(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetEventLogItemDetails", ReplyAction="http://tempuri.org/IServer/SetEventLogItemDetailsResponse")]
        void SetEventLogItemDetails(string username, string password, string computerIdentifier, string deviceIdentifier, string eventLogSourceIdentifier, int index, MonitorAgent.Monitor.Types.EventLogItemDetails eventLogItemDetails);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetEventLogItemDetails", ReplyAction="http://tempuri.org/IServer/SetEventLogItemDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetEventLogItemDetails(string username, string password, string computerIdentifier, string deviceIdentifier, string eventLogSourceIdentifier, int index, MonitorAgent.Monitor.Types.EventLogItemDetails eventLogItemDetails, System.AsyncCallback callback, object asyncState);
        
        void EndSetEventLogItemDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/CheckForUpdate", ReplyAction="http://tempuri.org/IServer/CheckForUpdateResponse")]
        MonitorAgent.Monitor.Types.ServiceUpdateInfo CheckForUpdate(int computerType, string currentVersion);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/CheckForUpdate", ReplyAction="http://tempuri.org/IServer/CheckForUpdateResponse", AsyncPattern=true)]
        System.IAsyncResult BeginCheckForUpdate(int computerType, string currentVersion, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.ServiceUpdateInfo EndCheckForUpdate(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetCPUHistory", ReplyAction="http://tempuri.org/IServer/SetCPUHistoryResponse")]
        void SetCPUHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CPUHistory cpuHistory);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetCPUHistory", ReplyAction="http://tempuri.org/IServer/SetCPUHistoryResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetCPUHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.CPUHistory cpuHistory, System.AsyncCallback callback, object asyncState);
        
        void EndSetCPUHistory(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetMemoryHistory", ReplyAction="http://tempuri.org/IServer/SetMemoryHistoryResponse")]
        void SetMemoryHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.MemoryHistory memoryHistory);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetMemoryHistory", ReplyAction="http://tempuri.org/IServer/SetMemoryHistoryResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetMemoryHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.MemoryHistory memoryHistory, System.AsyncCallback callback, object asyncState);
        
        void EndSetMemoryHistory(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetNetworkHistory", ReplyAction="http://tempuri.org/IServer/SetNetworkHistoryResponse")]
        void SetNetworkHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.NetworkHistory networkHistory);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetNetworkHistory", ReplyAction="http://tempuri.org/IServer/SetNetworkHistoryResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetNetworkHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.NetworkHistory networkHistory, System.AsyncCallback callback, object asyncState);
        
        void EndSetNetworkHistory(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPingHistory", ReplyAction="http://tempuri.org/IServer/SetPingHistoryResponse")]
        void SetPingHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PingHistory pingHistory);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPingHistory", ReplyAction="http://tempuri.org/IServer/SetPingHistoryResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetPingHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PingHistory pingHistory, System.AsyncCallback callback, object asyncState);
        
        void EndSetPingHistory(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetTemperatureHistory", ReplyAction="http://tempuri.org/IServer/SetTemperatureHistoryResponse")]
        void SetTemperatureHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.TemperatureHistory temperatureHistory);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetTemperatureHistory", ReplyAction="http://tempuri.org/IServer/SetTemperatureHistoryResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetTemperatureHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.TemperatureHistory temperatureHistory, System.AsyncCallback callback, object asyncState);
        
        void EndSetTemperatureHistory(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetFanHistory", ReplyAction="http://tempuri.org/IServer/SetFanHistoryResponse")]
        void SetFanHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FanHistory fanHistory);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetFanHistory", ReplyAction="http://tempuri.org/IServer/SetFanHistoryResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetFanHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FanHistory fanHistory, System.AsyncCallback callback, object asyncState);
        
        void EndSetFanHistory(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetAssociatedAccounts", ReplyAction="http://tempuri.org/IServer/GetAssociatedAccountsResponse")]
        MonitorAgent.Monitor.Types.AssociatedAccount[] GetAssociatedAccounts(string username, string password);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetAssociatedAccounts", ReplyAction="http://tempuri.org/IServer/GetAssociatedAccountsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginGetAssociatedAccounts(string username, string password, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.AssociatedAccount[] EndGetAssociatedAccounts(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAssociatedAccounts", ReplyAction="http://tempuri.org/IServer/SetAssociatedAccountsResponse")]
        bool SetAssociatedAccounts(string username, string password, MonitorAgent.Monitor.Types.AssociatedAccount[] associatedAccounts);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetAssociatedAccounts", ReplyAction="http://tempuri.org/IServer/SetAssociatedAccountsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetAssociatedAccounts(string username, string password, MonitorAgent.Monitor.Types.AssociatedAccount[] associatedAccounts, System.AsyncCallback callback, object asyncState);
        
        bool EndSetAssociatedAccounts(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SendPasswordResetCode", ReplyAction="http://tempuri.org/IServer/SendPasswordResetCodeResponse")]
        bool SendPasswordResetCode(string username, string emailAddress, string computerIdentifier, string requestCode);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SendPasswordResetCode", ReplyAction="http://tempuri.org/IServer/SendPasswordResetCodeResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSendPasswordResetCode(string username, string emailAddress, string computerIdentifier, string requestCode, System.AsyncCallback callback, object asyncState);
        
        bool EndSendPasswordResetCode(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/ResetPassword", ReplyAction="http://tempuri.org/IServer/ResetPasswordResponse")]
        bool ResetPassword(string username, string resetCode, string computerIdentifier, string newPassword);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/ResetPassword", ReplyAction="http://tempuri.org/IServer/ResetPasswordResponse", AsyncPattern=true)]
        System.IAsyncResult BeginResetPassword(string username, string resetCode, string computerIdentifier, string newPassword, System.AsyncCallback callback, object asyncState);
        
        bool EndResetPassword(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/HasFeatures", ReplyAction="http://tempuri.org/IServer/HasFeaturesResponse")]
        MonitorAgent.Monitor.Types.FeatureType[] HasFeatures(MonitorAgent.Monitor.Types.FeatureType[] features);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/HasFeatures", ReplyAction="http://tempuri.org/IServer/HasFeaturesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginHasFeatures(MonitorAgent.Monitor.Types.FeatureType[] features, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.FeatureType[] EndHasFeatures(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetServerInfo", ReplyAction="http://tempuri.org/IServer/GetServerInfoResponse")]
        MonitorAgent.Monitor.Types.ServerInfo GetServerInfo();

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetServerInfo", ReplyAction="http://tempuri.org/IServer/GetServerInfoResponse", AsyncPattern=true)]
        System.IAsyncResult BeginGetServerInfo(System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.ServerInfo EndGetServerInfo(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetServerInfoForAccount", ReplyAction="http://tempuri.org/IServer/GetServerInfoForAccountResponse")]
        MonitorAgent.Monitor.Types.ServerInfo GetServerInfoForAccount(string username, string password);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetServerInfoForAccount", ReplyAction="http://tempuri.org/IServer/GetServerInfoForAccountResponse", AsyncPattern=true)]
        System.IAsyncResult BeginGetServerInfoForAccount(string username, string password, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.ServerInfo EndGetServerInfoForAccount(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPortStatuses", ReplyAction="http://tempuri.org/IServer/SetPortStatusesResponse")]
        void SetPortStatuses(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PortStatuses portStatues);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPortStatuses", ReplyAction="http://tempuri.org/IServer/SetPortStatusesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetPortStatuses(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.PortStatuses portStatues, System.AsyncCallback callback, object asyncState);
        
        void EndSetPortStatuses(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetIISDetails", ReplyAction="http://tempuri.org/IServer/SetIISDetailsResponse")]
        void SetIISDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.IISDetails iisDetails);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetIISDetails", ReplyAction="http://tempuri.org/IServer/SetIISDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetIISDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.IISDetails iisDetails, System.AsyncCallback callback, object asyncState);
        
        void EndSetIISDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetIISWebSites", ReplyAction="http://tempuri.org/IServer/SetIISWebSitesResponse")]
        void SetIISWebSites(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.IISWebSites iisWebSites);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetIISWebSites", ReplyAction="http://tempuri.org/IServer/SetIISWebSitesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetIISWebSites(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.IISWebSites iisWebSites, System.AsyncCallback callback, object asyncState);
        
        void EndSetIISWebSites(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetIISApplicationPools", ReplyAction="http://tempuri.org/IServer/SetIISApplicationPoolsResponse")]
        void SetIISApplicationPools(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.IISApplicationPools iisApplicationPools);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetIISApplicationPools", ReplyAction="http://tempuri.org/IServer/SetIISApplicationPoolsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetIISApplicationPools(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.IISApplicationPools iisApplicationPools, System.AsyncCallback callback, object asyncState);
        
        void EndSetIISApplicationPools(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/ReportError", ReplyAction="http://tempuri.org/IServer/ReportErrorResponse")]
        void ReportError(MonitorAgent.Monitor.Types.ErrorType error);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/ReportError", ReplyAction="http://tempuri.org/IServer/ReportErrorResponse", AsyncPattern=true)]
        System.IAsyncResult BeginReportError(MonitorAgent.Monitor.Types.ErrorType error, System.AsyncCallback callback, object asyncState);
        
        void EndReportError(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetIPRestrictions", ReplyAction="http://tempuri.org/IServer/GetIPRestrictionsResponse")]
        MonitorAgent.Monitor.Types.IPRestriction[] GetIPRestrictions(string username, string password);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetIPRestrictions", ReplyAction="http://tempuri.org/IServer/GetIPRestrictionsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginGetIPRestrictions(string username, string password, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.IPRestriction[] EndGetIPRestrictions(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetIPRestrictions", ReplyAction="http://tempuri.org/IServer/SetIPRestrictionsResponse")]
        bool SetIPRestrictions(string username, string password, MonitorAgent.Monitor.Types.IPRestriction[] ipRestrictions);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetIPRestrictions", ReplyAction="http://tempuri.org/IServer/SetIPRestrictionsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetIPRestrictions(string username, string password, MonitorAgent.Monitor.Types.IPRestriction[] ipRestrictions, System.AsyncCallback callback, object asyncState);
        
        bool EndSetIPRestrictions(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetADDetails", ReplyAction="http://tempuri.org/IServer/SetADDetailsResponse")]
        void SetADDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADDetails adDetails);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetADDetails", ReplyAction="http://tempuri.org/IServer/SetADDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetADDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADDetails adDetails, System.AsyncCallback callback, object asyncState);
        
        void EndSetADDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetADUserSearchResult", ReplyAction="http://tempuri.org/IServer/SetADUserSearchResultResponse")]
        void SetADUserSearchResult(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADUserSearchResult searchResult);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetADUserSearchResult", ReplyAction="http://tempuri.org/IServer/SetADUserSearchResultResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetADUserSearchResult(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADUserSearchResult searchResult, System.AsyncCallback callback, object asyncState);
        
        void EndSetADUserSearchResult(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetADLockedUsers", ReplyAction="http://tempuri.org/IServer/SetADLockedUsersResponse")]
        void SetADLockedUsers(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADLockedUsers lockedUsers);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetADLockedUsers", ReplyAction="http://tempuri.org/IServer/SetADLockedUsersResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetADLockedUsers(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADLockedUsers lockedUsers, System.AsyncCallback callback, object asyncState);
        
        void EndSetADLockedUsers(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetADUser", ReplyAction="http://tempuri.org/IServer/SetADUserResponse")]
        void SetADUser(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADUser adUser);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetADUser", ReplyAction="http://tempuri.org/IServer/SetADUserResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetADUser(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADUser adUser, System.AsyncCallback callback, object asyncState);
        
        void EndSetADUser(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetADGroupSearchResult", ReplyAction="http://tempuri.org/IServer/SetADGroupSearchResultResponse")]
        void SetADGroupSearchResult(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADGroupSearchResult searchResult);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetADGroupSearchResult", ReplyAction="http://tempuri.org/IServer/SetADGroupSearchResultResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetADGroupSearchResult(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADGroupSearchResult searchResult, System.AsyncCallback callback, object asyncState);
        
        void EndSetADGroupSearchResult(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetADGroup", ReplyAction="http://tempuri.org/IServer/SetADGroupResponse")]
        void SetADGroup(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADGroup adGroup);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetADGroup", ReplyAction="http://tempuri.org/IServer/SetADGroupResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetADGroup(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADGroup adGroup, System.AsyncCallback callback, object asyncState);
        
        void EndSetADGroup(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetADUserGroups", ReplyAction="http://tempuri.org/IServer/SetADUserGroupsResponse")]
        void SetADUserGroups(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADUserGroups adUserGroups);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetADUserGroups", ReplyAction="http://tempuri.org/IServer/SetADUserGroupsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetADUserGroups(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ADUserGroups adUserGroups, System.AsyncCallback callback, object asyncState);
        
        void EndSetADUserGroups(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPCConfigurationXml", ReplyAction="http://tempuri.org/IServer/SetPCConfigurationXmlResponse")]
        void SetPCConfigurationXml(string username, string password, string computerIdentifier, string pcConfigurationXml);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetPCConfigurationXml", ReplyAction="http://tempuri.org/IServer/SetPCConfigurationXmlResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetPCConfigurationXml(string username, string password, string computerIdentifier, string pcConfigurationXml, System.AsyncCallback callback, object asyncState);
        
        void EndSetPCConfigurationXml(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetPCConfigurationXml", ReplyAction="http://tempuri.org/IServer/GetPCConfigurationXmlResponse")]
        string GetPCConfigurationXml(string username, string password, string computerIdentifier);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetPCConfigurationXml", ReplyAction="http://tempuri.org/IServer/GetPCConfigurationXmlResponse", AsyncPattern=true)]
        System.IAsyncResult BeginGetPCConfigurationXml(string username, string password, string computerIdentifier, System.AsyncCallback callback, object asyncState);
        
        string EndGetPCConfigurationXml(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/ReloadPCConfigurationXml", ReplyAction="http://tempuri.org/IServer/ReloadPCConfigurationXmlResponse")]
        void ReloadPCConfigurationXml(string username, string password, string computerIdentifier, string pcConfigurationXml);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/ReloadPCConfigurationXml", ReplyAction="http://tempuri.org/IServer/ReloadPCConfigurationXmlResponse", AsyncPattern=true)]
        System.IAsyncResult BeginReloadPCConfigurationXml(string username, string password, string computerIdentifier, string pcConfigurationXml, System.AsyncCallback callback, object asyncState);
        
        void EndReloadPCConfigurationXml(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetPCConfigurationXmlToReload", ReplyAction="http://tempuri.org/IServer/GetPCConfigurationXmlToReloadResponse")]
        string GetPCConfigurationXmlToReload(string username, string password, string computerIdentifier);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetPCConfigurationXmlToReload", ReplyAction="http://tempuri.org/IServer/GetPCConfigurationXmlToReloadResponse", AsyncPattern=true)]
        System.IAsyncResult BeginGetPCConfigurationXmlToReload(string username, string password, string computerIdentifier, System.AsyncCallback callback, object asyncState);
        
        string EndGetPCConfigurationXmlToReload(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetFolderContent", ReplyAction="http://tempuri.org/IServer/SetFolderContentResponse")]
        void SetFolderContent(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FolderContent folderContents);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetFolderContent", ReplyAction="http://tempuri.org/IServer/SetFolderContentResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetFolderContent(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FolderContent folderContents, System.AsyncCallback callback, object asyncState);
        
        void EndSetFolderContent(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetFileContent", ReplyAction="http://tempuri.org/IServer/SetFileContentResponse")]
        void SetFileContent(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FileContent fileContent);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetFileContent", ReplyAction="http://tempuri.org/IServer/SetFileContentResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetFileContent(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FileContent fileContent, System.AsyncCallback callback, object asyncState);
        
        void EndSetFileContent(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetFileTail", ReplyAction="http://tempuri.org/IServer/SetFileTailResponse")]
        void SetFileTail(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FileTail fileTail);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetFileTail", ReplyAction="http://tempuri.org/IServer/SetFileTailResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetFileTail(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.FileTail fileTail, System.AsyncCallback callback, object asyncState);
        
        void EndSetFileTail(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetWUUpdatesStatus", ReplyAction="http://tempuri.org/IServer/SetWUUpdatesStatusResponse")]
        void SetWUUpdatesStatus(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.WUStatus wuUpdatesStatus);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetWUUpdatesStatus", ReplyAction="http://tempuri.org/IServer/SetWUUpdatesStatusResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetWUUpdatesStatus(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.WUStatus wuUpdatesStatus, System.AsyncCallback callback, object asyncState);
        
        void EndSetWUUpdatesStatus(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/IsValidAccount", ReplyAction="http://tempuri.org/IServer/IsValidAccountResponse")]
        bool IsValidAccount(string username, string password);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/IsValidAccount", ReplyAction="http://tempuri.org/IServer/IsValidAccountResponse", AsyncPattern=true)]
        System.IAsyncResult BeginIsValidAccount(string username, string password, System.AsyncCallback callback, object asyncState);
        
        bool EndIsValidAccount(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/ValidateAccountWithErrorMessage", ReplyAction="http://tempuri.org/IServer/ValidateAccountWithErrorMessageResponse")]
        string ValidateAccountWithErrorMessage(string username, string password);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/ValidateAccountWithErrorMessage", ReplyAction="http://tempuri.org/IServer/ValidateAccountWithErrorMessageResponse", AsyncPattern=true)]
        System.IAsyncResult BeginValidateAccountWithErrorMessage(string username, string password, System.AsyncCallback callback, object asyncState);
        
        string EndValidateAccountWithErrorMessage(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetPaymentContext", ReplyAction="http://tempuri.org/IServer/GetPaymentContextResponse")]
        MonitorAgent.Monitor.Types.PaymentContext GetPaymentContext(string username, string password);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetPaymentContext", ReplyAction="http://tempuri.org/IServer/GetPaymentContextResponse", AsyncPattern=true)]
        System.IAsyncResult BeginGetPaymentContext(string username, string password, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.PaymentContext EndGetPaymentContext(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetAccountInfo", ReplyAction="http://tempuri.org/IServer/GetAccountInfoResponse")]
        MonitorAgent.Monitor.Types.AccountInfo GetAccountInfo(string username, string password);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetAccountInfo", ReplyAction="http://tempuri.org/IServer/GetAccountInfoResponse", AsyncPattern=true)]
        System.IAsyncResult BeginGetAccountInfo(string username, string password, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.AccountInfo EndGetAccountInfo(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/UpdateAccountInfo", ReplyAction="http://tempuri.org/IServer/UpdateAccountInfoResponse")]
        bool UpdateAccountInfo(MonitorAgent.Monitor.Types.AccountDetails accountDetails);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/UpdateAccountInfo", ReplyAction="http://tempuri.org/IServer/UpdateAccountInfoResponse", AsyncPattern=true)]
        System.IAsyncResult BeginUpdateAccountInfo(MonitorAgent.Monitor.Types.AccountDetails accountDetails, System.AsyncCallback callback, object asyncState);
        
        bool EndUpdateAccountInfo(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/RegisterOnline", ReplyAction="http://tempuri.org/IServer/RegisterOnlineResponse")]
        MonitorAgent.Monitor.Types.Request[] RegisterOnline(string username, string password, string computerIdentifier);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/RegisterOnline", ReplyAction="http://tempuri.org/IServer/RegisterOnlineResponse", AsyncPattern=true)]
        System.IAsyncResult BeginRegisterOnline(string username, string password, string computerIdentifier, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.Request[] EndRegisterOnline(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/RegisterComputer", ReplyAction="http://tempuri.org/IServer/RegisterComputerResponse")]
        MonitorAgent.Monitor.Types.Request[] RegisterComputer(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/RegisterComputer", ReplyAction="http://tempuri.org/IServer/RegisterComputerResponse", AsyncPattern=true)]
        System.IAsyncResult BeginRegisterComputer(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.Request[] EndRegisterComputer(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/RegisterWindowsComputer", ReplyAction="http://tempuri.org/IServer/RegisterWindowsComputerResponse")]
        MonitorAgent.Monitor.Types.Request[] RegisterWindowsComputer(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/RegisterWindowsComputer", ReplyAction="http://tempuri.org/IServer/RegisterWindowsComputerResponse", AsyncPattern=true)]
        System.IAsyncResult BeginRegisterWindowsComputer(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.Request[] EndRegisterWindowsComputer(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/RegisterLinuxComputer", ReplyAction="http://tempuri.org/IServer/RegisterLinuxComputerResponse")]
        MonitorAgent.Monitor.Types.Request[] RegisterLinuxComputer(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/RegisterLinuxComputer", ReplyAction="http://tempuri.org/IServer/RegisterLinuxComputerResponse", AsyncPattern=true)]
        System.IAsyncResult BeginRegisterLinuxComputer(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.Request[] EndRegisterLinuxComputer(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/RegisterMacComputer", ReplyAction="http://tempuri.org/IServer/RegisterMacComputerResponse")]
        MonitorAgent.Monitor.Types.Request[] RegisterMacComputer(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/RegisterMacComputer", ReplyAction="http://tempuri.org/IServer/RegisterMacComputerResponse", AsyncPattern=true)]
        System.IAsyncResult BeginRegisterMacComputer(string username, string password, MonitorAgent.Monitor.Types.ComputerInformation computer, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.Request[] EndRegisterMacComputer(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/RegisterNetworkInterfaces", ReplyAction="http://tempuri.org/IServer/RegisterNetworkInterfacesResponse")]
        void RegisterNetworkInterfaces(string username, string password, string computerIdentifier, string[] macAddresses);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/RegisterNetworkInterfaces", ReplyAction="http://tempuri.org/IServer/RegisterNetworkInterfacesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginRegisterNetworkInterfaces(string username, string password, string computerIdentifier, string[] macAddresses, System.AsyncCallback callback, object asyncState);
        
        void EndRegisterNetworkInterfaces(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetServices", ReplyAction="http://tempuri.org/IServer/SetServicesResponse")]
        void SetServices(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.InstalledServices services);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetServices", ReplyAction="http://tempuri.org/IServer/SetServicesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetServices(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.InstalledServices services, System.AsyncCallback callback, object asyncState);
        
        void EndSetServices(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetProcesses", ReplyAction="http://tempuri.org/IServer/SetProcessesResponse")]
        void SetProcesses(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.RunningProcesses processes);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetProcesses", ReplyAction="http://tempuri.org/IServer/SetProcessesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetProcesses(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.RunningProcesses processes, System.AsyncCallback callback, object asyncState);
        
        void EndSetProcesses(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetComputerDetails", ReplyAction="http://tempuri.org/IServer/SetComputerDetailsResponse")]
        void SetComputerDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ComputerDetails details);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetComputerDetails", ReplyAction="http://tempuri.org/IServer/SetComputerDetailsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetComputerDetails(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.ComputerDetails details, System.AsyncCallback callback, object asyncState);
        
        void EndSetComputerDetails(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetHardwareInfo", ReplyAction="http://tempuri.org/IServer/SetHardwareInfoResponse")]
        void SetHardwareInfo(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.HardwareInfo hardwareInfo);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetHardwareInfo", ReplyAction="http://tempuri.org/IServer/SetHardwareInfoResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetHardwareInfo(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.HardwareInfo hardwareInfo, System.AsyncCallback callback, object asyncState);
        
        void EndSetHardwareInfo(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetHardwareHistory", ReplyAction="http://tempuri.org/IServer/SetHardwareHistoryResponse")]
        void SetHardwareHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.HardwareHistory history);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetHardwareHistory", ReplyAction="http://tempuri.org/IServer/SetHardwareHistoryResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetHardwareHistory(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.HardwareHistory history, System.AsyncCallback callback, object asyncState);
        
        void EndSetHardwareHistory(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetHardDrives", ReplyAction="http://tempuri.org/IServer/SetHardDrivesResponse")]
        void SetHardDrives(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.HardDrives hardDrives);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetHardDrives", ReplyAction="http://tempuri.org/IServer/SetHardDrivesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetHardDrives(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.HardDrives hardDrives, System.AsyncCallback callback, object asyncState);
        
        void EndSetHardDrives(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetRegisteredMobileDevices", ReplyAction="http://tempuri.org/IServer/GetRegisteredMobileDevicesResponse")]
        MonitorAgent.Monitor.Types.MobileDevice[] GetRegisteredMobileDevices(string username, string password);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetRegisteredMobileDevices", ReplyAction="http://tempuri.org/IServer/GetRegisteredMobileDevicesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginGetRegisteredMobileDevices(string username, string password, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.MobileDevice[] EndGetRegisteredMobileDevices(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/BlockUnblockMobileDevice", ReplyAction="http://tempuri.org/IServer/BlockUnblockMobileDeviceResponse")]
        bool BlockUnblockMobileDevice(string username, string password, string mobileDeviceIdentifier, bool block);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/BlockUnblockMobileDevice", ReplyAction="http://tempuri.org/IServer/BlockUnblockMobileDeviceResponse", AsyncPattern=true)]
        System.IAsyncResult BeginBlockUnblockMobileDevice(string username, string password, string mobileDeviceIdentifier, bool block, System.AsyncCallback callback, object asyncState);
        
        bool EndBlockUnblockMobileDevice(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/DeleteMobileDevice", ReplyAction="http://tempuri.org/IServer/DeleteMobileDeviceResponse")]
        bool DeleteMobileDevice(string username, string password, string mobileDeviceIdentifier);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/DeleteMobileDevice", ReplyAction="http://tempuri.org/IServer/DeleteMobileDeviceResponse", AsyncPattern=true)]
        System.IAsyncResult BeginDeleteMobileDevice(string username, string password, string mobileDeviceIdentifier, System.AsyncCallback callback, object asyncState);
        
        bool EndDeleteMobileDevice(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetMobileDeviceAccessPolicy", ReplyAction="http://tempuri.org/IServer/GetMobileDeviceAccessPolicyResponse")]
        MonitorAgent.Monitor.Types.MobileDeviceAccessPolicy GetMobileDeviceAccessPolicy(string username, string password, string mobileDeviceIdentifier);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetMobileDeviceAccessPolicy", ReplyAction="http://tempuri.org/IServer/GetMobileDeviceAccessPolicyResponse", AsyncPattern=true)]
        System.IAsyncResult BeginGetMobileDeviceAccessPolicy(string username, string password, string mobileDeviceIdentifier, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.MobileDeviceAccessPolicy EndGetMobileDeviceAccessPolicy(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetMobileDeviceAccessPolicy", ReplyAction="http://tempuri.org/IServer/SetMobileDeviceAccessPolicyResponse")]
        bool SetMobileDeviceAccessPolicy(string username, string password, MonitorAgent.Monitor.Types.MobileDeviceAccessPolicy mobileDevicePolicy);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetMobileDeviceAccessPolicy", ReplyAction="http://tempuri.org/IServer/SetMobileDeviceAccessPolicyResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetMobileDeviceAccessPolicy(string username, string password, MonitorAgent.Monitor.Types.MobileDeviceAccessPolicy mobileDevicePolicy, System.AsyncCallback callback, object asyncState);
        
        bool EndSetMobileDeviceAccessPolicy(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetRegisteredComputersAccountOnly", ReplyAction="http://tempuri.org/IServer/GetRegisteredComputersAccountOnlyResponse")]
        MonitorAgent.Monitor.Types.ComputerInformation[] GetRegisteredComputersAccountOnly(string username, string password);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetRegisteredComputersAccountOnly", ReplyAction="http://tempuri.org/IServer/GetRegisteredComputersAccountOnlyResponse", AsyncPattern=true)]
        System.IAsyncResult BeginGetRegisteredComputersAccountOnly(string username, string password, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.ComputerInformation[] EndGetRegisteredComputersAccountOnly(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetRegisteredComputers", ReplyAction="http://tempuri.org/IServer/GetRegisteredComputersResponse")]
        MonitorAgent.Monitor.Types.ComputerInformation[] GetRegisteredComputers(string username, string password);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetRegisteredComputers", ReplyAction="http://tempuri.org/IServer/GetRegisteredComputersResponse", AsyncPattern=true)]
        System.IAsyncResult BeginGetRegisteredComputers(string username, string password, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.ComputerInformation[] EndGetRegisteredComputers(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/CompletelyRemoveRegisteredComputer", ReplyAction="http://tempuri.org/IServer/CompletelyRemoveRegisteredComputerResponse")]
        bool CompletelyRemoveRegisteredComputer(string username, string password, string computerIdentifier, string confirmationCode);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/CompletelyRemoveRegisteredComputer", ReplyAction="http://tempuri.org/IServer/CompletelyRemoveRegisteredComputerResponse", AsyncPattern=true)]
        System.IAsyncResult BeginCompletelyRemoveRegisteredComputer(string username, string password, string computerIdentifier, string confirmationCode, System.AsyncCallback callback, object asyncState);
        
        bool EndCompletelyRemoveRegisteredComputer(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/RemoveRegisteredComputer", ReplyAction="http://tempuri.org/IServer/RemoveRegisteredComputerResponse")]
        bool RemoveRegisteredComputer(string username, string password, string computerIdentifier);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/RemoveRegisteredComputer", ReplyAction="http://tempuri.org/IServer/RemoveRegisteredComputerResponse", AsyncPattern=true)]
        System.IAsyncResult BeginRemoveRegisteredComputer(string username, string password, string computerIdentifier, System.AsyncCallback callback, object asyncState);
        
        bool EndRemoveRegisteredComputer(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/ChangePassword", ReplyAction="http://tempuri.org/IServer/ChangePasswordResponse")]
        bool ChangePassword(string username, string password, string newPassword);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/ChangePassword", ReplyAction="http://tempuri.org/IServer/ChangePasswordResponse", AsyncPattern=true)]
        System.IAsyncResult BeginChangePassword(string username, string password, string newPassword, System.AsyncCallback callback, object asyncState);
        
        bool EndChangePassword(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/ChangeEmailAddress", ReplyAction="http://tempuri.org/IServer/ChangeEmailAddressResponse")]
        bool ChangeEmailAddress(string username, string password, string activationCode, string newEmailAddress);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/ChangeEmailAddress", ReplyAction="http://tempuri.org/IServer/ChangeEmailAddressResponse", AsyncPattern=true)]
        System.IAsyncResult BeginChangeEmailAddress(string username, string password, string activationCode, string newEmailAddress, System.AsyncCallback callback, object asyncState);
        
        bool EndChangeEmailAddress(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/UsernameIsAvailable", ReplyAction="http://tempuri.org/IServer/UsernameIsAvailableResponse")]
        bool UsernameIsAvailable(string username);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/UsernameIsAvailable", ReplyAction="http://tempuri.org/IServer/UsernameIsAvailableResponse", AsyncPattern=true)]
        System.IAsyncResult BeginUsernameIsAvailable(string username, System.AsyncCallback callback, object asyncState);
        
        bool EndUsernameIsAvailable(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/EmailAddressIsAvailable", ReplyAction="http://tempuri.org/IServer/EmailAddressIsAvailableResponse")]
        bool EmailAddressIsAvailable(string emailAddress);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/EmailAddressIsAvailable", ReplyAction="http://tempuri.org/IServer/EmailAddressIsAvailableResponse", AsyncPattern=true)]
        System.IAsyncResult BeginEmailAddressIsAvailable(string emailAddress, System.AsyncCallback callback, object asyncState);
        
        bool EndEmailAddressIsAvailable(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GenerateEmailActivationCode", ReplyAction="http://tempuri.org/IServer/GenerateEmailActivationCodeResponse")]
        string GenerateEmailActivationCode(string emailAddress, string fullName);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GenerateEmailActivationCode", ReplyAction="http://tempuri.org/IServer/GenerateEmailActivationCodeResponse", AsyncPattern=true)]
        System.IAsyncResult BeginGenerateEmailActivationCode(string emailAddress, string fullName, System.AsyncCallback callback, object asyncState);
        
        string EndGenerateEmailActivationCode(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/CreateAccount", ReplyAction="http://tempuri.org/IServer/CreateAccountResponse")]
        bool CreateAccount(MonitorAgent.Monitor.Types.AccountDetails accountDetails);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/CreateAccount", ReplyAction="http://tempuri.org/IServer/CreateAccountResponse", AsyncPattern=true)]
        System.IAsyncResult BeginCreateAccount(MonitorAgent.Monitor.Types.AccountDetails accountDetails, System.AsyncCallback callback, object asyncState);
        
        bool EndCreateAccount(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/RecoverPassword", ReplyAction="http://tempuri.org/IServer/RecoverPasswordResponse")]
        bool RecoverPassword(string username);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/RecoverPassword", ReplyAction="http://tempuri.org/IServer/RecoverPasswordResponse", AsyncPattern=true)]
        System.IAsyncResult BeginRecoverPassword(string username, System.AsyncCallback callback, object asyncState);
        
        bool EndRecoverPassword(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SendNotificationToDevice", ReplyAction="http://tempuri.org/IServer/SendNotificationToDeviceResponse")]
        void SendNotificationToDevice(string username, string password, string deviceIdentifier, string message, int badgeCount);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SendNotificationToDevice", ReplyAction="http://tempuri.org/IServer/SendNotificationToDeviceResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSendNotificationToDevice(string username, string password, string deviceIdentifier, string message, int badgeCount, System.AsyncCallback callback, object asyncState);
        
        void EndSendNotificationToDevice(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SendNotificationToAllDevices", ReplyAction="http://tempuri.org/IServer/SendNotificationToAllDevicesResponse")]
        void SendNotificationToAllDevices(string username, string password, string message, int badgeCount);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SendNotificationToAllDevices", ReplyAction="http://tempuri.org/IServer/SendNotificationToAllDevicesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSendNotificationToAllDevices(string username, string password, string message, int badgeCount, System.AsyncCallback callback, object asyncState);
        
        void EndSendNotificationToAllDevices(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/AddNotification", ReplyAction="http://tempuri.org/IServer/AddNotificationResponse")]
        bool AddNotification(string username, string password, string notificationIdentifier, MonitorAgent.Monitor.Types.NotificationPriority priority, string message, string computerIdentifier);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/AddNotification", ReplyAction="http://tempuri.org/IServer/AddNotificationResponse", AsyncPattern=true)]
        System.IAsyncResult BeginAddNotification(string username, string password, string notificationIdentifier, MonitorAgent.Monitor.Types.NotificationPriority priority, string message, string computerIdentifier, System.AsyncCallback callback, object asyncState);
        
        bool EndAddNotification(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/AddNotificationWithTitle", ReplyAction="http://tempuri.org/IServer/AddNotificationWithTitleResponse")]
        bool AddNotificationWithTitle(string username, string password, string notificationIdentifier, MonitorAgent.Monitor.Types.NotificationPriority priority, string title, string message, string computerIdentifier);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/AddNotificationWithTitle", ReplyAction="http://tempuri.org/IServer/AddNotificationWithTitleResponse", AsyncPattern=true)]
        System.IAsyncResult BeginAddNotificationWithTitle(string username, string password, string notificationIdentifier, MonitorAgent.Monitor.Types.NotificationPriority priority, string title, string message, string computerIdentifier, System.AsyncCallback callback, object asyncState);
        
        bool EndAddNotificationWithTitle(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetCurrentNotifications", ReplyAction="http://tempuri.org/IServer/GetCurrentNotificationsResponse")]
        MonitorAgent.Monitor.Types.Notification[] GetCurrentNotifications(string username, string password);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetCurrentNotifications", ReplyAction="http://tempuri.org/IServer/GetCurrentNotificationsResponse", AsyncPattern=true)]
        System.IAsyncResult BeginGetCurrentNotifications(string username, string password, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.Notification[] EndGetCurrentNotifications(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetCurrentNotificationsForComputer", ReplyAction="http://tempuri.org/IServer/GetCurrentNotificationsForComputerResponse")]
        MonitorAgent.Monitor.Types.Notification[] GetCurrentNotificationsForComputer(string username, string password, string computerIdentifier);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/GetCurrentNotificationsForComputer", ReplyAction="http://tempuri.org/IServer/GetCurrentNotificationsForComputerResponse", AsyncPattern=true)]
        System.IAsyncResult BeginGetCurrentNotificationsForComputer(string username, string password, string computerIdentifier, System.AsyncCallback callback, object asyncState);
        
        MonitorAgent.Monitor.Types.Notification[] EndGetCurrentNotificationsForComputer(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetTasks", ReplyAction="http://tempuri.org/IServer/SetTasksResponse")]
        void SetTasks(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.Tasks tasks);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetTasks", ReplyAction="http://tempuri.org/IServer/SetTasksResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetTasks(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.Tasks tasks, System.AsyncCallback callback, object asyncState);
        
        void EndSetTasks(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetLoggedInUsers", ReplyAction="http://tempuri.org/IServer/SetLoggedInUsersResponse")]
        void SetLoggedInUsers(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.LoggedInUsers users);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetLoggedInUsers", ReplyAction="http://tempuri.org/IServer/SetLoggedInUsersResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetLoggedInUsers(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.LoggedInUsers users, System.AsyncCallback callback, object asyncState);
        
        void EndSetLoggedInUsers(System.IAsyncResult result);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetNetworkStatuses", ReplyAction="http://tempuri.org/IServer/SetNetworkStatusesResponse")]
        void SetNetworkStatuses(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.NetworkStatuses statuses);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServer/SetNetworkStatuses", ReplyAction="http://tempuri.org/IServer/SetNetworkStatusesResponse", AsyncPattern=true)]
        System.IAsyncResult BeginSetNetworkStatuses(string username, string password, string computerIdentifier, MonitorAgent.Monitor.Types.NetworkStatuses statuses, System.AsyncCallback callback, object asyncState);
        
        void EndSetNetworkStatuses(System.IAsyncResult result);
    }
}
