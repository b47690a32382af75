/*
 * Bit-flag enumeration of components stored as a long. Each single-bit member from Directory
 * through CredentialsManager carries a JalderiaComponentInterfaces attribute listing interface
 * types for that component, and every such list starts with IJalderiaComponent. Combined masks,
 * like the one IJalderiaPolicyManager.GetPolicyComponentMask returns, therefore name a set of
 * components. Defined bits run from 0x1 to 0x10000, with External at 0x80000000. All is
 * 0xFFFFFFFF, which covers only the low 32 bits even though the type is long.
 */
using System;
using Jalderia.Common.Security;

namespace Jalderia.Common
{
    // Specifies which components are required to enforce a policy.
    [Serializable]
    [Flags]
    public enum JalderiaComponentFlag : long
    {
        // Requirements are not specified.
        Unknown = 0,

        // Management Console component.
        [JalderiaComponentInterfaces(new Type[] {typeof(IJalderiaComponent),
                                              typeof(IJalderiaDirectoryManager),
                                              typeof(IJalderiaPolicyManager),
                                              typeof(IJalderiaStorageManager),
                                              typeof(IJalderiaReplication)})]
        Directory  = 0x00000001,

        // Event Manager component.
        [JalderiaComponentInterfaces(new Type[] {typeof(IJalderiaComponent),
                                              typeof(IJalderiaEventLogger),
                                              typeof(IJalderiaEventManager),
                                              typeof(IJalderiaReplication)})]
        EventManager = 0x00000002,

        // Agent component.
        [JalderiaComponentInterfaces(new Type[] {typeof(IJalderiaComponent),
                                              typeof(IJalderiaBackupItemNavigator)})]
        Agent      = 0x00000004,

        /// <summary>
        /// Lists the same interfaces as Agent but sits on its own bit, 0x8.
        /// </summary>
        [JalderiaComponentInterfaces(new Type[] {typeof(IJalderiaComponent),
                                              typeof(IJalderiaBackupItemNavigator)})]
        EsxAgent   = 0x00000008,

        // Task Manager component.
        [JalderiaComponentInterfaces(new Type[] {typeof(IJalderiaComponent),
                                              typeof(IJalderiaTaskManager)})]
        TaskManager  = 0x00000010,

        // Storage Attendant component.
        [JalderiaComponentInterfaces(new Type[] {typeof(IJalderiaComponent),
                                              typeof(IJalderiaStorageAttendant)})]
        StorageAttendant  = 0x00000020,

        // Installation Server component.
        [JalderiaComponentInterfaces(new Type[] {typeof(IJalderiaComponent)})]
        InstallationServer = 0x00000040,

        // Agent component providing Mbr backup support.
        [JalderiaComponentInterfaces(new Type[] {typeof(IJalderiaComponent)})]
        MbrBackupAgent = 0x00000080,

        /// <summary>
        /// Only the transport client exposes IJalderiaTransportClient; the transport server exposes only
        /// IJalderiaComponent.
        /// </summary>
        [JalderiaComponentInterfaces(new Type[] {typeof(IJalderiaComponent),
                                                typeof(IJalderiaTransportClient)})]
        TransportClient = 0x00000100,

        [JalderiaComponentInterfaces(new Type[] {typeof(IJalderiaComponent)})]
        TransportServer = 0x00000200,

        /// <summary>
        /// This one and the next two list only IJalderiaComponent, so they declare no further
        /// service interface here.
        /// </summary>
        [JalderiaComponentInterfaces(new Type[] {typeof(IJalderiaComponent)})]
        TransportTestAgent = 0x00000400,

        [JalderiaComponentInterfaces(new Type[] {typeof(IJalderiaComponent)})]
        ScriptAgent = 0x00000800,

        [JalderiaComponentInterfaces(new Type[] {typeof(IJalderiaComponent)})]
        ReportManager = 0x00001000,

        /// <summary>
        /// Besides the common interface, lists IJalderiaSettings, the key and value store.
        /// </summary>
        [JalderiaComponentInterfaces(new Type[]  {typeof(IJalderiaComponent),
                                                typeof(IJalderiaSettings)})]
        Settings = 0x00002000,

        /// <summary>
        /// Lists IJalderiaCredentialsProvider alongside the common interface.
        /// </summary>
        [JalderiaComponentInterfaces(new Type[]  {typeof(IJalderiaComponent),
                                                typeof(IJalderiaCredentialsProvider)})]
        CredentialsProvider = 0x00004000,

        /// <summary>
        /// Lists only the common interface.
        /// </summary>
        [JalderiaComponentInterfaces(new Type[]  {typeof(IJalderiaComponent)})]
        MailClient = 0x00008000,

        /// <summary>
        /// Like Directory and EventManager, lists IJalderiaReplication, so it also offers the
        /// replica build and merge calls.
        /// </summary>
        [JalderiaComponentInterfaces(new Type[]  {typeof(IJalderiaComponent),
                                                typeof(IJalderiaCredentialsManager),
                                                typeof(IJalderiaReplication)})]
        CredentialsManager = 0x00010000,

        /// <summary>
        /// Combines the External bit with bit 0x20000: 0x80020000 &amp; 0x80000000 gives
        /// 0x80000000, so a test for External also matches QTWizard. It carries no interface
        /// attribute.
        /// </summary>
        QTWizard = 0x80020000,

        // External component.
        External    = 0x80000000,

        // All supported components
        All    = 0xFFFFFFFF
    }
}
