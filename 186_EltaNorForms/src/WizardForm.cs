using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EltaNor.Common;
using System.Drawing;
using EltaNor.Forms.Resources;
using QuateTo.Controls;
using EltaNor.Controls;
using QuateTo.ObjectModel;

namespace EltaNor.Forms
{
	/// <summary>
	/// Класс формы "Помощник".
	/// </summary>
	public class WizardForm : Form 
	{
		/// <summary>
		/// Контекст приложения.
		/// </summary>
		private IApplicationContext context;

		/// <summary>
		/// Страницы помощника.
		/// </summary>
		private List<IWizardPage> pages;

		/// <summary>
		/// Признаки того, что страница уже активировалась.
		/// </summary>
		private List<bool> pagesActivation;

		/// <summary>
		/// Текущая страница.
		/// </summary>
		private IWizardPage currentPage;

		/// <summary>
		/// Индекс начальной страницы.
		/// </summary>
		private int startPage;

		/// <summary>
		/// Флаг ошибки.
		/// </summary>
		private Error error;

		private bool fakeMode;
		private bool startImmediately;
		private bool closeWizard;
		private bool captionVisible;
		private bool captionImageVisible;
		private bool logoVisible;

		/// <summary>
		/// Сохраненное состояние кнопок.
		/// </summary>
		private WizardButtonsState buttonsState;

		private bool supressButtonFocus;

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

		/// <summary>
		/// Создает форму "Помощник".
		/// </summary>
		/// <param name="appContext">Контекст приложения.</param>
		public WizardForm(IApplicationContext appContext)
		{
			// The context is optional: without it the dialog has no owner window and page errors
			// that ask for a message box are shown as the error flag instead.
			context = appContext;
			Initialize();
		}

		/// <summary>
		/// Создает форму "Помощник".
		/// </summary>
		public WizardForm()
		{
			Initialize();
		}

		/// <summary>
		/// Инициализация формы.
		/// </summary>
		private void Initialize()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Button captions come from resources here, after the designer values are loaded, so
			// they override whatever the designer set.
			ApplyResources();

			error = new Error(this);
			// Inside the right edge, vertically centred, so the flag sits on the button face
			// itself rather than past the form border.
			error.Alignment = ErrorAlignment.VCenter | ErrorAlignment.Right | ErrorAlignment.Inner;

			pages = new List<IWizardPage>();
			pagesActivation = new List<bool>();
			currentPage = null;
			fakeMode = false;
			// The defaults below are set before the Show* setters run, because those setters only
			// shift controls when the value actually changes.
			closeWizard = true;
			captionVisible = true;
			captionImageVisible = true;
			logoVisible = true;
			startImmediately = false;

			// Turning the caption image off moves both caption labels left by the picture width;
			// the designer layout assumes the picture is visible.
			ShowCaptionImage = false;
			pictureLogo.Image = ImageManager.Singleton.GetImage(SpecialImages.Logotype);
			// The logo is loaded first and then hidden, which widens both caption labels by the
			// logo width; setting ShowLogo to true shrinks them again.
			ShowLogo = false;
			supressButtonFocus = false;
		}

		/// <summary>
		/// Освобождает используемые ресурсы.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (IWizardPage page in pages)
				{
					// The page on screen is a child of panelPage, so the form's own disposal
					// already reaches it; disposing it here as well is skipped.
					if (page != ActivePage)
						page.Dispose();
				}

				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


        /// <summary>
        /// Контекст приложения, используется для получения контекстной справки.
        /// </summary>
        public IApplicationContext ApplicationContext
        {
            set { context = value; }
        }

