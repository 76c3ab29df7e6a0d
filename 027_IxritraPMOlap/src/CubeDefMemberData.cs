using System;
using System.Collections.Generic;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Member Info
	/// </summary>
	public class CubeDefMemberData
	{
		#region Data Members

        /// <summary>
        /// Holds the name of the member
        /// </summary>
        private String _name = String.Empty;

        /// <summary>
        /// Holds the description of the member
        /// </summary>
        private string _description = string.Empty;

        /// <summary>
        /// Holds the ID of the member
        /// </summary>
        private Int32 _id = -1;

        /// <summary>
        /// Holds the order of the member
        /// </summary>
        private Int32 _order = -1;

        /// <summary>
        /// Holds the parent member of this member
        /// </summary>
		private CubeDefMemberData _parentMember = null;

        /// <summary>
        /// Holds the associated attributes for the member
        /// </summary>
        private Dictionary<string, string> _attributes = new Dictionary<string, string>();

		#endregion

        /// <summary>
        /// Gets or Sets the member name
        /// </summary>
        public String Name
		{
			// Member entry. ID and Order both start at -1 until they are assigned.
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

        /// <summary>
        /// Gets or Sets the member description
        /// </summary>
        public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

        /// <summary>
        /// Gets or Sets the member ID
        /// </summary>
        public Int32 ID
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}

        /// <summary>
        /// Gets or Sets the member order 
        /// </summary>
        public Int32 Order
		{
			get
			{
				return _order;
			}
			set
			{
				_order = value;
			}
		}

        /// <summary>
        /// Gets or Sets the parent member for this member
        /// </summary>
		public CubeDefMemberData ParentMember
		{
			// This is null by default. The parent is held as a direct object reference, not by
			// name.
			get
			{
				return _parentMember;
			}
			set
			{
				_parentMember = value;
			}
		}

        /// <summary>
        /// Gets or Sets the dictionary of attributes associated with the member
        /// </summary>
        /// <remarks>
        /// The dictionary:
        /// Key = attribute name
        /// Value = attribute value
        /// </remarks>
        public Dictionary<string, string> Attributes
        {
            // Attribute names are keys compared with the default case-sensitive comparer. Adding a
            // duplicate key through Add throws ArgumentException.
            get
            {
                return _attributes;
            }
			set
			{
				_attributes = value;
			}
		}
	}
}
