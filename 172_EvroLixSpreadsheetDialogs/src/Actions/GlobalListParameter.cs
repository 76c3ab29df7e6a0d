/*
 * Describes the global-list kind of context-object parameter to its base class: its display name,
 * parameter type, the context structure to browse and the list column that shows the object. It
 * stores nothing of its own, so its XML hooks write and read nothing, and equality comes from the
 * base class plus an exact type match.
 */
using EltaNor.Common;
using EltaNor.Controls;
using EvroLix.SpreadsheetDialogs.Resources;

using QuateTo.Tools.Xml;
namespace EvroLix.SpreadsheetDialogs.Actions
{
	/// <summary>
	/// An action parameter whose value is a global list, picked from the global context.
	/// </summary>
	public class GlobalListParameter : ContextObjectParameterBase
	{
		public GlobalListParameter(IAction action)
			: this(action, null)
		{ }

		public GlobalListParameter(IAction action, IContextObject contextObj)
			: base(action, contextObj)
		{ }

		public override string Name
		{
			get { return Strings.ACTIONS_PARAMETER_NAME_GLOBALLIST; }
		}

		public override ParameterTypes Type
		{
			get { return ParameterTypes.GlobalList; }
		}

		public override ContextStructureMode StructureMode
		{
			get { return ContextStructureMode.GlobalList; }
		}

		public override LVColumns ContextObjColumn
		{
			get { return LVColumns.Name; }
		}

		protected override void WriteXmlInt(XmlBuilder builder)
		{ }

		protected override void ReadXmlInt(XmlLoader loader)
		{ }

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			// The type test keeps a parameter of another type with the same base state, such as a
			// VariableParameter, from equalling this one.
			return base.Equals(obj) && obj != null && GetType() == obj.GetType();
		}
	}
}
