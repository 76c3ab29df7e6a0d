/*
 * Wraps a report-service parameter for application studio, translating its parameter type into
 * DataType and building a typed default value from the parameter's variable. ReportParameter reads
 * name, description and fixed flag straight from the wrapped object and caches its default once
 * built. The default is a ParameterTypedValue, which holds either raw text parsed on demand by
 * type-checked accessors or an ElementTreeNode for list kinds. ReportParameterValue extends that
 * value with a copied list of further values.
 */
using System;
using System.Collections.Generic;


namespace EltaNor.ApplicationStudio.Model
{
	using EltaNor.ObjectModel.bridaLor;
	using MTReport = EltaNor.ObjectModel.bridaLor;
    using QuateTo.ObjectModel;

    /// <summary>
    /// Report parameter object implementation.
    /// </summary>
    internal class ReportParameter : IReportParameter
	{
		/// <summary>
		/// The wrapped report-service parameter that the properties read from; set once in the
		/// constructor.
		/// </summary>
		private MTReport.IReportParameter _reportParameter;
		/// <summary>
		/// Default value built on the first successful read of DefaultValue and reused on later
		/// reads.
		/// </summary>
		private ParameterTypedValue _defaultValue;



		/// <summary>
		/// Converts the report service parameter type
		/// to its equivalent in application studio.
		/// </summary>
		/// <param name="type">The report service parameter type.</param>
		/// <returns>The application studio equivalent.</returns>
 		private static DataType ConvertType(ReportParameterType type)
		{
			// Unknown, and any parameter type not listed below, stay DataType.Unknown; Decimal and
			// Datetime are never produced by this mapping.
			DataType dataType = DataType.Unknown;

			switch (type)
			{
				case ReportParameterType.Unknown:
					dataType = DataType.Unknown;
					break;
				case ReportParameterType.Text:
					dataType = DataType.Text;
					break;
				case ReportParameterType.Integer:
					dataType = DataType.Integer;
					break;
				case ReportParameterType.Boolean:
					dataType = DataType.Boolean;
					break;
				// All nine element, user group and user kinds collapse to List.
				case ReportParameterType.ElementElementIdBased:
				case ReportParameterType.ElementElementNameBased:
				case ReportParameterType.ElementViewIdBased:
				case ReportParameterType.ElementViewNameBased:
				case ReportParameterType.UserGroupUserGroupIdBased:
				case ReportParameterType.UserGroupUserGroupPathBased:
				case ReportParameterType.UserUserIdBased:
				case ReportParameterType.UserUserNamesBased:
				case ReportParameterType.UserUserFullNameBased:
					dataType = DataType.List;
					break;
			}

			return dataType;
		}

		/// <summary>
		/// Creates a new parameter object.
		/// </summary>
		/// <param name="reportParameter">The underlying report parameter object.</param>
		public ReportParameter(MTReport.IReportParameter reportParameter)
		{
			_reportParameter = reportParameter;
		}
		#region  IAsReportParameter 成员

		public string UniqueName
		{
			// Uses the string form of the name object's ID, not its localized text, as the
			// identifier.
			get { return _reportParameter.Name.ID.ToString(); }
		}

		public string DisplayName
		{
			get { return _reportParameter.Name.LocalizedText; }
		}

		public string Description
		{
			get { return _reportParameter.Description.LocalizedText; }
		}

		public bool IsFixed
		{
			get { return _reportParameter.Fixed; }
		}

		public bool IsRequired
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// A read-only property indicating the data type of the report
		/// parameter.
		/// </summary>
		public DataType ValueType
		{
			// Converted on every read rather than stored, so it follows the wrapped parameter's
			// current type.
			get { return ConvertType(_reportParameter.Type); }
		}

		public ParameterTypedValue DefaultValue
		{
			get
			{
				// When the parameter does not use a default, null is returned even if a value was
				// cached earlier.
				if (_reportParameter.UseDefaultValue)
				{
					if (_defaultValue == null)
					{
						// The default is built only when the variable's inner object is an
						// IVariableBase; otherwise the cache stays null and this check repeats on
						// the next read.
						IVariableBase variableBase = _reportParameter.Variable.InnerObject as IVariableBase;
						if (variableBase != null)
						{
							_defaultValue = GetDefaultValue();
						}
					}

					return _defaultValue;
				}

				return null;
			}
		}

		public List<ParameterTypedValue> GetAllowedValues()
		{
			return null;
		}

		#endregion

