/*
 * Replication contract: builds a replica DataSet from a given replica state, merges received
 * replicas, tracks replica requests per computer by time, and raises replication events.
 */
using System;
using System.Data;

namespace Jalderia.Common
{
    public interface IJalderiaReplication
    {
        void MergeReplica(DataSet replica);

        DataSet BuildReplica(DataSet replicaState);

        DateTime RequestReplica(Guid computerId);

        bool RequestCompleted(Guid computerId, DateTime requestTime);

        DateTime GetLocalUtc(); 

        event EventHandler<JalderiaReplicationEventArgs> ReplicationEvent;
    }
}
