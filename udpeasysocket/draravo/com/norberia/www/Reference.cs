/*
 * Calls a remote SOAP operation, Validate, with an email and password, and returns a
 * ValidationResult holding a day count and a message. The blocking call and the Begin/End pair
 * both name the operation "Validate" and pass the same two arguments through the inherited SOAP
 * client machinery, which serializes the request and deserializes the reply.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.Services.Description;
using System.ComponentModel;
namespace draravo.com.norberia.www {
    [System.Web.Services.WebServiceBindingAttribute(Name="ValidationSoap", Namespace="http://norberia.com")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Validation : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Only sets the default endpoint; a caller can assign Url again before any call to target
        /// another server.
        /// </summary>
        public Validation() {
            this.Url = "http://www.norberia.example/dyndnsnetreg/validation.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://norberia.com/Validate", RequestNamespace="http://norberia.com", ResponseNamespace="http://norberia.com", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ValidationResult Validate(string email, string password) {
            object[] results = this.Invoke("Validate", new object[] {
                        email,
                        password});
            // The inherited Invoke returns the reply's values in order, so element 0 is the
            // operation's return value.
            return ((ValidationResult)(results[0]));
        }
        
        public System.IAsyncResult BeginValidate(string email, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Validate", new object[] {
                        email,
                        password}, callback, asyncState);
        }
        
        /// <summary>
        /// asyncResult must be the object returned by BeginValidate, so the reply matches the right
        /// request.
        /// </summary>
        public ValidationResult EndValidate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ValidationResult)(results[0]));
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://norberia.com")]
    public class ValidationResult {
        /// <summary>
        /// The XmlSerializer fills these public fields from reply elements in the declared
        /// namespace.
        /// </summary>
        public int DaysLeft;
        
        public string Message;
    }
}
