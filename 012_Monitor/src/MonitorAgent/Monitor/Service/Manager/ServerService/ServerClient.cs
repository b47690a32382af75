namespace MonitorAgent.Monitor.Service.Manager.ServerService {
    using System.Diagnostics;
    using System.ComponentModel;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class ServerClient : System.ServiceModel.ClientBase<IServer>, IServer {
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetSqlServerLogDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetSqlServerLogDelegate;
        
        private System.Threading.SendOrPostCallback onSetSqlServerLogCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetSqlServerQueryResultDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetSqlServerQueryResultDelegate;
        
        private System.Threading.SendOrPostCallback onSetSqlServerQueryResultCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetSqlServerAgentInfoDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetSqlServerAgentInfoDelegate;
        
        private System.Threading.SendOrPostCallback onSetSqlServerAgentInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetSqlServerAgentJobInfoDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetSqlServerAgentJobInfoDelegate;
        
        private System.Threading.SendOrPostCallback onSetSqlServerAgentJobInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetSqlServerAgentLogDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetSqlServerAgentLogDelegate;
        
        private System.Threading.SendOrPostCallback onSetSqlServerAgentLogCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetSqlServerAgentJobHistoryInfoDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetSqlServerAgentJobHistoryInfoDelegate;
        
        private System.Threading.SendOrPostCallback onSetSqlServerAgentJobHistoryInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetSqlServerQueryBookmarksDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetSqlServerQueryBookmarksDelegate;
        
        private System.Threading.SendOrPostCallback onSetSqlServerQueryBookmarksCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetComputerStatisticsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetComputerStatisticsDelegate;
        
        private System.Threading.SendOrPostCallback onSetComputerStatisticsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetUserChatsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetUserChatsDelegate;
        
        private System.Threading.SendOrPostCallback onSetUserChatsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetUserChatDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetUserChatDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetUserChatDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginGetReportCollectionSettingsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndGetReportCollectionSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetReportCollectionSettingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetReportCollectionSettingsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetReportCollectionSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onSetReportCollectionSettingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginGetGroupPoliciesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndGetGroupPoliciesDelegate;
        
        private System.Threading.SendOrPostCallback onGetGroupPoliciesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginGetGroupPolicyXmlDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndGetGroupPolicyXmlDelegate;
        
        private System.Threading.SendOrPostCallback onGetGroupPolicyXmlCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetGroupPolicyXmlDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetGroupPolicyXmlDelegate;
        
        private System.Threading.SendOrPostCallback onSetGroupPolicyXmlCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginDeleteGroupPolicyDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndDeleteGroupPolicyDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteGroupPolicyCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetPingResponsesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetPingResponsesDelegate;
        
        private System.Threading.SendOrPostCallback onSetPingResponsesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetPingResponseHistoryDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetPingResponseHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onSetPingResponseHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetSSLCertificatesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetSSLCertificatesDelegate;
        
        private System.Threading.SendOrPostCallback onSetSSLCertificatesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetXenServerHostsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetXenServerHostsDelegate;
        
        private System.Threading.SendOrPostCallback onSetXenServerHostsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetXenServerVMsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetXenServerVMsDelegate;
        
        private System.Threading.SendOrPostCallback onSetXenServerVMsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetXenServerHostDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetXenServerHostDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetXenServerHostDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetXenServerVMDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetXenServerVMDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetXenServerVMDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetXenServerVMSnapshotsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetXenServerVMSnapshotsDelegate;
        
        private System.Threading.SendOrPostCallback onSetXenServerVMSnapshotsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetUrlsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetUrlsDelegate;
        
        private System.Threading.SendOrPostCallback onSetUrlsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetRDAgentsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetRDAgentsDelegate;
        
        private System.Threading.SendOrPostCallback onSetRDAgentsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetAmazonRegionsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetAmazonRegionsDelegate;
        
        private System.Threading.SendOrPostCallback onSetAmazonRegionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetAmazonOverviewDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetAmazonOverviewDelegate;
        
        private System.Threading.SendOrPostCallback onSetAmazonOverviewCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetAmazonVirtualMachinesInstancesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetAmazonVirtualMachinesInstancesDelegate;
        
        private System.Threading.SendOrPostCallback onSetAmazonVirtualMachinesInstancesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetAmazonVirtualMachineInstanceDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetAmazonVirtualMachineInstanceDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetAmazonVirtualMachineInstanceDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetAmazonAlarmsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetAmazonAlarmsDelegate;
        
        private System.Threading.SendOrPostCallback onSetAmazonAlarmsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetAmazonAlarmDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetAmazonAlarmDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetAmazonAlarmDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetAzureSubscriptionsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetAzureSubscriptionsDelegate;
        
        private System.Threading.SendOrPostCallback onSetAzureSubscriptionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetAzureSubscriptionOverviewDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetAzureSubscriptionOverviewDelegate;
        
        private System.Threading.SendOrPostCallback onSetAzureSubscriptionOverviewCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetAzureSubscriptionDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetAzureSubscriptionDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetAzureSubscriptionDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetAzureVirtualMachinesInstancesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetAzureVirtualMachinesInstancesDelegate;
        
        private System.Threading.SendOrPostCallback onSetAzureVirtualMachinesInstancesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetAzureVirtualMachineInstanceDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetAzureVirtualMachineInstanceDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetAzureVirtualMachineInstanceDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetExchangeServersDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetExchangeServersDelegate;
        
        private System.Threading.SendOrPostCallback onSetExchangeServersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetExchangeMailboxesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetExchangeMailboxesDelegate;
        
        private System.Threading.SendOrPostCallback onSetExchangeMailboxesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetExchangeMailboxDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetExchangeMailboxDelegate;
        
        private System.Threading.SendOrPostCallback onSetExchangeMailboxCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetExchangeMailboxStatisticsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetExchangeMailboxStatisticsDelegate;
        
        private System.Threading.SendOrPostCallback onSetExchangeMailboxStatisticsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetExchangeMailboxMAPIConnectivityDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetExchangeMailboxMAPIConnectivityDelegate;
        
        private System.Threading.SendOrPostCallback onSetExchangeMailboxMAPIConnectivityCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetExchangeActiveQueuesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetExchangeActiveQueuesDelegate;
        
        private System.Threading.SendOrPostCallback onSetExchangeActiveQueuesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetExchangeQueueDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetExchangeQueueDelegate;
        
        private System.Threading.SendOrPostCallback onSetExchangeQueueCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetExchangeServerHealthDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetExchangeServerHealthDelegate;
        
        private System.Threading.SendOrPostCallback onSetExchangeServerHealthCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetExchangeMailboxProtocolsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetExchangeMailboxProtocolsDelegate;
        
        private System.Threading.SendOrPostCallback onSetExchangeMailboxProtocolsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetPerformanceCounterCategoriesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetPerformanceCounterCategoriesDelegate;
        
        private System.Threading.SendOrPostCallback onSetPerformanceCounterCategoriesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetPerformanceCounterCategoryDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetPerformanceCounterCategoryDelegate;
        
        private System.Threading.SendOrPostCallback onSetPerformanceCounterCategoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetPerformanceCounterHistoryDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetPerformanceCounterHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onSetPerformanceCounterHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetInstalledApplicationsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetInstalledApplicationsDelegate;
        
        private System.Threading.SendOrPostCallback onSetInstalledApplicationsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetInstalledApplicationDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetInstalledApplicationDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetInstalledApplicationDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetVirtualServerDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetVirtualServerDelegate;
        
        private System.Threading.SendOrPostCallback onSetVirtualServerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetVirtualMachineDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetVirtualMachineDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetVirtualMachineDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetVMwareTopologyDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetVMwareTopologyDelegate;
        
        private System.Threading.SendOrPostCallback onSetVMwareTopologyCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetVMwareDatacenterDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetVMwareDatacenterDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetVMwareDatacenterDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetVMwareClusterDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetVMwareClusterDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetVMwareClusterDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetVMwareHostDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetVMwareHostDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetVMwareHostDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetVMwareVirtualMachineDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetVMwareVirtualMachineDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetVMwareVirtualMachineDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetVMwareSearchResultDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetVMwareSearchResultDelegate;
        
        private System.Threading.SendOrPostCallback onSetVMwareSearchResultCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetVMwareVirtualMachineSnapshotsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetVMwareVirtualMachineSnapshotsDelegate;
        
        private System.Threading.SendOrPostCallback onSetVMwareVirtualMachineSnapshotsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetScreensDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetScreensDelegate;
        
        private System.Threading.SendOrPostCallback onSetScreensCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetScreenDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetScreenDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetScreenDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetWebcamDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetWebcamDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetWebcamDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetPrintersDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetPrintersDelegate;
        
        private System.Threading.SendOrPostCallback onSetPrintersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetPrinterDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetPrinterDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetPrinterDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginGetPaymentPreviewDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndGetPaymentPreviewDelegate;
        
        private System.Threading.SendOrPostCallback onGetPaymentPreviewCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginProcessPaymentDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndProcessPaymentDelegate;
        
        private System.Threading.SendOrPostCallback onProcessPaymentCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetPluginPageDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetPluginPageDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetPluginPageDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginChangeAccountPasswordDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndChangeAccountPasswordDelegate;
        
        private System.Threading.SendOrPostCallback onChangeAccountPasswordCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginAcknowledgeCommandRequestDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndAcknowledgeCommandRequestDelegate;
        
        private System.Threading.SendOrPostCallback onAcknowledgeCommandRequestCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginResetAccountPasswordDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndResetAccountPasswordDelegate;
        
        private System.Threading.SendOrPostCallback onResetAccountPasswordCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSendUsernameReminderDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSendUsernameReminderDelegate;
        
        private System.Threading.SendOrPostCallback onSendUsernameReminderCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginGetTwoStepAuthenticationSettingsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndGetTwoStepAuthenticationSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onGetTwoStepAuthenticationSettingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetTwoStepAuthenticationSettingsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetTwoStepAuthenticationSettingsDelegate;
        
        private System.Threading.SendOrPostCallback onSetTwoStepAuthenticationSettingsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginRequestTwoStepAuthenticationDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndRequestTwoStepAuthenticationDelegate;
        
        private System.Threading.SendOrPostCallback onRequestTwoStepAuthenticationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginValidateTwoStepAuthenticationDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndValidateTwoStepAuthenticationDelegate;
        
        private System.Threading.SendOrPostCallback onValidateTwoStepAuthenticationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetSqlServerInfoDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetSqlServerInfoDelegate;
        
        private System.Threading.SendOrPostCallback onSetSqlServerInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetSqlServerDatabasesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetSqlServerDatabasesDelegate;
        
        private System.Threading.SendOrPostCallback onSetSqlServerDatabasesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetSqlServerDatabaseTablesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetSqlServerDatabaseTablesDelegate;
        
        private System.Threading.SendOrPostCallback onSetSqlServerDatabaseTablesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetTerminalStateDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetTerminalStateDelegate;
        
        private System.Threading.SendOrPostCallback onSetTerminalStateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetPowerShellStateDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetPowerShellStateDelegate;
        
        private System.Threading.SendOrPostCallback onSetPowerShellStateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetEventLogSourcesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetEventLogSourcesDelegate;
        
        private System.Threading.SendOrPostCallback onSetEventLogSourcesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetEventLogItemsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetEventLogItemsDelegate;
        
        private System.Threading.SendOrPostCallback onSetEventLogItemsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetEventLogItemsByTypeDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetEventLogItemsByTypeDelegate;
        
        private System.Threading.SendOrPostCallback onSetEventLogItemsByTypeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetEventLogItemDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetEventLogItemDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetEventLogItemDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginCheckForUpdateDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndCheckForUpdateDelegate;
        
        private System.Threading.SendOrPostCallback onCheckForUpdateCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetCPUHistoryDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetCPUHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onSetCPUHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetMemoryHistoryDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetMemoryHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onSetMemoryHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetNetworkHistoryDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetNetworkHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onSetNetworkHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetPingHistoryDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetPingHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onSetPingHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetTemperatureHistoryDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetTemperatureHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onSetTemperatureHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetFanHistoryDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetFanHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onSetFanHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginGetAssociatedAccountsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndGetAssociatedAccountsDelegate;
        
        private System.Threading.SendOrPostCallback onGetAssociatedAccountsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetAssociatedAccountsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetAssociatedAccountsDelegate;
        
        private System.Threading.SendOrPostCallback onSetAssociatedAccountsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSendPasswordResetCodeDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSendPasswordResetCodeDelegate;
        
        private System.Threading.SendOrPostCallback onSendPasswordResetCodeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginResetPasswordDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndResetPasswordDelegate;
        
        private System.Threading.SendOrPostCallback onResetPasswordCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginHasFeaturesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndHasFeaturesDelegate;
        
        private System.Threading.SendOrPostCallback onHasFeaturesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginGetServerInfoDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndGetServerInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetServerInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginGetServerInfoForAccountDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndGetServerInfoForAccountDelegate;
        
        private System.Threading.SendOrPostCallback onGetServerInfoForAccountCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetPortStatusesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetPortStatusesDelegate;
        
        private System.Threading.SendOrPostCallback onSetPortStatusesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetIISDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetIISDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetIISDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetIISWebSitesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetIISWebSitesDelegate;
        
        private System.Threading.SendOrPostCallback onSetIISWebSitesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetIISApplicationPoolsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetIISApplicationPoolsDelegate;
        
        private System.Threading.SendOrPostCallback onSetIISApplicationPoolsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginReportErrorDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndReportErrorDelegate;
        
        private System.Threading.SendOrPostCallback onReportErrorCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginGetIPRestrictionsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndGetIPRestrictionsDelegate;
        
        private System.Threading.SendOrPostCallback onGetIPRestrictionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetIPRestrictionsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetIPRestrictionsDelegate;
        
        private System.Threading.SendOrPostCallback onSetIPRestrictionsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetADDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetADDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetADDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetADUserSearchResultDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetADUserSearchResultDelegate;
        
        private System.Threading.SendOrPostCallback onSetADUserSearchResultCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetADLockedUsersDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetADLockedUsersDelegate;
        
        private System.Threading.SendOrPostCallback onSetADLockedUsersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetADUserDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetADUserDelegate;
        
        private System.Threading.SendOrPostCallback onSetADUserCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetADGroupSearchResultDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetADGroupSearchResultDelegate;
        
        private System.Threading.SendOrPostCallback onSetADGroupSearchResultCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetADGroupDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetADGroupDelegate;
        
        private System.Threading.SendOrPostCallback onSetADGroupCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetADUserGroupsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetADUserGroupsDelegate;
        
        private System.Threading.SendOrPostCallback onSetADUserGroupsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetPCConfigurationXmlDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetPCConfigurationXmlDelegate;
        
        private System.Threading.SendOrPostCallback onSetPCConfigurationXmlCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginGetPCConfigurationXmlDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndGetPCConfigurationXmlDelegate;
        
        private System.Threading.SendOrPostCallback onGetPCConfigurationXmlCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginReloadPCConfigurationXmlDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndReloadPCConfigurationXmlDelegate;
        
        private System.Threading.SendOrPostCallback onReloadPCConfigurationXmlCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginGetPCConfigurationXmlToReloadDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndGetPCConfigurationXmlToReloadDelegate;
        
        private System.Threading.SendOrPostCallback onGetPCConfigurationXmlToReloadCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetFolderContentDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetFolderContentDelegate;
        
        private System.Threading.SendOrPostCallback onSetFolderContentCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetFileContentDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetFileContentDelegate;
        
        private System.Threading.SendOrPostCallback onSetFileContentCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetFileTailDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetFileTailDelegate;
        
        private System.Threading.SendOrPostCallback onSetFileTailCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetWUUpdatesStatusDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetWUUpdatesStatusDelegate;
        
        private System.Threading.SendOrPostCallback onSetWUUpdatesStatusCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginIsValidAccountDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndIsValidAccountDelegate;
        
        private System.Threading.SendOrPostCallback onIsValidAccountCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginValidateAccountWithErrorMessageDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndValidateAccountWithErrorMessageDelegate;
        
        private System.Threading.SendOrPostCallback onValidateAccountWithErrorMessageCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginGetPaymentContextDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndGetPaymentContextDelegate;
        
        private System.Threading.SendOrPostCallback onGetPaymentContextCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginGetAccountInfoDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndGetAccountInfoDelegate;
        
        private System.Threading.SendOrPostCallback onGetAccountInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginUpdateAccountInfoDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndUpdateAccountInfoDelegate;
        
        private System.Threading.SendOrPostCallback onUpdateAccountInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginRegisterOnlineDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndRegisterOnlineDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterOnlineCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginRegisterComputerDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndRegisterComputerDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterComputerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginRegisterWindowsComputerDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndRegisterWindowsComputerDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterWindowsComputerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginRegisterLinuxComputerDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndRegisterLinuxComputerDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterLinuxComputerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginRegisterMacComputerDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndRegisterMacComputerDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterMacComputerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginRegisterNetworkInterfacesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndRegisterNetworkInterfacesDelegate;
        
        private System.Threading.SendOrPostCallback onRegisterNetworkInterfacesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetServicesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetServicesDelegate;
        
        private System.Threading.SendOrPostCallback onSetServicesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetProcessesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetProcessesDelegate;
        
        private System.Threading.SendOrPostCallback onSetProcessesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetComputerDetailsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetComputerDetailsDelegate;
        
        private System.Threading.SendOrPostCallback onSetComputerDetailsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetHardwareInfoDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetHardwareInfoDelegate;
        
        private System.Threading.SendOrPostCallback onSetHardwareInfoCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetHardwareHistoryDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetHardwareHistoryDelegate;
        
        private System.Threading.SendOrPostCallback onSetHardwareHistoryCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetHardDrivesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetHardDrivesDelegate;
        
        private System.Threading.SendOrPostCallback onSetHardDrivesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginGetRegisteredMobileDevicesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndGetRegisteredMobileDevicesDelegate;
        
        private System.Threading.SendOrPostCallback onGetRegisteredMobileDevicesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginBlockUnblockMobileDeviceDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndBlockUnblockMobileDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onBlockUnblockMobileDeviceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginDeleteMobileDeviceDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndDeleteMobileDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onDeleteMobileDeviceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginGetMobileDeviceAccessPolicyDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndGetMobileDeviceAccessPolicyDelegate;
        
        private System.Threading.SendOrPostCallback onGetMobileDeviceAccessPolicyCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetMobileDeviceAccessPolicyDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetMobileDeviceAccessPolicyDelegate;
        
        private System.Threading.SendOrPostCallback onSetMobileDeviceAccessPolicyCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginGetRegisteredComputersAccountOnlyDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndGetRegisteredComputersAccountOnlyDelegate;
        
        private System.Threading.SendOrPostCallback onGetRegisteredComputersAccountOnlyCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginGetRegisteredComputersDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndGetRegisteredComputersDelegate;
        
        private System.Threading.SendOrPostCallback onGetRegisteredComputersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginCompletelyRemoveRegisteredComputerDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndCompletelyRemoveRegisteredComputerDelegate;
        
        private System.Threading.SendOrPostCallback onCompletelyRemoveRegisteredComputerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginRemoveRegisteredComputerDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndRemoveRegisteredComputerDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveRegisteredComputerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginChangePasswordDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndChangePasswordDelegate;
        
        private System.Threading.SendOrPostCallback onChangePasswordCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginChangeEmailAddressDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndChangeEmailAddressDelegate;
        
        private System.Threading.SendOrPostCallback onChangeEmailAddressCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginUsernameIsAvailableDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndUsernameIsAvailableDelegate;
        
        private System.Threading.SendOrPostCallback onUsernameIsAvailableCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginEmailAddressIsAvailableDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndEmailAddressIsAvailableDelegate;
        
        private System.Threading.SendOrPostCallback onEmailAddressIsAvailableCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginGenerateEmailActivationCodeDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndGenerateEmailActivationCodeDelegate;
        
        private System.Threading.SendOrPostCallback onGenerateEmailActivationCodeCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginCreateAccountDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndCreateAccountDelegate;
        
        private System.Threading.SendOrPostCallback onCreateAccountCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginRecoverPasswordDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndRecoverPasswordDelegate;
        
        private System.Threading.SendOrPostCallback onRecoverPasswordCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSendNotificationToDeviceDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSendNotificationToDeviceDelegate;
        
        private System.Threading.SendOrPostCallback onSendNotificationToDeviceCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSendNotificationToAllDevicesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSendNotificationToAllDevicesDelegate;
        
        private System.Threading.SendOrPostCallback onSendNotificationToAllDevicesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginAddNotificationDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndAddNotificationDelegate;
        
        private System.Threading.SendOrPostCallback onAddNotificationCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginAddNotificationWithTitleDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndAddNotificationWithTitleDelegate;
        
        private System.Threading.SendOrPostCallback onAddNotificationWithTitleCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginGetCurrentNotificationsDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndGetCurrentNotificationsDelegate;
        
        private System.Threading.SendOrPostCallback onGetCurrentNotificationsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginGetCurrentNotificationsForComputerDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndGetCurrentNotificationsForComputerDelegate;
        
        private System.Threading.SendOrPostCallback onGetCurrentNotificationsForComputerCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetTasksDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetTasksDelegate;
        
        private System.Threading.SendOrPostCallback onSetTasksCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetLoggedInUsersDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetLoggedInUsersDelegate;
        
        private System.Threading.SendOrPostCallback onSetLoggedInUsersCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.BeginOperationDelegate onBeginSetNetworkStatusesDelegate;
        
        private System.ServiceModel.ClientBase<IServer>.EndOperationDelegate onEndSetNetworkStatusesDelegate;
        
        private System.Threading.SendOrPostCallback onSetNetworkStatusesCompletedDelegate;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSqlServerLogCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSqlServerQueryResultCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSqlServerAgentInfoCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSqlServerAgentJobInfoCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSqlServerAgentLogCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSqlServerAgentJobHistoryInfoCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSqlServerQueryBookmarksCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetComputerStatisticsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetUserChatsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetUserChatDetailsCompletedHandler;
        
        private System.EventHandler<GetReportCollectionSettingsCompletedEventArgs> GetReportCollectionSettingsCompletedHandler;
        
        private System.EventHandler<SetReportCollectionSettingsCompletedEventArgs> SetReportCollectionSettingsCompletedHandler;
        
        private System.EventHandler<GetGroupPoliciesCompletedEventArgs> GetGroupPoliciesCompletedHandler;
        
        private System.EventHandler<GetGroupPolicyXmlCompletedEventArgs> GetGroupPolicyXmlCompletedHandler;
        
        private System.EventHandler<SetGroupPolicyXmlCompletedEventArgs> SetGroupPolicyXmlCompletedHandler;
        
        private System.EventHandler<DeleteGroupPolicyCompletedEventArgs> DeleteGroupPolicyCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPingResponsesCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPingResponseHistoryCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSSLCertificatesCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetXenServerHostsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetXenServerVMsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetXenServerHostDetailsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetXenServerVMDetailsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetXenServerVMSnapshotsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetUrlsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetRDAgentsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetAmazonRegionsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetAmazonOverviewCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetAmazonVirtualMachinesInstancesCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetAmazonVirtualMachineInstanceDetailsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetAmazonAlarmsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetAmazonAlarmDetailsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetAzureSubscriptionsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetAzureSubscriptionOverviewCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetAzureSubscriptionDetailsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetAzureVirtualMachinesInstancesCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetAzureVirtualMachineInstanceDetailsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetExchangeServersCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetExchangeMailboxesCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetExchangeMailboxCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetExchangeMailboxStatisticsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetExchangeMailboxMAPIConnectivityCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetExchangeActiveQueuesCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetExchangeQueueCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetExchangeServerHealthCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetExchangeMailboxProtocolsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPerformanceCounterCategoriesCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPerformanceCounterCategoryCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPerformanceCounterHistoryCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetInstalledApplicationsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetInstalledApplicationDetailsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetVirtualServerCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetVirtualMachineDetailsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetVMwareTopologyCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetVMwareDatacenterDetailsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetVMwareClusterDetailsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetVMwareHostDetailsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetVMwareVirtualMachineDetailsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetVMwareSearchResultCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetVMwareVirtualMachineSnapshotsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetScreensCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetScreenDetailsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetWebcamDetailsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPrintersCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPrinterDetailsCompletedHandler;
        
        private System.EventHandler<GetPaymentPreviewCompletedEventArgs> GetPaymentPreviewCompletedHandler;
        
        private System.EventHandler<ProcessPaymentCompletedEventArgs> ProcessPaymentCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPluginPageDetailsCompletedHandler;
        
        private System.EventHandler<ChangeAccountPasswordCompletedEventArgs> ChangeAccountPasswordCompletedHandler;
        
        private System.EventHandler<AcknowledgeCommandRequestCompletedEventArgs> AcknowledgeCommandRequestCompletedHandler;
        
        private System.EventHandler<ResetAccountPasswordCompletedEventArgs> ResetAccountPasswordCompletedHandler;
        
        private System.EventHandler<SendUsernameReminderCompletedEventArgs> SendUsernameReminderCompletedHandler;
        
        private System.EventHandler<GetTwoStepAuthenticationSettingsCompletedEventArgs> GetTwoStepAuthenticationSettingsCompletedHandler;
        
        private System.EventHandler<SetTwoStepAuthenticationSettingsCompletedEventArgs> SetTwoStepAuthenticationSettingsCompletedHandler;
        
        private System.EventHandler<RequestTwoStepAuthenticationCompletedEventArgs> RequestTwoStepAuthenticationCompletedHandler;
        
        private System.EventHandler<ValidateTwoStepAuthenticationCompletedEventArgs> ValidateTwoStepAuthenticationCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSqlServerInfoCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSqlServerDatabasesCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetSqlServerDatabaseTablesCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetTerminalStateCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPowerShellStateCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetEventLogSourcesCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetEventLogItemsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetEventLogItemsByTypeCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetEventLogItemDetailsCompletedHandler;
        
        private System.EventHandler<CheckForUpdateCompletedEventArgs> CheckForUpdateCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetCPUHistoryCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetMemoryHistoryCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetNetworkHistoryCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPingHistoryCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetTemperatureHistoryCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetFanHistoryCompletedHandler;
        
        private System.EventHandler<GetAssociatedAccountsCompletedEventArgs> GetAssociatedAccountsCompletedHandler;
        
        private System.EventHandler<SetAssociatedAccountsCompletedEventArgs> SetAssociatedAccountsCompletedHandler;
        
        private System.EventHandler<SendPasswordResetCodeCompletedEventArgs> SendPasswordResetCodeCompletedHandler;
        
        private System.EventHandler<ResetPasswordCompletedEventArgs> ResetPasswordCompletedHandler;
        
        private System.EventHandler<HasFeaturesCompletedEventArgs> HasFeaturesCompletedHandler;
        
        private System.EventHandler<GetServerInfoCompletedEventArgs> GetServerInfoCompletedHandler;
        
        private System.EventHandler<GetServerInfoForAccountCompletedEventArgs> GetServerInfoForAccountCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPortStatusesCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetIISDetailsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetIISWebSitesCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetIISApplicationPoolsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ReportErrorCompletedHandler;
        
        private System.EventHandler<GetIPRestrictionsCompletedEventArgs> GetIPRestrictionsCompletedHandler;
        
        private System.EventHandler<SetIPRestrictionsCompletedEventArgs> SetIPRestrictionsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetADDetailsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetADUserSearchResultCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetADLockedUsersCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetADUserCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetADGroupSearchResultCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetADGroupCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetADUserGroupsCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetPCConfigurationXmlCompletedHandler;
        
        private System.EventHandler<GetPCConfigurationXmlCompletedEventArgs> GetPCConfigurationXmlCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ReloadPCConfigurationXmlCompletedHandler;
        
        private System.EventHandler<GetPCConfigurationXmlToReloadCompletedEventArgs> GetPCConfigurationXmlToReloadCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetFolderContentCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetFileContentCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetFileTailCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetWUUpdatesStatusCompletedHandler;
        
        private System.EventHandler<IsValidAccountCompletedEventArgs> IsValidAccountCompletedHandler;
        
        private System.EventHandler<ValidateAccountWithErrorMessageCompletedEventArgs> ValidateAccountWithErrorMessageCompletedHandler;
        
        private System.EventHandler<GetPaymentContextCompletedEventArgs> GetPaymentContextCompletedHandler;
        
        private System.EventHandler<GetAccountInfoCompletedEventArgs> GetAccountInfoCompletedHandler;
        
        private System.EventHandler<UpdateAccountInfoCompletedEventArgs> UpdateAccountInfoCompletedHandler;
        
        private System.EventHandler<RegisterOnlineCompletedEventArgs> RegisterOnlineCompletedHandler;
        
        
        
        
        
        
        
        
        
        
        
        
        
        
        
        
        
        
        
        
        
        
        private System.EventHandler<ChangeEmailAddressCompletedEventArgs> ChangeEmailAddressCompletedHandler;
        
        private System.EventHandler<UsernameIsAvailableCompletedEventArgs> UsernameIsAvailableCompletedHandler;
        
        private System.EventHandler<EmailAddressIsAvailableCompletedEventArgs> EmailAddressIsAvailableCompletedHandler;
        
        private System.EventHandler<GenerateEmailActivationCodeCompletedEventArgs> GenerateEmailActivationCodeCompletedHandler;
        
        private System.EventHandler<CreateAccountCompletedEventArgs> CreateAccountCompletedHandler;
        
        private System.EventHandler<RecoverPasswordCompletedEventArgs> RecoverPasswordCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SendNotificationToDeviceCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SendNotificationToAllDevicesCompletedHandler;
        
        private System.EventHandler<AddNotificationCompletedEventArgs> AddNotificationCompletedHandler;
        
        private System.EventHandler<AddNotificationWithTitleCompletedEventArgs> AddNotificationWithTitleCompletedHandler;
        
        private System.EventHandler<GetCurrentNotificationsCompletedEventArgs> GetCurrentNotificationsCompletedHandler;
        
        private System.EventHandler<GetCurrentNotificationsForComputerCompletedEventArgs> GetCurrentNotificationsForComputerCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetTasksCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetLoggedInUsersCompletedHandler;
        
        private System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetNetworkStatusesCompletedHandler;
    }
}
