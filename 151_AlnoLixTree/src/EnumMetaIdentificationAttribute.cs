using System;

namespace AlnoLix.Tree
{
    /// <summary>Indicates the attribute that is used to specify a <b>Guid</b> for an enumeration.</summary>
	[Serializable()]
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumMetaIdentificationAttribute : Attribute
    {
        /// <summary>private member holds the attribute value</summary>
        private string id;

        /// <summary>Constructor of Attribute</summary>
        /// <param name="ID">ID for an enumeration</param>
        public EnumMetaIdentificationAttribute(String ID)
        {
            // The ID is stored as given. Nothing here checks that it is a valid GUID or that it is
            // not null.
            this.id = ID;
        }

        /// <summary>Read-only property returns the <b>Guid</b> for an enumeration</summary>
        /// <value>Id for an enumeration</value>
        public string ID
        {
            // Returns the raw string from the constructor. The caller has to parse it if it needs
            // a Guid.
            get { return this.id; }
        }
    }
}
