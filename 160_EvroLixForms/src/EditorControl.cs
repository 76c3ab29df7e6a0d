using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EvroLix.Forms.Resources;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Forms;
using QuateTo.Controls;
namespace EvroLix.Forms
{
    /// <summary>
    /// Implements IEditorPage for easier editor usage
    /// </summary>
    public class EditorControl : UserControl, IEditorPage
    {
        readonly Queue<ErrorProvider> _emptyErrors = new Queue<ErrorProvider>();
        readonly List<ErrorProvider> _activeErrors = new List<ErrorProvider>();

        /// <summary>
        /// For VS Designer
        /// </summary>
        public EditorControl()
        {
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        /// <summary>
        /// Initialize runs before the combo boxes are reset and before field events are hooked, so
        /// controls it creates are covered by both steps.
        /// </summary>
        protected EditorControl(IApplicationConnection connection) : this()
        {
            Connection = connection;
            Initialize();

            // initialize combo boxes -- for avoid event handling from beginning of work 
            try
            {
                // Setting SelectedIndex would raise SelectedIndexChanged. While SkipUpdating is
                // true, OnValueFieldChanged ignores such changes, so the page does not start
                // dirty.
                SkipUpdating = true;
                foreach (var combo in this.GetControls<ComboBox>()) combo.SelectedIndex =
                    combo.Items.Count > 0 ? 0 : -1;
            }
            finally
            {
                SkipUpdating = false;
            }
            // sink to fields changed event
            SinkFieldChangedEvents();
        }

        /// <summary>
        /// Protected access to IApplicationConnection instance
        /// </summary>
        protected IApplicationConnection Connection { get; set; }
        /// <summary>
        /// Indicates that Controls data binding is in progress
        /// </summary>
        protected bool SkipUpdating { get; set; }

        #region IEditorPage Members

        /// <summary>
        /// Gets localized editor Page caption
        /// </summary>
        public string Caption { get { return PageCaption; } }

        /// <summary>
        /// Indicates that control has some unsaved data changes
        /// </summary>
        public bool IsDirty { get; protected set; }

        /// <summary>
        /// Indictes that control accepts no user input
        /// </summary>
        public bool ReadOnly { get { return !this.Enabled; } set { this.Enabled = !value; OnReadOnlyChanged(); UpdateContent(); } }

        /// <summary>
        /// Gets help context for editor use. Implemented via simple delegation <see cref="HelpContext"/> property
        /// </summary>
        public HelpIDs HelpId { get { return HelpContext; } }

        /// <summary>
        /// Editor that hosts this control
        /// </summary>
        public IEditor Editor { get; internal set; }

        /// <summary>
        /// Activates control and loads/updates its content. 
        /// <seealso cref="UpdateContent"/>
        /// </summary>
        public void Activate()
        {
            UpdateContent();
        }

        /// <summary>
        /// Validate data entered by user for valid. Used by kernel before data saving. 
        /// <seealso cref="ValidateContent"/>
        /// </summary>
        /// <returns>True if data have been validated, otherwise false</returns>
        public bool ValidateData()
        {
            // Old error marks are removed before validating, so only errors added by this
            // ValidateContent call are counted.
            ClearActiveErrors();
            var valid = ValidateContent();
            // Both checks must pass. ValidateContent can return true yet still mark a field
            // through AddError, and the data is still invalid.
            return valid && ErrorsCount == 0;
        }

        /// <summary>
        /// Saves data content into internal edited object model
        /// </summary>
        public void Save()
        {
            // IsDirty stays true when the full save fails, so the unsaved state is kept.
            if (SaveContent(true)) IsDirty = false;
        }

        /// <summary>
        /// Clears content of editor controls
        /// </summary>
        public virtual void Clear()
        {
            // since content changed
            ClearActiveErrors();
            // skip update events while changing content
            try
            {
                SkipUpdating = true; 
                // ClearContent resets controls, which raises their change events. SkipUpdating
                // keeps those events from saving content or marking the page dirty.
                ClearContent();
            }
            finally { SkipUpdating = false; }

            // since content changed
            IsDirty = false;
        }

        /// <summary>
        /// Notifies editor about external change of its Object property
        /// </summary>
        /// <param name="property">Property name as string that was changed</param>
        /// <param name="value">Property value</param>
        public void OnObjectPropertyChanged(string property, object value)
        {
            PropertyChangedExternal(property, value);
        }

        /// <summary>
        /// Fires when editor displaying data have been modified first time
        /// </summary>
        public event EventHandler<EventArgs> GotDirty;

        /// <summary>
        /// Fires when editor displaying data was modified
        /// </summary>
        public event EventHandler<EventArgs> Modified;

        #endregion

        #region Validation Support

        protected int ErrorsCount { get { return _activeErrors.Count; } }

        /// <summary>
        /// Addes ErrorProvider run-time visual control on for with error is handling for specified control
        /// </summary>
        /// <param name="ctrl">Control to get error handling on the form</param>
        protected void AddError(Control ctrl)
        {
            // Providers are reused from _emptyErrors when the extension can take one from there,
            // so repeated validations need not keep creating new ones.
            _activeErrors.Add(ctrl.AddErrorProvider(_emptyErrors));
        }

        /// <summary>
        /// Addes ErrorProvider run-time visual control on for with error is handling for specified control
        /// </summary>
        /// <param name="ctrl">Control to set error</param>
        /// <param name="error">Error text</param>
        protected void AddError(Control ctrl, string error)
        {
            _activeErrors.Add(ctrl.AddErrorProvider(_emptyErrors, error));
        }


        /// <summary>
        /// Clears active ErrorProvider visual errors
        /// </summary>
        protected void ClearActiveErrors()
        {
            foreach (var item in _activeErrors)
            {
                // Each provider is cleared and returned to the pool rather than disposed, so the
                // next AddError can reuse it.
                item.Clear();
                _emptyErrors.Enqueue(item);
            }

            _activeErrors.Clear();
            // Custom errors are cleared only after the pooled providers, and on every call path,
            // including from Clear and ValidateData.
            ClearCustomErrors();
        }

        #endregion

        #region Protected properties and methods

        /// <summary>
        /// Notifies about any data change in editor control. Raises events <see cref="GotDirty"/> and <see cref="Modified"/>
        /// </summary>
        private void FireGotDirty()
        {
            // Modified fires on every change, but GotDirty fires only on the first change after
            // the page was last clean.
            FireModified();

            if (!IsDirty)
            {
                IsDirty = true;
                if (GotDirty != null) GotDirty(this, EventArgs.Empty);
            }
        }

        private void FireModified()
        {
            if (Modified != null) Modified(this, EventArgs.Empty);
        }

        /// <summary>
        /// Selects a combobox item based on its internal value
        /// </summary>
        /// <typeparam name="T">Type of internal value</typeparam>
        /// <param name="combo">combobox to select</param>
        /// <param name="value">value to select</param>
        protected void SelectComboItem<T>(ComboBox combo, T value)
        {
            // Equals is called on the item's value, so a null value stored in an item would throw
            // here.
            this.SelectComboItem(combo, value, (a, b) => a.Equals(b));
        }

        /// <summary>
        /// Selects a combobox item based on its internal value
        /// </summary>
        /// <typeparam name="T">Type of internal value</typeparam>
        /// <param name="combo">combobox to select</param>
        /// <param name="value">value to select</param>
        /// <param name="comparer">Comparer function to determine if two values are equal</param>
        protected void SelectComboItem<T>(ComboBox combo, T value, Func<T, T, bool> comparer)
        {
            // Every item must be a NodeItem<T>. Cast throws on any other item type.
            var found = combo.Items.Cast<NodeItem<T>>().FirstOrDefault(item => comparer(item.Value, value));
            if (found == null && combo.Items.Count > 0)
                found = combo.Items.Cast<NodeItem<T>>().First();
            combo.SelectedItem = found;
        }

        /// <summary>
        /// Gets selected value of a combobox
        /// </summary>
        /// <typeparam name="T">Type of internal value</typeparam>
        /// <param name="combo">comboboc to select a value</param>
        /// <param name="defaultValue">Default value used if nothing was selected</param>
        protected T GetComboSelection<T>(ComboBox combo, T defaultValue = default(T))
        {
            // Returns defaultValue when nothing is selected and also when the selected item is not
            // a NodeItem<T>.
            var item = combo.SelectedItem as NodeItem<T>;
            if (item != null) return item.Value;
            return defaultValue;
        }

        #endregion

        #region EditorControl Protected API

        protected virtual void OnReadOnlyChanged() { }

        /// <summary>
        /// Sink to TextChanges, Changed event of some standard controls and call on them OnValueFieldChanged. 
        /// If you use nontandard controls for data changing, you must overrides this method and sink these
        /// controls to OnValueFieldChanged event
        /// </summary>
        protected virtual void SinkFieldChangedEvents()
        {
            // Handlers are attached once, from the constructor. Controls added later are not
            // hooked unless an override hooks them.
            foreach (var ctrl in this.GetControls<Control>())
            {
                if (ctrl is TextBoxBase) ctrl.TextChanged += OnValueFieldChanged;
                if (ctrl is CheckBox) (ctrl as CheckBox).CheckedChanged += OnValueFieldChanged;
                if (ctrl is RadioButton) (ctrl as RadioButton).CheckedChanged += OnValueFieldChanged;
                if (ctrl is NumericUpDown) (ctrl as NumericUpDown).ValueChanged += OnValueFieldChanged;
                if (ctrl is ComboBox) (ctrl as ComboBox).SelectedIndexChanged += OnValueFieldChanged;
            }
        }

        /// <summary>
        /// Generic event handler that saves changed control data and marks the editor as modified
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        protected void OnValueFieldChanged(object sender, EventArgs e)
        {
            if (!SkipUpdating)
            {
                // Each field change saves only partly (fullSave false). An exception is passed to
                // the message handler with the edit error text, and the field is still marked
                // dirty afterwards.
                Connection.Parent.Messages.WithErrorHandle(
                    Strings.Error_CannotEditObject,
                    () =>
                    {
                        SaveContent(false);
                    });

                // Only the edited field's error is cleared. Other fields keep their marks until
                // the next validation.
                ClearError(sender);
                FireGotDirty();
            }
        }


        /// <summary>
        /// Clears current edited object, than assigns new, and toggles UpdatingContent property
        /// </summary>
        /// <typeparam name="T">Edited object type</typeparam>
        /// <param name="o">Object to edit</param>
        /// <param name="setObject">Action to set reference to current editing object</param>
        protected void AssignObject<T>(T o, Action<T> setObject) where T : class
        {
            // Clear runs before the new object is set, so ClearContent and its overrides still see
            // the previous object.
            Clear();
            setObject(o);
            // With null, the page stays cleared and not dirty, and LoadContent is not called.
            if (o != null) Reload();
        }

        protected void Reload()
        {
            // skip update events while changing content
            try
            {
                SkipUpdating = true; 
                // Loading sets control values. SkipUpdating stops those changes from being written
                // back or raising GotDirty.
                LoadContent();
            }
            finally { SkipUpdating = false; }
        }
        #endregion

        #region EditorControl Virtual members

        /// <summary>
        /// Gets page localized string
        /// </summary>
        protected virtual string PageCaption { get { return null; } }

        /// <summary>
        /// Gets page title localized string
        /// </summary>
        protected virtual string PageTitle { get { return null; } }

        /// <summary>
        /// Gets page help context
        /// </summary>
        protected virtual HelpIDs HelpContext { get { return default(HelpIDs); } }

        /// <summary>
        /// Initialize EditorControl one time on constructing
        /// </summary>
        protected virtual void Initialize() { }

        protected virtual void ClearCustomErrors() { }
        protected virtual void ClearError(object editedField) { }

        protected virtual void UpdateContent() { }
        protected virtual void LoadContent() { }
        protected virtual bool ValidateContent() { return true; }
        protected virtual bool SaveContent(bool fullSave) { return true; }
        
        /// <summary>
        /// Only plain TextBox text is cleared here, while change tracking covers every TextBoxBase.
        /// Combos go back to their first item.
        /// </summary>
        protected virtual void ClearContent()
        {
            foreach (var ctrl in this.GetControls<Control>())
            {
                if (ctrl is TextBox) ctrl.Text = string.Empty;
                if (ctrl is CheckBox) (ctrl as CheckBox).Checked = false;
                if (ctrl is RadioButton) (ctrl as RadioButton).Checked = false;
                if (ctrl is NumericUpDown)
                {
                    var num = ctrl as NumericUpDown;
                    // The value is set through Text, so it resets to Minimum.
                    num.Text = num.Minimum.ToString();
                }
                if (ctrl is ComboBox)
                {
                    var cb = ctrl as ComboBox;
                    cb.SelectedIndex = (cb.Items.Count > 0) ? 0 : -1;
                }
            }
        }

        protected virtual void PropertyChangedExternal(string property, object value) { }
        #endregion
    }


