// Stand-in for the vendor's monitoring server: the IServer operations the agent's settings windows
// call (contract name IServer, namespace http://tempuri.org/, actions http://tempuri.org/IServer/<Op>,
// as the generated client has them), answered over SOAP (basic HTTP binding) on 127.0.0.1 from a small
// in-memory account: one user with a password, a few computers and mobile devices, computer configurations and group
// policies as the agent saves them. A wrong password
// is refused. Payments are declined (unpaid).
// Usage: mono MonitorServer.exe <port> <username> <password>
using System;
using System.Collections.Generic;
using System.ServiceModel;
using MonitorAgent.Monitor.Types;

[ServiceContract(Name = "IServer", Namespace = "http://tempuri.org/")]
public interface IServer
{
    [OperationContract] string ValidateAccountWithErrorMessage(string username, string password);
    [OperationContract] MobileDevice[] GetRegisteredMobileDevices(string username, string password);
    [OperationContract] bool BlockUnblockMobileDevice(string username, string password, string mobileDeviceIdentifier, bool block);
    [OperationContract] bool DeleteMobileDevice(string username, string password, string mobileDeviceIdentifier);
    [OperationContract] MobileDeviceAccessPolicy GetMobileDeviceAccessPolicy(string username, string password, string mobileDeviceIdentifier);
    [OperationContract] bool SetMobileDeviceAccessPolicy(string username, string password, MobileDeviceAccessPolicy mobileDevicePolicy);
    [OperationContract] ComputerInformation[] GetRegisteredComputers(string username, string password);
    [OperationContract] ComputerInformation[] GetRegisteredComputersAccountOnly(string username, string password);
    [OperationContract] string GetPCConfigurationXml(string username, string password, string computerIdentifier);
    [OperationContract] void SetPCConfigurationXml(string username, string password, string computerIdentifier, string pcConfigurationXml);
    [OperationContract] string GetGroupPolicyXml(string username, string password, string name);
    [OperationContract] bool SetGroupPolicyXml(string username, string password, string groupName, string groupPolicyXml);
    [OperationContract] PaymentContext GetPaymentContext(string username, string password);
    [OperationContract] PaymentConfirmation ProcessPayment(string username, string password, PaymentRequest paymentRequest);
}

[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true)]
public class Account : IServer
{
    private readonly string username;
    private readonly string password;
    private readonly List<MobileDevice> devices = new List<MobileDevice>();
    private readonly List<ComputerInformation> computers = new List<ComputerInformation>();
    private MobileDeviceAccessPolicy policy = new MobileDeviceAccessPolicy();
    private readonly Dictionary<string, string> configurations = new Dictionary<string, string>();
    private readonly Dictionary<string, string> groupPolicies = new Dictionary<string, string>();

    public Account(string username, string password)
    {
        this.username = username;
        this.password = password;
        foreach (string name in new[] { "Phone", "Tablet" })
        {
            devices.Add(new MobileDevice { Identifier = name.ToLower() + "-1", Name = name, Description = username + "'s " + name.ToLower(), Active = true, DateAdded = DateTime.Today });
        }
        foreach (string name in new[] { "OFFICE-PC", "SERVER-01", "LAPTOP" })
        {
            computers.Add(new ComputerInformation { Identifier = name.ToLower(), Name = name, Group = name == "SERVER-01" ? "Servers" : null, IsOnline = name != "LAPTOP" });
        }
    }

    private void Check(string user, string pass)
    {
        if (user != username || pass != password)
        {
            throw new FaultException("Invalid username or password.");
        }
    }

    public string ValidateAccountWithErrorMessage(string user, string pass)
    {
        return user == username && pass == password ? null : "Invalid username or password.";
    }

    public MobileDevice[] GetRegisteredMobileDevices(string user, string pass)
    {
        Check(user, pass);
        return devices.ToArray();
    }

    public bool BlockUnblockMobileDevice(string user, string pass, string id, bool block)
    {
        Check(user, pass);
        MobileDevice device = devices.Find(d => d.Identifier == id);
        if (device == null)
        {
            return false;
        }
        device.Active = !block;
        return true;
    }

    public bool DeleteMobileDevice(string user, string pass, string id)
    {
        Check(user, pass);
        return devices.RemoveAll(d => d.Identifier == id) > 0;
    }

    public MobileDeviceAccessPolicy GetMobileDeviceAccessPolicy(string user, string pass, string id)
    {
        Check(user, pass);
        return policy;
    }

    public bool SetMobileDeviceAccessPolicy(string user, string pass, MobileDeviceAccessPolicy newPolicy)
    {
        Check(user, pass);
        policy = newPolicy;
        return true;
    }

    public ComputerInformation[] GetRegisteredComputers(string user, string pass)
    {
        Check(user, pass);
        return computers.ToArray();
    }

    public ComputerInformation[] GetRegisteredComputersAccountOnly(string user, string pass)
    {
        return GetRegisteredComputers(user, pass);
    }

    public string GetPCConfigurationXml(string user, string pass, string computerIdentifier)
    {
        Check(user, pass);
        string xml;
        return configurations.TryGetValue(computerIdentifier, out xml) ? xml : PCConfiguration.ConfigurationToXml(new PCConfiguration());
    }

    public void SetPCConfigurationXml(string user, string pass, string computerIdentifier, string xml)
    {
        Check(user, pass);
        configurations[computerIdentifier] = xml;
    }

    public string GetGroupPolicyXml(string user, string pass, string name)
    {
        Check(user, pass);
        string xml;
        return groupPolicies.TryGetValue(name, out xml) ? xml : XmlText.ToXml(new GroupPolicy());
    }

    public bool SetGroupPolicyXml(string user, string pass, string groupName, string xml)
    {
        Check(user, pass);
        groupPolicies[groupName] = xml;
        return true;
    }

    public PaymentContext GetPaymentContext(string user, string pass)
    {
        Check(user, pass);
        return new PaymentContext
        {
            Account = new AccountDetails { FullName = user, Email = user + "@example.org", ComputersLimit = 3, ComputersInUse = computers.Count, CanBuyOnline = true, Country = "DE" },
            Rates = new Rates { MinimumNumberOfComputers = 1, MaximumNumberOfComputers = 100, DefaultSuggestedNumberOfComputers = 5, MinimumAcceptedPayment = 10, VATRate = 19, SubscriptionRates = { new SubscriptionRate { MinimumComputers = 1, YearlyPricePerComputer = 12 } } },
            AuthCode = Guid.NewGuid().ToString("N"),
            SubscriptionsSupported = true,
            CheckVATNumber = true,
            CheckCreditCardNumberLuhnAlgorithm = true,
            SupportedCreditCards = new[] { "VISA", "MC" },
            EUCountryCodes = new[] { "DE", "FR", "GR" },
            EUVATCountryCodes = new[] { "DE", "FR", "EL" },
        };
    }

    public PaymentConfirmation ProcessPayment(string user, string pass, PaymentRequest request)
    {
        Check(user, pass);
        return new PaymentConfirmation { Successful = false, Message = "The payment was declined." };
    }
}

static class Program
{
    static void Main(string[] args)
    {
        string address = "http://127.0.0.1:" + args[0] + "/Server.svc";
        ServiceHost host = new ServiceHost(new Account(args[1], args[2]), new Uri(address));
        host.AddServiceEndpoint(typeof(IServer), new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, string.Empty);
        host.Open();
        Console.WriteLine("Monitoring server stand-in at " + address);
        System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
    }
}
