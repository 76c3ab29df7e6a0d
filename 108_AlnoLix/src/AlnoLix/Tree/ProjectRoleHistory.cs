using System;
using System.Data;

using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Read-only snapshot of one project role history row, filled in full on first property access.
	/// </summary>
	public class ProjectRoleHistory : HistoryBase
	{

		#region Member Variables =======================================================================================

		private Guid m_ID;

		private Guid m_IDProjectOrModel;

		private string m_Name;

		private string m_Description;

		/// <summary>
		/// ChildOrder starts at DoubleValue.DefaultValue and can be null. A NULL column becomes
		/// SetNull, not 0.
		/// </summary>
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);

		#endregion Member Variables

		#region Constructors and Initializers ==========================================================================

		internal ProjectRoleHistory(DataObjectBase Parent) : base(Parent)
		{
		}


		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);

			this.m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);

			// Name is cast without a DBNull check, so a NULL name in the row throws
			// InvalidCastException.
			this.m_Name =(string)  dr["Name"];

			if (!(dr["Description"] is DBNull))
				this.m_Description =(string)  dr["Description"];
			else
				this.m_Description = null;

			if (!(dr["ChildOrder"] is DBNull))
			{
				m_ChildOrder.Value = Convert.ToDouble(dr["ChildOrder"]);
			}
			else
			{
				m_ChildOrder.SetNull();
			}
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
				if (!Loaded)
					GetMembers();
				return this.m_ID;
			}
		}


		/// <summary>
		/// Gets the <see cref="System.Guid"/> value of the property <b>IDProjectOrModel</b> of this object.
		/// <para>Child relation</para>
		/// </summary>
		/// <value>
		/// Value of the property <see cref="System.Guid"/>
		/// <para>default value is <see cref="DBNULL"/>, that means that there is no value set</para>
		/// </value>
		public System.Guid IDProjectOrModel
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return this.m_IDProjectOrModel;
			}
		}


		/// <summary>
		/// Gets the <see cref="System.String"/> value of the property <b>Name</b> of this object.
		/// <para>Common member of all objects</para>
		/// </summary>
		/// <value>
		/// Value of the property <see cref="System.String"/>
		/// </value>
		public string Name
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return this.m_Name;
			}
		}


		/// <summary>
		/// Gets the <see cref="System.String"/> value of the property <b>Description</b> of this object.
		/// <para>Common member of all objects</para>
		/// </summary>
		/// <value>
		/// Value of the property <see cref="System.String"/>
		/// <para>default value is <see cref="DBNULL"/>, that means that there is no value set</para>
		/// </value>
		public string Description
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return this.m_Description;
			}
		}


		/// <summary>
		/// Gets the <see cref="System.Double"/> value of the property <b>ChildOrder</b> of this object.
		/// </summary>
		/// <value>
		/// Value of the property <see cref="System.Double"/>
		/// <para>default value is <see cref="DBNULL"/>, that means that there is no value set</para>
		/// </value>
		public AlnoLix.Tools.DoubleValue  ChildOrder
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return this.m_ChildOrder;
			}
		}

		#endregion Getter/Setter Methods
	}
}
