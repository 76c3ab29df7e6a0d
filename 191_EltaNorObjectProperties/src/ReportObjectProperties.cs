/*
 * Exposes a report object to a property grid as a fixed set of read-only entries.
 * ReportObjectProperties wraps the object and carries an attached flag and a Refresh event, and
 * its TypeConverter attribute sends descriptor lookups to IReportObjectTypeConverter. On each
 * GetProperties call the converter reads the wrapped object from the grid context, stores it in
 * its _type field and builds new descriptors that each keep their own reference to that object or
 * its list. Name and column count are always listed, while definition and list type are listed
 * only when the object has a list. No descriptor writes back: every IsReadOnly returns true and
 * every SetValue is empty.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Resources;
using System.Drawing.Design;
using System.Xml.XPath;

using AlnoLix.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseInterfaces;
using EltaNor.Controls;
using EltaNor.FormulaEditor;
using Torvodex.Olap.ObjectModel;
using QuaneRa.Executor.ListObjectModel;
using IList = Torvodex.Olap.ObjectModel.IList;

namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// The TypeConverter attribute makes TypeDescriptor, and so the property grid, ask
    /// IReportObjectTypeConverter for this class's properties instead of reflecting its public
    /// members.
    /// </summary>
    [TypeConverter(typeof(IReportObjectTypeConverter))]
    internal class ReportObjectProperties : IObjectProperties
    {
        private bool _attached = false;

        /// <summary>
        /// Public field read by the converter through context.Instance; the constructor sets it, so
        /// it holds the object before any grid can ask for properties.
        /// </summary>
        public IReportObject IReportObject;

        public ReportObjectProperties(IReportObject variable)
        {
            IReportObject = variable;

            _attached = true;
        }

        /// <summary>
        /// Detach only clears the flag that Attached reports, and the guard makes any call after
        /// the first do nothing.
        /// </summary>
        public void Detach()
        {
            if (_attached)
            {
                _attached = false;
            }
        }

        public event EventHandler Refresh;

        public string ObjectName
        {
            get { return IReportObject.Name; }
        }

        public bool Attached
        {
            get { return _attached; }
        }

        private void OnEventVariableRefreshed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Raises Refresh with this wrapper as sender, and skips the call when no handler is
        /// subscribed.
        /// </summary>
        protected virtual void OnRefresh(EventArgs e)
        {
            if (Refresh != null)
            {
                Refresh(this, e);
            }
        }
    }
    
    /// <summary>
    /// Builds the descriptor list for ReportObjectProperties. The wrapped object comes from casting
    /// context.Instance, so the grid must pass a context whose instance is a ReportObjectProperties
    /// or the cast throws.
    /// </summary>
    public class IReportObjectTypeConverter : TypeConverter
    {
        #region Type Fields

        /// <summary>
        /// Overwritten on every GetProperties call; each descriptor stores its own reference, so
        /// descriptors built earlier keep pointing at the object they were made for.
        /// </summary>
        IReportObject _type;

        #endregion

        /// <summary>
        /// Returning true tells the grid that this converter supplies sub-properties, which is what
        /// leads it to call GetProperties.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

       public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            _type = ((ReportObjectProperties)context.Instance).IReportObject;

            ArrayList arrayList = new ArrayList();

            arrayList.Add(new NamePropertyDescriptor(this, _type));
            arrayList.Add(new CountPropertyDescriptor(this, _type));
            // Definition and list type both read members of the list, so they are added only when
            // List is not null.
            if (_type.List != null)
            {
                arrayList.Add(new DefinitionPropertyDescriptor(this, _type.List));
                arrayList.Add(new TypePropertyDescriptor(this, _type.List));
            }

            // ToArray with typeof(PropertyDescriptor) yields a typed array, which is the form the
            // PropertyDescriptorCollection constructor takes.
            PropertyDescriptor[] properties = (PropertyDescriptor[])arrayList.ToArray(typeof(PropertyDescriptor));
            return new PropertyDescriptorCollection(properties);
        }

        #region Nested Type: Property Descriptors

        /// <summary>
        /// Shows the object's Name in the general category; the property is read-only, so SetValue
        /// is left empty.
        /// </summary>
        private class NamePropertyDescriptor : SimplePropertyDescriptor
        {
            private IReportObjectTypeConverter _parent;
            private IReportObject _type;

            public NamePropertyDescriptor(IReportObjectTypeConverter _parent, IReportObject _type)
                : base(typeof(ReportObjectProperties), TheResources.GetString("Name_Name"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override string Description
            {
                get { return TheResources.GetString("Description_Name"); }
            }

            public override string Category
            {
                get { return TheResources.GetString("Category_General"); }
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
                return _type.Name;
            }

            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// Shows a column count in the advanced category, computed anew on each GetValue call.
        /// </summary>
        private class CountPropertyDescriptor : SimplePropertyDescriptor
        {
            private IReportObjectTypeConverter _parent;
            private IReportObject _type;

            public CountPropertyDescriptor(IReportObjectTypeConverter _parent, IReportObject _type)
                : base(typeof(ReportObjectProperties), TheResources.GetString("Name_Count"), typeof(int))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override string Description
            {
                get { return TheResources.GetString("Description_Count"); }
            }

            public override string Category
            {
                get { return TheResources.GetString("Category_Advanced"); }
            }

            public override bool IsReadOnly
            {
                get { return true; }
            }

            public override object GetValue(object component)
            {
                // The count starts at 3 and gains one for each column found. Example: a relational
                // list whose reader has 4 columns gives 7; an OLAP list with a hierarchy and 2
                // columns gives 5; any other list gives 3.
                int returnValue = 3;
                // Each flag test passes only when every bit of that flag is set, so a list marked
                // both Relational and DataLink also takes this branch.
                if ((_type.List.Type & ListType.Relational) == ListType.Relational || 
                    (_type.List.Type & ListType.DataLink) == ListType.DataLink)
                {
                    // Every read of this property calls Calculate(true) and counts the Columns of
                    // the reader it returns, so showing the value costs that call each time.
                    IMemberDataReader reader = _type.List.Calculate(true);
                    foreach (string column in reader.Columns)
                    {
                        returnValue++;
                    }
                }
                else
                {
                    IHierarchy hierarchy = null;
                    // Hierarchy stays null unless the OLAP flag is set, and a null hierarchy
                    // leaves the count at its starting value.
                    if ((_type.List.Type & ListType.Olap) == ListType.Olap)
                    {
                        hierarchy = (_type.List as IOlapList).Hierarchy;
                    }
                    if (hierarchy != null)
                    {
                        // In this branch the count comes from the list's own Columns collection,
                        // not from a calculated reader.
                        foreach (TypedString childObject in _type.List.Columns)
                        {
                            string columnName = (string)childObject;
                            returnValue++;
                        }
                    }
                }
                return returnValue;
            }

            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// Shows the list definition's inner XML as text and supplies a modal Editor, so the XML
        /// can be opened in a dialog even though the property is read-only.
        /// </summary>
        protected class DefinitionPropertyDescriptor : SimplePropertyDescriptor
        {
            private IReportObjectTypeConverter parent;

            private IList list;

            public DefinitionPropertyDescriptor(IReportObjectTypeConverter _parent, IList _list)
                : base(typeof(ReportObjectProperties), TheResources.GetString("Name_Definition"), typeof(string))
            {
                parent = _parent;
                list = _list;
            }
            public override string Description
            {
                get { return TheResources.GetString("Description_Definition"); }
            }

            public override string Category
            {
                get { return TheResources.GetString("Category_List"); }
            }

            public override bool IsReadOnly
            {
                get { return true; }
            }

            public override object GetEditor(Type editorBaseType)
            {
                // A new Editor bound to the list captured at construction is returned on every
                // request; editorBaseType is not looked at.
                return new Editor(list);
            }

            public override object GetValue(object component)
            {
                return list.Definition.InnerXml;
            }

            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// Shows a display name for the list's kind, picked from its ListType flags.
        /// </summary>
        protected class TypePropertyDescriptor : SimplePropertyDescriptor
        {
            private IReportObjectTypeConverter _parent;
            private IList _list;

            public TypePropertyDescriptor(IReportObjectTypeConverter _parent, IList _type)
                : base(typeof(ReportObjectProperties), TheResources.GetString("Name_ListType"), typeof(string))
            {
                this._parent = _parent;
                this._list = _type;
            }

            public override string Description
            {
                get { return TheResources.GetString("Description_ListType"); }
            }

            public override string Category
            {
                get { return TheResources.GetString("Category_List"); }
            }

            public override bool IsReadOnly
            {
                get { return true; }
            }

            public override object GetValue(object component)
            {
                // Flags are tested in this order and the first match wins. Example: a list flagged
                // both String and Server shows the string-list name; a list with none of the five
                // flags keeps the unknown-list name.
                string type = TheResources.GetString("Name_UnknownList");
                if ((_list.Type & ListType.Relational) == ListType.Relational)
                {
                    type = TheResources.GetString("Name_RelationalList");
                }
                else if ((_list.Type & ListType.String) == ListType.String)
                {
                    type = TheResources.GetString("Name_StringList");
                }
                else if ((_list.Type & ListType.DataLink) == ListType.DataLink)
                {
                    type = TheResources.GetString("Name_DataLinkList");
                }
                else if ((_list.Type & ListType.Server) == ListType.Server)
                {
                    type = TheResources.GetString("Name_ServerList");
                }
                else if ((_list.Type & ListType.Client) == ListType.Client)
                {
                    type = TheResources.GetString("Name_ClientList");
                }

                return type;
            }

            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// Opens the list definition in the application's custom data dialog, set up as an XML
        /// viewer.
        /// </summary>
        internal class Editor : UITypeEditor
        {
            private IList list;

            public Editor(IList _list)
            {
                list = _list;
            }

            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                // Modal makes the grid show a button that calls EditValue.
                return System.Drawing.Design.UITypeEditorEditStyle.Modal;
            }

            public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
            {
                // The dialog is built on the shared application connection, shown over the main
                // window and disposed by the using block; its result is not read.
                using (CustomDataDialog dlg = new CustomDataDialog(ObjectProperties.ApplicationConnection))
                {
                    dlg.SetStyleXmlViewer();

                    // The single entry carries the definition's inner XML as XML-typed text with
                    // an empty ID.
                    CustomData customData = new CustomData();
                    customData.ID = "";
                    customData.Type = CustomDataType.XML;
                    customData.Text = list.Definition.InnerXml;

                    CustomDataCollection customDataCollection = new CustomDataCollection();
                    customDataCollection.Add(customData);

                    dlg.CustomDataCollection = customDataCollection;

                    dlg.ShowDialog(ObjectProperties.ApplicationConnection.Parent.MainWindow);
                }
                // null is returned whatever happens in the dialog.
                return null;
            }
        }
        #endregion
    }
}
