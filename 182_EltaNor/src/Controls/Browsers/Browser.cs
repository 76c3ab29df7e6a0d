/*
 * Base control that pairs a browser document with a list view docked to fill it, forwarding
 * connection, expansion, text and selection settings to whichever of the two owns them. The
 * constructor obtains both through virtual factory methods that throw here, so every subclass must
 * override CreateDocument and CreateView.
 */
using System;
using System.Windows.Forms;
using AlnoLix.Tools;
using QuaneRaControls;
using EltaNor.Common;
using System.ComponentModel;

namespace EltaNor.Controls.Browsers
{
	public class Browser : UserControl
	{
		protected readonly BrowserDocument brDocument;
		protected readonly ListViewBase view;

		public Browser()
		{
			// These virtual calls run before any subclass constructor body, so overrides must not
			// depend on fields the subclass sets there.
			brDocument = CreateDocument();
			brDocument.Browser = this;

			view = CreateView();
			view.UsedDocument = brDocument.LVDocument;
			view.Caption = false;
			view.Dock = DockStyle.Fill;
			view.HorizontalScrollBar = false;
			view.BorderStyle = BorderStyle.FixedSingle;
			view.IconImageList = ImageManager.Singleton.ImageList;
			Controls.Add(view);
		}

		[Browsable(true), DefaultValue(false)]
		public bool ExpandRootElements
		{
			set { brDocument.ExpandRootElements = value; }
			get { return brDocument.ExpandRootElements; }
		}

		[Browsable(false), DefaultValue(null)]
		public IApplicationConnection Connection
		{
			get { return brDocument.Connection; }
			set { brDocument.Connection = value; }
		}

		[Browsable(false)]
		public BrowserDocument Document
		{
			get { return brDocument; }
		}

		[Browsable(true), DefaultValue(null)]
		public override String Text
		{
			get { return view.Text; }
			set { view.Text = value; }
		}

		[Browsable(true), DefaultValue(SelectionMode.One)]
		public SelectionMode SelectionMode
		{
			get { return view.SelectionMode; }
			set { view.SelectionMode = value; }
		}

		public event EventHandler<EventArgs> SelectionChanged;

		/// <summary>
		/// OnReload runs first so subclasses can reset view state before the document reloads.
		/// </summary>
		public void Reload()
		{
			OnReload();
			brDocument.Reload();
		}

		/// <summary>
		/// Passes focus on to the inner view, which is the part the user works with.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			view.Focus();
		}

		internal void FireSelectionChanged(ITreeNode newNode)
		{
			if (SelectionChanged != null)
				SelectionChanged(this, EventArgs.Empty);
		}

		protected virtual void OnReload()
		{
			
		}

		protected virtual BrowserDocument CreateDocument()
		{
			throw new InvalidOperationException("Method not overriden in derived class!");
		}

		protected virtual ListViewBase CreateView()
		{			
			throw new InvalidOperationException("Method not overriden in derived class!");
		}
	}
}
