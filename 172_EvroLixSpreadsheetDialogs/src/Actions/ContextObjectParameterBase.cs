using System;
using System.Xml;
using System.Diagnostics;
using System.Collections.Generic;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel;
using omodel = EltaNor.OlapObjectModel;
using EvroLix.SpreadsheetDialogs.Resources;

using QuateTo.Tools.Xml;
namespace EvroLix.SpreadsheetDialogs.Actions {
	/// <summary>
	/// An action parameter class for defining all parameters based on context objects.
	/// </summary>
	public abstract class ContextObjectParameterBase : ActionParameter, IContextObjectParameter {
		#region Fileds

		/// <summary>
		/// The guid and type mirror _contextObj's ID. The constructors, the ContextObj setter and
		/// ReadXml keep them in step. The internal setters can change them independently.
		/// </summary>
		IContextObject _contextObj = null;
		private string _contextObjGuid;
		private ContextObjectType _contextObjType;
		/// <summary>
		/// Stays null until SetAllowedTypes is called. While it is null, IsOfAllowedType rejects
		/// every object.
		/// </summary>
		private List<ContextObjectType> _allowedTypes = null;
		private ContextBrowserExternalDocument _browser = null;
		
		#endregion

		#region Constructs

		/// <summary>
		/// Initialize an instance of the context object parameter class for the specified action object.
		/// </summary>
		/// <param name="action">The action object this context object parameter is in.</param>
		public ContextObjectParameterBase(IAction action) : base(action) {
			_contextObj = null;
			_contextObjGuid = string.Empty;
			_contextObjType = ContextObjectType.None;
		}

		/// <summary>
		/// Initialize an instance of the context object parameter class for the specified action object and using the specified context object.
		/// </summary>
		/// <param name="action">The action object this context object parameter is in.</param>
		/// <param name="contextObj">The context object this parameter is to lock in.</param>
		public ContextObjectParameterBase(IAction action, IContextObject contextObj)
			: base(action) {
			_contextObj = contextObj;
			if (_contextObj != null) {
				// The guid is stored as the string form of the object's ID.
				_contextObjGuid = _contextObj.ID.ID.ToString();
				_contextObjType = _contextObj.ID.Type;
			}
			else {
				_contextObjGuid = string.Empty;
				_contextObjType = ContextObjectType.None ;
			}

		}

		#endregion
		#region ActionParameter Overrides
		/// <summary>
		/// Gets the presentation string for the context target based context object
		/// </summary>
		public override string Value {
			get {
				if (_contextObj == null) {
					// With no object bound, the prompt text is shown instead of a name.
					return SelectText;
				} else {
					return _contextObj.UniqueName ;
				}
			}
		}
		#endregion
		#region Context Object Specific
		/// <summary>
		/// Gets the context structure mode for the context object.
		/// </summary>
		public abstract ContextStructureMode StructureMode{ get; }
		/// <summary>
		/// Gets/Sets the context object bound to this instance of the action parameter class.
		/// </summary>
		public IContextObject ContextObj {
			get { return _contextObj; }
			set {
				// Interface types compare by reference. Assigning the same object again does not
				// mark the parameter modified.
				if (_contextObj != value) {
					_contextObj = value;
					if (_contextObj != null) {
						_contextObjGuid = _contextObj.ID.ID.ToString();
						_contextObjType = _contextObj.ID.Type;
					} else {
						// Clearing stores null here, while the constructors store an empty string.
						// Readers of ContextObjGuid see both.
						_contextObjGuid = null;
						_contextObjType = ContextObjectType.None;
					}
					// Only this setter marks the parameter modified. The constructors and ReadXml
					// leave IsModified untouched.
					IsModified = true;
				}
			}
		}
		#region Context Object Specific Internal

