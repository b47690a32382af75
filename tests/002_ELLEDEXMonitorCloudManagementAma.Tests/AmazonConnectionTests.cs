using System;
using System.Collections.Generic;
using System.Linq;
using Amazon;
using Amazon.CloudWatch;
using Amazon.CloudWatch.Model;
using Amazon.EC2;
using Amazon.EC2.Model;
using ELLEDEX.Monitor.CloudManagement.Amazon.Types;
using Xunit;
using Region = ELLEDEX.Monitor.CloudManagement.Amazon.Types.Region;

namespace ELLEDEX.Monitor.CloudManagement.Amazon.Tests
{
    public class AmazonConnectionTests : IClassFixture<MotoFixture>
    {
        private const string Key = "test-key", Secret = "test-secret";
        private readonly AmazonConnection connection = new AmazonConnection(Key, Secret);

        private static string RunInstance(string region)
        {
            using (var ec2 = new AmazonEC2Client(Key, Secret, RegionEndpoint.GetBySystemName(region)))
                return ec2.RunInstances(new RunInstancesRequest("ami-03cf127a", 1, 1) { SecurityGroups = { "default" } }).Reservation.Instances[0].InstanceId;
        }

        private static void PutAlarm(string region, string name, string state)
        {
            using (var cw = new AmazonCloudWatchClient(Key, Secret, RegionEndpoint.GetBySystemName(region)))
            {
                cw.PutMetricAlarm(new PutMetricAlarmRequest { AlarmName = name, MetricName = "CPUUtilization", Namespace = "AWS/EC2", Statistic = "Average", Period = 60, EvaluationPeriods = 1, Threshold = 80, ComparisonOperator = "GreaterThanThreshold" });
                cw.SetAlarmState(new SetAlarmStateRequest { AlarmName = name, StateValue = state, StateReason = "test" });
            }
        }

        private Region Region(string identifier)
        {
            return connection.ListRegions().Items.Single(r => r.Identifier == identifier);
        }

        [Fact]
        public void Connect_WithoutSecretKey_IsRefused()
        {
            Assert.Equal("Invalid access credentials.", Assert.Throws<Exception>(() => new AmazonConnection(Key, "")).Message);
        }

        [Fact]
        public void ListRegions_ReturnsMotoRegions_AndCachesThem()
        {
            var regions = connection.ListRegions();
            Assert.False(regions.IsError);
            Assert.Equal("US West (Oregon)", regions.Items.Single(r => r.Identifier == "us-west-2").Name);
            Assert.Same(regions, connection.ListRegions());
        }

        [Fact]
        public void GetOverview_CountsInstancesAndGroups_OfOneRegionAndOfAll()
        {
            RunInstance("ca-central-1");
            RunInstance("ca-central-1");
            var overview = connection.GetOverview(Region("ca-central-1"));
            Assert.Equal(2, overview.VirtualMachineInstances);
            Assert.Equal(1, overview.SecurityGroups);
            Assert.InRange(connection.GetOverview().SecurityGroups.Value, connection.ListRegions().Items.Count, 99);
        }

        [Fact]
        public void ListInstances_OfAllRegions_TagsEachWithItsRegion()
        {
            string west = RunInstance("eu-west-2"), south = RunInstance("eu-south-1");
            var all = connection.ListInstances().Items;
            Assert.Equal("eu-west-2", all.Single(i => i.InstanceId == west).Region.Identifier);
            Assert.Equal("eu-south-1", all.Single(i => i.InstanceId == south).Region.Identifier);
            Assert.Equal(new[] { south }, connection.ListInstances(Region("eu-south-1")).Items.Select(i => i.InstanceId));
        }

        [Fact]
        public void GetInstance_WithoutRegion_FindsItInItsRegion()
        {
            string id = RunInstance("sa-east-1");
            var instance = connection.GetInstance(id);
            Assert.Equal("sa-east-1", instance.Region.Identifier);
            Assert.Equal("running", instance.StateDescription);
            Assert.Equal(new List<string> { "default" }, instance.SecurityGroups);
        }

        [Fact]
        public void StopForce_ThenStart_ChangeTheState()
        {
            string id = RunInstance("us-east-2");
            var region = Region("us-east-2");
            connection.ExecuteInstanceCommand(InstanceCommand.Stop, id, region, true);
            Assert.Equal("stopped", connection.GetInstance(id, region).StateDescription);
            connection.ExecuteInstanceCommand(InstanceCommand.Start, id, region);
            Assert.Equal("running", connection.GetInstance(id, region).StateDescription);
        }

