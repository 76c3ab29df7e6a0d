using System;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Handler to receive notifications of a help request.
	/// </summary>
	public delegate void HelpNotificationHandler(object sender, EventArgs e);
}
