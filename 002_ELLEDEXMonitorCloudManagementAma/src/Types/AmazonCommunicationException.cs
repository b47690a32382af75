/*
 * Wraps a failure in talking to the cloud service, keeping the original exception as the inner one
 * and, optionally, the region involved. ToString puts the region, or No Region, first.
 */
using System;

namespace ELLEDEX.Monitor.CloudManagement.Amazon.Types
{
    public class AmazonCommunicationException : Exception
    {
        internal AmazonCommunicationException(string message, Exception innerException, Region region = null)
            : base(message, innerException)
        {
            Region = region;
        }

        public Region Region { get; internal set; }

        public override string ToString()
        {
            return string.Format("[AmazonCommunicationException: {3}] {0}{1}{2}", Message, Environment.NewLine, StackTrace, (object)Region ?? "No Region");
        }
    }
}
