/*
 * Hosts a dialog that steps through an ordered list of IWizardPage controls, showing one at a time
 * inside panelPage. Pages are added before Run, which grows the form to fit the largest page and
 * then shows it modally; OnShown opens StartPage, and the Previous, Next and Finish buttons route
 * through ShowPage and OnDeactivatePage. _pages and _pagesActivation are parallel lists that every
 * add, insert and remove keeps index-aligned, so a page can be told whether this is its first
 * activation. A page can refuse to be left, and its error text then appears in a warning box or
 * beside the pressed button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using ZalneZa.Common.UserInterface.Controls;
using ZalneZa.Common.UserInterface.Resources;

namespace ZalneZa.Common.UserInterface.Forms
{
  public class WizardForm : Form
  {
    #region local class
    //local class
    private class WizardButtonsState
    {
      //properties
      public bool Previous { get; set; }
      public bool Next { get; set; }
      public bool Finish { get; set; }
      public bool Cancel { get; set; }
    };
    #endregion

    #region constants
    /// <summary>
    /// Any negative NextPage or PreviousPage, this value included, makes the buttons step to the
    /// adjacent index instead of a named page.
    /// </summary>
    public const int DefaultOrderPageIndex = -1;
    /// <summary>
    /// ShowPage treats this as a jump to the last page, and a page whose NextPage equals it gets a
    /// disabled Next button outside FakeMode.
    /// </summary>
    public const int EndPageIndex = -2;
    #endregion
    #region fields
    //fields
    private readonly IMessageDialogs _messages;
    private List<IWizardPage> _pages;
    /// <summary>
    /// Entry i is true once _pages[i] has been activated; the two lists must keep the same length
    /// and order.
    /// </summary>
    private List<bool> _pagesActivation;
    /// <summary>
    /// Null before the first ShowPage and briefly while switching pages; otherwise it is the page
    /// hosted in panelPage.
    /// </summary>
    private IWizardPage _currentPage;
    private ErrorControl _error;
    private bool _captionVisible;
    private bool _captionImageVisible;
    private bool _logoVisible;
    /// <summary>
    /// Non-null only between RestoreButtonsEnabled(false) and the following
    /// RestoreButtonsEnabled(true).
    /// </summary>
    private WizardButtonsState _buttonStates;
    #endregion
    #region modal designer
    //modal designer
    [SuppressMessage("ReSharper", "FieldCanBeMadeReadOnly.Local")]
    #region designed fields
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button buttonHelp;
    private System.Windows.Forms.Button buttonPrevious;
    private System.Windows.Forms.Panel panelCaption;
    private System.Windows.Forms.Panel panelPage;
    private System.Windows.Forms.Label labelCaptionSmall;
    private System.Windows.Forms.PictureBox pictureCaption;
    private System.Windows.Forms.Label labelCaptionMain;
    private System.Windows.Forms.Button buttonNext;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonFinish;
    private System.Windows.Forms.Label labelBottomDelimiter;
    private System.Windows.Forms.Panel panelButtons;
    private System.Windows.Forms.Label labelTopDelimiter;
    private System.Windows.Forms.PictureBox pictureLogo;
    #endregion

    /// <summary>
    /// Sizes and positions come from the form's resources; the Show* setters and Run later shift
    /// them by relative amounts, so they assume this starting layout.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(WizardForm));
      buttonHelp = new Button();
      buttonPrevious = new Button();
      panelCaption = new Panel();
      pictureLogo = new PictureBox();
      labelTopDelimiter = new Label();
      labelCaptionSmall = new Label();
      pictureCaption = new PictureBox();
      labelCaptionMain = new Label();
      panelPage = new Panel();
      buttonNext = new Button();
      buttonCancel = new Button();
      buttonFinish = new Button();
      labelBottomDelimiter = new Label();
      panelButtons = new Panel();
      panelCaption.SuspendLayout();
      ((ISupportInitialize)pictureLogo).BeginInit();
      ((ISupportInitialize)pictureCaption).BeginInit();
      panelButtons.SuspendLayout();
      SuspendLayout();
      //buttonHelp
      resources.ApplyResources(buttonHelp, "buttonHelp");
      buttonHelp.Name = "buttonHelp";
      buttonHelp.UseVisualStyleBackColor = true;
      buttonHelp.Click += OnButtonHelpClick;
      //buttonPrevious
      resources.ApplyResources(buttonPrevious, "buttonPrevious");
      buttonPrevious.Name = "buttonPrevious";
      buttonPrevious.UseVisualStyleBackColor = true;
      buttonPrevious.Click += OnButtonPreviousClick;
      //panelCaption
      panelCaption.BackColor = SystemColors.Window;
      panelCaption.Controls.Add(pictureLogo);
      panelCaption.Controls.Add(labelTopDelimiter);
      panelCaption.Controls.Add(labelCaptionSmall);
      panelCaption.Controls.Add(pictureCaption);
      panelCaption.Controls.Add(labelCaptionMain);
      resources.ApplyResources(panelCaption, "panelCaption");
      panelCaption.Name = "panelCaption";
      //pictureLogo
      resources.ApplyResources(pictureLogo, "pictureLogo");
      pictureLogo.Name = "pictureLogo";
      pictureLogo.TabStop = false;
      //labelTopDelimiter
      labelTopDelimiter.BorderStyle = BorderStyle.Fixed3D;
      resources.ApplyResources(labelTopDelimiter, "labelTopDelimiter");
      labelTopDelimiter.Name = "labelTopDelimiter";
      //labelCaptionSmall
      labelCaptionSmall.ForeColor = Color.Black;
      resources.ApplyResources(labelCaptionSmall, "labelCaptionSmall");
      labelCaptionSmall.Name = "labelCaptionSmall";
      //pictureCaption
      resources.ApplyResources(pictureCaption, "pictureCaption");
      pictureCaption.Name = "pictureCaption";
      pictureCaption.TabStop = false;
      //labelCaptionMain
      resources.ApplyResources(labelCaptionMain, "labelCaptionMain");
      labelCaptionMain.ForeColor = Color.Black;
      labelCaptionMain.Name = "labelCaptionMain";
      //panelPage
      resources.ApplyResources(panelPage, "panelPage");
      panelPage.Name = "panelPage";
      //buttonNext
      resources.ApplyResources(buttonNext, "buttonNext");
      buttonNext.Name = "buttonNext";
      buttonNext.UseVisualStyleBackColor = true;
      buttonNext.Click += OnButtonNextClick;
      //buttonCancel
      buttonCancel.DialogResult = DialogResult.Cancel;
      resources.ApplyResources(buttonCancel, "buttonCancel");
      buttonCancel.Name = "buttonCancel";
      buttonCancel.UseVisualStyleBackColor = true;
      buttonCancel.Click += OnButtonCancelClick;
      //buttonFinish
      resources.ApplyResources(buttonFinish, "buttonFinish");
      buttonFinish.Name = "buttonFinish";
      buttonFinish.UseVisualStyleBackColor = true;
      buttonFinish.Click += OnButtonFinishClick;
      //labelBottomDelimiter
      labelBottomDelimiter.BorderStyle = BorderStyle.Fixed3D;
      resources.ApplyResources(labelBottomDelimiter, "labelBottomDelimiter");
      labelBottomDelimiter.Name = "labelBottomDelimiter";
      //panelButtons
      panelButtons.Controls.Add(buttonHelp);
      panelButtons.Controls.Add(labelBottomDelimiter);
      panelButtons.Controls.Add(buttonPrevious);
      panelButtons.Controls.Add(buttonFinish);
      panelButtons.Controls.Add(buttonNext);
      panelButtons.Controls.Add(buttonCancel);
      resources.ApplyResources(panelButtons, "panelButtons");
      panelButtons.Name = "panelButtons";
      //WizardForm
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(panelButtons);
      Controls.Add(panelPage);
      Controls.Add(panelCaption);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "WizardForm";
      ShowIcon = false;
      ShowInTaskbar = false;
      panelCaption.ResumeLayout(false);
      ((ISupportInitialize)pictureLogo).EndInit();
      ((ISupportInitialize)pictureCaption).EndInit();
      panelButtons.ResumeLayout(false);
      ResumeLayout(false);
    }
    #endregion
    #region creation
    //creation
    public WizardForm(IMessageDialogs messages)
    {
      _messages = messages;
      Initialize();
    }

    /// <summary>
    /// The three visibility fields start true so that the ShowCaptionImage and ShowLogo false
    /// assignments below pass their change checks, hide the pictures and adjust the labels;
    /// ShowCaption stays true and keeps the designed layout.
    /// </summary>
    private void Initialize()
    {
      //initialize
      InitializeComponent();
      // _currentPage is still null here, so only the button texts are replaced.
      ApplyResources();
      //fields
      _error = new ErrorControl(this) { Alignment = ErrorAlignment.VCenter | ErrorAlignment.Right | ErrorAlignment.Inner };
      _pages = new List<IWizardPage>();
      _pagesActivation = new List<bool>();
      _currentPage = null;
      _captionVisible = true;
      _captionImageVisible = true;
      _logoVisible = true;
      //properties
      FakeMode = false;
      CloseOnFinish = true;
      StartImmediately = false;
      ShowCaptionImage = false;
      // The logo is assigned even though ShowLogo hides it next, so turning ShowLogo on later
      // needs no load.
      pictureLogo.Image = CommonImageManager.Singleton.DorverenLogoLarge;
      ShowLogo = false;
      SupressButtonFocus = false;
    }
    #endregion
    #region destruction
    //destruction
    protected override void Dispose(bool disposing)
    {
      // The active page is a child of panelPage and goes away with the form's control tree; the
      // other pages have no parent here, so they are disposed explicitly.
      if(disposing)
      {
        foreach(IWizardPage page in _pages)
        {
          if(!ReferenceEquals(page, ActivePage))
            page.Dispose();
        }
        if(components != null)
          components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion
    #region public properties
    //public properties
    public bool ShowCaption
    {
      get { return _captionVisible; }
      // Acts only on a real change because each toggle shifts by panelCaption.Height once.
      // Example: hiding a 60-pixel caption shrinks the form by 60 and moves panelPage up 60.
      set
      {
        if(_captionVisible != value)
        {
          _captionVisible = value;
          panelCaption.Visible = value;
          if(value)
          {
            Height += panelCaption.Height;
            panelPage.Top += panelCaption.Height;
          }
          else
          {
            Height -= panelCaption.Height;
            panelPage.Top -= panelCaption.Height;
          }
        }
      }
    }
    public bool ShowCaptionImage
    {
      get { return _captionImageVisible; }
      // Captions move right by the picture width when it is shown and back when it is hidden; the
      // change check keeps the offset from accumulating.
      set
      {
        if(_captionImageVisible != value)
        {
          _captionImageVisible = value;
          pictureCaption.Visible = value;
          if(value)
          {
            labelCaptionMain.Left += pictureCaption.Width;
            labelCaptionSmall.Left += pictureCaption.Width;
          }
          else
          {
            labelCaptionMain.Left -= pictureCaption.Width;
            labelCaptionSmall.Left -= pictureCaption.Width;
          }
        }
      }
    }
    public bool ShowLogo
    {
      get { return _logoVisible; }
      // The logo takes space to the right of the captions, so the labels narrow or widen instead
      // of moving.
      set
      {
        if(_logoVisible != value)
        {
          _logoVisible = value;
          pictureLogo.Visible = value;
          if(value)
          {
            labelCaptionMain.Width -= pictureLogo.Width;
            labelCaptionSmall.Width -= pictureLogo.Width;
          }
          else
          {
            labelCaptionMain.Width += pictureLogo.Width;
            labelCaptionSmall.Width += pictureLogo.Width;
          }
        }
      }
    }
    public Image CaptionImage
    {
      get { return pictureCaption.Image; }
      set { pictureCaption.Image = value; }
    }
    public string Caption
    {
      get { return labelCaptionMain.Text; }
      set { labelCaptionMain.Text = value; }
    }
    /// <summary>
    /// In FakeMode Next acts as Finish, Previous and Next stay visible with a single page, Next is
    /// never disabled for being last, and a successful Finish leaves Previous enabled.
    /// </summary>
    public bool FakeMode { get; set; }
    public string FinishButtonCaption
    {
      get { return buttonFinish.Text; }
      set { buttonFinish.Text = value; }
    }
    public bool CloseOnFinish { get; set; }
    /// <summary>
    /// When true, Finish on any page before the last jumps to the last page instead of finishing.
    /// </summary>
    public bool FinishToLastPage { get; set; }
    public IWizardPage ActivePage { get { return _currentPage; } }
    /// <summary>
    /// Escape triggers buttonCancel only while it is the form's CancelButton.
    /// </summary>
    public bool CancelWithEscape
    {
      get { return CancelButton != null; }
      set { CancelButton = value ? buttonCancel : null; }
    }
    public bool CancelButtonEnabled
    {
      get { return buttonCancel.Enabled; }
      set { buttonCancel.Enabled = value; }
    }
    /// <summary>
    /// Read by ShowPage, which clears it after every display that gets past its checks; see
    /// ShowPage for when it triggers Finish.
    /// </summary>
    public bool StartImmediately { get; set; }
    /// <summary>
    /// Index opened when the form is first shown; EndPageIndex opens the last page, and any other
    /// out-of-range value leaves no page shown.
    /// </summary>
    public int StartPage { get; set; }
    public bool SizeAllPages { get; set; }
    public bool SupressButtonFocus { get; set; }
    /// <summary>
    /// Returns null instead of throwing for an out-of-range index.
    /// </summary>
    public IWizardPage this[int index] { get { return index < 0 || index >= _pages.Count ? null : _pages[index]; } }
    #endregion
    #region public methods
    //public methods
    public bool ContainsPage(IWizardPage page)
    {
      return _pages.Contains(page);
    }
    /// <summary>
    /// Pages must be Controls because they are placed at the panel origin and added to panelPage;
    /// each new page starts as never activated.
    /// </summary>
    public void AddPage(IWizardPage page)
    {
      if(page == null)
        throw new ArgumentNullException("page");
      if(!(page is Control))
        throw new InvalidOperationException("Page must be inherited from Control class.");
      (page as Control).Location = new Point(0, 0);
      _pages.Add(page);
      _pagesActivation.Add(false);
    }
    /// <summary>
    /// index may equal Count to append; an out-of-range index is silently ignored, while a null or
    /// non-Control page throws.
    /// </summary>
    public void InsertPage(int index, IWizardPage page)
    {
      //parameters check
      if(page == null)
        throw new ArgumentNullException("page");
      if(!(page is Control))
        throw new InvalidOperationException("Page must be inherited from Control class.");
      if(index < 0 || index > _pages.Count)
        return;

      (page as Control).Location = new Point(0, 0);
      _pages.Insert(index, page);
      _pagesActivation.Insert(index, false);
    }
    public void InsertPage(IWizardPage page, IWizardPage before)
    {
      //parameters check
      if(page == null)
        throw new ArgumentNullException("page");
      if(!(page is Control))
        throw new InvalidOperationException("Page must be inherited from Control class.");
      if(before != null && !ContainsPage(before))
        throw new ArgumentException("Before page does not exist in the wizard.");

      // A null before appends; otherwise the page takes before's slot and pushes it one place
      // later.
      int index = before == null ? _pages.Count : _pages.IndexOf(before);

      (page as Control).Location = new Point(0, 0);
      _pages.Insert(index, page);
      _pagesActivation.Insert(index, false);
    }
    public void RemovePage(IWizardPage page)
    {
      if(page == null)
        return;
      // The page must be in the wizard, because its flag is removed by index before the page
      // itself is removed.
      _pagesActivation.RemoveAt(_pages.IndexOf(page));
      _pages.Remove(page);
    }
    public void RemovePage(int index)
    {
      // Out-of-range indexes are ignored.
      if(index < 0 || index >= _pages.Count)
        return;
      _pages.RemoveAt(index);
      _pagesActivation.RemoveAt(index);
    }
    public void RemovePages()
    {
      _pages.Clear();
      _pagesActivation.Clear();
    }
    public void ApplyResources()
    {
      buttonHelp.Text = Strings.Button_Help;
      buttonPrevious.Text = Strings.Button_Back;
      buttonNext.Text = Strings.Button_Next;
      buttonCancel.Text = Strings.Button_Cancel;
      buttonFinish.Text = Strings.Button_Finish;
      // Unlike ShowPage, this copies the page caption even when it is empty.
      if(_currentPage != null)
      {
        labelCaptionMain.Text = _currentPage.Caption;
        labelCaptionSmall.Text = _currentPage.Description;
      }
    }
    /// <summary>
    /// Hands the parameter to every page and tells each whether it is the one on display.
    /// </summary>
    public void RunForEach(object parameter)
    {
      foreach(IWizardPage page in _pages)
        page.ForEachAction(parameter, ReferenceEquals(page, _currentPage));
    }
    public bool Run(bool showWizard)
    {
      // With no pages there is nothing to lay out or show, so false is returned.
      if(_pages.Count == 0)
        return false;

      int pageHeight = 0;
      int pageWidth = 0;
      foreach(Control control in _pages)
      {
        if(pageHeight < control.Height)
          pageHeight = control.Height;
        if(pageWidth < control.Width)
          pageWidth = control.Width;
      }
      // Example: pages of 400x300 and 350x320 against a 380x290 panel give widthAlign 20 and
      // heightAlign 30, so the form and panel grow by those amounts.
      int heightAlign = pageHeight - panelPage.Height;
      int widthAlign = pageWidth - panelPage.Width;

      //align to page area
      Height += heightAlign;
      Width += widthAlign;
      panelPage.Height += heightAlign;
      panelPage.Width += widthAlign;
      //control align
      if(SizeAllPages)
      {
        foreach(Control page in _pages)
        {
          page.Height = panelPage.Height - 1;
          page.Width = panelPage.Width - 1;
        }
      }
      // Labels widen and the logo moves right so the caption area follows the new form width.
      labelCaptionMain.Width += widthAlign;
      labelCaptionSmall.Width += widthAlign;
      pictureLogo.Left += widthAlign;
      // A single page needs no navigation, so Previous and Next are hidden while Cancel and Finish
      // still move with the width.
      if(_pages.Count == 1 && !FakeMode)//remove buttons
      {
        buttonPrevious.Visible = false;
        buttonNext.Visible = false;
        buttonCancel.Left += widthAlign;
        buttonFinish.Left += widthAlign;
      }
      else
      {//or align
        buttonPrevious.Left += widthAlign;
        buttonNext.Left += widthAlign;
        buttonCancel.Left += widthAlign;
        buttonFinish.Left += widthAlign;
      }

      //start wizard
      if(showWizard)
      {
        // ShowDialog blocks until the form closes, and OnClosingWizard sees the result before Run
        // reports whether it was OK. With showWizard false, only the layout is done and true is
        // returned.
        DialogResult result = ShowDialog();
        OnClosingWizard(result);
        return result == DialogResult.OK;
      }
      return true;
    }
    //state preservation of control buttons
    public void RestoreButtonsEnabled(bool restore)
    {
      // false saves the four Enabled flags and disables the buttons; true restores them once and
      // forgets them. Calls should alternate, since a second false saves the already disabled
      // state.
      if(restore)
      {
        if(_buttonStates != null)
        {
          buttonPrevious.Enabled = _buttonStates.Previous;
          buttonNext.Enabled = _buttonStates.Next;
          buttonFinish.Enabled = _buttonStates.Finish;
          buttonCancel.Enabled = _buttonStates.Cancel;
          _buttonStates = null;
        }
      }
      else
      {
        if(_buttonStates == null)
          _buttonStates = new WizardButtonsState();
        _buttonStates.Previous = buttonPrevious.Enabled;
        _buttonStates.Next = buttonNext.Enabled;
        _buttonStates.Finish = buttonFinish.Enabled;
        _buttonStates.Cancel = buttonCancel.Enabled;

        buttonPrevious.Enabled = false;
        buttonNext.Enabled = false;
        buttonFinish.Enabled = false;
        buttonCancel.Enabled = false;
      }
    }
    #endregion

    /// <summary>
    /// Hook for derived forms; Run calls it only after ShowDialog returns.
    /// </summary>
    protected virtual void OnClosingWizard(DialogResult result)
    { }

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      // The first page is opened only once the form is visible.
      ShowPage(StartPage);
    }

    private void OnButtonCancelClick(object sender, EventArgs e)
    {
      // Exits the whole application only when this wizard is the process's main window; otherwise
      // the button's DialogResult.Cancel closes the modal dialog.
      if(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle == Handle)//main wizard window
        System.Windows.Forms.Application.Exit();
    }
    private void OnButtonHelpClick(object sender, EventArgs e)
    {
      if(_currentPage != null)
        _currentPage.OnHelp();
    }
    private void OnButtonPreviousClick(object sender, EventArgs e)
    {
      // Clears the error left by an earlier attempt.
      _error.Set(null, null);
      if(_currentPage != null)
      {
        //show previous page
        if(_currentPage.PreviousPage < 0)
          ShowPage(_pages.IndexOf(_currentPage) - 1);
        else
          ShowPage(_currentPage.PreviousPage);
      }
    }
    private void OnButtonNextClick(object sender, EventArgs e)
    {
      _error.Set(null, null);
      if(_currentPage != null)
      {
        // FakeMode makes Next behave as Finish.
        if(FakeMode)
        {
          OnButtonFinishClick(sender, e);
          return;
        }
        //show next page
        if(_currentPage.NextPage < 0)
          ShowPage(_pages.IndexOf(_currentPage) + 1);
        else
          ShowPage(_currentPage.NextPage);
      }
    }
    private void OnButtonFinishClick(object sender, EventArgs e)
    {
      //fast navigation to last page
      if(FinishToLastPage && _pages.IndexOf(_currentPage) < _pages.Count - 1)
        ShowPage(EndPageIndex);
      else
        Finish();
    }

    /// <summary>
    /// Shows the page at index, or the last page for EndPageIndex. If the current page refuses to
    /// deactivate, nothing changes. The data it hands out goes to the new page's Activate, whose
    /// first argument is true only on that page's first activation.
    /// </summary>
    private void ShowPage(int index)
    {
      //check of parameter
      if(index != EndPageIndex)
      {
        if(index < 0 || index >= _pages.Count)
          return;
      }

      object pageData = null;
      //deactivate current page
      if(_currentPage != null)
      {
        // advance is true for a jump to the end or to a higher index; the same or a lower index
        // counts as going back.
        if(!OnDeactivatePage(index == EndPageIndex || _pages.IndexOf(_currentPage) < index, null, out pageData))
          return;
        _currentPage = null;
        // The old page leaves the panel but stays in _pages, so its state survives a later return.
        panelPage.Controls.Clear();
      }

      //show new page
      if(index == EndPageIndex)
        index = _pages.Count - 1;
      IWizardPage page = _pages[index];
      page.Activate(!_pagesActivation[index], pageData);
      _pagesActivation[index] = true;
      //update text
      if(!string.IsNullOrEmpty(page.Caption))
        labelCaptionMain.Text = page.Caption;
      labelCaptionSmall.Text = page.Description;
      //update page button state
      buttonHelp.Visible = page.ShowHelpButton;
      // Previous is disabled only on the first page, whatever PreviousPage says.
      buttonPrevious.Enabled = index != 0;
      int next = page.NextPage;
      if((index == _pages.Count - 1 || next == EndPageIndex) && !FakeMode)
        buttonNext.Enabled = false;
      else
      if(!buttonNext.Enabled)
        buttonNext.Enabled = true;
      buttonFinish.Enabled = page.ShowFinishButton;
      //change page control
      panelPage.Controls.Add(page as Control);
      _currentPage = page;
      // Enter and the default-button highlight follow Next when it is enabled, otherwise Finish.
      AcceptButton = buttonNext.Enabled ? buttonNext : (buttonFinish.Enabled ? buttonFinish : null);
      buttonHelp.NotifyDefault(false);
      buttonPrevious.NotifyDefault(false);
      buttonNext.NotifyDefault(buttonNext.Enabled);
      buttonFinish.NotifyDefault(!buttonNext.Enabled && buttonFinish.Enabled);
      // With SupressButtonFocus the page takes focus; otherwise Next gets it, or Finish if Next is
      // disabled. Example: a page with Next disabled and Finish enabled reaches the Finish branch,
      // where StartImmediately finishes at once.
      if(SupressButtonFocus)
        (page as Control).Focus();
      if(buttonNext.Enabled && !SupressButtonFocus)
        buttonNext.Focus();
      else
      if(buttonFinish.Enabled)
      {
        if(!SupressButtonFocus)
          buttonFinish.Focus();
        if(StartImmediately)
          Finish();
      }
      // Cleared here, so at most one successful page display can finish automatically.
      StartImmediately = false;
    }
    /// <summary>
    /// The button only decides where an inline error appears: Next in FakeMode, otherwise the given
    /// button, or else Next or Previous by direction. The caller needs a current page, because it
    /// is asked to deactivate.
    /// </summary>
    private bool OnDeactivatePage(bool advance, Control button, out object pageData)
    {
      _error.Set(null, null);//clear error
      //find button cotrol
      if(FakeMode)
        button = buttonNext;
      else
      if(button == null)
        button = advance ? buttonNext : buttonPrevious;

      //ask page for deactivate
      if(!_currentPage.Deactivate(advance, out pageData))
      {
        string error = _currentPage.ErrorText;
        // A refusing page with empty ErrorText blocks navigation silently; otherwise ErrorInBox
        // chooses a warning box or the ErrorControl beside the button.
        if(!string.IsNullOrEmpty(error))
        {
          if(_currentPage.ErrorInBox)
            _messages.Warning(error);
          else
            _error.Set(button, error);//set error
        }
        return false;
      }
      return true;//page can deactivated
    }
    private void Finish()
    {
      // Resetting first means a refused finish leaves None instead of an earlier result.
      DialogResult = DialogResult.None;

      object pageData;
      if(OnDeactivatePage(true, buttonFinish, out pageData))
      {
        if(!FakeMode)
          buttonPrevious.Enabled = false;
        // A modeless form always gets OK; a modal one gets OK only when CloseOnFinish is set, so
        // with it cleared the dialog stays open on the final page.
        if(CloseOnFinish || !Modal)
          DialogResult = DialogResult.OK;
        if(CloseOnFinish)
          Close();
      }
    }
  }
}