		/// <summary>
		/// Gets/Sets the context object type to lock this action object parameter to or use to lock this context object parameter to a context object in a target spreadsheet.
		/// This is used to synchronize the context object parameter to a context object using its guid and context object type.
		/// This is an internal usage only
		/// </summary>
		public ContextObjectType ContextObjType {
			get { return _contextObjType; }
			internal set { _contextObjType = value; }
		}
		/// <summary>
		/// Makes sure that the context object type is valid in debug mode
		/// </summary>
		[Conditional("DEBUG") ]
		void ValidateContextObjType() {
			if (_contextObj != null) {
			}
		}
		/// <summary>
		/// Gets/Sets the context object guid used to lock this action objecet parameter to or use to lock this context object parameter to a context object in a target spreadsheet.
		/// This is used to synchronize this context object parameter to a context object using its guid and context object type.
		/// This is an internal usage only
		/// </summary>
		public string ContextObjGuid {
			get { return _contextObjGuid; }
			internal set { _contextObjGuid = value; }
		}
		/// <summary>
		/// Makes sure that the context object guid is valid in debug mode
		/// </summary>
		[Conditional("DEBUG")]
		void ValidateContextObjGuid() {
			if (_contextObj != null) {
			}
		}
		/// <summary>
		/// Gets the column that show the context object name/value
		/// </summary>
		public abstract LVColumns ContextObjColumn { get; }
		#endregion
		#region Allowed Types
		/// <summary>
		/// Gets the list of allowed types for the context object.
		/// </summary>
		public List<ContextObjectType> AllowedTypes {
			get { return _allowedTypes; }
		}
		#endregion



		#endregion
		#region Error Handling

		/// <summary>
		/// Gets the any error message describing any error in the parameter
		/// </summary>
		public override void GetErrorInfo(ref List<ErrorInfo> errors, bool fromInputs) {
			if (errors == null) {
				errors = new List<ErrorInfo>();
			}

			// Errors are attached to whichever column displays the context object.
			ValueErrorFlags errorLoc = ContextObjColumn == LVColumns.Name ? ValueErrorFlags.Name : ValueErrorFlags.Value;

			// At most one of these three errors is reported, checked in order: no object,
			// disallowed type, not found by the action.
			if (_contextObj == null) {
				errors.Add(new ErrorInfo(errorLoc, Strings.ACTIONS_ERROR_PARAMETER_NOTARGET));
			} else if (!IsOfAllowedType()) {
				errors.Add(new ErrorInfo(errorLoc, Strings.ACTIONS_ERROR_PARAMETER_VALUENOTVALID));
			} else if (Action.FindContextObject(_contextObj.ID, fromInputs) == null) {
				errors.Add(new ErrorInfo(errorLoc, Strings.ACTIONS_ERROR_PARAMETER_TARGETNOTVALID));
			}

			// This runs only when the object is shown in the Value column. The name must then be
			// neither empty nor the prompt text. Example: ContextObjColumn = Value gives errorLoc
			// = Value, so the name error goes to Name.
			if ((errorLoc != ValueErrorFlags.Name) && (string.IsNullOrEmpty(Name) || Name == SelectText)) {
				ValueErrorFlags name = errorLoc == ValueErrorFlags.Value ? ValueErrorFlags.Name : ValueErrorFlags.Value;
				errors.Add(new ErrorInfo(name, Strings.ACTIONS_ERROR_PARAMETER_NAMENOTVALID));
			}
		}
		#endregion

		#region Allowed Types
		internal void SetAllowedTypes(List<ContextObjectType> types) {
			_allowedTypes = types;
		}
		private bool IsOfAllowedType() {
			// Reads ContextObjType rather than the object's own ID type, so an internal override
			// of the type changes the outcome.
			ContextObjectType type = ContextObjType;
			List<ContextObjectType> types = AllowedTypes;
			// A missing or empty list allows nothing.
			if (types == null || types.Count == 0) {
				return false;
			}
			foreach (ContextObjectType otype in types) {
				if (otype == type) return true;
			}
			return false;
		}
		#endregion

		#region XML
		/// <summary>
		/// Write the parameter as an XML element
		/// </summary>
		/// <param name="builder">XML builder object for writing the parameter</param>
		/// <param name="fromInputs">True if reading from xml defined by a process or spreadsheet</param>
		public override void WriteXml(XmlBuilder builder, bool fromInputs) {
			WriteXml(builder, fromInputs, false);
		}

