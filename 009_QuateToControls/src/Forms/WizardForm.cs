/*
 * Hosts a multi-page wizard dialog. Callers register pages that are Controls implementing
 * IWizardPage, then call Run, which sizes the form to the largest page and shows it modally; the
 * form then swaps one page at a time into panelPage. All navigation goes through ShowPage. It
 * first asks the current page to deactivate, and validation may refuse and place an error icon
 * beside the pressed button through the nested Error control. It then activates the target page
 * with the data the previous page produced. Two parallel lists, pages and pagesActivation, must
 * stay equal in length and order, and Finish runs one last deactivation before setting
 * DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

#pragma warning disable 1591

namespace QuateTo.Controls.Forms
{
	/// <summary>
	/// Form to use in wizards.
	/// </summary>
	public class WizardForm : Form
    {
        /// <summary>
        /// A negative NextPage or PreviousPage on a page means plain sequential order. The
        /// navigation handlers test for any value below zero, not for this constant alone.
        /// </summary>
        public const int DefaultOrderPageIndex = -1;
        /// <summary>
        /// As a ShowPage target it stands for the last page; as a page's NextPage value it disables
        /// the Next button on that page.
        /// </summary>
        public const int EndPageIndex = -2;
        #region Variables

        /// <summary>
        /// List of wizard pages.
        /// </summary>
        private List<IWizardPage> pages;

        /// <summary>
        /// List of wizard pages activation.
        /// </summary>
        private List<bool> pagesActivation;

        /// <summary>
        /// Active wizard page.
        /// </summary>
        private IWizardPage currentPage;

        /// <summary>
        /// First wizard page index.
        /// </summary>
        private int startPage;

        /// <summary>
        /// Error alarm.
        /// </summary>
        private Error error;

        /// <summary>
        /// Start silently mode.
        /// </summary>
        private bool fakeMode;

        /// <summary>
        /// When set, the first page ShowPage displays with Finish enabled finishes the wizard at
        /// once. ShowPage clears the flag after each display, so it affects only that first
        /// display.
        /// </summary>
        private bool startImmediately;

        /// <summary>
        /// Close wizard after pressing Finish button.
        /// </summary>
        private bool closeWizard;

        /// <summary>
        /// Backing flags for the ShowCaption, ShowCaptionImage and ShowLogo setters. The setters
        /// compare against them so layout is shifted only on a real change.
        /// </summary>
        private bool captionVisible;

        private bool captionImageVisible;

        private bool logoVisible;
        /// <summary>
        /// Snapshot of the four navigation buttons' Enabled values, taken by
        /// RestoreButtonsEnabled(false); null when no snapshot is pending.
        /// </summary>
        private WizardButtonsState buttonsState;
        /// <summary>
        /// When true, ShowPage gives focus to the page control instead of the Next or Finish
        /// button.
        /// </summary>
        private bool supressButtonFocus;

        #endregion

        #region Designer Variables

        private System.ComponentModel.IContainer components = null;
        private Button buttonHelp;
        private Button buttonPrevious;
        private Panel panelCaption;
        private Panel panelPage;
        private Label labelCaptionSmall;
        private PictureBox pictureCaption;
        private Label labelCaptionMain;
        private Button buttonNext;
        private Button buttonCancel;
        private Button buttonFinish;
        private Label labelBottomDelimiter;
        private Panel panelButtons;
        private Label labelTopDelimiter;
        private PictureBox pictureLogo;

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public WizardForm()
        {
            this.Initialize();
        }

        /// <summary>
        /// Initialize component.
        /// </summary>
        private void Initialize()
        {
            // The designer controls must exist before ApplyResources sets their texts and before
            // the layout setters below move them.
            this.InitializeComponent();
            this.ApplyResources();
            // The alarm control takes this form as its parent and stays hidden until a page
            // refuses to deactivate.
            this.error = new Error(this);
            // Inner puts the warning icon inside the right edge of the pressed button, vertically
            // centred, instead of beside it.
            this.error.Alignment = ErrorAlignment.VCenter | ErrorAlignment.Right | ErrorAlignment.Inner;
            this.pages = new List<IWizardPage>();
            this.pagesActivation = new List<bool>();
            this.currentPage = null;
            this.fakeMode = false;
            this.closeWizard = true;
            // The three visibility flags are set true first, so the ShowCaptionImage and ShowLogo
            // assignments below see a change and run their layout shifts. Those shifts move the
            // caption labels left and widen them.
            this.captionVisible = true;
            this.captionImageVisible = true;
            this.logoVisible = true;
            this.startImmediately = false;
            this.ShowCaptionImage = false;
            this.ShowLogo = false;
            this.supressButtonFocus = false;
        }

        /// <summary>
        /// Dispose pages and components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // disposal pages
                foreach (IWizardPage page in pages)
                {
                    // The active page sits inside panelPage, so base.Dispose releases it along
                    // with the other child controls. Only pages not currently shown are disposed
                    // here.
                    if (page != this.ActivePage)
                    {
                        page.Dispose();
                    }
                }

                // disposal other components
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            
            base.Dispose(disposing);
        }

        #region Properties

        /// <summary>
        /// Set/get visibility of the caption.
        /// </summary>
        public bool ShowCaption
        {
            get { return this.captionVisible; }
            set
            {
                // Hiding subtracts the caption panel's height from the form and moves panelPage up
                // by that amount; showing reverses it. For a 60-pixel caption, hiding shrinks the
                // form by 60 and raises the page area by 60.
                if (this.captionVisible != value)
                {
                    this.captionVisible = value;
                    this.panelCaption.Visible = value;
                    if (value)
                    {
                        this.Height += this.panelCaption.Height;
                        this.panelPage.Top += this.panelCaption.Height;
                    }
                    else
                    {
                        this.Height -= this.panelCaption.Height;
                        this.panelPage.Top -= this.panelCaption.Height;
                    }
                }
            }
        }

        /// <summary>
        /// Set/get visibility of caption image.
        /// </summary>
        public bool ShowCaptionImage
        {
            get { return this.captionImageVisible; }
            set
            {
                // The caption labels move right by the picture's width when it is shown and back
                // when it is hidden; for a 48-pixel image they shift by 48.
                if (this.captionImageVisible != value)
                {
                    this.captionImageVisible = value;
                    this.pictureCaption.Visible = value;
                    if (value)
                    {
                        this.labelCaptionMain.Left += this.pictureCaption.Width;
                        this.labelCaptionSmall.Left += this.pictureCaption.Width;
                    }
                    else
                    {
                        this.labelCaptionMain.Left -= this.pictureCaption.Width;
                        this.labelCaptionSmall.Left -= this.pictureCaption.Width;
                    }
                }
            }
        }

        /// <summary>
        /// Set/get visibility of the logo.
        /// </summary>
        public bool ShowLogo
        {
            get { return this.logoVisible; }
            set
            {
                // The caption labels give up the logo's width while it is visible and regain it
                // when it is hidden.
                if (this.logoVisible != value)
                {
                    this.logoVisible = value;
                    this.pictureLogo.Visible = value;
                    if (value)
                    {
                        this.labelCaptionMain.Width -= this.pictureLogo.Width;
                        this.labelCaptionSmall.Width -= this.pictureLogo.Width;
                    }
                    else
                    {
                        this.labelCaptionMain.Width += this.pictureLogo.Width;
                        this.labelCaptionSmall.Width += this.pictureLogo.Width;
                    }
                }
            }
        }

        /// <summary>
        /// Get/set image of the caption.
        /// </summary>
        public Image CaptionImage
        {
            get { return this.pictureCaption.Image; }
            set { this.pictureCaption.Image = value; }
        }

        /// <summary>
        /// Get/set caption of the wizard form.
        /// </summary>
        public string Caption
        {
            get { return this.labelCaptionMain.Text; }
            set { this.labelCaptionMain.Text = value; }
        }

        /// <summary>
        /// Get/set mode when pages are shown sequentially (like in ordinary dialog).
        /// </summary>
        public bool FakeMode
        {
            get { return this.fakeMode; }
            set { this.fakeMode = value; }
        }

        /// <summary>
        /// Finish button caption.
        /// </summary>
        public string FinishButtonCaption
        {
            get { return this.buttonFinish.Text; }
            set { this.buttonFinish.Text = value; }
        }
        
        /// <summary>
        /// Close wizard form after clicking Finish button.
        /// </summary>
        public bool CloseOnFinish
        {
            get { return this.closeWizard; }
            set { closeWizard = value; }
        }

        /// <summary>
        /// When true, pressing Finish on an earlier page jumps to the last page instead of
        /// finishing, and Finish must then be pressed again there.
        /// </summary>
        public bool FinishToLastPage { get; set; }

        /// <summary>
        /// Get active page.
        /// </summary>
        public IWizardPage ActivePage
        {
            get { return this.currentPage; }
        }

        /// <summary>
        /// Maps to the form's CancelButton: true makes Escape click buttonCancel, false detaches
        /// it.
        /// </summary>
        public bool CancelWithEscape
        {
            get { return this.CancelButton != null; }
            set { this.CancelButton = value ? (IButtonControl)this.buttonCancel : null; }
        }

        public bool CancelButtonEnabled
        {
            get { return this.buttonCancel.Enabled; }
            set { this.buttonCancel.Enabled = value; }
        }

        public bool StartImmediately
        {
            get { return this.startImmediately; }
            set { this.startImmediately = value; }
        }

        /// <summary>
        /// Write-only index of the page OnShown displays. It defaults to zero, and an out-of-range
        /// value shows no page at all.
        /// </summary>
        public int StartPage
        {
            set { this.startPage = value; }
        }

        public bool SupressButtonFocus
        {
            get { return this.supressButtonFocus; }
            set { this.supressButtonFocus = value; }
        }

        /// <summary>
        /// Accesses a page by index.
        /// </summary>
        public IWizardPage this[int index]
        {
            get
            {
                // Out-of-range indexes return null rather than throwing.
                if (index < 0 || index >= this.pages.Count)
                    return null;
                return this.pages[index];
            }
        }

        #endregion

        /// <summary>
        /// Return true if wizard contained specified page.
        /// </summary>
        public bool ContainsPage(IWizardPage page)
        {
            return pages.Contains(page);
        }

        /// <summary>
        /// Add new page to the end of wizard. Page must be inherited from Control class.
        /// </summary>
        public void AddPage(IWizardPage page)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }
            if (!(page is Control))
            {
                throw new InvalidOperationException("Page must be inherited from Control class.");
            }

            (page as Control).Location = new Point(0, 0);
            // The page gets a false activation flag at the same position, which keeps the two
            // lists aligned.
            this.pages.Add(page);
            this.pagesActivation.Add(false);
        }

        /// <summary>
        /// Insert new page at the specified index. Page must be inherited from Control class.
        /// </summary>
        public void InsertPage(int index, IWizardPage page)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }
            if (!(page is Control))
            {
                throw new InvalidOperationException("Page must be inherited from Control class.");
            }
            
            // An index outside 0..Count is ignored without an error; an index equal to Count
            // appends at the end.
            if (index >= 0 && index <= this.pages.Count)
            {
                (page as Control).Location = new Point(0, 0);
                this.pages.Insert(index, page);
                this.pagesActivation.Insert(index, false);
            }
        }

        /// <summary>
        /// Insert new page before the specified page. Page must be inherited from Control class.
        /// </summary>
        public void InsertPage(IWizardPage page, IWizardPage before)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }
            if (!(page is Control))
            {
                throw new InvalidOperationException("Page must be inherited from Control class.");
            }
            if (before != null && !ContainsPage(before))
            {
                throw new ArgumentException("Before page does not exist in the wizard.");
            }

            // A null before appends the page at the end.
            int index = before != null ? this.pages.IndexOf(before) : this.pages.Count;
            (page as Control).Location = new Point(0, 0);
            this.pages.Insert(index, page);
            this.pagesActivation.Insert(index, false);
        }

        /// <summary>
        /// Remove page from wizard.
        /// </summary>
        public void RemovePage(IWizardPage page)
        {
            if (page == null)
            {
                return;
            }

            // The activation flag is removed first because its index is looked up through pages
            // before the page leaves that list. The page must be in the wizard; otherwise IndexOf
            // yields -1 and RemoveAt throws ArgumentOutOfRangeException.
            this.pagesActivation.RemoveAt(this.pages.IndexOf(page));
            this.pages.Remove(page);
        }

        /// <summary>
        /// Remove page with specified index from wizard.
        /// </summary>
        public void RemovePage(int index)
        {
            // Out-of-range indexes are ignored.
            if (index >= 0 && index < this.pages.Count)
            {
                this.pages.RemoveAt(index);
                this.pagesActivation.RemoveAt(index);
            }
        }

        /// <summary>
        /// Remove all page from wizard.
        /// </summary>
        public void RemovePages()
        {
            this.pages.Clear();
            this.pagesActivation.Clear();
        }

        /// <summary>
        /// Apply resources to all captions in wizard.
        /// </summary>
        public void ApplyResources()
        {
            // Button texts come from the Strings resources; the caption labels are refreshed only
            // while a page is active.
            this.buttonHelp.Text = Strings.Button_TextHelp;
            this.buttonPrevious.Text = Strings.Button_Previous;
            this.buttonNext.Text = Strings.Button_Next;
            this.buttonCancel.Text = Strings.Button_TextCancel;
            this.buttonFinish.Text = Strings.Button_Finish;
            if (this.currentPage != null)
            {
                this.labelCaptionMain.Text = currentPage.Caption;
                this.labelCaptionSmall.Text = currentPage.Description;
            }
        }

        public void RunForEach(object parameter)
        {
            foreach (IWizardPage page in pages)
            {
                // Each page receives the same parameter, plus a flag telling whether it is the
                // page currently displayed.
                page.ForEachAction(parameter, page == currentPage);
            }
        }

        /// <summary>
        /// Run wizard.
        /// </summary>
        public bool Run(bool showWizard)
        {
            // With no pages, the form is neither laid out nor shown, and false is returned.
            if (this.pages.Count == 0)
            {
                return false;
            }

            // align all pages
            int maxHeight = 0; 
            int maxWidth = 0;
            // The cast to Control holds because AddPage and InsertPage reject pages that are not
            // Controls.
            foreach (Control ctl in this.pages)
            {
                if (maxHeight < ctl.Height)
                {
                    maxHeight = ctl.Height;
                }
                if (maxWidth < ctl.Width)
                {
                    maxWidth = ctl.Width;
                }
            }
            // The differences may be negative, so the form can also shrink. For example, a 400×300
            // panelPage and a largest page of 450×280 give widthDif 50 and heightDif -20. The form
            // and panel then become 50 wider and 20 lower, and the logo and buttons move 50 to the
            // right.
            int heightDif = maxHeight - this.panelPage.Height;
            int widthDif = maxWidth - this.panelPage.Width;
            this.Height += heightDif;
            this.Width += widthDif;
            this.panelPage.Height += heightDif;
            this.panelPage.Width += widthDif;
            this.labelCaptionMain.Width += widthDif;
            this.labelCaptionSmall.Width += widthDif;
            this.pictureLogo.Left += widthDif;

            // align buttons
            if (this.pages.Count == 1 && !this.fakeMode)
            {
                // A single page outside fake mode has nowhere to navigate, so Previous and Next
                // are hidden and only Cancel and Finish are moved.
                buttonPrevious.Visible = false;
                buttonNext.Visible = false;
                buttonCancel.Left += widthDif;
                buttonFinish.Left += widthDif;
            }
            else
            {
                buttonPrevious.Left += widthDif;
                buttonNext.Left += widthDif;
                buttonCancel.Left += widthDif;
                buttonFinish.Left += widthDif;
            }

            // start wizard
            if (showWizard)
            {
                // ShowDialog blocks until the form closes, and OnShown displays the start page in
                // the meantime. OnClosingWizard receives the result before Run reports whether it
                // was OK.
                DialogResult result = ShowDialog();
                OnClosingWizard(result);
                return result == DialogResult.OK;
            }
            // Without showing the form, Run only performs the layout and reports true.
            return true;
        }

        public void RestoreButtonsEnabled(bool restore)
        {
            // False saves the four Enabled values and disables every button. True puts the saved
            // values back and drops the snapshot, and does nothing when no snapshot exists.
            if (restore)
            {
                if (buttonsState == null)
                {
                    return;
                }
                buttonPrevious.Enabled = buttonsState.Previous;
                buttonNext.Enabled = buttonsState.Next;
                buttonFinish.Enabled = buttonsState.Finish;
                buttonCancel.Enabled = buttonsState.Cancel;
                buttonsState = null;
            }
            else
            {
                if (buttonsState == null)
                {
                    buttonsState = new WizardButtonsState();
                }
                buttonsState.Previous = buttonPrevious.Enabled;
                buttonsState.Next = buttonNext.Enabled;
                buttonsState.Finish = buttonFinish.Enabled;
                buttonsState.Cancel = buttonCancel.Enabled;
                
                buttonPrevious.Enabled = false;
                buttonNext.Enabled = false;
                buttonFinish.Enabled = false;
                buttonCancel.Enabled = false;
            }
        }

        /// <summary>
        /// Hook for derived forms, called by Run after the modal dialog returns.
        /// </summary>
        protected virtual void OnClosingWizard(DialogResult result)
        {
        }

        /// <summary>
        /// Show page with specified index on the wizard form.
        /// </summary>
        private void ShowPage(int index)
        {
            // EndPageIndex is accepted here and translated to the last page below. Any other
            // out-of-range index leaves the current page in place.
            if (index != EndPageIndex &&
                (index < 0 || index >= this.pages.Count))
            {
                return;
            }

            // get page data from previous page
            object pageData = null;
            if (this.currentPage != null)
            {
                // advance is true when moving to a higher index or to the end. If the page
                // refuses, navigation stops and the current page stays displayed.
                if (!OnDeactivatePage(index == EndPageIndex || pages.IndexOf(currentPage) < index, null, out pageData))
                {
                    return;
                }
                currentPage = null;
                // Clearing panelPage removes the old page control from view without disposing it.
                this.panelPage.Controls.Clear();
            }

            // show page with specified index
           if (index == EndPageIndex)
           {
               index = pages.Count - 1;
           }

            IWizardPage page = this.pages[index];
            // The first argument is true only on a page's first activation. pageData is what the
            // previous page's Deactivate produced, or null when no page was shown.
            page.Activate(!this.pagesActivation[index], pageData);
            this.pagesActivation[index] = true;
            // An empty page caption leaves the previous main caption in place, while the
            // description is always overwritten.
            if (!String.IsNullOrEmpty(page.Caption))
            {
                this.labelCaptionMain.Text = page.Caption;
            }
            this.labelCaptionSmall.Text = page.Description;

            this.buttonHelp.Visible = page.ShowHelpButton;
            this.buttonPrevious.Enabled = index != 0;
            int nextPage = page.NextPage;
            // && binds tighter than ||, so Next is enabled when the page is not the last and its
            // NextPage is not EndPageIndex, or always in fake mode. With three pages, index 1 and
            // NextPage -1 enable Next, while index 2 disables it.
            if (index != (pages.Count - 1) && nextPage != WizardForm.EndPageIndex || fakeMode)
            {
                if (!this.buttonNext.Enabled)
                {
                    this.buttonNext.Enabled = true;
                }
            }
            else
            {
                this.buttonNext.Enabled = false;
            }
            this.buttonFinish.Enabled = page.ShowFinishButton;
            this.panelPage.Controls.Add(page as Control);
            this.currentPage = page;

            // Enter triggers Next when it is enabled, otherwise Finish when that is enabled,
            // otherwise nothing.
            this.AcceptButton = this.buttonNext.Enabled ? this.buttonNext : this.buttonFinish.Enabled ? (IButtonControl)this.buttonFinish : null;

            this.buttonHelp.NotifyDefault(false);
            this.buttonPrevious.NotifyDefault(false);
            this.buttonNext.NotifyDefault(this.buttonNext.Enabled);
            this.buttonFinish.NotifyDefault(!this.buttonNext.Enabled && this.buttonFinish.Enabled);
            if (this.supressButtonFocus)
            {
                (page as Control).Focus();
            }
            // With focus suppression on and Next enabled, control falls to the else branch, so an
            // enabled Finish can still trigger StartImmediately.
            if (buttonNext.Enabled && !this.supressButtonFocus)
            {
                this.buttonNext.Focus();
            }
            else if (buttonFinish.Enabled)
            {
                if (!this.supressButtonFocus)
                {
                    this.buttonFinish.Focus();
                }
                if (this.StartImmediately)
                {
                    this.Finish();
                }
            }
            this.StartImmediately = false;
        }

        /// <summary>
        /// Show first page when form is shown.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // startPage defaults to zero, so the first page opens unless StartPage was set.
            ShowPage(this.startPage);
        }

        /// <summary>
        /// Deactivate active page. Return false if data on active page is incorrect.
        /// </summary>
        private bool OnDeactivatePage(bool advance, Control button, out object pageData)
        {
            // Any earlier warning is cleared before validating again.
            this.error.Set(null, null);
            // The button chosen here anchors the warning icon: Next in fake mode, otherwise the
            // caller's button, or Next or Previous according to direction.
            if (fakeMode)
            {
                button = buttonNext;
            }
            else if (button == null)
            {
                button = advance ? buttonNext : buttonPrevious;
            }

            // A page whose ErrorText is empty still blocks navigation, just without a warning
            // icon.
            if (!currentPage.Deactivate(advance, out pageData))
            {
                string errorText = currentPage.ErrorText;
                if (!String.IsNullOrEmpty(errorText))
                {
                    this.error.Set(button, errorText);
                }
                return false;
            }
            return true;
        }

        #region Form's Events

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // buttonCancel has DialogResult.Cancel, so clicking it closes the modal form. When
            // this form is also the process's main window, the application is ended as well.
            if (Process.GetCurrentProcess().MainWindowHandle == this.Handle)
                Application.Exit();
        }

        private void buttonHelp_Click(object sender, EventArgs e)
        {
            if (this.currentPage != null)
            {
                this.currentPage.OnHelp();
            }
        }

        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            this.error.Set(null, null);
            if (this.currentPage != null)
            {
                // Any negative PreviousPage means the page just before; otherwise it is an
                // explicit index.
                if (this.currentPage.PreviousPage < 0)
                {
                    ShowPage(this.pages.IndexOf(currentPage) - 1);
                }
                else
                {
                    ShowPage(this.currentPage.PreviousPage);
                }
            }
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            this.error.Set(null, null);
            if (this.currentPage != null)
            {
                // In fake mode, Next behaves exactly like Finish.
                if (this.fakeMode)
                {
                    buttonFinish_Click(sender, e);
                    return;
                }

                // Any negative NextPage, EndPageIndex included, steps to the following index. On
                // the last page that index is out of range, and ShowPage ignores it.
                if (this.currentPage.NextPage < 0)
                {
                    ShowPage(this.pages.IndexOf(currentPage) + 1);
                }
                else
                {
                    ShowPage(this.currentPage.NextPage);
                }
            }
        }

        private void buttonFinish_Click(object sender, EventArgs e)
        {
            // With FinishToLastPage, Finish on an earlier page first moves to the last page,
            // deactivating the current one on the way.
            if (FinishToLastPage && pages.IndexOf(currentPage) < pages.Count - 1)
            {
                this.ShowPage(EndPageIndex);
                return;
            }
            Finish();
        }

        private void Finish()
        {
            // Resetting DialogResult keeps a modal form open if the validation below fails.
            this.DialogResult = DialogResult.None;
            Object pageData;
            if (OnDeactivatePage(true, this.buttonFinish, out pageData))
            {
                if (!fakeMode)
                {
                    this.buttonPrevious.Enabled = false;
                }
                // Setting DialogResult on a modal form closes it, so OK is set only when the
                // wizard should close or the form is modeless. A modal form with CloseOnFinish
                // false stays open after a valid Finish.
                if (closeWizard || !this.Modal)
                {
                    this.DialogResult = DialogResult.OK;
                }
                if (closeWizard)
                {
                    this.Close();
                }
            }
        }

        #endregion Form's Events

        #region Designer

        /// <summary>
        /// Control positions, sizes and texts come from the form's resource file through
        /// ApplyResources. ApplyResources in Initialize then replaces the button texts with the
        /// Strings values.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardForm));
            this.buttonHelp = new Button();
            this.buttonPrevious = new Button();
            this.panelCaption = new Panel();
            this.pictureLogo = new PictureBox();
            this.labelTopDelimiter = new Label();
            this.labelCaptionSmall = new Label();
            this.pictureCaption = new PictureBox();
            this.labelCaptionMain = new Label();
            this.panelPage = new Panel();
            this.buttonNext = new Button();
            this.buttonCancel = new Button();
            this.buttonFinish = new Button();
            this.labelBottomDelimiter = new Label();
            this.panelButtons = new Panel();
            this.panelCaption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureCaption)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonHelp
            // 
            resources.ApplyResources(this.buttonHelp, "buttonHelp");
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);
            // 
            // buttonPrevious
            // 
            resources.ApplyResources(this.buttonPrevious, "buttonPrevious");
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.UseVisualStyleBackColor = true;
            this.buttonPrevious.Click += new EventHandler(this.buttonPrevious_Click);
            // 
            // panelCaption
            // 
            this.panelCaption.BackColor = SystemColors.Window;
            this.panelCaption.Controls.Add(this.pictureLogo);
            this.panelCaption.Controls.Add(this.labelTopDelimiter);
            this.panelCaption.Controls.Add(this.labelCaptionSmall);
            this.panelCaption.Controls.Add(this.pictureCaption);
            this.panelCaption.Controls.Add(this.labelCaptionMain);
            resources.ApplyResources(this.panelCaption, "panelCaption");
            this.panelCaption.Name = "panelCaption";
            // 
            // pictureLogo
            // 
            resources.ApplyResources(this.pictureLogo, "pictureLogo");
            this.pictureLogo.Name = "pictureLogo";
            this.pictureLogo.TabStop = false;
            // 
            // labelTopDelimiter
            // 
            this.labelTopDelimiter.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelTopDelimiter, "labelTopDelimiter");
            this.labelTopDelimiter.Name = "labelTopDelimiter";
            // 
            // labelCaptionSmall
            // 
            this.labelCaptionSmall.ForeColor = Color.Black;
            resources.ApplyResources(this.labelCaptionSmall, "labelCaptionSmall");
            this.labelCaptionSmall.Name = "labelCaptionSmall";
            // 
            // pictureCaption
            // 
            resources.ApplyResources(this.pictureCaption, "pictureCaption");
            this.pictureCaption.Name = "pictureCaption";
            this.pictureCaption.TabStop = false;
            // 
            // labelCaptionMain
            // 
            resources.ApplyResources(this.labelCaptionMain, "labelCaptionMain");
            this.labelCaptionMain.ForeColor = Color.Black;
            this.labelCaptionMain.Name = "labelCaptionMain";
            // 
            // panelPage
            // 
            resources.ApplyResources(this.panelPage, "panelPage");
            this.panelPage.Name = "panelPage";
            // 
            // buttonNext
            // 
            resources.ApplyResources(this.buttonNext, "buttonNext");
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new EventHandler(this.buttonNext_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonFinish
            // 
            resources.ApplyResources(this.buttonFinish, "buttonFinish");
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Click += new EventHandler(this.buttonFinish_Click);
            // 
            // labelBottomDelimiter
            // 
            this.labelBottomDelimiter.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelBottomDelimiter, "labelBottomDelimiter");
            this.labelBottomDelimiter.Name = "labelBottomDelimiter";
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonHelp);
            this.panelButtons.Controls.Add(this.labelBottomDelimiter);
            this.panelButtons.Controls.Add(this.buttonPrevious);
            this.panelButtons.Controls.Add(this.buttonFinish);
            this.panelButtons.Controls.Add(this.buttonNext);
            this.panelButtons.Controls.Add(this.buttonCancel);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // WizardForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelPage);
            this.Controls.Add(this.panelCaption);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WizardForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panelCaption.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureCaption)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Designer
    }

    /// <summary>
    /// Carries the direction of a page change and lets a handler cancel it or pass data on to the
    /// next page.
    /// </summary>
    public class PageDeactivatingEventArgs : System.ComponentModel.CancelEventArgs
    {
        public bool Advancing { get; private set; }
        public Object NextPageData { get; set; }

        public PageDeactivatingEventArgs(bool advancing)
        {
            Advancing = advancing;
        }
    }

    /// <summary>
    /// Plain holder for the button snapshot used by RestoreButtonsEnabled.
    /// </summary>
    internal class WizardButtonsState
    {
        public bool Previous;

        public bool Next;

        public bool Finish;

        public bool Cancel;
    }

    /// <summary>
    /// Error alarm.
    /// </summary>
    internal class Error : ContainerControl
    {
        #region Variables

        /// <summary>
        /// Error provider.
        /// </summary>
        private ErrorProvider provider;

        /// <summary>
        /// Position of warning sign on the wizard.
        /// </summary>
        private ErrorAlignment align;

        /// <summary>
        /// Gap in pixels between the control's edge and the icon; Inner or Outer decides on which
        /// side of that edge it applies.
        /// </summary>
        private int offset;

        /// <summary>
        /// The control the icon is currently placed against; null while no error is shown.
        /// </summary>
        private Control curControl;

        #endregion

        /// <summary>
        /// The control stays invisible at 1×1 pixels and only hosts the ErrorProvider icon; Set
        /// moves it next to the control being reported on.
        /// </summary>
        public Error(Control parent)
        {
            this.Parent = parent;
            this.Visible = false;
            this.Size = new Size(1, 1);
            this.provider = new ErrorProvider(this);
            this.provider.SetIconAlignment(this, ErrorIconAlignment.TopRight);
            curControl = null;
            // The default is outside the right edge with a 2-pixel gap; WizardForm replaces it
            // with an inner placement.
            align = ErrorAlignment.VCenter | ErrorAlignment.Right | ErrorAlignment.Outer;
            offset = 2;
        }

        /// <summary>
        /// Override painted method.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        }

        #region Properties

        /// <summary>
        /// Set/get alignment of warning sign on the wizard.
        /// </summary>
        public ErrorAlignment Alignment
        {
            get { return this.align; }
            set 
            { 
                // Changing the alignment or offset repositions the icon at once; with no current
                // control, DoAlignment does nothing.
                this.align = value;
                DoAlignment();
            }
        }

        /// <summary>
        /// Set/get offset from border of wizard to warning sign.
        /// </summary>
        public int Offset
        {
            get { return this.offset; }
            set 
            { 
                this.offset = value;
                DoAlignment();
            }
        }

        #endregion

        public void Set(Control control, string text)
        {
            // The control is stored even when null, so later alignment changes stop moving the
            // icon.
            curControl = control;
            // A null control or empty text clears the provider's message and hides the alarm.
            if (control == null || text == null || text.Length == 0)
            {
                this.provider.SetError(this, "");
                this.Visible = false;
                return;
            }
            this.provider.SetError(this, text);
            this.Visible = true;
            DoAlignment();
        }

        private void DoAlignment()
        {
            if (curControl == null)
            {
                return;
            }
            Point p = new Point();
            // Left wins over Right when both are set, and Top over Bottom; with neither, the icon
            // is centred on that axis. Take Right|Inner|VCenter, a button from Left 400 to Right
            // 475 with Top 10 and Height 23, a 16-pixel icon and offset 2. Then X = 475 - 2 - 16 =
            // 457 and Y = 10 + 11 - 8 = 13.
            if ((align & ErrorAlignment.Left) == ErrorAlignment.Left)
            {
                p.X = (align & ErrorAlignment.Inner) == ErrorAlignment.Inner ? curControl.Left + offset : curControl.Left - offset - provider.Icon.Width;
            }
            else if ((align & ErrorAlignment.Right) == ErrorAlignment.Right)
            {
                p.X = (align & ErrorAlignment.Inner) == ErrorAlignment.Inner ? curControl.Right - offset - provider.Icon.Width : curControl.Right + offset;
            }
            else
            {
                p.X = curControl.Left + curControl.Width / 2 - provider.Icon.Width / 2;
            }
            if ((align & ErrorAlignment.Top) == ErrorAlignment.Top)
            {
                p.Y = (align & ErrorAlignment.Inner) == ErrorAlignment.Inner ? curControl.Top + offset : curControl.Top - offset - provider.Icon.Height;
            }
            else if ((align & ErrorAlignment.Bottom) == ErrorAlignment.Bottom)
            {
                p.Y = (align & ErrorAlignment.Inner) == ErrorAlignment.Inner ? curControl.Bottom - offset - provider.Icon.Height : curControl.Bottom + offset;
            }
            else
            {
                p.Y = curControl.Top + curControl.Height / 2 - provider.Icon.Height / 2;
            }
            // The point so far is in the coordinates of curControl's parent. Adding the screen
            // offset between that parent and this control's parent converts it; if the button's
            // panel starts 300 pixels lower on screen than the form's client area, Y becomes 313.
            Point pnt1 = Parent.PointToScreen(new Point());
            Point pnt2 = curControl.Parent.PointToScreen(new Point());
            p.X += pnt2.X - pnt1.X;
            p.Y += pnt2.Y - pnt1.Y;
            Location = p;
        }
    }
}
