/*
 * Defines a SOAP client whose one call, UserRequest4, sends a byte array and returns the byte
 * array the service replies with. Both arrays travel base64-encoded inside the XML body. Alongside
 * it are one completion-handler delegate and one event-args class for each of seven operation
 * names. Each args class passes the error, cancel flag and user state of a completed call to
 * AsyncCompletedEventArgs and keeps its raw results array. Only UserRequest4CompletedEventArgs
 * exposes a Result, which checks for failure before unwrapping the first element.
 */
namespace BraleMex.ObvenixPayCustomer {

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void HelloWorldCompletedEventHandler(object sender, HelloWorldCompletedEventArgs e);

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void UserRequestCompletedEventHandler(object sender, UserRequestCompletedEventArgs e);

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void UserRequest2CompletedEventHandler(object sender, UserRequest2CompletedEventArgs e);

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void UserRequest3CompletedEventHandler(object sender, UserRequest3CompletedEventArgs e);

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void UserRequest4CompletedEventHandler(object sender, UserRequest4CompletedEventArgs e);

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void UserRequest5CompletedEventHandler(object sender, UserRequest5CompletedEventArgs e);

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    public delegate void SysdateCompletedEventHandler(object sender, SysdateCompletedEventArgs e);

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Web.Services.WebServiceBindingAttribute(Name="CustomerSoap", Namespace="http://tempuri.org/")]
    public partial class Customer : global::System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <remarks/>
        public Customer() {
        }

        /// <remarks/>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UserRequest4", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: global::System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] UserRequest4([global::System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")] byte[] request) {
            // Invoke sends the operation name and the arguments as one SOAP request and blocks
            // until the reply arrives. The array's order must match the message's parameter order.
            // A SOAP fault from the service surfaces here as an exception, so the return below
            // never runs in that case.
            object[] results = this.Invoke("UserRequest4", new object[] {
                        request});
            // Element 0 of the reply holds the returned byte array. The cast keeps null as null
            // and throws InvalidCastException if the element has any other type.
            return ((byte[])(results[0]));
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class HelloWorldCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        /// <summary>
        /// The constructor is internal, so only code in this assembly can create these args.
        /// exception, cancelled and userState go to AsyncCompletedEventArgs, which exposes them as
        /// Error, Cancelled and UserState.
        /// </summary>
        internal HelloWorldCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            // Stores the caller's array reference itself, not a copy, so later writes to that
            // array are visible through this field.
            this.results = results;
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UserRequestCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        /// <summary>
        /// Has the same shape as the HelloWorld args: the base class keeps the outcome, and this
        /// class keeps the raw results.
        /// </summary>
        internal UserRequestCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UserRequest2CompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        /// <summary>
        /// Takes the completed call's outcome; the base constructor runs before the results array
        /// is stored.
        /// </summary>
        internal UserRequest2CompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UserRequest3CompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        /// <summary>
        /// The outcome is fixed at construction; the base class offers no way to change Error or
        /// Cancelled later.
        /// </summary>
        internal UserRequest3CompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UserRequest4CompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {

        /// <summary>
        /// Set once by the constructor; the Result property below reads its element 0.
        /// </summary>
        private object[] results;

        /// <summary>
        /// Any thread that completes the call can build these args. Result then enforces that the
        /// call succeeded.
        /// </summary>
        internal UserRequest4CompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        /// <remarks/>
        public byte[] Result {
            // Reading Result after a failed or cancelled call throws instead of returning data.
            get {
                // Throws TargetInvocationException wrapping Error when the call failed, or
                // InvalidOperationException when it was cancelled. Only a successful call gets
                // past this line.
                this.RaiseExceptionIfNecessary();
                // Element 0 is the byte array reply. If the constructor received a null array,
                // this line throws NullReferenceException.
                return ((byte[])(this.results[0]));
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UserRequest5CompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        /// <summary>
        /// Records the outcome the same way as the other args classes, with no typed accessor over
        /// the results.
        /// </summary>
        internal UserRequest5CompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9032.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SysdateCompletedEventArgs : global::System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        /// <summary>
        /// Keeps the results array for the Sysdate name alongside the base class's error, cancel
        /// flag and state.
        /// </summary>
        internal SysdateCompletedEventArgs(object[] results, global::System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }
    }
}
