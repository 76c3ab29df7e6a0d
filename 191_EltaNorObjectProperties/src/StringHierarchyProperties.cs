/*
 * Presents a string hierarchy in a property grid. IStringHierarchyPropertiesBase holds it for
 * IStringHierarchyTypeConverter, and StringHierarchyProperties relays its Refreshed event as
 * Refresh between construction and Detach.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.ObjectModel;

namespace EltaNor.ObjectProperties
{
	// class IStringHierarchyTypeConverter -------------------------------------------------
	//
	[TypeConverter(typeof(IStringHierarchyTypeConverter))]
	public class IStringHierarchyPropertiesBase
	{
		public IStringHierarchy IStringHierarchy;

		public IStringHierarchyPropertiesBase(IStringHierarchy istringhierarchy)
		{
			IStringHierarchy = istringhierarchy;
		}
	}

	// class IStringHierarchyProperties -------------------------------------------------
	//
	internal class StringHierarchyProperties : IStringHierarchyPropertiesBase, IObjectProperties
	{
		/// <summary>
		/// True until the first Detach; later calls do nothing.
		/// </summary>
		private bool _attached;

		#region IObjectProperties Members

		public event System.EventHandler Refresh;

		public string ObjectName
		{
			get { return IStringHierarchy.DisplayName; }
		}

		public bool Attached
		{
			get { return _attached; }
		}

		#endregion

		public StringHierarchyProperties(IStringHierarchy stringHierarchy)
			: base(stringHierarchy)
		{
			IStringHierarchy.Refreshed += OnEventStringHierarchyRefreshed;
			_attached = true;
		}

		public void Detach()
		{
			if (_attached)
			{
				// Removing the handler stops the string hierarchy from calling into this wrapper.
				IStringHierarchy.Refreshed -= OnEventStringHierarchyRefreshed;

				_attached = false;
			}
		}

		private void OnEventStringHierarchyRefreshed(object sender, System.EventArgs e)
		{
			// Re-raised with this wrapper as sender and EventArgs.Empty.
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
