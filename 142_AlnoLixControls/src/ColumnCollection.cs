/*
 * Presents a row control's child controls as an IList of ColumnControl objects with no storage of
 * its own: count, indexing, enumeration and copying all read parentRow.Controls. Adding or
 * removing a ColumnControl first raises AddColumn or RemoveColumn with that column, so subscribers
 * run before the row's controls change. Replacing an element by index and inserting at a position
 * throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace AlnoLix.Controls 
{
	/// <summary>
	/// ColumnCollection is a collection of ColumnControls. It is the collection out of and into which the RowControls can 
	/// fetch and put columns.
	/// </summary>
	public class ColumnCollection: IList
	{
		#region Private Attributes
		/// <summary>
		/// The row whose Controls collection holds the columns; set once in the constructor and
		/// used by every member.
		/// </summary>
		private RowControl parentRow;
		#endregion

		#region Private Events
		/// <summary>
		/// Backing delegates for the two events behind explicit add/remove accessors; they stay
		/// null until something subscribes.
		/// </summary>
		private ColumnHandler addColumnHandler;
		private ColumnHandler removeColumnHandler;
		#endregion

		#region Public Events
		public event ColumnHandler AddColumn
		{
			add{addColumnHandler += value;}
			remove{addColumnHandler -= value;}
		}

		public event ColumnHandler RemoveColumn
		{
			add{removeColumnHandler += value;}
			remove{removeColumnHandler -= value;}
		}
		#endregion
	
		#region Constructor
		public ColumnCollection(RowControl parent)
		{
			parentRow = parent;
		}
		#endregion
	
		#region Public Methods

		#region IsReadOnly
		public bool IsReadOnly
		{
			get
			{
				return (parentRow.Controls.IsReadOnly);
			}
		}
		#endregion
		
		#region this[index]
		/// <summary>
		/// Untyped indexer for IList callers: reading returns whatever child control sits at that
		/// index, and any write throws.
		/// </summary>
		object System.Collections.IList.this[int index] 
		{
			get 
			{
				return(parentRow.Controls[index]);
			}
			set 
			{
				throw new NotSupportedException("IList.this");
			}
		}
		#endregion

		#region this[index]
		public ColumnControl this[int index] 
		{
			get 
			{				
				// A child that is not a ColumnControl comes back as null because of the as cast.
				return(parentRow.Controls[index] as ColumnControl);
			}
		}
		#endregion

		#region RemoveAt(index)
		public void RemoveAt(int index)
		{
			// The indexer is read before anything changes, so an out-of-range index throws there
			// and no event fires; for a valid index the handlers still see the column inside the
			// row.
			OnRemoveColumn(this[index]);
			parentRow.Controls.RemoveAt(index);
		}
		#endregion
	
		#region Insert(value)
		public void Insert(int index, object value) 
		{
			throw new NotSupportedException("Insert");
		}
		#endregion
	
		#region Remove(value)
		public void Remove(object value)
		{
			// Only ColumnControl values raise the event and get removed; any other object is
			// ignored without error.
			if(value is ColumnControl)
			{
				OnRemoveColumn(value as ColumnControl);
			}
            if(value is ColumnControl)
			    parentRow.Controls.Remove(value as ColumnControl);
		}
		#endregion
	
		#region Contains(ctl)
		public bool Contains(object ctl)
		{
			// Asks the row through Control.Contains rather than its Controls list, so a control
			// nested inside a column also counts.
			return parentRow.Contains(ctl as Control);
		}
		#endregion
		
		#region Clear()
		public void Clear()
		{
			// Iterates a copy because removing controls while enumerating the live collection is
			// not allowed. Elements that are not a ColumnControl are skipped.
			foreach(object oControl in new ArrayList(parentRow.Controls))
			{
				ColumnControl oColumn = oControl as ColumnControl;
				if( oColumn == null )
					continue;
				OnRemoveColumn(oColumn);
				parentRow.Controls.Remove(oColumn);
			}
		}
		#endregion
	
		#region IndexOf(control)
		public int IndexOf(object control)
		{
			return(parentRow.Controls.IndexOf(control as Control));
		}
		#endregion

		#region Add(value)
		int System.Collections.IList.Add(object value)
		{
			if(value is ColumnControl)
			{
				OnAddColumn((ColumnControl)value);
			}
			parentRow.Controls.Add(value as ColumnControl);
			// The position is looked up after adding: a row that already holds two columns returns
			// 2 for the new one.
			return (parentRow.Controls.IndexOf(value as ColumnControl));
		}
		#endregion
	
		#region Add(value)
		public void Add(ColumnControl value)
		{
			OnAddColumn(value);
			parentRow.Controls.Add(value);
		}
		#endregion
	
		#region IsFixedSize
		public bool IsFixedSize 
		{
			get 
			{
				return false;
			}
		}
		#endregion

		#region IsSynchronized
		public bool IsSynchronized 
		{
			get 
			{
				return false;
			}
		}
		#endregion
	
		#region Count
		public int Count 
		{			
			get 
			{
				return(parentRow.Controls.Count);
			}
		}
		#endregion
	
		#region CopyTo(array, index)
		public void CopyTo(Array array, int index)
		{
			parentRow.Controls.CopyTo(array, index);
		}
		#endregion
	
		#region SyncRoot
		public object SyncRoot 
		{
			get 
			{
				return parentRow.Controls;
			}
		}
		#endregion
	
		#region GetEnumerator()
		public System.Collections.IEnumerator GetEnumerator() 
		{
			return(parentRow.Controls.GetEnumerator());
		}
		#endregion
	
		#endregion

		#region Private Methods

		#region OnAddColumn(oColumn)
		// Called from Collection on AddColumn
		private void OnAddColumn(ColumnControl oColumn)
		{
			// With no subscribers the delegate is null, so the call is skipped.
			if( addColumnHandler!=null)
			{
				addColumnHandler(this, new ColumnArgs(oColumn));
			}
		}
		#endregion
	
		#region OnRemoveColumn( oColumn )
		// Called from Collection on RemoveColumn
		private void OnRemoveColumn(ColumnControl oColumn)
		{
			if( removeColumnHandler!=null)
			{
				removeColumnHandler(this, new ColumnArgs(oColumn));
			}
		}
		#endregion
	
		#endregion
	} // end of ColumnCollection
}
