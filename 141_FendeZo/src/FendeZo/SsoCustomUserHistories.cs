/*
 * Builds a version-keyed dictionary of history entries for one parent object and exposes it to COM
 * clients. Init sets the parent and triggers a one-time load. That load queries Root's data layer
 * for history rows, turns each row into an entry via CreateMember and adds it by StampVersion.
 * Item, ItemByTime and GetHistoryByVersion all scan the entries linearly through the typed
 * enumerator wrapper.
 */
#region Using

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Collections;
using System.Data;

using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
#endregion

namespace FendeZo
{

   [ComVisible( true ), ClassInterface( ClassInterfaceType.AutoDual ), 
	Guid("cc80015b-a9b0-4a46-bb77-f9a5bb58eae1"), Description( @"The history collection object for data type SsoCustomUser" ) ]
	public class SsoCustomUserHistories : DictionaryBase
	{
		private IDictionary m_diction = null;
        private Root m_Root;
		private DataObjectBase m_Parent;

		internal SsoCustomUserHistories( Root root )
		{
			// Gives the object an IDictionary view of itself; Add and Contains on it reach the
			// Hashtable that DictionaryBase keeps.
			m_diction = this;
			m_Root = root;
		}

		[DispId(50000), Description( @"Tests if the member with the long/Key key is contained in this collection." )]
		public bool Contains(long key)
		{

			return m_diction.Contains(key);
		}

		[DispId(50001), Description( @"This method is empty and does nothing. It prevents from being executed." )]
		new public void Clear()
		{
			//Nothing
		}

		//EntryPoints
		[DispId(50002), Description( @"Init the collection with the object related to the parent only" )]
		public void Init( DataObjectBase Parent )
		{
			try
			{
				// With a null argument the earlier parent stays in use, so the later load depends
				// on a prior Init that supplied one.
				if( null != Parent )
					m_Parent = Parent;

				InitializeCollection();
			}
			catch( Exception err )
			{

				throw new COMTreeException( err );
			}
		}

		//Private and protected method
		protected virtual bool InitializeCollection()
		{
			// Loads only from an empty state; because Clear does nothing, a second Init cannot
			// refresh the entries.
			if( this.Count == 0 )
			{
				GetMembers();//Add the child several time to insert into the dictionary

				return true;
			}
			else
				return false;
		}

		private void GetMembers()
		{
			try
			{
				

				// The parent's identification is passed as upper-case text together with its
				// object type. An empty table leaves the collection empty.
				DataTable dt = m_Root.Data.SelectHistoryIDs(  m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper() );

				foreach( DataRow dr in dt.Rows )
				{
					SsoCustomUserHistory tmp = CreateMember( dr );
					if( null != tmp )
						AddMemberToCollection( tmp );
				}
			}
			catch( Exception err )
			{
                throw err;
			}
		}

		internal void AddMemberToCollection( SsoCustomUserHistory Obj )
		{
			// The version is the key, so a repeated version in the rows makes Add throw and aborts
			// the load midway.
			m_diction.Add( Obj.StampVersion , Obj );
		}

		[DispId(50010), Description( @"Returns a SsoCustomUserHistory by index. Returns null if no SsoCustomUserHistory with the given index was found." )]
		public SsoCustomUserHistory Item(int index)
		{
			// With three entries, indexes 0 to 2 return entries and index 3 returns null. The
			// order is that of Hashtable enumeration.
			int innerIndex = -1;
			SsoCustomUserHistory elem = null;
			SsoCustomUserHistoriesEnumerator enumerator = this.GetEnumerator();
			while( enumerator.MoveNext() )
			{
				innerIndex++;
				elem = enumerator.Current;
				if( innerIndex == index )
					return elem;
			}
			return null;
		}

		private SsoCustomUserHistoriesEnumerator GetEnumerator()
		{
			return new SsoCustomUserHistoriesEnumerator( base.GetEnumerator() );
		}

		[DispId(50011), Description( @"Returns a SsoCustomUserHistory by time stamp.Returns null if no SsoCustomUserHistory with the correct timestamp was found." )]
		public SsoCustomUserHistory ItemByTime(System.DateTime Index)
		{
			return TimeStamp( Index );
		}

		private SsoCustomUserHistory TimeStamp( DateTime TimeStamp )
		{
			SsoCustomUserHistory hist = null;
			SsoCustomUserHistoriesEnumerator enumerator = this.GetEnumerator();
			while( enumerator.MoveNext() )
			{
				hist = enumerator.Current;

				if( null != hist )
				{
					// A match needs identical ticks; the DateTime Kind is not compared.
					if( hist.StampTime.Equals(  TimeStamp ) )
						return hist;
				}
			}

			return null;
		}

		[DispId(50012), Description( @"Returns a SsoCustomUserHistory by version. Returns null if no SsoCustomUserHistory with the given version was found." )]
		public SsoCustomUserHistory GetHistoryByVersion( int Version )
		{
			SsoCustomUserHistory hist = null;
			SsoCustomUserHistoriesEnumerator enumerator = this.GetEnumerator();
			while( enumerator.MoveNext() )
			{
				hist = enumerator.Current;

				if( hist.StampVersion == Version )
					return hist;
			}

			return null;

		}

		protected internal SsoCustomUserHistory CreateMember( DataRow dr )
		{
			SsoCustomUserHistory newMember = new SsoCustomUserHistory( m_Root, m_Parent );
			if( null != newMember )
				newMember.RefreshStamp( dr );

			return newMember;
		}

		public class SsoCustomUserHistoriesEnumerator
		{
			IEnumerator baseEnumerator;
			public SsoCustomUserHistoriesEnumerator( IEnumerator baseEnum )
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public SsoCustomUserHistory Current
			{
				get
				{
					object obj = baseEnumerator.Current;
					// Unboxes the DictionaryEntry delivered by the Hashtable enumerator and casts
					// its Value to the history type.
					return (SsoCustomUserHistory) ((DictionaryEntry) obj).Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}//End of class

}//End of namespace
