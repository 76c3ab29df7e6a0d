/*
 * A read-only IDataObject over a list of tree nodes. It answers six format names, each mapped by
 * position to an interface type. GetData(string) finds the type for a name, then GetData(Type)
 * looks at the first node's interface. It returns either all nodes copied into a typed array or
 * just the first node. Every SetData overload ignores its input. The list must hold at least one
 * node, because the Type-based methods read nodes[0].
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;

namespace QuaneRaControls.DataObject;

internal class TreeNodeDataObject : IDataObject
{
    /// <summary>
    /// Each name pairs by index with SupportedTypes, so both arrays must keep the same order and
    /// length.
    /// </summary>
    readonly string[] SupportedFormats = ["QuaneRaControls.ITreeNode[]", "QuaneRaControls.ITreeNode"
        , "QuaneRaControls.ITreeNodeExt[]", "QuaneRaControls.ITreeNodeExt"
        , "QuaneRaControls.ITreeNodeExt2[]", "QuaneRaControls.ITreeNodeExt2"];

    readonly Type[] SupportedTypes = [typeof(ITreeNode[]), typeof(ITreeNode)
        , typeof(ITreeNodeExt[]), typeof(ITreeNodeExt)
        , typeof(ITreeNodeExt2[]), typeof(ITreeNodeExt2)];

    readonly ArrayList nodes;

    public TreeNodeDataObject(ArrayList nodes)
    {
        this.nodes = nodes;
    }

    #region IDataObject Members

    public object GetData(string format, bool autoConvert)
    {
        return GetData(format);
    }

    /// <summary>
    /// Compares names exactly and case-sensitively. A name that is not in the list returns null.
    /// </summary>
    public object GetData(string format)
    {
        object ret = null;
        for (int i = 0; i < SupportedFormats.Length; ++i)
        {
            if (String.Compare(SupportedFormats[i], format) == 0)
            {
                ret = GetData(SupportedTypes[i]);
                break;
            }
        }
        return ret;
    }

    public object GetData(Type format)
    {
        object ret = null;
        // Only the first node decides the branch. CopyTo into a typed array needs every node in
        // the list to implement that interface.
        object node = nodes[0];
        // The most derived interface is tested first; a less derived format requested for such a
        // node falls through to the matching base interface.
        if (node is ITreeNodeExt2)
        {
            if (format == typeof(ITreeNodeExt2[]))
            {
                // The array matches the node count. For example, three dragged ITreeNodeExt2 nodes
                // give an ITreeNodeExt2[3].
                ITreeNodeExt2[] items = new ITreeNodeExt2[nodes.Count];
                nodes.CopyTo(items);
                ret = items;
            }
            else if (format == typeof(ITreeNodeExt2))
            {
                // Single-node formats return only the first node, even when several are held.
                ret = nodes[0];
            }
        }
        if (ret == null && node is ITreeNodeExt)
        {
            if (format == typeof(ITreeNodeExt[]))
            {
                ITreeNodeExt[] items = new ITreeNodeExt[nodes.Count];
                nodes.CopyTo(items);
                ret = items;
            }
            else if (format == typeof(ITreeNodeExt))
            {
                ret = nodes[0];
            }
        }
        if (ret == null && node is ITreeNode)
        {
            if (format == typeof(ITreeNode[]))
            {
                ITreeNode[] items = new ITreeNode[nodes.Count];
                nodes.CopyTo(items);
                ret = items;
            }
            else if (format == typeof(ITreeNode))
            {
                ret = nodes[0];
            }
        }
        return ret;
    }

    public bool GetDataPresent(string format, bool autoConvert)
    {
        return GetDataPresent(format);
    }

    public bool GetDataPresent(string format)
    {
        // Checks only the name against the list and does not look at the nodes, unlike the Type
        // overload.
        return SupportedFormats.Any(f => object.Equals(f, format));
    }

    public bool GetDataPresent(Type format)
    {
        bool ret = false;
        // Returns true only when the first node implements the requested interface and the format
        // is that interface or its array. ITreeNode is tested first here, the reverse of the order
        // GetData uses.
        if ((nodes[0] is ITreeNode) && ((format == typeof(ITreeNode[])) || (format == typeof(ITreeNode))))
        {
            ret = true;
        }
        else if ((nodes[0] is ITreeNodeExt) && ((format == typeof(ITreeNodeExt[])) || (format == typeof(ITreeNodeExt))))
        {
            ret = true;
        }
        else if ((nodes[0] is ITreeNodeExt2) && ((format == typeof(ITreeNodeExt2[])) || (format == typeof(ITreeNodeExt2))))
        {
            ret = true;
        }
        return ret;
    }

    public string[] GetFormats(bool autoConvert)
    {
        // Returns the shared array itself whatever autoConvert is, so changes made by a caller
        // affect this object.
        return SupportedFormats;
    }

    public string[] GetFormats()
    {
        return SupportedFormats;
    }

    public void SetData(string format, bool autoConvert, object data)
    {
        //not supported
    }

    public void SetData(string format, object data)
    {
        //not supported
    }

    public void SetData(Type format, object data)
    {
        //not supported
    }

    public void SetData(object data)
    {
        //not supported
    }

    #endregion
}
