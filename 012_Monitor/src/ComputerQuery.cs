using System;
using System.Runtime.InteropServices;
using System.Security;
using System.ServiceModel;
using MonitorAgent.Framework.Utils.Net;
using MonitorAgent.Monitor.Service.Manager.ServerService;
using MonitorAgent.Monitor.Types;

/// <summary>
/// The calls the settings windows make to the monitoring server for one account, each through the
/// WCF client <see cref="ServerClient"/>. The server is the one at the address the user set.
/// </summary>
public class ComputerQuery
{
    private readonly ServerClient client;

    private readonly string username;

    private readonly string password;

    private ComputerQuery(ServerClient client, string username, string password)
    {
        this.client = client;
        this.username = username;
        this.password = password;
    }

    /// <summary>
    /// Connects to the monitoring server at serverAddress, through the proxy if one is given.
    /// </summary>
    public static ComputerQuery Connect(string username, SecureString password, string computerIdentifier, bool useDefaultProxy, ProxySettings proxy, bool useCustomServer, string serverAddress)
    {
        BasicHttpBinding binding = new BasicHttpBinding();
        binding.MaxReceivedMessageSize = int.MaxValue;
        binding.UseDefaultWebProxy = useDefaultProxy && proxy == null;
        if (serverAddress.StartsWith("https", StringComparison.OrdinalIgnoreCase))
        {
            binding.Security.Mode = BasicHttpSecurityMode.Transport;
        }
        if (proxy != null)
        {
            binding.ProxyAddress = new Uri("http://" + proxy.Host + ":" + proxy.Port);
        }
        ServerClient client = new ServerClient(binding, new EndpointAddress(serverAddress));
        if (proxy != null && !string.IsNullOrEmpty(proxy.Username))
        {
            client.ClientCredentials.UserName.UserName = proxy.Username;
            client.ClientCredentials.UserName.Password = proxy.Password;
        }
        return new ComputerQuery(client, username, ToText(password));
    }

    private static string ToText(SecureString secure)
    {
        if (secure == null)
        {
            return string.Empty;
        }
        IntPtr text = Marshal.SecureStringToGlobalAllocUnicode(secure);
        try
        {
            return Marshal.PtrToStringUni(text);
        }
        finally
        {
            Marshal.ZeroFreeGlobalAllocUnicode(text);
        }
    }

    /// <summary>
    /// Checks the account; null when it is valid, else the server's reason.
    /// </summary>
    public string ValidateAccount()
    {
        return client.ValidateAccountWithErrorMessage(username, password);
    }

    /// <summary>
    /// The account's mobile devices.
    /// </summary>
    public MobileDevice[] GetMobileDevices()
    {
        return client.GetRegisteredMobileDevices(username, password);
    }

    /// <summary>
    /// Blocks (true) or unblocks (false) a mobile device.
    /// </summary>
    public bool BlockUnblockMobileDevice(string mobileDeviceIdentifier, bool block)
    {
        return client.BlockUnblockMobileDevice(username, password, mobileDeviceIdentifier, block);
    }

    /// <summary>
    /// Deletes a mobile device.
    /// </summary>
    public bool DeleteMobileDevice(string mobileDeviceIdentifier)
    {
        return client.DeleteMobileDevice(username, password, mobileDeviceIdentifier);
    }

    public ComputerInformation[] GetComputersInformation()
    {
        return client.GetRegisteredComputers(username, password);
    }

    public ComputerInformation[] GetComputersForAccount()
    {
        return client.GetRegisteredComputersAccountOnly(username, password);
    }

    public MobileDeviceAccessPolicy GetMobileDeviceAccessPolicy(string mobileDeviceIdentifier)
    {
        return client.GetMobileDeviceAccessPolicy(username, password, mobileDeviceIdentifier);
    }

    public bool SetMobileDeviceAccessPolicy(MobileDeviceAccessPolicy policy)
    {
        return client.SetMobileDeviceAccessPolicy(username, password, policy);
    }

    public PCConfiguration GetConfiguration(string computerIdentifier)
    {
        return PCConfiguration.ConfigurationFromXml(client.GetPCConfigurationXml(username, password, computerIdentifier));
    }

    public void UpdateConfiguration(string computerIdentifier, PCConfiguration configuration)
    {
        client.SetPCConfigurationXml(username, password, computerIdentifier, PCConfiguration.ConfigurationToXml(configuration));
    }

    public GroupPolicy GetGroupPolicy(string name)
    {
        return XmlText.FromXml<GroupPolicy>(client.GetGroupPolicyXml(username, password, name));
    }

    public bool SaveGroupPolicy(string name, GroupPolicy policy)
    {
        return client.SetGroupPolicyXml(username, password, name, XmlText.ToXml(policy));
    }

    public PaymentContext GetPaymentContext()
    {
        return client.GetPaymentContext(username, password);
    }

    public PaymentPreview PreviewPayment(PaymentRequest request)
    {
        return client.GetPaymentPreview(username, password, request);
    }

    public PaymentConfirmation PayAccount(PaymentRequest request)
    {
        return client.ProcessPayment(username, password, request);
    }
}
