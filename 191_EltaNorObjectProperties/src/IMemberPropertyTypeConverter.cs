/*
 * Presents a member property in a property grid as three read-only General entries: display name,
 * description and unique name shown under the ID label. GetProperties casts the grid's selected
 * object to IMemberPropertyPropertiesBase, takes the member property and binds one nested
 * descriptor to it per entry. The descriptors read through their own captured reference, not the
 * component argument, so they keep showing the object they were built for.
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
	public class IMemberPropertyTypeConverter : TypeConverter
	{
		/// <summary>
		/// Overwritten on each GetProperties call. Descriptors built earlier are unaffected.
		/// </summary>
		private IMemberProperty _type;

		//	Initial section:

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// A null context or an instance of another type makes this line throw.
			_type = ((IMemberPropertyPropertiesBase)(context.Instance)).IMemberProperty;
			PropertyDescriptor[] propertyListValues = (PropertyDescriptor[])new ArrayList() {
				new NamePropertyDescriptor(this, _type),
				new DescriptionPropertyDescriptor(this, _type),
				new IDPropertyDescriptor(this, _type),
			}.ToArray(typeof(PropertyDescriptor));

			return new PropertyDescriptorCollection(propertyListValues);
		}

		//	Single property descriptor
		private class NamePropertyDescriptor : SimplePropertyDescriptor
		{
			IMemberPropertyTypeConverter _parent;
			IMemberProperty _type;

			/// <summary>
			/// Label, description and category text come from TheResources keys that the other
			/// converters share, such as Name_Name.
			/// </summary>
			public NamePropertyDescriptor(IMemberPropertyTypeConverter _parent, IMemberProperty _type)
				: base(typeof(IMemberPropertyPropertiesBase),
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
				// Fetched on every call, so a display name changed elsewhere shows on the next
				// read.
				return _type.DisplayName;
			}

			public override void SetValue(object component, object value)
			{
			}
		}

		private class DescriptionPropertyDescriptor : SimplePropertyDescriptor
		{
			IMemberPropertyTypeConverter _parent;
			IMemberProperty _type;

			public DescriptionPropertyDescriptor(IMemberPropertyTypeConverter _parent, IMemberProperty _type)
				: base(typeof(IMemberPropertyPropertiesBase),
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

			/// <summary>
			/// Empty: with IsReadOnly true the grid keeps the field read-only, and a direct call
			/// leaves the member property unchanged.
			/// </summary>
			public override void SetValue(object component, object value)
			{
			}
		}

		private class IDPropertyDescriptor : SimplePropertyDescriptor
		{
			IMemberPropertyTypeConverter _parent;
			IMemberProperty _type;

			public IDPropertyDescriptor(IMemberPropertyTypeConverter _parent, IMemberProperty _type)
				: base(typeof(IMemberPropertyPropertiesBase),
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
				// UniqueName is what the ID label shows.
				return _type.UniqueName;
			}

			public override void SetValue(object component, object value)
			{
			}
		}
	}
}
