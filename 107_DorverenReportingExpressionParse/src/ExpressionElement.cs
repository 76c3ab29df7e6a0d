using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.CompilerServices;

namespace Dorveren.Reporting.ExpressionParser
{
   /// <summary>
   ///   The ExpressionElement object is the base class for any element that can exist inside the 
   ///   expression, including constants, operators, and internal elements.  The element can identify
   ///   itself through the Type property, and has a Value property that can specifically identify what
   ///   the element actually is.  For example, an ExpressionElement.ElementTypes.Constant Type can
   ///   be converted to an ExpressionConstant object, which in turn is identifed by a ConstantType of
   ///   'number', 'string', etc.
   ///   <P>
   ///   Since some of the constant types of Value are not other objects (i.e. a string or decimal),
   ///   the Expression object can internal store the constants in the ExpressionConstant object instead
   ///   of in the Value field of the basic ExpressionElement object.  So if Type is Constant, then you
   ///   can use the ExpressionElement.Value field to get the constant's value, or use the
   ///   ExpressionConstant.Value field to get the constant's value, or even check out the Expression.ValueTable
   ///   to get the constant's value.
   ///   <P>
   ///   Operators in the expression are identifed with a Type of ExpressionElement.ElementTypes.Operator.
   ///   To convert the operator to an object, use the ExpressionOperator object.  This object describes 
   ///   the operator, such as a string that is the real mathematical operation (+, or, And, etc.).  It also
   ///   can be used to get the operator's precedence (priority order when constructing an expression tree).
   ///   <P>
   ///   The multiple Element objects in each object are not set in stone, so the state of an element might
   ///   change between different expressions.  The only time the values are guaranteed to be the same is when
   ///   the element has been locked with the ExpressionElement.Locked field.  This field, when set,
   ///   prevents the element from being modified.  An element can both be modified, and then have its state
   ///   preserved by being locked again.
   /// </summary>
   public class ExpressionElement
   {
      private ElementTypes _type;
      private Object _value;
      private Object _pendingValue;
      private Boolean _locked;
      private Boolean _hasPendingValue;
      private Object _minConstraint;
      private Object _maxConstraint;

      /// <summary>
      ///   The ExpressionElement constructor sets the initial state of the Element to 'undefined',
      ///   locked, and no pending value.
      /// </summary>
      public ExpressionElement()
      {
         this._type = ElementTypes.Undefined;
         this._value = null;
         this._pendingValue = null;
         // New base elements start locked, so they are treated as given values until something
         // unlocks them for solving.
         this._locked = true; // start lock
         this._hasPendingValue = false;
      }

      /******************     Element Properties      *******************/

      /// <summary>
      ///   The Type property is used to identify the type of element the object currently represents.
      ///   It is a type like constant, operator, etc.  If the element represents something like
      ///   a numeric constant, then a converted ExpressionConstant object can be used with its
      ///   Value to get the value type (number or string).
      /// </summary>
      public ElementTypes Type
      {
         get { return this._type; }
         set { this._type = value; }
      }

      /// <summary>
      ///   The 'Value' object is used to keep track of some of the types of Elements.  Referring back
      ///   to the ExpressionConstant object can provide additional information about the element, and
      ///   how to use Value.
      ///   <P>
      ///   Extending the two examples used with the "Type" property, if the element type is a constant
      ///   and the constaint type is a number, then this field will contain a decimal number.  If the
      ///   constant type is a string, then this object will contain a copy of that string.
      ///   <P>
      ///   In addition, the Value object is used primarily for most ElementTypes other than just constant.
      ///   For Operators, many of the operator object describe it better than this object, but it is
      ///   typically used for all contained objects (variables, functions, etc.).  It is also the
      ///   primary object used for the Internal type
      /// </summary>
      public Object Value
      {
         get { return this._value; }
         set { this._value = value; }
      }

      /// <summary>
      ///   The 'PendingValue' is used during solving routines to store the value that may be used
      ///   as the actual value of this element.  It is stored here first in case after it is set and
      ///   elements are solved, then another element is found (through an exception) that needs to be
      ///   solved.  The calling object can then clear all the pending values before soving again.
      ///   <P>
      ///   The 'Lock' field is often used to further identify which variables have pending values that
      ///   should remain 'pending'.
      /// </summary>
      public Object PendingValue
      {
         get { return this._pendingValue; }
         set 
         { 
            this._pendingValue = value;
            // Any assignment, including null, counts as a pending value. Only ClearPendingValue or
            // StorePendingValue resets the flag.
            this._hasPendingValue = true;
         }
      }

