/*
 * TextBox that cancels validation, keeping the focus in the box, until its entire text matches
 * RegularExpression.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
namespace AlnoLix.Controls
{
	public class RegexTextBox : System.Windows.Forms.TextBox
	{
		private string m_RegularExpression;

		public RegexTextBox() : base()
		{
		}

		public string RegularExpression
		{
			get { return m_RegularExpression; }
			set { m_RegularExpression = value; }
		}

		/// <summary>
		/// The match must start at index 0 and cover the whole text. For example, pattern \d+ on
		/// "12a" matches "12" with length 2 against 3, so the text is invalid. A null or malformed
		/// pattern throws, which yields false.
		/// </summary>
		private bool IsValid(string Contents)
		{
			try
			{
				Regex r = new Regex(m_RegularExpression);
				Match m = r.Match(Contents);
				if (m.Success)
				{
					if (m.Index == 0)
					{
						if (m.Length == Contents.Length)
						{
							return true;
						}
					}
				}
			}
			catch
			{
			}
			return false;
		}

		public bool Valid
		{
			get
			{
				return IsValid(this.Text);
			}
		}

		protected override void OnValidating(CancelEventArgs e)
		{
			if (!Valid)
			{
				e.Cancel = true;
			}
			base.OnValidating(e);
		}
	}
}
