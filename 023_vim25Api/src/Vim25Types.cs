namespace Vim25Api {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Schema;
    using System.Web.Services;

    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class ManagedObjectReference {
        
        private string typeField;
        
        private string ValueField;
        
        /// <remarks/>
        [XmlAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [XmlText()]
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }
    
    [XmlInclude(typeof(Description))]
    [XmlInclude(typeof(ElementDescription))]
    [XmlInclude(typeof(ServiceContent))]
    [XmlInclude(typeof(AboutInfo))]
    [XmlInclude(typeof(UserSession))]
    [XmlInclude(typeof(ObjectContent))]
    [XmlInclude(typeof(SelectionSpec))]
    [XmlInclude(typeof(TraversalSpec))]
    [XmlInclude(typeof(ObjectSpec))]
    [XmlInclude(typeof(PropertySpec))]
    [XmlInclude(typeof(PropertyFilterSpec))]
    [XmlInclude(typeof(UpdateSet))]
    [XmlInclude(typeof(PropertyFilterUpdate))]
    [XmlInclude(typeof(ObjectUpdate))]
    [XmlInclude(typeof(PropertyChange))]
    [XmlInclude(typeof(LocalizableMessage))]
    [XmlInclude(typeof(LocalizedMethodFault))]
    [XmlInclude(typeof(TaskInfo))]
    [XmlInclude(typeof(Extension))]
    [XmlInclude(typeof(ExtensionServerInfo))]
    [XmlInclude(typeof(ExtensionClientInfo))]
    [XmlInclude(typeof(KeyValue))]
    [XmlInclude(typeof(KeyAnyValue))]
    [XmlInclude(typeof(LicenseManagerLicenseInfo))]
    [XmlInclude(typeof(VirtualMachineConfigInfo))]
    [XmlInclude(typeof(VirtualMachineFileInfo))]
    [XmlInclude(typeof(VirtualHardware))]
    [XmlInclude(typeof(VirtualDevice))]
    [XmlInclude(typeof(VirtualDisk))]
    [XmlInclude(typeof(VirtualController))]
    [XmlInclude(typeof(VirtualIDEController))]
    [XmlInclude(typeof(VirtualSCSIController))]
    [XmlInclude(typeof(VirtualLsiLogicController))]
    [XmlInclude(typeof(VirtualLsiLogicSASController))]
    [XmlInclude(typeof(VirtualBusLogicController))]
    [XmlInclude(typeof(ParaVirtualSCSIController))]
    [XmlInclude(typeof(VirtualCdrom))]
    [XmlInclude(typeof(VirtualFloppy))]
    [XmlInclude(typeof(VirtualEthernetCard))]
    [XmlInclude(typeof(VirtualPCNet32))]
    [XmlInclude(typeof(VirtualDeviceBackingInfo))]
    [XmlInclude(typeof(VirtualDeviceFileBackingInfo))]
    [XmlInclude(typeof(VirtualDiskFlatVer2BackingInfo))]
    [XmlInclude(typeof(VirtualCdromIsoBackingInfo))]
    [XmlInclude(typeof(VirtualDeviceDeviceBackingInfo))]
    [XmlInclude(typeof(VirtualFloppyDeviceBackingInfo))]
    [XmlInclude(typeof(VirtualEthernetCardNetworkBackingInfo))]
    [XmlInclude(typeof(VirtualDeviceConfigSpec))]
    [XmlInclude(typeof(VirtualMachineConfigSpec))]
    [XmlInclude(typeof(VirtualMachineRuntimeInfo))]
    [XmlInclude(typeof(VirtualMachineSnapshotInfo))]
    [XmlInclude(typeof(VirtualMachineSnapshotTree))]
    [XmlInclude(typeof(VirtualMachineFileLayoutEx))]
    [XmlInclude(typeof(VirtualMachineFileLayoutExFileInfo))]
    [XmlInclude(typeof(VirtualMachineFileLayoutExDiskLayout))]
    [XmlInclude(typeof(VirtualMachineFileLayoutExDiskUnit))]
    [XmlInclude(typeof(VirtualMachineFileLayoutDiskLayout))]
    [XmlInclude(typeof(VirtualMachineFileLayoutSnapshotLayout))]
    [XmlInclude(typeof(VirtualMachineRelocateSpec))]
    [XmlInclude(typeof(VirtualMachineCloneSpec))]
    [XmlInclude(typeof(ConfigTarget))]
    [XmlInclude(typeof(VirtualMachineTargetInfo))]
    [XmlInclude(typeof(VirtualMachineDatastoreInfo))]
    [XmlInclude(typeof(VirtualMachineNetworkInfo))]
    [XmlInclude(typeof(DatastoreSummary))]
    [XmlInclude(typeof(NetworkSummary))]
    [XmlInclude(typeof(ResourcePoolSummary))]
    [XmlInclude(typeof(VirtualMachineConfigOption))]
    [XmlInclude(typeof(VirtualDiskSpec))]
    [XmlInclude(typeof(FileBackedVirtualDiskSpec))]
    [XmlInclude(typeof(DiskChangeInfo))]
    [XmlInclude(typeof(DiskChangeExtent))]
    [XmlInclude(typeof(DatastoreInfo))]
    [XmlInclude(typeof(VmfsDatastoreInfo))]
    [XmlInclude(typeof(NasDatastoreInfo))]
    [XmlInclude(typeof(HostFileSystemVolume))]
    [XmlInclude(typeof(HostVmfsVolume))]
    [XmlInclude(typeof(HostNasVolume))]
    [XmlInclude(typeof(HostScsiDiskPartition))]
    [XmlInclude(typeof(DatastoreHostMount))]
    [XmlInclude(typeof(HostMountInfo))]
    [XmlInclude(typeof(HostNasVolumeSpec))]
    [XmlInclude(typeof(VmfsDatastoreSpec))]
    [XmlInclude(typeof(VmfsDatastoreCreateSpec))]
    [XmlInclude(typeof(HostVmfsSpec))]
    [XmlInclude(typeof(VmfsDatastoreOption))]
    [XmlInclude(typeof(HostDevice))]
    [XmlInclude(typeof(ScsiLun))]
    [XmlInclude(typeof(HostScsiDisk))]
    [XmlInclude(typeof(HostStorageDeviceInfo))]
    [XmlInclude(typeof(HostHostBusAdapter))]
    [XmlInclude(typeof(HostInternetScsiHba))]
    [XmlInclude(typeof(HostFibreChannelHba))]
    [XmlInclude(typeof(HostInternetScsiHbaStaticTarget))]
    [XmlInclude(typeof(HostMultipathInfo))]
    [XmlInclude(typeof(HostMultipathInfoLogicalUnit))]
    [XmlInclude(typeof(HostMultipathInfoPath))]
    [XmlInclude(typeof(HostTargetTransport))]
    [XmlInclude(typeof(HostInternetScsiTargetTransport))]
    [XmlInclude(typeof(HostFibreChannelTargetTransport))]
    [XmlInclude(typeof(HostRuntimeInfo))]
    [XmlInclude(typeof(HostNetworkInfo))]
    [XmlInclude(typeof(HostVirtualNic))]
    [XmlInclude(typeof(HostVirtualNicSpec))]
    [XmlInclude(typeof(HostIpConfig))]
    [XmlInclude(typeof(HostDatastoreBrowserSearchSpec))]
    [XmlInclude(typeof(FileQuery))]
    [XmlInclude(typeof(FolderFileQuery))]
    [XmlInclude(typeof(FileQueryFlags))]
    [XmlInclude(typeof(HostDatastoreBrowserSearchResults))]
    [XmlInclude(typeof(FileInfo))]
    [XmlInclude(typeof(FolderFileInfo))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class DynamicData {
    }
    
    [XmlInclude(typeof(ElementDescription))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class Description : DynamicData {
        
        private string labelField;
        
        private string summaryField;
        
        /// <remarks/>
        public string label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        /// <remarks/>
        public string summary {
            get {
                return this.summaryField;
            }
            set {
                this.summaryField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class ElementDescription : Description {
        
        private string keyField;
        
        /// <remarks/>
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class ServiceContent : DynamicData {
        
        private ManagedObjectReference rootFolderField;
        
        private ManagedObjectReference propertyCollectorField;
        
        private ManagedObjectReference viewManagerField;
        
        private AboutInfo aboutField;
        
        private ManagedObjectReference sessionManagerField;
        
        private ManagedObjectReference licenseManagerField;
        
        private ManagedObjectReference extensionManagerField;
        
        private ManagedObjectReference virtualDiskManagerField;
        
        /// <remarks/>
        public ManagedObjectReference rootFolder {
            get {
                return this.rootFolderField;
            }
            set {
                this.rootFolderField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference propertyCollector {
            get {
                return this.propertyCollectorField;
            }
            set {
                this.propertyCollectorField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference viewManager {
            get {
                return this.viewManagerField;
            }
            set {
                this.viewManagerField = value;
            }
        }
        
        /// <remarks/>
        public AboutInfo about {
            get {
                return this.aboutField;
            }
            set {
                this.aboutField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference sessionManager {
            get {
                return this.sessionManagerField;
            }
            set {
                this.sessionManagerField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference licenseManager {
            get {
                return this.licenseManagerField;
            }
            set {
                this.licenseManagerField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference extensionManager {
            get {
                return this.extensionManagerField;
            }
            set {
                this.extensionManagerField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference virtualDiskManager {
            get {
                return this.virtualDiskManagerField;
            }
            set {
                this.virtualDiskManagerField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class AboutInfo : DynamicData {
        
        private string nameField;
        
        private string fullNameField;
        
        private string versionField;
        
        private string buildField;
        
        private string apiTypeField;
        
        private string apiVersionField;
        
        private string instanceUuidField;
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string fullName {
            get {
                return this.fullNameField;
            }
            set {
                this.fullNameField = value;
            }
        }
        
        /// <remarks/>
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public string build {
            get {
                return this.buildField;
            }
            set {
                this.buildField = value;
            }
        }
        
        /// <remarks/>
        public string apiType {
            get {
                return this.apiTypeField;
            }
            set {
                this.apiTypeField = value;
            }
        }
        
        /// <remarks/>
        public string apiVersion {
            get {
                return this.apiVersionField;
            }
            set {
                this.apiVersionField = value;
            }
        }
        
        /// <remarks/>
        public string instanceUuid {
            get {
                return this.instanceUuidField;
            }
            set {
                this.instanceUuidField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class UserSession : DynamicData {
        
        private string keyField;
        
        private string userNameField;
        
        /// <remarks/>
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public string userName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class DynamicProperty {
        
        private string nameField;
        
        private object valField;
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public object val {
            get {
                return this.valField;
            }
            set {
                this.valField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class ObjectContent : DynamicData {
        
        private ManagedObjectReference objField;
        
        private DynamicProperty[] propSetField;
        
        /// <remarks/>
        public ManagedObjectReference obj {
            get {
                return this.objField;
            }
            set {
                this.objField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("propSet")]
        public DynamicProperty[] propSet {
            get {
                return this.propSetField;
            }
            set {
                this.propSetField = value;
            }
        }
    }
    
    [XmlInclude(typeof(TraversalSpec))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class SelectionSpec : DynamicData {
        
        private string nameField;
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class TraversalSpec : SelectionSpec {
        
        private string typeField;
        
        private string pathField;
        
        private bool skipField;
        
        private SelectionSpec[] selectSetField;
        
        /// <remarks/>
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public string path {
            get {
                return this.pathField;
            }
            set {
                this.pathField = value;
            }
        }
        
        /// <remarks/>
        public bool skip {
            get {
                return this.skipField;
            }
            set {
                this.skipField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("selectSet")]
        public SelectionSpec[] selectSet {
            get {
                return this.selectSetField;
            }
            set {
                this.selectSetField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class ObjectSpec : DynamicData {
        
        private ManagedObjectReference objField;
        
        private bool skipField;
        
        private SelectionSpec[] selectSetField;
        
        /// <remarks/>
        public ManagedObjectReference obj {
            get {
                return this.objField;
            }
            set {
                this.objField = value;
            }
        }
        
        /// <remarks/>
        public bool skip {
            get {
                return this.skipField;
            }
            set {
                this.skipField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("selectSet")]
        public SelectionSpec[] selectSet {
            get {
                return this.selectSetField;
            }
            set {
                this.selectSetField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class PropertySpec : DynamicData {
        
        private string typeField;
        
        private bool allField;
        
        private bool allFieldSpecified;
        
        private string[] pathSetField;
        
        /// <remarks/>
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public bool all {
            get {
                return this.allField;
            }
            set {
                this.allField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool allSpecified {
            get {
                return this.allFieldSpecified;
            }
            set {
                this.allFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("pathSet")]
        public string[] pathSet {
            get {
                return this.pathSetField;
            }
            set {
                this.pathSetField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class PropertyFilterSpec : DynamicData {
        
        private PropertySpec[] propSetField;
        
        private ObjectSpec[] objectSetField;
        
        /// <remarks/>
        [XmlElement("propSet")]
        public PropertySpec[] propSet {
            get {
                return this.propSetField;
            }
            set {
                this.propSetField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("objectSet")]
        public ObjectSpec[] objectSet {
            get {
                return this.objectSetField;
            }
            set {
                this.objectSetField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class UpdateSet : DynamicData {
        
        private string versionField;
        
        private PropertyFilterUpdate[] filterSetField;
        
        /// <remarks/>
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("filterSet")]
        public PropertyFilterUpdate[] filterSet {
            get {
                return this.filterSetField;
            }
            set {
                this.filterSetField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class PropertyFilterUpdate : DynamicData {
        
        private ManagedObjectReference filterField;
        
        private ObjectUpdate[] objectSetField;
        
        /// <remarks/>
        public ManagedObjectReference filter {
            get {
                return this.filterField;
            }
            set {
                this.filterField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("objectSet")]
        public ObjectUpdate[] objectSet {
            get {
                return this.objectSetField;
            }
            set {
                this.objectSetField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class ObjectUpdate : DynamicData {
        
        private ManagedObjectReference objField;
        
        private PropertyChange[] changeSetField;
        
        /// <remarks/>
        public ManagedObjectReference obj {
            get {
                return this.objField;
            }
            set {
                this.objField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("changeSet")]
        public PropertyChange[] changeSet {
            get {
                return this.changeSetField;
            }
            set {
                this.changeSetField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class PropertyChange : DynamicData {
        
        private string nameField;
        
        private object valField;
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public object val {
            get {
                return this.valField;
            }
            set {
                this.valField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class LocalizableMessage : DynamicData {
        
        private string keyField;
        
        private string messageField;
        
        /// <remarks/>
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class MethodFault {
        
        private LocalizableMessage[] faultMessageField;
        
        /// <remarks/>
        [XmlElement("faultMessage")]
        public LocalizableMessage[] faultMessage {
            get {
                return this.faultMessageField;
            }
            set {
                this.faultMessageField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class LocalizedMethodFault : DynamicData {
        
        private MethodFault faultField;
        
        private string localizedMessageField;
        
        /// <remarks/>
        public MethodFault fault {
            get {
                return this.faultField;
            }
            set {
                this.faultField = value;
            }
        }
        
        /// <remarks/>
        public string localizedMessage {
            get {
                return this.localizedMessageField;
            }
            set {
                this.localizedMessageField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class TaskInfo : DynamicData {
        
        private string keyField;
        
        private ManagedObjectReference taskField;
        
        private TaskInfoState stateField;
        
        private object resultField;
        
        private LocalizedMethodFault errorField;
        
        /// <remarks/>
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference task {
            get {
                return this.taskField;
            }
            set {
                this.taskField = value;
            }
        }
        
        /// <remarks/>
        public TaskInfoState state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <remarks/>
        public object result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        /// <remarks/>
        public LocalizedMethodFault error {
            get {
                return this.errorField;
            }
            set {
                this.errorField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class Extension : DynamicData {
        
        private Description descriptionField;
        
        private string keyField;
        
        private string companyField;
        
        private string versionField;
        
        private ExtensionServerInfo[] serverField;
        
        private ExtensionClientInfo[] clientField;
        
        private DateTime lastHeartbeatTimeField;
        
        /// <remarks/>
        public Description description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public string company {
            get {
                return this.companyField;
            }
            set {
                this.companyField = value;
            }
        }
        
        /// <remarks/>
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("server")]
        public ExtensionServerInfo[] server {
            get {
                return this.serverField;
            }
            set {
                this.serverField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("client")]
        public ExtensionClientInfo[] client {
            get {
                return this.clientField;
            }
            set {
                this.clientField = value;
            }
        }
        
        /// <remarks/>
        public DateTime lastHeartbeatTime {
            get {
                return this.lastHeartbeatTimeField;
            }
            set {
                this.lastHeartbeatTimeField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class ExtensionServerInfo : DynamicData {
        
        private string urlField;
        
        private Description descriptionField;
        
        private string companyField;
        
        private string typeField;
        
        private string[] adminEmailField;
        
        private string serverThumbprintField;
        
        /// <remarks/>
        public string url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
        
        /// <remarks/>
        public Description description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public string company {
            get {
                return this.companyField;
            }
            set {
                this.companyField = value;
            }
        }
        
        /// <remarks/>
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("adminEmail")]
        public string[] adminEmail {
            get {
                return this.adminEmailField;
            }
            set {
                this.adminEmailField = value;
            }
        }
        
        /// <remarks/>
        public string serverThumbprint {
            get {
                return this.serverThumbprintField;
            }
            set {
                this.serverThumbprintField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class ExtensionClientInfo : DynamicData {
        
        private string versionField;
        
        private Description descriptionField;
        
        private string companyField;
        
        private string typeField;
        
        private string urlField;
        
        /// <remarks/>
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public Description description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public string company {
            get {
                return this.companyField;
            }
            set {
                this.companyField = value;
            }
        }
        
        /// <remarks/>
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public string url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class KeyValue : DynamicData {
        
        private string keyField;
        
        private string valueField;
        
        /// <remarks/>
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class KeyAnyValue : DynamicData {
        
        private string keyField;
        
        private object valueField;
        
        /// <remarks/>
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public object value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class LicenseManagerLicenseInfo : DynamicData {
        
        private string nameField;
        
        private KeyAnyValue[] propertiesField;
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("properties")]
        public KeyAnyValue[] properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualMachineConfigInfo : DynamicData {
        
        private string changeVersionField;
        
        private string nameField;
        
        private string guestIdField;
        
        private VirtualMachineFileInfo filesField;
        
        private bool changeTrackingEnabledField;
        
        private bool changeTrackingEnabledFieldSpecified;
        
        private VirtualHardware hardwareField;
        
        /// <remarks/>
        public string changeVersion {
            get {
                return this.changeVersionField;
            }
            set {
                this.changeVersionField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string guestId {
            get {
                return this.guestIdField;
            }
            set {
                this.guestIdField = value;
            }
        }
        
        /// <remarks/>
        public VirtualMachineFileInfo files {
            get {
                return this.filesField;
            }
            set {
                this.filesField = value;
            }
        }
        
        /// <remarks/>
        public bool changeTrackingEnabled {
            get {
                return this.changeTrackingEnabledField;
            }
            set {
                this.changeTrackingEnabledField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool changeTrackingEnabledSpecified {
            get {
                return this.changeTrackingEnabledFieldSpecified;
            }
            set {
                this.changeTrackingEnabledFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public VirtualHardware hardware {
            get {
                return this.hardwareField;
            }
            set {
                this.hardwareField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualMachineFileInfo : DynamicData {
        
        private string vmPathNameField;
        
        /// <remarks/>
        public string vmPathName {
            get {
                return this.vmPathNameField;
            }
            set {
                this.vmPathNameField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualHardware : DynamicData {
        
        private int memoryMBField;
        
        private VirtualDevice[] deviceField;
        
        /// <remarks/>
        public int memoryMB {
            get {
                return this.memoryMBField;
            }
            set {
                this.memoryMBField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("device")]
        public VirtualDevice[] device {
            get {
                return this.deviceField;
            }
            set {
                this.deviceField = value;
            }
        }
    }
    
    [XmlInclude(typeof(VirtualDisk))]
    [XmlInclude(typeof(VirtualController))]
    [XmlInclude(typeof(VirtualIDEController))]
    [XmlInclude(typeof(VirtualSCSIController))]
    [XmlInclude(typeof(VirtualLsiLogicController))]
    [XmlInclude(typeof(VirtualLsiLogicSASController))]
    [XmlInclude(typeof(VirtualBusLogicController))]
    [XmlInclude(typeof(ParaVirtualSCSIController))]
    [XmlInclude(typeof(VirtualCdrom))]
    [XmlInclude(typeof(VirtualFloppy))]
    [XmlInclude(typeof(VirtualEthernetCard))]
    [XmlInclude(typeof(VirtualPCNet32))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualDevice : DynamicData {
        
        private int keyField;
        
        private Description deviceInfoField;
        
        private VirtualDeviceBackingInfo backingField;
        
        private int controllerKeyField;
        
        private bool controllerKeyFieldSpecified;
        
        private int unitNumberField;
        
        private bool unitNumberFieldSpecified;
        
        /// <remarks/>
        public int key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public Description deviceInfo {
            get {
                return this.deviceInfoField;
            }
            set {
                this.deviceInfoField = value;
            }
        }
        
        /// <remarks/>
        public VirtualDeviceBackingInfo backing {
            get {
                return this.backingField;
            }
            set {
                this.backingField = value;
            }
        }
        
        /// <remarks/>
        public int controllerKey {
            get {
                return this.controllerKeyField;
            }
            set {
                this.controllerKeyField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool controllerKeySpecified {
            get {
                return this.controllerKeyFieldSpecified;
            }
            set {
                this.controllerKeyFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int unitNumber {
            get {
                return this.unitNumberField;
            }
            set {
                this.unitNumberField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool unitNumberSpecified {
            get {
                return this.unitNumberFieldSpecified;
            }
            set {
                this.unitNumberFieldSpecified = value;
            }
        }
    }
    
    [XmlInclude(typeof(VirtualDeviceFileBackingInfo))]
    [XmlInclude(typeof(VirtualDiskFlatVer2BackingInfo))]
    [XmlInclude(typeof(VirtualCdromIsoBackingInfo))]
    [XmlInclude(typeof(VirtualDeviceDeviceBackingInfo))]
    [XmlInclude(typeof(VirtualFloppyDeviceBackingInfo))]
    [XmlInclude(typeof(VirtualEthernetCardNetworkBackingInfo))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualDeviceBackingInfo : DynamicData {
    }
    
    [XmlInclude(typeof(VirtualDiskFlatVer2BackingInfo))]
    [XmlInclude(typeof(VirtualCdromIsoBackingInfo))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualDeviceFileBackingInfo : VirtualDeviceBackingInfo {
        
        private string fileNameField;
        
        private ManagedObjectReference datastoreField;
        
        /// <remarks/>
        public string fileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference datastore {
            get {
                return this.datastoreField;
            }
            set {
                this.datastoreField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualDiskFlatVer2BackingInfo : VirtualDeviceFileBackingInfo {
        
        private string diskModeField;
        
        private bool thinProvisionedField;
        
        private bool thinProvisionedFieldSpecified;
        
        private VirtualDiskFlatVer2BackingInfo parentField;
        
        private string changeIdField;
        
        /// <remarks/>
        public string diskMode {
            get {
                return this.diskModeField;
            }
            set {
                this.diskModeField = value;
            }
        }
        
        /// <remarks/>
        public bool thinProvisioned {
            get {
                return this.thinProvisionedField;
            }
            set {
                this.thinProvisionedField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool thinProvisionedSpecified {
            get {
                return this.thinProvisionedFieldSpecified;
            }
            set {
                this.thinProvisionedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public VirtualDiskFlatVer2BackingInfo parent {
            get {
                return this.parentField;
            }
            set {
                this.parentField = value;
            }
        }
        
        /// <remarks/>
        public string changeId {
            get {
                return this.changeIdField;
            }
            set {
                this.changeIdField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualCdromIsoBackingInfo : VirtualDeviceFileBackingInfo {
    }
    
    [XmlInclude(typeof(VirtualFloppyDeviceBackingInfo))]
    [XmlInclude(typeof(VirtualEthernetCardNetworkBackingInfo))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualDeviceDeviceBackingInfo : VirtualDeviceBackingInfo {
        
        private string deviceNameField;
        
        /// <remarks/>
        public string deviceName {
            get {
                return this.deviceNameField;
            }
            set {
                this.deviceNameField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualFloppyDeviceBackingInfo : VirtualDeviceDeviceBackingInfo {
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualEthernetCardNetworkBackingInfo : VirtualDeviceDeviceBackingInfo {
        
        private ManagedObjectReference networkField;
        
        /// <remarks/>
        public ManagedObjectReference network {
            get {
                return this.networkField;
            }
            set {
                this.networkField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualDisk : VirtualDevice {
        
        private long capacityInKBField;
        
        /// <remarks/>
        public long capacityInKB {
            get {
                return this.capacityInKBField;
            }
            set {
                this.capacityInKBField = value;
            }
        }
    }
    
    [XmlInclude(typeof(VirtualIDEController))]
    [XmlInclude(typeof(VirtualSCSIController))]
    [XmlInclude(typeof(VirtualLsiLogicController))]
    [XmlInclude(typeof(VirtualLsiLogicSASController))]
    [XmlInclude(typeof(VirtualBusLogicController))]
    [XmlInclude(typeof(ParaVirtualSCSIController))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualController : VirtualDevice {
        
        private int busNumberField;
        
        /// <remarks/>
        public int busNumber {
            get {
                return this.busNumberField;
            }
            set {
                this.busNumberField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualIDEController : VirtualController {
    }
    
    [XmlInclude(typeof(VirtualLsiLogicController))]
    [XmlInclude(typeof(VirtualLsiLogicSASController))]
    [XmlInclude(typeof(VirtualBusLogicController))]
    [XmlInclude(typeof(ParaVirtualSCSIController))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualSCSIController : VirtualController {
        
        private VirtualSCSISharing sharedBusField;
        
        private int scsiCtlrUnitNumberField;
        
        private bool scsiCtlrUnitNumberFieldSpecified;
        
        /// <remarks/>
        public VirtualSCSISharing sharedBus {
            get {
                return this.sharedBusField;
            }
            set {
                this.sharedBusField = value;
            }
        }
        
        /// <remarks/>
        public int scsiCtlrUnitNumber {
            get {
                return this.scsiCtlrUnitNumberField;
            }
            set {
                this.scsiCtlrUnitNumberField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool scsiCtlrUnitNumberSpecified {
            get {
                return this.scsiCtlrUnitNumberFieldSpecified;
            }
            set {
                this.scsiCtlrUnitNumberFieldSpecified = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualLsiLogicController : VirtualSCSIController {
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualLsiLogicSASController : VirtualSCSIController {
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualBusLogicController : VirtualSCSIController {
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class ParaVirtualSCSIController : VirtualSCSIController {
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualCdrom : VirtualDevice {
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualFloppy : VirtualDevice {
    }
    
    [XmlInclude(typeof(VirtualPCNet32))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualEthernetCard : VirtualDevice {
        
        private string addressTypeField;
        
        /// <remarks/>
        public string addressType {
            get {
                return this.addressTypeField;
            }
            set {
                this.addressTypeField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualPCNet32 : VirtualEthernetCard {
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualDeviceConfigSpec : DynamicData {
        
        private VirtualDeviceConfigSpecOperation operationField;
        
        private bool operationFieldSpecified;
        
        private VirtualDeviceConfigSpecFileOperation fileOperationField;
        
        private bool fileOperationFieldSpecified;
        
        private VirtualDevice deviceField;
        
        /// <remarks/>
        public VirtualDeviceConfigSpecOperation operation {
            get {
                return this.operationField;
            }
            set {
                this.operationField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool operationSpecified {
            get {
                return this.operationFieldSpecified;
            }
            set {
                this.operationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public VirtualDeviceConfigSpecFileOperation fileOperation {
            get {
                return this.fileOperationField;
            }
            set {
                this.fileOperationField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool fileOperationSpecified {
            get {
                return this.fileOperationFieldSpecified;
            }
            set {
                this.fileOperationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public VirtualDevice device {
            get {
                return this.deviceField;
            }
            set {
                this.deviceField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualMachineConfigSpec : DynamicData {
        
        private string changeVersionField;
        
        private string nameField;
        
        private string guestIdField;
        
        private string annotationField;
        
        private VirtualMachineFileInfo filesField;
        
        private int numCPUsField;
        
        private bool numCPUsFieldSpecified;
        
        private long memoryMBField;
        
        private bool memoryMBFieldSpecified;
        
        private bool changeTrackingEnabledField;
        
        private bool changeTrackingEnabledFieldSpecified;
        
        private VirtualDeviceConfigSpec[] deviceChangeField;
        
        /// <remarks/>
        public string changeVersion {
            get {
                return this.changeVersionField;
            }
            set {
                this.changeVersionField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string guestId {
            get {
                return this.guestIdField;
            }
            set {
                this.guestIdField = value;
            }
        }
        
        /// <remarks/>
        public string annotation {
            get {
                return this.annotationField;
            }
            set {
                this.annotationField = value;
            }
        }
        
        /// <remarks/>
        public VirtualMachineFileInfo files {
            get {
                return this.filesField;
            }
            set {
                this.filesField = value;
            }
        }
        
        /// <remarks/>
        public int numCPUs {
            get {
                return this.numCPUsField;
            }
            set {
                this.numCPUsField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool numCPUsSpecified {
            get {
                return this.numCPUsFieldSpecified;
            }
            set {
                this.numCPUsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public long memoryMB {
            get {
                return this.memoryMBField;
            }
            set {
                this.memoryMBField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool memoryMBSpecified {
            get {
                return this.memoryMBFieldSpecified;
            }
            set {
                this.memoryMBFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool changeTrackingEnabled {
            get {
                return this.changeTrackingEnabledField;
            }
            set {
                this.changeTrackingEnabledField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool changeTrackingEnabledSpecified {
            get {
                return this.changeTrackingEnabledFieldSpecified;
            }
            set {
                this.changeTrackingEnabledFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("deviceChange")]
        public VirtualDeviceConfigSpec[] deviceChange {
            get {
                return this.deviceChangeField;
            }
            set {
                this.deviceChangeField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualMachineRuntimeInfo : DynamicData {
        
        private ManagedObjectReference hostField;
        
        private VirtualMachineConnectionState connectionStateField;
        
        private VirtualMachinePowerState powerStateField;
        
        /// <remarks/>
        public ManagedObjectReference host {
            get {
                return this.hostField;
            }
            set {
                this.hostField = value;
            }
        }
        
        /// <remarks/>
        public VirtualMachineConnectionState connectionState {
            get {
                return this.connectionStateField;
            }
            set {
                this.connectionStateField = value;
            }
        }
        
        /// <remarks/>
        public VirtualMachinePowerState powerState {
            get {
                return this.powerStateField;
            }
            set {
                this.powerStateField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualMachineSnapshotInfo : DynamicData {
        
        private ManagedObjectReference currentSnapshotField;
        
        private VirtualMachineSnapshotTree[] rootSnapshotListField;
        
        /// <remarks/>
        public ManagedObjectReference currentSnapshot {
            get {
                return this.currentSnapshotField;
            }
            set {
                this.currentSnapshotField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("rootSnapshotList")]
        public VirtualMachineSnapshotTree[] rootSnapshotList {
            get {
                return this.rootSnapshotListField;
            }
            set {
                this.rootSnapshotListField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualMachineSnapshotTree : DynamicData {
        
        private ManagedObjectReference snapshotField;
        
        private ManagedObjectReference vmField;
        
        private string nameField;
        
        private string descriptionField;
        
        private DateTime createTimeField;
        
        private VirtualMachinePowerState stateField;
        
        private VirtualMachineSnapshotTree[] childSnapshotListField;
        
        /// <remarks/>
        public ManagedObjectReference snapshot {
            get {
                return this.snapshotField;
            }
            set {
                this.snapshotField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference vm {
            get {
                return this.vmField;
            }
            set {
                this.vmField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public DateTime createTime {
            get {
                return this.createTimeField;
            }
            set {
                this.createTimeField = value;
            }
        }
        
        /// <remarks/>
        public VirtualMachinePowerState state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("childSnapshotList")]
        public VirtualMachineSnapshotTree[] childSnapshotList {
            get {
                return this.childSnapshotListField;
            }
            set {
                this.childSnapshotListField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualMachineFileLayoutEx : DynamicData {
        
        private VirtualMachineFileLayoutExFileInfo[] fileField;
        
        private VirtualMachineFileLayoutExDiskLayout[] diskField;
        
        /// <remarks/>
        [XmlElement("file")]
        public VirtualMachineFileLayoutExFileInfo[] file {
            get {
                return this.fileField;
            }
            set {
                this.fileField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("disk")]
        public VirtualMachineFileLayoutExDiskLayout[] disk {
            get {
                return this.diskField;
            }
            set {
                this.diskField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualMachineFileLayoutExFileInfo : DynamicData {
        
        private int keyField;
        
        private string nameField;
        
        private string typeField;
        
        private long sizeField;
        
        /// <remarks/>
        public int key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public long size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualMachineFileLayoutExDiskLayout : DynamicData {
        
        private int keyField;
        
        private VirtualMachineFileLayoutExDiskUnit[] chainField;
        
        /// <remarks/>
        public int key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("chain")]
        public VirtualMachineFileLayoutExDiskUnit[] chain {
            get {
                return this.chainField;
            }
            set {
                this.chainField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualMachineFileLayoutExDiskUnit : DynamicData {
        
        private int[] fileKeyField;
        
        /// <remarks/>
        [XmlElement("fileKey")]
        public int[] fileKey {
            get {
                return this.fileKeyField;
            }
            set {
                this.fileKeyField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualMachineFileLayoutDiskLayout : DynamicData {
        
        private int keyField;
        
        private string[] diskFileField;
        
        /// <remarks/>
        public int key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("diskFile")]
        public string[] diskFile {
            get {
                return this.diskFileField;
            }
            set {
                this.diskFileField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualMachineFileLayoutSnapshotLayout : DynamicData {
        
        private ManagedObjectReference keyField;
        
        private string[] snapshotFileField;
        
        /// <remarks/>
        public ManagedObjectReference key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("snapshotFile")]
        public string[] snapshotFile {
            get {
                return this.snapshotFileField;
            }
            set {
                this.snapshotFileField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualMachineRelocateSpec : DynamicData {
        
        private ManagedObjectReference datastoreField;
        
        private ManagedObjectReference hostField;
        
        /// <remarks/>
        public ManagedObjectReference datastore {
            get {
                return this.datastoreField;
            }
            set {
                this.datastoreField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference host {
            get {
                return this.hostField;
            }
            set {
                this.hostField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualMachineCloneSpec : DynamicData {
        
        private VirtualMachineRelocateSpec locationField;
        
        private ManagedObjectReference snapshotField;
        
        /// <remarks/>
        public VirtualMachineRelocateSpec location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }
        
        /// <remarks/>
        public ManagedObjectReference snapshot {
            get {
                return this.snapshotField;
            }
            set {
                this.snapshotField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class ConfigTarget : DynamicData {
        
        private VirtualMachineDatastoreInfo[] datastoreField;
        
        private VirtualMachineNetworkInfo[] networkField;
        
        /// <remarks/>
        [XmlElement("datastore")]
        public VirtualMachineDatastoreInfo[] datastore {
            get {
                return this.datastoreField;
            }
            set {
                this.datastoreField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("network")]
        public VirtualMachineNetworkInfo[] network {
            get {
                return this.networkField;
            }
            set {
                this.networkField = value;
            }
        }
    }
    
    [XmlInclude(typeof(VirtualMachineDatastoreInfo))]
    [XmlInclude(typeof(VirtualMachineNetworkInfo))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualMachineTargetInfo : DynamicData {
        
        private string nameField;
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualMachineDatastoreInfo : VirtualMachineTargetInfo {
        
        private DatastoreSummary datastoreField;
        
        /// <remarks/>
        public DatastoreSummary datastore {
            get {
                return this.datastoreField;
            }
            set {
                this.datastoreField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualMachineNetworkInfo : VirtualMachineTargetInfo {
        
        private NetworkSummary networkField;
        
        /// <remarks/>
        public NetworkSummary network {
            get {
                return this.networkField;
            }
            set {
                this.networkField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class DatastoreSummary : DynamicData {
        
        private ManagedObjectReference datastoreField;
        
        private string nameField;
        
        private string urlField;
        
        private long capacityField;
        
        private long freeSpaceField;
        
        private bool accessibleField;
        
        private string typeField;
        
        /// <remarks/>
        public ManagedObjectReference datastore {
            get {
                return this.datastoreField;
            }
            set {
                this.datastoreField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
        
        /// <remarks/>
        public long capacity {
            get {
                return this.capacityField;
            }
            set {
                this.capacityField = value;
            }
        }
        
        /// <remarks/>
        public long freeSpace {
            get {
                return this.freeSpaceField;
            }
            set {
                this.freeSpaceField = value;
            }
        }
        
        /// <remarks/>
        public bool accessible {
            get {
                return this.accessibleField;
            }
            set {
                this.accessibleField = value;
            }
        }
        
        /// <remarks/>
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class NetworkSummary : DynamicData {
        
        private ManagedObjectReference networkField;
        
        private string nameField;
        
        private bool accessibleField;
        
        /// <remarks/>
        public ManagedObjectReference network {
            get {
                return this.networkField;
            }
            set {
                this.networkField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public bool accessible {
            get {
                return this.accessibleField;
            }
            set {
                this.accessibleField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class ResourcePoolSummary : DynamicData {
        
        private string nameField;
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualMachineConfigOption : DynamicData {
        
        private VirtualDevice[] defaultDeviceField;
        
        /// <remarks/>
        [XmlElement("defaultDevice")]
        public VirtualDevice[] defaultDevice {
            get {
                return this.defaultDeviceField;
            }
            set {
                this.defaultDeviceField = value;
            }
        }
    }
    
    [XmlInclude(typeof(FileBackedVirtualDiskSpec))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VirtualDiskSpec : DynamicData {
        
        private string diskTypeField;
        
        private string adapterTypeField;
        
        /// <remarks/>
        public string diskType {
            get {
                return this.diskTypeField;
            }
            set {
                this.diskTypeField = value;
            }
        }
        
        /// <remarks/>
        public string adapterType {
            get {
                return this.adapterTypeField;
            }
            set {
                this.adapterTypeField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class FileBackedVirtualDiskSpec : VirtualDiskSpec {
        
        private long capacityKbField;
        
        /// <remarks/>
        public long capacityKb {
            get {
                return this.capacityKbField;
            }
            set {
                this.capacityKbField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class DiskChangeInfo : DynamicData {
        
        private long lengthField;
        
        private DiskChangeExtent[] changedAreaField;
        
        /// <remarks/>
        public long length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("changedArea")]
        public DiskChangeExtent[] changedArea {
            get {
                return this.changedAreaField;
            }
            set {
                this.changedAreaField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class DiskChangeExtent : DynamicData {
        
        private long startField;
        
        private long lengthField;
        
        /// <remarks/>
        public long start {
            get {
                return this.startField;
            }
            set {
                this.startField = value;
            }
        }
        
        /// <remarks/>
        public long length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
    }
    
    [XmlInclude(typeof(VmfsDatastoreInfo))]
    [XmlInclude(typeof(NasDatastoreInfo))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class DatastoreInfo : DynamicData {
        
        private string nameField;
        
        private string urlField;
        
        private long freeSpaceField;
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
        
        /// <remarks/>
        public long freeSpace {
            get {
                return this.freeSpaceField;
            }
            set {
                this.freeSpaceField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VmfsDatastoreInfo : DatastoreInfo {
        
        private HostVmfsVolume vmfsField;
        
        /// <remarks/>
        public HostVmfsVolume vmfs {
            get {
                return this.vmfsField;
            }
            set {
                this.vmfsField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class NasDatastoreInfo : DatastoreInfo {
        
        private HostNasVolume nasField;
        
        /// <remarks/>
        public HostNasVolume nas {
            get {
                return this.nasField;
            }
            set {
                this.nasField = value;
            }
        }
    }
    
    [XmlInclude(typeof(HostVmfsVolume))]
    [XmlInclude(typeof(HostNasVolume))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostFileSystemVolume : DynamicData {
        
        private string typeField;
        
        private string nameField;
        
        private long capacityField;
        
        /// <remarks/>
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public long capacity {
            get {
                return this.capacityField;
            }
            set {
                this.capacityField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostVmfsVolume : HostFileSystemVolume {
        
        private int majorVersionField;
        
        private string versionField;
        
        private string uuidField;
        
        private HostScsiDiskPartition[] extentField;
        
        /// <remarks/>
        public int majorVersion {
            get {
                return this.majorVersionField;
            }
            set {
                this.majorVersionField = value;
            }
        }
        
        /// <remarks/>
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public string uuid {
            get {
                return this.uuidField;
            }
            set {
                this.uuidField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("extent")]
        public HostScsiDiskPartition[] extent {
            get {
                return this.extentField;
            }
            set {
                this.extentField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostNasVolume : HostFileSystemVolume {
        
        private string remoteHostField;
        
        private string remotePathField;
        
        /// <remarks/>
        public string remoteHost {
            get {
                return this.remoteHostField;
            }
            set {
                this.remoteHostField = value;
            }
        }
        
        /// <remarks/>
        public string remotePath {
            get {
                return this.remotePathField;
            }
            set {
                this.remotePathField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostScsiDiskPartition : DynamicData {
        
        private string diskNameField;
        
        /// <remarks/>
        public string diskName {
            get {
                return this.diskNameField;
            }
            set {
                this.diskNameField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class DatastoreHostMount : DynamicData {
        
        private ManagedObjectReference keyField;
        
        private HostMountInfo mountInfoField;
        
        /// <remarks/>
        public ManagedObjectReference key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public HostMountInfo mountInfo {
            get {
                return this.mountInfoField;
            }
            set {
                this.mountInfoField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostMountInfo : DynamicData {
        
        private string pathField;
        
        private string accessModeField;
        
        private bool mountedField;
        
        private bool mountedFieldSpecified;
        
        private bool accessibleField;
        
        private bool accessibleFieldSpecified;
        
        /// <remarks/>
        public string path {
            get {
                return this.pathField;
            }
            set {
                this.pathField = value;
            }
        }
        
        /// <remarks/>
        public string accessMode {
            get {
                return this.accessModeField;
            }
            set {
                this.accessModeField = value;
            }
        }
        
        /// <remarks/>
        public bool mounted {
            get {
                return this.mountedField;
            }
            set {
                this.mountedField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool mountedSpecified {
            get {
                return this.mountedFieldSpecified;
            }
            set {
                this.mountedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool accessible {
            get {
                return this.accessibleField;
            }
            set {
                this.accessibleField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool accessibleSpecified {
            get {
                return this.accessibleFieldSpecified;
            }
            set {
                this.accessibleFieldSpecified = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostNasVolumeSpec : DynamicData {
        
        private string remoteHostField;
        
        private string remotePathField;
        
        private string localPathField;
        
        private string accessModeField;
        
        /// <remarks/>
        public string remoteHost {
            get {
                return this.remoteHostField;
            }
            set {
                this.remoteHostField = value;
            }
        }
        
        /// <remarks/>
        public string remotePath {
            get {
                return this.remotePathField;
            }
            set {
                this.remotePathField = value;
            }
        }
        
        /// <remarks/>
        public string localPath {
            get {
                return this.localPathField;
            }
            set {
                this.localPathField = value;
            }
        }
        
        /// <remarks/>
        public string accessMode {
            get {
                return this.accessModeField;
            }
            set {
                this.accessModeField = value;
            }
        }
    }
    
    [XmlInclude(typeof(VmfsDatastoreCreateSpec))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VmfsDatastoreSpec : DynamicData {
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VmfsDatastoreCreateSpec : VmfsDatastoreSpec {
        
        private HostVmfsSpec vmfsField;
        
        private HostScsiDiskPartition[] extentField;
        
        /// <remarks/>
        public HostVmfsSpec vmfs {
            get {
                return this.vmfsField;
            }
            set {
                this.vmfsField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("extent")]
        public HostScsiDiskPartition[] extent {
            get {
                return this.extentField;
            }
            set {
                this.extentField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostVmfsSpec : DynamicData {
        
        private HostScsiDiskPartition extentField;
        
        private int majorVersionField;
        
        private string volumeNameField;
        
        /// <remarks/>
        public HostScsiDiskPartition extent {
            get {
                return this.extentField;
            }
            set {
                this.extentField = value;
            }
        }
        
        /// <remarks/>
        public int majorVersion {
            get {
                return this.majorVersionField;
            }
            set {
                this.majorVersionField = value;
            }
        }
        
        /// <remarks/>
        public string volumeName {
            get {
                return this.volumeNameField;
            }
            set {
                this.volumeNameField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class VmfsDatastoreOption : DynamicData {
        
        private VmfsDatastoreSpec specField;
        
        /// <remarks/>
        public VmfsDatastoreSpec spec {
            get {
                return this.specField;
            }
            set {
                this.specField = value;
            }
        }
    }
    
    [XmlInclude(typeof(ScsiLun))]
    [XmlInclude(typeof(HostScsiDisk))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostDevice : DynamicData {
        
        private string deviceNameField;
        
        /// <remarks/>
        public string deviceName {
            get {
                return this.deviceNameField;
            }
            set {
                this.deviceNameField = value;
            }
        }
    }
    
    [XmlInclude(typeof(HostScsiDisk))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class ScsiLun : HostDevice {
        
        private string keyField;
        
        private string uuidField;
        
        private string canonicalNameField;
        
        /// <remarks/>
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public string uuid {
            get {
                return this.uuidField;
            }
            set {
                this.uuidField = value;
            }
        }
        
        /// <remarks/>
        public string canonicalName {
            get {
                return this.canonicalNameField;
            }
            set {
                this.canonicalNameField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostScsiDisk : ScsiLun {
        
        private string devicePathField;
        
        /// <remarks/>
        public string devicePath {
            get {
                return this.devicePathField;
            }
            set {
                this.devicePathField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostStorageDeviceInfo : DynamicData {
        
        private HostHostBusAdapter[] hostBusAdapterField;
        
        private ScsiLun[] scsiLunField;
        
        private HostMultipathInfo multipathInfoField;
        
        private bool softwareInternetScsiEnabledField;
        
        /// <remarks/>
        [XmlElement("hostBusAdapter")]
        public HostHostBusAdapter[] hostBusAdapter {
            get {
                return this.hostBusAdapterField;
            }
            set {
                this.hostBusAdapterField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("scsiLun")]
        public ScsiLun[] scsiLun {
            get {
                return this.scsiLunField;
            }
            set {
                this.scsiLunField = value;
            }
        }
        
        /// <remarks/>
        public HostMultipathInfo multipathInfo {
            get {
                return this.multipathInfoField;
            }
            set {
                this.multipathInfoField = value;
            }
        }
        
        /// <remarks/>
        public bool softwareInternetScsiEnabled {
            get {
                return this.softwareInternetScsiEnabledField;
            }
            set {
                this.softwareInternetScsiEnabledField = value;
            }
        }
    }
    
    [XmlInclude(typeof(HostInternetScsiHba))]
    [XmlInclude(typeof(HostFibreChannelHba))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostHostBusAdapter : DynamicData {
        
        private string keyField;
        
        private string deviceField;
        
        private string statusField;
        
        private string modelField;
        
        /// <remarks/>
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public string device {
            get {
                return this.deviceField;
            }
            set {
                this.deviceField = value;
            }
        }
        
        /// <remarks/>
        public string status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        public string model {
            get {
                return this.modelField;
            }
            set {
                this.modelField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostInternetScsiHba : HostHostBusAdapter {
        
        private string iScsiNameField;
        
        private HostInternetScsiHbaStaticTarget[] configuredStaticTargetField;
        
        /// <remarks/>
        public string iScsiName {
            get {
                return this.iScsiNameField;
            }
            set {
                this.iScsiNameField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("configuredStaticTarget")]
        public HostInternetScsiHbaStaticTarget[] configuredStaticTarget {
            get {
                return this.configuredStaticTargetField;
            }
            set {
                this.configuredStaticTargetField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostFibreChannelHba : HostHostBusAdapter {
        
        private long portWorldWideNameField;
        
        private long nodeWorldWideNameField;
        
        /// <remarks/>
        public long portWorldWideName {
            get {
                return this.portWorldWideNameField;
            }
            set {
                this.portWorldWideNameField = value;
            }
        }
        
        /// <remarks/>
        public long nodeWorldWideName {
            get {
                return this.nodeWorldWideNameField;
            }
            set {
                this.nodeWorldWideNameField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostInternetScsiHbaStaticTarget : DynamicData {
        
        private string addressField;
        
        private int portField;
        
        private bool portFieldSpecified;
        
        private string iScsiNameField;
        
        /// <remarks/>
        public string address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        /// <remarks/>
        public int port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool portSpecified {
            get {
                return this.portFieldSpecified;
            }
            set {
                this.portFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string iScsiName {
            get {
                return this.iScsiNameField;
            }
            set {
                this.iScsiNameField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostMultipathInfo : DynamicData {
        
        private HostMultipathInfoLogicalUnit[] lunField;
        
        /// <remarks/>
        [XmlElement("lun")]
        public HostMultipathInfoLogicalUnit[] lun {
            get {
                return this.lunField;
            }
            set {
                this.lunField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostMultipathInfoLogicalUnit : DynamicData {
        
        private string keyField;
        
        private string idField;
        
        private string lunField;
        
        private HostMultipathInfoPath[] pathField;
        
        /// <remarks/>
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string lun {
            get {
                return this.lunField;
            }
            set {
                this.lunField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("path")]
        public HostMultipathInfoPath[] path {
            get {
                return this.pathField;
            }
            set {
                this.pathField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostMultipathInfoPath : DynamicData {
        
        private string keyField;
        
        private string nameField;
        
        private string stateField;
        
        private string adapterField;
        
        private string lunField;
        
        private HostTargetTransport transportField;
        
        /// <remarks/>
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string state {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <remarks/>
        public string adapter {
            get {
                return this.adapterField;
            }
            set {
                this.adapterField = value;
            }
        }
        
        /// <remarks/>
        public string lun {
            get {
                return this.lunField;
            }
            set {
                this.lunField = value;
            }
        }
        
        /// <remarks/>
        public HostTargetTransport transport {
            get {
                return this.transportField;
            }
            set {
                this.transportField = value;
            }
        }
    }
    
    [XmlInclude(typeof(HostInternetScsiTargetTransport))]
    [XmlInclude(typeof(HostFibreChannelTargetTransport))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostTargetTransport : DynamicData {
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostInternetScsiTargetTransport : HostTargetTransport {
        
        private string iScsiNameField;
        
        private string[] addressField;
        
        /// <remarks/>
        public string iScsiName {
            get {
                return this.iScsiNameField;
            }
            set {
                this.iScsiNameField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("address")]
        public string[] address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostFibreChannelTargetTransport : HostTargetTransport {
        
        private long portWorldWideNameField;
        
        private long nodeWorldWideNameField;
        
        /// <remarks/>
        public long portWorldWideName {
            get {
                return this.portWorldWideNameField;
            }
            set {
                this.portWorldWideNameField = value;
            }
        }
        
        /// <remarks/>
        public long nodeWorldWideName {
            get {
                return this.nodeWorldWideNameField;
            }
            set {
                this.nodeWorldWideNameField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostRuntimeInfo : DynamicData {
        
        private HostSystemConnectionState connectionStateField;
        
        private HostSystemPowerState powerStateField;
        
        /// <remarks/>
        public HostSystemConnectionState connectionState {
            get {
                return this.connectionStateField;
            }
            set {
                this.connectionStateField = value;
            }
        }
        
        /// <remarks/>
        public HostSystemPowerState powerState {
            get {
                return this.powerStateField;
            }
            set {
                this.powerStateField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostNetworkInfo : DynamicData {
        
        private HostVirtualNic[] vnicField;
        
        private HostVirtualNic[] consoleVnicField;
        
        /// <remarks/>
        [XmlElement("vnic")]
        public HostVirtualNic[] vnic {
            get {
                return this.vnicField;
            }
            set {
                this.vnicField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("consoleVnic")]
        public HostVirtualNic[] consoleVnic {
            get {
                return this.consoleVnicField;
            }
            set {
                this.consoleVnicField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostVirtualNic : DynamicData {
        
        private string deviceField;
        
        private string keyField;
        
        private HostVirtualNicSpec specField;
        
        /// <remarks/>
        public string device {
            get {
                return this.deviceField;
            }
            set {
                this.deviceField = value;
            }
        }
        
        /// <remarks/>
        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        public HostVirtualNicSpec spec {
            get {
                return this.specField;
            }
            set {
                this.specField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostVirtualNicSpec : DynamicData {
        
        private HostIpConfig ipField;
        
        /// <remarks/>
        public HostIpConfig ip {
            get {
                return this.ipField;
            }
            set {
                this.ipField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostIpConfig : DynamicData {
        
        private string ipAddressField;
        
        /// <remarks/>
        public string ipAddress {
            get {
                return this.ipAddressField;
            }
            set {
                this.ipAddressField = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostDatastoreBrowserSearchSpec : DynamicData {
        
        private FileQuery[] queryField;
        
        private FileQueryFlags detailsField;
        
        private string[] matchPatternField;
        
        /// <remarks/>
        [XmlElement("query")]
        public FileQuery[] query {
            get {
                return this.queryField;
            }
            set {
                this.queryField = value;
            }
        }
        
        /// <remarks/>
        public FileQueryFlags details {
            get {
                return this.detailsField;
            }
            set {
                this.detailsField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("matchPattern")]
        public string[] matchPattern {
            get {
                return this.matchPatternField;
            }
            set {
                this.matchPatternField = value;
            }
        }
    }
    
    [XmlInclude(typeof(FolderFileQuery))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class FileQuery : DynamicData {
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class FolderFileQuery : FileQuery {
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class FileQueryFlags : DynamicData {
        
        private bool fileTypeField;
        
        private bool fileSizeField;
        
        private bool modificationField;
        
        private bool fileOwnerField;
        
        private bool fileOwnerFieldSpecified;
        
        /// <remarks/>
        public bool fileType {
            get {
                return this.fileTypeField;
            }
            set {
                this.fileTypeField = value;
            }
        }
        
        /// <remarks/>
        public bool fileSize {
            get {
                return this.fileSizeField;
            }
            set {
                this.fileSizeField = value;
            }
        }
        
        /// <remarks/>
        public bool modification {
            get {
                return this.modificationField;
            }
            set {
                this.modificationField = value;
            }
        }
        
        /// <remarks/>
        public bool fileOwner {
            get {
                return this.fileOwnerField;
            }
            set {
                this.fileOwnerField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool fileOwnerSpecified {
            get {
                return this.fileOwnerFieldSpecified;
            }
            set {
                this.fileOwnerFieldSpecified = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class HostDatastoreBrowserSearchResults : DynamicData {
        
        private ManagedObjectReference datastoreField;
        
        private string folderPathField;
        
        private FileInfo[] fileField;
        
        /// <remarks/>
        public ManagedObjectReference datastore {
            get {
                return this.datastoreField;
            }
            set {
                this.datastoreField = value;
            }
        }
        
        /// <remarks/>
        public string folderPath {
            get {
                return this.folderPathField;
            }
            set {
                this.folderPathField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement("file")]
        public FileInfo[] file {
            get {
                return this.fileField;
            }
            set {
                this.fileField = value;
            }
        }
    }
    
    [XmlInclude(typeof(FolderFileInfo))]
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class FileInfo : DynamicData {
        
        private string pathField;
        
        private long fileSizeField;
        
        private bool fileSizeFieldSpecified;
        
        private DateTime modificationField;
        
        private bool modificationFieldSpecified;
        
        /// <remarks/>
        public string path {
            get {
                return this.pathField;
            }
            set {
                this.pathField = value;
            }
        }
        
        /// <remarks/>
        public long fileSize {
            get {
                return this.fileSizeField;
            }
            set {
                this.fileSizeField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool fileSizeSpecified {
            get {
                return this.fileSizeFieldSpecified;
            }
            set {
                this.fileSizeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public DateTime modification {
            get {
                return this.modificationField;
            }
            set {
                this.modificationField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool modificationSpecified {
            get {
                return this.modificationFieldSpecified;
            }
            set {
                this.modificationFieldSpecified = value;
            }
        }
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    public class FolderFileInfo : FileInfo {
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public enum VirtualMachineMovePriority {
        
        /// <remarks/>
        lowPriority,
        
        /// <remarks/>
        highPriority,
        
        /// <remarks/>
        defaultPriority,
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public enum TaskInfoState {
        
        /// <remarks/>
        queued,
        
        /// <remarks/>
        running,
        
        /// <remarks/>
        success,
        
        /// <remarks/>
        error,
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public enum VirtualMachinePowerState {
        
        /// <remarks/>
        poweredOff,
        
        /// <remarks/>
        poweredOn,
        
        /// <remarks/>
        suspended,
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public enum VirtualMachineConnectionState {
        
        /// <remarks/>
        connected,
        
        /// <remarks/>
        disconnected,
        
        /// <remarks/>
        orphaned,
        
        /// <remarks/>
        inaccessible,
        
        /// <remarks/>
        invalid,
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public enum HostSystemConnectionState {
        
        /// <remarks/>
        connected,
        
        /// <remarks/>
        notResponding,
        
        /// <remarks/>
        disconnected,
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public enum HostSystemPowerState {
        
        /// <remarks/>
        poweredOn,
        
        /// <remarks/>
        poweredOff,
        
        /// <remarks/>
        standBy,
        
        /// <remarks/>
        unknown,
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public enum HostMountMode {
        
        /// <remarks/>
        readWrite,
        
        /// <remarks/>
        readOnly,
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public enum VirtualDeviceConfigSpecOperation {
        
        /// <remarks/>
        add,
        
        /// <remarks/>
        remove,
        
        /// <remarks/>
        edit,
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public enum VirtualDeviceConfigSpecFileOperation {
        
        /// <remarks/>
        create,
        
        /// <remarks/>
        destroy,
        
        /// <remarks/>
        replace,
    }
    
    [Serializable()]
    [XmlType(Namespace = "urn:vim25")]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public enum VirtualSCSISharing {
        
        /// <remarks/>
        noSharing,
        
        /// <remarks/>
        virtualSharing,
        
        /// <remarks/>
        physicalSharing,
    }
}
