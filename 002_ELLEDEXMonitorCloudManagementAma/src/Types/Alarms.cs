/*
 * Groups the alarms read from one region together with that region, and formats them as one line
 * of text.
 */
using System.Collections.Generic;
using System.Linq;

namespace ELLEDEX.Monitor.CloudManagement.Amazon.Types
{
    using ELLEDEX.Monitor.CloudManagement.Amazon.Utils;

    public class Alarms
    {
        internal Alarms()
        {
            Items = new List<Alarm>();
        }

        public Alarms(List<Alarm> items, Region region)
        {
            Items  = items;
            Region = region;
        }

        public override string ToString()
        {
            // Region is cast to object so ?? can fall back to a string, and each alarm's text ends
            // with a semicolon.
            return string.Format("[Alarms]: Region={0}, Items={1}", (object)Region ?? "-empty-", Items.Select(i => i.ToString()).ToFormattedString());
        }

        public List<Alarm> Items { get; internal set; }

        public Region Region { get; internal set; }
    }
}
