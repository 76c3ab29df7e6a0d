/*
 * Builds the property grid entries for a list. When a designer asks a ListObjectWrapper for its
 * properties, GetProperties reads the wrapped list's type flags and returns nested descriptors,
 * each bound to that same list. A shared base supplies the category and description text. It also
 * decides, from the ContentPackage flag and the list's permission, whether the name and
 * description may be edited. Edits to those two are written straight to the list and saved with
 * Update, and every other descriptor is read-only. The MDX, query and definition descriptors also
 * return a CustomDataViewer, a modal dialog that shows the text but never changes the value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using Torvodex.Olap.ObjectModel;
using System.Windows.Forms;
using EltaNor.ObjectProperties.ListsProperties;
using QuaneRa.Executor.ListObjectModel;

namespace EltaNor.ObjectProperties.ListsProperties
{
    /// <summary>
    /// ListObjectWrapper names this converter in its TypeConverter attribute, so component-model
    /// property lookups for that type arrive here.
    /// </summary>
    class ListTypeConverter : TypeConverter
    {
        /// <summary>
        /// Returning true makes the property grid call GetProperties and show the wrapper as a set
        /// of separate descriptors.
        /// </summary>
        public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            return true;
        }

        #region GetProperties
        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributes)
        {
            // The wrapper is taken from context.Instance rather than from value, so a null context
            // fails before the check below.
            ListObjectWrapper olw = context.Instance as ListObjectWrapper;
            // Any instance that is not a ListObjectWrapper is rejected with NullReferenceException
            // rather than given an empty collection.
            if (olw == null)
            {
                throw new NullReferenceException();
            }

            List<PropertyDescriptor> lpds = new List<PropertyDescriptor>();

            //General
            lpds.Add(new ListNamePropertyDescriptor(olw.List));
            // Name, description, type and definition are added for every list; the descriptors
            // further down depend on the list's type flags.
            lpds.Add(new ListDescriptionPropertyDescriptor(olw.List));
            lpds.Add(new ListTypePropertyDescriptor(olw.List));

            //Advanced
            lpds.Add(new ListDefinitionPropertyDescriptor(olw.List));
            //query
            if (((olw.List.Type & Torvodex.Olap.ObjectModel.ListType.DataLink) == Torvodex.Olap.ObjectModel.ListType.DataLink) ||
                ((olw.List.Type & Torvodex.Olap.ObjectModel.ListType.Relational) == Torvodex.Olap.ObjectModel.ListType.Relational))
            {
                // Reached when the DataLink or Relational flag is set. GetQuery checks DataLink
                // first, so a list carrying both flags shows its data link query.
                lpds.Add(new ListQueryPropertyDescriptor(olw.List));
            }
            if ((olw.List.Type & Torvodex.Olap.ObjectModel.ListType.Server) == Torvodex.Olap.ObjectModel.ListType.Server)
            {
                // This descriptor takes the wrapper rather than the list because it subscribes to
                // the wrapper's Refresh event to clear its cached MDX.
                lpds.Add(new ListMdxPropertyDescriptor(olw));
            }
            if ((olw.List.Type & Torvodex.Olap.ObjectModel.ListType.ContentPackage) == Torvodex.Olap.ObjectModel.ListType.ContentPackage)
            {
                // These three read through GlobalList, which throws NotSupportedException when the
                // list does not implement IGlobalList.
                lpds.Add(new ContentStatePropertyDescriptor(olw.List));
                lpds.Add(new VersionPropertyDescriptor(olw.List));
                lpds.Add(new CaptionPropertyDescriptor(olw.List));
            }

            // Every call builds new descriptor objects, so a new MDX descriptor starts with an
            // empty cache.
            return new PropertyDescriptorCollection(lpds.ToArray());

        }
        #endregion

        #region ListPropertyDescriptorBase

        /// <summary>
        /// Registered with component type ListObjectWrapper and property type string. The GetValue
        /// and SetValue overrides ignore their component argument and always act on the list given
        /// here.
        /// </summary>
        abstract class ListPropertyDescriptorBase : SimplePropertyDescriptor
        {
            protected readonly IList _list;
            private readonly string _category;
            private readonly string _description;
            public ListPropertyDescriptorBase(IList list, string category, string description, string name)
                : base(typeof(ListObjectWrapper), name, typeof(string))
            {
                _list = list;
                _category = category;
                _description = description;

            }

            public override string Description
            {
                get { return _description; }
            }

            public override string Category
            {
                get { return _category; }
            }


            /// <summary>
            /// True when the ContentPackage bit is present, e.g. a type of ContentPackage|Server
            /// gives true, while Server alone gives false.
            /// </summary>
            protected bool IsGlobal
            {
                get
                {
                    return (_list.Type & ListType.ContentPackage) == ListType.ContentPackage;
                }
            }

            /// <summary>
            /// Defined only for global lists that implement IGlobalList; any other list throws
            /// NotSupportedException. IsReadOnly relies on short-circuiting after IsGlobal so that
            /// non-global lists never reach this.
            /// </summary>
            protected bool CanModify
            {
                get
                {
                    if (IsGlobal)
                    {
                        IGlobalList gl = _list as IGlobalList;
                        if (gl != null)
                        {
                            // Returns true only when the Modify bit is set in the list's
                            // permission flags.
                            return (gl.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) == AlnoLix.ObjectModel.ObjectPermissionAccess.Modify;
                        }
                    }
                    throw new NotSupportedException();
                }
            }
            /// <summary>
            /// Follows the same rule as CanModify: it returns the list cast to IGlobalList, or
            /// throws NotSupportedException.
            /// </summary>
            public Torvodex.Olap.ObjectModel.IGlobalList GlobalList
            {
                get
                {
                    if (IsGlobal)
                    {
                        IGlobalList gl = _list as IGlobalList;
                        if (gl != null)
                        {
                            return gl;
                        }
                    }
                    throw new NotSupportedException();
                }
            }

        }

        #endregion

        #region ContentStatePropertyDescriptor

        private class ContentStatePropertyDescriptor : ListPropertyDescriptorBase
        {
            public ContentStatePropertyDescriptor(IList list)
                : base(list, TheResources.GetString("Category_Advanced"),
                EltaNor.ObjectProperties.Resources.Strings.Description_ContentState,
                EltaNor.ObjectProperties.Resources.Strings.Name_ContentState)
            {

            }

            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            public override object GetValue(object component)
            {
                // The enum is wrapped so that ContentObjectStateTypeConverter can show it as one
                // of the localized state names.
                return new TContentObjectState(this.GlobalList.ContentState);
            }

            /// <summary>
            /// Intentionally empty: the property is read-only, so a write reaching here is ignored
            /// rather than raising an error.
            /// </summary>
            public override void SetValue(object component, object value)
            {
            }
            /// <summary>
            /// A new converter instance is returned on each access.
            /// </summary>
            public override TypeConverter Converter
            {
                get { return new ContentObjectStateTypeConverter(); }
            }
        }
        #endregion

        #region VersionPropertyDescriptor

        private class VersionPropertyDescriptor : ListPropertyDescriptorBase
        {
            public VersionPropertyDescriptor(IList list)
                : base(list, TheResources.GetString("Category_Advanced"),
                EltaNor.ObjectProperties.Resources.Strings.Descritpion_ContentVersion,
                EltaNor.ObjectProperties.Resources.Strings.Name_ContentVersion)
            {

            }

            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            public override object GetValue(object component)
            {
                // A global list without a package shows an empty string instead of throwing on
                // Package.Version.
                return
                    this.GlobalList.Package == null ? string.Empty : this.GlobalList.Package.Version;
            }

            public override void SetValue(object component, object value)
            {
            }
        }

        #endregion

        #region CaptionPropertyDescriptor

        private class CaptionPropertyDescriptor : ListPropertyDescriptorBase
        {
            public CaptionPropertyDescriptor(IList list)
                : base(list, TheResources.GetString("Category_Advanced"),
                EltaNor.ObjectProperties.Resources.Strings.Descritpion_ContentCaption,
                EltaNor.ObjectProperties.Resources.Strings.Name_ContentName)
            {

            }

            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            public override object GetValue(object component)
            {
                // Same empty-string rule as the version descriptor when no package is present.
                return this.GlobalList.Package == null ? string.Empty : this.GlobalList.Package.Caption;
            }

            public override void SetValue(object component, object value)
            {
            }
        }

        #endregion

        #region ListNamePropertyDescriptor

        private class ListNamePropertyDescriptor : ListPropertyDescriptorBase
        {
            public ListNamePropertyDescriptor(IList list)
                : base(list, TheResources.GetString("Category_General"),
                TheResources.GetString("Description_Name"),
                TheResources.GetString("Name_Name"))
            {
            }

            public override object GetValue(object component)
            {
                // The unique name is read for every list type; only writing depends on IsGlobal
                // and CanModify.
                return _list.UniqueName;
            }

            public override bool IsReadOnly
            {
                get
                {
                    // Editable only for content package lists that hold Modify permission. For a
                    // non-global list the left operand is already true, so CanModify is not
                    // evaluated and cannot throw.
                    return (!IsGlobal || !CanModify);
                }
            }
            public override void SetValue(object component, object value)
            {
                if (IsGlobal && CanModify)
                {
                    // The new name is checked against a 50-character limit and the list-name
                    // rules, with messages sent to the application's message sink. When IsValid
                    // returns false, nothing is written or saved.
                    if (EltaNor.Common.UniqueNameValidator.IsValid(ObjectProperties.ApplicationConnection.Parent.Messages, (string)value, 50, EltaNor.Common.UniqueNameType.ListName))
                    {
                        (_list as Torvodex.Olap.ObjectModel.IGlobalList).UniqueName = (string)value;
                        (_list as Torvodex.Olap.ObjectModel.IGlobalList).Update();
                    }
                }
                else
                {
                    // Reached only for lists that IsReadOnly already reports as read-only.
                    throw new NotImplementedException();
                }
            }
        }

        #endregion

        #region ListDescriptionPropertyDescriptor

        private class ListDescriptionPropertyDescriptor : ListPropertyDescriptorBase
        {
            public ListDescriptionPropertyDescriptor(IList list)
                : base(list, TheResources.GetString("Category_General"),
                TheResources.GetString("Description_Description"),
                TheResources.GetString("Name_Description"))
            {
            }

            public override object GetValue(object component)
            {
                return _list.Description;
            }

            public override bool IsReadOnly
            {
                get
                {
                    return (!IsGlobal || !CanModify);
                }
            }
            public override void SetValue(object component, object value)
            {
                // Unlike the name, the description is stored and saved with Update without any
                // validation.
                if (IsGlobal && CanModify)
                {
                    (_list as Torvodex.Olap.ObjectModel.IGlobalList).Description = (string)value;
                    (_list as Torvodex.Olap.ObjectModel.IGlobalList).Update();
                }
                else
                {
                    throw new NotImplementedException();
                }
            }
        }

        #endregion

        #region ListTypePropertyDescriptor

        private class ListTypePropertyDescriptor : ListPropertyDescriptorBase
        {
            public ListTypePropertyDescriptor(IList list)
                : base(list, TheResources.GetString("Category_General"),
                TheResources.GetString("Description_ListType"),
                TheResources.GetString("Name_ListType"))
            {
            }

            public override object GetValue(object component)
            {
                // Flags are tested in a fixed order and the first match wins; e.g. a type of
                // Relational|String reports the relational name.
                if ((_list.Type & ListType.Relational) == ListType.Relational)
                {
                    return TheResources.GetString("Name_RelationalList");
                }
                else if ((_list.Type & ListType.String) == ListType.String)
                {
                    return TheResources.GetString("Name_StringList");
                }
                else if ((_list.Type & ListType.DataLink) == ListType.DataLink)
                {
                    return TheResources.GetString("Name_DataLinkList");
                }
                else if ((_list.Type & ListType.Server) == ListType.Server)
                {
                    return TheResources.GetString("Name_ServerList");
                }
                else if ((_list.Type & ListType.Client) == ListType.Client)
                {
                    return TheResources.GetString("Name_ClientList");
                }
                else if ((_list.Type & Torvodex.Olap.ObjectModel.ListType.Generational) == Torvodex.Olap.ObjectModel.ListType.Generational)
                {
                    return EltaNor.ObjectProperties.Resources.Strings.BisListTypeName;
                }
                // A list carrying none of the six flags tested above has no display name and
                // throws.
                throw new NotSupportedException();

            }

            public override bool IsReadOnly
            {
                get
                {
                    return (true);
                }
            }

            public override void SetValue(object component, object value)
            {
                throw new NotImplementedException();
            }
        }

        #endregion

        #region ListMdxPropertyDescriptor

        private class ListMdxPropertyDescriptor : ListPropertyDescriptorBase
        {
            /// <summary>
            /// Kept so that the descriptor can be created from the wrapper and subscribe to its
            /// Refresh event.
            /// </summary>
            private ListObjectWrapper _listObjectWrapper;
            /// <summary>
            /// Cached MDX text; null means it has not been built yet or was cleared by a refresh.
            /// </summary>
            private string _mdx = null;


            public ListMdxPropertyDescriptor(ListObjectWrapper listObjectWrapper)
                : base(listObjectWrapper.List, TheResources.GetString("Category_Advanced"),
                TheResources.GetString("SW_Description_MDX"),
                TheResources.GetString("SW_Name_MDX"))
            {
                this._listObjectWrapper = listObjectWrapper;
                // The wrapper raises Refresh when the list is refreshed or updated, so the cached
                // statement is cleared whenever the list changes.
                this._listObjectWrapper.Refresh += new EventHandler(OnEventRefresh);
            }

            public override bool IsReadOnly
            {
                get
                {
                    return (true);
                }
            }

            public override object GetEditor(Type editorBaseType)
            {
                // The viewer captures the MDX as it is when the editor is requested; later changes
                // are not shown in that viewer.
                return new CustomDataViewer(GetMDX(), CustomDataViewer.Mode.MDX);
            }

            public override object GetValue(object component)
            {
                return this.GetMDX();
            }

            private string GetMDX()
            {
                // Only server OLAP lists can produce an MDX statement; any other list throws.
                IServerOlapList serverOlapList = _list as IServerOlapList;
                if (serverOlapList == null)
                {
                    throw new NotSupportedException();
                }

                // The statement is rebuilt when nothing is cached or when the list reports unsaved
                // modifications; otherwise the cached text is reused.
                if (this._mdx == null || serverOlapList.IsModified)
                {
                    try
                    {
                        this._mdx = serverOlapList.GetMDXStatement(QuaneRa.Executor.ListToMdx.MdxFormat.Native, true);
                    }
                    catch (Exception e)
                    {
                        // The error message is shown as the property value. The cache is left
                        // unchanged, so the next read tries again.
                        return e.Message;
                    }
                }

                return this._mdx;
            }

            public override void SetValue(object component, object value)
            {
                throw new NotImplementedException();
            }

            private void OnEventRefresh(object sender, EventArgs e)
            {
                // Clearing the cache forces GetMDX to rebuild the statement on its next call.
                this._mdx = null;
            }
        }

        #endregion

        #region ListDefinitionPropertyDescriptor

        private class ListDefinitionPropertyDescriptor : ListPropertyDescriptorBase
        {
            public ListDefinitionPropertyDescriptor(IList list)
                : base(list, TheResources.GetString("Category_Advanced"),
                TheResources.GetString("Description_Definition"),
                TheResources.GetString("Name_Definition"))
            {
            }


            public override bool IsReadOnly
            {
                get
                {
                    return (true);
                }
            }

            public override object GetEditor(Type editorBaseType)
            {
                // The definition XML is read from the list each time, with no caching.
                return new CustomDataViewer(GetInnerXML(), CustomDataViewer.Mode.XML);
            }

            public override object GetValue(object component)
            {
                return GetInnerXML();
            }

            private string GetInnerXML()
            {
                return this._list.Definition.InnerXml;
            }

            public override void SetValue(object component, object value)
            {
                throw new NotImplementedException();
            }
        }

        #endregion

        #region ListQueryPropertyDescriptor
        private class ListQueryPropertyDescriptor : ListPropertyDescriptorBase
        {
            public ListQueryPropertyDescriptor(IList list)
                : base(list, TheResources.GetString("Category_Advanced"),
                EltaNor.ObjectProperties.Resources.Strings.Description_Query,
                EltaNor.ObjectProperties.Resources.Strings.Name_Query)
            {
            }

            public override bool IsReadOnly
            {
                get
                {
                    return (true);
                }
            }

            public override object GetEditor(Type editorBaseType)
            {
                return new CustomDataViewer(GetQuery(), CustomDataViewer.Mode.SQL);
            }

            public override object GetValue(object component)
            {
                return GetQuery();
            }


            private string GetQuery()
            {
                // DataLink is tested before Relational, matching the order used in GetProperties.
                if ((_list.Type & ListType.DataLink) == ListType.DataLink)
                {
                    // A list flagged DataLink whose model is not a DataLinkListModel throws
                    // NotSupportedException.
                    DataLinkListModel dataLinkListModel = _list.Model as DataLinkListModel;
                    if (dataLinkListModel == null)
                    {
                        throw new NotSupportedException();
                    }
                    return (string)dataLinkListModel.Query;
                }
                else if ((_list.Type & ListType.Relational) == ListType.Relational)
                {
                    RelationalListModel relationalListModel = _list.Model as RelationalListModel;
                    if (relationalListModel == null)
                    {
                        throw new NotSupportedException();
                    }
                    // Relational lists show the query from their default query, not from any other
                    // query they may hold.
                    return (string)relationalListModel.DefaultQuery.Query;
                }
                throw new NotSupportedException();

            }

            public override void SetValue(object component, object value)
            {
                throw new NotImplementedException();
            }
        }
        #endregion

        #region CustomDataViewer
        /// <summary>
        /// A UITypeEditor that holds a fixed text and a display mode chosen by the descriptor that
        /// created it.
        /// </summary>
        private class CustomDataViewer : System.Drawing.Design.UITypeEditor
        {
            private readonly string _value;
            private readonly Mode _mode;
            public enum Mode
            {
                SQL,
                MDX,
                XML
            }

            public CustomDataViewer(string value, Mode mode)
            {
                _value = value;
                _mode = mode;
            }
            public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
            {
                // Modal style makes the property grid show a button that opens EditValue.
                return System.Drawing.Design.UITypeEditorEditStyle.Modal;
            }

            /// <summary>
            /// Shows the stored text in a dialog owned by the main window and then returns the
            /// incoming value unchanged, so closing the dialog never alters the property. The using
            /// block disposes the dialog after it closes.
            /// </summary>
            public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                using (EltaNor.FormulaEditor.CustomDataDialog customDataDialog = new EltaNor.FormulaEditor.CustomDataDialog(ObjectProperties.ApplicationConnection))
                {
                    EltaNor.Controls.CustomData cd = new EltaNor.Controls.CustomData();
                    cd.ID = "";
                    if (_mode == Mode.MDX)
                    {
                        // The mode selects the dialog's editor style and the data type of the
                        // single entry passed to it.
                        customDataDialog.SetStyleMDXEditor(true);
                        cd.Type = EltaNor.Controls.CustomDataType.MDX;
                    }
                    else if (_mode == Mode.SQL)
                    {
                        customDataDialog.SetStyleSQLEditor(true);
                        cd.Type = EltaNor.Controls.CustomDataType.MDX;
                    }
                    else if (_mode == Mode.XML)
                    {
                        customDataDialog.SetStyleXmlViewer();
                        cd.Type = EltaNor.Controls.CustomDataType.XML;
                    }
                    cd.Text = _value;
                    EltaNor.Controls.CustomDataCollection cdc = new EltaNor.Controls.CustomDataCollection();
                    cdc.Add(cd);
                    customDataDialog.CustomDataCollection = cdc;
                    // ShowDialog blocks until the user closes the dialog.
                    customDataDialog.ShowDialog(ObjectProperties.ApplicationConnection.Parent.MainWindow);
                }
                return value;
            }
        }
        #endregion


    }
}
