/*
 * Exposes an OLAP cube to a property grid. A holder class carries the cube, and a type converter
 * builds read-only rows for its name, description, unique name and parent unique name. An advanced
 * converter adds an editable SAP variables row when the cube's parent alias is of SAP type. The
 * CubeProperties wrapper subscribes to the cube's Refreshed event when it is built and re-raises
 * it as its own Refresh event until Detach is called. Descriptors hold the cube itself, so each
 * value is read from the cube whenever the grid asks for it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.ObjectModel;
using INamedObject = AlnoLix.ObjectModel.INamedObject;
using EltaNor.ObjectProperties.Common;

namespace EltaNor.ObjectProperties
{
	// class ICubeTypeConverter -------------------------------------------------
	//
	[TypeConverter(typeof(ICubeTypeConverter))]
	public class ICubePropertiesBase
	{
		/// <summary>
		/// Public field that ICubeTypeConverter.GetProperties reads through context.Instance; every
		/// base descriptor reads from the cube taken from here.
		/// </summary>
		public ICube ICube;

		public ICubePropertiesBase(ICube icube)
		{
			ICube = icube;
		}
	}

	// class iCubeProperties -------------------------------------------------
	//
	[TypeConverter(typeof(ICubeTypeConverterAdv))]
	internal class CubeProperties : ICubePropertiesBase, IObjectProperties
	{
		/// <summary>
		/// True from construction until the first Detach; it keeps the handler from being removed
		/// twice.
		/// </summary>
		private bool _attached;

		#region IObjectProperties Members

		public event System.EventHandler Refresh;

		public string ObjectName
		{
			get { return ICube.DisplayName; }
		}

		public bool Attached
		{
			get { return _attached; }
		}

		#endregion

		public CubeProperties(ICube cube)
			: base(cube)
		{
			// Pairs with the removal in Detach; until then the cube's event list holds a reference
			// to this wrapper.
			ICube.Refreshed += OnEventCubeRefreshed;
			_attached = true;
		}

		public void Detach()
		{
			// A second Detach call finds the flag false and does nothing, so the -= runs at most
			// once.
			if (_attached)
			{
				ICube.Refreshed -= OnEventCubeRefreshed;

				_attached = false;
			}
		}

		private void OnEventCubeRefreshed(object sender, System.EventArgs e)
		{
			// Re-raises with this wrapper as sender and empty args, dropping the cube's own sender
			// and arguments.
			OnRefresh(System.EventArgs.Empty);
		}

		protected virtual void OnRefresh(System.EventArgs e)
		{
			// With no subscribers the event field is null and nothing is raised.
			if (Refresh != null)
			{
				Refresh(this, e);
			}
		}
	}

	// class ICubeTypeConverter -------------------------------------------------
	//
	public class ICubeTypeConverter : TypeConverter
	{
		/// <summary>
		/// Overwritten on every GetProperties call with the cube of the object currently in the
		/// grid; CachedPermission also reads it.
		/// </summary>
		private ICube _type;
	   
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		private object _cachedPermission;
		/// <summary>
		/// Reads _type.Permission once per converter instance and keeps it, so it must first be
		/// read after GetProperties has set _type. Later GetProperties calls for another cube do
		/// not clear the kept value. The cast back assumes Permission returned an
		/// ObjectPermissionAccess.
		/// </summary>
		internal virtual ObjectPermissionAccess CachedPermission
		{
			get
			{
				if (_cachedPermission == null)
				{
					_cachedPermission = _type.Permission;
				}
				return (ObjectPermissionAccess) _cachedPermission;
			}
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// context.Instance must be an ICubePropertiesBase (CubeProperties qualifies); any
			// other instance makes this cast throw.
			_type = ((ICubePropertiesBase) context.Instance).ICube;

			// The ArrayList is turned into a typed PropertyDescriptor array to build the
			// collection; the rows keep the order in which they are listed here.
			PropertyDescriptor[] specs = (PropertyDescriptor[]) new ArrayList
				{
					new NamePropertyDescriptor(this, _type),
					new DescriptionPropertyDescriptor(this, _type),
					new IDPropertyDescriptor(this, _type),
					new AliasNamePropertyDescriptor(this, _type),
				}.ToArray(typeof(PropertyDescriptor));
  
			return new PropertyDescriptorCollection(specs);
		}

		/// <summary>
		/// Each nested descriptor follows the same shape: a localized name, description and
		/// category from TheResources, IsReadOnly true, a GetValue that reads one cube member, and
		/// an empty SetValue.
		/// </summary>
		private class NamePropertyDescriptor : SimplePropertyDescriptor
		{
			private ICubeTypeConverter _parent;
			private ICube _type;

			public NamePropertyDescriptor(ICubeTypeConverter _parent, ICube _type)
				: base(typeof(ICubePropertiesBase), TheResources.GetString("Name_Name"), typeof(string))
			{
				this._parent = _parent;
				this._type = _type;
			}

			public override string Description
			{
				get { return TheResources.GetString("Description_Name"); }
			}

			public override string Category
			{
				get { return TheResources.GetString("Category_General"); }
			}

			public override bool IsReadOnly
			{
				get { return true; }
			}

			public override object GetValue(object component)
			{
				// Read on each call rather than copied in the constructor, so the value follows
				// the cube's current DisplayName.
				return _type.DisplayName;
			}

			/// <summary>
			/// Empty because IsReadOnly is true; writes from the grid have no effect.
			/// </summary>
			public override void SetValue(object component, object value)
			{
			}
		}

		private class DescriptionPropertyDescriptor : SimplePropertyDescriptor
		{
			private ICubeTypeConverter _parent;
			private ICube _type;

			public DescriptionPropertyDescriptor(ICubeTypeConverter _parent, ICube _type)
				: base(typeof(ICubePropertiesBase), TheResources.GetString("Name_Description"), typeof(string))
			{
				this._parent = _parent;
				this._type = _type;
			}

			public override string Description
			{
				get { return TheResources.GetString("Description_Description"); }
			}

			public override string Category
			{
				get { return TheResources.GetString("Category_General"); }
			}

			public override bool IsReadOnly
			{
				get { return true; }
			}

			public override object GetValue(object component)
			{
				return _type.Description;
			}

			public override void SetValue(object component, object value)
			{
			}
		}

		private class IDPropertyDescriptor : SimplePropertyDescriptor
		{
			private ICubeTypeConverter _parent;
			private ICube _type;

			public IDPropertyDescriptor(ICubeTypeConverter _parent, ICube _type)
				: base(typeof(ICubePropertiesBase), TheResources.GetString("Name_ID"), typeof(string))
			{
				this._parent = _parent;
				this._type = _type;
			}

			public override string Description
			{
				get { return TheResources.GetString("Description_ID"); }
			}

			public override string Category
			{
				get { return TheResources.GetString("Category_General"); }
			}

			public override bool IsReadOnly
			{
				get { return true; }
			}

			public override object GetValue(object component)
			{
				// The ID row shows the cube's UniqueName.
				return _type.UniqueName;
			}

			public override void SetValue(object component, object value)
			{
			}
		}
		/// <summary>
		/// Placed in the Advanced category, unlike the three General rows above.
		/// </summary>
		private class AliasNamePropertyDescriptor : SimplePropertyDescriptor
		{
			private ICubeTypeConverter _parent;
			private ICube _type;

			public AliasNamePropertyDescriptor(ICubeTypeConverter _parent, ICube _type)
				: base(typeof(ICubePropertiesBase), TheResources.GetString("SW_Name_AliasName"), typeof(string))
			{
				this._parent = _parent;
				this._type = _type;
			}

			public override string Description
			{
				get { return TheResources.GetString("SW_Description_AliasName"); }
			}

			public override string Category
			{
				get { return TheResources.GetString("Category_Advanced"); }
			}

			public override bool IsReadOnly
			{
				get { return true; }
			}

			public override object GetValue(object component)
			{
				// Parent is the cube's database alias, which the Adv converter reads as an
				// IDatabaseAlias; the row shows that alias's UniqueName.
				return _type.Parent.UniqueName;
			}

			public override void SetValue(object component, object value)
			{
			}
		}
	}

	/// <summary>
	/// Used by CubeProperties through its attribute. For a cube whose parent alias Type is Sap, the
	/// grid gets five rows: Name, Description, ID, alias name and SAP variables links. For any
	/// other alias type, or when the instance is only an ICubePropertiesBase, it gets the base
	/// four.
	/// </summary>
	internal sealed class ICubeTypeConverterAdv : ICubeTypeConverter
	{
		public override PropertyDescriptorCollection GetProperties(
			ITypeDescriptorContext context,
			object value, Attribute[] attributes)
		{
			// The base call also sets the shared _type, so the base state is in place before the
			// SAP check.
			PropertyDescriptorCollection specs =
				base.GetProperties(context, value, attributes);

			// The as-cast lets plain ICubePropertiesBase instances through with only the base
			// rows.
			CubeProperties cubeprop = context.Instance as CubeProperties;
			if (cubeprop != null)
			{
				IDatabaseAlias alias = cubeprop.ICube.Parent;
				// The cube must have a parent alias here; its Type decides whether the SAP row is
				// added.
				if (alias.Type == Torvodex.Olap.ObjectModel.DatabaseAliasType.Sap)
				{
					specs.Add(new SapVariablesLinksPropertyDescriptor());
				}
			}

			return specs;
		}

		/// <summary>
		/// Modal editor for the SAP variables row. It opens a dialog over the cube itself and hands
		/// back the unchanged value, so changes are made inside the dialog and not through
		/// SetValue.
		/// </summary>
		public class SapVariablesLinsEditor : UITypeEditor
		{
			public override System.Drawing.Design.UITypeEditorEditStyle
				GetEditStyle(ITypeDescriptorContext context)
			{
				return System.Drawing.Design.UITypeEditorEditStyle.Modal;
			}

			public override object EditValue(
				ITypeDescriptorContext context,
				IServiceProvider provider,
				object value)
			{
				// Only CubeProperties instances carry a cube to edit; for any other instance the
				// editor returns without showing anything.
				CubeProperties cp = context.Instance as CubeProperties;
				if (cp != null)
				{
					SapVariablesDefinitions sapDeifnitions =
						new SapVariablesDefinitions(ObjectProperties.ApplicationConnection, cp.ICube);
					// Blocks until the dialog closes; the dialog gets
					// ObjectProperties.ApplicationConnection and the cube.
					sapDeifnitions.ShowDialog();
				}

				// Returning the incoming value, which is null from GetValue, leaves the grid value
				// unchanged.
				return value;
			}
		}
		/// <summary>
		/// A row with no value of its own; it exists to put an editor button in the grid.
		/// </summary>
		private class SapVariablesLinksPropertyDescriptor : SimplePropertyDescriptor
		{
			public SapVariablesLinksPropertyDescriptor()
				: base(typeof(EltaNor.ObjectProperties.IExcelAdhocReportPropertiesBase)
				, TheResources.GetString("SW_Name_SapVariablesLinks")
				, typeof(string))
			{ }

			public override string Description
			{
				get { return TheResources.GetString("SW_Description_SapVariablesLinks"); }
			}

			public override string Category
			{
				get { return TheResources.GetString("Category_Advanced"); }
			}

			public override bool IsReadOnly
			{
				// False so the grid allows opening the editor; SetValue still discards any value.
				get { return false; }
			}

			public override object GetEditor(Type editorBaseType)
			{
				// Returns the editor whatever editorBaseType is requested.
				return new SapVariablesLinsEditor();
			}

			public override object GetValue(object component)
			{
				// Null is shown as an empty value, and the editor passes it back unchanged.
				return null;
			}

			public override void SetValue(object component, object value)
			{ }
		}
	}
}
