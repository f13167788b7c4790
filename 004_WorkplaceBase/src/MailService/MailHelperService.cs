namespace Workplace.Base.MailService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1433")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="MailSoapBinding", Namespace="http://mail.base.workplace/")]
    public partial class MailHelperService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://mail.base.workplace/", ResponseNamespace="http://mail.base.workplace/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool test() {
            object[] results = this.Invoke("test", new object[0]);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://mail.base.workplace/", ResponseNamespace="http://mail.base.workplace/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string selectWorkplaceLocationForPublication(string[] subjects) {
            object[] results = this.Invoke("selectWorkplaceLocationForPublication", new object[] {
                        subjects});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://mail.base.workplace/", ResponseNamespace="http://mail.base.workplace/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PublishResult publishWorkplaceFiles(string[] fileNames, string[] filePaths, string id) {
            object[] results = this.Invoke("publishWorkplaceFiles", new object[] {
                        fileNames,
                        filePaths,
                        id});
            return ((PublishResult)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://mail.base.workplace/", ResponseNamespace="http://mail.base.workplace/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DownloadResult downloadWorkplaceFilesToAttach() {
            object[] results = this.Invoke("downloadWorkplaceFilesToAttach", new object[0]);
            return ((DownloadResult)(results[0]));
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.1433")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://mail.base.workplace/")]
    public partial class PublishResult {
        
        private bool failureField;
        
        private bool[] skippedField;
        
        private string workspaceNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool failure {
            get {
                return this.failureField;
            }
            set {
                this.failureField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("skipped", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool[] skipped {
            get {
                return this.skippedField;
            }
            set {
                this.skippedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string workspaceName {
            get {
                return this.workspaceNameField;
            }
            set {
                this.workspaceNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.1433")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://mail.base.workplace/")]
    public partial class DownloadResult {
        
        private string[] fileNamesField;
        
        private string[] filePathsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("fileNames", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] fileNames {
            get {
                return this.fileNamesField;
            }
            set {
                this.fileNamesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("filePaths", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] filePaths {
            get {
                return this.filePathsField;
            }
            set {
                this.filePathsField = value;
            }
        }
    }
}
