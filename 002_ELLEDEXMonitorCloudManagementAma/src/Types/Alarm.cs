/*
 * Holds one metric alarm's configuration and current state as read-only properties. ConvertAlarms
 * fills them from the CloudWatch SDK alarm model and tags each alarm with the region it was read
 * from.
 */
using System;
using System.Collections.Generic;

namespace ELLEDEX.Monitor.CloudManagement.Amazon.Types
{
    public class Alarm
    {
        /// <summary>
        /// The internal constructor and internal setters mean alarms are built only inside this
        /// assembly, as ConvertAlarms does.
        /// </summary>
        internal Alarm() {}

        public override string ToString()
        {
            // A null name, description or state prints as -empty-, so a freshly built alarm still
            // formats without error.
            return string.Format("[Alarm]: Name={0}, Description={1}, State={2}", Name ?? "-empty-", Description ?? "-empty-", StateValue ?? "-empty-");
        }

        public string Name { get; internal set; }

        public string Arn { get; internal set; }

        public string Description { get; internal set; }

        public DateTime AlarmConfigurationLastUpdate { get; internal set; }

        public bool ActionsEnabled { get; internal set; }

        /// <summary>
        /// ConvertAlarms assigns these lists straight from the SDK alarm, so they are the same list
        /// objects and not copies.
        /// </summary>
        public List<string> OKActions { get; internal set; }

        public List<string> AlarmActions { get; internal set; }

        public List<string> InsufficientDataActions { get; internal set; }

        public string StateValue { get; internal set; }

        public string StateReason { get; internal set; }

        public string StateReasonData { get; internal set; }

        public DateTime StateLastUpdate { get; internal set; }

        public string MetricName { get; internal set; }

        public string Namespace { get; internal set; }

        public string Statistic { get; internal set; }

        public Dictionary<string, string> Dimensions { get; internal set; }

        public int Period { get; internal set; }

        public string Unit { get; internal set; }

        public int EvaluationPeriods { get; internal set; }

        public double Threshold { get; internal set; }

        public string ComparisionOperator { get; internal set; }
        
        public Region Region { get; internal set; }
    }
}
