using System;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Event handler which is called when the active repository language changed
	/// </summary>
	public class CurrentLanguageChangedEventArgs : EventArgs
	{
		string m_CurrentLanguage = string.Empty;
		string m_LanguageVariable = string.Empty;

		/// <summary>
		/// Default Constructor
		/// </summary>
		public CurrentLanguageChangedEventArgs()
		{
		}

		/// <summary>
		/// Parameterized Constructor
		/// </summary>
		/// <param name="sCurrentLanguage">New active repository language</param>
		/// <param name="sLanguageVariable">Language variable</param>
		public CurrentLanguageChangedEventArgs(string sCurrentLanguage,string sLanguageVariable)
		{
			// Null arguments fall back to string.Empty, so both properties never return null.
			if (sCurrentLanguage != null)
			{
				this.m_CurrentLanguage = sCurrentLanguage;
			}
			if (sLanguageVariable != null)
			{
				this.m_LanguageVariable = sLanguageVariable;
			}
		}

		/// <summary>
		/// New active repository language
		/// </summary>
		public string CurrentLanguage
		{
			get { return m_CurrentLanguage; }
		}

		/// <summary>
		/// Language variable
		/// </summary>
		public string LanguageVariable
		{
			get { return m_LanguageVariable; }
		}
	}
}
