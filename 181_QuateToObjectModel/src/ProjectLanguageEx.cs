using System;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using QuateTo.ObjectModel;
using System.Globalization;
using AlnoLix.ServerAPI;
using EltaNor.Common;
namespace QuateTo.ObjectModel
{
    internal sealed class ProjectLanguageEx : ProjectLanguage, ILanguage, INamedRepositoryObject
    {
        #region variable
        #region public variable
        #endregion
        #region private variable

        private StringID _stringID = null;
        #endregion
        #endregion
        #region construction and destruction
        public ProjectLanguageEx(DataCollectionBase parent)
            : base(parent, false)
        {
        }
        #endregion
        #region public function
        #region Properties
        /// <summary>
        /// Gets/sets the object name.
        /// </summary>
        public string UniqueName
        {
            get { return this.Name; }
            set
            {
                // The checkout runs before the assignment, so if it throws, the name is left
                // unchanged. The other setters follow the same order.
                this.CheckOut();
                this.Name = value;
            }
        }
        /// <summary>
        /// Gets/sets the object description.
        /// </summary>
        public string Description
        {

            get { return base.Description; }
            set
            {
                this.CheckOut();
                base.Description = value;
            }
        }
        /// <summary>
        /// Gets the user permissions on the object for the current user.
        /// </summary>
        public ObjectPermissionAccess Permission
        {
            // Permissions come from the owning project, not from this entry.
            get { return DWCoreObjectUpdater.GetChildPermissions(this.Project); }
        }
        /// <summary>
        /// Returns the status of the object.
        /// </summary>
        public CheckStatus CheckStatus
        {
            get { return DWCoreObjectUpdater.GetCheckStatus(this); }
        }
        /// <summary>
        /// Returns the user who has currently checked out the object.
        /// </summary>
        public string CheckedOutBy
        {
            get { return DWCoreObjectUpdater.GetCheckOutBy(this); }
        }
        /// <summary>
        /// Returns whether or not a checked-out object has a new parent version.
        /// </summary>
        /// <remarks>
        /// <para>This property always returns <c>false</c> on objects that are not checked out.</para>
        /// </remarks>
        public bool HasNewParent
        {
            get { return false; }
        }
        /// <summary>
        /// Returns whether or not the object has been deleted.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return DWCoreObjectUpdater.IsDeleted(this);
            }
        }
        /// <summary>
        /// Returns whether or not the object is new.
        /// </summary>
        public bool IsNew
        {
            get
            {
                return DWCoreObjectUpdater.IsNew(this, false);
            }
        }

        #endregion
        public string Value
        {
            get
            {
                // A null or empty stored value falls back to Name, so callers always get some text
                // once a name is set.
                if (string.IsNullOrEmpty(base.Value))
                    return Name;

                return base.Value;
            }
            set
            {
                this.CheckOut();
                base.Value = value;
            }
        }
        /// <summary>
        /// Gets/Sets Cultrue(Code).
        /// </summary>        
        public string Culture
        {
            get { return base.Culture; }
            set
            {
                this.CheckOut();
                // Throws for a null or unknown culture name, after the checkout has already been
                // made. Example: "de-de" sets Name to "German (Germany)", Description to "Deutsch
                // (Deutschland)" and stores the normalized "de-DE".
                CultureInfo ci = new CultureInfo(value);
                if (ci == null) return;
                Name = ci.EnglishName;
                base.Description = ci.NativeName;
                base.Culture = ci.Name;
            }
        }
        /// <summary>
        /// Gets LCID(localization ID).
        /// </summary>     
        public int LCID
        {
            // A new CultureInfo is built on each call, so this throws if the stored Culture is
            // null or not a valid culture name.
            get
            {
                CultureInfo ci = new CultureInfo(this.Culture);
                return ci.LCID;
            }
        }
        /// <summary>
        /// Get coresponding StringID object;
        /// </summary>       
        public StringID StringID
        {
            get
            {
                // The cached identifier is rebuilt whenever Culture no longer matches its Name, so
                // changing the culture never leaves a stale StringID.
                if (_stringID == null || Culture != _stringID.Name)
                {
                    _stringID = new StringID(StringIDType.Language, Culture);
                }
                return _stringID;
            }
        }
        public bool Refresh()
        {
            // The event fires only after the repository call returns. If that call throws, no
            // event is raised. Update and Delete follow the same rule.
            base.Refresh(true);
            if (Refreshed != null)
            {
                Refreshed(this, EventArgs.Empty);
            }
            return true;
        }
        public bool Update()
        {
            DWCoreObjectUpdater.Update(this);
            if (Updated != null)
            {
                Updated(this, EventArgs.Empty);
            }
            return true;
        }
        public bool Delete()
        {
            // Deletion is scoped to the ProjectLanguage object name.
            DWCoreObjectUpdater.Delete(this,new string[] { ProjectLanguage.ObjectName() });
            if (Deleted != null)
            {
                Deleted(this, EventArgs.Empty);
            }
            return true;
        }
        public bool CanCheckOut(CheckOutFlag flag)
        {
            // A language has no children: checkouts with children are always refused. Any other
            // flag is allowed only when nobody else holds the checkout.
            if (flag == CheckOutFlag.Children)
                return false;
            if (flag == CheckOutFlag.SelfAndChildren)
                return false;
            return !this.IsCheckedOutByOtherPerson;
        }
        public bool CheckOut()
        {
            DWCoreObjectUpdater.CheckOut(this);
            return true;
        }
        public bool CheckIn()
        {
            // Checks in with a null comment.
            return this.CheckIn(null);
        }
        public bool CheckIn(string comment)
        {
            DWCoreObjectUpdater.CheckIn(this, comment);
            return true;
        }
        public bool UndoCheckOut()
        {
            DWCoreObjectUpdater.UndoCheckOut(this);
            return true;
        }
        public T Service<T>()
            where T : class
        {
            // Services are resolved against the base ProjectLanguage type.
            return DWCoreObjectUpdater.StandardServices<T>(this, typeof(ProjectLanguage));
        }
        #endregion
        #region events
        /// <summary>
        /// Raised after the object is refreshed.
        /// </summary>
        public event System.EventHandler<System.EventArgs> Refreshed;
        /// <summary>
        /// Raised after the object is updated.
        /// </summary>
        public event System.EventHandler<System.EventArgs> Updated;
        /// <summary>
        /// Raised after the object is deleted.
        /// </summary>
        public event System.EventHandler<System.EventArgs> Deleted;
        #endregion
        #region Object
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }
        public override bool Equals(object obj)
        {
            return DWCoreObjectUpdater.Equals(this, obj);
        }
        public override string ToString()
        {
            return Name;
        }
        #endregion
        #region IRepositoryObject Members
        Guid IRepositoryObject.ID
        {
            get { return ID; }
        }

        #endregion
    }
}