    /// <summary>
    /// Implements IWizardPage for easier usage
    /// </summary>
    class EditorWizardControl : EditorControl, IWizardPage
    {
        /// <summary>
        /// For VS Designer
        /// </summary>
        public EditorWizardControl() { }

        /// <summary>
        /// Main constructor
        /// </summary>
        /// <param name="connection">Application connection instance</param>
        protected EditorWizardControl(IApplicationConnection connection)
            : base(connection)
        {
        }

        #region IWizardPage Members

        /// <summary>
        /// Default index of previous page, -1 means undefined. <seealso cref="Activate"/>
        /// </summary>
        public int PreviousPage { get { return -1; } }

        /// <summary>
        /// Default index of next page, -1 means undefined. <seealso cref="Deactivate"/>
        /// </summary>
        public int NextPage { get { return -1; } }

        /// <summary>
        /// Gets a value indicating whether the UI should display a help button.
        /// </summary>
        public bool ShowHelpButton { get { return true; } }

        /// <summary>
        /// Gets a value indicating whether the UI should display a finish button.
        /// </summary>
        public bool ShowFinishButton { get { return true; } }

        /// <summary>
        /// Gets page title
        /// </summary>
        string IWizardPage.Caption { get { return PageTitle; } }

        /// <summary>
        /// Gets page describe text
        /// </summary>
        public string Description { get { return PageDescription; } }