		/// <summary>
		/// Reads the <code>DefaultValue</code> from the _reportParameter
		/// and prepares a <code>ParameterTypedValue<code>.
		/// </summary>
		private ParameterTypedValue GetDefaultValue()
		{
			// Stays null when the variable's inner object is not an IVariableBase.
			ParameterTypedValue value = null;
			IVariableBase variableBase = _reportParameter.Variable.InnerObject as IVariableBase;

			if (variableBase != null)
			{
				value = new ParameterTypedValue(ConvertType(_reportParameter.Type), variableBase.DefaultValue);
				DataType Type = DataType.Unknown;
				ElementTreeNode etn = null;

				// Mirrors ConvertType, but list kinds also get an ElementTreeNode whose ID is the
				// variable's ID, whose name is the variable's default value and whose description
				// is empty.
				switch (_reportParameter.Type)
				{
					case ReportParameterType.Unknown:
						Type = DataType.Unknown;
						break;
					case ReportParameterType.Text:
						Type = DataType.Text;
						break;
					case ReportParameterType.Integer:
						Type = DataType.Integer;
						break;
					case ReportParameterType.Boolean:
						Type = DataType.Boolean;
						break;
					case ReportParameterType.ElementElementIdBased:
					case ReportParameterType.ElementElementNameBased:
					case ReportParameterType.ElementViewIdBased:
					case ReportParameterType.ElementViewNameBased:
					case ReportParameterType.UserGroupUserGroupIdBased:
					case ReportParameterType.UserGroupUserGroupPathBased:
					case ReportParameterType.UserUserIdBased:
					case ReportParameterType.UserUserNamesBased:
					case ReportParameterType.UserUserFullNameBased:
						Type = DataType.List;
						etn = new ElementTreeNode(variableBase.ID.ToString(), variableBase.DefaultValue, String.Empty);
						break;
				}


				// Example: an Integer parameter whose variable default is "42" becomes
				// ParameterTypedValue(Integer, "42"), whose Int returns 42; a UserUserIdBased one
				// becomes a List value carrying the node.
				if(Type == DataType.List)
				{
					value = new ParameterTypedValue(etn);
				}
				else
				{
					value = new ParameterTypedValue(Type, variableBase.DefaultValue);
				}
			}

			return value;
		}

	}

	/// <summary>
	/// Holds one parameter value as its DataType plus either raw text or an element node; each
	/// typed accessor checks the stored type and throws InvalidOperationException on a mismatch, so
	/// callers should read Type first.
	/// </summary>
	public class ParameterTypedValue
	{
		private DataType _type;
		private string _value;
		private ElementTreeNode _element;

		public DataType Type
		{
			get
			{
				return _type;
			}
		}


		public bool Boolean
		{
			get
			{
				if (_type != DataType.Boolean)
				{
					throw new InvalidOperationException();
				}
				// Parsed on every read; text other than "True" or "False" (case-insensitive,
				// surrounding spaces ignored) throws FormatException.
				return Boolean.Parse(_value);
			}
		}


		public int Int
		{
			get
			{
				if (_type != DataType.Integer)
				{
					throw new InvalidOperationException();
				}
				// Parsed on each read with the current culture; non-numeric text throws
				// FormatException and numbers outside the Int32 range throw OverflowException.
				return Int32.Parse(_value);
			}
		}

		public decimal Decimal
		{
			get
			{
				if (_type != DataType.Decimal)
				{
					throw new InvalidOperationException();
				}
				// ConvertType never yields Decimal, so this only succeeds for values constructed
				// directly with DataType.Decimal.
				return decimal.Parse(_value);
			}
		}

		public string String
		{
			get
			{
				if (_type != DataType.Text)
				{
					throw new InvalidOperationException();
				}
				return _value;
			}
		}

		public ElementTreeNode Element
		{
			get
			{
				if (_type != DataType.List)
				{
					throw new InvalidOperationException();
				}
				return _element;
			}
		}

		public ParameterTypedValue(DataType type, string value)
		{
			_type = type;
			_value = value;
		}

		/// <summary>
		/// List values carry only the node; the text field stays null, so only Element returns
		/// data.
		/// </summary>
		public ParameterTypedValue(ElementTreeNode element)
		{
			_type = DataType.List;
			_element = element;
		}
	}

	/// <summary>
	/// Extends a typed value with an optional list of further values.
	/// </summary>
	public class ReportParameterValue : ParameterTypedValue
	{
		private ParameterTypedValue _minimumValue;
		private ParameterTypedValue _maximumValue;
		private List<ParameterTypedValue> _values;

		public ParameterTypedValue MinimumValue
		{
			get
			{
				return _minimumValue;
			}
		}

		public ParameterTypedValue MaximumValue
		{
			get
			{
				return _maximumValue;
			}
		}

		public List<ParameterTypedValue> Values
		{
			get
			{
				return _values;
			}
		}

		public ReportParameterValue(DataType type, string value) :
			base(type, value)
		{
		}

		public ReportParameterValue(IEnumerable<ParameterTypedValue> values, DataType type, string value) :
			base(type, value)
		{
			// Copies the sequence into a new list, so later changes to the source do not show
			// here; a null sequence throws ArgumentNullException, and Values stays null when the
			// other constructor is used.
			_values = new List<ParameterTypedValue>(values);
		}
	}

	/// <summary>
	/// Immutable id, name and description triple used as the payload of List-typed values.
	/// </summary>
	public class ElementTreeNode
	{
		private string _id;
		private string _name;
		private string _description;

		public string ID
		{
			get
			{
				return _id;
			}
		}
		public string Name
		{
			get
			{
				return _name;
			}
		}
		public string Description
		{
			get
			{
				return _description;
			}
		}

		public ElementTreeNode(string id, string name, string description)
		{
			_id = id;
			_name = name;
			_description = description;
		}
	}
}
