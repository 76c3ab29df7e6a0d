/*
 * Holds the stored history versions of one parent data object in a dictionary keyed by version,
 * exposed to COM. Init sets the parent and, only while the collection is empty, queries the
 * parent's history rows through the root's data layer and turns each row into a member. Lookups by
 * position, timestamp or version all walk the same wrapped enumerator, so each costs one pass over
 * the members.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;


#pragma warning disable 1591

#endregion

namespace FendeZo
{
	/// <summary>
	/// The history collection object for data type ProjectRoleAuthorizationObject
	/// </summary>
	[Guid("6e4cb6f2-1103-41da-83e1-dc66f38021c6")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Description("The history collection object for data type ProjectRoleAuthorizationObject")]
	public class ProjectRoleAuthorizationObjectHistories : DictionaryBase
	{
		//Global Variables
		private IDictionary m_diction;
		/// <summary>
		/// Data access root; it runs the history query and is handed to every member created.
		/// </summary>
		private Root m_Root;
		private DataObjectBase m_Parent;

		internal ProjectRoleAuthorizationObjectHistories(Root root)
		{
			// Going through IDictionary reaches DictionaryBase's explicit Add and Contains, which
			// act on its inner Hashtable.
			m_diction = this;
			m_Root = root;
		}

		/// <summary>
		/// Keys are boxed int versions, so the long key is converted to int before the lookup.
		/// </summary>
		[Description("Tests if the member with the long/Key key is contained in this collection.")]
		[DispId(50000)]
		public bool Contains(long key) { return key >= int.MinValue && key <= int.MaxValue && m_diction.Contains((int)key); }

		/// <summary>
		/// Hides the inherited Clear, so calling Clear on this type keeps loaded members and a
		/// later Init still sees a non-empty collection.
		/// </summary>
		[Description("This method is empty and does nothing. It prevents from being executed.")]
		[DispId(50001)]
		public void Clear() { }

		[Description("Init the collection with the object related to the parent only")]
		[DispId(50002)]
		public void Init(DataObjectBase Parent)
		{
			try 
			{   
				// A null Parent keeps the earlier one; if none was ever set, loading fails on the
				// null parent and surfaces as a COMTreeException.
				if (Parent!=null)
					m_Parent=Parent;
                
				this.InitializeCollection();
			}
			catch (Exception ex) 
			{ 
				throw new FendeZo.COMTreeException(ex);
			}
		}

        
		protected virtual bool InitializeCollection()
		{        
			// Loads only into an empty collection, so a second Init with a different parent
			// returns false and keeps the first parent's members.
			if (this.Count == 0)
			{               
				this.GetMembers();               
				return true;
			}
			return false;
		}

		private void GetMembers()
		{
			try 
			{				
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(),m_Parent.Identification().ToString().ToUpper());
                
				ProjectRoleAuthorizationObjectHistory tp;
				foreach (DataRow dr in dt.Rows)
				{
					tp = this.CreateMember(dr);
					if (tp!=null)
						this.AddMemberToCollection(tp);
				}                            				
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		internal void AddMemberToCollection(ProjectRoleAuthorizationObjectHistory Obj)
		{                  
			// A second member with an equal StampVersion makes Add throw, which stops the load
			// loop and reaches the caller of Init wrapped in COMTreeException.
			m_diction.Add(Obj.StampVersion, Obj);           
		}


		[DispId(50010)]
		[Description("Returns a ProjectRoleAuthorizationObjectHistory by index. Returns null if no ProjectRoleAuthorizationObjectHistory with the given index was found.")]
		public ProjectRoleAuthorizationObjectHistory Item(int index)
		{  
			// Starts at -1 so the first enumerated member matches index 0; Hashtable order is not
			// version order, and an index below 0 or at least Count yields null.
			int counter = -1;
			ProjectRoleAuthorizationObjectHistory item = null;
			ProjectRoleAuthorizationObjectHistoriesEnumerator enu = GetEnumerator();
			while (enu.MoveNext())
			{
				counter++;
				item = enu.Current;				
				if (counter==index) return item;
			}
			return null;
		}

		private ProjectRoleAuthorizationObjectHistoriesEnumerator GetEnumerator()
		{
			return new ProjectRoleAuthorizationObjectHistoriesEnumerator(base.GetEnumerator());
		} 

		public class ProjectRoleAuthorizationObjectHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;
			public ProjectRoleAuthorizationObjectHistoriesEnumerator(IEnumerator baseEnum) { baseEnumerator = baseEnum; }
			public bool MoveNext() { return baseEnumerator.MoveNext(); }

			/// <summary>
			/// Each entry is a DictionaryEntry whose Value is the history member; the key is not
			/// exposed.
			/// </summary>
			public ProjectRoleAuthorizationObjectHistory Current
			{ get { DictionaryEntry item = (DictionaryEntry)baseEnumerator.Current; return (ProjectRoleAuthorizationObjectHistory)item.Value; } }
			public void Reset() { baseEnumerator.Reset(); }
		}

		[DispId(50011)]
		[Description("Returns a ProjectRoleAuthorizationObjectHistory by time stamp.Returns null if no ProjectRoleAuthorizationObjectHistory with the correct timestamp was found.")]
		public ProjectRoleAuthorizationObjectHistory ItemByTime(DateTime Index)
		{
			return this.TimeStamp(Index);
		}

		private ProjectRoleAuthorizationObjectHistory TimeStamp(DateTime TimeStamp)
		{
			ProjectRoleAuthorizationObjectHistory item = null;
			ProjectRoleAuthorizationObjectHistoriesEnumerator enu = GetEnumerator();
			while (enu.MoveNext())
			{                
				item = enu.Current;
				// Only exact DateTime equality matches, which compares ticks, so a time one tick
				// off finds nothing.
				if (item!=null)
					if (item.StampTime.Equals(TimeStamp))
						return item;
			}
			return null;
		}

		[DispId(50012)]
		[Description("Returns a ProjectRoleAuthorizationObjectHistory by version. Returns null if no ProjectRoleAuthorizationObjectHistory with the given version was found.")]
		public ProjectRoleAuthorizationObjectHistory GetHistoryByVersion(int Version)
		{
			ProjectRoleAuthorizationObjectHistory item = null;
			ProjectRoleAuthorizationObjectHistoriesEnumerator enu = GetEnumerator();
			while (enu.MoveNext())
			{
				item = enu.Current;    
				// Scans the members rather than using the key, returning the first whose
				// StampVersion equals Version.
				if (item.StampVersion.Equals(Version))
					return item;
			}
			return null;
		}

		protected internal ProjectRoleAuthorizationObjectHistory CreateMember(DataRow dr)
		{
			// Each member shares this collection's root and parent and takes its stamp values from
			// the row.
			ProjectRoleAuthorizationObjectHistory tp = new ProjectRoleAuthorizationObjectHistory(m_Root,m_Parent);
			if (tp!=null)
				tp.RefreshStamp(dr);            
			return tp;
            
		} 
	}
}
