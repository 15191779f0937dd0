#pragma warning disable 1591

namespace DRARORO.iLO.Communication.REST.DataFile {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Cmdlets {
        
        private CmdletData[] cmdletField;
        
        [System.Xml.Serialization.XmlElementAttribute("Cmdlet")]
        public CmdletData[] Cmdlet {
            get {
                return this.cmdletField;
            }
            set {
                this.cmdletField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class CmdletData {
        
        private CmdletMapper[] mapperField;
        
        private string shortNameField;
        
        private string responseTypeField;
        
        [System.Xml.Serialization.XmlElementAttribute("Mapper")]
        public CmdletMapper[] Mapper {
            get {
                return this.mapperField;
            }
            set {
                this.mapperField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ShortName {
            get {
                return this.shortNameField;
            }
            set {
                this.shortNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ResponseType {
            get {
                return this.responseTypeField;
            }
            set {
                this.responseTypeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class CmdletMapper {
        
        private CmdletMapperProperty[] propertyField;
        
        private string odataTypeField;
        
        private string supportedHttpMethodField;
        
        private string traversalPathField;
        
        private string traversalTypeField;
        
        private string jSONTypeField;
        
        private string iLOFirmwareVersionField;
        
        private string iLOGenerationField;

        [System.Xml.Serialization.XmlElementAttribute("Property")]
        public CmdletMapperProperty[] Property {
            get {
                return this.propertyField;
            }
            set {
                this.propertyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ODataType {
            get {
                return this.odataTypeField;
            }
            set {
                this.odataTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SupportedHttpMethod {
            get {
                return this.supportedHttpMethodField;
            }
            set {
                this.supportedHttpMethodField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TraversalPath {
            get {
                return this.traversalPathField;
            }
            set {
                this.traversalPathField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TraversalType {
            get {
                return this.traversalTypeField;
            }
            set {
                this.traversalTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string JSONType {
            get {
                return this.jSONTypeField;
            }
            set {
                this.jSONTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string iLOFirmwareVersion {
            get {
                return this.iLOFirmwareVersionField;
            }
            set {
                this.iLOFirmwareVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string iLOGeneration {
            get {
                return this.iLOGenerationField;
            }
            set {
                this.iLOGenerationField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class CmdletMapperProperty {
        
        private string nameField;
        
        private string rESTNameField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RESTName {
            get {
                return this.rESTNameField;
            }
            set {
                this.rESTNameField = value;
            }
        }
    }
}
