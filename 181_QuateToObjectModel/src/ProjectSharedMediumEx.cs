/*
 * Exposes a project shared-media record through the ISharedMedium, repository and content-package
 * interfaces. Every setter that changes stored data calls CheckOut before it assigns. Raw bytes
 * pass through StreamData. The Stream property wraps those bytes on read, and on write it copies a
 * caller's stream through ReadStream. Refresh, Update and Delete hand the work to the base object
 * or to DWCoreObjectUpdater, then raise the matching event. Package membership is kept in
 * ProjectContent.
 */
using System;
using System.IO;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.CommonObjectModel;

namespace QuateTo.ObjectModel
{
	internal class ProjectSharedMediumEx : ProjectSharedMedia, ISharedMedium, IRepositoryObject, IContentPackageObject, IContentPackageObjectService
	{
		#region Constructor
		public ProjectSharedMediumEx(DataCollectionBase Parent)
			: base(Parent, false)
		 {

		 }
		#endregion
		#region ISharedMedium
		/// <summary>
		/// The public name maps onto the inherited Name, and setting it checks the record out
		/// first.
		/// </summary>
		public string UniqueName
		{
			get { return Name; }
			set
			{
				CheckOut();
				Name = value;
			}
		}

		public string Description
		{
			set
			{
				CheckOut();
				base.Description = value;
			}
			get { return base.Description; }
		}

		public string FileName
		{
			get { return this.Filename; }
			set
			{
				CheckOut();
				Filename = value;
			}
		}
		/// <summary>
		/// The shared-media type is derived from the project media type through ReportingValue.
		/// </summary>
		public SharedMediumType Type
		{
			get { return this.ProjectMediaTypeEnum.ReportingValue(); }
		}


		#endregion

		#region ISecurityObject

		/// <summary>
		/// Permissions are not stored per medium; they come from the owning project's child
		/// permissions.
		/// </summary>
		public ObjectPermissionAccess Permission
		{
			get { return Project.GetChildPermissions(); }
		}

		#endregion
		#region IVersionObject

		public CheckStatus CheckStatus
		{
			get { return this.GetCheckStatus(); }
		}

		public string CheckedOutBy
		{
			get { return this.GetCheckOutBy(); }
		}

		public bool HasNewParent
		{
			get { return false; }
		}

		public bool IsDeleted
		{
			get { return DWCoreObjectUpdater.IsDeleted(this); }
		}

		public bool IsNew
		{
			get { return DWCoreObjectUpdater.IsNew(this, false); }
		}


		#endregion
		#region IRepositoryObject

		Guid IRepositoryObject.ID
		{
			get { return base.ID; }
		}
		#endregion
		#region IRepositoryObject<byte[]>

		/// <summary>
		/// Raw media bytes, with no copy or validation here; the setter checks out before it
		/// replaces MediaStream.
		/// </summary>
		public byte[] StreamData 
		{
			get
			{
				return MediaStream;
			}
			set
			{
				CheckOut();
				MediaStream = value;
			}
		}

		/// <summary>
		/// Reading gives a new MemoryStream over the current bytes on each call. Writing rejects a
		/// null or zero-length stream, and rejects the result when ReadStream gives null or no
		/// bytes. This happens, for example, when a 10-byte stream is already at position 10.
		/// Accepted bytes go through StreamData, so they are checked out too.
		/// </summary>
		public Stream Stream
		{
			get 
			{
				return new MemoryStream(MediaStream); 
			}
			set
			{
				if (value == null || value.Length == 0)
				{
					throw new ArgumentException("Media stream cannot be empty.");
				}
				byte[] streamBuffer = ReadStream(value);
				if (streamBuffer == null || streamBuffer.Length <= 0)
				{
					throw new ArgumentException("Media stream cannot be empty.");
				}
				StreamData = streamBuffer;
			}
		}
		#endregion
		#region IRepositoryObject Members

		/// <summary>
		/// Each of these three operations does its work first and raises its event afterwards, so
		/// handlers see the finished state; the shown paths return true.
		/// </summary>
		public bool Refresh()
		{
			Refresh(true);
			if (Refreshed != null)
				Refreshed(this, EventArgs.Empty);
			return true;
		}

		public bool Update()
		{
			AlnoLix.ObjectModel.DWCoreObjectUpdater.Update(this);
			if (Updated != null)
				Updated(this, EventArgs.Empty);
			return true;
		}

