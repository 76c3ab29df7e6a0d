using System;
using System.ComponentModel;
using AlnoLix.ObjectModel;
using EltaNor.ObjectModel.bridaLor;

namespace EltaNor.ObjectProperties
{
	/// <summary>
	/// TypeConverter that displays the report link's properties
	/// </summary>
	sealed class OnVisionReportLinkTypeConvertor : OnVisionReportBaseTypeConverter
	{
		/// <summary>
		/// Method that gets called to retrieve the custom property collection to display 
		/// for a report link.
		/// <para>
		/// This method adds the linked report's name to the base properties and returns them to 
		/// the property browser UI control
		/// </para>
		/// </summary>
		/// <param name="context">Property browser context</param>
		/// <param name="value">Property page object</param>
		/// <param name="attributes">Attribute array to use during the query</param>
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// The base call sets _report from context.Instance, so it must run before _report is
			// read on the next line.
			PropertyDescriptorCollection properties = base.GetProperties(context, value, attributes);
			// The cast gives null if the page's object is not an IReportLink; the descriptor would
			// then fail when the grid reads its value.
			properties.Add(new LinkedReportNamePropertyDescriptor(this, _report as IReportLink));
			return properties;
		}

		/// <summary>
		/// Property description class
		/// </summary>
		private class LinkedReportNamePropertyDescriptor : SimplePropertyDescriptor
		{
			/// <summary>
			/// Stored for symmetry with the other descriptors; no member here reads it.
			/// </summary>
			OnVisionReportLinkTypeConvertor _parent;
			IReportLink _type;

			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="_parent">OnVisionReportLinkTypeConvertor</param>
			/// <param name="_type">IReportLink</param>
			public LinkedReportNamePropertyDescriptor(
				OnVisionReportLinkTypeConvertor _parent,
				IReportLink _type) :
				base(typeof(OnVisionReportBaseProperties),
				TheResources.GetString("Name_LinkedReport"),
				typeof(string))
			{
				this._parent = _parent;
				this._type = _type;
			}

			/// <summary>
			/// Get the description
			/// </summary>
			public override string Description
			{
				get { return TheResources.GetString("Description_LinkedReport"); }
			}

			/// <summary>
			/// Get the Category
			/// </summary>
			public override string Category
			{
				get { return TheResources.GetString("Category_General"); }
			}

			/// <summary>
			/// Determines whether property is editable
			/// </summary>
			public override bool IsReadOnly
			{
				get
				{
					// The linked report is shown for reference only and cannot be changed from the
					// grid.
					return true;
				}
			}

			/// <summary>
			/// Get the value
			/// </summary>
			public override object GetValue(object component)
			{
				// Reads the name live on every grid refresh, so a rename of the target shows
				// without rebuilding the page.
				return _type.Link.LocalizedName;
			}

			/// <summary>
			/// Set the value
			/// </summary>
			public override void SetValue(object component, object value)
			{
			}
		}
	}
}
