#region Using directives

using System;
using System.Data;
using System.Collections;
using AlnoLix.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI.Database;
#endregion

namespace AlnoLix.Tree
{
	/// <summary>
	/// Container of <c>ReportingScriptLanguage</c> class.
	/// </summary>
	public class ReportingScriptLanguages : DataCollectionBase
	{
		/// <summary>
		/// Only the owning assembly and subclasses can construct this collection. A parentless
		/// read-only instance of it is the result of RummageTrashcan.
		/// </summary>
		protected internal ReportingScriptLanguages( DataObjectBase Parent, bool ReadOnly ):base( Parent, ReadOnly ){ }

		/// <summary>
		/// Indexer by Identifier
		/// </summary>
		public ReportingScriptLanguage this[Guid key]
		{
			get
			{
				this.CheckTimeStamp();
				OnAccess();
				object oMbr = m_diction[key];
				// Null is returned only when the root's IndexerThrowsException is off. Otherwise a
				// missing or inaccessible id throws.
				if ( oMbr == null && Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException( this.ObjectType(), key);
				return (ReportingScriptLanguage)oMbr;
			}
		}

		/// <summary>
		/// Indexer
		/// </summary>
		public ReportingScriptLanguage this[int Index]
		{
			get 
			{
						
				int i = -1;
				ReportingScriptLanguage member = null;
				// Without an order list, a position is the member's place in dictionary
				// enumeration order. An index past the end falls through to null.
				if ( this.m_orderlist == null)
				{
					ReportingScriptLanguages.ReportingScriptLanguagesEnumerator enumerator = this.GetEnumerator();
					while ( enumerator.MoveNext()) 
					{
						i ++;
						member = enumerator.Current;
						if ( i == Index) 
							return member; 
					}
				}
				else
				{	
					// Members present in the dictionary but not yet ordered are appended after the
					// current entries. Existing positions stay fixed. Example: 3 ordered ids and 5
					// members give the two missing ones positions 3 and 4.
					if ( Index >= this.m_orderlist.Count)
					{
						foreach ( DictionaryEntry dic in this.m_diction)
						{
							DataObjectBase val = (DataObjectBase)dic.Value; 
							Guid key = val.Identification();
							if (!this.m_orderlist.ContainsValue( key))
							{
								this.m_orderlist.Add(this.m_orderlist.Count, val.Identification());
							}
						}
						
					}
					if ( Index < this.m_orderlist.Count)
					{
						Guid key = this.m_orderlist[Index];
						return this[key];
					}
				}
				return null;
			}
		}

		/// <summary>
		/// This function implements the 'foreach'  sentence  ( in C#) 
		/// It's called automatically by the Visual C# NET compiler
		/// </summary>
		public ReportingScriptLanguages.ReportingScriptLanguagesEnumerator GetEnumerator()
		{
			this.CheckTimeStamp();
			this.OnAccess();
			ReportingScriptLanguages.ReportingScriptLanguagesEnumerator reportingscriptlanguagesenumerator = new ReportingScriptLanguages.ReportingScriptLanguagesEnumerator(base.GetEnumerator());
			return reportingscriptlanguagesenumerator;
		}

		/// <summary>
		/// Container of deleted members. It contains <c>ReportingScriptLanguage</c> objects.
		/// </summary>
		public ReportingScriptLanguages RummageTrashcan()
		{  		
			this.CheckTimeStamp();
			this.OnAccess();
			// The trash collection is set to trash mode before Refresh is called. It also takes
			// this collection's root and where clause, so the refresh below runs with them.
			ReportingScriptLanguages result = new ReportingScriptLanguages(null, true);
			result.m_isTrash = true; 
			result.Root(Root());
			result.m_WhereClause = this.m_WhereClause;
			foreach ( DictionaryEntry dic in m_trashcan)
			{
				ReportingScriptLanguage val = (ReportingScriptLanguage)dic.Value; 
				if ( val != null) 
				{
					result.m_diction.Add( val.Identification(), val);
				}
			}
			// Only when nothing is cached is the trash reloaded. Loaded members are written back
			// to m_trashcan, so the next call is served from memory.
			if ( result.Count == 0)
			{
				try
				{
					result.Refresh(true);
					foreach ( ReportingScriptLanguage member in result)
					{
						m_trashcan[member.Identification()]= member;
					}
				}
				catch ( Exception e )
				{ 
					// A failed reload is logged, not rethrown. The empty result then makes the
					// method return null.
					LOG.WriteError( e); 
				}
			}
			// Callers get null, never an empty collection.
			if ( result.Count == 0)
				return null;
			return result;
		}

		/// <summary>
		/// Indexer by NAME
		/// </summary>
		public ReportingScriptLanguage this[string memberName]
		{
			get
			{
				this.CheckTimeStamp();
				this.OnAccess();
				ReportingScriptLanguage val = Name(memberName);
				if ( val == null && Root().IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException( this.ObjectType(), memberName);
				return val;
			}
		}

		/// <summary>
		/// Checks if the container has a member with the given memberName value
		/// </summary>
		public bool ContainsName(string name)
		{
			if (Name(name) == null)
				return false;
			return true;
		}

		/// <summary>
		/// Auxiliary property to search an object by NAME property
		/// </summary>
		private ReportingScriptLanguage Name(string membername)
		{
			if ( membername == null) return null;
			ReportingScriptLanguage val = null;
			ReportingScriptLanguages.ReportingScriptLanguagesEnumerator enumerator = this.GetEnumerator();
			while (enumerator.MoveNext()) 
			{
				val = enumerator.Current;
				// The comparison is case-insensitive through ToUpper on both sides. Members with a
				// null name are skipped, and the first match wins.
				if ( val != null && val.Name != null && val.Name.ToUpper().Equals(membername.ToUpper()))
					return val;
			}
			return null;
		}

		/// <summary>
		/// Indexer by ENUM
		/// </summary>
		public ReportingScriptLanguage this[EReportingScriptLanguage enumKey]
		{
			get
			{
				// The enum is mapped to its fixed Guid, so null and throw behaviour match the Guid
				// indexer.
				Guid key = ReportingScriptLanguage.GetEnumID(enumKey);
				return this[key];
			}
		}

		/// <summary>
		/// Returns a string identifier of the object type
		/// </summary>
		public override string ObjectType()
		{
			return "ReportingScriptLanguage";
		}

		/// <summary>
		/// Returns the identification column
		/// </summary>
		internal override string IdentificationColumn()
		{
			return "ID";
		}

		/// <summary>
		/// Returns the value of SSO static property
		/// </summary>
		internal override bool IsSsoMember()
		{
			return false;
		}

		/// <summary>
		/// Returns true if it doesn't exist a single parent Type
		/// </summary>
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Returns true if the checkout it's supported for this object
		/// </summary>
		internal override bool CheckoutEnabled()
		{
			return false;
		}

		/// <summary>
		/// Creates a member from a file row.
		/// </summary>
		protected internal override DataObjectBase CreateMember(DataRow dr)
		{
			// The ID column must hold a Guid string. A DBNull or malformed value makes the Guid
			// constructor throw here.
			Guid id = new Guid( dr[this.IdentificationColumn()].ToString());
			ReportingScriptLanguage val = this.Root().Factory.CreateReportingScriptLanguage(id, this, IsReadOnly);
			// The row is applied only to a member that is not yet valid and not checked out. A
			// member already loaded or being edited keeps its values.
			if ( val != null && !val.IsValid && !val.IsCheckedout)
				val.Refresh(dr);
			try
			{
				// Any error while initialising status is swallowed and the member is still
				// returned. A null from the factory also ends here and comes back as null.
				EObjectStatus status = default(EObjectStatus);
				val.InitStatus(status, false);
				val.PostInitialize();
			}
			catch(Exception)
			{}
			return val;
		}

		/// <summary>
		/// Adds a new member with a new Key.
		/// </summary>
		public ReportingScriptLanguage Add()
		{
			return this.Add(Guid.NewGuid());
		}

		/// <summary>
		/// Adds a new member with Id passed as argument.
		/// </summary>
		public ReportingScriptLanguage Add(Guid id)
		{
			OnAccess();
			ReportingScriptLanguage val = null;
			// A read-only collection throws. A null from the factory returns null without adding
			// anything.
			if ( !IsReadOnly )
			{
				val = this.Root().Factory.CreateReportingScriptLanguage( id, this, IsReadOnly);
				if ( val != null)
				{
					val.InitStatus( EObjectStatus.Inserted, true);
					val.PostInitialize();
					AddMemberToCollection( val);
				}
			}
			else 
			{
				throw new CollectionIsReadOnlyException( this.ObjectType());
			}
			return val;
		}

		/// <summary>
		/// Typed class for enumerating .
		/// </summary> 
		public class ReportingScriptLanguagesEnumerator
		{
			/// <summary>
			/// Contructor.
			/// </summary>
			public ReportingScriptLanguagesEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			/// <summary>
			/// Move to next member.
			/// </summary>
			public bool MoveNext()
			{
				return this.baseEnumerator.MoveNext();
			}

			/// <summary>
			/// Return ReportingScriptLanguage member.
			/// </summary>
			public ReportingScriptLanguage Current
			{
				get
				{
					object result = baseEnumerator.Current;
					// The base enumerator yields DictionaryEntry pairs. The member is the entry's
					// Value.
					result = ((DictionaryEntry)result).Value;
					return (ReportingScriptLanguage) result;
				}
			}

			/// <summary>
			/// Reset enumerator.
			/// </summary>
			public void Reset()
			{
				this.baseEnumerator.Reset();
			}

			/// <summary>
			/// Base enumerator.
			/// </summary>
			private IEnumerator baseEnumerator;
		}
	}
}
