/*
 * Holds one history entry of a reporting role: its ID, the owning project or model ID, name,
 * description and child order. RefreshMember copies them from a DataRow, and every getter calls
 * GetMembers while Loaded is false, so the first read of any property fills all five.
 */
using System;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree
{
	/// <summary>
	/// A single history entry of a reporting role.
	/// </summary>
    public class ReportingRoleHistory : HistoryBase
    {
	    #region ATTRIBUTES

	    Guid m_ID;
	    internal ReportingRoleHistory(DataObjectBase Parent)
		    : base(Parent)
	    {
	    }

        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
            // Name is cast directly, so a DBNull value there throws InvalidCastException;
            // Description and ChildOrder are checked for DBNull first.
            m_Name = (string)dr["Name"];
            if (!(dr["Description"] is DBNull))
            {
                m_Description = (string)dr["Description"];
            }
            else
            {
                m_Description = null;
            }
            // A DBNull order becomes a null DoubleValue through SetNull rather than a number, just
            // as a DBNull description becomes null.
            if (!(dr["ChildOrder"] is DBNull))
            {
                m_ChildOrder.Value = Convert.ToDouble(dr["ChildOrder"]);
            }
            else
            {
                m_ChildOrder.SetNull();
            }
        }

	    Guid m_IDProjectOrModel;

	    string m_Name;

	    string m_Description;

	    /// <summary>
	    /// Starts as a DoubleValue holding DoubleValue.DefaultValue until RefreshMember sets it or
	    /// marks it null.
	    /// </summary>
	    DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
		#endregion

		#region IDENTIFICATION

		#endregion

		#region SERVER RELATED
	    public Guid ID
	    {
		    get
		    {
			    if (!Loaded)
			    {
				    GetMembers();
			    }
                return m_ID;
		    }
        }

	    public Guid IDProjectOrModel
	    {
		    get
		    {
			    if (!Loaded)
			    {
				    GetMembers();
			    }
                return m_IDProjectOrModel;
		    }
        }

	    public string Name
	    {
		    get
		    {
			    if (!Loaded)
			    {
				    GetMembers();
			    }
                return m_Name;
		    }
        }

	    public string Description
	    {
		    get
		    {
			    if (!Loaded)
			    {
				    GetMembers();
			    }
                return m_Description;
		    }
        }

	    public DoubleValue ChildOrder
	    {
		    get
		    {
			    if (!Loaded)
			    {
				    GetMembers();
			    }
                return m_ChildOrder;
		    }
        }
		#endregion
	}
}
