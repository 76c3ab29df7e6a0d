namespace AlnoLix.Global
{
    using System;

    /// <summary>
    /// Attribute indicating that a field represents an enumeration item that shoud be visible.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EnumMemberAttribute : Attribute
    {
        /// <summary>
        /// Private field holding the resource id
        /// </summary>
        private string m_ResID;

        /// <summary>
        /// Display string
        /// </summary>
        private string m_DisplayString;

        /// <summary>
        /// Save value in xml.
        /// </summary>
        private string m_SaveValue;                

        /// <summary>
        /// Attribute for Enum.
        /// </summary>
        /// <param name="ResID">Resource id.</param>
        /// <param name="DisplayString">Display string</param>
        /// <param name="SaveValue">Save value used in xml.</param>
        public EnumMemberAttribute(string ResID, string DisplayString, string SaveValue)
        {
            this.m_ResID = ResID;
            this.m_DisplayString = DisplayString;
            this.m_SaveValue = SaveValue;
        }

        /// <summary>
        /// Gets ResID.
        /// </summary>
        public string ResID
        {
            get { return this.m_ResID; }
        }

        /// <summary>
        /// Gets Display String.
        /// </summary>
        public string DisplayName
        {
            get { return this.m_DisplayString; }
        }

        /// <summary>
        /// Gets Save value.
        /// </summary>
        public string SaveValue
        {
            get { return this.m_SaveValue; }
        }
    }
}
