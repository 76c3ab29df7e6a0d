/*
 * Shows a level of a hierarchy in a property grid as five read-only entries: display name,
 * description, unique name under the ID label, level number and cardinality. GetProperties casts
 * the grid's selected object to ILevelPropertiesBase, takes its level and builds one nested
 * descriptor per entry, each holding its own reference to that level. Every GetValue reads a live
 * property of that reference and ignores the component passed in, and every SetValue is empty.
 * Name, description and ID go under the General category, while level number and cardinality go
 * under Advanced.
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
	public class ILevelTypeConverter : TypeConverter
	{
		/// <summary>
		/// Replaced on each GetProperties call. Only descriptors built after the replacement see
		/// the new level.
		/// </summary>
		private ILevel _type;

		//	Initial section:

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// Throws if context is null or the instance is of another type. There is no fallback
			// descriptor set.
			_type = ((ILevelPropertiesBase)(context.Instance)).ILevel;
			PropertyDescriptor[] propertyListValues = (PropertyDescriptor[])new ArrayList() {
				// Builds new descriptor objects on every call rather than reusing earlier ones.
				new NamePropertyDescriptor(this, _type),
				new DescriptionPropertyDescriptor(this, _type),
				new IDPropertyDescriptor(this, _type),
				new LevelNumberPropertyDescriptor(this, _type),
				new CardinalityPropertyDescriptor(this, _type),
			}.ToArray(typeof(PropertyDescriptor));

			return new PropertyDescriptorCollection(propertyListValues);
		}

		//	Single property descriptor
		private class NamePropertyDescriptor : SimplePropertyDescriptor
		{
			ILevelTypeConverter _parent;
			ILevel _type;

			/// <summary>
			/// The base constructor takes the declaring component type, the display name looked up
			/// from resources, and the value type string.
			/// </summary>
			public NamePropertyDescriptor(ILevelTypeConverter _parent, ILevel _type)
				: base(typeof(ILevelPropertiesBase),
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

			public override void SetValue(object component, object value)
			{
			}
		}

		private class DescriptionPropertyDescriptor : SimplePropertyDescriptor
		{
			ILevelTypeConverter _parent;
			ILevel _type;

			public DescriptionPropertyDescriptor(ILevelTypeConverter _parent, ILevel _type)
				: base(typeof(ILevelPropertiesBase),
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
			ILevelTypeConverter _parent;
			ILevel _type;

			public IDPropertyDescriptor(ILevelTypeConverter _parent, ILevel _type)
				: base(typeof(ILevelPropertiesBase),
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
				return _type.UniqueName;
			}

			public override void SetValue(object component, object value)
			{
			}
		}

		private class LevelNumberPropertyDescriptor : SimplePropertyDescriptor
		{
			ILevelTypeConverter _parent;
			ILevel _type;

			/// <summary>
			/// Declares int as the value type, while the cardinality descriptor below declares
			/// long.
			/// </summary>
			public LevelNumberPropertyDescriptor(ILevelTypeConverter _parent, ILevel _type)
				: base(typeof(ILevelPropertiesBase),
				TheResources.GetString("Name_LevelNumber"), typeof(int))
			{
				this._parent = _parent;
				this._type = _type;
			}

			//	Strings
			public override string Description
			{
				get { return TheResources.GetString("Description_LevelNumber"); }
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
				// Reads Number at call time, so a renumbered level shows its new number without
				// rebuilding the descriptors.
				return this._type.Number;
			}

			public override void SetValue(object component, object value)
			{
			}
		}

		private class CardinalityPropertyDescriptor : SimplePropertyDescriptor
		{
			ILevelTypeConverter _parent;
			ILevel _type;

			public CardinalityPropertyDescriptor(ILevelTypeConverter _parent, ILevel _type)
				: base(typeof(ILevelPropertiesBase),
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
				// Read live like Number. Both Advanced entries change only through the level
				// object, never through this grid.
				return this._type.Cardinality;
			}

			/// <summary>
			/// Nothing is written here because the entry reports IsReadOnly as true.
			/// </summary>
			public override void SetValue(object component, object value)
			{
			}
		}
	}
}
