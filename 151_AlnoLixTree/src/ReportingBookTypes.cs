/*
 * Holds the ReportingBookType members of a parent, keyed by id. It offers typed lookup by id and
 * by position, and an enumerator that unwraps the base's DictionaryEntry items. CreateMember
 * builds each member from a data row through the root's factory, refreshes it from the row when
 * needed and sets its stamp status.
 */
using System;
using System.Collections;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>The collection of AlnoLix.Tree.ReportingBookType: the types of reporting books (database table "ReportingBookType").</summary>
	public class ReportingBookTypes : AlnoLix.Tree.DataCollectionBase
	{
		protected internal ReportingBookTypes( DataObjectBase Parent, bool ReadOnly ) : base( Parent, ReadOnly )
		{
		}

		public ReportingBookType this[ Guid key ]
		{
			get
			{
				CheckTimeStamp();
				OnAccess();
				System.Object o = m_diction[ key ];
				if( o == null && Root().IndexerThrowsException )
				  throw new MemberDoesNotExistOrIsNotAccessibleException( ObjectType(), key );
				return ( ReportingBookType ) o;
			}
		}

		public ReportingBookType this[ int Index ]
		{
			get
			{
				int i = -1;
				// Counts through the enumeration; an index out of range gives null.
				foreach( ReportingBookType o in this )
				{
					i++;
					if( i == Index )
						return o;
				}
				return null;
			}
		}

		public ReportingBookTypes.ReportingBookTypesEnumerator GetEnumerator()
		{
			CheckTimeStamp();
			OnAccess();
			return new ReportingBookTypes.ReportingBookTypesEnumerator( base.GetEnumerator() );
		}

		public class ReportingBookTypesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

			public ReportingBookTypesEnumerator( System.Collections.IEnumerator baseEnum )
			{
				baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public ReportingBookType Current
			{
				// The base enumerator must yield DictionaryEntry items, or the unboxing cast
				// throws InvalidCastException.
				get { return ( ReportingBookType ) ( ( DictionaryEntry ) baseEnumerator.Current ).Value; }
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

		public override string ObjectType()
		{
			return ReportingBookType.OBJECT_TYPE;
		}

		internal override string IdentificationColumn()
		{
			return ReportingBookType.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return ReportingBookType.OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}

		internal DataObjectBase Parent
		{
			get { return m_Parent; }
		}

		protected internal override DataObjectBase CreateMember( System.Data.DataRow dr )
		{
			Guid ID = new Guid( dr[ IdentificationColumn() ].ToString() );
			ReportingBookType ret = Root().Factory.CreateReportingBookType( ID, this, IsReadOnly );
			// Only a member that is neither valid nor checked out is refreshed from the row, so a
			// checked-out member keeps its local changes.
			if( ret != null && !ret.IsValid && !ret.IsCheckedout )
			{
				ret.Refresh( dr );
			}
			// Any exception from reading StampStatus, from InitStatus or from PostInitialize is
			// caught and dropped, so the member is still returned, possibly without a status.
			try
			{
				AlnoLix.ServerAPI.Database.EObjectStatus status = ( AlnoLix.ServerAPI.Database.EObjectStatus ) Convert.ToInt32( dr[ "StampStatus" ] );
				ret.InitStatus( status, false );
				ret.PostInitialize();
			}
			catch( Exception )
			{ }
			return ret;
		}
	}
}
