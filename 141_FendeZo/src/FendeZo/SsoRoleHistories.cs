/*
 * Keeps the history entries of one parent object in a dictionary keyed by stamp version, loaded
 * from the root's data access object. Init sets the parent and fills the collection only while it
 * is empty. GetMembers asks Data.SelectHistoryIDs for rows by the parent's object type and
 * upper-cased identification, builds one SsoRoleHistory per row and adds it under its
 * StampVersion. Lookups by index, time or version all walk the entries through the typed
 * enumerator. Clear is empty, so entries stay for the life of the object.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Collections;
using System.Runtime.InteropServices;
using AlnoLix.ServerConnect;

namespace FendeZo
{
	[ComVisible( true )]
    [Description( "The history collection object for data type SsoRole" )]
	[Guid("5c67fa70-129f-4988-8aee-e2f5bb4eeb74" )]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class SsoRoleHistories : DictionaryBase
	{
		public class SsoRoleHistoriesEnumerator
		{
			private IEnumerator baseEnumerator;

			public SsoRoleHistoriesEnumerator(IEnumerator baseEnum)
			{
				baseEnumerator=baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public SsoRoleHistory Current
			{
				get
				{
					object currObj = baseEnumerator.Current;
					// Dictionary enumeration yields DictionaryEntry items, so the entry is
					// unwrapped and its Value cast to SsoRoleHistory.
					return (SsoRoleHistory)((DictionaryEntry)currObj).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

		private IDictionary m_diction;

		Root	m_Root = null;
		DataObjectBase m_Parent;

		#region internal methods

		internal SsoRoleHistories( Root root )
		{
			// m_diction is this same instance seen as IDictionary, so Add and Contains reach the
			// storage that DictionaryBase keeps.
			m_diction  = this;
			m_Root     = root;
		}

		//	Tests if this collection contains a given member.
		[DispId( 50000 )]
    	[Description( "Tests if the member with the long/Key key is contained in this collection." )]
		public bool Contains (long key)
		{
			return m_diction.Contains(key);
		}

		//	Clears the collection. Does nothing since this function is not allowed here.
		[DispId( 50001 )]
    	[Description( "This method is empty and does nothing. It prevents from being executed." )]
		public void Clear()
		{
			// allow nothing
		}

		[DispId( 50002 )]
    	[Description( "Init the collection with the object related to the parent only" )]
		public void Init( DataObjectBase Parent )
		{
			// A null Parent keeps the earlier parent, so the first call must pass one, because
			// GetMembers reads m_Parent.
			try
			{
				// set parent
				if (Parent != null) m_Parent = Parent;
				// init collection
				InitializeCollection();
			}
			catch( Exception error )
			{
				throw new COMTreeException( error );
			}
		}

		protected virtual bool InitializeCollection()
		{
			// Only an empty collection is loaded, so a repeated Init neither refetches nor adds
			// entries twice.
			if( Count == 0 )
			{
				GetMembers();
				return true;
			}
			return false;
		}

		private void GetMembers()
		{
			try
			{
				DataTable dt = m_Root.Data.SelectHistoryIDs( m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				SsoRoleHistory Member;

				foreach( DataRow dr in dt.Rows )
				{
					Member = CreateMember( dr );
					if( Member != null ) AddMemberToCollection(Member);
				}
			}
			catch( Exception error )
			{
				throw error;
			}
		}

		internal void AddMemberToCollection(SsoRoleHistory Obj)
		{
			// Keys must be unique, so a second history with the same StampVersion makes Add throw.
			m_diction.Add( Obj.StampVersion, Obj );
		}

		#endregion
		#region public methods

		// accesses the object by its collection index.
		[DispId( 50010 )]
    	[Description( "Returns a SsoRoleHistory by index. Returns null if no SsoRoleHistory with the given index was found." )]
		public SsoRoleHistory Item( int index )
		{
			// Position starts at -1 so the first entry counts as 0: index 2 returns the third
			// entry in the dictionary's own enumeration order.
			int	pos = -1;
			SsoRoleHistory obj = null;
			
			SsoRoleHistoriesEnumerator iter = GetEnumerator();
			while( iter.MoveNext() )
			{
				pos ++;
				obj = iter.Current;
				if( pos == index ) return obj;
			}
			return null;
		}

		private SsoRoleHistoriesEnumerator GetEnumerator()
		{
			return new SsoRoleHistoriesEnumerator(base.GetEnumerator() );
		}

		[DispId( 50011 )]
    	[Description( "Returns a SsoRoleHistory by time stamp.Returns null if no SsoRoleHistory with the correct timestamp was found." )]
		public SsoRoleHistory ItemByTime (System.DateTime Index)
		{
			return TimeStamp (Index);
		}

		private SsoRoleHistory TimeStamp(System.DateTime TimeStamp)
		{
			SsoRoleHistory Obj = null;
			SsoRoleHistoriesEnumerator iter = GetEnumerator();
			while( iter.MoveNext() )
			{
				Obj = iter.Current;
				if( Obj != null )
					if( Obj.StampTime.Equals(TimeStamp) ) return Obj;
			}
			return null;
		}

		[DispId( 50012 )]
    	[Description( "Returns a SsoRoleHistory by version. Returns null if no SsoRoleHistory with the given version was found." )]
		public SsoRoleHistory GetHistoryByVersion(int Version)
		{
			SsoRoleHistory Obj = null;

			SsoRoleHistoriesEnumerator iter = GetEnumerator();
			while( iter.MoveNext() )
			{
				Obj = iter.Current;
				if( Obj.StampVersion == Version ) return Obj;
			}
			return null;
		}

		protected internal SsoRoleHistory CreateMember( DataRow dr )
		{
            SsoRoleHistory NewObj = new SsoRoleHistory( m_Root,m_Parent);
			// The stamp read from the row sets StampVersion, which AddMemberToCollection then uses
			// as the key.
			if( NewObj != null ) NewObj.RefreshStamp( dr );
			return NewObj;
		}
		#endregion
	}
}
