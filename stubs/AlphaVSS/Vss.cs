// Stand-in for AlphaVSS (Alphaleonis.Win32.Vss), the .NET wrapper of Windows' Volume Shadow Copy
// Service. This machine has no VSS: the backup components hold no writers, and a snapshot set
// records the volumes added to it and, when done, their shadow-copy ids (nothing is copied).
using System;
using System.Collections.Generic;

namespace Alphaleonis.Win32.Vss
{
    public enum VssBackupType { Full = 1 }

    public enum VssSnapshotContext { Backup = 0 }

    public enum VssComponentType { Database = 1, FileGroup = 2 }

    public enum VssWriterState { Unknown = 0, Stable = 1 }

    public class VssException : Exception
    {
        public VssException(string message) : base(message) { }
    }

    public class VssSnapshotSetInProgressException : VssException
    {
        public VssSnapshotSetInProgressException() : base("Another shadow copy creation is already in progress.") { }
    }

    public class VssObjectAlreadyExistsException : VssException
    {
        public VssObjectAlreadyExistsException() : base("The volume is already in the snapshot set.") { }
    }

    public class VssWMFileDescriptor
    {
        public string Path { get; set; }
    }

    public interface IVssWMComponent
    {
        bool Selectable { get; }
        VssComponentType Type { get; }
        string LogicalPath { get; }
        string ComponentName { get; }
        IList<VssWMFileDescriptor> Files { get; }
    }

    public interface IVssExamineWriterMetadata
    {
        string WriterName { get; }
        string InstanceName { get; }
        Guid WriterId { get; }
        Guid InstanceId { get; }
        IList<IVssWMComponent> Components { get; }
    }

    public class VssWriterStatusInfo
    {
        public string Name { get; set; }
        public VssWriterState State { get; set; }
        public int Failure { get; set; }
        public int ApplicationErrorCode { get; set; }
        public string ApplicationErrorMessage { get; set; }
    }

    public interface IVssComponent
    {
        string ComponentName { get; }
    }

    public interface IVssWriterComponents
    {
        Guid WriterId { get; }
        IList<IVssComponent> Components { get; }
    }

    public interface IVssBackupComponents : IDisposable
    {
        IList<IVssExamineWriterMetadata> WriterMetadata { get; }
        IList<VssWriterStatusInfo> WriterStatus { get; }
        IList<IVssWriterComponents> WriterComponents { get; }
        void InitializeForBackup(string bcdXml);
        void SetBackupState(bool selectComponents, bool backupBootableSystemState, VssBackupType backupType, bool partialFileSupport);
        void SetContext(VssSnapshotContext context);
        void EnableWriterClasses(Guid[] writerClassIds);
        void GatherWriterMetadata();
        void GatherWriterStatus();
        void AddComponent(Guid instanceId, Guid writerId, VssComponentType componentType, string logicalPath, string componentName);
        Guid StartSnapshotSet();
        Guid AddToSnapshotSet(string volumeName, Guid providerId);
        void PrepareForBackup();
        void DoSnapshotSet();
        void BackupComplete();
        void AbortBackup();
    }

    public interface IVssImplementation
    {
        IVssBackupComponents CreateVssBackupComponents();
    }

    public static class VssUtils
    {
        public static IVssImplementation LoadImplementation()
        {
            return new Implementation();
        }

        private class Implementation : IVssImplementation
        {
            public IVssBackupComponents CreateVssBackupComponents() { return new BackupComponents(); }
        }

        private class BackupComponents : IVssBackupComponents
        {
            private Guid? _snapshotSet;
            private readonly Dictionary<string, Guid> _volumes = new Dictionary<string, Guid>();

            public IList<IVssExamineWriterMetadata> WriterMetadata { get; } = new List<IVssExamineWriterMetadata>();
            public IList<VssWriterStatusInfo> WriterStatus { get; } = new List<VssWriterStatusInfo>();
            public IList<IVssWriterComponents> WriterComponents { get; } = new List<IVssWriterComponents>();

            public void InitializeForBackup(string bcdXml) { }
            public void SetBackupState(bool selectComponents, bool backupBootableSystemState, VssBackupType backupType, bool partialFileSupport) { }
            public void SetContext(VssSnapshotContext context) { }
            public void EnableWriterClasses(Guid[] writerClassIds) { }
            public void GatherWriterMetadata() { }
            public void GatherWriterStatus() { }

            public void AddComponent(Guid instanceId, Guid writerId, VssComponentType componentType, string logicalPath, string componentName)
            {
                throw new VssException("No writer " + writerId + " on this machine.");
            }

            public Guid StartSnapshotSet()
            {
                if (_snapshotSet != null) throw new VssSnapshotSetInProgressException();
                _snapshotSet = Guid.NewGuid();
                return _snapshotSet.Value;
            }

            public Guid AddToSnapshotSet(string volumeName, Guid providerId)
            {
                if (_snapshotSet == null) throw new VssException("No snapshot set started.");
                if (_volumes.ContainsKey(volumeName)) throw new VssObjectAlreadyExistsException();
                Guid id = Guid.NewGuid();
                _volumes[volumeName] = id;
                return id;
            }

            public void PrepareForBackup() { }

            public void DoSnapshotSet()
            {
                if (_snapshotSet == null) throw new VssException("No snapshot set started.");
                Console.WriteLine("VSS snapshot set {0}: {1}", _snapshotSet, string.Join(", ", _volumes.Keys));
            }

            public void BackupComplete() { _snapshotSet = null; _volumes.Clear(); }
            public void AbortBackup() { _snapshotSet = null; _volumes.Clear(); }
            public void Dispose() { }
        }
    }
}