        /// <summary>
        /// Gets the error message to display when moving to the next page
        /// </summary>
        public string ErrorText { get { return null; } }

        /// <summary>
        /// Gets a boolean value indicating whether the error should be shown in an error message box
        /// or in the UI.
        /// </summary>
        public bool ErrorInBox { get { return false; } }

        /// <summary>
        /// Called when the page needs contextual help.
        /// </summary>
        public void OnHelp()
        {
            // Uses the same HelpContext that the editor exposes as HelpId.
            Connection.Parent.ApplicationHelp.Open(HelpContext);
        }

        /// <summary>
        /// Activates control and loads/updates its content. 
        /// <seealso cref="UpdateContent"/>
        /// </summary>
        /// <param name="firstTime">True value indicates that method is called first time after constructing</param>
        /// <param name="previousPageData">Data... In current implementation previous page data is not used</param>
        public void Activate(bool firstTime, object previousPageData)
        {
            // firstTime and previousPageData are ignored. Every activation runs the same
            // UpdateContent.
            UpdateContent();
        }

        /// <summary>
        /// Deactivates the page and allows an implementing class to release
        /// resources. Saves editing data data to edited local model. 
        /// <seealso cref="SaveContent"/>
        /// </summary>
        /// <param name="advancing">True if user selects the Next or Finish button, and false if user selects the Back or Cancel button. Logic depends on this flag.</param>
        /// <param name="nextPageData">Presently not used in the code</param>
        /// <returns>True if data saving was sucessfull, otherwise false</returns>
        public bool Deactivate(bool advancing, out object nextPageData)
        {
            nextPageData = null;
            if (advancing)
            {
                // Going forward requires valid data followed by a partial save. Going back or
                // cancelling skips both and always lets the page leave.
                if (!ValidateData()) return false;
                return SaveContent(false);
            }
            return true;
        }

        public void ForEachAction(object parameter, bool isActive)
        {
        }
        #endregion

        #region EditorControl Virtual members
        /// <summary>
        /// Gets page describe string
        /// </summary>
        protected virtual string PageDescription { get { return null; } }
        #endregion
    }
}
