/*
 * Describes a list or tree control that wraps a Windows Forms Control. It exposes caption,
 * selection, sorting and icon settings. A provider can add, remove and select nodes, and each node
 * can carry user data, a tooltip and an icon index.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalneZa.Repository.SsoApi {

    public interface ISsoProviderListControl {

        System.Windows.Forms.Control Control { get; }
        string Caption { get; set; }
        SelectionMode SelectionMode { get; set; }
        bool QuickSearch { get; set; }
        ImageList Icons { get; set; }
        bool SimpleMode { set; }
        bool Update { get; set; }
        bool Sorted { get; set; }

        int NodeCount { get; }
        IEnumerable<object> Nodes { get; }
        IEnumerable<object> Selection { get; }

        /// <summary>
        /// Every AddNode overload returns an int, the same type that idParent, RemoveNode and
        /// Select take as a node id.
        /// </summary>
        int AddNode(int idParent, string name);
        int AddNode(int idParent, string name, bool isParent);
        int AddNode(int idParent, string name, object userData);
        int AddNode(int idParent, string name, bool isParent, object userData);
        int AddNode(int idParent, string name, bool isParent, string tooltip, int icon, object userData);

        void RemoveNode(int id);
        void RemoveNode(object userData);
        void RemoveAll();

        bool SelectFirst();
        bool Select(int id);
    }
}
