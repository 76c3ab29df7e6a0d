/*
 * Plain data holders for list picker items: ListPickerNode keeps depth, selectability, a selected
 * index and display text, and IDListPickerNode adds an ID and a selection flag.
 */
using System.Drawing.Design;
using System.Xml.Serialization;

namespace Ixritra.PM.Windows.Forms
{
	/// <summary>
	/// A node shown in a list picker.
	/// </summary>
	public class ListPickerNode
	{
		public ListPickerNode()
		{
		}
		/// <summary>
		/// The tree depth
		/// </summary>
		public int Level
		{
			get { return (m_nLevel);}
			set { m_nLevel = value; }
		}
		/// <summary>
		/// Is the node selectable
		/// </summary>
		public bool IsSelectable
		{
			get { return (m_bSelectable);}
			set { m_bSelectable = value; }
		}
		/// <summary>
		/// The selected index of the node
		/// </summary>
		public int SelectedIndex
		{
			get { return (_selectedIndex);}
			set
			{
				// Stored as given, with no range check against any list.
				_selectedIndex = value;
			}
		}

		/// <summary>
		/// The display name of the itemm, if displayed in a tree
		/// </summary>
		public string DisplayText
		{
			get { return (m_sDisplayText); }
			set { m_sDisplayText = value; }
		}

		/// <summary>
		/// Level and selected index start at 0, IsSelectable starts false, and DisplayText stays
		/// null until set.
		/// </summary>
		private int m_nLevel = 0;
		private bool m_bSelectable;
		private int _selectedIndex = 0;
		private string m_sDisplayText;
	}

	/// <summary>
	/// Adds an identifier and a WasSelected flag, which start as null and false.
	/// </summary>
	public class IDListPickerNode : ListPickerNode
	{
		public IDListPickerNode() : base()
		{
		}
		
		public string ID
		{
			get { return (m_id); }
			set { m_id = value; }
		}

		public bool WasSelected
		{
			get { return( m_wasSelected ); }
			set { m_wasSelected = value; }
		}

		private string	m_id;
		private bool m_wasSelected;
	}
}
