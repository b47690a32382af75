/*
 * Serializable rule that pairs an event id with a policy, plus source and target Guids.
 */
using System;

namespace Jalderia.Common
{
    [Serializable]
    public struct JalderiaActivationEventRule
    {
        public JalderiaEventId   eventId;
        public Guid         policyId;
        public Guid         sourceId;
        public Guid         targetId;
    }
}
