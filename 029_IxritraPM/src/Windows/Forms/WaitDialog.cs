using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixritra.PM.Windows.Forms
{
	/// <summary>
	/// The small window ConnectingLoginDialog shows while it tests credentials
	/// against a server. It also holds the texts the login uses for a proxy
	/// prompt and a communication error.
	/// </summary>
	public class WaitDialog : Form
	{
		private Label _messageLabel;
		private string _proxyMessage = "The proxy server requires you to log in. Enter your proxy user name and password.";
		private string _errorMessage = "Unable to communicate with the server.";

		public WaitDialog()
		{
			_messageLabel = new Label();
			_messageLabel.Dock = DockStyle.Fill;
			_messageLabel.TextAlign = ContentAlignment.MiddleCenter;
			_messageLabel.Text = "Connecting to {0}, please wait...";
			this.Controls.Add(_messageLabel);
			this.ClientSize = new Size(320, 80);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ControlBox = false;
			this.ShowInTaskbar = false;
			this.Text = "Connecting";
		}

		/// <summary>
		/// The text shown while waiting; the default holds {0} for the server name.
		/// </summary>
		public string WaitMessage
		{
			get { return _messageLabel.Text; }
			set { _messageLabel.Text = value; }
		}

		/// <summary>
		/// The instructions of the proxy login prompt.
		/// </summary>
		public string ProxyMessage
		{
			get { return _proxyMessage; }
			set { _proxyMessage = value; }
		}

		/// <summary>
		/// The message shown when the server cannot be reached.
		/// </summary>
		public string ErrorMessage
		{
			get { return _errorMessage; }
			set { _errorMessage = value; }
		}
	}
}