		public bool Delete()
		{
			AlnoLix.ObjectModel.DWCoreObjectUpdater.Delete(this, new string[] { ObjectName() });
			if (Deleted != null)
				Deleted(this, EventArgs.Empty);
			return true;
		}

		public event EventHandler<EventArgs> Refreshed;

		public event EventHandler<EventArgs> Updated;

		public event EventHandler<EventArgs> Deleted;

		#endregion

		#region IVersionObject Members

		/// <summary>
		/// Checkouts with children never qualify. Any other flag is allowed unless another person
		/// holds the checkout.
		/// </summary>
		public bool CanCheckOut(CheckOutFlag flag)
		{
			if (flag == CheckOutFlag.Children || flag == CheckOutFlag.SelfAndChildren)
				return false;

			if (IsCheckedOutByOtherPerson)
				return false;
			
			return true;
		}

		public bool CheckOut()
		{
			AlnoLix.ObjectModel.DWCoreObjectUpdater.CheckOut(this);
			return true;
		}

		public bool CheckIn()
		{
			return CheckIn(null);
		}

		public bool CheckIn(string comment)
		{
			AlnoLix.ObjectModel.DWCoreObjectUpdater.CheckIn(this, comment);
			return true;
		}

		public bool UndoCheckOut()
		{
			AlnoLix.ObjectModel.DWCoreObjectUpdater.UndoCheckOut(this);
			return true;
		}

		#endregion

		#region IRepositoryObjectServiceProvider Members

		/// <summary>
		/// Asking for IContentPackageObjectService gives this object itself; any other service type
		/// falls back to the standard services registered for ProjectSharedMedia.
		/// </summary>
		public T Service<T>() where T : class
		{
			if (typeof(T) == typeof(IContentPackageObjectService))
				return this as T;

			return this.StandardServices<T>(typeof(ProjectSharedMedia));
		}

		#endregion

		#region IContentPackageObject Members

		public IContentPackage Package
		{
			get { return null; }
		}

		/// <summary>
		/// The getter always reports Unknown. The setter only checks the record out and keeps no
		/// value.
		/// </summary>
		public ContentObjectState ContentState
		{
			get
			{
				return ContentObjectState.Unknown;
			}
			set
			{
				CheckOut();
			}
		}

		/// <summary>
		/// A null package gives false and changes nothing. Otherwise the package's ProjectContent
		/// service becomes the owner, and the ContentState assignment goes through the setter
		/// above.
		/// </summary>
		public bool AddToPackage(IContentPackage package)
		{
			if (package == null)
				return false;

			CheckOut();
			this.ProjectContent = package.Service<ProjectContent>();
			ContentState = ContentObjectState.Valid;
			return true;
		}

		/// <summary>
		/// Returns false when the medium belongs to no package; otherwise it checks out and clears
		/// ProjectContent.
		/// </summary>
		public bool RemoveFromPackage()
		{
			if (ProjectContent == null)
				return false;

			CheckOut();
			ProjectContent = null;
			ContentState = ContentObjectState.Invalid;
			return true;
		}

		#endregion

		#region Object Members

		/// <summary>
		/// The hash is built from ID, so objects that compare equal must share an ID.
		/// </summary>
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

		#region Helpers
		/// <summary>
		/// Reads the rest of the stream from its current position until it ends, then closes it. Any
		/// exception gives null instead of being thrown.
		/// </summary>
		internal static byte[] ReadStream(Stream stream)
		{
			try
			{
				// The buffer is sized to the bytes left, so a stream of length 10 at position 4
				// gets 6 bytes.
				var streamBuffer = new byte[stream.Length - stream.Position];
				int total = 0, read;
				// Read may return fewer bytes than asked, so the loop runs until the buffer is
				// full or Read returns 0.
				while (total < streamBuffer.Length && (read = stream.Read(streamBuffer, total, streamBuffer.Length - total)) > 0)
					total += read;
				// When the stream ends early, for example after 3 of 6 bytes, the buffer shrinks
				// to 3.
				if (total < streamBuffer.Length)
					Array.Resize(ref streamBuffer, total);
				// The caller's stream is closed only when the read succeeds; after an exception it
				// stays open.
				stream.Close();
				return streamBuffer;
			}
			catch (Exception)
			{ }
			return null;
		}
		#endregion
	}
}
