/*
 * Wraps a single dimension and a dimension collection for property display. Each wrapper
 * subscribes to its object's Refreshed event in the constructor and re-raises it as Refresh, with
 * itself as sender, until Detach removes the handler. The base classes only hold the model object
 * for the type converters named in their attributes.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.ObjectModel;

namespace EltaNor.ObjectProperties
{
	// class IDimensionTypeConverter -------------------------------------------------
	//
	[TypeConverter(typeof(IDimensionTypeConverter))]
	public class IDimensionPropertiesBase
	{
		/// <summary>
		/// Read by IDimensionTypeConverter through the grid's context instance.
		/// </summary>
		public IDimension IDimension;

		public IDimensionPropertiesBase(IDimension idimension)
		{
			IDimension = idimension;
		}
	}

	// class IDimensionProperties -------------------------------------------------
	//
	internal class DimensionProperties : IDimensionPropertiesBase, IObjectProperties
	{
		/// <summary>
		/// Set in the constructor and cleared by the first Detach, so the handler is removed only
		/// once.
		/// </summary>
		private bool _attached;

		#region IObjectProperties Members

		public event System.EventHandler Refresh;

		public string ObjectName
		{
			get { return IDimension.DisplayName; }
		}

		public bool Attached
		{
			get { return _attached; }
		}

		#endregion

		public DimensionProperties(IDimension dimension)
			: base(dimension)
		{
			IDimension.Refreshed += OnEventDimensionRefreshed;
			_attached = true;
		}

		public void Detach()
		{
			if (_attached)
			{
				// Without this removal the dimension's event keeps a reference to this wrapper and
				// keeps calling it.
				IDimension.Refreshed -= OnEventDimensionRefreshed;

				_attached = false;
			}
		}

		private void OnEventDimensionRefreshed(object sender, System.EventArgs e)
		{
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

	// class IDimensionCollectionTypeConverter -------------------------------------------------
	//
	[TypeConverter(typeof(IDimensionCollectionTypeConverter))]
	public class IDimensionCollectionPropertiesBase
	{
		/// <summary>
		/// Holds the whole collection, not one item; the collection wrapper reads no name from it.
		/// </summary>
		public IDimensions IDimensions;

		public IDimensionCollectionPropertiesBase(IDimensions dimensions)
		{
			IDimensions = dimensions;
		}
	}

	// class IDimensionCollectionProperties -------------------------------------------------
	//
	internal class DimensionCollectionProperties : IDimensionCollectionPropertiesBase, IObjectProperties
	{
		private bool _attached;

		#region IObjectProperties Members

		public event System.EventHandler Refresh;

		public string ObjectName
		{
			// A collection has no display name of its own here, so ObjectName is null for this
			// type.
			get { return null; }
		}

		public bool Attached
		{
			get { return _attached; }
		}

		#endregion

		public DimensionCollectionProperties(Torvodex.Olap.ObjectModel.IDimensions dimensions)
			: base(dimensions)
		{
			// Any Refreshed event of the collection becomes a Refresh on this wrapper, re-raised
			// with EventArgs.Empty.
			IDimensions.Refreshed += OnEventDimensionCollectionRefreshed;
			_attached = true;
		}

		public void Detach()
		{
			if (_attached)
			{
				IDimensions.Refreshed -= OnEventDimensionCollectionRefreshed;

				_attached = false;
			}
		}

		private void OnEventDimensionCollectionRefreshed(object sender, System.EventArgs e)
		{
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
