/*
 * Event data that carries a VisualFrameworkNode and an ID string, both read-only after
 * construction. The parameterless constructor gives a null node and an empty ID, so handlers need
 * to check the node before using it.
 */
using System;
using System.Windows.Forms;
using AlnoLix.Tools;

namespace AlnoLix.Admin.SnapIn
{
	#region VisualFrameworkNodeArgs 
	public class VisualFrameworkNodeEventArgs : System.EventArgs 
	{
		private string m_VisualFrameworkID;
		private VisualFrameworkNode m_oVisualFrameworkNode;
		
		public VisualFrameworkNodeEventArgs()
		{
			this.m_oVisualFrameworkNode = null;
			this.m_VisualFrameworkID = string.Empty;
		}

		/// <summary>
		/// Both values are stored as given, without any null checks.
		/// </summary>
		public VisualFrameworkNodeEventArgs(VisualFrameworkNode oVisualFrameworkNode,string sVisualFrameworkID)
		{
			this.m_oVisualFrameworkNode = oVisualFrameworkNode;
			this.m_VisualFrameworkID = sVisualFrameworkID;
		}

		public VisualFrameworkNode VisualFrameworkNode
		{
			get
			{
				return this.m_oVisualFrameworkNode;
			}
		}

		public string VisualFrameworkID
		{
			get
			{
				return this.m_VisualFrameworkID;
			}
		}
	}
	#endregion
}
