/*
 * Exposes a project content record as a content package whose version is parsed from the stored
 * ContentVersion text, with a history of updates kept as child records. Update changes the version
 * and writes the history record in one transaction. The events fire only after the repository step
 * has finished. ContentPackageUpdate reads each history record back and turns the stored integer
 * update type into ContentUpdate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;

namespace QuateTo.ObjectModel
{
	/// <summary>
	/// A content package of a project: its version and the record of each update made to it.
	/// </summary>
	internal sealed class ContentPackage : ProjectContent, IContentPackage
	{
		public ContentPackage(DataCollectionBase parent)
			: base(parent, false)
		{
		}

		public event EventHandler<EventArgs> Refreshed;

		public event EventHandler<EventArgs> Updated;

		public event EventHandler<EventArgs> Deleted;

		public string UniqueName
		{
			get { return Name; }
		}

		public Version Version
		{
			// new Version throws when ContentVersion is null or not in
			// major.minor[.build[.revision]] form.
			get { return new Version(ContentVersion); }
		}

		public IEnumerable<IContentPackageUpdate> Updates
		{
			get { return ProjectContentUpdates.Values<IContentPackageUpdate>(); }
		}

		public ObjectPermissionAccess Permission
		{
			get { return Project.GetChildPermissions(); }
		}

		public bool IsDeleted
		{
			get { return DWCoreObjectUpdater.IsDeleted(this); }
		}

		/// <summary>
		/// Sets the package to the new version and records the update, in one transaction.
		/// </summary>
		public bool Update(ContentUpdate type, Version version, string comment)
		{
			try
			{
				// Both object kinds are named because the package and a new update record are
				// written inside the same transaction.
				Root().BeginTransaction(ProjectContent.ObjectName(), ProjectContentUpdate.ObjectName());
				ContentVersion = version.ToString();
				DWCoreObjectUpdater.Update(this);
				CreateUpdateRecord(type, version, comment);
				Root().CommitTransaction();
			}
			catch
			{
				// A failed step undoes both the version change and the record, then rethrows the
				// original exception unchanged.
				Root().RollbackTransaction();
				throw;
			}
			if (Updated != null)
				Updated(this, EventArgs.Empty);
			return true;
		}

		/// <summary>
		/// Stores one update record of the package, stamped now.
		/// </summary>
		internal void CreateUpdateRecord(ContentUpdate type, Version version, string comment)
		{
			// Opens no transaction of its own, so callers must surround it with one, as Update
			// does.
			ProjectContentUpdate update = ProjectContentUpdates.Add();
			update.UpdateTime = DateTime.Now;
			update.ContentVersion = version.ToString();
			// Stored as the enum's integer; ContentPackageUpdate.UpdateType casts it back.
			update.UpdateType = (int)type;
			update.Description = comment;
			DWCoreObjectUpdater.Update(update);
		}

		public bool Refresh()
		{
			Refresh(true);
			if (Refreshed != null)
				Refreshed(this, EventArgs.Empty);
			return true;
		}

		public bool Update()
		{
			DWCoreObjectUpdater.Update(this);
			if (Updated != null)
				Updated(this, EventArgs.Empty);
			return true;
		}

		public bool Delete()
		{
			// Names both the package and the update object kinds for the delete.
			DWCoreObjectUpdater.Delete(this, new string[] { ProjectContent.ObjectName(), ProjectContentUpdate.ObjectName() });
			if (Deleted != null)
				Deleted(this, EventArgs.Empty);
			return true;
		}

		Guid IRepositoryObject.ID
		{
			get { return this.ID; }
		}

		public T Service<T>() where T : class
		{
			return this.StandardServices<T>(typeof(ProjectContent));
		}
	}

	/// <summary>
	/// One recorded update of a content package.
	/// </summary>
	internal sealed class ContentPackageUpdate : ProjectContentUpdate, IContentPackageUpdate
	{
		public ContentPackageUpdate(DataCollectionBase parent)
			: base(parent, false)
		{
		}

		public Version Version
		{
			get { return new Version(ContentVersion); }
		}

		public DateTime UpdateAt
		{
			get { return UpdateTime; }
		}

		public new ContentUpdate UpdateType
		{
			get { return (ContentUpdate)base.UpdateType; }
		}

		public string Comment
		{
			get { return Description; }
		}
	}
}
