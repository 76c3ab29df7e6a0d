using System;
using System.Collections.Generic;
using System.Drawing;

namespace AlnoLix.Admin.SnapIn.Shared
{
    /// <summary>
    /// An administration extension: the utility node adds one console node for each exported type
    /// that implements it (see UtilityNode.CreateAdminExtensionNodes and AdminExtensionNode).
    /// </summary>
    public interface IAdminExtension
    {
        Icon LargeIcon { get; }
        Icon SmallIcon { get; }
        string Name { get; }
        string Text { get; }
        /// <summary>The result pane control the node shows.</summary>
        Type UserControlType { get; }
        /// <summary>Command id and text of each context menu item; int.MaxValue is a separator.</summary>
        List<KeyValuePair<int, string>> ContextMenu { get; }
        bool OnCommand(int cmdId);
        void OnSelect();
        void OnDeselect();
    }

    /// <summary>
    /// A result pane control of an extension that is told when its node is shown and hidden.
    /// </summary>
    public interface IAdminExtensionUserControl
    {
        void OnShow();
        void OnHide();
    }
}
