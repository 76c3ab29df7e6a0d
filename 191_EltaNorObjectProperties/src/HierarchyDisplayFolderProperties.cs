/*
 * Presents a hierarchy display folder in a property grid. The base class holds the folder for
 * IHierarchyDisplayFolderTypeConverter, and the wrapper forwards the folder's Refreshed event as
 * its own Refresh from construction until Detach.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.ObjectModel;

namespace EltaNor.ObjectProperties
{
	// class IHierarchyDisplayFolderTypeConverter -------------------------------------------------
	//
	[TypeConverter(typeof(IHierarchyDisplayFolderTypeConverter))]
	public class IHierarchyDisplayFolderPropertiesBase
	{
		public IHierarchyFolder IHierarchyFolder;

		public IHierarchyDisplayFolderPropertiesBase(IHierarchyFolder folder)
		{
			IHierarchyFolder = folder;
		}
	}

	// class IHierarchyDisplayFolderProperties -------------------------------------------------
	//
	internal class HierarchyDisplayFolderProperties : IHierarchyDisplayFolderPropertiesBase, IObjectProperties
	{
		/// <summary>
		/// True between construction and the first Detach; a second Detach does nothing.
		/// </summary>
		private bool _attached;

		#region IObjectProperties Members

		public event System.EventHandler Refresh;

		public string ObjectName
		{
			get { return IHierarchyFolder.DisplayName; }
		}

		public bool Attached
		{
			get { return _attached; }
		}

		#endregion

		public HierarchyDisplayFolderProperties(IHierarchyFolder hierarchyFolder)
			: base(hierarchyFolder)
		{
			IHierarchyFolder.Refreshed += OnEventHierarchyDisplayFolderRefreshed;
			_attached = true;
		}

		public void Detach()
		{
			if (_attached)
			{
				IHierarchyFolder.Refreshed -= OnEventHierarchyDisplayFolderRefreshed;

				_attached = false;
			}
		}

		private void OnEventHierarchyDisplayFolderRefreshed(object sender, System.EventArgs e)
		{
			// The sender becomes this wrapper, and the folder's event args are replaced by
			// EventArgs.Empty.
			OnRefresh(System.EventArgs.Empty);
		}

		protected virtual void OnRefresh(System.EventArgs e)
		{
			if (Refresh != null)
			{
				Refresh(this, e);
			}
		}
	}

}
