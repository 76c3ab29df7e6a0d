/*
 * A lookup record describing one kind of schedule result, with a name, an optional description and
 * an integer Enum code. It maps the same way as the other tree records: RefreshMember reads a data
 * row, and UpdateMember writes the fields into a row array by column index. Getters call OnAccess
 * before returning a field. Setters refresh only when the root allows it and change the value only
 * when CanChange agrees. GetEnumID maps an EReportingScheduleResultType value to a Guid declared
 * on the enum field through EnumMetaIdentificationAttribute.
 */
using System;
using System.Data;
using System.Reflection;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tree;

namespace AlnoLix.Tree 
{
	public class ReportingScheduleResultType : DataObjectBase
	{
		internal const string CLASSNAME = "ReportingScheduleResultType";
		internal const string OBJECT_TYPE = "ReportingScheduleResultType";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";

		private ZalneZa.Common.ObjectId _id;
	
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_Name { get { return MEMBER_NAME; } }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
		public static string Property_Enum { get { return MEMBER_ENUM; } }

		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection() { ReportingScheduleResultType.MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_ENUM };
		}

		private System.Guid     m_ID;
		/// <summary>
		/// Starts as "" and Clear resets it to "", so Name stays non-null until a row or the setter
		/// supplies null.
		/// </summary>
		private string	 m_Name = "";
		private string	 m_Description;
		private System.Int32	 m_Enum;
		

		protected internal ReportingScheduleResultType(DataCollectionBase<ReportingScheduleResultType> Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		public override System.Guid Identification() { return m_ID; }
		internal override void Identification(System.Guid ID) { m_ID = ID; }
		internal override string IdentificationColumn() { return MEMBER_ID; }
		internal override bool IsSsoMember() { return false; }
		internal override bool MultipleParentType() { return true;}
		/// <summary>
		/// Calls OnAccess first so the name reflects the loaded state.
		/// </summary>
		public override string IdentificationName() { OnAccess(); return m_Name; }
		public override string ObjectType() { return OBJECT_TYPE; }
		public static string ObjectName() { return OBJECT_TYPE; }

		protected override void RefreshCollections()
		{
			if(this.ID == Guid.Empty)
			{
				return;
			}
		}


		protected override bool MakeNameUnique() { return false; }

		protected internal override void Clear()
		{
			base.Clear();
			// init members
			this.m_Name = "";
			m_Description = null;
			// After Clear, the Enum code reads 0.
			m_Enum = 0;
		}

		internal override bool SupportLazyLoading() { return false; } 

		/// <summary>
		/// Name is cast directly, so a DBNull there throws. Description maps DBNull to null, and
		/// Enum goes through Convert.ToInt32.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Name = (string) dr[MEMBER_NAME];
			if(!(dr[MEMBER_DESCRIPTION] is DBNull))
			{
				m_Description = (string) dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}
			m_Enum = System.Convert.ToInt32(dr[MEMBER_ENUM]);
		}

		/// <summary>
		/// A null Description is written into the array as null.
		/// </summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;

		}
		protected override void UpdateMemberFinished(){}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive) { }

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid)
			{
				if(IsCheckedout || IsNew)
				{
					if(!this.Update(throwException))
					{
						return false;
					}
				}
			}
			return true;
		}
		/// <summary>
		///  member accessors
		///</summary>
		public System.Guid ID 
		{
			get { return m_ID; }
		}
		/// <summary>
		///  member accessors
		///</summary>
		public ZalneZa.Common.ObjectId Oid 
		{
			get { return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID)); }
		}
		/// <summary>
		///  member accessors
		///</summary>
		public string Name 
		{ 
			get { OnAccess(); return  m_Name; } 
			set 
			{ 
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if(CanChange(true)) 
				{ 
					m_Name = value; 
					SetChanged(); 
				} 
			} 
		}
		/// <summary>
		///  member accessors
		///</summary>
		public string Description 
		{ 
			get { OnAccess(); return  m_Description; } 
			set 
			{ 
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if(CanChange(true)) 
				{ 
					m_Description = value; 
					SetChanged(); 
				} 
			} 
		}
		/// <summary>
		///  member accessors
		///</summary>
		public System.Int32 Enum 
		{ 
			// Unlike the Guid members, these string and integer members have no Guid-based
			// navigation; the setter stores the raw value.
			get { OnAccess(); return  m_Enum; } 
			set 
			{ 
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if(CanChange(true)) 
				{ 
					m_Enum = value; 
					SetChanged(); 
				} 
			} 
		}
		/// <summary>
		/// Returns an ID that can be customized when an enum is written.
		/// </summary>
		public static System.Guid GetEnumID(EReportingScheduleResultType enumKey)
		{
			System.Guid id = System.Guid.Empty;
			System.Type type = enumKey.GetType();
			FieldInfo fi = type.GetField(enumKey.ToString(), BindingFlags.Static | BindingFlags.Public);
			if (fi != null)
			{
				object[] o = fi.GetCustomAttributes(false);
				for (int i = 0; i < o.Length; i++)
				{
					// The exact type comparison means a subclass of the attribute is not accepted.
					if (o[i].GetType() == typeof (EnumMetaIdentificationAttribute))
					{
						id = new System.Guid(((EnumMetaIdentificationAttribute) o[i]).ID);
						break;
					}
				}
			}
			return id;
		}
	}
}
