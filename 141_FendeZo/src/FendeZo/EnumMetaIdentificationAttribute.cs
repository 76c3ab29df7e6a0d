#region Using Directives

using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

#endregion

namespace FendeZo
{
    /// <summary> 
    /// Implementation specific. Merely a helper attribute. <pre/>
    /// Attribute to mark an Enum value to be the identification for its meta information.<pre/>
    /// For example <code>[EnumMetaIdentificationAttribute("fundamental")]</code> means
    /// that this enum value can be used to retrieve the metainformation for the fundamental
    /// category.
    /// </summary>
    [ComVisible(false)]
    [AttributeUsage(AttributeTargets.Field), Serializable]
    public class EnumMetaIdentificationAttribute : Attribute
    {
        /// <summary>
        /// The meta identification text, stored exactly as it was passed, null included.
        /// </summary>
        private string id;

        /// <summary>
        /// Only fields can carry this attribute, so it is read per enum value through reflection on
        /// that value's field.
        /// </summary>
        public EnumMetaIdentificationAttribute(string ID)
        {
            this.id = ID;
        }

        public string ID
        {
            get { return id; }
        }
    }
}
