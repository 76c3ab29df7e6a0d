using System.ComponentModel;
using System.Windows.Forms;

namespace QuaneRa.Designers {
    partial class ServerListProperties {

        private IContainer components;

        #region Component Designer generated code
        #endregion
    }
}
