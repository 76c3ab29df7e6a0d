using System.Windows.Forms;

namespace AlnoLix.Controls
{
	/// <summary>
	///		OnMessageDialog is a delegate that is raised to invoke the m_messageDialogItem 
	///		clicked.
	/// </summary>
	public delegate void OnMessageDialogDelegate(object sender, OnMessageDialogEventArgs e);
}