		/// <summary>
		/// Write the parameter as an XML element
		/// </summary>
		/// <param name="builder">XML builder object for writing the parameter</param>
		/// <param name="fromInputs">True if reading from xml defined by a process or spreadsheet</param>
		/// <param name="uniqueElement">True if unique element with separate this element name</param>
		public void WriteXml(XmlBuilder builder, bool fromInputs, bool uniqueElement) {
			// The This element is used when the parameter is written nested, and
			// ContextObjParameter when uniqueElement is true.
			builder.BeginElement(uniqueElement ? XmlText.ContextObjParameter : XmlText.This, XmlText.ParmType, Type);
			if (_contextObj != null) {
				builder.BeginElement(XmlText.Value);
				builder.AddAttribute(XmlText.ContextObjType, _contextObj.Type);
				builder.AddAttribute(XmlText.ContextObj, _contextObj.UniqueName);
				builder.EndElement();
				// The lookup is by type and unique name, which is the same key ReadXml resolves
				// with. The object is written even when it is not found, with an error pushed to
				// the stack.
				if (Action.FindContextObject(_contextObj.Type, _contextObj.UniqueName, fromInputs) == null) {
					Action.AddStackError(Strings.ACTIONS_ERROR_XML_PARAMETER_CONTEXTOBJECTID_DOESNTEXIST);
				}
			} else {
				// The Value element is still written, so ReadXml always finds it. Reading it back
				// then fails the lookup and reports an error.
				builder.BeginElement(XmlText.Value);
				builder.AddAttribute(XmlText.ContextObjType, ContextObjectID.Empty.Type);
				builder.AddAttribute(XmlText.ContextObj, string.Empty);
				builder.EndElement();
				Action.AddStackError(Strings.ACTIONS_ERROR_XML_CONTEXTOBJECTID_ISNULL);
			}
			// virtual call to write sub element of This for the actual parameter type
			WriteXmlInt(builder);
			builder.EndElement();
		}

		/// <summary>
		/// Read the parameter as an XML element
		/// </summary>
		/// <param name="loader">XML loader used to read in the parameters</param>
		/// <param name="fromInputs">True if reading from xml defined by a process or spreadsheet</param>
		public override void ReadXml(XmlLoader loader, bool fromInputs) {
			// The Value element is read and unselected before ReadXmlInt runs, matching the write
			// order.
			loader.SelectElement(XmlText.Value);
			ContextObjectType type;
			loader.ReadAttribute(XmlText.ContextObjType, out type);
			string obj;
			loader.ReadAttribute(XmlText.ContextObj, out obj);
			loader.UnselectElement();
			// Assigned directly rather than through ContextObj, so loading does not mark the
			// parameter modified.
			_contextObj = Action.FindContextObject(type, obj, fromInputs);
			if (_contextObj == null) {
				Action.AddStackError(Strings.ACTIONS_ERROR_XML_PARAMETER_CONTEXTOBJECTID_DOESNTEXIST);
				// An unresolved object leaves the guid and type at ContextObjectID.Empty's values
				// rather than at the ones read.
				_contextObjGuid = ContextObjectID.Empty.ID.ToString();
				_contextObjType = ContextObjectID.Empty.Type;
			} else {
				_contextObjGuid = _contextObj.ID.ID.ToString();
				_contextObjType = _contextObj.Type;
			}
			// virtual call to read sub element of This for the actual parameter type
			ReadXmlInt(loader);
		}

		/// <summary>
		/// Virtual fucnion for writing additional context object data as an XML element
		/// </summary>
		/// <param name="builder">XML builder object for writing the parameter</param>
		protected abstract void WriteXmlInt(XmlBuilder builder);

		/// <summary>
		/// Virtual function for reading additional data as an XML element
		/// </summary>
		/// <param name="loader">XML loader used to read in the parameters</param>
		protected abstract void ReadXmlInt(XmlLoader loader);

		/// <summary>
		/// Context browser
		/// </summary>
		public ContextBrowserExternalDocument Browser {
			get { return _browser; }
			set { _browser = value; }
		}

		#endregion

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override bool Equals(object obj) {
			// Equal only when the base parts match, the runtime types match and both refer to the
			// same context object instance.
			if (!base.Equals(obj))
				return false;

			if (obj == null)
				return false;

			if (GetType() != obj.GetType())
				return false;

			ContextObjectParameterBase other = (ContextObjectParameterBase)obj;

			if (_contextObj != other._contextObj)
				return false;

			return true;
		}

		/// <summary>
		/// Two nulls are equal, and a null paired with a non-null is not. This is not an operator,
		/// so == on instances still compares references.
		/// </summary>
		public static bool Equals(ContextObjectParameterBase left, ContextObjectParameterBase right) {
			if (left == null)
				return (right == null);
			return left.Equals(right);
		}
	}
}
