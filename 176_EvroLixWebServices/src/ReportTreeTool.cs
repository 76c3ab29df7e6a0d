/*
 * Fills a Syncfusion TreeView from the session's LodReportTree and keeps its text in the current
 * report language. The static constructor builds five shared looks, and ApplyDefaultLooks
 * registers them with a view so that node Look IDs resolve. The Load overloads and LoadChildren
 * feed data nodes through LoadSubNodes, which calls SetupNode for each new view node and then runs
 * an optional callback. SetupNode saves the data node's Texts in Value. UpdateReportTreeLanguage
 * later reads those texts to re-localize every node when the connector's report language differs
 * from the one recorded in the Language attribute.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using EvroLix.WebServices.Phoenix;
using Syncfusion.Web.UI.WebControls.Tools;
using System.Globalization;

namespace EvroLix.WebServices
{
    /// <summary>
    /// This static class provides last but not least an easy way
    /// to manipulate with the report tree shown at the top level
    /// on the left side of every webpage.
    /// </summary>
    public static class ReportTreeTool
    {

        /// <summary>
        /// Optional hook that runs on each view node after its own children have been added, with
        /// the data node it came from.
        /// </summary>
        public delegate void CustomizeNode(TreeViewNode node, LodReportTree.Node data);


        /// <summary>
        /// The looks are static, so they are built once and every TreeView shares the same
        /// instances.
        /// </summary>
        static ReportTreeTool()
        {
            _lookFolder = new TreeViewItemLook();
            _lookFolder.ID = "Folder";
            _lookFolder.StateDataDefault.LeftImageURL = "~/img/FolderClosed_16.gif";
            _lookFolder.StateDataExpanded.LeftImageURL = "~/img/FolderOpened_16.gif";

            _lookReport = new TreeViewItemLook();
            _lookReport.ID = "Report";
            _lookReport.StateDataDefault.LeftImageURL = "~/img/report_16.gif";

            _lookReportLink = new TreeViewItemLook();
            _lookReportLink.ID = "ReportLink";
            _lookReportLink.StateDataDefault.LeftImageURL = "~/img/ReportLink_16.gif";
            
            _lookSnapshot = new TreeViewItemLook();
            _lookSnapshot.ID = "Snapshot";
            _lookSnapshot.StateDataDefault.LeftImageURL = "~/img/ReportSnapshot_16.gif";
            
            _lookRoot = new TreeViewItemLook();
            _lookRoot.ID = "Root";
            _lookRoot.StateDataDefault.LeftImageURL = "~/img/server_16.gif";
        }


        /// <summary>
        /// Copies one data node onto a view node. A type outside the five cases leaves Look
        /// unchanged. For example, a folder with Children null ends up collapsed, selectable and
        /// ServerSide, while a folder with an empty list ends up collapsed, not selectable and
        /// ClientSide.
        /// </summary>
        private static void SetupNode(TreeViewNode node, LodReportTree.Node data)
        {
            switch (data.Type)
            {
                case LodReportTree.Node.NodeType.Folder:
                    node.Look = LookFolder.ID;
                    break;
                case LodReportTree.Node.NodeType.Report:
                    node.Look = LookReport.ID;
                    break;
                case LodReportTree.Node.NodeType.Link:
                    node.Look = LookReportLink.ID;
                    break;
                case LodReportTree.Node.NodeType.Repository:
                    node.Look = LookRoot.ID;
                    break;
                case LodReportTree.Node.NodeType.Snapshot:
                    node.Look = LookSnapshot.ID;
                    break;
            }

            CultureInfo reportLanguage = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.ReportLanguage;

            // With a report language set, the text is picked from data.Texts for its IETF tag;
            // otherwise the single Text value is used.
            if (reportLanguage != null) 
                node.Text = LodReportTree.Node.GetLocalizedText(reportLanguage.IetfLanguageTag, data.Texts);
            else 
                node.Text = data.Text;

            if (!string.IsNullOrEmpty(data.Description))
                node.ToolTip = data.Description;
            else
                node.ToolTip = node.Text;
            
            node.ID = data.ID;
            // Value keeps the raw Texts, which SetNodeText later localizes again.
            node.Value = data.Texts;
            node.Expanded = (data.Children != null && data.Children.Count > 0);
            node.Selectable = (data.Children == null);

            if (data.Children != null)
                node.ExpandMode = TreeViewNodeExpandMode.ClientSide;
            else
                node.ExpandMode = TreeViewNodeExpandMode.ServerSide;
        }


        /// <summary>
        /// Contains checks by ID, so repeated calls add each look only once.
        /// </summary>
        public static void ApplyDefaultLooks(TreeView t)
        {
            if (!t.ItemLooks.Contains(LookRoot.ID)) t.ItemLooks.Add(LookRoot);
            if (!t.ItemLooks.Contains(LookReport.ID)) t.ItemLooks.Add(LookReport);
            if (!t.ItemLooks.Contains(LookReportLink.ID)) t.ItemLooks.Add(LookReportLink);
            if (!t.ItemLooks.Contains(LookFolder.ID)) t.ItemLooks.Add(LookFolder);
            if (!t.ItemLooks.Contains(LookSnapshot.ID)) t.ItemLooks.Add(LookSnapshot);
            
        }

        public static TreeViewItemLook LookRoot
        {
            get { return _lookRoot; }
        }

        public static TreeViewItemLook LookReport
        {
            get { return _lookReport; }
        }

        public static TreeViewItemLook LookReportLink
        {
            get { return _lookReportLink; }
        }

        public static TreeViewItemLook LookFolder
        {
            get { return _lookFolder; }
        }

        /// <summary>
        /// Attribute storing the language for which the Report Tree has been loaded.
        /// </summary>
        public const string LANGUAGE_ATTRIBUTE = "Language";


        public static TreeViewItemLook LookSnapshot
        {
            get { return _lookSnapshot; }
        }

        /// <summary>
        /// With an empty view, records the language and adds the children of the root's first child
        /// as top-level items. Otherwise it walks up from the loaded node's parent to the first
        /// ancestor already in the view and adds that ancestor's loaded subtree under it. The
        /// guid's own node is never looked up in the view. If no ancestor is found, nothing is
        /// added.
        /// </summary>
        public static void Load(TreeView reportTree, string guid, CustomizeNode cbCustomizeNode)
        {
            LodReportTree tree = TORVODEXSessionVariables.Instance.LodReportTree;
            LodReportTree.Node data = tree.Load(guid);

            // If the tree is still empty, load its top level.
            if (reportTree.Items.Count == 0)
            {
                CultureInfo reportLanguage = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.ReportLanguage;
                if (reportLanguage != null) 
                    reportTree.Attributes[LANGUAGE_ATTRIBUTE] = reportLanguage.IetfLanguageTag;

                // This assumes the root has at least one child; an empty Root.Children list throws
                // ArgumentOutOfRangeException.
                Load(reportTree, tree.Root.Children[0].Children, cbCustomizeNode);
            }
            else
            {
                // Otherwise descend the load path from the hierarchically top most node we want up to the last node ID
                // loading all folder levels. Fortunately we have stored the immediate parent with each root node

                while (data != null)
                {
                    data = data.Parent;

                    if (data != null)
                    {
                        TreeViewNode node = reportTree.FindNode(data.ID);

                        if (node != null)
                        {
                            // LoadSubNodes sees matching IDs and reuses this view node, so the
                            // ancestor's children go straight under it.
                            LoadSubNodes(node, data, cbCustomizeNode);
                            break;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Expands one view node on demand. An empty guid or an empty ID means the top-level root.
        /// Any other ID is found or loaded as a folder before its children are added. An
        /// InvalidOperationException writes an error text into the node, and any other exception is
        /// ignored. In every case the node ends up expanded with ServerSide mode.
        /// </summary>
        public static void LoadChildren(TreeViewNode node, CustomizeNode cbCustomizeNode)
        {
            LodReportTree tree = TORVODEXSessionVariables.Instance.LodReportTree;

            // Top-level root is an empty guid
            if (node.ID == Guid.Empty.ToString() || string.IsNullOrEmpty(node.ID))
            {
                tree.Load(2);
                LoadSubNodes(node, tree.Root.Children, cbCustomizeNode);
            }
            else
            {	
                try
                {
                    LodReportTree.Node loadedNode = tree.FindOrLoadFolder(node.ID);

                    tree.Load(loadedNode, false);
                    LoadSubNodes(node, loadedNode, cbCustomizeNode);
                    
                }
                catch (InvalidOperationException)
                {
                    node.Text = "Loading...Error..!Sessiontimeout!";
                }
                catch (Exception)
                {
                }
            }

            node.Expanded = true;
            node.ExpandMode = TreeViewNodeExpandMode.ServerSide;            

        }

        public static void Load(TreeView reportTree, LodReportTree.Node data, CustomizeNode cbSetupNode)
        {
            // The language is recorded only while the view is still empty, that is, for the first
            // top-level node.
            TreeViewNode node = new TreeViewNode();

            SetupNode(node, data);
            if (reportTree.Items.Count == 0)
            {
                CultureInfo reportLanguage = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.ReportLanguage;
                if (reportLanguage != null) 
                    reportTree.Attributes[LANGUAGE_ATTRIBUTE] = reportLanguage.IetfLanguageTag;
            }
            reportTree.Items.Add(node);
            if (data.Children != null && data.Children.Count > 0)
                LoadSubNodes(node, data.Children, cbSetupNode);

            // The callback runs after the subtree is built, so it sees the node together with its
            // children.
            if (cbSetupNode != null) 
                cbSetupNode(node, data);
            
        }

        /// <summary>
        /// Each data node becomes a separate top-level item with its subtree.
        /// </summary>
        public static void Load(TreeView reportTree, List<LodReportTree.Node> data, CustomizeNode cbSetupNode)
        {
            foreach (LodReportTree.Node node in data)
                Load(reportTree, node, cbSetupNode);
        }

        /// <summary>
        /// The IDs are compared ignoring case. When the data node is the parent view node itself,
        /// for example parent "abc" and data "ABC", no duplicate child is made and the children
        /// attach directly to the parent.
        /// </summary>
        private static void LoadSubNodes(TreeViewNode parent, LodReportTree.Node node, CustomizeNode cbSetupNode)
        {
            TreeViewNode child = null;
            if (string.Compare(parent.ID, node.ID, true) != 0)
            {
                child = new TreeViewNode();
                SetupNode(child, node);
                parent.Items.Add(child);
            }
            else
                child = parent;

            if (node.Children != null && node.Children.Count > 0)
                LoadSubNodes(child, node.Children, cbSetupNode);

            if (cbSetupNode != null) 
                cbSetupNode(child, node);
            
        }

        private static void LoadSubNodes(TreeViewNode parent, List<LodReportTree.Node> collection, CustomizeNode cbSetupNode)
        {
            foreach (LodReportTree.Node node in collection)
                LoadSubNodes(parent, node, cbSetupNode);
            
        }

        public static void SetNodeText(string language, TreeView reportTree)
        {
            SetNodeText(language, reportTree.Items);
        }

        /// <summary>
        /// For HTML text, everything up to the first "&gt;" is kept and the rest becomes the
        /// localized text plus "&lt;/a&gt;". So "&lt;a href='x'&gt;Alt&lt;/a&gt;" becomes "&lt;a
        /// href='x'&gt;" followed by the new text and "&lt;/a&gt;". With no "&gt;", i is -1, the
        /// kept prefix is empty, and the result is the text followed by "&lt;/a&gt;". The method
        /// then recurses into the children.
        /// </summary>
        private static void SetNodeText(string language, TreeViewNode node)
        {
            if (node.IsTextHtml)
            {
                string s = node.Text;
                int i = s.IndexOf(">");
                node.Text = s.Substring(0, i + 1) + LodReportTree.Node.GetLocalizedText(language, node.Value) + "</a>";
            }
            else
                node.Text = LodReportTree.Node.GetLocalizedText(language, node.Value);
            
            node.ToolTip = node.ToolTip;
            SetNodeText(language, node.Items);
        }

        private static void SetNodeText(string language, TreeViewItemCollection nodes)
        {
            foreach (TreeViewNode node in nodes)
                SetNodeText(language, node);
        }

        /// <summary>
        /// Retranslates only when a report language is set, a language was recorded, and the two
        /// differ ignoring case. For example, recorded "de-DE" and current "en-US" rewrite every
        /// node and store "en-US". A tree loaded without a language has no attribute and is never
        /// changed.
        /// </summary>
        public static void UpdateReportTreeLanguage(TreeView reportTree)
        {
            string loadedLanguage = reportTree.Attributes[LANGUAGE_ATTRIBUTE];

            CultureInfo reportLanguage = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.ReportLanguage;

            if (reportLanguage != null)
            {
                if (!string.IsNullOrEmpty(loadedLanguage) && string.Compare(reportLanguage.IetfLanguageTag, loadedLanguage, true) != 0)
                 {
                        SetNodeText(reportLanguage.IetfLanguageTag, reportTree);
                        reportTree.Attributes[LANGUAGE_ATTRIBUTE] = reportLanguage.IetfLanguageTag;
                 }
            }
        }
        
        #region Local Data

        /// <summary>
        /// Assigned only in the static constructor and exposed through the Look properties.
        /// </summary>
        private static TreeViewItemLook _lookFolder;
        private static TreeViewItemLook _lookReport;
        private static TreeViewItemLook _lookReportLink;
        private static TreeViewItemLook _lookRoot;
        private static TreeViewItemLook _lookSnapshot;
        #endregion 
    }
}
