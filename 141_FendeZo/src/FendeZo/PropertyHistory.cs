/*
 * Carries one property's name and value of a history object as two strings fixed at construction.
 * COM clients can read them through dispatch IDs but cannot change them.
 */
namespace FendeZo
{
    /// <summary>
    /// Read-only name and value of one property of a history object.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("AFEEB284-0D22-43d9-94E6-F5178E403626")]
    [System.ComponentModel.Description("PropertyHistory contains on property definition on an History object.")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public sealed class PropertyHistory
    {
        /// <summary>
        /// The constructor always overwrites these empty-string defaults.
        /// </summary>
        private string m_Value = string.Empty;
        private string m_PropertyName = string.Empty;

        /// <summary>
        /// Only code in this assembly can create instances. A null argument replaces the default
        /// and is later returned as null.
        /// </summary>
        internal PropertyHistory(string PropertyName, string Value)
        {
            m_Value = Value;
            m_PropertyName = PropertyName;
        }

        public string Value
        {
            [System.Runtime.InteropServices.DispId(300000)]
            [System.ComponentModel.Description("Value read-only")]
            get
            {
                return m_Value;
            }
        }

        public string PropertyName
        {
            [System.ComponentModel.Description("name of the property, read-only")]
            [System.Runtime.InteropServices.DispId(300001)]
            get
            {
                return m_PropertyName;
            }
        }
    }
}
