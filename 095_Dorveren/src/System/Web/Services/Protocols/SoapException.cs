namespace System.Web.Services.Protocols {
    using System;
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// Custom exception thrown by Clients.
    /// </summary>
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public class SoapException : System.SystemException {
        public SoapException(System.Runtime.Serialization.SerializationInfo info, StreamingContext context) : 
                base(info, context) {
        }
    }
}
