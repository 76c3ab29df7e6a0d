/*
 * Holds one history row of a project cube attribute as read-only values. RefreshMember copies the
 * DataRow columns into private fields. Each public getter first calls the base class's GetMembers
 * while Loaded is false, then returns its field. No property has a setter, so values change only
 * when RefreshMember runs again.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The class is used as history class fro ProjectCubeAttribute
	/// This should not be modified
	/// </summary>
	public class ProjectCubeAttributeHistory : HistoryBase
	{
        /// <summary>
        /// This is the constructor of Hostory class
		///  User in not supposed to call
        /// </summary>
        /// <param name="Parent"></param>
        internal ProjectCubeAttributeHistory(DataObjectBase Parent) : base (Parent)
		{}
		
		/// /// <summary> 
		/// Refresh the object 
		/// </summary> 
		/// <param name="dr"> 
		/// dr 
		/// </param> 
		internal override void RefreshMember(DataRow dr) 
		{ 
			// The ID and foreign-key columns go straight to DWConvertion.ToGuid without a DBNull
			// test. IDCube and the two string columns below are tested for DBNull first.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectAlias = DWConvertion.ToGuid(dr["IDProjectAlias"]);
			// A DBNull IDCube is stored as Guid.Empty, so callers compare against Guid.Empty
			// instead of catching an exception.
			if (! (dr["IDCube"] is System.DBNull))
			{
				m_IDCube = DWConvertion.ToGuid(dr["IDCube"]);
			}
			else
			{
				m_IDCube = System.Guid.Empty;
			}
			// A DBNull CubeName becomes null, so readers of CubeName must accept null.
			if (! (dr["CubeName"] is System.DBNull))
			{
				m_CubeName = (string)dr["CubeName"];
			}
			else
			{
				m_CubeName = null;
			}
			// LastAccess is unboxed directly to DateTime. A DBNull here throws
			// InvalidCastException, and the fields assigned after this line keep their previous
			// values.
			m_LastAccess = (DateTime)(dr["LastAccess"]);
			m_DisplayLevel = System.Convert.ToInt32(dr["DisplayLevel"]);
			m_IsListResultCache = DWConvertion.ToBoolean(dr["IsListResultCache"]);
			m_IDProjectCacheType = DWConvertion.ToGuid(dr["IDProjectCacheType"]);
			// RefreshDefinition is cast without a DBNull test, unlike XMLDefaultView just below,
			// which maps DBNull to null.
			m_RefreshDefinition = (string)dr["RefreshDefinition"];
			if (! (dr["XMLDefaultView"] is System.DBNull))
			{
				m_XMLDefaultView = (string)dr["XMLDefaultView"];
			}
			else
			{
				m_XMLDefaultView = null;
			}
			m_IsAttributeCache = DWConvertion.ToBoolean(dr["IsAttributeCache"]);
		} 
				
		//data members 
		private System.Guid m_ID;		//:Unique Identificator// 
		private System.Guid m_IDProjectAlias;		//:FK Unique Identificator Of ProjectAlias
		private System.Guid m_IDCube;		//:FK Unique Identificator Of Cube
		private string m_CubeName;
		private DateTime m_LastAccess;
		private int m_DisplayLevel;
		private bool m_IsListResultCache;
		private System.Guid m_IDProjectCacheType;
		private string m_RefreshDefinition;
		private string m_XMLDefaultView;
		private bool m_IsAttributeCache;
		
		// properties 
		public System.Guid ID
		{ 
			get 
			{
				// Every getter follows this pattern: the first read while not Loaded triggers
				// GetMembers, and later reads return the field directly.
				if ((! Loaded)) 
				{
					GetMembers(); 
				}

				return this.m_ID; 
			} 
		}

		public System.Guid IDProjectAlias
		{ 
			get 
			{
				if ((! Loaded)) 
				{
					GetMembers(); 
				}

				return this.m_IDProjectAlias; 
			} 
		}

		public System.Guid IDCube
		{ 
			get 
			{
				if ((! Loaded)) 
				{
					GetMembers(); 
				}

				return this.m_IDCube; 
			} 
		}

		public string CubeName
		{ 
			get 
			{
				if ((! Loaded)) 
				{
					GetMembers(); 
				}

				return this.m_CubeName; 
			} 
		}

		public DateTime LastAccess
		{ 
			get 
			{
				if ((! Loaded)) 
				{
					GetMembers(); 
				}

				return this.m_LastAccess; 
			} 
		}

		public int DisplayLevel
		{ 
			get 
			{
				if ((! Loaded)) 
				{
					GetMembers(); 
				}

				return this.m_DisplayLevel; 
			} 
		}

		public bool IsListResultCache
		{ 
			get 
			{
				if ((! Loaded)) 
				{
					GetMembers(); 
				}

				return this.m_IsListResultCache; 
			} 
		}

		public System.Guid IDProjectCacheType
		{ 
			get 
			{
				if ((! Loaded)) 
				{
					GetMembers(); 
				}

				return this.m_IDProjectCacheType; 
			} 
		}

		public string RefreshDefinition
		{ 
			get 
			{
				if ((! Loaded)) 
				{
					GetMembers(); 
				}

				return this.m_RefreshDefinition; 
			} 
		}

		public string XMLDefaultView
		{ 
			get 
			{
				if ((! Loaded)) 
				{
					GetMembers(); 
				}

				return this.m_XMLDefaultView; 
			} 
		}

		public bool IsAttributeCache
		{ 
			get 
			{
				if ((! Loaded)) 
				{
					GetMembers(); 
				}

				return this.m_IsAttributeCache; 
			} 
		} 
	}
}
