/*
 * Presents a hierarchy in a property grid as four read-only entries: display name, description,
 * unique name shown under the ID label, and cardinality. GetProperties fetches the hierarchy from
 * the grid's selected object, stores it in a field and passes it to each nested descriptor. Each
 * descriptor's GetValue reads that captured reference on every call. Three entries sit in the
 * General category and cardinality sits in Advanced, all labelled through TheResources keys.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Collections;
using System.ComponentModel.Design;
using EltaNor.ObjectModel;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.ObjectProperties
{
	public class IHierarchyTypeConverter : TypeConverter
	{
		/// <summary>
		/// Holds the hierarchy from the latest GetProperties call. Descriptors made earlier keep
		/// the reference they were given, so replacing this field does not change what they show.
		/// </summary>
		private IHierarchy _type;

		//	Initial section:

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// Requires context.Instance to be an IHierarchyPropertiesBase. Anything else throws
			// InvalidCastException, and a null context throws NullReferenceException.
			_type = ((IHierarchyPropertiesBase)(context.Instance)).IHierarchy;
			// ArrayList.ToArray with the element type yields a PropertyDescriptor array, so the
			// cast on the result cannot fail.
			PropertyDescriptor[] propertyListValues = (PropertyDescriptor[])new ArrayList() {
				new NamePropertyDescriptor(this, _type),
				new DescriptionPropertyDescriptor(this, _type),
				new IDPropertyDescriptor(this, _type),
				new CardinalityPropertyDescriptor(this, _type),
			}.ToArray(typeof(PropertyDescriptor));

			return new PropertyDescriptorCollection(propertyListValues);
		}

		//	Single property descriptor
		private class NamePropertyDescriptor : SimplePropertyDescriptor
		{
			IHierarchyTypeConverter _parent;
			IHierarchy _type;

			public NamePropertyDescriptor(IHierarchyTypeConverter _parent, IHierarchy _type)
				: base(typeof(IHierarchyPropertiesBase),
					TheResources.GetString("Name_Name"), typeof(string))
			{
				this._parent = _parent;
				this._type = _type;
			}

			//	Strings
			public override string Description
			{
				get { return TheResources.GetString("Description_Name"); }
			}
			public override string Category
			{
				get { return TheResources.GetString("Category_General"); }
			}
			//	Flags

			public override bool IsReadOnly
			{
				get
				{
					return true;
				}
			}

			public override object GetValue(object component)
			{
				return _type.DisplayName;
			}

			/// <summary>
			/// Left empty because IsReadOnly is always true for this entry. The same holds for the
			/// other descriptors below.
			/// </summary>
			public override void SetValue(object component, object value)
			{
			}
		}

		private class DescriptionPropertyDescriptor : SimplePropertyDescriptor
		{
			IHierarchyTypeConverter _parent;
			IHierarchy _type;

			public DescriptionPropertyDescriptor(IHierarchyTypeConverter _parent, IHierarchy _type)
				: base(typeof(IHierarchyPropertiesBase),
					TheResources.GetString("Name_Description"), typeof(string))
			{
				this._parent = _parent;
				this._type = _type;
			}

			//	Strings
			public override string Description
			{
				get { return TheResources.GetString("Description_Description"); }
			}
			public override string Category
			{
				get { return TheResources.GetString("Category_General"); }
			}
			//	Flags

			public override bool IsReadOnly
			{
				get
				{
					return true;
				}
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
			IHierarchyTypeConverter _parent;
			IHierarchy _type;

			public IDPropertyDescriptor(IHierarchyTypeConverter _parent, IHierarchy _type)
				: base(typeof(IHierarchyPropertiesBase),
				TheResources.GetString("Name_ID"), typeof(string))
			{
				this._parent = _parent;
				this._type = _type;
			}

			//	Strings
			public override string Description
			{
				get { return TheResources.GetString("Description_ID"); }
			}
			public override string Category
			{
				get { return TheResources.GetString("Category_General"); }
			}
			//	Flags

			public override bool IsReadOnly
			{
				get
				{
					return true;
				}
			}

			public override object GetValue(object component)
			{
				// The ID label shows UniqueName rather than a separate identifier property.
				return _type.UniqueName;
			}

			public override void SetValue(object component, object value)
			{
			}
		}

		private class CardinalityPropertyDescriptor : SimplePropertyDescriptor
		{
			IHierarchyTypeConverter _parent;
			IHierarchy _type;

			/// <summary>
			/// Declared with property type long and grouped under Advanced instead of General.
			/// </summary>
			public CardinalityPropertyDescriptor(IHierarchyTypeConverter _parent, IHierarchy _type)
				: base(typeof(IHierarchyPropertiesBase),
				TheResources.GetString("Name_Cardinality"), typeof(long))
			{
				this._parent = _parent;
				this._type = _type;
			}

			//	Strings
			public override string Description
			{
				get { return TheResources.GetString("Description_Cardinality"); }
			}
			public override string Category
			{
				get { return TheResources.GetString("Category_Advanced"); }
			}
			//	Flags

			public override bool IsReadOnly
			{
				get
				{
					return true;
				}
			}

			public override object GetValue(object component)
			{
				// Read live on every call, so the grid shows the hierarchy's current cardinality
				// whenever it asks.
				return this._type.Cardinality;
			}

			public override void SetValue(object component, object value)
			{
			}
		}
	}
}