        /// <summary>
        /// Показать заголовок.
        /// </summary>
        public bool ShowCaption
        {
            get { return captionVisible; }
            set
            {
                // Each toggle shifts controls by a fixed amount, so the guard stops a repeated
                // assignment from moving them twice.
                if (captionVisible != value)
                {
                    captionVisible = value;
                    panelCaption.Visible = value;
                    if (value)
                    {
                        // The whole form grows by the caption height and the page panel moves down
                        // the same amount, so the page area keeps its size.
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

        /// <summary>
        /// Показать изображение заголовка.
        /// </summary>
        public bool ShowCaptionImage
        {
            get { return captionImageVisible; }
            set
            {
                if (captionImageVisible != value)
                {
                    captionImageVisible = value;
                    pictureCaption.Visible = value;
                    if (value)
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

        /// <summary>
        /// Показать логотип.
        /// </summary>
        public bool ShowLogo
        {
            get { return logoVisible; }
            set
            {
                if (logoVisible != value)
                {
                    logoVisible = value;
                    pictureLogo.Visible = value;
                    if (value)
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

        /// <summary>
        /// Изображение в заголовке.
        /// </summary>
        public Image CaptionImage
        {
            get { return pictureCaption.Image; }
            set { pictureCaption.Image = value; }
        }

        /// <summary>
        /// Заголовок формы.
        /// </summary>
        public string Caption
        {
            get { return labelCaptionMain.Text; }
            set { labelCaptionMain.Text = value; }
        }

        /// <summary>
        /// Возвращает или устанавливает признак нефункционального режима формы.
        /// Если значение установлено в true, то можно переходить по страницам,
        /// независимо от состояния WizardPage. Данное состояние предназначено
        /// для вывода формы "Помощник" в качестве справки.
        /// </summary>
        public bool FakeMode
        {
            get { return fakeMode; }
            set { fakeMode = value; }
        }

        /// <summary>
        /// Надпись на кнопке "Готово".
        /// </summary>
        public string FinishButtonCaption
        {
            get { return buttonFinish.Text; }
            set { buttonFinish.Text = value; }
        }

        /// <summary>
        /// Закрывать помощник после нажатия кнопки "Готово".
        /// </summary>
        public bool CloseOnFinish
        {
            get { return closeWizard; }
            set { closeWizard = value; }
        }

        /// <summary>
        /// Признак того что при нажатии кнопки "Готово" переходит на последнюю
        /// страницу, а не заканчивает работу помощника.
        /// </summary>
        public bool FinishToLastPage { get; set; }

        /// <summary>
        /// Активная страница.
        /// </summary>
        public IWizardPage ActivePage
        {
            get { return currentPage; }
        }

        /// <summary>
        /// Закрывать помощник при нажатии Esc.
        /// </summary>
        public bool CancelWithEscape
        {
            get { return CancelButton != null; }
            // The form's CancelButton answers Esc; clearing it leaves Esc without effect while the
            // button itself still works.
            set { CancelButton = value ? buttonCancel : null; }
        }

        /// <summary>
        /// Разрешить или запретить доступность кнопки "Закрыть".
        /// </summary>
        public bool CancelButtonEnabled
        {
            get { return buttonCancel.Enabled; }
            set { buttonCancel.Enabled = value; }
        }

        /// <summary>
        /// Завершить работу помощника немедленно.
        /// Сначала загружается страница помощника, затем, если доступна
        /// кнопка "Готово", работа помощника завершается.
        /// </summary>
        public bool StartImmediately
        {
            get { return startImmediately; }
            set { startImmediately = value; }
        }

        /// <summary>
        /// Индекс страницы, с которой стартовать.
        /// </summary>
        public int StartPage
        {
            set { startPage = value; }
        }

        /// <summary>
        /// Индекс, означающий переход на соседнюю по порядку страницу.
        /// </summary>
        public const int DefaultOrderPageIndex = -1;

        /// <summary>
        /// Конечная страница.
        /// </summary>
        public const int EndPageIndex = -2;

        /// <summary>
        /// Всегда изменять размер всех страниц.
        /// По умолчанию размер показываемой страницы изменяется на размер
        /// панели страниц.
        /// </summary>
        public bool SizeAllPages { get; set; }

        /// <summary>
        /// Запретить установку фокуса на кнопку "Далее" или "Готово" после
        /// загрузки страницы.
        /// </summary>
        public bool SupressButtonFocus
        {
            get { return supressButtonFocus; }
            set { supressButtonFocus = value; }
        }

        /// <summary>
        /// Страница по индексу.
        /// </summary>
        public IWizardPage this[int index]
        {
            // Out-of-range indexes give null instead of throwing.
            get { if (index >= 0 && index < pages.Count) return pages[index]; else return null; }
        }

        /// <summary>
        /// Проверяет, содержится ли страницы в помощнике.
        /// </summary>
        /// <param name="page">Страница для проверки.</param>
        /// <returns>true, если страница содержится.</returns>
        public bool ContainsPage(IWizardPage page)
        {
            return pages.Contains(page);
        }

        /// <summary>
        /// Добавляет новую страницу для помощника.
        /// </summary>
        /// <param name="page">Новая страница.</param>
        public void AddPage(IWizardPage page)
        {
            if (page == null)
                throw new ArgumentNullException("page");
            // Pages are placed into panelPage as controls, so anything that is not a Control is
            // rejected here.
            if (!(page is Control))
                throw new InvalidOperationException("Page must be inherited from Control class.");

            ((Control)page).Location = new Point(0, 0);
            pages.Add(page);
            // pagesActivation runs parallel to pages: every insert or removal must touch both
            // lists at the same index, or first-activation flags drift to other pages.
            pagesActivation.Add(false);
        }

        /// <summary>
        /// Вставляет новую страницу в помощник.
        /// </summary>
        /// <param name="index">Положение новой страницы.</param>
        /// <param name="page">Новая страницы.</param>
        public void InsertPage(int index, IWizardPage page)
        {
            if (page == null)
                throw new ArgumentNullException("page");
            if (!(page is Control))
                throw new InvalidOperationException("Page must be inherited from Control class.");

            // An index outside 0..Count is ignored quietly; Count itself appends the page at the
            // end.
            if (index < 0 || index > pages.Count)
                return;

            ((Control)page).Location = new Point(0, 0);
            pages.Insert(index, page);
            pagesActivation.Insert(index, false);
        }

        /// <summary>
        /// Вставляет новую страницу в помощник.
        /// </summary>
        /// <param name="page">Новая страница.</param>
        /// <param name="before">Страница, перед которой вставить новую. Если значение null,
        /// новая страница добавляется в конец.</param>
        public void InsertPage(IWizardPage page, IWizardPage before)
        {
            if (page == null)
                throw new ArgumentNullException("page");
            if (!(page is Control))
                throw new InvalidOperationException("Page must be inherited from Control class.");

            if (before != null && !ContainsPage(before))
                throw new ArgumentException("Before page does not exist in the wizard.");

            int index = before != null ? pages.IndexOf(before) : pages.Count;
            ((Control) page).Location = new Point(0, 0);
            pages.Insert(index, page);
            pagesActivation.Insert(index, false);
        }

        /// <summary>
        /// "Удаляет" страницу из помощника.
        /// </summary>
        /// <param name="page">Удаляемая страница.</param>
        /// <remarks>Не вызывает уничтожение страницы, необходимо следить за этим самостоятельно.</remarks>
        public void RemovePage(IWizardPage page)
        {
            if (page == null)
                return;

            int index = pages.IndexOf(page);
            if (index < 0)
                return;

            // The flag is removed by index before the page, because the index is looked up from
            // the page.
            pagesActivation.RemoveAt(index);
            pages.Remove(page);
        }

        /// <summary>
        /// "Удаляет" страницу из помощника.
        /// </summary>
        /// <param name="index">Индекс "удаляемой" страницы.</param>
        public void RemovePage(int index)
        {
            if (index < 0 || index >= pages.Count)
                return;
            pages.RemoveAt(index);
            pagesActivation.RemoveAt(index);
        }

        /// <summary>
        /// "Удаляет" все страницы из помощника.
        /// </summary>
        public void RemovePages()
        {
            pages.Clear();
            pagesActivation.Clear();
        }

        /// <summary>
        /// Устанавливает свойства компонентов в зависимости от локализации.
        /// </summary>
        public void ApplyResources()
        {
            buttonHelp.Text			= Strings.BUTTON_TEXT_HELP;
            buttonPrevious.Text		= Strings.Button_Previous;
            buttonNext.Text			= Strings.Button_Next;
            buttonCancel.Text		= Strings.BUTTON_TEXT_CANCEL;
            buttonFinish.Text		= Strings.Button_Finish;

            // Before the first page is shown there is no page caption to reapply, so the labels
            // keep their current text.
            if (currentPage != null)
            {
                labelCaptionMain.Text = currentPage.Caption;
                labelCaptionSmall.Text = currentPage.Description;
            }
        }

        /// <summary>
        /// Выполняет для каждой страницы указанное действие.
        /// </summary>
        public void RunForEach(object parameter)
        {
            foreach (IWizardPage page in pages)
                page.ForEachAction(parameter, page == currentPage);
        }

        /// <summary>
        /// Запускает помощник.
        /// </summary>
        public bool Run(bool showWizard)
        {
            // An empty wizard is never shown and reports failure.
            if (pages.Count == 0)
                return false;

            int maxHeight = 0;
            int maxWidth = 0;

            //Найдем максимальные высоту и ширину среди всех страниц
            foreach (Control page in pages)
            {
                
                if (maxHeight < page.Height)
                    maxHeight = page.Height;
                if (maxWidth < page.Width)
                    maxWidth = page.Width;

                
            }


            // Example: a largest page of 500x400 on a 480x360 panel gives diff 40 in height and 20
            // in width; the form, panel, caption labels and right-hand buttons all move or grow by
            // these amounts.
            int diffHeight = maxHeight - panelPage.Height;
            int diffWidth = maxWidth - panelPage.Width;
            this.Height += diffHeight;
            this.Width += diffWidth;
            panelPage.Height += diffHeight;
            panelPage.Width += diffWidth;
            if (SizeAllPages)
            {
                foreach (Control page in pages)
                {
                    // One pixel less than the panel in each direction, so the page fits inside it.
                    page.Height = panelPage.Height - 1;
                    page.Width = panelPage.Width - 1;
                }
            }
            labelCaptionMain.Width += diffWidth;
            labelCaptionSmall.Width += diffWidth;
            pictureLogo.Left += diffWidth;

            // With a single page Back and Next make no sense, so they are hidden; in fake mode
            // they stay so the user can still step through.
            if (pages.Count == 1 && !fakeMode)
            {
                buttonPrevious.Visible = false;
                buttonNext.Visible = false;
            }
            else
            {
                buttonPrevious.Left += diffWidth;
                buttonNext.Left += diffWidth;
            }
            // The Help button on the left keeps its place.
            buttonCancel.Left += diffWidth;
            buttonFinish.Left += diffWidth;

            if (showWizard)
            {
                // Modal; the application's main window owns the dialog when a context is set.
                DialogResult result = ShowDialog(context != null ? context.MainWindow : null);
                OnClosingWizard(result);
                // Only an OK result (set in Finish) counts as success; Cancel, Esc or closing the
                // window return false.
                return result == DialogResult.OK;
            }
            else
                return true;
        }

        /// <summary>
        /// Устанавливает текущую доступность кнопок.
        /// </summary>
        /// <param name="restore">false - сохранить состояние кнопок и запретить их,
        /// true - диалоговое окно закончило работу, восстановить состояние кнопок.</param>
        public void RestoreButtonsEnabled(bool restore)
        {
            if (restore)
            {
                // Restoring without a prior save does nothing, and the saved state is dropped
                // after use so a second restore cannot repeat it.
                if (buttonsState != null)
                {
                    buttonPrevious.Enabled = buttonsState.Previous;
                    buttonNext.Enabled = buttonsState.Next;
                    buttonFinish.Enabled = buttonsState.Finish;
                    buttonCancel.Enabled = buttonsState.Cancel;
                    buttonsState = null;
                }
            }
            else
            {
                // Saving twice without a restore overwrites the first snapshot with the already
                // disabled buttons.
                if (buttonsState == null)
                    buttonsState = new WizardButtonsState();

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
        /// Вызывается после закрытия помощника.
        /// </summary>
        /// <param name="result">Результат работы диалога.</param>
        protected virtual void OnClosingWizard(DialogResult result)
        {
        }

        /// <summary>
        /// Показать страницу по индексу.
        /// </summary>
        /// <param name="index">Индекс необходимой страницы.</param>
        private void ShowPage(int index)
        {
            // EndPageIndex is let through the range check and mapped to the last page further
            // down.
            if (index != EndPageIndex)
            {
                if (index < 0 || index >= pages.Count)
                    return;
            }

            object pageData = null;
            if (currentPage != null)
            {
                // Moving to EndPageIndex or to a higher index counts as going forward. If the
                // current page refuses to leave, nothing changes and it stays on screen.
                if (OnDeactivatePage(index == EndPageIndex || pages.IndexOf(currentPage) < index, null, out pageData))
                {
                    currentPage = null;
                    // Only one page lives in the panel at a time; the old one is removed before
                    // the new one is added.
                    panelPage.Controls.Clear();
                }
                else
                    return;
            }
            //Если конечная страница, то эта страница - последняя в очереди.
            if (index == EndPageIndex)
                index = pages.Count - 1;

            IWizardPage page = pages[index];
            // The first argument is true only on the page's first activation since it was added;
            // pageData is whatever the page being left handed over.
            page.Activate(!pagesActivation[index], pageData);
            pagesActivation[index] = true;

            //
            // показать заголовок страницы
            //
            if (!string.IsNullOrEmpty(page.Caption))
                labelCaptionMain.Text = page.Caption;
            // The main caption keeps its previous text when the page has none, but the description
            // is always replaced, even by an empty one.
            labelCaptionSmall.Text = page.Description;

            //
            // показать кнопку Справка, если есть
            //
            buttonHelp.Visible = page.ShowHelpButton;

            //
            // доступности кнопок
            buttonPrevious.Enabled = index != 0;
            int nextPage = page.NextPage;
            // Next is disabled on the last page or when the page declares itself the end, except
            // in fake mode where every page can be stepped through.
            if ((index == pages.Count - 1 || nextPage == EndPageIndex) && !fakeMode)
            {
                buttonNext.Enabled = false;
            }
            else
            {
                if (!buttonNext.Enabled)
                    buttonNext.Enabled = true;
            }
            buttonFinish.Enabled = page.ShowFinishButton;

            //
            // поместить и показать страницу
            panelPage.Controls.Add(page as Control);
            currentPage = page;

            //
            // установить кнопки по умолчанию (Далее->Готово)
            AcceptButton = buttonNext.Enabled ? buttonNext :
                           (buttonFinish.Enabled ? (IButtonControl)buttonFinish : null);
            // Only one button may show the default border: Next if it is enabled, otherwise
            // Finish.
            buttonHelp.NotifyDefault(false);
            buttonPrevious.NotifyDefault(false);
            buttonNext.NotifyDefault(buttonNext.Enabled);
            buttonFinish.NotifyDefault(!buttonNext.Enabled && buttonFinish.Enabled);
            if (supressButtonFocus)
                (page as Control).Focus();
            if (buttonNext.Enabled && !supressButtonFocus)
                buttonNext.Focus();
            else
            {
                if (buttonFinish.Enabled)
                {
                    if (!supressButtonFocus)
                        buttonFinish.Focus();
                    // StartImmediately finishes only when the first page that loads has Finish
                    // enabled; the flag is cleared below either way, so it applies once.
                    if (StartImmediately)
                        Finish();
                }
            }

            //
            // сбросить признак сразу отправиться на последний шаг
            StartImmediately = false;
        }

        /// <summary>
        /// Обработчик события, который возникает при первом выводе помощника на экран.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Pages are shown only once the form is on screen, so activation and focus happen on
            // visible controls. startPage defaults to 0.
            ShowPage(startPage);
        }

        /// <summary>
        /// Вызывается при переходе на другую страницу.
        /// </summary>
        /// <param name="advance">Направление перехода.</param>
        /// <param name="button">Кнопка, нажатием которой вызван переход.</param>
        /// <param name="pageData">Данные для следующей страницы.</param>
        /// <returns>true, если переход разрешен.</returns>
        private bool OnDeactivatePage(bool advance, Control button, out object pageData)
        {
            // Any earlier error flag is cleared before each attempt to leave a page.
            error.Set(null, null);

            // In fake mode the flag always sits on Next; otherwise, with no button given, the
            // direction picks Next or Previous.
            if (fakeMode)
                button = buttonNext;
            else
            if (button == null)
                button = (advance ? buttonNext : buttonPrevious);

            if (!currentPage.Deactivate(advance, out pageData))
            {
                string errorText = currentPage.ErrorText;
                if (!string.IsNullOrEmpty(errorText))
                {
                    // A message box is used only when a context exists and the page asks for it;
                    // otherwise the text is flagged beside the button.
                    if (context != null && currentPage.ErrorInBox)
                        context.Messages.Warning(errorText);
                    else
                        error.Set(button, errorText);
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Обработка нажатия кнопки "Закрыть".
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cancel already closes the dialog through its DialogResult; when the wizard is the
            // application's main window (shown by Application.Run, not as a dialog) the whole
            // application exits as well.
            if (!Modal)//Если помощник является главным окном приложения
            {
                System.Windows.Forms.Application.Exit();//аккуратно закрывает все окна и завершает работу программы
            }
        }

        /// <summary>
        /// Обработка нажатия кнопки "Справка".
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            if (currentPage != null)
                currentPage.OnHelp();
        }

        /// <summary>
        /// Обработка нажатия кнопки "Назад".
        /// </summary>
        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            error.Set(null, null);
            if (currentPage != null)
            {
                // A negative PreviousPage or NextPage means go to the neighbouring page in list
                // order; otherwise it is an explicit page index.
                if (currentPage.PreviousPage < 0)
                    ShowPage(pages.IndexOf(currentPage) - 1);
                else
                    ShowPage(currentPage.PreviousPage);
            }
        }

        /// <summary>
        /// Обработка нажатия кнопки "Далее".
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            error.Set(null, null);
            if (currentPage != null)
            {
                if (fakeMode)
                {
                    // In fake mode Next acts like Finish.
                    buttonFinish_Click(sender, e);
                    return;
                }
                if (currentPage.NextPage < 0)
                    ShowPage(pages.IndexOf(currentPage) + 1);
                else
                    ShowPage(currentPage.NextPage);
            }
        }

        /// <summary>
        /// Обработка нажатия кнопки "Готово".
        /// </summary>
        private void buttonFinish_Click(object sender, EventArgs e)
        {
            // With FinishToLastPage set and a page other than the last on screen, Finish jumps to
            // the last page instead of ending the wizard.
            if (FinishToLastPage && pages.IndexOf(currentPage) < pages.Count - 1)
            {
                ShowPage(EndPageIndex);
                return;
            }

            Finish();
        }

        /// <summary>
        /// Завершает работу помощника.
        /// </summary>
        private void Finish()
        {
            // The result is reset first so that a refused deactivation leaves the dialog open
            // instead of closing with a stale result.
            DialogResult = DialogResult.None;
            object pageData = null;
            if (OnDeactivatePage(true, buttonFinish, out pageData))
            {
                if (!fakeMode)
                    buttonPrevious.Enabled = false;
                // With CloseOnFinish off a modal form gets no result, so it stays open until
                // closed some other way.
                if (closeWizard || !Modal)
                    DialogResult = DialogResult.OK;
                if (closeWizard)
                    Close();
            }
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardForm));
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonPrevious = new System.Windows.Forms.Button();
            this.panelCaption = new System.Windows.Forms.Panel();
            this.pictureLogo = new System.Windows.Forms.PictureBox();
            this.labelTopDelimiter = new System.Windows.Forms.Label();
            this.labelCaptionSmall = new System.Windows.Forms.Label();
            this.pictureCaption = new System.Windows.Forms.PictureBox();
            this.labelCaptionMain = new System.Windows.Forms.Label();
            this.panelPage = new System.Windows.Forms.Panel();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonFinish = new System.Windows.Forms.Button();
            this.labelBottomDelimiter = new System.Windows.Forms.Label();
            this.panelButtons = new System.Windows.Forms.Panel();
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
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonPrevious
            // 
            resources.ApplyResources(this.buttonPrevious, "buttonPrevious");
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.UseVisualStyleBackColor = true;
            this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
            // 
            // panelCaption
            // 
            this.panelCaption.BackColor = System.Drawing.SystemColors.Window;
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
            this.labelTopDelimiter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelTopDelimiter, "labelTopDelimiter");
            this.labelTopDelimiter.Name = "labelTopDelimiter";
            // 
            // labelCaptionSmall
            // 
            this.labelCaptionSmall.ForeColor = System.Drawing.Color.Black;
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
            this.labelCaptionMain.ForeColor = System.Drawing.Color.Black;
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
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonFinish
            // 
            resources.ApplyResources(this.buttonFinish, "buttonFinish");
            this.buttonFinish.Name = "buttonFinish";
            this.buttonFinish.UseVisualStyleBackColor = true;
            this.buttonFinish.Click += new System.EventHandler(this.buttonFinish_Click);
            // 
            // labelBottomDelimiter
            // 
            this.labelBottomDelimiter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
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
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelPage);
            this.Controls.Add(this.panelCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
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

	}

    /// <summary>
    /// Аргументы метода события, предшествующего моменту попытки покинуть страницу.
    /// </summary>
    public class PageDeactivatingEventArgs : System.ComponentModel.CancelEventArgs
    {
        /// <summary>
        /// Возвращает признак продвижения вперед по имеющимся в конкретном помощнике страницам
        /// (true - вперед, false - назад).
        /// </summary>
        public bool Advancing { get; private set; }

        /// <summary>
        /// Свойство для передачи данных страницы, которые будут получены при входе
        /// в следующую страницу.
        /// </summary>
        public object NextPageData { get; set; }

        /// <summary>
        /// Создает новый объект.
        /// </summary>
        public PageDeactivatingEventArgs(bool advancing)
        {
            Advancing = advancing;
        }
    }

    /// <summary>
    /// Класс для хранения состояния кнопок "Помощника".
    /// </summary>
    class WizardButtonsState
    {
        public bool Previous = false;
        public bool Next     = false;
        public bool Finish   = false;
        public bool Cancel   = false;
    }

    /// <summary>
    /// Класс используется внутри помощника для индикации ошибок пользователю.
    /// </summary>
    class Error : ContainerControl
    {
        /// <summary>
        /// Объект, используемый для индикации ошибок.
        /// </summary>
        private ErrorProvider provider;

        /// <summary>
        /// Расположение флага ошибки относительно компонента.
        /// </summary>
        private ErrorAlignment align;

        /// <summary>
        /// Смещение флага ошибки от границы компонента.
        /// </summary>
        private int offset;

        /// <summary>
        /// Компонент, флаг ошибки которого установлен.
        /// </summary>
        private Control curControl;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="parent">Родитель флага ошибки (форма).</param>
        public Error(Control parent)
        {
            // The flag is an invisible 1x1 control on the form; the ErrorProvider draws its icon
            // next to this control, and it is moved to the target button.
            this.Parent = parent;
            Visible    = false;
            Size       = new Size(1, 1);

            provider = new ErrorProvider(this);
            provider.SetIconAlignment(this, ErrorIconAlignment.TopRight);

            curControl = null;
            align      = ErrorAlignment.VCenter | ErrorAlignment.Right | ErrorAlignment.Outer;
            offset     = 2;
        }

        /// <summary>
        /// Запрещает отрисовку.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Расположение флага ошибки относительно компонента.
        /// </summary>
        public ErrorAlignment Alignment
        {
            get { return align; }
            set { align = value; DoAlignment(); }
        }

        /// <summary>
        /// Смещение флага ошибки от границы компонента.
        /// </summary>
        public int Offset
        {
            get { return offset; }
            set { offset = value; DoAlignment(); }
        }

        /// <summary>
        /// Установить ошибку.
        /// </summary>
        /// <param name="control">Компонент, на котором должен установиться флаг ошибки.</param>
        /// <param name="text">Текст ошибки.</param>
        public void Set(Control control, string text)
        {
            curControl = control;

            // A null control or empty text clears the flag and hides it.
            if (control == null || text == null || text.Length == 0)
            {
                provider.SetError(this, "");
                Visible = false;
                return;
            }

            provider.SetError(this, text);
            Visible = true;
            DoAlignment();
        }

        /// <summary>
        /// Расчитывает положение флажка с ошибкой.
        /// </summary>
        private void DoAlignment()
        {
            if (curControl == null)
                return;

            // вычислить координаты, в области родителя флага, в которых он должен
            // быть расположен
            Point location = new Point();
            // Inner places the icon inside the control's edge, Outer outside it; with neither Left
            // nor Right it is centred horizontally, and the same holds vertically.
            if ((align & ErrorAlignment.Left) == ErrorAlignment.Left)
                location.X = (align & ErrorAlignment.Inner) == ErrorAlignment.Inner
                                ? curControl.Left + offset
                                : curControl.Left - offset - provider.Icon.Width;
            else
                if ((align & ErrorAlignment.Right) == ErrorAlignment.Right)
                    location.X = (align & ErrorAlignment.Inner) == ErrorAlignment.Inner
                                    ? curControl.Right - offset - provider.Icon.Width
                                    : curControl.Right + offset;
                else
                    location.X = curControl.Left + curControl.Width/2 - provider.Icon.Width/2;
            if ((align & ErrorAlignment.Top) == ErrorAlignment.Top)
                location.Y = (align & ErrorAlignment.Inner) == ErrorAlignment.Inner
                                ? curControl.Top + offset
                                : curControl.Top - offset - provider.Icon.Height;
            else
                if ((align & ErrorAlignment.Bottom) == ErrorAlignment.Bottom)
                    location.Y = (align & ErrorAlignment.Inner) == ErrorAlignment.Inner
                                    ? curControl.Bottom - offset - provider.Icon.Height
                                    : curControl.Bottom + offset;
                else
                    location.Y = curControl.Top + curControl.Height/2 - provider.Icon.Height/2;

            // рассчитать координаты в экранных координатах
            Point p1 = Parent.PointToScreen(new Point(0, 0));
            // The computed point is relative to the target's parent, so it is shifted by the
            // offset between that parent and the flag's parent on screen; example: a button inside
            // a panel 10 px from the form's left gains 10 in X.
            Point p2 = curControl.Parent.PointToScreen(new Point(0, 0));
            location.X += (p2.X - p1.X); location.Y += (p2.Y - p1.Y);

            Location = location;
        }
    }
}
