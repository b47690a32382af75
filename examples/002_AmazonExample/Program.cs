using System;
using System.Linq;
using Amazon;
using Amazon.CloudWatch;
using Amazon.CloudWatch.Model;
using Amazon.EC2;
using Amazon.EC2.Model;
using ELLEDEX.Monitor.CloudManagement.Amazon;
using ELLEDEX.Monitor.CloudManagement.Amazon.Types;

namespace AmazonExample
{
    /// <summary>
    /// Usage: AmazonExample.exe [accessKey secretKey]. Creates one instance and one alarm in
    /// us-west-2 (moto_server), then runs each job of AmazonConnection and prints the results.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            string accessKey = args.Length > 1 ? args[0] : "example-key", secretKey = args.Length > 1 ? args[1] : "example-secret";
            var awsRegion = RegionEndpoint.USWest2;
            string instanceId;
            using (var ec2 = new AmazonEC2Client(accessKey, secretKey, awsRegion))
                instanceId = ec2.RunInstances(new RunInstancesRequest("ami-03cf127a", 1, 1) { InstanceType = "t2.micro" })
                    .Reservation.Instances[0].InstanceId;
            using (var cw = new AmazonCloudWatchClient(accessKey, secretKey, awsRegion))
            {
                cw.PutMetricAlarm(new PutMetricAlarmRequest
                {
                    AlarmName = "example-cpu-high", MetricName = "CPUUtilization", Namespace = "AWS/EC2", Statistic = "Average",
                    Period = 60, EvaluationPeriods = 1, Threshold = 80, ComparisonOperator = "GreaterThanThreshold",
                    Dimensions = { new Dimension { Name = "InstanceId", Value = instanceId } }
                });
                cw.SetAlarmState(new SetAlarmStateRequest { AlarmName = "example-cpu-high", StateValue = "ALARM", StateReason = "example" });
            }
            Console.WriteLine("Created instance " + instanceId + " and alarm example-cpu-high (state ALARM) in us-west-2");

            var connection = new AmazonConnection(accessKey, secretKey);
            var regions = connection.ListRegions();
            Console.WriteLine("Regions: " + regions.Items.Count + (regions.IsError ? " error " + regions.ErrorDescription : ""));
            var region = regions.Items.First(r => r.Identifier == "us-west-2");
            Console.WriteLine(region);
            Console.WriteLine(connection.GetOverview(region));
            Console.WriteLine(connection.GetOverview());
            Console.WriteLine("Instances in us-west-2: " + connection.ListInstances(region).Items.Count + ", in all regions: " + connection.ListInstances().Items.Count);
            Console.WriteLine(connection.GetInstance(instanceId));
            foreach (InstanceCommand command in new[] { InstanceCommand.Stop, InstanceCommand.Start, InstanceCommand.Reboot, InstanceCommand.Monitor, InstanceCommand.Unmonitor, InstanceCommand.Run })
            {
                connection.ExecuteInstanceCommand(command, instanceId, region, command == InstanceCommand.Stop);
                var instance = connection.GetInstance(instanceId, region);
                Console.WriteLine(command + ": state " + instance.StateDescription);
            }
            Console.WriteLine("Instances in us-west-2 after Run: " + connection.ListInstances(region).Items.Count);
            foreach (var group in connection.ListSecurityGroups(region).Groups) Console.WriteLine(group);
            Console.WriteLine(connection.ListLastAlarms(region));
            Console.WriteLine(connection.ListLastTriggeredAlarms());
            Console.WriteLine(connection.GetAlarm("example-cpu-high"));
            connection.ExecuteInstanceCommand(InstanceCommand.Terminate, instanceId, region);
            Console.WriteLine("Terminate: state " + connection.GetInstance(instanceId, region).StateDescription);
            try
            {
                connection.ExecuteInstanceCommand(InstanceCommand.Stop, "i-00000000000000000", region);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unknown instance: " + ex.GetType().Name + ": " + ex.Message);
            }
            return 0;
        }
    }
}
