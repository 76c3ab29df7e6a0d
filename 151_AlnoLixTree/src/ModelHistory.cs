using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Class for access to ModelHistory
	/// </summary>
    public class ModelHistory : HistoryBase
    {
		#region Class constructors

        /// <summary>
        /// The history entry is bound to the object whose history it represents.
        /// </summary>
        internal ModelHistory(DataObjectBase Parent)
		:base (Parent)
		{}

		#endregion

		#region Class properties

        /// <summary>
        /// Gets the history properties collection.
        /// </summary>
        public PropertiesHistory Properties
        {
            get
            {
                // A new properties collection is built on each access for this object at this
                // StampVersion.
                PropertiesHistory collection = new PropertiesHistory(Root());
                collection.Init(Parent(), StampVersion);
                return collection;
            }
        }

		#endregion

		#region Class methods
		/// <summary>
		/// Read the members from record
		/// </summary>
		/// <param name="dr">Row with Members data</param>
        internal override void RefreshMember(DataRow dr)
        {            
            // Here the GUID is converted straight from the column value, without ToString.
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
            m_Name = (string)dr["Name"];
            if (!(dr["Description"] is DBNull))
                m_Description = (string)dr["Description"];
            else
                m_Description = null;
            // A missing default target is stored as Guid.Empty, so callers test for Guid.Empty
            // rather than for null.
            if (!(dr["IDDefaultTarget"] is DBNull))
                m_IDDefaultTarget = DWConvertion.ToGuid(dr["IDDefaultTarget"]);
            else
                m_IDDefaultTarget = Guid.Empty;
        }
		#endregion

		#region Class members

		private Guid m_ID;
		private Guid m_IDProject;
		private string m_Name;
		private string m_Description;
		private Guid m_IDDefaultTarget;
				/// <summary>
		/// Gets the value from history (readonly).
		/// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreException">Thrown when history is deleted</exception>
		public Guid ID
		{
			get
			{
				// Every property getter loads the members on first read, so a newly created
				// history entry costs no query until it is used.
				if( !Loaded )
					GetMembers();

				return (m_ID);
			}
		}
				/// <summary>
		/// Gets the value from history (readonly).
		/// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreException">Thrown when history is deleted</exception>
		public Guid IDProject
		{
			get
			{
				if( !Loaded )
					GetMembers();

				return (m_IDProject);
			}
		}
				/// <summary>
		/// Gets the value from history (readonly).
		/// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreException">Thrown when history is deleted</exception>
		public string Name
		{
			get
			{
				if( !Loaded )
					GetMembers();

				return (m_Name);
			}
		}
				/// <summary>
		/// Gets the value from history (readonly).
		/// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreException">Thrown when history is deleted</exception>
		public string Description
		{
			get
			{
				if( !Loaded )
					GetMembers();

				return (m_Description);
			}
		}
				/// <summary>
		/// Gets the value from history (readonly).
		/// </summary>
        /// <exception cref="AlnoLix.Tools.DWCoreException">Thrown when history is deleted</exception>
		public Guid IDDefaultTarget
		{
			get
			{
				if( !Loaded )
					GetMembers();

				return (m_IDDefaultTarget);
			}
		}
		#endregion
    }
}