        [Fact]
        public void Reboot_ThenTerminate()
        {
            string id = RunInstance("us-east-2");
            var region = Region("us-east-2");
            connection.ExecuteInstanceCommand(InstanceCommand.Reboot, id, region);
            Assert.Equal("running", connection.GetInstance(id, region).StateDescription);
            connection.ExecuteInstanceCommand(InstanceCommand.Terminate, id, region);
            Assert.Equal("terminated", connection.GetInstance(id, region).StateDescription);
        }

        [Fact]
        public void Run_LaunchesACopyOfTheInstance()
        {
            string id = RunInstance("ap-south-1");
            var region = Region("ap-south-1");
            connection.ExecuteInstanceCommand(InstanceCommand.Run, id, region);
            var copy = connection.ListInstances(region).Items.Single(i => i.InstanceId != id);
            Assert.Equal("ami-03cf127a", copy.ImageId);
            Assert.Equal(connection.GetInstance(id, region).InstanceType, copy.InstanceType);
            Assert.Equal(new List<string> { "default" }, copy.SecurityGroups);
        }

        [Fact]
        public void Monitor_ThenUnmonitor_SwitchDetailedMonitoring()
        {
            string id = RunInstance("us-west-1");
            var region = Region("us-west-1");
            using (var ec2 = new AmazonEC2Client(Key, Secret, RegionEndpoint.USWest1))
            {
                Func<string> state = () => ec2.DescribeInstances(new DescribeInstancesRequest { InstanceIds = { id } }).Reservations[0].Instances[0].Monitoring.State;
                connection.ExecuteInstanceCommand(InstanceCommand.Monitor, id, region);
                Assert.Equal("enabled", state());
                connection.ExecuteInstanceCommand(InstanceCommand.Unmonitor, id, region);
                Assert.Equal("disabled", state());
            }
        }

        [Fact]
        public void UnknownInstance_EndsInTheCodesError()
        {
            var ex = Assert.Throws<Exception>(() => connection.ExecuteInstanceCommand(InstanceCommand.Stop, "i-0123456789abcdef0", Region("us-west-1")));
            Assert.Equal("Invalid instance at execute command request.", ex.Message);
        }

        [Fact]
        public void ListSecurityGroups_GivesPermissions_AndCoversAllRegions()
        {
            using (var ec2 = new AmazonEC2Client(Key, Secret, RegionEndpoint.GetBySystemName("ap-northeast-2")))
            {
                string groupId = ec2.CreateSecurityGroup(new CreateSecurityGroupRequest("ssh", "ssh in")).GroupId;
                ec2.AuthorizeSecurityGroupIngress(new AuthorizeSecurityGroupIngressRequest { GroupId = groupId, IpPermissions = { new IpPermission { IpProtocol = "tcp", FromPort = 22, ToPort = 22, IpRanges = { "10.0.0.0/8" } } } });
            }
            var group = connection.ListSecurityGroups(Region("ap-northeast-2")).Groups.Single(g => g.GroupName == "ssh");
            Assert.Equal("ssh in", group.GroupDescription);
            var permission = group.IPPermissions.Single();
            Assert.Equal(new object[] { "tcp", 22, 22 }, new object[] { permission.IPProtocol, permission.FromPort, permission.ToPort });
            Assert.Contains("10.0.0.0/8", permission.IPRange);
            var all = connection.ListSecurityGroups();
            Assert.Empty(all.Exceptions);
            Assert.Contains(all.Groups, g => g.GroupName == "ssh" && g.Region.Identifier == "ap-northeast-2");
        }

        [Fact]
        public void Alarms_LastAndLastTriggered_AndOneByName()
        {
            PutAlarm("eu-north-1", "cpu-ok", "OK");
            PutAlarm("eu-north-1", "cpu-high", "ALARM");
            var region = Region("eu-north-1");
            Assert.Equal(new[] { "cpu-high", "cpu-ok" }, connection.ListLastAlarms(region).Items.Select(a => a.Name));
            Assert.Equal(new[] { "cpu-high" }, connection.ListLastTriggeredAlarms(region).Items.Select(a => a.Name));
            Assert.Single(connection.ListLastAlarms(region, 1).Items);
            var alarm = connection.GetAlarm("cpu-high");
            Assert.Equal("eu-north-1", alarm.Region.Identifier);
            Assert.Equal("ALARM", alarm.StateValue);
            Assert.Throws<ArgumentOutOfRangeException>(() => connection.ListLastAlarms(region, 0));
        }
    }
}
