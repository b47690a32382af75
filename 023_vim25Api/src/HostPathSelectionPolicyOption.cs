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
    public class HostPathSelectionPolicyOption : DynamicData {
        
        private ElementDescription policyField;
        
        public ElementDescription policy {
            get {
                return this.policyField;
            }
            set {
                this.policyField = value;
            }
        }
    }
}
