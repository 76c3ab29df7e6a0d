using System;

namespace EltaNor.ObjectModel.Events
{
	/// <summary>
	/// Event data carrying a folder collection.
	/// </summary>
	public sealed class FolderCollectionEventArgs : EventArgs
	{
		private IFolderCollection _folders;

		internal FolderCollectionEventArgs(IFolderCollection folders)
		{
			_folders = folders;
		}

		/// <summary>
		/// This property gets folders part of this event data.
		/// </summary>
		public IFolderCollection Folders
		{
			get
			{
				return _folders;
			}
		}
	}
}
