using System;
using System.Data;
using AlnoLix.Tools;
using System.Runtime.InteropServices;

namespace AlnoLix_ComTree60 {	
	/// <summary>
	/// AleaRoleHistory containing an old version of AleaRole 
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
	[System.ComponentModel.Description("AleaRoleHistory containing an old version of AleaRole ")]
	[Guid("1ad4853b-1479-4813-9986-d7e510470276")]
	public class AleaRoleHistory : HistoryBase {		
		
		#region Members

		/// <summary>
		/// These fields stay at their defaults until GetMembers has filled them from a history row.
		/// </summary>
		private Guid m_ID;
		private Guid m_IDProjectOrModel;
		private string m_Name;
		private string m_Description;
		private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue,false); 
		#endregion

		
		internal AleaRoleHistory(Root root, DataObjectBase Parent):base(root,Parent) {}

		/// <summary>
		/// Refreshes the internal Members of the object from DataRow
		/// </summary>		
		internal override void RefreshMember(DataRow dr) 
		{    
			// Description and ChildOrder allow DBNull, while ID, IDProjectOrModel and Name are
			// read without a null check; a DBNull there makes the cast or conversion throw.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			m_Name = (string)dr["Name"];
			if (!(dr["Description"] is DBNull))
				m_Description = (string)dr["Description"];
			else m_Description = null;
			// ChildOrder is reused rather than replaced, so a DoubleValue handed out earlier sees
			// the refreshed value or the null state.
			if (!(dr["ChildOrder"] is DBNull))
				m_ChildOrder.Value = (double)dr["ChildOrder"];
			else m_ChildOrder.SetNull();
		}	
		#region Properties
		/// <summary>ID of the object</summary>
		[System.ComponentModel.Description("ID of the object")]
		[DispId(100)]
		new public string ID{
			get  
			{	
				try 
				{
					// Every getter loads the row on first access, so reading any property can hit
					// the database; failures from that load come back wrapped in COMTreeException.
					if (!Loaded)
						GetMembers();
					return m_ID.ToString();
				}
				catch (Exception ex) 
				{
					throw new COMTreeException(ex);
				}
			}
		}

		/// <summary>referenced ID of either the project or a model</summary>
		[System.ComponentModel.Description("Referenced ID of either project or any model")]
		[DispId(110)]
		public string IDProjectOrModel{
			get  
			{	
				try 
				{
					if (!Loaded)
						GetMembers();
					return m_IDProjectOrModel.ToString();
				}
				catch (Exception ex) 
				{
					throw new COMTreeException(ex);
				}
			}
		}

		/// <summary>name of the role which needs to be unique within the model or project</summary>
		[System.ComponentModel.Description("Unique name of the role within the parent")]
		[DispId(120)]
		public string Name{
			get  
			{	
				try 
				{
					if (!Loaded)
						GetMembers();
					return m_Name;
				}
				catch (Exception ex) 
				{
					throw new COMTreeException(ex);
				}
			}
		}

		/// <summary>description of the role</summary>
		[System.ComponentModel.Description("Description of the role")]
		[DispId(130)]
		public string Description{
			get  
			{	
				try 
				{
					if (!Loaded)
						GetMembers();
					return m_Description;
				}
				catch (Exception ex) 
				{
					throw new COMTreeException(ex);
				}
			}
		}

		/// <summary>order to be used to rank in case of preferred role</summary>
		[System.ComponentModel.Description("ChildOrder for the ranking of roles in case of preferred role")]
		[DispId(140)]
		public DoubleValue ChildOrder{
			// The same DoubleValue instance is returned each time, so a caller holding it sees
			// later refreshes.
			get  
			{	
				try 
				{
					if (!Loaded)
						GetMembers();
					return m_ChildOrder;
				}
				catch (Exception ex) 
				{
					throw new COMTreeException(ex);
				}
			}
		}
		#endregion Properties
	}
}
