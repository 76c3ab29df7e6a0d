using System;
using System.Drawing;
using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor.Engine;
using EvroLix.Application;

namespace EvroLix.SpreadsheetDialogs
{
	/// <summary>
	/// The properties dialog of a spreadsheet object: one tab per page the object adds. OK asks every page for its
	/// data (GetData); a page that finds an error names its tab, which is shown, and the dialog stays open.
	/// </summary>
	public class ObjectPropertiesDialog : Form
	{
		private readonly TabControl tabs = new TabControl();
		private readonly DrawObject drawObject;

		public ObjectPropertiesDialog(OVSession session, EngineContextID engine, DrawObject drawObject)
		{
			Session = session;
			EngineID = engine;
			this.drawObject = drawObject;

			Button ok = new Button { Text = "OK", Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			ClientSize = new Size(480, 440);
			tabs.SetBounds(8, 8, 464, 390);
			tabs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			ok.SetBounds(316, 406, 75, 25);
			cancel.SetBounds(397, 406, 75, 25);
			ok.Click += OnOk;
			Controls.AddRange(new Control[] { tabs, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = drawObject != null ? drawObject.GetType().Name : string.Empty;
		}

		/// <summary>Raised on OK: each page checks and writes its values.</summary>
		public event GetDataDelegate GetData;

		public OVSession Session { get; private set; }

		public EngineContextID EngineID { get; private set; }

		public IApplicationConnection Connection
		{
			get { return Session.Connection.Connection; }
		}

		public IEngineContext EngineContext
		{
			get { return Connection.ReportCatalog.RealReporting.Engines.FindEngineContext(EngineID.Engine); }
		}

		public void AddTab(string text, Control page)
		{
			TabPage tab = new TabPage(text);
			page.Dock = DockStyle.Fill;
			tab.Controls.Add(page);
			tabs.TabPages.Add(tab);
		}

		private void OnOk(object sender, EventArgs e)
		{
			GetDataEventArgs args = new GetDataEventArgs(drawObject);
			if (GetData != null)
				GetData(this, args);
			if (args.ErrorTab >= 0 && args.ErrorTab < tabs.TabCount)
			{
				tabs.SelectedIndex = args.ErrorTab;
				return;
			}
			DialogResult = DialogResult.OK;
		}
	}
}
