/*
 * Lets a property grid show and edit a repository folder. OnVisionFolderProperties wraps an
 * IFolder and forwards the folder's Refreshed and Updated events as its own Refresh event until
 * Detach is called. It names OnVisionFolderTypeConverter as its converter. That converter's
 * GetProperties records the folder, clears the cached permission, and builds descriptors that all
 * share the folder and a reference back to the converter. Name and description are editable only
 * when the cached permission has the Modify bit and the folder's CheckStatus is CheckedOutByMe,
 * and their setters write to the folder and call Update. The remaining entries are read-only
 * counts or the checked-out-by text.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Collections;
using EltaNor.ObjectProperties.Resources;
#region Using Directives

using EltaNor.Controls;
using EltaNor.CommonObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel;

using EltaNor.ViewExecutor;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms.Design;

using TheResources = EltaNor.Common.Resources;
using EltaNor.ObjectModel.bridaLor;
using IFolder = EltaNor.ObjectModel.bridaLor.IFolder;
using AlnoLix.ObjectModel;
#endregion
namespace EltaNor.ObjectProperties
{
    #region OnVisionFolderTypeConverter
    
    internal sealed class OnVisionFolderTypeConverter : TypeConverter
    {
        /// <summary>
        /// Holds the folder from the most recent GetProperties call. The descriptors built in that
        /// call also capture it, so each one keeps pointing at its own folder.
        /// </summary>
        IFolder _folder;
        /// <summary>
        /// Holds the boxed permission, or null while it has not yet been read for the current
        /// _folder.
        /// </summary>
        object _cachedPermission;

        #region typeconverter members
        /// <summary>
        /// Reads the folder permission once and boxes it; GetProperties clears the cache whenever
        /// it swaps _folder to another folder.
        /// </summary>
        internal ObjectPermissionAccess CachedPermission
        {
            get
            {
                if (_cachedPermission == null)
                    _cachedPermission =_folder.Permission ;
                return (ObjectPermissionAccess)_cachedPermission;
            }
        }
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Precondition: context.Instance must be an OnVisionFolderProperties, whose Folder
            // field supplies the folder.
            _folder = ((OnVisionFolderProperties)context.Instance).Folder;
            // Clearing the cache here makes the next CachedPermission read fetch the new folder's
            // permission instead of reusing the previous folder's value.
            _cachedPermission = null;
            ArrayList props = new ArrayList();

            props.Add(new NamePropertyDescriptor(this, _folder));
            props.Add(new DescriptionPropertyDescriptor(this, _folder));
            props.Add(new CheckedOutPropertyDescriptor(this, _folder));

            // A folder with no parent is treated as the root and shows its child folder count. Any
            // other folder shows its report count instead, so exactly one of the two entries
            // appears.
            if (_folder.Parent == null) // root
            {
                props.Add(new FoldersPropertyDescriptor(this, _folder));
            }
            else if (_folder.Parent != null) // folder
            {
                props.Add(new ReportsPropertyDescriptor(this, _folder));
            }

            // The point-of-view count is added on top of the entries above, and only for folders
            // whose Type is JobInfo.
            if (_folder.Type == EltaNor.ObjectModel.bridaLor.FolderType.JobInfo)
            {
                props.Add(new POVsPropertyDescriptor(this, _folder));
            }

            PropertyDescriptor[] descriptors = (PropertyDescriptor[])props.ToArray(typeof(PropertyDescriptor));

            return new PropertyDescriptorCollection(descriptors);
        }
        #endregion

        #region Name property
        private class NamePropertyDescriptor : SimplePropertyDescriptor
        {
            /// <summary>
            /// Lets IsReadOnly reach the converter's shared permission cache instead of each
            /// descriptor reading Permission for itself.
            /// </summary>
            private OnVisionFolderTypeConverter _parent;
            private IFolder _type;

            public NamePropertyDescriptor(OnVisionFolderTypeConverter _parent, IFolder _type)
                : base(typeof(OnVisionFolderProperties), TheResources.GetString("Name_Name"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_Name");
                }
            }

            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }

            public override bool IsReadOnly
            {
                get
                {
                    // The entry is editable only when both conditions hold. Example: Modify set
                    // and CheckStatus CheckedOutByMe gives false, so it is editable. Modify set
                    // with any other check status, or Modify clear, gives true.
                    return !(((_parent.CachedPermission & ObjectPermissionAccess.Modify) == ObjectPermissionAccess.Modify) && _type.CheckStatus == CheckStatus.CheckedOutByMe);
                }
            }

            public override object GetValue(object component)
            {
                // The component argument is ignored; the value comes from the folder captured at
                // construction.
                return _type.LocalizedName;
            }

            public override void SetValue(object component, object value)
            {
                _type.LocalizedName = (string)value;
                // Update runs right after each assignment, so every edit made in the grid is
                // pushed at once. If the folder then raises Updated, OnVisionFolderProperties
                // forwards it as Refresh.
                _type.Update();
            }
        }
        #endregion
        #region Description property
        private class DescriptionPropertyDescriptor : SimplePropertyDescriptor
        {
            private OnVisionFolderTypeConverter _parent;
            private IFolder _type;

            public DescriptionPropertyDescriptor(OnVisionFolderTypeConverter _parent, IFolder _type)
                : base(typeof(OnVisionFolderProperties), TheResources.GetString("Name_Description"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }
            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_Description");
                }
            }

            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_General");
                }
            }

            public override bool IsReadOnly
            {
                get
                {
                    // Applies the same rule as the name entry: the Modify bit must be set and the
                    // folder must be checked out by me.
                    return !(((_parent.CachedPermission & ObjectPermissionAccess.Modify) == ObjectPermissionAccess.Modify)
                             && _type.CheckStatus == CheckStatus.CheckedOutByMe);
                }
            }

            public override object GetValue(object component)
            {
                // The stored text passes through ConvertFromMultiLine for display and through
                // ConvertToMultiLine when SetValue writes it back. The two conversions must stay
                // paired so the text round-trips.
                return OnVisionReportBaseTypeConverter.ConvertFromMultiLine(_type.Description);
            }

            public override void SetValue(object component, object value)
            {
                _type.Description = OnVisionReportBaseTypeConverter.ConvertToMultiLine((string)value);
                _type.Update();
            }
        }
        #endregion
        #region CheckedOut property
        private class CheckedOutPropertyDescriptor : SimplePropertyDescriptor
        {
            private OnVisionFolderTypeConverter _parent;
            private IFolder _type;

            public CheckedOutPropertyDescriptor(OnVisionFolderTypeConverter _parent, IFolder _type)
                : base(typeof(OnVisionFolderProperties), Resources.Strings.CheckOutBy_Name, typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }

            public override string Description
            {
                get
                {
                    return Resources.Strings.CheckOutBy_Description;
                }
            }

            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_General");
                }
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
                return _type.CheckedOutBy;
            }

            public override void SetValue(object component, object value)
            {
            }
        }
        #endregion

        #region POVs Count property

        private class POVsPropertyDescriptor : SimplePropertyDescriptor
        {
            private OnVisionFolderTypeConverter _parent;
            private IFolder _type;

            public POVsPropertyDescriptor(OnVisionFolderTypeConverter _parent, IFolder _type)
                : base(typeof(OnVisionFolderProperties), TheResources.GetString("Name_POVsCount"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }
            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_POVsCount");
                }
            }

            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_General");
                }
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
                // Reads the count on every call, so each new read by the grid reflects the
                // folder's current points of view.
                return _type.PointOfViews.Count;
            }

            public override void SetValue(object component, object value)
            {
            }
        }
        #endregion

        #region instances Count property

        private class FoldersPropertyDescriptor : SimplePropertyDescriptor
        {
            private OnVisionFolderTypeConverter _parent;
            private IFolder _type;

            public FoldersPropertyDescriptor(OnVisionFolderTypeConverter _parent, IFolder _type)
                : base(typeof(OnVisionFolderProperties), TheResources.GetString("Name_IndexesCount"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }
            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_IndexesCount");
                }
            }

            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_General");
                }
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
                // This entry is present only for the root folder, the one with no parent, and
                // counts the direct children in its Folders collection.
                return _type.Folders.Count;
            }

            public override void SetValue(object component, object value)
            {
            }
        }
        #endregion
        #region reports count property
        private class ReportsPropertyDescriptor : SimplePropertyDescriptor
        {
            private OnVisionFolderTypeConverter _parent;
            private IFolder _type;

            public ReportsPropertyDescriptor(OnVisionFolderTypeConverter _parent, IFolder _type)
                : base(typeof(OnVisionFolderProperties), TheResources.GetString("Name_ReportsCount"), typeof(string))
            {
                this._parent = _parent;
                this._type = _type;
            }
            public override string Description
            {
                get
                {
                    return TheResources.GetString("Description_ReportsCount");
                }
            }

            public override string Category
            {
                get
                {
                    return TheResources.GetString("Category_General");
                }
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
                // This entry is present only for folders that have a parent, and it reads the
                // report count fresh on each call.
                return _type.Reports.Count;
            }

            public override void SetValue(object component, object value)
            {
            }
        }
        #endregion


    }
    #endregion

    #region OnVisionFolderProperties
    [TypeConverter(typeof(OnVisionFolderTypeConverter))]
    internal sealed class OnVisionFolderProperties : EltaNor.ObjectProperties.IObjectProperties
    {
        #region Member Variables
        /// <summary>
        /// True from construction until the first Detach, and it guards Detach so the handlers are
        /// removed at most once.
        /// </summary>
        private bool _attached = false;
        /// <summary>
        /// Public field that the type converter's GetProperties reads; ObjectName is also taken
        /// from it.
        /// </summary>
        public IFolder Folder;
        #endregion

        public event EventHandler Refresh;

        public OnVisionFolderProperties(IFolder folder)
        {
            _attached = true;
            this.Folder = folder;

            // Both events go to the same handler, so either one raises Refresh.
            this.Folder.Refreshed += new EventHandler<EventArgs>(OnFolderRefreshed);
            this.Folder.Updated += new EventHandler<EventArgs>(OnFolderRefreshed);
        }

        void OnFolderRefreshed(object sender, EventArgs e)
        {
            this.OnRefresh(e);
        }

        public string ObjectName
        {
            get
            {
                return Folder.LocalizedName;
            }
        }

        public bool Attached
        {
            get
            {
                return _attached;
            }
        }

        /// <summary>
        /// A second call does nothing because _attached is already false. After detaching, folder
        /// events no longer reach Refresh.
        /// </summary>
        public void Detach()
        {
            if (this._attached)
            {
                Folder.Refreshed -= OnFolderRefreshed;
                Folder.Updated -= OnFolderRefreshed;
                this._attached = false;
            }
        }

        public void OnRefresh(EventArgs e)
        {
            // Raises the event only when at least one handler is subscribed, so the delegate is
            // never invoked while null.
            if (Refresh != null)
            {
                Refresh(this, e);
            }
        }
    }
    #endregion
}
