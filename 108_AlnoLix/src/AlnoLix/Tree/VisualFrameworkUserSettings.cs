using System;
using System.Collections.Generic;
using System.Data;

using ZalneZa.Common.Application;

using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
    #region Collection VisualFrameworkUserSetting

    /// <summary>
    /// Typed collection of user settings for a visual framework; its ObjectType is
    /// "ProjectOrModelUserSetting", not the class name.
    /// </summary>
    public class VisualFrameworkUserSettings : AlnoLix.Tree.DataCollectionBase<VisualFrameworkUserSetting>
    {
        #region Constructors

        protected internal VisualFrameworkUserSettings(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
        {}

        #endregion Constructors

        #region public

        #region RummageTrashcan
        /// <summary>
        /// Returns trashed and checked-out user settings as a read-only collection, or null when
        /// none exist or the database read fails.
        /// </summary>
        public VisualFrameworkUserSettings RummageTrashcan()
        {
            CheckTimeStamp();
            OnAccess();

            // With no parent and read-only status, Add on the trash collection throws.
            VisualFrameworkUserSettings visualframeworkusersettings = new VisualFrameworkUserSettings(null, true);  // mark as trash'n'readonly
            visualframeworkusersettings.IsTrash = true;
            visualframeworkusersettings.Root(this.Root());
            visualframeworkusersettings.WhereClause = WhereClause;

            // retrieve all trashed and checked out objects from internal inner dictionary (not from database)
            foreach (KeyValuePair<Guid, VisualFrameworkUserSetting> kvP in TrashCan)
            {                
                if (kvP.Value != null) 
                {
                    // Cached TrashCan entries take priority; the database is queried only when
                    // none are present.
                    visualframeworkusersettings.InnerDictionary.Add(kvP.Value.Identification(), kvP.Value);
                }
            }


            // no trashed and checked out objects in inner dictionary, so try to get them from database
            if (visualframeworkusersettings.Count == 0)
            {
                try
                {
                    // Loaded members are cached into TrashCan for later calls.
                    visualframeworkusersettings.Refresh(true);

                    foreach (VisualFrameworkUserSetting obj in visualframeworkusersettings)
                    {
                        TrashCan[obj.Identification()] = obj; 
                    }
                }
                catch (Exception internalException)
                {
                    // A read failure is logged and swallowed, so the result falls back to null.
                    ApplicationContext.Log.Error(this.GetType(), internalException, null);
                }
            }

            return ((visualframeworkusersettings.Count == 0) ? null : visualframeworkusersettings);
        }
        #endregion RummageTrashcan
        #endregion public

        #region private

        #region Abstract Members
        
        /// <summary>
        /// Returns the type of item this collection contains
        /// </summary>
        /// <returns></returns>
        public override string ObjectType()
        {
            // This type string is used for lookups and errors and differs from the class name; it
            // must match the stored object type.
            return "ProjectOrModelUserSetting";
        }

        /// <summary>
        /// Returns the name of the table column containing the identification of the item.
        /// </summary>
        /// <returns></returns>
        internal override string IdentificationColumn()
        {
            return "ID";
        }

        internal override bool IsSsoMember()
        {
            return false;
        }
		
        internal override bool MultipleParentType()
        {
            return true;
        }

		/// <summary>
		/// Collection member can be checked out?
		/// </summary>
		internal override bool CheckoutEnabled()
		{
			return true;
		}

        #endregion Abstract Members

        internal VisualFramework Parent
        {
            get
            {
                // Throws InvalidCastException unless the parent is a VisualFramework.
                return (VisualFramework)ParentObject;
            }
        }

        protected internal override VisualFrameworkUserSetting CreateMember(DataRow dr)
        {
            // A null or malformed ID value throws FormatException while the row is parsed.
            System.Guid id = new System.Guid(dr[this.IdentificationColumn()].ToString());
            VisualFrameworkUserSetting obj = Root().Factory.CreateVisualFrameworkUserSetting(id, this, IsReadOnly);


            // Loaded or checked-out members keep their in-memory state over the row.
            if (obj != null && !obj.IsValid && !obj.IsCheckedout)
            {
                obj.Refresh(dr);
            }

            // A missing or invalid StampStatus is ignored, and PostInitialize is then skipped.
            try
            {
                EObjectStatus objStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                obj.InitStatus(objStatus, false);
                obj.PostInitialize(); // Note: Intentionally after 'InitState()'!
            }
            catch
            {}

            return obj;
        }

        public VisualFrameworkUserSetting Add()
        {
            Guid id = Guid.NewGuid();  // Add a new guid to the collection
            return this.Add(id);
        }

        /// <summary>
        /// New members are marked Inserted and take the parent's identification as
        /// IDProjectOrModel; a read-only collection throws.
        /// </summary>
        public VisualFrameworkUserSetting Add(Guid id)
        {
            OnAccess();

            VisualFrameworkUserSetting resultObj = null;
            if (!IsReadOnly)
            {
               	VisualFrameworkUserSetting obj = Root().Factory.CreateVisualFrameworkUserSetting(id, this, this.IsReadOnly);
				
                if (obj != null)
                {
                    // Initialize the status of the collection member as NEW
                    // (This means the collection member does not exists in the database.
                    //  Not identical with isNew()!)
                    obj.InitStatus(EObjectStatus.Inserted, true);
                    // Must run before PostInitialize, which may depend on the parent link.
                    obj.IDProjectOrModel = ParentObject.Identification();
                    obj.PostInitialize(); // Note: Intentionally after 'InitState()'!

                    AddMemberToCollection(obj);  // Add the collection member to the collection
                    resultObj = obj;  // Set the return value to the new collection member
                }

            }
            else
            {
                throw new CollectionIsReadOnlyException(this.ObjectType());
            }
            return resultObj;
        }
        #endregion private

    }

    #endregion Collection VisualFrameworkUserSetting 
}
