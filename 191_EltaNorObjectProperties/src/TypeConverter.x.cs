/*
 * Supplies expandable, read-only property rows that a designer property grid shows for five kinds
 * of wrapped object: a connected store bundle, a disconnected store bundle, a set collection, a
 * single set and an object folder. Each converter reports that it supports properties. When
 * GetProperties is called, it takes the wrapped object from context.Instance, which must be the
 * matching PropertiesBase wrapper, and builds a fixed list of nested descriptors around it. Every
 * descriptor keeps its own reference to that object and reads one member from it in GetValue,
 * whatever component is passed. Display name, description and category text all come from
 * TheResources, and no row can be written because IsReadOnly is true and SetValue does nothing.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing.Design;

using EltaNor.CommonObjectModel;

namespace EltaNor.ObjectProperties
{
	#region IConnectedCommonObjectStoreBundleTypeConverter

	/// <summary>
	/// Exposes nine read-only rows for a connected store bundle. Seven fall under the
	/// Category_Repository resource, two under Category_Project and two under
	/// Category_ReportCatalog, counting port and server name with the repository rows.
	/// </summary>
	public class IConnectedCommonObjectStoreBundleTypeConverter : TypeConverter
	{
        #region Properties...

        /// <summary>
        /// Holds the bundle from the most recent GetProperties call and is overwritten on every
        /// call. Descriptors built earlier keep the reference they were given, so a later call does
        /// not retarget rows the grid already holds.
        /// </summary>
        IConnectedCommonObjectStoreBundle _type = null;

        #endregion
        
        #region Nested Classes

        /// <summary>
        /// Shows the bundle's RepositoryName as a string row. Its display name uses the Name_Name
        /// key, the same key as the project and report catalog name rows, so the three rows differ
        /// only in their category resource.
        /// </summary>
        private class RepositoryNamePropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private IConnectedCommonObjectStoreBundleTypeConverter _parent = null;
            /// <summary>
            /// Set once in the constructor and never reassigned, so this row always reads from the
            /// bundle that was current when GetProperties created it.
            /// </summary>
            private IConnectedCommonObjectStoreBundle _type = null;

            /// <summary>
            /// Passes the wrapper type as component type and string as property type to the base.
            /// The name resource is looked up once here, while the Description and Category getters
            /// below look theirs up on every read.
            /// </summary>
            public RepositoryNamePropertyDescriptor(IConnectedCommonObjectStoreBundleTypeConverter _parent, 
                IConnectedCommonObjectStoreBundle _type)
                : base(typeof(IConnectedCommonObjectStoreBundlePropertiesBase), 
                TheResources.GetString("Name_Name"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            /// <summary>
            /// Resolved through TheResources each time the grid asks, rather than cached in a
            /// field.
            /// </summary>
            public override String Description
            {
                get
                {
                    return TheResources.GetString("Description_Name");
                }
            }
            public override String Category
            {
                get
                {
                    return TheResources.GetString("Category_Repository");
                }
            }
            /// <summary>
            /// Returning true makes the grid show the value as not editable, which matches SetValue
            /// discarding whatever it receives.
            /// </summary>
            public override bool IsReadOnly
            {
                get { return true; }
            }
            /// <summary>
            /// Ignores component and reads the captured bundle instead, so the row shows the
            /// member's value at the moment of each read, not a copy taken at construction. If the
            /// wrapper held a null bundle, the failure appears here rather than in GetProperties.
            /// </summary>
            public override object GetValue(object component)
            {
                return this._type.RepositoryName;
            }
            /// <summary>
            /// Has no body, so any assignment the grid attempts leaves the bundle unchanged and
            /// raises no error.
            /// </summary>
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// Follows the repository name row's pattern but reads RepositoryDescription. It shares the
        /// Name_Description and Description_Description keys with the project and report catalog
        /// description rows, so again only the category tells them apart.
        /// </summary>
        private class RepositoryDescriptionPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private IConnectedCommonObjectStoreBundleTypeConverter _parent = null;
            private IConnectedCommonObjectStoreBundle _type = null;

            public RepositoryDescriptionPropertyDescriptor(IConnectedCommonObjectStoreBundleTypeConverter _parent, 
                IConnectedCommonObjectStoreBundle _type)
                : base(typeof(IConnectedCommonObjectStoreBundlePropertiesBase),
                TheResources.GetString("Name_Description"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override String Description
            {
                get
                {
                    return TheResources.GetString("Description_Description");
                }
            }
            public override String Category
            {
                get
                {
                    return TheResources.GetString("Category_Repository");
                }
            }
            public override bool IsReadOnly
            {
                get { return true; }
            }
            public override object GetValue(object component)
            {
                // Returns the description from the same bundle reference every time, regardless of
                // the component argument.
                return this._type.RepositoryDescription;
            }
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// Shows RepositoryID under the Name_ID and Description_ID keys, declared to the grid as a
        /// string row in the Repository category.
        /// </summary>
        private class RepositoryIDPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private IConnectedCommonObjectStoreBundleTypeConverter _parent = null;
            private IConnectedCommonObjectStoreBundle _type = null;

            public RepositoryIDPropertyDescriptor(IConnectedCommonObjectStoreBundleTypeConverter _parent, IConnectedCommonObjectStoreBundle _type)
                : base(typeof(IConnectedCommonObjectStoreBundlePropertiesBase),
                TheResources.GetString("Name_ID"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override String Description
            {
                get
                {
                    return TheResources.GetString("Description_ID");
                }
            }
            public override String Category
            {
                get
                {
                    return TheResources.GetString("Category_Repository");
                }
            }
            public override bool IsReadOnly
            {
                get { return true; }
            }
            public override object GetValue(object component)
            {
                return this._type.RepositoryID;
            }
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// Reads ProjectName under the shared Name_Name key. Category_Project places it in a
        /// different group from the repository name row.
        /// </summary>
        private class ProjectNamePropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private IConnectedCommonObjectStoreBundleTypeConverter _parent = null;
            private IConnectedCommonObjectStoreBundle _type = null;

            public ProjectNamePropertyDescriptor(IConnectedCommonObjectStoreBundleTypeConverter _parent,
                IConnectedCommonObjectStoreBundle _type)
                : base(typeof(IConnectedCommonObjectStoreBundlePropertiesBase),
                TheResources.GetString("Name_Name"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override String Description
            {
                get
                {
                    return TheResources.GetString("Description_Name");
                }
            }
            public override String Category
            {
                get
                {
                    return TheResources.GetString("Category_Project");
                }
            }
            public override bool IsReadOnly
            {
                get { return true; }
            }
            public override object GetValue(object component)
            {
                // Reads straight from the captured bundle; no formatting or null substitution is
                // applied.
                return this._type.ProjectName;
            }
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// Reads ProjectDescription, grouped with the project name row under Category_Project.
        /// </summary>
        private class ProjectDescriptionPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private IConnectedCommonObjectStoreBundleTypeConverter _parent = null;
            private IConnectedCommonObjectStoreBundle _type = null;

            public ProjectDescriptionPropertyDescriptor(IConnectedCommonObjectStoreBundleTypeConverter _parent,
                IConnectedCommonObjectStoreBundle _type)
                : base(typeof(IConnectedCommonObjectStoreBundlePropertiesBase),
                TheResources.GetString("Name_Description"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override String Description
            {
                get
                {
                    return TheResources.GetString("Description_Description");
                }
            }
            public override String Category
            {
                get
                {
                    return TheResources.GetString("Category_Project");
                }
            }
            public override bool IsReadOnly
            {
                get { return true; }
            }
            public override object GetValue(object component)
            {
                return this._type.ProjectDescription;
            }
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// Reads ReportCatalogName under the shared Name_Name key, grouped by
        /// Category_ReportCatalog.
        /// </summary>
        private class ReportCatalogNamePropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private IConnectedCommonObjectStoreBundleTypeConverter _parent = null;
            private IConnectedCommonObjectStoreBundle _type = null;

            public ReportCatalogNamePropertyDescriptor(IConnectedCommonObjectStoreBundleTypeConverter _parent,
                IConnectedCommonObjectStoreBundle _type)
                : base(typeof(IConnectedCommonObjectStoreBundlePropertiesBase),
                TheResources.GetString("Name_Name"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override String Description
            {
                get
                {
                    return TheResources.GetString("Description_Name");
                }
            }
            public override String Category
            {
                get
                {
                    return TheResources.GetString("Category_ReportCatalog");
                }
            }
            public override bool IsReadOnly
            {
                get { return true; }
            }
            public override object GetValue(object component)
            {
                return this._type.ReportCatalogName;
            }
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// Reads ReportCatalogDescription, the second and last row in the Category_ReportCatalog
        /// group.
        /// </summary>
        private class ReportCatalogDescriptionPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private IConnectedCommonObjectStoreBundleTypeConverter _parent = null;
            private IConnectedCommonObjectStoreBundle _type = null;

            public ReportCatalogDescriptionPropertyDescriptor(IConnectedCommonObjectStoreBundleTypeConverter _parent,
                IConnectedCommonObjectStoreBundle _type)
                : base(typeof(IConnectedCommonObjectStoreBundlePropertiesBase),
                TheResources.GetString("Name_Description"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override String Description
            {
                get
                {
                    return TheResources.GetString("Description_Description");
                }
            }
            public override String Category
            {
                get
                {
                    return TheResources.GetString("Category_ReportCatalog");
                }
            }
            public override bool IsReadOnly
            {
                get { return true; }
            }
            public override object GetValue(object component)
            {
                return this._type.ReportCatalogDescription;
            }
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// The only connected-bundle row declared as int. GetValue returns PortNumber boxed, and
        /// because the base descriptor's converter follows PropertyType, the grid displays it
        /// through the int converter.
        /// </summary>
        private class PortPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private IConnectedCommonObjectStoreBundleTypeConverter _parent = null;
            private IConnectedCommonObjectStoreBundle _type = null;

            public PortPropertyDescriptor(IConnectedCommonObjectStoreBundleTypeConverter _parent, IConnectedCommonObjectStoreBundle _type)
                : base(typeof(IConnectedCommonObjectStoreBundlePropertiesBase),
                TheResources.GetString("Name_Port"), typeof(int))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override String Description
            {
                get
                {
                    return TheResources.GetString("Description_Port");
                }
            }
            /// <summary>
            /// Grouped with the repository rows rather than in a category of its own, even though
            /// it is added near the end of the list.
            /// </summary>
            public override String Category
            {
                get
                {
                    return TheResources.GetString("Category_Repository");
                }
            }
            public override bool IsReadOnly
            {
                get { return true; }
            }
            public override object GetValue(object component)
            {
                return this._type.PortNumber;
            }
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// Shows ServerName as a string row in the Repository category, the last of the nine rows
        /// this converter adds.
        /// </summary>
        private class ServerNamePropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private IConnectedCommonObjectStoreBundleTypeConverter _parent = null;
            private IConnectedCommonObjectStoreBundle _type = null;

            public ServerNamePropertyDescriptor(IConnectedCommonObjectStoreBundleTypeConverter _parent, IConnectedCommonObjectStoreBundle _type)
                : base(typeof(IConnectedCommonObjectStoreBundlePropertiesBase),
                TheResources.GetString("Name_ServerName"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override String Description
            {
                get
                {
                    return TheResources.GetString("Description_ServerName");
                }
            }
            public override String Category
            {
                get
                {
                    return TheResources.GetString("Category_Repository");
                }
            }
            public override bool IsReadOnly
            {
                get { return true; }
            }
            public override object GetValue(object component)
            {
                return this._type.ServerName;
            }
            public override void SetValue(object component, object value)
            {
            }
        }

        #endregion

        #region Overrides...

        /// <summary>
        /// Returning true for any context tells the grid this value can be expanded, which is what
        /// leads it to call GetProperties.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Ignores both value and attributes. The rows come from context.Instance, and no attribute
        /// filtering is applied, so every call returns the same nine rows in the order they are
        /// added.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
        {
            // context must be non-null, and its Instance must be an
            // IConnectedCommonObjectStoreBundlePropertiesBase; otherwise this line throws a
            // NullReferenceException or an InvalidCastException. A null bundle is not rejected
            // here, and the descriptors are still built around it.
            this._type = ((IConnectedCommonObjectStoreBundlePropertiesBase)context.Instance).IConnectedCommonObjectStoreBundle;
            // ArrayList keeps insertion order, and that order carries over into the returned
            // collection.
            ArrayList properties = new ArrayList();
            // Repository rows come first: name, description, then ID, each sharing the same bundle
            // reference.
            properties.Add(new RepositoryNamePropertyDescriptor(this, this._type));
            properties.Add(new RepositoryDescriptionPropertyDescriptor(this, this._type));
            properties.Add(new RepositoryIDPropertyDescriptor(this, this._type));

            // Project rows follow, one for the name and one for the description.
            properties.Add(new ProjectNamePropertyDescriptor(this, this._type));
            properties.Add(new ProjectDescriptionPropertyDescriptor(this, this._type));

            // Report catalog rows follow, one for the name and one for the description.
            properties.Add(new ReportCatalogNamePropertyDescriptor(this, this._type));
            properties.Add(new ReportCatalogDescriptionPropertyDescriptor(this, this._type));

            // Port and server name come last even though their category is Repository, so any
            // grouping by category is done by the grid, not by this order.
            properties.Add(new PortPropertyDescriptor(this, this._type));
            properties.Add(new ServerNamePropertyDescriptor(this, this._type));
            // ToArray with typeof(PropertyDescriptor) creates an array of that element type, so
            // the cast to PropertyDescriptor[] succeeds. With nine entries added, the collection's
            // Count is 9.
            return new PropertyDescriptorCollection(((PropertyDescriptor[])(properties.ToArray(typeof(PropertyDescriptor)))));
        }
        #endregion
    }
	#endregion

    #region IDisconnectedCommonObjectStoreBundleTypeConverter

    /// <summary>
    /// Offers a reduced view of a disconnected bundle: only three name rows, one each in the
    /// Repository, Project and ReportCatalog categories. There are no description, ID, port or
    /// server rows.
    /// </summary>
    public class IDisconnectedCommonObjectStoreBundleTypeConverter : TypeConverter
    {
        #region Properties...

        /// <summary>
        /// Overwritten on each GetProperties call. Descriptors created earlier keep their own
        /// reference to the bundle they were built with.
        /// </summary>
        IDisconnectedCommonObjectStoreBundle _type = null;

        #endregion

        #region Nested Classes

        /// <summary>
        /// Reads RepositoryName from a disconnected bundle under the Name_Name key and the
        /// Category_Repository group.
        /// </summary>
        private class RepositoryNamePropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private IDisconnectedCommonObjectStoreBundleTypeConverter _parent = null;
            private IDisconnectedCommonObjectStoreBundle _type = null;

            /// <summary>
            /// Uses IDisconnectedCommonObjectStoreBundlePropertiesBase as the component type,
            /// matching the wrapper that GetProperties casts context.Instance to.
            /// </summary>
            public RepositoryNamePropertyDescriptor(IDisconnectedCommonObjectStoreBundleTypeConverter _parent,
                IDisconnectedCommonObjectStoreBundle _type)
                : base(typeof(IDisconnectedCommonObjectStoreBundlePropertiesBase),
                TheResources.GetString("Name_Name"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override String Description
            {
                get
                {
                    return TheResources.GetString("Description_Name");
                }
            }
            public override String Category
            {
                get
                {
                    return TheResources.GetString("Category_Repository");
                }
            }
            public override bool IsReadOnly
            {
                get { return true; }
            }
            public override object GetValue(object component)
            {
                // Ignores component and always reads the bundle captured at construction.
                return this._type.RepositoryName;
            }
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// Reads ProjectName under the same Name_Name key as the other two rows; Category_Project
        /// is what separates it from them.
        /// </summary>
        private class ProjectNamePropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private IDisconnectedCommonObjectStoreBundleTypeConverter _parent = null;
            private IDisconnectedCommonObjectStoreBundle _type = null;

            public ProjectNamePropertyDescriptor(IDisconnectedCommonObjectStoreBundleTypeConverter _parent,
                IDisconnectedCommonObjectStoreBundle _type)
                : base(typeof(IDisconnectedCommonObjectStoreBundlePropertiesBase),
                TheResources.GetString("Name_Name"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override String Description
            {
                get
                {
                    return TheResources.GetString("Description_Name");
                }
            }
            public override String Category
            {
                get
                {
                    return TheResources.GetString("Category_Project");
                }
            }
            public override bool IsReadOnly
            {
                get { return true; }
            }
            public override object GetValue(object component)
            {
                // Returns ProjectName from the captured bundle on each read.
                return this._type.ProjectName;
            }
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// Reads ReportCatalogName, the only row this converter places under
        /// Category_ReportCatalog.
        /// </summary>
        private class ReportCatalogNamePropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private IDisconnectedCommonObjectStoreBundleTypeConverter _parent = null;
            private IDisconnectedCommonObjectStoreBundle _type = null;

            public ReportCatalogNamePropertyDescriptor(IDisconnectedCommonObjectStoreBundleTypeConverter _parent,
                IDisconnectedCommonObjectStoreBundle _type)
                : base(typeof(IDisconnectedCommonObjectStoreBundlePropertiesBase),
                TheResources.GetString("Name_Name"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override String Description
            {
                get
                {
                    return TheResources.GetString("Description_Name");
                }
            }
            public override String Category
            {
                get
                {
                    return TheResources.GetString("Category_ReportCatalog");
                }
            }
            public override bool IsReadOnly
            {
                get { return true; }
            }
            public override object GetValue(object component)
            {
                // Returns ReportCatalogName from the captured bundle on each read.
                return this._type.ReportCatalogName;
            }
            public override void SetValue(object component, object value)
            {
            }
        }

        #endregion

        #region Overrides...

        /// <summary>
        /// Always true, so the grid treats a disconnected bundle as expandable and asks for its
        /// rows.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// value and attributes are not used; the same three rows come back on every call, in the
        /// order added.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
        {
            // Requires a non-null context whose Instance is an
            // IDisconnectedCommonObjectStoreBundlePropertiesBase; any other instance makes the
            // cast throw.
            this._type = ((IDisconnectedCommonObjectStoreBundlePropertiesBase)context.Instance).IDisconnectedCommonObjectStoreBundle;
            ArrayList properties = new ArrayList();
            properties.Add(new RepositoryNamePropertyDescriptor(this, this._type));

            properties.Add(new ProjectNamePropertyDescriptor(this, this._type));

            properties.Add(new ReportCatalogNamePropertyDescriptor(this, this._type));
            
            // Converts the three collected entries into a typed array and wraps it, giving a
            // collection with Count 3.
            return new PropertyDescriptorCollection(((PropertyDescriptor[])(properties.ToArray(typeof(PropertyDescriptor)))));
        }
        #endregion
    }

    #endregion

    #region ISetCollectionTypeConverter

    /// <summary>
    /// Shows a single read-only Count row for an ISets collection taken from an
    /// ISetCollectionPropertiesBase wrapper.
    /// </summary>
    public class ISetCollectionTypeConverter : TypeConverter
    {
        #region Properties...

        /// <summary>
        /// Replaced on every GetProperties call; the Count descriptor keeps its own reference to
        /// the collection.
        /// </summary>
        Torvodex.Olap.ObjectModel.ISets _type = null;

        #endregion

        #region Nested Classes

        /// <summary>
        /// Declared as an int row under Category_Advanced. Because it reads Count on each request,
        /// an empty collection shows 0 and later additions appear the next time the grid reads the
        /// row.
        /// </summary>
        private class CountPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private ISetCollectionTypeConverter _parent = null;
            private Torvodex.Olap.ObjectModel.ISets _type = null;

            /// <summary>
            /// The component type is ISetCollectionPropertiesBase, matching the cast in
            /// GetProperties.
            /// </summary>
            public CountPropertyDescriptor(ISetCollectionTypeConverter _parent, Torvodex.Olap.ObjectModel.ISets _type)
                : base(typeof(ISetCollectionPropertiesBase),
                TheResources.GetString("Name_Count"), typeof(int))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override String Description
            {
                get
                {
                    return TheResources.GetString("Description_Count");
                }
            }
            public override String Category
            {
                get
                {
                    return TheResources.GetString("Category_Advanced");
                }
            }
            public override bool IsReadOnly
            {
                get { return true; }
            }
            public override object GetValue(object component)
            {
                // Returns the live Count of the captured collection, boxed as an int.
                return this._type.Count;
            }
            public override void SetValue(object component, object value)
            {
            }
        }
        #endregion

        #region Overrides...

        /// <summary>
        /// Always true, so the collection can be expanded to show its Count row.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
        {
            // context.Instance must be an ISetCollectionPropertiesBase; the collection it exposes
            // is handed to the descriptor as is, without a null check.
            this._type = ((ISetCollectionPropertiesBase)context.Instance).ISetCollection;
            ArrayList properties = new ArrayList();
            properties.Add(new CountPropertyDescriptor(this, this._type));
            // Produces a one-entry collection regardless of how many sets the collection holds.
            return new PropertyDescriptorCollection(((PropertyDescriptor[])(properties.ToArray(typeof(PropertyDescriptor)))));
        }
        #endregion
    }

    #endregion

    #region ISetTypeConverter

    /// <summary>
    /// Exposes three read-only string rows for one set, all under Category_General: the name, the
    /// description and the ID.
    /// </summary>
    public class ISetTypeConverter : TypeConverter
    {
        #region Properties...

        /// <summary>
        /// Overwritten on every GetProperties call; each descriptor keeps the set it was built
        /// with.
        /// </summary>
        Torvodex.Olap.ObjectModel.ISet _type = null;

        #endregion

        #region Nested Classes

        /// <summary>
        /// Labelled with the Name_Name resource but reads the set's DisplayName, so the grid's Name
        /// row shows the display text rather than the unique name.
        /// </summary>
        private class NamePropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private ISetTypeConverter _parent = null;
            private Torvodex.Olap.ObjectModel.ISet _type = null;

            public NamePropertyDescriptor(ISetTypeConverter _parent, Torvodex.Olap.ObjectModel.ISet _type)
                : base(typeof(ISetPropertiesBase),
                TheResources.GetString("Name_Name"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override String Description
            {
                get
                {
                    return TheResources.GetString("Description_Name");
                }
            }
            public override String Category
            {
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }
            public override bool IsReadOnly
            {
                get { return true; }
            }
            public override object GetValue(object component)
            {
                // Reads DisplayName from the captured set on each request.
                return this._type.DisplayName;
            }
            public override void SetValue(object component, object value)
            {
            }
        }

        /// <summary>
        /// Reads the set's Description member under the Name_Description and
        /// Description_Description keys.
        /// </summary>
        private class DescriptionPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private ISetTypeConverter _parent = null;
            private Torvodex.Olap.ObjectModel.ISet _type = null;

            public DescriptionPropertyDescriptor(ISetTypeConverter _parent, Torvodex.Olap.ObjectModel.ISet _type)
                : base(typeof(ISetPropertiesBase),
                TheResources.GetString("Name_Description"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override String Description
            {
                get
                {
                    return TheResources.GetString("Description_Description");
                }
            }
            public override String Category
            {
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }
            public override bool IsReadOnly
            {
                get { return true; }
            }
            public override object GetValue(object component)
            {
                return this._type.Description;
            }
            public override void SetValue(object component, object value)
            {
            }
        }


        /// <summary>
        /// Labelled with the Name_ID resource but returns UniqueName, so the grid's ID row shows
        /// the set's unique name.
        /// </summary>
        private class IDPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private ISetTypeConverter _parent = null;
            private Torvodex.Olap.ObjectModel.ISet _type = null;

            public IDPropertyDescriptor(ISetTypeConverter _parent, Torvodex.Olap.ObjectModel.ISet _type)
                : base(typeof(ISetPropertiesBase),
                TheResources.GetString("Name_ID"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override String Description
            {
                get
                {
                    return TheResources.GetString("Description_ID");
                }
            }
            public override String Category
            {
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }
            public override bool IsReadOnly
            {
                get { return true; }
            }
            public override object GetValue(object component)
            {
                // Returns UniqueName from the captured set on each request.
                return this._type.UniqueName;
            }
            public override void SetValue(object component, object value)
            {
            }
        }
        #endregion

        #region Overrides...

        /// <summary>
        /// Always true, so a set wrapper can be expanded to its three rows.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// value and attributes are not used; the rows always come from the ISet held by
        /// context.Instance.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
        {
            // Requires a non-null context whose Instance is an ISetPropertiesBase; otherwise the
            // cast or member access throws.
            this._type = ((ISetPropertiesBase)context.Instance).ISet;
            ArrayList properties = new ArrayList();
            // The rows are added in the order name, description, then ID, and the returned
            // collection keeps that order.
            properties.Add(new NamePropertyDescriptor(this, this._type));
            properties.Add(new DescriptionPropertyDescriptor(this, this._type));
            properties.Add(new IDPropertyDescriptor(this, this._type));
            // The typed ToArray call makes the cast to PropertyDescriptor[] succeed, giving a
            // collection of three rows.
            return new PropertyDescriptorCollection(((PropertyDescriptor[])(properties.ToArray(typeof(PropertyDescriptor)))));
        }
        #endregion
    }

    #endregion

    #region ObjectFolderTypeConverter

    /// <summary>
    /// Shows a single read-only Count row for an object folder taken from an
    /// ObjectFolderPropertiesBase wrapper.
    /// </summary>
    public class ObjectFolderTypeConverter : TypeConverter
    {
        #region Properties...

        /// <summary>
        /// Replaced on every GetProperties call; the Count descriptor keeps its own reference to
        /// the folder.
        /// </summary>
        IObjectFolder _type = null;

        #endregion

        #region Nested Classes

        /// <summary>
        /// Declared as an int row under Category_Advanced. It reports the folder's Count at the
        /// time of each read, so an empty folder shows 0.
        /// </summary>
        private class CountPropertyDescriptor : TypeConverter.SimplePropertyDescriptor
        {
            private ObjectFolderTypeConverter _parent = null;
            private IObjectFolder _type = null;

            /// <summary>
            /// The parameter names differ from the fields, so the fields are assigned without a
            /// this qualifier.
            /// </summary>
            public CountPropertyDescriptor(ObjectFolderTypeConverter parent, IObjectFolder type)
                : base(typeof(ObjectFolderPropertiesBase),
                TheResources.GetString("Name_Count"), typeof(int))
            {
                _parent = parent;
                _type = type;
            }

            public override String Description
            {
                get
                {
                    return TheResources.GetString("Description_Count");
                }
            }
            public override String Category
            {
                get
                {
                    return TheResources.GetString("Category_Advanced");
                }
            }
            public override bool IsReadOnly
            {
                get { return true; }
            }
            public override object GetValue(object component)
            {
                // Reads Count from the captured folder each time, boxed as an int.
                return this._type.Count;
            }
            public override void SetValue(object component, object value)
            {
            }
        }
        #endregion

        #region Overrides...

        /// <summary>
        /// Always true, so the folder can be expanded to show its Count row.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Builds the result from an array initializer instead of an ArrayList, but the outcome
        /// matches the other converters: a collection with one row, whatever value and attributes
        /// are passed.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
        {
            // context.Instance must be an ObjectFolderPropertiesBase; the folder it exposes is
            // captured without a null check.
            _type = ((ObjectFolderPropertiesBase)context.Instance).ObjectFolder;
            // The trailing comma after the single element is permitted in C# array initializers
            // and adds no extra entry, so the array length is 1.
            PropertyDescriptor[] properties =
            {
                new CountPropertyDescriptor(this, _type),
            };

            // Wraps the one-element array directly; no conversion through ToArray is needed.
            return new PropertyDescriptorCollection(properties);
        }
        #endregion
    }

    #endregion
}
