/*
 * Declares the operations a maintenance tool calls on a database, plus capability checks that say
 * whether compacting or verifying and repairing apply.
 */
namespace DatabaseMaintenance
{
    /// <summary>
    /// Interface for maintaining databases
    /// </summary>
    public interface Database
    {
        void repair();
        void shrink();
        bool canCompact();
        void compact();
        void backup(string pathName);
        void truncateLogs();
        DatabaseInfo getInfo();
        bool canVerifyAndRepair();
        bool verify();
        string getBackupFileExtension();
    }
}
