/*
 * Holds members in insertion order in a list and also indexes them in a dictionary keyed by the
 * lowercased unique name, so name lookups ignore case while positional access and enumeration
 * follow the order of Add calls. Each mutating method updates both stores together to keep them in
 * step, while lookup by ID scans the list instead.
 */
using System;
using System.Collections.Generic;

namespace EltaNor.DatabaseObjectModel
{
public class MemberBaseCollection : IMembers, System.Collections.Generic.IEnumerable<IMember>, System.Collections.IEnumerable
{
	/// <summary>
	/// Key is UniqueName.ToLowerInvariant(), so "[Year]" and "[YEAR]" share one slot and adding the
	/// second makes Dictionary.Add throw.
	/// </summary>
	private Dictionary<String,IMember> _fastSearch = null;
	private List<IMember> _list = null;

	public MemberBaseCollection()
	{
		this._list = new List<IMember>( 32 );
		this._fastSearch = new Dictionary<String, IMember>( 32 );
	}

	public MemberBaseCollection( IMembers sourceCollection ) : this()
	{
		this._list.Clear();
		this._fastSearch.Clear();
		if( sourceCollection != null )
		{
			foreach( IMember im in sourceCollection )
			{
				this._list.Add( im );
				this._fastSearch.Add( im.UniqueName.ToLowerInvariant(), im );
			}
		}
	}

	public IMember this[Int32 index]
	{
		get
		{
			return this._list[index];
		}
	}

	public IMember this[Guid guid]
	{
		get
		{
			// Linear scan that returns the first member whose ID matches, or null when none does.
			foreach( IMember im in this._list )
			{
				if( im.ID.Equals( guid ) )
				{
					return im;
				}
			}
			return null;
		}
	}

	public IMember this[String uniqueName]
	{
		get
		{
			String name = uniqueName.ToLowerInvariant();
			if( this._fastSearch.ContainsKey( name ) )
			{
				return  this._fastSearch[name];
			}
			else
			{
				return null;
			}
		}
	}

	public Int32 IndexOf( IMember member )
	{
		return this._list.IndexOf( member );
	}

	public Boolean Contains( IMember member )
	{
		return this._fastSearch.ContainsKey( member.UniqueName.ToLowerInvariant() );
	}

	/// <summary>
	/// Walks Parent links starting at the member's parent, not the member itself, and returns the
	/// nearest ancestor whose name is in this collection; returns null if there is none or if
	/// member is null.
	/// </summary>
	public IMember VisibleParent( IMember member )
	{
		if( member != null )
		{
			IMember p = null;
			for( p = member.Parent; p != null; p = p.Parent )
			{
				if( this._fastSearch.ContainsKey( p.UniqueName.ToLowerInvariant() ) )
				{
					return p;
				}			
			}
		}
		return null;
	}

	public void Add( IMember member )
	{
		if( member != null )
		{
			this._list.Add( member );
			this._fastSearch.Add( member.UniqueName.ToLowerInvariant(), member );
		}
	}

	public void Remove( IMember member )
	{
		if( member != null )
		{
			this._list.Remove( member );
			this._fastSearch.Remove( member.UniqueName.ToLowerInvariant() );
		}
	}

	public void RemoveAt( Int32 index )
	{
		// Fetches the member first so its name key is known before the list entry is removed.
		IMember member = this._list[index];
		this._fastSearch.Remove( member.UniqueName.ToLowerInvariant() );
		this._list.RemoveAt( index );
	}

	public Int32 Count
	{
		get
		{
			return this._list.Count;
		}
	}

	System.Collections.Generic.IEnumerator<IMember> System.Collections.Generic.IEnumerable<IMember>.GetEnumerator()
	{
		return this._list.GetEnumerator();
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return this._list.GetEnumerator();
	}
}
}
