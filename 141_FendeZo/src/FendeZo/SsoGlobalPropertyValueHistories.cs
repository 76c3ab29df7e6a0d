using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;

namespace FendeZo
{
	/// <summary>
	/// The history collection object for data type SsoGlobalPropertyValue 
	/// </summary>
	[ ClassInterface( ClassInterfaceType.AutoDual )]
	[ ComVisible( true )] 
	[ Description( "The history collection object for data type SsoGlobalPropertyValue" )]
	[ Guid ( "fe6c33e5-8230-453f-b396-56c6975a9a9c" )]
	public  class SsoGlobalPropertyValueHistories : System.Collections.DictionaryBase
	{
		/// <summary>
		/// Reads and writes go through this IDictionary view of the collection itself, which is the
		/// Hashtable that DictionaryBase holds, keyed by StampVersion.
		/// </summary>
		private System.Collections.IDictionary m_diction;
    	private Root m_Root;
		private DataObjectBase m_Parent;
    	internal SsoGlobalPropertyValueHistories( Root root )
    	{
			m_diction=this;
			m_Root=root;
    	} // SsoGlobalPropertyValueHistories

		/// <summary>
		/// Tests if the member with the long/Key key is contained in this collection. 
		/// </summary>
		[ DispId(50000)]
		[ Description( "Tests if the member with the long/Key key is contained in this collection." )]
		public bool Contains( long key )
		{
			// The key is boxed as a long. A Hashtable only matches a key of the same boxed type,
			// so this finds a member only if StampVersion was stored as a long.
			return m_diction.Contains( key );
		}

		[ DispId(50001)]
		[ Description( "This method is empty and does nothing. It prevents from being executed." )]
		public void Clear()
		{
			// empty do nothing
		}

		/// <summary>
		/// Init the collection with the object related to the parent only
		/// </summary>
		[ DispId(50002)]
		[ Description( "Init the collection with the object related to the parent only" )]
		public void Init( DataObjectBase Parent )
		{
			// Every failure, including a duplicate version or a missing parent during loading,
			// reaches COM callers wrapped in a COMTreeException.
			try
			{
				// A null Parent keeps the parent from an earlier Init. If no parent was ever set,
				// loading fails inside GetMembers.
				if( Parent != null )
				{
					m_Parent=Parent;
				}
				InitializeCollection();
			}
			catch( Exception e )
			{
				throw new FendeZo.COMTreeException( e );
			}
		}

		protected virtual bool InitializeCollection()
		{
			// Members load only while the collection is empty. A later Init with a different
			// parent does not reload, so it keeps the first parent's rows.
			if( this.Count == 0 )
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
				// Select all member rows, which are owned by the parent id
				DataTable dt = m_Root.Data.SelectHistoryIDs( m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper() );
				foreach( DataRow dr in dt.Rows )
				{
					SsoGlobalPropertyValueHistory Obj=CreateMember( dr );
					if( Obj != null )
					{
						// add to the collection
						AddMemberToCollection( Obj );
					}
				}
			}
			catch( Exception e )
			{
				throw e;
			}
		}

		internal void AddMemberToCollection( SsoGlobalPropertyValueHistory Obj )
		{
			// Add throws ArgumentException on a repeated StampVersion, which stops loading at that
			// row.
			m_diction.Add( Obj.StampVersion, Obj );
		}

		/// <summary>
		/// Returns a SsoGlobalPropertyValueHistory by index. Returns null if no SsoGlobalPropertyValueHistory with the given index was found.
		/// </summary>
		[ DispId(50010)]
		[ Description( "Returns a SsoGlobalPropertyValueHistory by index. Returns null if no SsoGlobalPropertyValueHistory with the given index was found." )]
		public SsoGlobalPropertyValueHistory Item( int index )
		{
			// Position counts in the order the Hashtable enumerates, not by version or time. A
			// negative or too-large index returns null.
			int foundindex=-1;
			SsoGlobalPropertyValueHistory Obj=null;
			SsoGlobalPropertyValueHistoriesEnumerator KE=GetEnumerator();
			while( KE.MoveNext() )
			{
				foundindex++;
				Obj=KE.Current;
				if( foundindex == index )
				{
					return Obj;
				}
			}
			return null;
		}

		private SsoGlobalPropertyValueHistoriesEnumerator GetEnumerator()
		{
			return new SsoGlobalPropertyValueHistoriesEnumerator( base.GetEnumerator() );
		}

		/// <summary>
		/// Returns a SsoGlobalPropertyValueHistory by time stamp.Returns null if no SsoGlobalPropertyValueHistory with the correct timestamp was found.
		/// </summary>
		[ DispId(50011)]
		[ Description( "Returns a SsoGlobalPropertyValueHistory by time stamp.Returns null if no SsoGlobalPropertyValueHistory with the correct timestamp was found." )]
		public SsoGlobalPropertyValueHistory ItemByTime( DateTime Index )
		{
			return TimeStamp( Index );
		}

		private SsoGlobalPropertyValueHistory TimeStamp( DateTime TimeStamp )
		{
			SsoGlobalPropertyValueHistory Obj=null;

			SsoGlobalPropertyValueHistoriesEnumerator kList=GetEnumerator();
			while( kList.MoveNext() )
			{
				Obj=kList.Current;
				if( Obj != null )
				{
					// DateTime.Equals compares ticks only and ignores Kind, so the time must match
					// exactly to the tick.
					if( Obj.StampTime.Equals( TimeStamp ) )
					{
						return Obj;	
					}
				}
			}// while

			return null;
		}// TimeStamp

		/// <summary>
		/// Returns a SsoGlobalPropertyValueHistory by version. Returns null if no SsoGlobalPropertyValueHistory with the given version was found.
		/// </summary>
		[ DispId(50012)]
		[ Description( "Returns a SsoGlobalPropertyValueHistory by version. Returns null if no SsoGlobalPropertyValueHistory with the given version was found." )]
		public SsoGlobalPropertyValueHistory GetHistoryByVersion( int Version )
		{
			SsoGlobalPropertyValueHistory Obj=null;
			
			SsoGlobalPropertyValueHistoriesEnumerator kList=GetEnumerator();
			while( kList.MoveNext() )
			{
				Obj= kList.Current;
				// Members are keyed by StampVersion, but this still does a linear scan over the
				// values.
				if( Obj.StampVersion == Version )
				{
					return Obj;	
				}// if
			}// while
			
			return null;
		} // GetHistoryByVersion

		protected internal SsoGlobalPropertyValueHistory CreateMember( DataRow dr )
		{
			SsoGlobalPropertyValueHistory Obj=new SsoGlobalPropertyValueHistory( m_Root, m_Parent );
			if( Obj != null )
			{
				// import data row to Collection-Object
				Obj.RefreshStamp( dr );						
			}
			return Obj;

		} // CreateMember

		public class SsoGlobalPropertyValueHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

			public SsoGlobalPropertyValueHistoriesEnumerator( System.Collections.IEnumerator baseEnum )
			{
				baseEnumerator = baseEnum;
			} // SsoGlobalPropertyValueHistoriesEnumerator

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			} // MoveNext


			public SsoGlobalPropertyValueHistory Current
			{
				get
				{
					object O=baseEnumerator.Current;
					// Each Hashtable item is a DictionaryEntry, so the member is its Value.
					return( SsoGlobalPropertyValueHistory)((System.Collections.DictionaryEntry)O).Value;
				} // get
			} // Current

			public void Reset()
			{
				baseEnumerator.Reset();
			} // Reset

		} // SsoGlobalPropertyValueHistoriesEnumerator

	} // SsoGlobalPropertyValueHistories

} // namespace
