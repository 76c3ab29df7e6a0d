using System;
using System.Data;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Read-only snapshot of one shared string value row from history. Every getter loads the whole
	/// row on first use.
	/// </summary>
	public class ProjectSharedStringValueHistory : HistoryBase
	{

		#region Member Variables =======================================================================================

		private Guid m_ID;

		private Guid m_IDProjectSharedString;

		private Guid m_IDProjectLanguage;

		private string m_Content;

		#endregion Member Variables

		#region Constructors and Initializers ==========================================================================

		internal ProjectSharedStringValueHistory(DataObjectBase Parent) : base(Parent)
		{
		}


		/// <summary>
		/// The ID, shared string and language columns are converted without a DBNull check and are
		/// expected to be present. Only Content may be NULL.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);

			this.m_IDProjectSharedString = DWConvertion.ToGuid(dr["IDProjectSharedString"]);

			this.m_IDProjectLanguage = DWConvertion.ToGuid(dr["IDProjectLanguage"]);

			if (!(dr["Content"] is DBNull))
				this.m_Content =(string)  dr["Content"];
			else
				this.m_Content = null;
		}

		#endregion Constructors and Initializers

		#region Getter/Setter Methods ==================================================================================


		/// <summary>
		/// Gets the <see cref="System.Guid"/> value of the property <b>ID</b> of this object.
		/// <para>Primary key als pointer to the history of collection type persistent objects</para>
		/// </summary>
		/// <value>
		/// Value of the property <see cref="System.Guid"/>
		/// <para>default value is <see cref="DBNULL"/>, that means that there is no value set</para>
		/// </value>
		public System.Guid ID
		{
			get
			{
				// The first getter to run triggers GetMembers for all fields. After that, the
				// cached values are returned without any further queries.
				if (!Loaded)
					GetMembers();
				return this.m_ID;
			}
		}


		/// <summary>
		/// Gets the <see cref="System.Guid"/> value of the property <b>IDProjectSharedString</b> of this object.
		/// <para>Child relation</para>
		/// </summary>
		/// <value>
		/// Value of the property <see cref="System.Guid"/>
		/// <para>default value is <see cref="DBNULL"/>, that means that there is no value set</para>
		/// </value>
		public System.Guid IDProjectSharedString
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return this.m_IDProjectSharedString;
			}
		}


		/// <summary>
		/// Gets the <see cref="System.Guid"/> value of the property <b>IDProjectLanguage</b> of this object.
		/// <para>Child relation</para>
		/// </summary>
		/// <value>
		/// Value of the property <see cref="System.Guid"/>
		/// <para>default value is <see cref="DBNULL"/>, that means that there is no value set</para>
		/// </value>
		public System.Guid IDProjectLanguage
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return this.m_IDProjectLanguage;
			}
		}


		/// <summary>
		/// Gets the <see cref="System.String"/> value of the property <b>Content</b> of this object.
		/// <para>Shared string value as multilanguage string</para>
		/// </summary>
		/// <value>
		/// Value of the property <see cref="System.String"/>
		/// <para>default value is <see cref="DBNULL"/>, that means that there is no value set</para>
		/// </value>
		public string Content
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return this.m_Content;
			}
		}

		#endregion Getter/Setter Methods
	}
}
