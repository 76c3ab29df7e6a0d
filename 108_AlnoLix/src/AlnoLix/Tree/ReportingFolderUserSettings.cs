/*
 * Holds the user settings of one reporting folder as a collection keyed by GUID. Members are built
 * from data rows through the root's factory, and Add makes new Inserted members tied to the parent
 * folder. RummageTrashcan returns a read-only view of trashed members taken from TrashCan. When
 * TrashCan gives nothing, the view is loaded once and its items are cached back into TrashCan.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;

using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Basic;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Database.System;
using AlnoLix.ServerAPI.Directory.Common;
using AlnoLix.ServerAPI.Security;
using AlnoLix.ServerAPI.Common;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <exclude/>
    public class ReportingFolderUserSettings : DataCollectionBase<ReportingFolderUserSetting>
	{
		/// <exclude/>
		protected internal ReportingFolderUserSettings(DataObjectBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		/// <exclude/>
		public ReportingFolderUserSettings RummageTrashcan()
		{
			CheckTimeStamp();
			this.OnAccess();
			// The parentless read-only view takes the root and filter from this collection.
			ReportingFolderUserSettings ob_trashed = new ReportingFolderUserSettings(null, true);
			ob_trashed.IsTrash = true;
			ob_trashed.Root(Root());
			ob_trashed.WhereClause = WhereClause;
			foreach (KeyValuePair<System.Guid, ReportingFolderUserSetting> entry in TrashCan)
			{
				ReportingFolderUserSetting b = entry.Value;
				if (b != null)
					ob_trashed.InnerDictionary.Add(b.Identification(), b);
			}

			// Loading happens only when TrashCan gave no non-null entries, and every loaded item
			// is cached in TrashCan for later calls.
			if (ob_trashed.Count == 0)
			{
				try
				{
					ob_trashed.Refresh(true);
					foreach (ReportingFolderUserSetting item in ob_trashed)
						TrashCan[item.Identification()] = item;
				}
				catch (Exception ex)
				{
					// Load errors are logged and swallowed, so the view stays empty and null is
					// returned.
					ApplicationContext.Log.Error(GetType(), ex, null);
				}
			}
			// An empty trash yields null, not an empty collection.
			if (ob_trashed.Count == 0)
				return null;
			return ob_trashed;
		}

		/// <exclude/>
		public override string ObjectType()
		{
			return "ReportingObjectUserSetting";
		}
		/// <exclude/>
		internal override string IdentificationColumn()
		{
			return "ID";
		}

		/// <exclude/>
		internal override bool IsSsoMember()
		{
			return false;
		}

		/// <exclude/>
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <exclude/>
		internal override bool CheckoutEnabled()
		{
			return true;
		}

		internal ReportingFolder Parent
		{
			get { return (ReportingFolder)this.ParentObject; }
		}

        /// <exclude/>
        protected internal override ReportingFolderUserSetting CreateMember(DataRow dr)
        {
            // A non-GUID ID value makes the constructor throw before the factory is called.
            Guid id = new Guid(dr[IdentificationColumn()].ToString());

            ReportingFolderUserSetting col = this.Root().Factory.CreateReportingFolderUserSetting(id, this, this.IsReadOnly);
            // Only a member that is neither valid nor checked out is filled from the row, so
            // checked-out state is not overwritten.
            if (col != null && !col.IsValid && !col.IsCheckedout)
                col.Refresh(dr);
            try
            {
                // A missing or non-numeric StampStatus silently skips status setup and
                // PostInitialize.
                EObjectStatus objectStatus = (EObjectStatus)Convert.ToInt32(dr["StampStatus"]);
                col.InitStatus(objectStatus, false);
                col.PostInitialize();
            }
            catch (Exception)
            {
            }

            return col;
        }

		/// <exclude/>
		public ReportingFolderUserSetting Add()
		{
			return Add(System.Guid.NewGuid());
		}
		/// <exclude/>
		public ReportingFolderUserSetting Add(System.Guid id)
		{
			this.OnAccess();
			ReportingFolderUserSetting ob = null;
			// Read-only collections throw; null is returned only when the factory gives no object.
			if (!this.IsReadOnly)
			{
				ReportingFolderUserSetting col = this.Root().Factory.CreateReportingFolderUserSetting(id, this, this.IsReadOnly);
				if (col != null)
				{
					col.InitStatus(EObjectStatus.Inserted, true);
					// IDFolderReport is set to the parent's identification before PostInitialize
					// and before the member is added.
					col.IDFolderReport = ParentObject.Identification();
					col.PostInitialize();

					AddMemberToCollection(col);
					ob = col;
				}
			}
			else
				throw new CollectionIsReadOnlyException(ObjectType());
			return ob;
		}
	}
}
