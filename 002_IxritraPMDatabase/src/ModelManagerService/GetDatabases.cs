using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Ixritra.PM.Database.ModelManagerService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void GetDatabasesCompletedEventHandler(object sender, GetDatabasesCompletedEventArgs e);
}