      /// <summary>
      ///   The 'EvaluationValue' property will return the PendingValue.  However before overwriting
      ///   the Value with this PendingValue, it is necessary to preserve the original as the existing 
      ///   Value.  The routine will return the PendingValue if it exists, or return the original value 
      ///   if there is no PendingValue.
      /// </summary>
      public Object EvaluationValue
      {
         get
         {
            // The flag, not a null check, decides which value is used, so a pending null overrides
            // a stored Value.
            if (this._hasPendingValue)
               return this._pendingValue;
            return this._value;
         }
      }

      /// <summary>
      ///   The 'MinConstraint' object is used to keep track of a minimum value that the value may be
      ///   in order for this Expression to be solved.
      /// </summary>
      public Object MinConstraint
      {
         get { return this._minConstraint; }
         set { this._minConstraint = value; }
      }
      /// <summary>
      ///   The 'MaxConstraint' object is used to keep track of a maximum value that the value may be
      ///   in order for this Expression to be solved.
      /// </summary>
      public Object MaxConstraint
      {
         get { return this._maxConstraint; }
         set { this._maxConstraint = value; }
      }
      /// <summary>
      ///   The Locked bit field is used to identify a value that should be used in
      ///   evalution routines, but that should not be changed.  If this object is set to true, then this 
      ///   object, associated with any other locked objects, should be taken as given, and not able to
      ///   change.
      ///   <P>
      ///   The locking of the element is carried through as the expression is converted across inheritences
      ///   of base classes and interfaces.
      /// </summary>
      public Boolean Locked
      {
         get { return this._locked; }
         set { this._locked = value; }
      }

      /******************     Element Valid Menthods  *******************/

      /// <summary>
      ///   The IsLocked method return a true if this element has been locked (and therefore is to be
      ///   used as one of the given variables or constant for and expression), or false if this element is
      ///   open to be changed because it is assumed to need solving.
      /// </summary>
      public Boolean IsLocked()
      {
         return this._locked;
      }

      /// <summary>
      ///   The HasPendingValue method returns true if the element has a value stored in the "PendingValue"
      ///   field.  The PendingValue will only have been set in cases where the value is going to be
      ///   currently evaluated (perhaps during a solving loop), and it is not to be assigned to the 
      ///   "Value" field until the evaluation is complete.
      /// </summary>
      public Boolean HasPendingValue() { return this._hasPendingValue; }

      /// <summary>
      ///   The StorePendingValue method is used to transplant the existing Pending Value to the real Value
      ///   field.  Once the Pending Value has been stored it is then removed so it cannot be stored again.
      /// </summary>
      public void StorePendingValue()
      {
         // This does nothing when no value is pending, so calling it twice cannot overwrite Value
         // with a stale pending value.
         if (this._hasPendingValue) {
            this.Value = this._pendingValue;
            this._hasPendingValue = false;
         }
      }
      /// <summary>
      ///   The ClearPendingValue method is used to remove whatever value is in the Pending Value field.  It
      ///   is typically used at the end of a solver loop to make sure that any temporary values do not have
      ///   any outside effects.
      /// </summary>
      public void ClearPendingValue()
      {
         // Value itself is left unchanged here, and only the pending state is discarded.
         this._pendingValue = null;
         this._hasPendingValue = false;
      }

      /******************      Element Methods      *******************/

      /// <summary>
      ///   The ElementTypes enumeration is used to identify what the current element is.  The object
      ///   can contain undefined elements, which will be worked out when they are converted from
      ///   infix form to reverse polish notation (RPN).  Other elements can be changed over time as
      ///   they are resolved with the expression (like variables being replaced by known values or
      ///   math solutions).
      /// </summary>
      public enum ElementTypes
      {
         /// <summary>
         /// The numeric values are used as stored codes, so existing members must keep their
         /// numbers.
         /// </summary>
         Undefined = 0,
         Operator = 1,                 // use ExpressionOperator for further definition
         StringConstant = 2,           // use Object = String
         NumericConstant = 3,          // use Object = Decimal
         ReferenceConstant = 4,        // use Object = ReferenceID (aka for Expression, a 'virtual' reference, encoded string)
         Variable = 5,                 // use Object = Name of the Variable
         Internal = 6,                 // this is a 'hidden' element for internal use
         
      }

   }


