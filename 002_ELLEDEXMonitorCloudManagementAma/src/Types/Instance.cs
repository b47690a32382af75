using System.Collections.Generic;

namespace ELLEDEX.Monitor.CloudManagement.Amazon.Types
{
    /// <summary>
    ///  The class that represents the description of an Amazon EC2 Instance.
    /// </summary>
    public class Instance
    {
        /// <summary>
        /// Only code in this library creates instances; the properties are filled in after
        /// construction.
        /// </summary>
        internal Instance() {}

        /// <summary>
        /// <para>Returns a string that represents the current instance.</para>
        /// </summary>
        /// <returns>
        /// <para>A string that represents the current object.</para>
        /// </returns>
        public override string ToString()
        {
            // Null ids and names print as "-empty-" so a partly filled instance can still be
            // logged.
            return string.Format("[Instance]: Id={0}, Name={1}, ImageId={2};", InstanceId ?? "-empty-", Name ?? "-empty-", ImageId ?? "-empty-");
        }

        /// <summary>
        ///     <para>Gets the ID of the reservation for this instance.</para>
        /// </summary>
        public string ReservationId { get; internal set; }

        /// <summary>
        ///     <para>Gets the AWS Account ID that owns this instance.</para>
        /// </summary>
        public string ReservationOwnerId { get; internal set; }

        /// <summary>
        ///     <para>Gets the AWS Account ID that requested this instance.</para>
        /// </summary>
        public string ReservationRequesterId { get; internal set; }

        /// <summary>
        ///     <para>Gets the ID of this instance.</para>
        /// </summary>
        public string InstanceId { get; internal set; }

        /// <summary>
        ///     <para>Gets the ID of this instance's AMI.</para>
        /// </summary>
        public string ImageId { get; internal set; }

        /// <summary>
        ///     <para>Gets the name of this instance.</para>
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        ///     <para>Gets the private DNS name of this instance.</para>
        /// </summary>
        public string PrivateDNSName { get; internal set; }

        /// <summary>
        ///     <para>Gets the public DNS name of this instance.</para>
        /// </summary>
        public string PublicDNSName { get; internal set; }

        /// <summary>
        ///     <para>Gets the Reason for the last state transition of this instance.</para>
        /// </summary>
        public string StateTransitionReason { get; internal set; }

        /// <summary>
        ///     <para>Gets the name of the private key that is used to allow owner to log in to instance this instance.</para>
        /// </summary>
        public string KeyName { get; internal set; }

        /// <summary>
        ///     <para>Gets the launch index for this instance, specifying its position in the launch group.</para>
        /// </summary>
        public string AmiLaunchIndex { get; internal set; }

        /// <summary>
        ///     <para>Gets the instance type.</para>
        /// </summary>
        public string InstanceType { get; internal set; }

        /// <summary>
        ///     <para>Gets the launch time.</para>
        /// </summary>
        public string LaunchTime { get; internal set; }

        /// <summary>
        ///     <para>Gets the ID of the kernel associated with this instance.</para>
        /// </summary>
        public string KernelId { get; internal set; }

        /// <summary>
        ///     <para>Gets the ID of the RAM disk associated with this instance.</para>
        /// </summary>
        public string RamdiskId { get; internal set; }

        /// <summary>
        ///     <para>Gets the platform of this instance.</para>
        /// </summary>
        public string Platform { get; internal set; }

        /// <summary>
        ///     <para>Gets the ID of the subnet this instance is in.</para>
        /// </summary>
        public string SubnetId { get; internal set; }

        /// <summary>
        ///     <para>Gets the ID of the VPC this instance is in.</para>
        /// </summary>
        public string VpcId { get; internal set; }

        /// <summary>
        ///     <para>Gets the IP address for this instance that is only reachable from within the Amazon Elastic Compute Cloud.</para>
        /// </summary>
        public string PrivateIPAddress { get; internal set; }

        /// <summary>
        /// <para>Gets whether source/destination checking is enabled for this instance.</para>
        /// </summary>
        public bool SourceDestCheck { get; internal set; }

        /// <summary>
        ///     <para>Gets the IP address for this instance.</para>
        /// </summary>
        public string IPAddress { get; internal set; }

        /// <summary>
        ///     <para>Gets the architecture of the image.</para>
        /// </summary>
        public string Architecture { get; internal set; }

        /// <summary>
        ///     <para>Gets the root device type used by the instance.</para>
        /// </summary>
        public string RootDeviceType { get; internal set; }

        /// <summary>
        ///     <para>Gets the root device name used by the instance (such as /dev/sda1).</para>
        /// </summary>
        public string RootDeviceName { get; internal set; }

        /// <summary>
        ///     <para>Gets the Instance Life Cycle.</para>
        /// </summary>
        public string InstanceLifeCycle { get; internal set; }

        /// <summary>
        ///     <para>Gets the Spot Instance Request ID for the instance.</para>
        /// </summary>
        public string SpotInstanceRequestId { get; internal set; }

        /// <summary>
        ///     <para>Gets the instance's virtualization type.</para>
        /// </summary>
        public string VirtualizationType { get; internal set; }

        /// <summary>
        ///     <para>Gets the value specified by the client when the instance was created.</para>
        /// </summary>
        public string ClientToken { get; internal set; }

        /// <summary>
        ///     <para>Gets the Optimized state of the instance.</para>
        /// </summary>
        public bool EbsOptimized { get; internal set; }

        /// <summary>
        ///     <para>Gets the Availability Zone where this instance was launched.</para>
        /// </summary>
        public string AvailabilityZone { get; internal set; }

        /// <summary>
        ///     <para>Gets the user's security groups.</para>
        /// </summary>
        public List<string> SecurityGroups { get; internal set; }

        /// <summary>
        ///     <para>Gets the allowed tenancy of instances launched into the VPC.</para>
        /// </summary>
        public string Tenancy { get; internal set; }

        /// <summary>
        /// <para>Gets the low byte representing the state of the instance.</para>
        /// <list type="number">
        ///     <item>0: Initializing</item>
        ///     <item>16: Running</item>
        ///     <item>32: Shutting-down</item>
        ///     <item>48: Terminated</item>
        ///     <item>64: Stopping</item>
        ///     <item>80: Stopped</item>
        /// </list>
        /// </summary>
        public decimal? StateCode { get; internal set; }

        /// <summary>
        /// <para>Gets the state of the instance.</para>
        /// <para>Valid Values: pending | running | shutting-down | terminated | stopping | stopped</para>
        /// </summary>
        public string StateDescription { get; internal set; }

        /// <summary>
        /// <para>Gets a code for states of instances or status checks.</para>
        /// </summary>
        public string StateReasonCode { get; internal set; }

        /// <summary>
        /// <para>Gets a message describing the state.</para>
        /// </summary>
        public string StateReasonMessage { get; internal set; }

        /// <summary>
        ///     <para>Gets the AWS Region the instance reside in.</para>
        /// </summary>
        public Region Region { get; internal set; }
    }
}
