/*
 * Exposes a calculations collection to a property grid as an expandable node with a single
 * read-only count entry. GetProperties reads the collection from the grid's selected object and
 * builds a count descriptor that keeps its own reference to it. The value shown comes from that
 * reference, not from the component the grid passes in.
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
	public class ICalculationCollectionTypeConverter : TypeConverter
	{
		private ICalculations _type;

		//	Initial section:

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// Throws if context is null or its Instance is not an
			// ICalculationCollectionPropertiesBase. The field is overwritten on every call.
			_type = ((ICalculationCollectionPropertiesBase)(context.Instance)).ICalculationCollection;
			PropertyDescriptor[] propertyListValues = (PropertyDescriptor[])new ArrayList() {
				new CountPropertyDescriptor(this, _type),
			}.ToArray(typeof(PropertyDescriptor));

			return new PropertyDescriptorCollection(propertyListValues);
		}

		//	Single property descriptor
		private class CountPropertyDescriptor : SimplePropertyDescriptor
		{
			ICalculationCollectionTypeConverter _parent;
			ICalculations _type;

			public CountPropertyDescriptor(ICalculationCollectionTypeConverter _parent, ICalculations _type)
				: base(typeof(ICalculationCollectionPropertiesBase),
					TheResources.GetString("Name_Count"), typeof(int))
			{
				this._parent = _parent;
				this._type = _type;
			}

			//	Strings
			public override string Description
			{
				get { return TheResources.GetString("Description_Count"); }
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
				// Count is read on every call rather than stored at construction, so the grid
				// shows the collection's size at the time it asks.
				return this._type.Count;
			}

			public override void SetValue(object component, object value)
			{
			}
		}	//	CountPropertyDescriptor
	}	//	ICalculationCollectionTypeConverter
}