   /// <summary>
   ///   The ExpressionOperator object is a special extension of the ExpressionElement object.  It
   ///   elaborates more on the Value property, providing information on how that operator is to be
   ///   evaluated.  Each object will have one of the values indentified in the SupportedOperators
   ///   enumeration, which can be tied back to the operators in the m_operator static array.
   ///   <P>
   ///   The object also keeps track of the number of parameters that this operator takes, along with 
   ///   the list of parameters.  These parameters may be changed over time as the expression is solved
   ///   for unknown conditions.
   ///   <P>
   ///   This base class is extensivly adjusted by the ParseBase.InitOperatorFunction function during the
   ///   expression build stages.
   /// </summary>
   public class ExpressionOperator : ExpressionElement
   {
      [System.CLSCompliant(false)]    protected Expression.SupportedOperators _id;
      [System.CLSCompliant(false)]    protected String _label;
      [System.CLSCompliant(false)]    protected int _priority;
      [System.CLSCompliant(false)]    protected int _paramCount;
      [System.CLSCompliant(false)]    protected Boolean _isFunction;
      /// <summary>protected variable for the ParameterObjects</summary>
      [System.CLSCompliant(false)]    protected List<ExpressionElement> _paramObjects;
      [System.CLSCompliant(false)]    protected Object _solveGoal;
      // used when parsing expression that has been encoded so that a = sub_expression($sub_query) as a column definition value
      // need to store the query that will then eventually be replace in a query expression
      [System.CLSCompliant(false)]    protected String _subExpressionSourceVariable;

      /// <summary>
      ///   The ExpressionOperator constructor sets all the initial values to undefined, empty, or false.
      /// </summary>
      public ExpressionOperator()
      {
         this._id = Expression.SupportedOperators.Undefined;
         this._label = null;
         this._priority = 0;
         this._paramCount = 0;
         this._isFunction = false;
         this.Value = null;
         this._paramObjects = null;
         // Operators start unlocked, unlike base elements, so a solver can change them.
         this.Locked = false;
         this._solveGoal = null;
         this.Type = ExpressionElement.ElementTypes.Operator;
         this._subExpressionSourceVariable = null;
      }

      /// <summary>
      ///   The Expression operator constructor sets the initial values based on the provided parameters.
      /// </summary>
      public ExpressionOperator(Expression.SupportedOperators id, String label, int priority, int pcount, Boolean isfunc)
      {
         this._id = id;
         this._label = label;
         this._priority = priority;
         this._paramCount = pcount;
         this._isFunction = isfunc;
         this.Value = null;
         this._paramObjects = null;
         this.Locked = false; // operators are always changeable
         this._solveGoal = null;
         this.Type = ExpressionElement.ElementTypes.Operator;
         this._subExpressionSourceVariable = null;
      }

      /******************     Operator Properties      *******************/

      /// <summary>
      ///   The ID field is used within the Expression object to keep track of operators based on their
      ///   enumerated value instead of their string reprentations.  This is much quicker than using the
      ///   label string over and over again.
      /// </summary>
      public Expression.SupportedOperators ID
      {
         get { return this._id; }
         set { this._id = value; }
      }

      /// <summary>
      ///   The label property keeps track of the actual text contents of the operator, such as "+", "Mod",
      ///   "And", during the building of an expression.
      /// </summary>
      public String Label
      {
         get { return this._label; }
         set { this._label = value; }
      }

      /// <summary>
      ///   The priority can be used to tell expression solving objects which order to evalue the
      ///   mathematical operators in order to build an expression tree.  First to last should be the sorted
      ///   order in the RPN list.
      /// </summary>
      public int Priority
      {
         get { return this._priority;  }
         set { this._priority = value; }
      }

      /// <summary>
      ///   The ParameterCount identified how many paramters this expression takes to resolve it final
      ///   result.  For example "+" takes two, "abs(...)" takes one, and "random()" takes none.  Variables
      ///   may or may not return true depending on how they are used within the expression.
      /// </summary>
      public int ParameterCount
      {
         get { return this._paramCount; }
         set { this._paramCount = value; }
      }

