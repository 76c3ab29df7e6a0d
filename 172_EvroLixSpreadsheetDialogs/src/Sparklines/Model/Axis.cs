namespace EvroLix.SpreadsheetDialogs.Sparklines.Model
{
	using System;
	using System.Xml.Serialization;

	/// <summary>
	/// Axis needed for a Axisgroup in a Sparkline
	/// </summary>
	public class Axis
	{
		#region Constants
		/// <summary>
		/// Name of the element in XML
		/// </summary>
		private const String ELEM_Axis = "Axis";
		/// <summary>
		/// Name of the type atrbiture
		/// </summary>
		private const string ATT_Type = "type";
		/// <summary>
		/// Name of the value attribute
		/// </summary>
		private const string ATT_Value = "value";
		#endregion

		#region Private Fields

		/// <summary>
		/// Type of the axis (with which method its constructed)
		/// </summary>
		private AxisType _type = AxisType.SameForAll;

		/// <summary>
		/// Manual set value of the axis
		/// </summary>
		private double _value;
		
		#endregion

		#region Public Properties

		/// <summary>
		/// gets /sets the Type of the Axis
		/// </summary>
		[XmlAttribute(ATT_Type)]
		public AxisType Type
		{
			// The type defaults to SameForAll when the XML attribute is missing.
			get
			{
				return _type;
			}
			set
			{
				_type = value;
			}
		}

		/// <summary>
		/// Gets / Sets the value for the axis
		/// </summary>
		[XmlAttribute(ATT_Value)]
		public double Value
		{
			// This value is stored for every axis type. It defaults to 0 when the attribute is
			// absent.
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}		
		#endregion
	}
}
