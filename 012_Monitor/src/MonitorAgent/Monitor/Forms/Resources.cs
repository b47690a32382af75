namespace MonitorAgent.Monitor.Forms
{
    /// <summary>
    /// Texts of the e-mail and Exchange connection tests.
    /// </summary>
    public static class Resources
    {
        public const string PingMgrForm_btnTestEmail_Click_AddDestinationEmail = "Enter the e-mail address to send the test message to.";
        public const string PingMgrForm_btnTestEmail_Click_PCMonitorEmailTest = "PC Monitor e-mail test";
        public const string PingMgrForm_btnTestEmail_Click_ThisIsTypeDescription = "This is a test message sent by PC Monitor from ";
        public const string PingMgrForm_btnTestEmail_Click_PleaseIgonreInstructions = ". Please ignore it.";
        public const string PingMgrForm_btnTestEmail_Click_TestSuccessful = "The test message was sent.";
        public const string PingMgrForm_btnTestExchange_Click_TestingConnectivity = "Testing the connection to Exchange...";
        public const string PingMgrForm_btnTestExchange_Click_TestSuccessful = "The connection to Exchange works.";
        public const string SettingsForm_btnTest_Click_ConnectivityTest = "Connectivity test";
        public const string SettingsForm_btnTest_Click_ConnectivityTestFailed = "Connectivity test failed";
    }
}
