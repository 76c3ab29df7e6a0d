using System;
using EltaNor.Common;
using EltaNor.Controls;
using EvroLix.SpreadsheetDialogs.Resources;
using EvroLix.SpreadsheetDialogs.Actions;

using QuateTo.Tools.Xml;
namespace EvroLix.SpreadsheetDialogs.Actions
{
	/// <summary>
	/// Describe an action parameter which value is a context object of some type
	/// </summary>
	public class ContextObjectParameter : ContextObjectParameterBase
	{
		#region Constructors

		/// <summary>
		/// Constructor which set the action owner
		/// </summary>
		/// <param name="action"> The action in which this parameter will be used </param>
		public ContextObjectParameter( IAction action )
			: this( action, null )
		{ }

		/// <summary>
		/// Constructor which set all needed parameters ( if needed)
		/// </summary>
		/// <param name="action"> The action in which this parameter will be used </param>
		/// <param name="contextObj"> Context object to select </param>
		public ContextObjectParameter( IAction action, IContextObject contextObj )
			: base( action, contextObj )
		{ }

		#endregion

		#region Public Properties

		/// <summary>
		/// Name of the action parameter
		/// </summary>
		public override string Name
		{
			get { return Strings.ACTIONS_PARAMETER_NAME_CONTEXTOBJECT; }
		}

		/// <summary>
		/// Type of the action parameter
		/// </summary>
		public override ParameterTypes Type
		{
			get { return ParameterTypes.ContextObject; }
		}

		/// <summary>
		/// The way the context structure should be displayd
		/// </summary>
		public override ContextStructureMode StructureMode
		{
			get { return ContextStructureMode.Expanded; }
		}

		/// <summary>
		/// The first column style
		/// </summary>
		public override LVColumns ContextObjColumn
		{
			get { return LVColumns.Name; }
		}

		#endregion


		#region Protected methods

		/// <summary>
		/// Special xml read-write
		/// </summary>
		/// <param name="builder"> the xml builder to write information in </param>
		protected override void WriteXmlInt( XmlBuilder builder )
		{ }

		/// <summary>
		/// Special xml read-write
		/// </summary>
		/// <param name="loader"> The xml loader to read information from </param>
		protected override void ReadXmlInt( XmlLoader loader )
		{ }
		#endregion

		#region  Object members

	   public override int GetHashCode()
	   {
		  // Hashing only the base state stays consistent with Equals, because Equals adds just a
		  // type check and equal objects share their base values.
		  return base.GetHashCode();
	   }

	   public override bool Equals( object obj )
	   {
		  if ( !base.Equals( obj ) )
			 return false;

		  if ( obj == null )
			 return false;

		  // Exact runtime type match, so a different ContextObjectParameterBase subclass with the
		  // same base values never compares equal to this one.
		  if ( GetType() != obj.GetType() )
			 return false;

		  return true;
	   }

		public static bool Equals(ContextObjectParameter left, ContextObjectParameter right)
		{
			// Two nulls count as equal; a null left with a non-null right does not.
			if ( left == null )
				return right == null;

			// The cast routes the call to the overridden instance Equals(object).
			return left.Equals( right );
		}
		#endregion
	}
}
