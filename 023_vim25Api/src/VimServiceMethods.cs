namespace Vim25Api {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml.Schema;
    using System.Web.Services;

    
    [XmlInclude(typeof(DynamicData))]
    [XmlInclude(typeof(ManagedObjectReference[]))]
    [XmlInclude(typeof(string[]))]
    [XmlInclude(typeof(VirtualDevice[]))]
    [XmlInclude(typeof(LicenseManagerLicenseInfo[]))]
    [XmlInclude(typeof(HostDatastoreBrowserSearchResults[]))]
    [XmlInclude(typeof(Extension[]))]
    [XmlInclude(typeof(HostHostBusAdapter[]))]
    [XmlInclude(typeof(DatastoreHostMount[]))]
    [XmlInclude(typeof(VirtualMachineFileLayoutDiskLayout[]))]
    [XmlInclude(typeof(VirtualMachineFileLayoutSnapshotLayout[]))]
    [XmlInclude(typeof(VirtualMachineFileLayoutExFileInfo[]))]
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "VimBinding", Namespace = "urn:vim25")]
    public partial class VimService : SoapHttpClientProtocol {
        
        private QueryVirtualDiskGeometryCompletedEventHandler jw;
        
        private RefreshStorageInfoCompletedEventHandler jx;
        
        private CreateSnapshot_TaskCompletedEventHandler jy;
        
        private RevertToCurrentSnapshot_TaskCompletedEventHandler jz;
        
        private RemoveAllSnapshots_TaskCompletedEventHandler ka;
        
        private ConsolidateVMDisks_TaskCompletedEventHandler kb;
        
        private EstimateStorageForConsolidateSnapshots_TaskCompletedEventHandler kc;
        
        private ReconfigVM_TaskCompletedEventHandler kd;
        
        private UpgradeVM_TaskCompletedEventHandler ke;
        
        private ExtractOvfEnvironmentCompletedEventHandler kf;
        
        private PowerOnVM_TaskCompletedEventHandler kg;
        
        private PowerOffVM_TaskCompletedEventHandler kh;
        
        private SuspendVM_TaskCompletedEventHandler ki;
        
        private ResetVM_TaskCompletedEventHandler kj;
        
        private ShutdownGuestCompletedEventHandler kk;
        
        private RebootGuestCompletedEventHandler kl;
        
        private StandbyGuestCompletedEventHandler km;
        
        private AnswerVMCompletedEventHandler kn;
        
        private CustomizeVM_TaskCompletedEventHandler ko;
        
        private CheckCustomizationSpecCompletedEventHandler kp;
        
        private MigrateVM_TaskCompletedEventHandler kq;
        
        private RelocateVM_TaskCompletedEventHandler kr;
        
        private CloneVM_TaskCompletedEventHandler ks;
        
        private ExportVmCompletedEventHandler kt;
        
        private MarkAsTemplateCompletedEventHandler ku;
        
        private MarkAsVirtualMachineCompletedEventHandler kv;
        
        private UnregisterVMCompletedEventHandler kw;
        
        /// <remarks/>
        public VimService() {
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public UserSession Login([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, string userName, string password, string locale) {
            object[] results = this.Invoke("Login", new object[] {
                        _this,
                        userName,
                        password,
                        locale});
            return ((UserSession)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void Logout([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this) {
            this.Invoke("Logout", new object[] {
                        _this});
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ServiceContent RetrieveServiceContent([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this) {
            object[] results = this.Invoke("RetrieveServiceContent", new object[] {
                        _this});
            return ((ServiceContent)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ObjectContent[] RetrieveProperties([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, [XmlElement("specSet")] PropertyFilterSpec[] specSet) {
            object[] results = this.Invoke("RetrieveProperties", new object[] {
                        _this,
                        specSet});
            return ((ObjectContent[])(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference CreateFilter([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, PropertyFilterSpec spec, bool partialUpdates) {
            object[] results = this.Invoke("CreateFilter", new object[] {
                        _this,
                        spec,
                        partialUpdates});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void DestroyPropertyFilter([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this) {
            this.Invoke("DestroyPropertyFilter", new object[] {
                        _this});
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public UpdateSet WaitForUpdates([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, string version) {
            object[] results = this.Invoke("WaitForUpdates", new object[] {
                        _this,
                        version});
            return ((UpdateSet)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference CreateContainerView([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, ManagedObjectReference container, [XmlElement("type")] string[] type, bool recursive) {
            object[] results = this.Invoke("CreateContainerView", new object[] {
                        _this,
                        container,
                        type,
                        recursive});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference CreateSnapshot_Task([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, string name, string description, bool memory, bool quiesce) {
            object[] results = this.Invoke("CreateSnapshot_Task", new object[] {
                        _this,
                        name,
                        description,
                        memory,
                        quiesce});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference RemoveSnapshot_Task([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, bool removeChildren, bool consolidate, [XmlIgnore()] bool consolidateSpecified) {
            object[] results = this.Invoke("RemoveSnapshot_Task", new object[] {
                        _this,
                        removeChildren,
                        consolidate,
                        consolidateSpecified});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference RevertToSnapshot_Task([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, ManagedObjectReference host, bool suppressPowerOn, [XmlIgnore()] bool suppressPowerOnSpecified) {
            object[] results = this.Invoke("RevertToSnapshot_Task", new object[] {
                        _this,
                        host,
                        suppressPowerOn,
                        suppressPowerOnSpecified});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference PowerOnVM_Task([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, ManagedObjectReference host) {
            object[] results = this.Invoke("PowerOnVM_Task", new object[] {
                        _this,
                        host});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference PowerOffVM_Task([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this) {
            object[] results = this.Invoke("PowerOffVM_Task", new object[] {
                        _this});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference SuspendVM_Task([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this) {
            object[] results = this.Invoke("SuspendVM_Task", new object[] {
                        _this});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void ShutdownGuest([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this) {
            this.Invoke("ShutdownGuest", new object[] {
                        _this});
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void UnregisterVM([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this) {
            this.Invoke("UnregisterVM", new object[] {
                        _this});
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference Destroy_Task([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this) {
            object[] results = this.Invoke("Destroy_Task", new object[] {
                        _this});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference UnregisterAndDestroy_Task([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this) {
            object[] results = this.Invoke("UnregisterAndDestroy_Task", new object[] {
                        _this});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference RelocateVM_Task([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, VirtualMachineRelocateSpec spec, VirtualMachineMovePriority priority, [XmlIgnore()] bool prioritySpecified) {
            object[] results = this.Invoke("RelocateVM_Task", new object[] {
                        _this,
                        spec,
                        priority,
                        prioritySpecified});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference CloneVM_Task([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, ManagedObjectReference folder, string name, VirtualMachineCloneSpec spec) {
            object[] results = this.Invoke("CloneVM_Task", new object[] {
                        _this,
                        folder,
                        name,
                        spec});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference ReconfigVM_Task([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, VirtualMachineConfigSpec spec) {
            object[] results = this.Invoke("ReconfigVM_Task", new object[] {
                        _this,
                        spec});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference CreateVM_Task([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, VirtualMachineConfigSpec config, ManagedObjectReference pool, ManagedObjectReference host) {
            object[] results = this.Invoke("CreateVM_Task", new object[] {
                        _this,
                        config,
                        pool,
                        host});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference RegisterVM_Task([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, string path, string name, bool asTemplate, ManagedObjectReference pool, ManagedObjectReference host) {
            object[] results = this.Invoke("RegisterVM_Task", new object[] {
                        _this,
                        path,
                        name,
                        asTemplate,
                        pool,
                        host});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference CreateVirtualDisk_Task([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, string name, ManagedObjectReference datacenter, VirtualDiskSpec spec) {
            object[] results = this.Invoke("CreateVirtualDisk_Task", new object[] {
                        _this,
                        name,
                        datacenter,
                        spec});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public VirtualMachineConfigOption QueryConfigOption([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, string key, ManagedObjectReference host) {
            object[] results = this.Invoke("QueryConfigOption", new object[] {
                        _this,
                        key,
                        host});
            return ((VirtualMachineConfigOption)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ConfigTarget QueryConfigTarget([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, ManagedObjectReference host) {
            object[] results = this.Invoke("QueryConfigTarget", new object[] {
                        _this,
                        host});
            return ((ConfigTarget)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public DiskChangeInfo QueryChangedDiskAreas([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, ManagedObjectReference snapshot, int deviceKey, long startOffset, string changeId) {
            object[] results = this.Invoke("QueryChangedDiskAreas", new object[] {
                        _this,
                        snapshot,
                        deviceKey,
                        startOffset,
                        changeId});
            return ((DiskChangeInfo)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void RefreshStorageInfo([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this) {
            this.Invoke("RefreshStorageInfo", new object[] {
                        _this});
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void RefreshDatastoreStorageInfo([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this) {
            this.Invoke("RefreshDatastoreStorageInfo", new object[] {
                        _this});
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference SearchDatastore_Task([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, string datastorePath, HostDatastoreBrowserSearchSpec searchSpec) {
            object[] results = this.Invoke("SearchDatastore_Task", new object[] {
                        _this,
                        datastorePath,
                        searchSpec});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference SearchDatastoreSubFolders_Task([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, string datastorePath, HostDatastoreBrowserSearchSpec searchSpec) {
            object[] results = this.Invoke("SearchDatastoreSubFolders_Task", new object[] {
                        _this,
                        datastorePath,
                        searchSpec});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference CreateNasDatastore([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, HostNasVolumeSpec spec) {
            object[] results = this.Invoke("CreateNasDatastore", new object[] {
                        _this,
                        spec});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public ManagedObjectReference CreateVmfsDatastore([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, VmfsDatastoreCreateSpec spec) {
            object[] results = this.Invoke("CreateVmfsDatastore", new object[] {
                        _this,
                        spec});
            return ((ManagedObjectReference)(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public VmfsDatastoreOption[] QueryVmfsDatastoreCreateOptions([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, string devicePath, int vmfsMajorVersion, [XmlIgnore()] bool vmfsMajorVersionSpecified) {
            object[] results = this.Invoke("QueryVmfsDatastoreCreateOptions", new object[] {
                        _this,
                        devicePath,
                        vmfsMajorVersion,
                        vmfsMajorVersionSpecified});
            return ((VmfsDatastoreOption[])(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public HostScsiDisk[] QueryAvailableDisksForVmfs([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, ManagedObjectReference datastore) {
            object[] results = this.Invoke("QueryAvailableDisksForVmfs", new object[] {
                        _this,
                        datastore});
            return ((HostScsiDisk[])(results[0]));
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void RemoveDatastore([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, ManagedObjectReference datastore) {
            this.Invoke("RemoveDatastore", new object[] {
                        _this,
                        datastore});
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void RescanVmfs([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this) {
            this.Invoke("RescanVmfs", new object[] {
                        _this});
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void RescanHba([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, string hbaDevice) {
            this.Invoke("RescanHba", new object[] {
                        _this,
                        hbaDevice});
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void MountVmfsVolume([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, string vmfsUuid) {
            this.Invoke("MountVmfsVolume", new object[] {
                        _this,
                        vmfsUuid});
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void UnmountVmfsVolume([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, string vmfsUuid) {
            this.Invoke("UnmountVmfsVolume", new object[] {
                        _this,
                        vmfsUuid});
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void AddInternetScsiStaticTargets([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, string iScsiHbaDevice, [XmlElement("targets")] HostInternetScsiHbaStaticTarget[] targets) {
            this.Invoke("AddInternetScsiStaticTargets", new object[] {
                        _this,
                        iScsiHbaDevice,
                        targets});
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void RemoveInternetScsiStaticTargets([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, string iScsiHbaDevice, [XmlElement("targets")] HostInternetScsiHbaStaticTarget[] targets) {
            this.Invoke("RemoveInternetScsiStaticTargets", new object[] {
                        _this,
                        iScsiHbaDevice,
                        targets});
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void RegisterExtension([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, Extension extension) {
            this.Invoke("RegisterExtension", new object[] {
                        _this,
                        extension});
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void UpdateExtension([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, Extension extension) {
            this.Invoke("UpdateExtension", new object[] {
                        _this,
                        extension});
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void UnregisterExtension([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, string extensionKey) {
            this.Invoke("UnregisterExtension", new object[] {
                        _this,
                        extensionKey});
        }
        
        /// <remarks/>
        [SoapDocumentMethod("urn:vim25/5.0", RequestNamespace = "urn:vim25", ResponseNamespace = "urn:vim25", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement("returnval")]
        public Extension FindExtension([XmlElement(Namespace = "urn:vim25")] ManagedObjectReference _this, string extensionKey) {
            object[] results = this.Invoke("FindExtension", new object[] {
                        _this,
                        extensionKey});
            return ((Extension)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void QueryVirtualDiskGeometryCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void RefreshStorageInfoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void CreateSnapshot_TaskCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void RevertToCurrentSnapshot_TaskCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void RemoveAllSnapshots_TaskCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void ConsolidateVMDisks_TaskCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void EstimateStorageForConsolidateSnapshots_TaskCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void ReconfigVM_TaskCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void UpgradeVM_TaskCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void ExtractOvfEnvironmentCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void PowerOnVM_TaskCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void PowerOffVM_TaskCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void SuspendVM_TaskCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void ResetVM_TaskCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void ShutdownGuestCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void RebootGuestCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void StandbyGuestCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void AnswerVMCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void CustomizeVM_TaskCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void CheckCustomizationSpecCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void MigrateVM_TaskCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void RelocateVM_TaskCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void CloneVM_TaskCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void ExportVmCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void MarkAsTemplateCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void MarkAsVirtualMachineCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void UnregisterVMCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void RefreshCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void UpdatePassthruConfigCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void ConfigurePowerPolicyCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void UpdateServicePolicyCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void StartServiceCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void StopServiceCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void RestartServiceCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void UninstallServiceCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void RefreshServicesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void ReconfigureSnmpAgentCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void SendTestNotificationCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void RetrieveDiskPartitionInfoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void ComputeDiskPartitionInfoCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void ComputeDiskPartitionInfoForResizeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void UpdateDiskPartitionsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void FormatVmfsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void MountVmfsVolumeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void UnmountVmfsVolumeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void DeleteVmfsVolumeStateCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void RescanVmfsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void AttachVmfsExtentCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void ExpandVmfsExtentCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void UpgradeVmfsCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void UpgradeVmLayoutCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void QueryUnresolvedVmfsVolumeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void ResolveMultipleUnresolvedVmfsVolumesCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCode("wsdl", "4.0.30319.1")]
    public delegate void UnmountForceMountedVmfsVolumeCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