      /// <summary>
      ///   The IsFunction field is a quick marker for the build stages to identify operators that are
      ///   being used as keywords, loops, etc.
      /// </summary>
      public Boolean IsFunction
      {
         get { return this._isFunction; }
         set { this._isFunction = value; }
      }
      
      /// <summary>
      ///   The Goal field is used to indicate what the expected result should be for an operator that
      ///   is in the process of being solved (e.g. 5 + a == 7 is expressed as operator 1 = "+", operator2
      ///   = "a", operator 3 = "==" with a goal of "7")
      /// </summary>
      public Object Goal
      {
         get { return this._solveGoal; }
         set { this._solveGoal = value; }
      }
      
      /// <summary>
      ///   The SubExpressionSourceVariableName field is used to about encoded expressions that set variables from criteria expressions
      ///   where the variable (typically a column definition item) is replaced in the query expression.
      /// </summary>
      public String SubExpressionSourceVariableName
      {
         get { return this._subExpressionSourceVariable; }
         set { this._subExpressionSourceVariable = value; }
      }
      
      /******************      Operator Methods      *******************/

      /// <summary>
      ///   The AddParameterObject adds the next parameter to the ExpressionElement object at the next
      ///   free, ordered place.
      /// </summary>
      public void AddParameterObject(ExpressionElement ee)
      {
         // The list is created on first use. Until then, Get and Set throw, and Clear does
         // nothing.
         if (this._paramObjects == null) {
            this._paramObjects = new List<ExpressionElement>();
         }
         this._paramObjects.Add(ee);
      }

      /// <summary>
      ///   The InsertParameterObject adds the next parameter to the ExpressionElement object into the 
      ///   collection of parameter objects at the loctation "index".  The list will be shifted by one to
      ///   accomplish this.
      /// </summary>
      public void InsertParameterObject(int index, ExpressionElement ee) 
      {
         if (this._paramObjects == null) {
            this._paramObjects = new List<ExpressionElement>();
         }
         // An index from 0 up to Count is allowed, and inserting shifts later parameters up by
         // one.
         this._paramObjects.Insert(index, ee);
      }

      /// <summary>
      ///   The SetParameterObject is used to specifically assign an object into the constructed collection
      ///   of parameter objects used by the operator.  The object is assigned to the location specified by
      ///   "paramNumber" and replaces whatever was previously in that location.
      /// </summary>
      public void SetParameterObject(int paramNumber, ExpressionElement ee) 
      {
         if (this._paramObjects == null) {
            throw new ArgumentNullException("_paramObjects");
         }
         // Only slots that already exist can be replaced. Use AddParameterObject to extend the
         // list.
         if (paramNumber >= this._paramObjects.Count) {
            throw new ArgumentOutOfRangeException("paramNumber", paramNumber, "Value can't be greater than the existing param count.");
         }
         this._paramObjects[paramNumber] = ee;
      }
      /// <summary>
      ///   The GetParameterObject is used to retrive the object in the "paramNumber" location of the
      ///   collection of parameter objects built in the AddParameterObject routine or the
      ///   SetParameterObject routine.
      /// </summary>
      public ExpressionElement GetParameterObject(int paramNumber) 
      {
         if (this._paramObjects == null) {
            throw new ArgumentNullException("_paramObjects");
         }
         // The index must be below the current count. Asking for a parameter before any has been
         // added throws ArgumentNullException rather than returning null.
         if (paramNumber >= this._paramObjects.Count) {
            throw new ArgumentOutOfRangeException("paramNumber", paramNumber, "Value can't be greater than the existing param count.");
         }
         ExpressionElement ee = this._paramObjects[paramNumber];
         return ee;
      }

      /// <summary>
      ///   The ClearParameterObjects method is used to remove all the parameter objects that are stored
      ///   in the collction of parameter objects.
      /// </summary>
      public void ClearParameterObjects()
      {
         if (this._paramObjects != null) {
            // This empties the list but keeps it, so later Get calls throw out of range instead of
            // ArgumentNullException.
            this._paramObjects.Clear();
         }
      }
   }
}
