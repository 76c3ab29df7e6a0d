/*
 * Shows a modal message dialog. Callers open it through the static ShowInfo, ShowWarning or
 * ShowCritical overloads; each builds a fresh form and passes every setting down the InitializeBox
 * chain. InitializeBox fills the optional details area from an exception chain or a string array,
 * picks the image, lays out and tags the buttons, finds an owner window and blocks in ShowDialog
 * until the user answers. A click reads the SResult stored in that button's Tag, and CommitBox
 * maps the button position to a CommonBoxResult and closes the form; InitializeBox then returns
 * that result. Title, icon and owner stored by ConfigureGlobalSettings are static defaults shared
 * by all later boxes. The details panel collapses on Load and is toggled afterwards from the
 * Details context menu.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Text;


namespace QuateTo.Controls
{
    /// <summary>
    /// Summary description for CommonBox.
    /// </summary>
    public partial class CommonBox : System.Windows.Forms.Form
    {
        #region Private properties

   
        /// <summary>
        /// Stays None until a button handler sets it, so a box closed any other way, such as
        /// through the title bar's close box, makes InitializeBox return None.
        /// </summary>
        private CommonBoxResult    m_enumCommonBoxResult = CommonBoxResult.None;
        /// <summary>
        /// Remembered by InitializeButtons so that CommitBox can turn a clicked button position
        /// into the result that belongs to the same layout.
        /// </summary>
        private CommonBoxButtons   m_enumCommonBoxButtons;
        private CommonBoxDefaultButton m_enumCommonBoxDefaultButtons;

        /// <summary>
        /// Decides whether the suppress check box row keeps its height. InitializeLayout collapses
        /// the row when this is false, and InitializeBox forces it to false whenever details are
        /// shown.
        /// </summary>
        private bool m_blnShowSuppress;
        /// <summary>
        /// True when an exception or error texts were supplied. CopyToClipboard only appends the
        /// details text when it is set.
        /// </summary>
        private bool m_blnShowExceptionStatck;

        /// <summary>
        /// Window that had keyboard focus before this box was built. InitializeBox gives focus back
        /// to it after the dialog closes; zero means nothing is restored.
        /// </summary>
        private IntPtr hWndFocus = IntPtr.Zero;
        /// <summary>
        /// Height the details panel had when it was last collapsed, used to bring the panel back at
        /// that height on the next expand. Load resets it to the designer height.
        /// </summary>
        private int prevExceptionHeight;


        /// <summary>
        /// Source of the exception last written to the details box, so that consecutive exceptions
        /// from the same source share one bold heading instead of repeating it.
        /// </summary>
        private string m_Source;

        /// <summary>
        /// Static defaults filled by ConfigureGlobalSettings and read by the overloads that take
        /// neither title nor icon. They are shared by every box until the next configuration call.
        /// </summary>
        private static string s_title;

        private static Icon          s_icon;
        /// <summary>
        /// Owner used when a caller passes none. InitializeBox falls back to it before it tries to
        /// create an AutoOwnerWindow.
        /// </summary>
        private static IWin32Window s_parent;
        #endregion
        /// <summary>
        /// Designer height of the details panel, captured before any collapse. It is the baseline
        /// for all later expand and collapse arithmetic in ShowExceptionsPanel.
        /// </summary>
        private readonly int DefaultExceptionsHeight;
     

        /// <summary>
        /// 
        /// </summary>
        private CommonBox()
        {
            // Focus is read first, before the form's controls are built, so that the handle refers
            // to the caller's window and not to anything inside this box.
            hWndFocus = User32.GetFocus();
            InitializeComponent();
            // Must follow InitializeComponent, because the panel's height comes from the designer
            // resources applied there.
            DefaultExceptionsHeight = pnlExceptions.Height;
            // Replaces designer texts with localized strings and prepares the list view; it relies
            // on the controls created just above.
            Initialize();
        }


        #region Public Properties

        /// <summary>
        /// Name of the calling thread's current UI culture, read fresh on every access rather than
        /// cached.
        /// </summary>
        public string CurrentUICulture
        {
            get { return Thread.CurrentThread.CurrentUICulture.Name; }
        }

        #endregion

        #region Private static ...

        /// <summary>
        /// Every Show call gets a new form instance, so results, list rows, m_Source and layout
        /// state never carry over from an earlier box.
        /// </summary>
        private static CommonBox GetCommonBox()
        {
            return new CommonBox();
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Stores the owner, title and icon used by later calls; the values are kept until the next
        /// call. A null owner lets InitializeBox fall back to an AutoOwnerWindow, and a null icon
        /// leaves the form's own icon unchanged.
        /// </summary>
        public static void ConfigureGlobalSettings(IWin32Window parent, string title, Icon iconTaskbar)
        {
            s_parent = parent;
            s_title = title;
            s_icon = iconTaskbar;
        }

        /// <summary>
        /// Show an information dialog box to the user.
        /// </summary>
        /// <param name="message">The message to show.</param>
        /// <param name="iconTaskbar">Icon shown in the taskbar.</param>
        /// <returns>The button the user chose.</returns>
        public static CommonBoxResult ShowInfo(string message, Icon iconTaskbar)
        {
            // Overloads without a ref flag pass a throwaway local and false for
            // showSuppressMessage, so the suppress row is collapsed and nothing is written back to
            // the caller.
            bool suppressMessage = false;

            // Message-only overloads pass a single space, which becomes the window caption.
            return GetCommonBox().InitializeBox(" ", message,
                null,
                null,
                MessageType.Info,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }

        /// <summary>
        /// Overloads taking ref suppressMessage show the suppress check box preset from the
        /// caller's flag and copy its state back after the dialog closes. If an exception or error
        /// texts are also given, InitializeBox hides that row.
        /// </summary>
        public static CommonBoxResult ShowInfo(string message, Icon iconTaskbar, ref bool suppressMessage)
        {
            return GetCommonBox().InitializeBox(" ", message,
                null,
                null,
                MessageType.Info,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                true,
                ref suppressMessage);
        }

        public static CommonBoxResult ShowInfo(string title, string message, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                null,
                null,
                MessageType.Info,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }

        /// <summary>
        /// The Form-typed owner goes through the Form overload of InitializeBox, so the dialog is
        /// centred on that form instead of on the global owner.
        /// </summary>
        public static CommonBoxResult ShowInfo(string title, string message, Icon iconTaskbar, Form parent)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                null,
                null,
                MessageType.Info,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage,
                parent);
        }

        public static CommonBoxResult ShowInfo(string title, string message, Icon iconTaskbar, ref bool suppressMessage)
        {
            return GetCommonBox().InitializeBox(title, message,
                null,
                null,
                MessageType.Info,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                true,
                ref suppressMessage);
        }
        public static CommonBoxResult ShowInfo(string title, string message, CommonBoxButtons buttons, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                null,
                null,
                MessageType.Info,
                buttons,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }

        /// <summary>
        /// Uses the title and icon stored by ConfigureGlobalSettings. If that was never called,
        /// both are null, the caption ends up empty and the form keeps its own icon.
        /// </summary>
        public static CommonBoxResult ShowInfo(string message, CommonBoxButtons buttons)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(s_title, message,
                null,
                null,
                MessageType.Info,
                buttons,
                CommonBoxDefaultButton.Button1,
                s_icon,
                false,
                ref suppressMessage);
        }
        public static CommonBoxResult ShowInfo(string title, string message, CommonBoxButtons buttons, Icon iconTaskbar, ref bool suppressMessage)
        {
            return GetCommonBox().InitializeBox(title, message,
                null,
                null,
                MessageType.Info,
                buttons,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                true,
                ref suppressMessage);
        }
        public static CommonBoxResult ShowInfo(string title, string message,
            CommonBoxButtons buttons, CommonBoxDefaultButton defaultButton,
            Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                null,
                null,
                MessageType.Info,
                buttons,
                defaultButton,
                iconTaskbar,
                false,
                ref suppressMessage);
        }
        public static CommonBoxResult ShowInfo(string title, string message,
            CommonBoxButtons buttons, CommonBoxDefaultButton defaultButton,
            Icon iconTaskbar, ref bool suppressMessage)
        {
            return GetCommonBox().InitializeBox(title, message,
                null,
                null,
                MessageType.Info,
                buttons,
                defaultButton,
                iconTaskbar,
                true,
                ref suppressMessage);
        }

        public static CommonBoxResult ShowInfo(string message,
            CommonBoxButtons buttons, ref bool suppressMessage)
        {
            return GetCommonBox().InitializeBox(s_title, message,
                null,
                null,
                MessageType.Info,
                buttons,
                CommonBoxDefaultButton.Button1,
                s_icon,
                true,
                ref suppressMessage);
        }
        /// <summary>
        /// Error texts without an exception give one list row and one details paragraph per string.
        /// Because texts are present, the suppress row is hidden even though true is passed for
        /// showSuppressMessage.
        /// </summary>
        public static CommonBoxResult ShowInfo(string message,
            string[] errorTexts,
            CommonBoxButtons buttons, ref bool suppressMessage)
        {
            return GetCommonBox().InitializeBox(s_title, message,
                null,
                errorTexts,
                MessageType.Info,
                buttons,
                CommonBoxDefaultButton.Button1,
                s_icon,
                true,
                ref suppressMessage);
        }

        /// <summary>
        /// With an exception, the list and details are built from it and its InnerException chain,
        /// and the Details button is not hidden, so the context menu stays reachable.
        /// </summary>
        public static CommonBoxResult ShowInfo(string title, string message, Exception ex, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                ex,
                null,
                MessageType.Info,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }

        public static CommonBoxResult ShowInfo(string title, string message, string[] errorTexts, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                null,
                errorTexts,
                MessageType.Info,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }
        public static CommonBoxResult ShowInfo(string title, string message, Exception ex, CommonBoxButtons buttons,
            Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                ex,
                null,
                MessageType.Info,
                buttons,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }

        public static CommonBoxResult ShowInfo(string title, string message, string[] errorTexts, 
            CommonBoxButtons buttons, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                null,
                errorTexts,
                MessageType.Info,
                buttons,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }


        public static CommonBoxResult ShowInfo(string message,
            string[] errorTexts,
            CommonBoxButtons buttons)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(s_title, message,
                null,
                errorTexts,
                MessageType.Info,
                buttons,
                CommonBoxDefaultButton.Button1,
                s_icon,
                false,
               ref  suppressMessage);
        }

        public static CommonBoxResult ShowInfo(string title, string message, Exception ex, CommonBoxButtons buttons,
            CommonBoxDefaultButton defaultButton,
            Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                ex,
                null,
                MessageType.Info,
                buttons,
                defaultButton,
                iconTaskbar,
                false,
                ref suppressMessage);
        }

        public static CommonBoxResult ShowInfo(string title, string message, string[] errorTexts,
            CommonBoxButtons buttons, CommonBoxDefaultButton defaultButton,
            Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                null,
                errorTexts,
                MessageType.Info,
                buttons,
                defaultButton,
                iconTaskbar,
                false,
                ref suppressMessage);
        }

        /// <summary>
        /// Warning overloads mirror the ShowInfo set and differ only in MessageType.Warning. That
        /// type shows the exclamation image for OK alone and the warning question image for any
        /// other button set.
        /// </summary>
        public static CommonBoxResult ShowWarning(string message, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(" ", message,
                null,
                null,
                MessageType.Warning,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }

        public static CommonBoxResult ShowWarning(string message, Icon iconTaskbar, ref bool suppressMessage)
        {
            return GetCommonBox().InitializeBox(" ", message,
                null,
                null,
                MessageType.Warning,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                true,
                ref suppressMessage);
        }

        public static CommonBoxResult ShowWarning(string title, string message, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                null,
                null,
                MessageType.Warning,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }

        public static CommonBoxResult ShowWarning(string title, string message, Icon iconTaskbar, ref bool suppressMessage)
        {
            return GetCommonBox().InitializeBox(title, message,
                null,
                null,
                MessageType.Warning,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                true,
                ref suppressMessage);
        }
        public static CommonBoxResult ShowWarning(string title, string message, CommonBoxButtons buttons, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                null,
                null,
                MessageType.Warning,
                buttons,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }
        /// <summary>
        /// Same as the warning with buttons and icon, but the given form becomes the owner that the
        /// dialog is centred on.
        /// </summary>
        public static CommonBoxResult ShowWarning(string title, string message, CommonBoxButtons buttons,
            Icon iconTaskbar, Form parent)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                null,
                null,
                MessageType.Warning,
                buttons,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage,
                parent);
        }

        public static CommonBoxResult ShowWarning(string title, string message, CommonBoxButtons buttons, Icon iconTaskbar, ref bool suppressMessage)
        {
            return GetCommonBox().InitializeBox(title, message,
                null,
                null,
                MessageType.Warning,
                buttons,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                true,
                ref suppressMessage);
        }

        public static CommonBoxResult ShowWarning(string title, string message, CommonBoxButtons buttons,
            CommonBoxDefaultButton defaultButton, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                null,
                null,
                MessageType.Warning,
                buttons,
                defaultButton,
                iconTaskbar,
                false,
                ref suppressMessage);
        }
        public static CommonBoxResult ShowWarning(string title, string message, CommonBoxButtons buttons,
            CommonBoxDefaultButton defaultButton, Icon iconTaskbar, ref bool suppressMessage)
        {
            return GetCommonBox().InitializeBox(title, message,
                null,
                null,
                MessageType.Warning,
                buttons,
                defaultButton,
                iconTaskbar,
                true,
                ref suppressMessage);
        }

        public static CommonBoxResult ShowWarning(string title, string message, Exception ex, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                ex,
                null,
                MessageType.Warning,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }

        /// <summary>
        /// Exception details plus an explicit owner form; the button set is fixed to OK.
        /// </summary>
        public static CommonBoxResult ShowWarning(string title, string message, Exception ex, Icon iconTaskbar, Form parent)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                ex,
                null,
                MessageType.Warning,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage, parent);
        }
        public static CommonBoxResult ShowWarning(string title, string message, string[] errorTexts, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                null,
                errorTexts,
                MessageType.Warning,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }
        public static CommonBoxResult ShowWarning(string title, string message, Exception ex, CommonBoxButtons buttons,
            Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                ex,
                null,
                MessageType.Warning,
                buttons,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }

        public static CommonBoxResult ShowWarning(string title, string message, string[] errorTexts,
            CommonBoxButtons buttons, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                null,
                errorTexts,
                MessageType.Warning,
                buttons,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }


        /// <summary>
        /// Title and icon come from ConfigureGlobalSettings; the error texts fill the list and the
        /// details box.
        /// </summary>
        public static CommonBoxResult ShowWarning(string message,
            string[] errorTexts,
            CommonBoxButtons buttons)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(s_title, message,
                null,
                errorTexts,
                MessageType.Warning,
                buttons,
                CommonBoxDefaultButton.Button1,
                s_icon,
                false,
                ref suppressMessage);
        }

        public static CommonBoxResult ShowWarning(string title, string message, Exception ex, CommonBoxButtons buttons,
            CommonBoxDefaultButton defaultButton, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                ex,
                null,
                MessageType.Warning,
                buttons,
                defaultButton,
                iconTaskbar,
                false,
                ref suppressMessage);
        }

        public static CommonBoxResult ShowWarning(string title, string message, string[] errorTexts, 
            CommonBoxButtons buttons, CommonBoxDefaultButton defaultButton, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                null,
                errorTexts,
                MessageType.Warning,
                buttons,
                defaultButton,
                iconTaskbar,
                false,
                ref suppressMessage);
        }
        /// <summary>
        /// Critical overloads always show the error image, whatever the button set, since that case
        /// does not look at the buttons.
        /// </summary>
        public static CommonBoxResult ShowCritical(string message, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(" ", message,
                null,
                null,
                MessageType.Critical,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }
        public static CommonBoxResult ShowCritical(string message, Icon iconTaskbar, ref bool suppressMessage)
        {
            return GetCommonBox().InitializeBox(" ", message,
                null,
                null,
                MessageType.Critical,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                true,
                ref suppressMessage);
        }

        public static CommonBoxResult ShowCritical(string title, string message, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                null,
                null,
                MessageType.Critical,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }
        public static CommonBoxResult ShowCritical(string title, string message, Icon iconTaskbar, ref bool suppressMessage)
        {
            return GetCommonBox().InitializeBox(title, message,
                null,
                null,
                MessageType.Critical,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                true,
                ref suppressMessage);
        }

        public static CommonBoxResult ShowCritical(string title, string message, CommonBoxButtons buttons, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                null,
                null,
                MessageType.Critical,
                buttons,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }
        public static CommonBoxResult ShowCritical(string title, string message, CommonBoxButtons buttons, Icon iconTaskbar, ref bool suppressMessage)
        {
            return GetCommonBox().InitializeBox(title, message,
                null,
                null,
                MessageType.Critical,
                buttons,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                true,
                ref suppressMessage);
        }

        public static CommonBoxResult ShowCritical(string title, string message, CommonBoxButtons buttons,
            CommonBoxDefaultButton defaultButton, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                null,
                null,
                MessageType.Critical,
                buttons,
                defaultButton,
                iconTaskbar,
                false,
                ref suppressMessage);
        }
        public static CommonBoxResult ShowCritical(string title, string message, CommonBoxButtons buttons,
            CommonBoxDefaultButton defaultButton, Icon iconTaskbar, ref bool suppressMessage)
        {
            return GetCommonBox().InitializeBox(title, message,
                null,
                null,
                MessageType.Critical,
                buttons,
                defaultButton,
                iconTaskbar,
                true,
                ref suppressMessage);
        }

        public static CommonBoxResult ShowCritical(string title, string message, Exception ex, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                ex,
                null,
                MessageType.Critical,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }

        public static CommonBoxResult ShowCritical(string title, string message, string[] errorTexts, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                null,
                errorTexts,
                MessageType.Critical,
                CommonBoxButtons.OK,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }

        public static CommonBoxResult ShowCritical(string title, string message, Exception ex, CommonBoxButtons buttons,
            Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                ex,
                null,
                MessageType.Critical,
                buttons,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }
        public static CommonBoxResult ShowCritical(string title, string message, string[] errorTexts, 
            CommonBoxButtons buttons, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                null,
                errorTexts,
                MessageType.Critical,
                buttons,
                CommonBoxDefaultButton.Button1,
                iconTaskbar,
                false,
                ref suppressMessage);
        }

        /// <summary>
        /// Uses the global title and icon together with error texts.
        /// </summary>
        public static CommonBoxResult ShowCritical(string message, string[] errorTexts,
            CommonBoxButtons buttons)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(s_title, message,
                null,
                errorTexts,
                MessageType.Critical,
                buttons,
                CommonBoxDefaultButton.Button1,
                s_icon,
                false,
                ref suppressMessage);
        }

        public static CommonBoxResult ShowCritical(string title, string message, Exception exception, CommonBoxButtons buttons,
            CommonBoxDefaultButton defaultButton,
            Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                exception,
                null,
                MessageType.Critical,
                buttons,
                defaultButton,
                iconTaskbar,
                false,
                ref suppressMessage);
        }
        public static CommonBoxResult ShowCritical(string title, string message, string[] errorTexts, CommonBoxButtons buttons,
            CommonBoxDefaultButton defaultButton, Icon iconTaskbar)
        {
            bool suppressMessage = false;

            return GetCommonBox().InitializeBox(title, message,
                null,
                errorTexts,
                MessageType.Critical,
                buttons,
                defaultButton,
                iconTaskbar,
                false,
                ref suppressMessage);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Runs once from the constructor. It lays localized texts over the designer texts, gives
        /// the Details button a drop-down arrow image and prepares the two-column exception list.
        /// The copy item is looked up by its designer Name, "tsmiCopy", so renaming it there would
        /// break this lookup.
        /// </summary>
        protected void Initialize()
        {
            btnHelp.Text = Strings.Details;
            btnHelp.Image = CommonImageManager.Singleton.GetImage(CommonImages.DropDownArrow);
            mnuCopy.Text = Strings.CopyToClipbard;
            mnuShowDetails.Text = Strings.ShowDetails;
            lblExceptions.Text = Strings.Messages;
            cmnuDetailsCopy.Items["tsmiCopy"].Text = Strings.CopyToClipbard;
            InitializeExceptionsListView();
        }

        /// <summary>
        /// Overload without an owner. The null literal binds to the Form overload because Form
        /// converts to IWin32Window, and both routes end in the IWin32Window version.
        /// </summary>
        protected CommonBoxResult InitializeBox(
            string strTitle, string strMessage, Exception exception, String[] exceptionText,
            MessageType messageType, CommonBoxButtons buttons, CommonBoxDefaultButton defaultButton,
            Icon iconTaskbar, bool showSuppressMessage, ref bool suppressMessage)
        {
            return InitializeBox(strTitle, strMessage, exception, exceptionText,
               messageType, buttons, defaultButton, iconTaskbar, showSuppressMessage, ref suppressMessage, null);
        }
        /// <summary>
        /// The cast is what sends the call to the IWin32Window overload; without it the call would
        /// resolve back to this same Form overload and recurse.
        /// </summary>
        protected CommonBoxResult InitializeBox(
            string strTitle, string strMessage, Exception exception, String[] exceptionText,
            MessageType messageType, CommonBoxButtons buttons, CommonBoxDefaultButton defaultButton,
            Icon iconTaskbar, bool showSuppressMessage, ref bool suppressMessage, Form parent)
        {
            return InitializeBox(strTitle, strMessage, exception, exceptionText, 
                messageType, buttons, defaultButton, iconTaskbar, showSuppressMessage, ref suppressMessage, (IWin32Window)parent);
        }
        /// <summary>
        /// Configures every part of the box, shows it modally and returns the chosen result. The
        /// call blocks until the dialog closes, and any ref flag is updated only after that.
        /// </summary>
        protected CommonBoxResult InitializeBox(
            string strTitle, string strMessage, Exception exception, string[] exceptionText,
            MessageType messageType, CommonBoxButtons buttons, CommonBoxDefaultButton defaultButton,
            Icon iconTaskbar, bool showSuppressMessage, ref bool suppressMessage, IWin32Window parentWindow)
        {
            cbSuppress.Text = Strings.SuppressMessage;
            // The check box starts from the caller's flag, so a previously suppressed message
            // shows up already ticked.
            cbSuppress.Checked = suppressMessage;
            // Must be set before InitializeLayout, which reads it to decide whether to collapse
            // the suppress row.
            m_blnShowSuppress = showSuppressMessage;
           
            // An empty array counts as no details. For example, a null exception with new
            // string[0] takes this branch, which hides the details menu entry and the Details
            // button.
            if(exception == null && (exceptionText == null || exceptionText.Length == 0))
            {
                InitializeLayout(false);
                m_blnShowExceptionStatck = false;//hide the details button
                btnHelp.Visible = false;
            }
            else
            {
                // Cleared before InitializeLayout(true) so that the suppress row collapses
                // whenever details exist.
                m_blnShowSuppress = false;//dont allow suppression message if still showing messages
                InitializeLayout(true);
                m_blnShowExceptionStatck = true;
                // The panel starts collapsed on Load, so the menu entry initially offers to show
                // details.
                mnuShowDetails.Text = Strings.ShowDetails;
                //clear the listview of any previous messages
                lvwExceptions.Items.Clear();
                // Any failure while reading exception data is swallowed, so the dialog still
                // opens, possibly with only some of the rows filled.
                try
                {
                    // An exception takes precedence; error texts passed alongside it are ignored.
                    if(exception != null)
                    {
                        FillListView(exception);
                        FillDetailedExceptions(exception, true);
                    }
                    else if(exceptionText != null)
                    {
                        FillListView(exceptionText);
                        FillDetailedExceptions(exceptionText);
                    }
                }
                catch(Exception){}
            }

            // The label is used only to show an image, so its text is cleared.
            lblImage.Text = string.Empty;

            // Critical always uses the error image. Info and Warning pick a question variant
            // unless the button set is OK alone; for example, Warning with YesNo shows
            // QuestionWarning, and Info with OK shows ExclamationInfo.
            switch(messageType)
            {
                case MessageType.Critical:
                    lblImage.Image = CommonImageManager.Singleton.GetImage(CommonImages.Error, 2);
                    break;
                case MessageType.Info:
                    if(buttons == CommonBoxButtons.OK)
                    {
                        lblImage.Image = CommonImageManager.Singleton.GetImage(CommonImages.ExclamationInfo, 2);
                    }
                    else
                    {
                        lblImage.Image = CommonImageManager.Singleton.GetImage(CommonImages.Question, 2);
                    }
                    break;
                case MessageType.Warning:
                    if(buttons == CommonBoxButtons.OK)
                    {
                        lblImage.Image = CommonImageManager.Singleton.GetImage(CommonImages.Exclamation, 2);
                    }
                    else
                    {
                        lblImage.Image = CommonImageManager.Singleton.GetImage(CommonImages.QuestionWarning, 2);
                    }
                    break;
            }

            // Caption of the dialog; message-only overloads pass a single space here.
            Text = strTitle;

            rtxtMessage.Text = strMessage;

            // Stored for CopyToClipboard, which turns it into the header of the copied text.
            ShowedMessageType = messageType;

            InitializeButtons(buttons, defaultButton);
           
            // icon in taskbar
            if(iconTaskbar != null)
            {
                // The taskbar icon is only replaced when one is given; otherwise the form keeps
                // its current icon.
                Icon = iconTaskbar;
            }
            // Owner resolution order: the explicit argument, then the global owner from
            // ConfigureGlobalSettings, then a newly created AutoOwnerWindow.
            if (parentWindow == null)
                parentWindow = CommonBox.s_parent;
            if (parentWindow == null)
            {
                parentWindow = new QuateTo.Controls.Classes.AutoOwnerWindow();
                // A zero handle means the AutoOwnerWindow is not usable, so the dialog is shown
                // without an owner and centred on the screen.
                if (parentWindow.Handle == IntPtr.Zero)
                    parentWindow = null;
            }
            // The chosen StartPosition is read again by CommonBox_Load, which recentres the form
            // after fitting its size.
            if(parentWindow != null)
            {
                this.StartPosition = FormStartPosition.CenterParent;                
                // ShowDialog blocks until a button handler or the close box ends the dialog;
                // everything below runs after the user has answered.
                ShowDialog(parentWindow);
            }
            else
            {                
                this.StartPosition = FormStartPosition.CenterScreen;
                ShowDialog();    
            }

            if(showSuppressMessage)
            {
                // The check box state is written back only for callers that asked for the option.
                suppressMessage = cbSuppress.Checked;
            }
                        
            // restore focus
            if(hWndFocus != IntPtr.Zero) User32.SetFocus(hWndFocus);

            // Holds the value set by the last button handler and CommitBox, or None if no button
            // ended the dialog.
            return m_enumCommonBoxResult;

        }

        /// <summary>
        /// Shows the details menu entry only when details exist. Collapses the suppress row to zero
        /// height when suppression is off, so it must run after m_blnShowSuppress has its final
        /// value.
        /// </summary>
        protected void InitializeLayout(bool showDetails)
        {
            mnuShowDetails.Visible = showDetails;
            //we have to hide it regardless the exceptions panel is hidden or not
            if (!m_blnShowSuppress) pnlSuppressMessage.Height = 0;
        }

        /// <summary>
        /// Lays out the visible buttons right-aligned against btnButton3's designer position with a
        /// 4-pixel gap, tags each with its SResult and sets AcceptButton and CancelButton for Enter
        /// and Escape.
        /// </summary>
        private void InitializeButtons(CommonBoxButtons buttons,
            CommonBoxDefaultButton defaultButton)
        {
            // Kept for CommitBox, which needs the layout to interpret a button position.
            m_enumCommonBoxButtons = buttons;
            m_enumCommonBoxDefaultButtons = defaultButton;

            // Both are reset first so that a button assigned earlier cannot remain attached to
            // Enter or Escape in a layout that does not set it.
            this.AcceptButton = null;
            this.CancelButton = null;

            switch(buttons)
            {
                // keep and delete
                case CommonBoxButtons.DeleteKeep:
                    btnButton1.Visible = true;
                    btnButton2.Visible = true;
                    btnButton3.Visible = false;
                    // Button2 takes the rightmost slot, and button1 sits one button width plus 4
                    // pixels to its left.
                    btnButton2.Left = btnButton3.Left;
                    btnButton1.Left = btnButton2.Left - btnButton2.Width - 4;

                    btnButton1.Text = Strings.Keep;
                    // The Tag pair is what the click handler reads: the WinForms DialogResult plus
                    // the box's own result.
                    btnButton1.Tag = new SResult(DialogResult.Yes, CommonBoxResult.Keep);
                    btnButton2.Text = Strings.Delete;
                    btnButton2.Tag = new SResult(DialogResult.No, CommonBoxResult.Delete);

                    // adjust width of buttons if necessary
                    SizeF sizeF = this.CreateGraphics().MeasureString(btnButton1.Text, btnButton1.Font);
                    // Only button1's text is measured, with 20 pixels of padding. For example, a
                    // text 90 pixels wide on a 75-pixel button gives iDif = 90 + 20 - 75 = 35, so
                    // both buttons grow by 35.
                    int iDif = (int)sizeF.Width + 20 - btnButton1.Width;
                    if(iDif > 0)
                    {
                        // Button2 moves left and grows by iDif, so its right edge stays put.
                        // Button1 moves twice as far, so the 4-pixel gap to the widened button2 is
                        // kept.
                        btnButton1.Left -= 2 * iDif;
                        btnButton2.Left -= iDif;
                        btnButton1.Width += iDif;
                        btnButton2.Width += iDif;
                    }

                    // we allow Cancel with the Delete button...
                    CancelButton = btnButton2;

                    // Any default other than Button2 falls back to button1, Keep.
                    if(defaultButton == CommonBoxDefaultButton.Button1)
                    {
                        AcceptButton = btnButton1;
                    }
                    else if(defaultButton == CommonBoxDefaultButton.Button2)
                    {
                        AcceptButton = btnButton2;
                    }
                    else
                    {
                        AcceptButton = btnButton1;
                    }

                    break;

                // 3 buttons: keep or delete or cancel
                case CommonBoxButtons.DeleteKeepCancel:
                    btnButton1.Visible = true;
                    btnButton2.Visible = true;
                    btnButton3.Visible = true;
                    // All three buttons sit in a row ending at button3's slot, each a width plus 4
                    // pixels left of its neighbour.
                    btnButton2.Left = btnButton3.Left - btnButton3.Width - 4;
                    btnButton1.Left = btnButton2.Left - btnButton2.Width - 4;

                    btnButton1.Text = Strings.Keep;
                    btnButton1.Tag = new SResult(DialogResult.Yes, CommonBoxResult.Keep);
                    btnButton2.Text = Strings.Delete;
                    btnButton2.Tag = new SResult(DialogResult.No, CommonBoxResult.Delete);
                    btnButton3.Text = Strings.Cancel;
                    // In this layout Cancel carries DialogResult.No together with
                    // CommonBoxResult.Cancel.
                    btnButton3.Tag = new SResult(DialogResult.No, CommonBoxResult.Cancel);

                    // adjust width of buttons if necessary
                    SizeF sizeF2 = this.CreateGraphics().MeasureString(btnButton1.Text, btnButton1.Font);
                    // Same widening as above, measured on button1's text only and applied to all
                    // three buttons. They shift left by one, two and three times iDif from right
                    // to left, which keeps both the right edge and the gaps.
                    int iDif2 = (int)sizeF2.Width + 20 - btnButton1.Width;
                    if(iDif2 > 0)
                    {
                        btnButton1.Left -= 3 * iDif2;
                        btnButton2.Left -= 2 * iDif2;
                        btnButton3.Left -= iDif2;
                        btnButton1.Width += iDif2;
                        btnButton2.Width += iDif2;
                        btnButton3.Width += iDif2;
                    }

                    // There is no default branch, so a default outside Button1 to Button3 leaves
                    // AcceptButton null and nothing is preselected.
                    switch(defaultButton)
                    {
                        case CommonBoxDefaultButton.Button1:
                            AcceptButton = btnButton1;
                            break;
                        case CommonBoxDefaultButton.Button2:
                            AcceptButton = btnButton2;
                            break;
                        case CommonBoxDefaultButton.Button3:
                            AcceptButton = btnButton3;
                            break;
                    }
                    // Escape answers with Cancel, the rightmost button.
                    CancelButton = btnButton3;

                    break;
                // This layout does not widen its buttons; texts keep the designer widths.
                case CommonBoxButtons.AbortRetryIgnore:
                    btnButton1.Visible = true;
                    btnButton2.Visible = true;
                    btnButton3.Visible = true;
                    btnButton2.Left = btnButton3.Left - btnButton3.Width - 4;
                    btnButton1.Left = btnButton2.Left - btnButton2.Width - 4;

                    btnButton1.Text = Strings.Abort;
                    btnButton1.Tag = new SResult(DialogResult.Abort, CommonBoxResult.Abort);
                    btnButton2.Text = Strings.Retry;
                    btnButton2.Tag = new SResult(DialogResult.Retry, CommonBoxResult.Retry);
                    btnButton3.Text = Strings.Ignore;
                    btnButton3.Tag = new SResult(DialogResult.Ignore, CommonBoxResult.Ignore);

                    switch(defaultButton)
                    {
                        case CommonBoxDefaultButton.Button1:
                            AcceptButton = btnButton1;
                            break;
                        case CommonBoxDefaultButton.Button2:
                            AcceptButton = btnButton2;
                            break;
                        case CommonBoxDefaultButton.Button3:
                            AcceptButton = btnButton3;
                            break;
                    }
                    // Escape triggers Abort, the leftmost button, rather than the rightmost one.
                    CancelButton = btnButton1;

                    break;
                case CommonBoxButtons.OK:
                    btnButton1.Visible = true;
                    btnButton2.Visible = false;
                    btnButton3.Visible = false;
                    // A lone OK takes the rightmost slot and answers both Enter and Escape.
                    btnButton1.Left = btnButton3.Left;
                    
                    btnButton1.Text = Strings.OK;
                    btnButton1.Tag = new SResult(DialogResult.OK, CommonBoxResult.OK);
                    AcceptButton = btnButton1;
                    CancelButton = btnButton1;

					break;
                case CommonBoxButtons.OKCancel:
                    btnButton1.Visible = true;
                    btnButton2.Visible = false;
                    btnButton3.Visible = true;
                    // Button2 stays hidden, so OK and Cancel are the first and third buttons, with
                    // OK placed one of its own widths plus 4 pixels left of Cancel.
                    btnButton1.Left = btnButton3.Left - btnButton1.Width - 4;
                    
                    btnButton1.Text = Strings.OK;
                    btnButton1.Tag = new SResult(DialogResult.OK, CommonBoxResult.OK);
                    btnButton3.Text = Strings.Cancel;
                    btnButton3.Tag = new SResult(DialogResult.Cancel, CommonBoxResult.Cancel);
                    CancelButton = btnButton3;

					if(defaultButton == CommonBoxDefaultButton.Button1)
					{
						AcceptButton = btnButton1;
					}
					else if(defaultButton == CommonBoxDefaultButton.Button2)
					{
						// Button2 as default means the second visible button, which here is
						// Cancel.
						AcceptButton = btnButton3;
					}
					else
					{
						AcceptButton = btnButton1;
					}

					break;

				case CommonBoxButtons.RetryCancel:
					btnButton1.Visible = true;
					btnButton2.Visible = false;
					btnButton3.Visible = true;
					// Retry sits left of Cancel, spaced by button3's width plus 4 pixels.
					btnButton1.Left = btnButton3.Left - btnButton3.Width - 4;

					btnButton1.Text = Strings.Retry;
					btnButton1.Tag = new SResult(DialogResult.Retry, CommonBoxResult.Retry);
					btnButton3.Text = Strings.Cancel;
					btnButton3.Tag = new SResult(DialogResult.Cancel, CommonBoxResult.Cancel);
					CancelButton = btnButton3;

					if(defaultButton == CommonBoxDefaultButton.Button1)
					{
						AcceptButton = btnButton1;
					}
					else if(defaultButton == CommonBoxDefaultButton.Button2)
					{
						// As with OKCancel, Button2 as default selects the second visible button,
						// Cancel.
						AcceptButton = btnButton3;
					}
					else
					{
						AcceptButton = btnButton1;
					}
					break;

				case CommonBoxButtons.YesNo:
                    btnButton1.Visible = true;
					btnButton2.Visible = true;
					btnButton3.Visible = false;
					// Yes and No use the two right-hand slots, and Escape maps to No.
					btnButton2.Left = btnButton3.Left;
					btnButton1.Left = btnButton2.Left - btnButton2.Width - 4;

					btnButton1.Text = Strings.Yes;
					btnButton1.Tag = new SResult(DialogResult.Yes, CommonBoxResult.Yes);
					btnButton2.Text = Strings.No;
					btnButton2.Tag = new SResult(DialogResult.No, CommonBoxResult.No);
					CancelButton = btnButton2;

					if(defaultButton == CommonBoxDefaultButton.Button1)
					{
						AcceptButton = btnButton1;
					}
					else if(defaultButton == CommonBoxDefaultButton.Button2)
					{
						AcceptButton = btnButton2;
					}
					else
					{
						// Any default other than Button2 falls back to Yes.
						AcceptButton = btnButton1;
					}
					break;

				case CommonBoxButtons.YesNoCancel:
					btnButton1.Visible = true;
					btnButton2.Visible = true;
					btnButton3.Visible = true;
					// Three buttons in a row; no widening is done for this layout.
					btnButton2.Left = btnButton3.Left - btnButton3.Width - 4;
					btnButton1.Left = btnButton2.Left - btnButton2.Width - 4;

					btnButton1.Text = Strings.Yes;
					btnButton1.Tag = new SResult(DialogResult.Yes, CommonBoxResult.Yes);
					btnButton2.Text = Strings.No;
					btnButton2.Tag = new SResult(DialogResult.No, CommonBoxResult.No);
					btnButton3.Text = Strings.Cancel;
					btnButton3.Tag = new SResult(DialogResult.Cancel, CommonBoxResult.Cancel);
					CancelButton = btnButton3;

					switch(defaultButton)
					{
						case CommonBoxDefaultButton.Button1:
							AcceptButton = btnButton1;
							break;
						case CommonBoxDefaultButton.Button2:
							AcceptButton = btnButton2;
							break;
						case CommonBoxDefaultButton.Button3:
							AcceptButton = btnButton3;
							break;
					}
					break;
			}

			// Selecting the default button gives it the initial keyboard focus. When no
			// AcceptButton was set, focus is left alone.
			if(AcceptButton != null)
			{
                ((Button)AcceptButton).Select();
			}
		}

		/// <summary>
		/// Two 100-pixel columns, source and message, for exception rows. ResizeListView resizes
		/// them only while exactly these two columns exist.
		/// </summary>
		private void InitializeExceptionsListView()
		{
			lvwExceptions.Items.Clear();
			lvwExceptions.Columns.Clear();
			lvwExceptions.Columns.Add(Strings.Source, 100, HorizontalAlignment.Left);
			lvwExceptions.Columns.Add(Strings.Message, 100, HorizontalAlignment.Left);
		}

		/// <summary>
		/// Maps a button position to a result for the current layout and closes the form, which
		/// ends ShowDialog. The DeleteKeep layouts have no case here, so the value the click
		/// handler took from the button's Tag stands. In AbortRetryIgnore and YesNoCancel, a
		/// position outside 1 to 3 also keeps that value.
		/// </summary>
		private void CommitBox(int button)
		{
			switch(m_enumCommonBoxButtons)
			{
				case CommonBoxButtons.AbortRetryIgnore:
					switch(button)
					{
						case 1:
							m_enumCommonBoxResult = CommonBoxResult.Abort;
							break;
						case 2:
							m_enumCommonBoxResult = CommonBoxResult.Retry;
							break;
						case 3:
							m_enumCommonBoxResult = CommonBoxResult.Ignore;
							break;
					}
					break;

				case CommonBoxButtons.OK:
					// A lone OK always yields OK, whichever position reports the click.
					m_enumCommonBoxResult = CommonBoxResult.OK;
					break;

				case CommonBoxButtons.OKCancel:
					// Any position other than 1 counts as Cancel; only buttons 1 and 3 are visible
					// in this layout.
					if(button == 1)
					{
						m_enumCommonBoxResult = CommonBoxResult.OK;
					}
					else
					{
						m_enumCommonBoxResult = CommonBoxResult.Cancel;
					}
					break;

				case CommonBoxButtons.RetryCancel:
					if(button == 1)
					{
						m_enumCommonBoxResult = CommonBoxResult.Retry;
					}
					else
					{
						m_enumCommonBoxResult = CommonBoxResult.Cancel;
					}
					break;

				case CommonBoxButtons.YesNo:
					if(button == 1)
					{
						m_enumCommonBoxResult = CommonBoxResult.Yes;
					}
					else
					{
						m_enumCommonBoxResult = CommonBoxResult.No;
					}
					break;

				case CommonBoxButtons.YesNoCancel:
					switch(button)
					{
						case 1:
							m_enumCommonBoxResult = CommonBoxResult.Yes;
							break;
						case 2:
							m_enumCommonBoxResult = CommonBoxResult.No;
							break;
						case 3:
							m_enumCommonBoxResult = CommonBoxResult.Cancel;
							break;
					}
					break;
			}

			// Closing the modal form returns control to the ShowDialog call in InitializeBox.
			Close();
		}

        #region ListView-Funktionality

       
		/// <summary>
		/// Adds one row per exception, outermost first, by recursing down InnerException. For
		/// example, an exception wrapping one inner exception gives two rows.
		/// </summary>
		private void FillListView(Exception ex)
		{
			
			if(ex != null)
			{
				ListViewItem item = CreateListItem(ex);
				lvwExceptions.Items.Add(item);

				if(ex.InnerException != null)
				{
				    FillListView(ex.InnerException);	
				}
			}
		}

		/// <summary>
		/// Replaces the two-column setup with one auto-sized, header-less column and one row per
		/// string, keeping the string in Tag. With only one column, ResizeListView leaves the list
		/// untouched.
		/// </summary>
		private void FillListView(string[] errorTexts)
		{
			lvwExceptions.Items.Clear();
			lvwExceptions.Columns.Clear();
			// A width of -1 makes the ListView size the column to its longest item.
			lvwExceptions.Columns.Add(Strings.Source, -1, HorizontalAlignment.Left);//-1 autosize to number of chars
            lvwExceptions.HeaderStyle = ColumnHeaderStyle.None;//hide

			for(int i = 0; i < errorTexts.Length; i++)
			{
				ListViewItem item = new ListViewItem(errorTexts[i]);
				lvwExceptions.Items.Add(item);
				item.Tag = errorTexts[i];
			}
		}

		/// <summary>
		/// Clears the box only on the outermost call, then appends each level. The recursion stops
		/// at a null InnerException or at one whose Message is null.
		/// </summary>
		private void FillDetailedExceptions(Exception ex, bool firstlevel)
		{
			if(firstlevel)
			{
				rtbExcDetails.Clear();
			}

			if(ex != null)
			{
				AddExceptionDetailMsg(ex);

				if(ex.InnerException != null && ex.InnerException.Message != null)
				{
					FillDetailedExceptions(ex.InnerException, false);
				}
			}
		}
		/// <summary>
		/// Clears the box and appends each string as its own paragraph, so three strings give three
		/// blocks separated by blank lines.
		/// </summary>
		private void FillDetailedExceptions(string[] errorTexts)
		{			                    
            rtbExcDetails.Clear();
          
            for(int i = 0; i < errorTexts.Length; i++)
			{
                AddExceptionDetailMsg(errorTexts[i]);
			}
		}

        /// <summary>
        /// Joins entries with a blank line, and the first entry goes in without a separator. For
        /// example, "a" then "b" gives "a\n\nb".
        /// </summary>
        private void AddExceptionDetailMsg(string Msg)
        {
            if(rtbExcDetails.Text.Length > 0)
            {
                rtbExcDetails.Text += "\n\n" + Msg;
            }
            else
            {
                rtbExcDetails.Text = Msg;
            }
        }

		/// <summary>
		/// Writes a bold source heading only when the source differs from the previous one, then
		/// the message as an indented dash line. For example, sources A, A, B with messages x, y, z
		/// give "A\n - x\n - y\n\nB\n - z", with A and B in bold.
		/// </summary>
		private void AddExceptionDetailMsg(Exception ex)
		{
            if(ex != null)
			{
				if(rtbExcDetails.Text.Length > 0)
				{
					if(m_Source != ex.Source)
					{
						// The SelectionFont set before each insertion styles the text inserted
						// right after it: bold for the heading, regular for the message.
						rtbExcDetails.SelectionFont = new Font(rtbExcDetails.Font.FontFamily.Name, rtbExcDetails.Font.Size, FontStyle.Bold);
						rtbExcDetails.SelectedText += "\n\n" + ex.Source;
					}

					rtbExcDetails.SelectionFont = new Font(rtbExcDetails.Font.FontFamily.Name, rtbExcDetails.Font.Size);
					rtbExcDetails.SelectedText = "\n - " + ex.Message;
				}
				else
				{
					if(m_Source != ex.Source)
					{
						rtbExcDetails.SelectionFont = new Font(rtbExcDetails.Font.FontFamily.Name, rtbExcDetails.Font.Size, FontStyle.Bold);

						// For an empty box with a null source, the previously remembered source,
						// if any, is printed as the heading instead.
						if(ex.Source == null)
						{
							if(m_Source != null)
							{
							    rtbExcDetails.SelectedText = m_Source;
							}	
						}
						else
						{
							rtbExcDetails.SelectedText = ex.Source;
						}
					}

                    rtbExcDetails.SelectionFont = new Font(rtbExcDetails.Font.FontFamily.Name, rtbExcDetails.Font.Size);
					rtbExcDetails.SelectedText = "\n - " + ex.Message;
				}

				// Remembered for the next call, including null, so the heading logic compares
				// against the source last written.
				m_Source = ex.Source;
			}
		}

		/// <summary>
		/// The first column shows Source, or empty when it is null, and the second shows Message;
		/// the exception itself is kept in Tag. A null exception yields an empty single-cell row.
		/// </summary>
		private ListViewItem CreateListItem(Exception ex)
		{
			ListViewItem item;

			if(ex != null)
			{
				if(ex.Source == null)
				{
					item = new ListViewItem(string.Empty);
				}
				else
				{
					item = new ListViewItem(ex.Source);
				}

				item.SubItems.Add(ex.Message);
				item.Tag = ex;
			}
			else
			{
				item = new ListViewItem(string.Empty);
			}
			
		    return item;
		}


		/// <summary>
		/// Splits the client width one third to two thirds with integer division. For example, 600
		/// gives 200 and 400, and 601 gives 200 and 400 as well.
		/// </summary>
		private void ResizeListView()
		{
			if(lvwExceptions.Columns.Count == 2)
			{
				lvwExceptions.Columns[0].Width = lvwExceptions.ClientSize.Width / 3;
				lvwExceptions.Columns[1].Width = lvwExceptions.ClientSize.Width * 2 / 3;
			}
        }
     

        # endregion

		//**************************************************************************************************
        protected void ChangeView()
        {
            // Layout is suspended so that the size changes made by ShowExceptionsPanel and the
            // menu text update take effect in one layout pass.
            this.SuspendLayout();

            // inverse!
            ShowExceptionsPanel = !this.expanded;

            // показать или скрыть
            if(expanded)
            {
                // expanded already holds the new state here, so the menu entry offers the opposite
                // action.
                mnuShowDetails.Text = Strings.HideDetails;
            }
            else
            {
                mnuShowDetails.Text = Strings.ShowDetails;
            }

            this.ResumeLayout();
        }
        #endregion
        //*********************************************************************************************************
		#region Properties
        bool expanded = true;

        /// <summary>
        /// Message type of the current box, set by InitializeBox and read by CopyToClipboard for
        /// its header.
        /// </summary>
        private MessageType ShowedMessageType { get; set; }

        /// <summary>
        /// Get or sets a value to show or hide the Exception Panel
        /// </summary>
        protected bool ShowExceptionsPanel
        {
            get { return expanded; }
            // Only acts on an actual change. Collapsing pins both the minimum and the maximum
            // height to the height without the panel, so the user can only resize horizontally.
            // Expanding lifts the maximum again and restores the panel at its last height.
            set
            {
                if(value != expanded)//we want toggle it
                {
                    expanded = value;
                    if (value)
                    {
                        // The maximum is lifted first so that the form is allowed to grow again.
                        MaximumSize = new Size(int.MaxValue, int.MaxValue);  
                        // The new minimum keeps room for at least the default panel height below
                        // the current content.
                        MinimumSize = new Size(this.MinimumSize.Width, this.Height + DefaultExceptionsHeight);
                        // For example, with a collapsed height of 200, a default of 150 and a
                        // previous panel height of 220, the minimum of 350 grows the form to 350,
                        // and adding 220 - 150 = 70 gives 420, which is 200 + 220.
                        this.Height += prevExceptionHeight - DefaultExceptionsHeight;
                    }
                    else
                    {
                        // For example, a form 420 high with a 220-pixel panel records 220 and pins
                        // both limits to 200.
                        prevExceptionHeight = pnlExceptions.Height;
                        MinimumSize = new Size(this.MinimumSize.Width, this.Height - pnlExceptions.Height);
                        this.MaximumSize = new Size(int.MaxValue, this.Height - pnlExceptions.Height);
                    }                  
                }
            }
        }
		


		#endregion
        #region Methods
        /// <summary>
        /// Copy the contents of the <code>CommonBox</code> to the clipboard
        /// </summary>
        protected void CopyToClipboard()
        {
            // Each block becomes a header line, the text and a blank line. Lone \n characters are
            // swapped for the platform newline before copying.
            string fmt = "{0}\n{1}\n\n";                                  
            StringBuilder builder = new StringBuilder();
            string msgHeader = string.Empty;

            switch(ShowedMessageType)
            {
                case MessageType.Info:
                    msgHeader = Strings.MessageTypeInfo;
                    break;
                case MessageType.Warning:
                    msgHeader = Strings.MessageTypeWarning;
                    break;
             
                case MessageType.Critical:
                    msgHeader = Strings.MessageTypeError;
                    break;
            }
            // The localized type name is inserted into the Strings.TypeMessage template to form
            // the first line.
            msgHeader = string.Format(Strings.TypeMessage, msgHeader);

            builder.Append(string.Format(fmt, msgHeader, rtxtMessage.Text));//we dont have any header
            
            // Details are appended only when the box was built with an exception or error texts.
            if(m_blnShowExceptionStatck)
            {                
                builder.Append(string.Format(fmt, Strings.DetailedMessage, rtbExcDetails.Text));
            }

            //NOTE: RichTextBox uses only the '\n'
            //copy with the special formatting based on the local
            Clipboard.SetData(DataFormats.Text, 
                builder.ToString().Replace("\n", Environment.NewLine));            
        }
		#endregion
        #region UIMessageTypes
        /// <summary>
        /// Pairs the WinForms DialogResult with the box's own result. InitializeButtons stores one
        /// in each visible button's Tag, and the click handlers read it back.
        /// </summary>
        private struct SResult
		{
			public DialogResult dialog;
			public CommonBoxResult box;

			public SResult(DialogResult dlgResult, CommonBoxResult boxResult)
			{
				dialog = dlgResult;
				box = boxResult;
			}
		}
        /// <summary>
        /// Selects the image and the clipboard header; each public overload family passes one
        /// value.
        /// </summary>
        protected enum MessageType
		{
			Info,
			Warning,
			Critical
        }
        #endregion
        #region EventHandlers
        /// <summary>
        /// Reads the pair from Tag, which InitializeButtons set for every visible button, before
        /// CommitBox may override the result by position and closes the form.
        /// </summary>
        private void btnButton1_Click(object sender, EventArgs e)
		{
			m_enumCommonBoxResult = ((SResult)btnButton1.Tag).box;
			DialogResult = ((SResult)btnButton1.Tag).dialog;
			CommitBox(1);
		}
		private void btnButton2_Click(object sender, EventArgs e)
		{
			m_enumCommonBoxResult = ((SResult)btnButton2.Tag).box;
			DialogResult = ((SResult)btnButton2.Tag).dialog;
			CommitBox(2);
		}
		private void btnButton3_Click(object sender, EventArgs e)
		{
			m_enumCommonBoxResult = ((SResult)btnButton3.Tag).box;
			DialogResult = ((SResult)btnButton3.Tag).dialog;
			CommitBox(3);
		}

		/// <summary>
		/// Opens the Details menu just below the button, aligned with its left edge.
		/// </summary>
		private void btnHelp_Click(object sender, EventArgs e)
		{
			cmnuHelp.Show(btnHelp, new Point(0, btnHelp.Height)); 
		}

		private void CommonBox_Resize(object sender, EventArgs e)
		{
			// Keeps the message label at least as wide as the table, minus the gap between the
			// label's and the panel's Left values and a 10-pixel margin. For example, 600 - (70 -
			// 3) - 10 = 523; the current height is kept.
			rtxtMessage.MinimumSize = new Size(tblLayout.Width - (rtxtMessage.Left - pnlMessage.Left) - 10, rtxtMessage.Height);
			ResizeListView();
		}

		private void mnuCopy_Click(object sender, EventArgs e)
		{
			CopyToClipboard();
		}

		private void mnuShowDetails_Click(object sender, EventArgs e)
		{
            ChangeView();
		}

		private void CommonBox_Load(object sender, EventArgs e)
		{
            // The table had auto-sized to its content, so the client area is fitted to it first.
            // The table then stops auto-sizing and, now anchored to the bottom too, follows the
            // form's height.
            this.ClientSize = tblLayout.Size;     
            tblLayout.Anchor |= AnchorStyles.Bottom;      
            tblLayout.AutoSize = false;
            // expanded starts as true, so this collapses the details panel and pins the height.
            // prevExceptionHeight is then reset, so the first expand restores the designer height.
            ShowExceptionsPanel = false;
            prevExceptionHeight = DefaultExceptionsHeight;

            // Recentres for the size fitted above, using the mode that InitializeBox chose before
            // calling ShowDialog.
            if(StartPosition == FormStartPosition.CenterParent)
                CenterToParent();
            else 
                CenterToScreen();

		}

		private void cmnuDetailsCopy_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Copies the selected details text, or the whole box when nothing is selected,
			// converting lone \n to the platform newline.
			if(e.ClickedItem.Name == "tsmiCopy")
			{
				if(rtbExcDetails.SelectedText.Length > 0)
					Clipboard.SetData(DataFormats.Text, rtbExcDetails.SelectedText.Replace("\n", Environment.NewLine));
				else
					Clipboard.SetData(DataFormats.Text, rtbExcDetails.Text.Replace("\n", Environment.NewLine));
			}
		}
		#endregion


	}
}
