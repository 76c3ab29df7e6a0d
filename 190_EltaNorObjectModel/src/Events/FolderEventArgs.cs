using System;

namespace EltaNor.ObjectModel.Events
{
	/// <summary>
	/// Event data for a single folder.
	/// </summary>
	public sealed class FolderEventArgs : EventArgs
	{
		private IFolder _folder;

		internal FolderEventArgs(IFolder folder)
		{
			_folder = folder;
		}

		/// <summary>
		/// This property gets folder part of this event data.
		/// </summary>
		public IFolder Folder
		{
			get
			{
				return _folder;
			}
		}
	}
}
