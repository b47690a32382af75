/*
 * Names four provisioning states: not configured, setup in progress, configured, and Unknown.
 */
namespace RMCPPingSample
{
    public enum ProvisioningState
    {
        NotConfigured,
        SetupInProgress,
        Configured,
        Unknown
    }
}
