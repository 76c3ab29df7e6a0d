/*
 * Supplies the property grid with subtotal switches for an axis group bound to a local-server OLAP
 * list. GetProperties takes the base list's descriptors and, when the list's database alias
 * reports subtotal support, appends seven boolean descriptors: Sum, Count, Avg, Variance, Stddev,
 * Min and Max. Each descriptor reads and writes one flag on the group's drilledList.SubTotals and
 * wraps it as a TBoolean. Writes go through BooleanTypeConverter, and after each write
 * drilledList.FireEvent is raised with the group's view. Any other instance makes GetProperties
 * throw.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.ObjectProperties.ListsProperties;

namespace EltaNor.ObjectProperties {
	/// <summary>
	/// Sealed converter whose only override decides which properties an AxisOlapListGroup exposes;
	/// the nested descriptor classes are the entries it may add.
	/// </summary>
	sealed class AxisOlapListTypeConverter : ListTypeConverter {

		/// <summary>
		/// Builds the property set in three gates: the instance must be an AxisOlapListGroup, its
		/// List must be an ILocalServerOlapList, and subtotal descriptors are added only if the
		/// alias allows them.
		/// </summary>
		public override PropertyDescriptorCollection  GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {

			// The component comes from context.Instance, not from value, so the grid must supply a
			// context whose Instance is the group.
			AxisOlapListGroup item = context.Instance as AxisOlapListGroup;

			if(item != null) {
				// Lists that are not local-server OLAP lists fail this cast and end at the throw
				// below.
				ILocalServerOlapList list = item.List as ILocalServerOlapList;

				if(list != null) {
					// The base descriptors come first, so the subtotal entries appear after them
					// in the collection.
					PropertyDescriptorCollection pdc = base.GetProperties (context, value, attributes);
					
					IDatabaseAlias alias = list.Alias;

					// A null alias or one without subtotal capability returns the base set
					// unchanged, so the subtotal switches are hidden rather than shown as
					// disabled.
					if(alias != null && alias.Capabilities.HasSubtotals) {
						pdc.Add(new SumPropertyDescriptor());
						pdc.Add(new CountPropertyDescriptor());
						pdc.Add(new AvgPropertyDescriptor());
						pdc.Add(new VariancePropertyDescriptor());
						pdc.Add(new StddevPropertyDescriptor());

						// Min and Max are added last and use the same Subtotals category as the
						// other five.
						pdc.Add(new MinPropertyDescriptor());
						pdc.Add(new MaxPropertyDescriptor());
					}

					return pdc;
				}
			}

			// Reached for any instance other than an AxisOlapListGroup over an
			// ILocalServerOlapList; the grid gets an exception, not an empty collection.
			throw new NotSupportedException();
		}
	
		/// <summary>
		/// Boolean switch for the Sum subtotal; its name, description and category are localized
		/// resource strings looked up at construction and on each property read.
		/// </summary>
		class SumPropertyDescriptor : SimplePropertyDescriptor {
			public SumPropertyDescriptor () : base ( typeof (AdhocBaseGroup), TheResources.GetString("SW_Name_Subtotals_Sum"), typeof(bool)) {}
			public override string Description {
				get {
					return TheResources.GetString("SW_Description_Subtotals_Sum");
				}
			}
			public override string Category {
				get {
					return TheResources.GetString("SW_Category_Subtotals");
				}
			}
			public override bool IsReadOnly {
				get {
					return false;
				}
			}
			/// <summary>
			/// A new BooleanTypeConverter is returned on every call, so the grid edits the value
			/// through it instead of the plain bool default.
			/// </summary>
			public override TypeConverter Converter {
				get {
					return new BooleanTypeConverter();
				}
			}
			/// <summary>
			/// Wraps the raw flag in a TBoolean so the value matches what SetValue casts back. A
			/// component that is not an AxisOlapListGroup throws InvalidCastException here.
			/// </summary>
			public override object GetValue(object component) {
				AxisOlapListGroup item = (AxisOlapListGroup) component;
				return( new TBoolean(item.drilledList.SubTotals.Sum));
			}
			public override void SetValue(object component, object value) {
				AxisOlapListGroup item = (AxisOlapListGroup) component;
				// The assignment's result is the new flag value, so the if tests what was just
				// written. Setting true also sets SubTotals.Enable to true. Setting false leaves
				// Enable as it was, so clearing every flag does not switch subtotals off.
				if(item.drilledList.SubTotals.Sum = (TBoolean)value) {
					item.drilledList.SubTotals.Enable = true;
				}

				// Raised after every write, whether the flag went on or off, so listeners on the
				// view refresh.
				item.drilledList.FireEvent(item.view);
			}
		}

		/// <summary>
		/// Same pattern as Sum, bound to SubTotals.Count.
		/// </summary>
		class CountPropertyDescriptor : SimplePropertyDescriptor {
			public CountPropertyDescriptor () : base ( typeof (AdhocBaseGroup), TheResources.GetString("SW_Name_Subtotals_Count"), typeof(bool)) {}
			public override string Description {
				get {
					return TheResources.GetString("SW_Description_Subtotals_Count");
				}
			}
			public override string Category {
				get {
					return TheResources.GetString("SW_Category_Subtotals");
				}
			}
			public override bool IsReadOnly {
				get {
					return false;
				}
			}
			public override TypeConverter Converter {
				get {
					return new BooleanTypeConverter();
				}
			}
			public override object GetValue(object component) {
				AxisOlapListGroup item = (AxisOlapListGroup) component;
				return( new TBoolean(item.drilledList.SubTotals.Count));
			}
			public override void SetValue(object component, object value) {
				AxisOlapListGroup item = (AxisOlapListGroup) component;
				if(item.drilledList.SubTotals.Count = (TBoolean)value) {
					item.drilledList.SubTotals.Enable = true;
				}

				item.drilledList.FireEvent(item.view);
			}
		}

		/// <summary>
		/// Same pattern as Sum, bound to SubTotals.Avg.
		/// </summary>
		class AvgPropertyDescriptor : SimplePropertyDescriptor {
			public AvgPropertyDescriptor () : base ( typeof (AdhocBaseGroup), TheResources.GetString("SW_Name_Subtotals_Avg"), typeof(bool)) {}
			public override string Description {
				get {
					return TheResources.GetString("SW_Description_Subtotals_Avg");
				}
			}
			public override string Category {
				get {
					return TheResources.GetString("SW_Category_Subtotals");
				}
			}
			public override bool IsReadOnly {
				get {
					return false;
				}
			}
			public override TypeConverter Converter {
				get {
					return new BooleanTypeConverter();
				}
			}
			public override object GetValue(object component) {
				AxisOlapListGroup item = (AxisOlapListGroup) component;
				return( new TBoolean(item.drilledList.SubTotals.Avg));
			}
			public override void SetValue(object component, object value) {
				AxisOlapListGroup item = (AxisOlapListGroup) component;
				if(item.drilledList.SubTotals.Avg = (TBoolean)value) {
					item.drilledList.SubTotals.Enable = true;
				}

				item.drilledList.FireEvent(item.view);
			}
		}

		/// <summary>
		/// Same pattern as Sum, bound to SubTotals.Variance.
		/// </summary>
		class VariancePropertyDescriptor : SimplePropertyDescriptor {
			public VariancePropertyDescriptor() : base ( typeof (AdhocBaseGroup), TheResources.GetString("SW_Name_Subtotals_Variance"), typeof(bool)) {}
			public override string Description {
				get {
					return TheResources.GetString("SW_Description_Subtotals_Variance");
				}
			}
			public override string Category {
				get {
					return TheResources.GetString("SW_Category_Subtotals");
				}
			}
			public override bool IsReadOnly {
				get {
					return false;
				}
			}
			public override TypeConverter Converter {
				get {
					return new BooleanTypeConverter();
				}
			}
			public override object GetValue(object component) {
				AxisOlapListGroup item = (AxisOlapListGroup) component;
				return( new TBoolean(item.drilledList.SubTotals.Variance));
			}
			public override void SetValue(object component, object value) {
				AxisOlapListGroup item = (AxisOlapListGroup) component;
				if(item.drilledList.SubTotals.Variance = (TBoolean)value) {
					item.drilledList.SubTotals.Enable = true;
				}

				item.drilledList.FireEvent(item.view);
			}
		}

		/// <summary>
		/// Same pattern as Sum, bound to SubTotals.Stddev.
		/// </summary>
		class StddevPropertyDescriptor : SimplePropertyDescriptor {
			public StddevPropertyDescriptor() : base ( typeof (AdhocBaseGroup), TheResources.GetString("SW_Name_Subtotals_Stddev"), typeof(bool)) {}
			public override string Description {
				get {
					return TheResources.GetString("SW_Description_Subtotals_Stddev");
				}
			}
			public override string Category {
				get {
					return TheResources.GetString("SW_Category_Subtotals");
				}
			}
			public override bool IsReadOnly {
				get {
					return false;
				}
			}
			public override TypeConverter Converter {
				get {
					return new BooleanTypeConverter();
				}
			}
			public override object GetValue(object component) {
				AxisOlapListGroup item = (AxisOlapListGroup) component;
				return( new TBoolean(item.drilledList.SubTotals.Stddev));
			}
			public override void SetValue(object component, object value) {
				AxisOlapListGroup item = (AxisOlapListGroup) component;
				if(item.drilledList.SubTotals.Stddev = (TBoolean)value) {
					item.drilledList.SubTotals.Enable = true;
				}

				item.drilledList.FireEvent(item.view);
			}
		}

		/// <summary>
		/// Same pattern as Sum, bound to SubTotals.Min.
		/// </summary>
		class MinPropertyDescriptor : SimplePropertyDescriptor {
			public MinPropertyDescriptor() : base ( typeof (AdhocBaseGroup), TheResources.GetString("SW_Name_Subtotals_Min"), typeof(bool)) {}
			public override string Description {
				get {
					return TheResources.GetString("SW_Description_Subtotals_Min");
				}
			}
			public override string Category {
				get {
					return TheResources.GetString("SW_Category_Subtotals");
				}
			}
			public override bool IsReadOnly {
				get {
					return false;
				}
			}
			public override TypeConverter Converter {
				get {
					return new BooleanTypeConverter();
				}
			}
			public override object GetValue(object component) {
				AxisOlapListGroup item = (AxisOlapListGroup) component;
				return( new TBoolean(item.drilledList.SubTotals.Min));
			}
			public override void SetValue(object component, object value) {
				AxisOlapListGroup item = (AxisOlapListGroup) component;
				if(item.drilledList.SubTotals.Min = (TBoolean)value) {
					item.drilledList.SubTotals.Enable = true;
				}

				item.drilledList.FireEvent(item.view);
			}
		}

		/// <summary>
		/// Same pattern as Sum, bound to SubTotals.Max.
		/// </summary>
		class MaxPropertyDescriptor : SimplePropertyDescriptor {
			public MaxPropertyDescriptor() : base ( typeof (AdhocBaseGroup), TheResources.GetString("SW_Name_Subtotals_Max"), typeof(bool)) {}
			public override string Description {
				get {
					return TheResources.GetString("SW_Description_Subtotals_Max");
				}
			}
			public override string Category {
				get {
					return TheResources.GetString("SW_Category_Subtotals");
				}
			}
			public override bool IsReadOnly {
				get {
					return false;
				}
			}
			public override TypeConverter Converter {
				get {
					return new BooleanTypeConverter();
				}
			}
			public override object GetValue(object component) {
				AxisOlapListGroup item = (AxisOlapListGroup) component;
				return( new TBoolean(item.drilledList.SubTotals.Max));
			}
			public override void SetValue(object component, object value) {
				AxisOlapListGroup item = (AxisOlapListGroup) component;
				// As in every descriptor here, turning Max on switches Enable on, but turning it
				// off never switches Enable off.
				if(item.drilledList.SubTotals.Max = (TBoolean)value) {
					item.drilledList.SubTotals.Enable = true;
				}

				item.drilledList.FireEvent(item.view);
			}
		}
	}
}
