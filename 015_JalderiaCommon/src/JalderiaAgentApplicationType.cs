/*
 * Kinds of application an agent can handle, numbered from zero.
 */
namespace Jalderia.Common
{
    public enum JalderiaAgentApplicationType
    {
        Volumes = 0,
        Files,
        Exchange,
        SqlServer,
        SharePoint,
        Pat
    }
}
