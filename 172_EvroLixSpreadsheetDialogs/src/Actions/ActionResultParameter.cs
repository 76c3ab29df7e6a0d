using System;
using System.Collections.Generic;

using EltaNor.Common;
using EltaNor.Controls;

using QuateTo.Tools.Xml;
namespace EvroLix.SpreadsheetDialogs.Actions
{
    /// <summary>
    /// Represents an Action result parameter, that is a value of an Action object 
    /// that is computed by execution of the Action.
    /// </summary>
    public class ActionResultParameter : ContextObjectParameterBase
    {
        /// <summary>
        /// Initializes a new instance of the ActionResultParameter class.
        /// </summary>
        public ActionResultParameter(IAction action)
            : base(action)
        {
            // Runs after the base constructor has finished, so the allowed types are set on a
            // fully built base.
            Init();
        }

        /// <summary>
        /// Initializes a new instance of the ActionResultParameter class with specified resultObject.
        /// </summary>
        /// <param name="resultObject">A <em>IContextObject</em> value that specifies 
        /// result object of the parameter.</param>
        public ActionResultParameter(IAction action, IContextObject resultObject)
            : base(action, resultObject)
        {
            // Same restriction as the single-argument constructor, applied after the base has
            // taken the result object.
            Init();
        }


        /// <summary>
        /// Gets the name of the parameter object.
        /// </summary>
        public override String Name
        {
            // The name is read from the resource strings, so it follows the resource culture.
            get { return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_PARAMETER_NAME_ACTIONRESULT; }
        }

        /// <summary>
        /// Gets the type of the parameter.
        /// </summary>
        public override ParameterTypes Type
        {
            get { return ParameterTypes.ActionResult; }
        }


        /// <summary>
        /// Gets a value that determines in which modes DataBrowser allows 
        /// to include DataView fields into ContextElement.
        /// </summary>
        public override ContextStructureMode StructureMode
        {
            get { return ContextStructureMode.Value | ContextStructureMode.Child | ContextStructureMode.Action; }
        }

        /// <summary>
        /// Gets a value that determines whether a displayed column in an attached view is allowed.
        /// </summary>
        public override LVColumns ContextObjColumn
        {
            get { return LVColumns.Value; }
        }

        /// <summary>
        /// Writes an object as an xml element.
        /// </summary>
        /// <param name="builder">An XmlBuilder instance used for object data serialization.</param>
        protected override void WriteXmlInt(XmlBuilder builder)
        {
        }

        /// <summary>
        /// Reads an object from an xml element.
        /// </summary>
        /// <param name="loader">An XmlLoader instance used for object data deserialization.</param>
        protected override void ReadXmlInt(XmlLoader loader)
        {
        }

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// GetHashCode is suitable for use in hashing algorithms and data structures 
        /// like a hash table.
        /// </summary>
        /// <returns>A hash code for the current Object.</returns>
        public override int GetHashCode()
        {
            // Kept on the base hash so it stays consistent with Equals, which also defers to the
            // base.
            return base.GetHashCode();
        }

        /// <summary>
        /// Determines whether the specified object instances are considered equal.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns>true if both objects are Objects and are equal; otherwise, false.</returns>
        public override bool Equals(Object obj)
        {
            // This class adds no compared state of its own, so equality is exactly base equality.
            if (!base.Equals(obj))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Determines whether the specified object instances are considered equal.
        /// </summary>
        /// <param name="left">An ActionResultParameter object  to compare with the right parameter.</param>
        /// <param name="right">An ActionResultParameter object  to compare with the left parameter.</param>
        /// <returns>true if both objects are Objects and are equal; otherwise, false.</returns>
        public static bool Equals(ActionResultParameter left, ActionResultParameter right)
        {
            // Two null references are equal, and a null left is never equal to a non-null right.
            if (left == null)
            {
                return (right == null);
            }
            // The cast makes the call bind to the overridden Equals(Object).
            return left.Equals(right);
        }

        /// <summary>
        /// Initializes the class instance.
        /// </summary>
        private void Init()
        {
            // Both constructors run this, so every instance accepts only Filter and Sort result
            // objects. The capacity of 2 matches the two entries added.
            List<ContextObjectType> allowedTypes = new List<ContextObjectType>(2);
            allowedTypes.Add(ContextObjectType.Filter);
            allowedTypes.Add(ContextObjectType.Sort);
            SetAllowedTypes(allowedTypes);
        }
    }
}
