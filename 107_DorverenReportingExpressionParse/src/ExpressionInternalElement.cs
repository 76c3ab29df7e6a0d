using System;

namespace Dorveren.Reporting.ExpressionParser
{
	/// <summary>
	/// Summary description for ExpressionInternalElement.
	/// </summary>
	public class ExpressionInternalElement : ExpressionElement
	{

		/// <summary>
		/// Enumerated list of element types.
		/// </summary>
        public enum InternalTypes
		{
            /// <summary>
            /// Undefined is zero and is what the default constructor stores; the start and end
            /// markers come after it.
            /// </summary>
            Undefined = 0,
			MoreExpressionStart,
			MoreExpressionEnd,
		} // end InternalElementTypes enumeration



		/// <summary>
		/// Default constructor that initializes the object.
		/// </summary>
		public ExpressionInternalElement() : base()
		{
			this.Type = ExpressionElement.ElementTypes.Internal;
			base.Value = InternalTypes.Undefined;
			base.Locked = true;
		} // end default constructor



		/// <summary>
		/// Constructor that initializes the object based on the given Internal type.
		/// </summary>
		/// <param name="value">The internal type of this object.</param>
		public ExpressionInternalElement(InternalTypes value) : base()
		{
			this.Type = ExpressionElement.ElementTypes.Internal;
			base.Value = value;
			base.Locked = true;
		} // end parameterized constructor



		/// <summary>
		/// Provides type safe access to the internal value of this element.
		/// </summary>
		public InternalTypes InternalTypeValue
		{
			get
			{
				// The cast throws if Value has been set through the base class to something that
				// is not an InternalTypes value.
				return (InternalTypes)base.Value;
			}
            set
            {
                base.Value = value;
            }
		} // end InternalTypeValue property
	}
}
