/*
 * Presents a hierarchy in a property grid: the base class holds it for IHierarchyTypeConverter,
 * and HierarchyProperties relays the hierarchy's Refreshed event as Refresh while attached.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.ObjectModel;

namespace EltaNor.ObjectProperties
{
	// class IHierarchyTypeConverter -------------------------------------------------
	//
	[TypeConverter(typeof(IHierarchyTypeConverter))]
	public class IHierarchyPropertiesBase
	{
		public IHierarchy IHierarchy;

		public IHierarchyPropertiesBase(IHierarchy ihierarchy)
		{
			IHierarchy = ihierarchy;
		}
	}

	// class IHierarchyProperties -------------------------------------------------
	//
	internal class HierarchyProperties : IHierarchyPropertiesBase, IObjectProperties
	{
		/// <summary>
		/// Guards Detach so the handler is removed at most once.
		/// </summary>
		private bool _attached;

		#region IObjectProperties Members

		public event System.EventHandler Refresh;

		public string ObjectName
		{
			get { return IHierarchy.DisplayName; }
		}

		public bool Attached
		{
			get { return _attached; }
		}

		#endregion

		public HierarchyProperties(IHierarchy hierarchy)
			: base(hierarchy)
		{
			// Pairs with the removal in Detach; the hierarchy holds a reference to this wrapper
			// until then.
			IHierarchy.Refreshed += OnEventHierarchyRefreshed;
			_attached = true;
		}

		public void Detach()
		{
			if (_attached)
			{
				IHierarchy.Refreshed -= OnEventHierarchyRefreshed;

				_attached = false;
			}
		}

		private void OnEventHierarchyRefreshed(object sender, System.EventArgs e)
		{
			OnRefresh(System.EventArgs.Empty);
		}

		protected virtual void OnRefresh(System.EventArgs e)
		{
			// Listeners see this wrapper as sender, not the hierarchy.
			if (Refresh != null)
			{
				Refresh(this, e);
			}
		}
	}

}
