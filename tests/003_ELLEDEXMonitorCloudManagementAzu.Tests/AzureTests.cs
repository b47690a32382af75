using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using ELLEDEX.Monitor.CloudManagement.Azure;
using ELLEDEX.Monitor.CloudManagement.Azure.Types;
using Xunit;

namespace ELLEDEX.Monitor.CloudManagement.Azure.Tests
{
    public class AzureTests
    {
        private static readonly Lazy<X509Certificate2> Uploaded = new Lazy<X509Certificate2>(() =>
        {
            var cert = Ui.Generate().cert;
            StandIn.Upload(cert);
            return cert;
        });

        private static AzureConnection Connect() =>
            new AzureConnection(new AzureSettings("Azure", StandIn.Subscription, Uploaded.Value));

        [Fact]
        public void GenerateCertificateSavesCer()
        {
            var (cert, path) = Ui.Generate();
            var saved = new X509Certificate2(path);
            Assert.Equal("CN=PC Monitor on " + Environment.MachineName, saved.Subject);
            Assert.Equal(cert.Thumbprint, saved.Thumbprint);
            Assert.True(cert.HasPrivateKey);
            Assert.True(saved.NotAfter > DateTime.Now.AddYears(1));
        }

        [Fact]
        public void LoadCerAndSubscriptionIdOf36CharactersEnableTest()
        {
            var path = Ui.Generate().path;
            using (var ui = new Ui())
            {
                ui.Get<TextBox>("txtName").Text = "Azure";
                ui.Get<TextBox>("subscriptionIDTextBox").Text = StandIn.Subscription;
                Assert.False(ui.Get<Button>("testConnectionButton").Enabled);
                ui.Click("loadCertificateButton", path);
                Assert.Equal(new X509Certificate2(path).Thumbprint, ui.Control.GetSettings().ClientCertificate.Thumbprint);
                Assert.True(ui.Get<Button>("testConnectionButton").Enabled);
                ui.Get<TextBox>("subscriptionIDTextBox").Text = StandIn.Subscription.Substring(1);
                Assert.False(ui.Get<Button>("testConnectionButton").Enabled);
            }
        }

        [Theory]
        [InlineData(true, "Configuration tested successfully.")]
        [InlineData(false, "Configuration error: ListHostedServices - There was an error on processing web request: Status code 403(Forbidden)")]
        public void TestConnection(bool uploaded, string expected)
        {
            var cert = uploaded ? Uploaded.Value : Ui.Generate().cert;
            string message = null;
            using (new StandIn())
                Ui.Run(ui =>
                {
                    ui.Control.OnConfigurationTested += (m, ended, error) => message = m;
                    ui.Control.SetSettings(new AzureSettings("Azure", StandIn.Subscription, cert));
                    ui.Click("testConnectionButton");
                });
            Assert.True(message.StartsWith(expected), message);
        }

        [Fact]
        public void OverviewAndListVirtualMachines()
        {
            using (new StandIn())
            {
                var con = Connect();
                Assert.Equal(3, con.GetOverview().VirtualMachines);
                var vms = con.ListVirtualMachineInstances().Instances;
                Assert.Equal(new[] { "web01", "web02", "db01" }, vms.Select(i => i.Name));
                Assert.All(vms, i => Assert.Equal(VirtualMachineInstanceStatus.ReadyRole, i.Status));
            }
        }

        [Fact]
        public void VirtualMachineDetailsOfSecondMachineInService()
        {
            using (new StandIn())
            {
                var details = Connect().GetVirtualMachineInstanceDetails("web02");
                Assert.Equal(("web02", VirtualMachineInstanceSize.Medium, "10.0.0.5", DeploymentSlot.Production), (details.Name, details.Size, details.IPAddress, details.DeploymentSlot));
                Assert.Equal("web02 os", details.OperatingSystemDisk.Label);
                Assert.Equal("web02 data", details.DataDisks.Single().Label);
                Assert.Equal(3389, details.InputEndpoints.Single().Port);
                Assert.Equal("RDP", details.InstanceEndpoints.Single().Name);
            }
        }

        [Fact]
        public void SubscriptionDetails()
        {
            using (new StandIn())
            {
                var sub = Connect().GetSubscriptionDetails();
                Assert.Equal((StandIn.Subscription, SubscriptionStatus.Active, 7, 3), (sub.Id, sub.Status, sub.CurrentCoreCount, sub.CurrentHostedServices));
            }
        }

        [Theory]
        [InlineData(VirtualMachineInstanceCommand.SHUTDOWN, VirtualMachineInstanceStatus.StoppedVM)]
        [InlineData(VirtualMachineInstanceCommand.START, VirtualMachineInstanceStatus.ReadyRole)]
        [InlineData(VirtualMachineInstanceCommand.RESTART, VirtualMachineInstanceStatus.ReadyRole)]
        public void Command(VirtualMachineInstanceCommand command, VirtualMachineInstanceStatus status)
        {
            using (new StandIn())
            {
                if (command != VirtualMachineInstanceCommand.SHUTDOWN)
                    Connect().ExecuteVirtualMachineCommand(VirtualMachineInstanceCommand.SHUTDOWN, "db01");
                Connect().ExecuteVirtualMachineCommand(command, "db01");
                Assert.Equal(status, Connect().ListVirtualMachineInstances().Instances.Single(i => i.Name == "db01").Status);
            }
        }

        [Fact]
        public void DeleteRemovesOnlyThatMachine()
        {
            using (new StandIn())
            {
                Connect().ExecuteVirtualMachineCommand(VirtualMachineInstanceCommand.DELETE, "web01");
                Assert.Equal(new[] { "web02", "db01" }, Connect().ListVirtualMachineInstances().Instances.Select(i => i.Name));
            }
        }

        [Fact]
        public void UnknownMachineIsNotFound()
        {
            using (new StandIn())
            {
                var ex = Assert.Throws<Exception>(() => Connect().ExecuteVirtualMachineCommand(VirtualMachineInstanceCommand.START, "nope"));
                Assert.Contains("cannot be found", ex.Message);
            }
        }
    }
}
