using System;
using System.Collections;

using AlnoLix.Tree;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Event handler which is called when the active repository languages changed
	/// </summary>
	public class LanguagesChangedEventArgs : EventArgs
	{
		ArrayList m_Languages = new ArrayList();

		/// <summary>
		/// Default Constructor
		/// </summary>
		public LanguagesChangedEventArgs()
		{
			this.m_Languages = new ArrayList();
		}

		/// <summary>
		/// Parameterized Constructor 
		/// </summary>
		/// <param name="oLanguages">List of New Active repository Languages</param>
		public LanguagesChangedEventArgs(ArrayList oLanguages)
		{
			// A null list is ignored, so Languages is never null; a non-null list is kept as
			// given, not copied.
			if (oLanguages != null)
			{
				// The caller's list is shared with every handler, so changes through Languages
				// show up in the caller's list.
				this.m_Languages = oLanguages;
			}
		}

		/// <summary>
		/// List of New Active repository Languages
		/// </summary>
		public System.Collections.ArrayList Languages
		{
			get { return m_Languages; }
		}
	}
}
