/*
 * Provides the abstract base for actions owned by an ActionsList. Each action keeps a launch mode,
 * a condition formula and two IActionParameter lists, settings and parameters. It derives its
 * forbidden modes and required settings from the holder kind of the owning list, while derived
 * classes supply Type and the Allow flags. GetErrorInfo feeds IsValid, and AdjustSettings brings
 * the settings list back in line with RequiredSettings after a mode change. Deserialize reads the
 * type, has the list create the concrete action, then ReadXml restores mode, book report,
 * condition, settings and parameters, mirroring what WriteXml writes.
 */
using QuateTo.Tools.Xml;
namespace EvroLix.SpreadsheetDialogs.Actions
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Xml.Serialization;

    using EltaNor.Common;
    using EltaNor.ObjectModel.bridaLor;
    using EltaNor.ObjectModel.bridaLor.Engine;

    /// <summary>
    /// Определяет базовый класс для слушателей событий.
    /// </summary>
    [XmlType(Namespace = "tmpfix", TypeName = "Action2")]
    public abstract class Action : IAction
    {
        #region Fields (10) 

        /// <summary>
        /// Starts from the owning list's default mode; writes through the Mode setter may replace
        /// Hyperlink with a holder-specific mode.
        /// </summary>
        private ActionModes _mode;
        /// <summary>
        /// Condition formula text; after ReadXml it holds the form produced by the EnglishToTurkish
        /// conversion, or a repaired formula when validation failed.
        /// </summary>
        private string _condition;
        /// <summary>
        /// The action's own dirty flag only; IsModified also reports true when any setting or
        /// parameter is modified.
        /// </summary>
        private bool _isModified;
        /// <summary>
        /// Optional and required settings; AddSetting keeps a CommandText entry at index 0.
        /// </summary>
        private List<IActionParameter> _settings;
        /// <summary>
        /// Parameters in insertion order; Equals compares them pairwise by position.
        /// </summary>
        private List<IActionParameter> _parameters;
        private IApplicationConnection _appConnection;
        private ActionsList _actionsList;
        private IBookReport _bookReport;

        /// <summary>
        /// Reused buffer returned by RequiredSettings; each read clears and refills it, so a list
        /// obtained earlier changes when the property is read again.
        /// </summary>
        private List<ParameterTypes> _requiredSettings;
        /// <summary>
        /// Reused buffer for ForbiddenModes, with the same clear-and-refill behaviour as the
        /// required-settings buffer.
        /// </summary>
        private List<ActionModes> _forbiddenModes;
        #endregion Fields 

        #region Abstract 

        /// <summary>
        /// Возвращает тип слушателя событий.
        /// </summary>
        public abstract ActionTypes Type { get; }

        /// <summary>
        /// Возвращает признак, разрешает ли текущий слушатель использовать параметров слушателя.
        /// </summary>
        public abstract bool AllowParameters { get; }

        /// <summary>
        /// Возвращает признак, разрешает ли текущий слушатель использовать дополнительные настройки слушателя.
        /// </summary>
        public abstract bool AllowOptSettings { get; }

        #endregion Abstract 

        #region Properties (2) 

        /// <summary>
        /// Возвращает ссылку на интерфейс, содержащий контекст текущего подключения.
        /// </summary>
        protected IApplicationConnection ApplicationConnection
        {
            get { return _appConnection; }
        }

        /// <summary>
        /// Возвращает контекст текущего движка, используемого данным слушателем событий.
        /// </summary>
        public IEngineContext EngineContext
        {
            get
            {
                // Returns null unless both the connection and the owning list exist; WriteXml and
                // ReadXml use EngineContext.Callback directly, so they need both to be set.
                if (null != ApplicationConnection &&
                    null != ActionsList)
                {
                    IReportCatalog reporting = ApplicationConnection.ReportCatalog.RealReporting;
                    // The lookup key is the engine object inside the list's Engine, not the list's
                    // Engine itself.
                    return reporting.Engines.FindEngineContext(ActionsList.Engine.Engine);
                }

                return null;
            }
        }

        #endregion Properties 

        #region Constructors (1) 

        /// <summary>
        /// Конструирует экземпляр класса.
        /// </summary>
        /// <param name="appConnection">
        /// Целевое подключение.
        /// </param>
        /// <param name="actionsList">
        /// Ссылка на класс списка слушателей событий, которому принадлежит текущий слушатель.
        /// </param>
        protected Action(IApplicationConnection appConnection, ActionsList actionsList)
        {
            this._actionsList = actionsList;
            this._appConnection = appConnection;
            // Reads CompatHelper from actionsList, so the constructor needs a non-null list; every
            // new action starts with the list's default mode.
            this._mode = actionsList.CompatHelper.DefaultMode;
            // The default condition begins with '=' and is longer than one character, so it passes
            // the sign and length checks in IsFormulaValid.
            this._condition = DefaultCondition;
            this._isModified = false;
            this._settings = new List<IActionParameter>();
            this._parameters = new List<IActionParameter>();
            this._requiredSettings = new List<ParameterTypes>();
            this._forbiddenModes = new List<ActionModes>();
        }

        #endregion Constructors 

        #region Methods 

        #region Public Static Methods 

        /// <summary>
        /// Переводит указанное значение типа слушателя событий в строковое представление.
        /// </summary>
        /// <param name="type">
        /// Тип слушателя событий.
        /// </param>
        /// <returns>
        /// Строковое представление указанного типа слушателя событий.
        /// </returns>
        public static string GetTypeString(ActionTypes type)
        {
            // Maps each listed type to its localized combo-box label; any other value, for example
            // Undefined or LazyUser, falls through to null.
            switch (type)
            {
                case ActionTypes.Jump: return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_COMBO_TYPES_JUMP;
                case ActionTypes.RecalcReport: return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_COMBO_TYPES_RECALCREPORT;
                case ActionTypes.SelectMember: return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_COMBO_TYPES_SELECTMEMBER;
                case ActionTypes.SetParameters: return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_COMBO_TYPES_SETPARAMETERS;
                case ActionTypes.ShowDialog: return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_COMBO_TYPES_SHOWDIALOG;
                case ActionTypes.ExportReport: return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_COMBO_TYPES_EXPORTREPORT;
                case ActionTypes.BatchPrint: return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_COMBO_TYPES_BATCHPRINT;
                case ActionTypes.OpenDialog: return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_COMBO_TYPES_OPENDIALOG;
                case ActionTypes.CloseDialog: return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_COMBO_TYPES_CLOSEDIALOG;
                case ActionTypes.DeliverReportBook: return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_COMBO_TYPES_DELIVERREPORTBOOK;
            }

            return null;
        }

        #endregion Public Static Methods 

        #region Public Instance Methods 

        /// <summary>
        /// Получает список типов настроек, без которых нельзя запустить текущего слушателя
        /// в указанном режиме запуска.
        /// </summary>
        public virtual List<ParameterTypes> RequiredSettings
        {
            get 
            {
                // Rebuilt on every read from Holder and Mode, so the result always reflects the
                // current mode.
                _requiredSettings.Clear();

                // CommandText is required only for a Cell holder in one of the three popup modes.
                // Example: Cell with RPopup gives [CommandText], while Cell with Hyperlink or any
                // Button mode gives an empty list.
                if (ActionHolders.Cell == Holder &&
                    ((ActionModes.HyperlinkRPopup == Mode) || (ActionModes.HyperlinkLPopup == Mode) || (ActionModes.RPopup == Mode)))
                {
                    _requiredSettings.Add(ParameterTypes.CommandText);
                }

                return _requiredSettings;
            }
        }

        public virtual List<ActionModes> ForbiddenModes
        {
            get 
            {
                // Recomputed on every read; Undefined is forbidden for every holder.
                _forbiddenModes.Clear();

                _forbiddenModes.Add(ActionModes.Undefined);

                // Button and Listview holders cannot use the three hyperlink modes. A Listview
                // therefore forbids 4 modes and a Button forbids 5, because RPopup is also
                // excluded for Button.
                if ((ActionHolders.Button == Holder) || (ActionHolders.Listview == Holder))
                {
                    _forbiddenModes.Add(ActionModes.Hyperlink);
                    _forbiddenModes.Add(ActionModes.HyperlinkRPopup);
                    _forbiddenModes.Add(ActionModes.HyperlinkLPopup);
                }

                if (ActionHolders.Button == Holder)
                {
                    _forbiddenModes.Add(ActionModes.RPopup);
                }

                return _forbiddenModes;
            }
        }


        /// <summary>
        /// Возвращает или устанавливает режим запуска данного слушателя событий.
        /// </summary>
        public virtual ActionModes Mode
        {
            set
            {
                // Hyperlink is remapped by holder: a Listview stores SelChange and a Button stores
                // ButtonClick, so the forbidden Hyperlink mode is never stored for them. Other
                // holders and all other values are stored unchanged.
                if (ActionModes.Hyperlink == value)
                {
                    if (ActionHolders.Listview == ActionsList.Holder)
                    {
                        _mode = ActionModes.SelChange;
                        return;
                    }

                    if (ActionHolders.Button == ActionsList.Holder)
                    {
                        _mode = ActionModes.ButtonClick;
                        return;
                    }
                }

                _mode = value;
            }
            get { return _mode; }
        }

        /// <summary>
        /// Возвращает ссылку на список слушателей событий, которому принадлежит текущий слушатель событий.
        /// </summary>
        public virtual ActionsList ActionsList
        {
            get { return _actionsList; }
        }

        /// <summary>
        /// Возвращает или устанавливает ссылку на отчет, сформированный данным слушателем событий.
        /// </summary>
        public virtual IBookReport BookReport
        {
            set { _bookReport = value; }
            get { return _bookReport; }
        }

        /// <summary>
        /// Возвращает или устанавливает условие срабатывания данного слушателя событий.
        /// </summary>
        public virtual string Condition
        {
            // Trims surrounding whitespace before storing, so value must not be null.
            set { _condition = value.Trim(); }
            get { return _condition; }
        }

        /// <summary>
        /// Возвращает или устанавливает признак, была ли Action изменена.
        /// </summary>
        public virtual bool IsModified
        {
            get
            {
                // True when the own flag is set or when any setting or parameter reports a change;
                // the loops stop at the first modified child.
                if (_isModified)
                {
                    return true;
                }

                foreach (IActionParameter parameter in _settings)
                {
                    if (parameter.IsModified)
                    {
                        return true;
                    }
                }

                foreach (IActionParameter parameter in _parameters)
                {
                    if (parameter.IsModified)
                    {
                        return true;
                    }
                }

                return false;
            }

            set
            {
                // Setting true marks only this action. Setting false also clears every setting's
                // and parameter's flag, so the getter then returns false.
                _isModified = value;

                if (!value)
                {
                    foreach (IActionParameter parameter in _settings)
                    {
                        parameter.IsModified = false;
                    }

                    foreach (IActionParameter parameter in _parameters)
                    {
                        parameter.IsModified = false;
                    }
                }
            }
        }

        /// <summary>
        /// Возвращает логическое значение, полностью ли настроен текущий слушатель событий.
        /// </summary>
        public virtual bool IsValid
        {
            get
            {
                // A fresh list is passed by reference; GetErrorInfo only adds entries to it, so
                // any entry means the action is not fully configured.
                List<ErrorInfo> errors = new List<ErrorInfo>();

                GetErrorInfo(ref errors);

                if (errors.Count > 0)
                {
                    return false;
                }

                // Even with no errors, one invalid setting or parameter makes the whole action
                // invalid.
                foreach (IActionParameter parameter in _settings)
                {
                    if (false == parameter.IsValid)
                    {
                        return false;
                    }
                }

                foreach (IActionParameter parameter in _parameters)
                {
                    if (false == parameter.IsValid)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        internal static string SelectTypeText
        {
            get { return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_COMBO_TYPES_SELECTTYPE; }
        }

        internal static string SelectModeText
        {
            get { return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_COMBO_MODES_SELECTMODE; }
        }

        internal static string AddActionText
        {
            get { return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_LVACTIONS_ADDACTION; }
        }

        internal static string TargetReportText
        {
            get { return EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_PARAMETER_NAME_TARGETREPORT; }
        }

        internal static string DefaultCondition
        {
            // Used as the initial condition by the constructor.
            get { return "=TRUE"; }
        }

        /// <summary>
        /// Возвращает количество дополнительных настроек слушателя событий.
        /// </summary>
        public int SettingsCount
        {
            get { return _settings.Count; }
        }

        /// <summary>
        /// Возвращает количество параметров слушателя событий.
        /// </summary>
        public int ParametersCount
        {
            get { return _parameters.Count; }
        }

        internal IApplicationConnection AppConnection
        {
            get { return _appConnection; }
        }

        public IReportBase SourceReport
        {
            get 
            {
                // Resolves the report context that belongs to the owning list's engine and returns
                // the report that contains it.
                IReportContext context = _appConnection.ReportCatalog.RealReporting.Engines.FindReportContext(_actionsList.Engine);
                return context.Parent;
            }
        }

        /// <summary>
        /// Возвращает тип множества слушателей событий, которыму принадлежит текущий слушатель событий.
        /// </summary>
        public ActionHolders Holder
        {
            get { return _actionsList.Holder; }
        }

        /// <summary>
        /// Linear search for the first setting of the given type, returning -1 when none exists;
        /// AddSetting calls it only after GetSetting has found a match.
        /// </summary>
        private int GetSettingIndex(ParameterTypes type)
        {
            for (int i = 0; i < _settings.Count; i++)
            {
                IActionParameter parameter = _settings[i];
                if (parameter.Type == type)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Получает дополнительная настройка слушателя событий указанного типа.
        /// </summary>
        /// <param name="type">
        /// Тип дополнительной настройки слушателя событий.
        /// </param>
        /// <returns>
        /// Дополнительная настройка слушателя событий, если указанная настройка имеется,
        /// в противном случае - null.
        /// </returns>
        public virtual IActionParameter GetSetting(ParameterTypes type)
        {
            // Returns the first match only; when several settings share a type, which AddSetting
            // without replace allows, later ones are not reached here.
            foreach (IActionParameter setting in _settings)
            {
                if (type == setting.Type)
                {
                    return setting;
                }
            }

            return null;
        }

        /// <summary>
        /// Получает список дополнительных настроек слушателя событий.
        /// </summary>
        /// <returns>
        /// Cписок дополнительных настроек слушателя событий.
        /// </returns>
        public virtual ReadOnlyCollection<IActionParameter> GetSettings()
        {
            // ReadOnlyCollection wraps the live list, so later additions or removals show through
            // the returned collection.
            return new ReadOnlyCollection<IActionParameter>(_settings);
        }

        /// <summary>
        /// Добавляет в слушатель событий указанную дополнительную настройку.
        /// </summary>
        /// <param name="setting">
        /// Дополнительная настройка слушателя событий, который следует добавить в текущий слушатель в конец списка настроек.
        /// </param>
        public virtual void AddSetting(IActionParameter setting)
        {
            AddSetting(setting, false);
        }

        /// <summary>
        /// Добавляет в слушатель событий указанную дополнительную настройку.
        /// </summary>
        /// <param name="setting">
        /// Дополнительная настройка слушателя событий, который следует добавить в текущий слушатель в конец списка настроек.
        /// </param>
        /// <param name="replace">
        /// Если задано значение true, который следует заменить настройка слушателя событий соответственно,
        /// в противном случае - false.
        /// </param>
        public virtual void AddSetting(IActionParameter setting, bool replace)
        {
            // Takes the Type of setting before anything else, so a null setting throws here.
            IActionParameter oldSetting = GetSetting(setting.Type);
            // Default position: CommandText goes to the front and every other type is appended at
            // the end.
            int index = ParameterTypes.CommandText == setting.Type ? 0 : _settings.Count;

            // When replacing, the old entry's position is reused. Example: with [CommandText,
            // Optional], replacing Optional removes index 1 and inserts the new one at index 1.
            // Without replace a second entry of the same type is simply added.
            if (replace && (null != oldSetting))
            {
                index = GetSettingIndex(setting.Type);
                _settings.RemoveAt(index);
            }

            _settings.Insert(index, setting);
        }

        /// <summary>
        /// Вставляет в текущий слушатель указанную дополнительную настройку по указанному индексу.
        /// </summary>
        /// <param name="index">
        /// Целочисленное значение, определяющее индекс, в котором следует вставить указанную настройку.
        /// </param>
        /// <param name="setting">
        /// Дополнительная настройка слушателя событий, который следует вставить в текущий слушатель.
        /// </param>
        internal virtual void InsertSetting(int index, IActionParameter setting)
        {
            // No positioning rule is applied; the caller picks the index, which must lie between 0
            // and Count.
            _settings.Insert(index, setting);
        }

        /// <summary>
        /// Удаляет из текущего слушателя события указанную дополнительную настройку.
        /// </summary>
        /// <param name="setting">
        /// Дополнительная настройка слушателя событий, который следует удалить из текущего события.
        /// </param>
        /// <returns>
        /// true, если указанная дополнительная настройка содержится в данном слушателе событий.
        /// В противном случае, false.
        /// </returns>
        internal virtual bool RemoveSetting(IActionParameter setting)
        {
            // Removes the first entry that compares equal through the parameter's Equals and
            // reports whether one was found.
            bool retval = _settings.Remove(setting);
            return retval;
        }

        /// <summary>
        /// Получает список параметров слушателя событий.
        /// </summary>
        /// <returns>
        /// Cписок параметров слушателя событий.
        /// </returns>
        public virtual ReadOnlyCollection<IActionParameter> GetParameters()
        {
            return new ReadOnlyCollection<IActionParameter>(_parameters);
        }

        protected virtual ReadOnlyCollection<IActionParameter> GetDefaultSettings()
        {
            // Creates one new parameter per required type, in RequiredSettings order, without
            // touching the current settings list.
            List<ParameterTypes> requiredSettings = RequiredSettings;
            List<IActionParameter> settings = new List<IActionParameter>(requiredSettings.Count);

            foreach (ParameterTypes paramType in requiredSettings)
            {
                settings.Add(ActionParameter.CreateParameter(paramType, this));
            }

            return new ReadOnlyCollection<IActionParameter>(settings);
        }

        public virtual bool IsModeSupported(ActionModes mode)
        {
            // A mode is supported exactly when it does not appear in the freshly computed
            // ForbiddenModes list.
            foreach (ActionModes forbidden in this.ForbiddenModes)
            {
                if (forbidden == mode)
                    return false;
            }
           
            return true;
        }

        public virtual bool IsSettingRequired(IActionParameter setting)
        {
            // Reads RequiredSettings twice, and each read rebuilds the shared buffer; the result
            // depends only on whether setting.Type appears in it.
            if (RequiredSettings.Count == 0)
                return false;

            foreach (ParameterTypes reqSetting in RequiredSettings)
            {
                if (reqSetting == setting.Type)
                    return true;
            }

            return false;
        }

        public bool AdjustSettings()
        {
            bool isSettingsModified = false;

            // When the current mode is forbidden, the first enum value that is allowed is taken,
            // in the order Enum.GetValues returns them, which is by underlying value. It is
            // assigned through the Mode setter, so Hyperlink may be remapped again.
            if (!IsModeSupported(this.Mode))
            {
                foreach (ActionModes mode in Enum.GetValues(typeof(ActionModes)))
                {
                    if (IsModeSupported(mode))
                    {
                        this.Mode = mode;
                        break;
                    }
                }

                if (!IsModeSupported(this.Mode))
                {
                    // If no allowed mode could be set, every setting is dropped and the call still
                    // reports a change.
                    _settings.Clear();
                    return true;
                }
            }
            
            //Надо проверить два случая:
            //1) Настройка, присутствующая в текущем наборе не разрешена в текущем режиме и её следует удалить.
            List<IActionParameter> settingsForRemove = new List<IActionParameter>();
            // Collected first and removed afterwards, because removing from _settings while
            // iterating it with foreach would throw InvalidOperationException.
            foreach (IActionParameter setting in this._settings)
            {
                // Every setting whose type is not required is removed. With the base
                // RequiredSettings only CommandText can be required, so Optional settings are
                // removed here unless a derived class lists them.
                if (!IsSettingRequired(setting))
                {
                    settingsForRemove.Add(setting);
                }
            }
            if (settingsForRemove.Count > 0)
            {
                foreach (IActionParameter setting in settingsForRemove)
                {
                    RemoveSetting(setting);
                }
                isSettingsModified = true;
            }

            //2) В текущем наборе не хватает настроек, потребных данному режиму и их следует добавить.
            List<ParameterTypes> requiredSettings = RequiredSettings;
            // Adds missing types only when there are fewer settings than required types. Example:
            // Cell holder in RPopup mode with [Optional] loses Optional above, then gains a new
            // CommandText at index 0, and the method returns true.
            if (requiredSettings != null && this._settings.Count < requiredSettings.Count)
            {
                foreach (ParameterTypes setting in requiredSettings)
                {
                    if (GetSetting(setting) == null)
                    {
                        //Цель, параметр выбора отчета в ссылке всегда устанавливается первым.
                        if (setting == ParameterTypes.CommandText)
                        {
                            // Inserted directly at the front, matching the placement AddSetting
                            // would give CommandText.
                            InsertSetting(0, ActionParameter.CreateParameter(setting, this));
                        }
                        else
                        {
                            AddSetting(ActionParameter.CreateParameter(setting, this), false);
                        }

                        isSettingsModified = true;
                    }
                }
            }

            return isSettingsModified;
        }

        public void CopySettings(ReadOnlyCollection<IActionParameter> settings, bool reqOnly)
        {
            bool b;
            foreach (IActionParameter setting in settings)
            {
                // With reqOnly, only required settings, and Optional settings when the concrete
                // action allows them, are copied; all others are skipped.
                if (reqOnly)
                {
                    bool isRequired = (IsSettingRequired(setting) || (ParameterTypes.Optional == setting.Type && AllowOptSettings));
                    if (!isRequired) continue;
                }

                // The same instance is re-pointed to this action and added, not a copy.
                setting.Action = this;
                // Optional settings are appended without replacement so several can coexist; any
                // other type replaces an existing entry of that type in place.
                b = (ParameterTypes.Optional != setting.Type);

                this.AddSetting(setting, b);

            }
        }

        public void CopyParameters(ReadOnlyCollection<IActionParameter> parms)
        {
            foreach (IActionParameter parm in parms)
            {
                // LazyUser parameters are skipped, the others are re-pointed to this action and
                // appended; calling this twice adds the same parameters twice.
                if (ParameterTypes.LazyUser != parm.Type)
                {
                    parm.Action = this;
                    AddParameter(parm);
                }
            }
        }

        /// <summary>
        /// Добавляет в слушатель событий указанную параметр.
        /// </summary>
        /// <param name="parm">
        /// Параметр слушателя событий, который следует добавить в текущий слушатель в конец списка параметров.
        /// </param>
        public virtual void AddParameter(IActionParameter parm)
        {
            // Appends without checking for an existing parameter of the same type.
            _parameters.Add(parm);
        }

        /// <summary>
        /// Вставляет в текущий слушатель указанную дополнительную настройку по указанному индексу.
        /// </summary>
        /// <param name="index">
        /// Целочисленное значение, определяющее индекс, в котором следует вставить указанную настройку.
        /// </param>
        /// <param name="parm">
        /// Параметр слушателя событий, который следует вставить в текущий слушатель.
        /// </param>
        public virtual void InsertParameter(int index, IActionParameter parm)
        {
            // The index must lie between 0 and Count; no ordering rule is enforced for parameters.
            _parameters.Insert(index, parm);
        }

        /// <summary>
        /// Удаляет из текущего слушателя события указанную дополнительную настройку.
        /// </summary>
        /// <param name="parm">
        /// Дополнительная настройка слушателя событий, который следует удалить из текущего события.
        /// </param>
        /// <returns>
        /// true, если указанная дополнительная настройка содержится в данном слушателе событий.
        /// В противном случае, false.
        /// </returns>
        public virtual bool RemoveParameter(IActionParameter parm)
        {
            // Removes the first equal entry and reports whether one was found.
            bool retval = _parameters.Remove(parm);
            return retval;
        }

        /// <summary>
        /// Заполняет список ошибок, обнаруженных в настройках действия.
        /// </summary>
        /// <param name="errors">Список, в который добавляются сведения об обнаруженных ошибках.
        /// Если список пуст по окончании метода, ошибок не существует.</param>
        public virtual void GetErrorInfo(ref List<ErrorInfo> errors)
        {
            // A null list is replaced by a new one, and because of ref the caller receives it.
            if (null == errors) { errors = new List<ErrorInfo>(); }

            List<ActionModes> forbidden = ForbiddenModes;
            // At most one incompatibility error is added, even if the mode were listed more than
            // once.
            foreach (ActionModes mode in forbidden)
            {
                if (mode == this.Mode)
                {
                    errors.Add(new ErrorInfo(ValueErrorFlags.Mode,
                        EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_MODETYPENOTCOMPATIBLE));
                    break;
                }
            }

            // Undefined is always in ForbiddenModes, so an Undefined mode produces two Mode
            // errors, one from the loop above and one here.
            if (this.Mode == ActionModes.Undefined || this.Mode == ActionModes.Empty)
            {
                errors.Add(new ErrorInfo(ValueErrorFlags.Mode,
                    EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_MODE_NOTSET));
            }

            // LazyUser is treated like Undefined and reported as a missing type.
            if (this.Type == ActionTypes.Undefined || this.Type == ActionTypes.LazyUser)
            {
                errors.Add(new ErrorInfo(ValueErrorFlags.Type,
                    EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_TYPE_NOTSET));
            }

            // Checks the condition with the owning list's engine callback and cell position, in
            // normal rather than import/export format; the error text lists every failed check on
            // separate lines.
            FormulaValidErrors condFailFlags = IsFormulaValid(_actionsList.EngineContext.Callback, _condition, _actionsList.CellColumn, _actionsList.CellRow, false);
            if (FormulaValidErrors.NoError != condFailFlags)
            {
                string errText = EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_CONDITION_NOTVALID + "\n";
                errText += GetFormulaErrorString(condFailFlags);
                errors.Add(new ErrorInfo(ValueErrorFlags.Condition, errText));
            }
        }


        public virtual void AddStackError(string errText)
        {
            string text;
            // Builds a location prefix by holder. A Cell reports source name, row and column;
            // Listview and Button report source name and object name; any other holder reports an
            // empty object name.
            switch (_actionsList.Holder)
            {
                case ActionHolders.Cell:
                    text = string.Format(EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_XML_ERRORSTACK_FORMAT_CELL,
                        _actionsList.Source.LocalizedName, _actionsList.CellRow, _actionsList.CellColumn, errText);
                    break;
                case ActionHolders.Listview:
                    text = string.Format(EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_XML_ERRORSTACK_FORMAT_OBJECT,
                        _actionsList.Source.LocalizedName, _actionsList.ObjectName, errText);
                    break;
                case ActionHolders.Button:
                    text = string.Format(EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_XML_ERRORSTACK_FORMAT_OBJECT,
                        _actionsList.Source.LocalizedName, _actionsList.ObjectName, errText);
                    break;
                default:
                    text = string.Format(EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_XML_ERRORSTACK_FORMAT_OBJECT,
                        _actionsList.Source.LocalizedName, string.Empty, errText);
                    break;
            }

            // The message is pushed as an error onto the message stack of the connection's parent,
            // not returned to the caller.
            AppConnection.Parent.MessageStack.Add(QuateTo.Tools.MessageLevel.Error, text);
        }



        public static FormulaValidErrors IsFormulaValid(EltaNor.ObjectModel.bridaLor.Engine.IEngineCallback cb, string formula, int rptCellColumn, int rptCellRow, bool importExportFormat)
        {
            // Flags accumulate by bitwise OR starting from Undefined, so several problems can be
            // reported at once.
            FormulaValidErrors retval = FormulaValidErrors.Undefined;

            if (null == formula || formula.Length == 0)
            {
                retval = retval | FormulaValidErrors.Null;
            }

            // Any non-empty text that does not start with '=' gets NoSign. Example: "x" gets
            // NoSign and also Empty, because its length is 1.
            if (null != formula && 0 != formula.Length && '=' != formula[0])
            {
                retval = retval | FormulaValidErrors.NoSign;
            }

            // A lone "=" is flagged Empty, which means a sign with no expression after it.
            if (null != formula && 1 == formula.Length)
            {
                retval = retval | FormulaValidErrors.Empty;
            }

            // The engine callback is consulted for every input, including null or empty text, and
            // a rejection adds NotValid.
            if (!cb.CheckFormula(formula, rptCellColumn, rptCellRow, importExportFormat))
            {
                retval = retval | FormulaValidErrors.NotValid;
            }

            // With no flag set the result is NoError; otherwise the combined flags are returned,
            // for example "=" rejected by the engine gives Empty together with NotValid.
            return (FormulaValidErrors.Undefined == retval) ? FormulaValidErrors.NoError : retval;
        }

        public FormulaValidErrors IsFormulaValid(string formula, bool importExportFormat)
        {
            return IsFormulaValid(_actionsList.EngineContext.Callback, formula, _actionsList.CellColumn, _actionsList.CellRow, importExportFormat);
        }


        public static string GetFormulaErrorString(FormulaValidErrors errFlags)
        {
            // Working copy: each recognized flag is cleared from it, so anything left afterwards
            // counts as an unknown error.
            FormulaValidErrors errors = errFlags;
            string text = string.Empty;

            if ((errFlags & FormulaValidErrors.NoError) == FormulaValidErrors.NoError)
            {
                return string.Empty;
            }

            // Null and Empty both map to the same empty-formula message, so a combination of the
            // two yields that line twice.
            if ((errFlags & FormulaValidErrors.Null) == FormulaValidErrors.Null)
            {
                text += EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_FORMULA_EMPTY +"\n";
                errors &= ~FormulaValidErrors.Null;
            }

            if ((errFlags & FormulaValidErrors.NoSign) == FormulaValidErrors.NoSign)
            {
                text += EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_FORMULA_NOSIGN +"\n";
                errors &= ~FormulaValidErrors.NoSign;
            }

            if ((errFlags & FormulaValidErrors.Empty) == FormulaValidErrors.Empty)
            {
                text += EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_FORMULA_EMPTY + "\n";
                errors &= ~FormulaValidErrors.Empty;
            }

            if ((errFlags & FormulaValidErrors.NotValid) == FormulaValidErrors.NotValid)
            {
                text += EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_FORMULA_NOTVALID +"\n";
                errors &= ~FormulaValidErrors.NotValid;
            }

            if (errors != FormulaValidErrors.Undefined)
            {
                text += EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_FORMULA_UNKNOWNERROR +"\n";
            }

            // One line per problem; only the trailing newline is removed.
            return text.TrimEnd(new char[] { '\n' });
        }

        public virtual IContextObject ActionContext
        {
            get
            {
                IContextObject source = null;

                // A Jump action takes the context of its target report for the list's engine and
                // gives null when no target report is set; every other action uses the context of
                // the list's Source.
                if (this is Actions.Jump)
                {                                        
                    Jump jumpAction = this as Actions.Jump;
                    if (null != jumpAction.Report)
                    {
                        source = jumpAction.Report.FindContext(_actionsList.Engine).ContextObject;
                    }
                    else
                    {
                        source = null;
                    }
                }
                else
                {
                    source = _actionsList.Source.FindContext(_actionsList.Engine).ContextObject;
                }
                return source;
            }
        }

        public IReportBase FindReport(string uniqueName)
        {
            // Catalog lookups by unique name or Guid go straight to the connection's
            // RealReporting, with no caching.
            IReportBase report = _appConnection.ReportCatalog.RealReporting.FindReport(uniqueName);
            return report;
        }

        public EltaNor.ObjectModel.bridaLor.IFolder FindFolder(Guid folderGuid)
        {
            EltaNor.ObjectModel.bridaLor.IFolder folder =
                _appConnection.ReportCatalog.RealReporting.FindFolder(folderGuid);
            return folder;
        }

        public IBook FindBook(Guid bookGuid)
        {
            IBook book = _appConnection.ReportCatalog.RealReporting.FindBook(bookGuid);
            return book;
        }

        public virtual IContextObject FindContextObject(ContextObjectID id, bool fromInputs)
        {
            // Resolves the id against the connection's project, relative to ActionContext.
            IContextObject co = id.FindContextObject(this._appConnection.Project, this.ActionContext);
            return co;
        }

        public virtual IContextObject FindContextObject(ContextObjectType type, string name, bool fromInputs)
        {
            // Returns null when no namespace is registered for the object type; otherwise the name
            // is searched in that namespace relative to ActionContext.
            ContextObjectNamespace cons = ContextObjectNamespaces.GetNamespace(type);
            if (null == cons)
            {
                return null;
            }

            return cons.Find(_appConnection.Project, name, this.ActionContext);
        }

        public QuateTo.ObjectModel.IString FindCustomString(string strGuid)
        {
            // Null or empty returns null; any other text is parsed with the Guid constructor,
            // which throws FormatException for malformed text, and then looked up in the common
            // strings.
            if (string.IsNullOrEmpty(strGuid))
            {
                return null;
            }
            return this._appConnection.CommonSubSystem.Strings[new Guid(strGuid)];
        }


        #region XML

        /// <summary>
        /// Element and attribute names shared by WriteXml, ReadXml and Deserialize; changing one
        /// stops previously written XML from loading.
        /// </summary>
        internal static class XmlText
        {
            internal static string This              { get { return "Action"; } }
            internal static string Type              { get { return "Type"; } }
            internal static string Condition         { get { return "Condition"; } }
            internal static string Mode              { get { return "Mode"; } }
            internal static string BookReport        { get { return "BookReportIDForDlg"; } }
            internal static string SettingsList      { get { return "Settings"; } }
            internal static string ParametersList    { get { return "Parameters"; } }
        }


        /// <summary>
        /// Производит сериализацию данного слушателя событий.
        /// </summary>
        /// <param name="builder">
        /// Ссылка на построитель данных.
        /// </param>
        public virtual void WriteXml(XmlBuilder builder)
        {
            // A null builder writes nothing at all.
            if (null == builder) return;

            // Type is written on the opening element because Deserialize reads it before any
            // concrete action exists.
            builder.BeginElement(XmlText.This, XmlText.Type, this.Type);
            builder.AddAttribute(XmlText.Mode, this.Mode);
            // Only WhenPrinted actions store the book report id. An empty id is written when
            // BookReport or its parent is not set.
            if (_mode == ActionModes.WhenPrinted)
            {
                builder.AddElement(XmlText.BookReport, (null != BookReport && null != BookReport.Parent) ? BookReport.Parent.ID : Guid.Empty);
            }

            string converted;
            // The condition is stored after the TurkishToEnglish conversion; if that conversion
            // fails, the current text is written as is. ReadXml applies the reverse direction.
            bool result = EngineContext.Callback.ConvertFormula(_condition, this.ActionsList.CellColumn, this.ActionsList.CellRow, SpreadsheetFormulaConversion.TurkishToEnglish, out converted);
            if (result == true)
            {
                builder.AddElement(XmlText.Condition, converted);
            }
            else
            {
                builder.AddElement(XmlText.Condition, _condition);
            }

            builder.BeginElement(XmlText.SettingsList);
            // LazyUser entries are not serialized. Settings are written with true and parameters
            // with false, the same flag ReadXml passes to ActionParameter.Deserialize for each
            // list.
            foreach (IActionParameter setting in _settings)
            {
                if (ParameterTypes.LazyUser != setting.Type)
                {
                    setting.WriteXml(builder, true);
                }
            }
            builder.EndElement();

            builder.BeginElement(XmlText.ParametersList);
            foreach (IActionParameter parm in _parameters)
            {
                if (ParameterTypes.LazyUser != parm.Type)
                {
                    parm.WriteXml(builder, false);
                }
            }
            builder.EndElement();
            
            builder.EndElement(); // Action
        }

        /// <summary>
        /// Производит десериализацию данного слушателя событий.
        /// </summary>
        /// <param name="loader">
        /// Ссылка на загрузчик, предоставляющий доступ к XML-параметрам.
        /// </param>
        public virtual void ReadXml(XmlLoader loader)
        {
            // Mode is read first, since the WhenPrinted lookup and AdjustSettings both depend on
            // it; assigning through the setter applies the Hyperlink remapping.
            if (null == loader) return;

            ActionModes mode;
            loader.ReadAttribute(XmlText.Mode, out mode);
            this.Mode = mode;

            if (Mode == ActionModes.WhenPrinted)
            {
                Guid bookReportID;
                loader.ReadElement(XmlText.BookReport, out bookReportID);
                // Searches the actual report's books for a WebForm entry whose parent ID matches
                // the stored id; when there is no engine context or no match, BookReport is left
                // unchanged.
                IEngineContext engineContext = _appConnection.ReportCatalog.RealReporting.Engines.FindEngineContext(ActionsList.Engine.Engine);
                if (engineContext != null)
                {
                    IReport report = engineContext.ActualReport as IReport;
                    foreach (IBookReport bookReport in report.ReportBooks)
                    {
                        if ((bookReport.Type == BookReportType.WebForm) &&
                            bookReport.Parent != null &&
                            bookReport.Parent.ID == bookReportID)
                        {
                            BookReport = bookReport;
                            break;
                        }
                    }
                }
            }

            // Runs before the Settings element is read, so it normalizes the mode and adjusts only
            // the settings the action holds at this point.
            AdjustSettings();
            string cnd;
            loader.ReadElement(XmlText.Condition, out cnd);
            string converted;
            bool result = EngineContext.Callback.ConvertFormula(cnd, this.ActionsList.CellColumn, this.ActionsList.CellRow, SpreadsheetFormulaConversion.EnglishToTurkish, out converted);
            if (result == true)
            {
                this._condition = converted;
            }
            else
            {
                this._condition = cnd;
            }

            // The loaded condition is checked in import/export format, and a failure is logged to
            // the message stack with the cell or object location.
            FormulaValidErrors conditionErrors = this.IsFormulaValid(_condition, true);
            if (FormulaValidErrors.NoError != conditionErrors)
            {
                AddStackError(EvroLix.SpreadsheetDialogs.Resources.Strings.ACTIONS_ERROR_XML_ACTION_CONDITION_NOTVALID);
                if ((conditionErrors & FormulaValidErrors.Null) == FormulaValidErrors.Null)
                {
                    // A null or empty condition is replaced by
                    // ActionParameter.AlwaysFormulaCondition.
                    _condition = ActionParameter.AlwaysFormulaCondition;
                }
                else
                {
                    // Otherwise the text after the first character becomes a string literal with
                    // doubled quotes. Example: =A1>"x becomes ="A1>""x". The first character is
                    // dropped whatever it is, so abc becomes ="bc".
                    _condition = string.Format(@"=""{0}""", _condition.Substring(1).Replace(@"""", @""""""));
                }
            }

            if (loader.SelectElement(XmlText.SettingsList))
            {
                // Each child of Settings is deserialized as a setting, flag true, with this action
                // as its owner; the parameters below use false.
                loader.ForEachChildElement(() => ActionParameter.Deserialize(this, true, loader));
                loader.UnselectElement();
            }
            if (loader.SelectElement(XmlText.ParametersList))
            {
                loader.ForEachChildElement(() => ActionParameter.Deserialize(this, false, loader));
                loader.UnselectElement();
            }
        }



        /// <summary>
        /// Производит десериализацию данного слушателя событий.
        /// </summary>
        /// <param name="actionsList">
        /// Ссылка на список слушателей событий, которому будет принадлежать новый слушатель.
        /// </param>
        /// <param name="loader">
        /// Ссылка на загрузчик, предоставляющий доступ к XML-параметрам.
        /// </param>
        /// <returns>
        /// Ссылка на новый экземпляр класса Action или null, если загрузчик не задан.
        /// </returns>
        public static IAction Deserialize(ActionsList actionsList, XmlLoader loader)
        {
            // A null loader yields null; the Type attribute is read first because the list's
            // factory needs it to pick the concrete class, and ReadXml then fills that new
            // instance.
            if (null == loader) return null;

            ActionTypes type;
            loader.ReadAttribute(XmlText.Type, out type);

            IAction action = actionsList.CreateAction(type);
            action.ReadXml(loader);

            return action;
        }
        

        #endregion




        #region Equality

        public override int GetHashCode()
        {
            // Uses the object-based hash from the base class, while Equals below compares content.
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (null == obj) return false;
            // Only actions of the same runtime type can be equal, so subclasses never match the
            // base or each other.
            if (this.GetType() != obj.GetType()) return false;

            Action action = (Action)obj;

            // Return true if the fields match:
            if (!Type.Equals(action.Type))
            {
                return false;
            }

            if (!_mode.Equals(action._mode))
            {
                return false;
            }

            //Это не гуд. Но что есть, то есть. Много где завязаны на виды сравнений объектов. Любое изменение результата строковой-Тупо затянет что-то.
            if (!_condition.Equals(action._condition) && FormulaValidErrors.NoError == IsFormulaValid(_condition, false))
            {
                return false;
            }

            if (!_appConnection.Equals(action._appConnection))
            {
                return false;
            }

            // Counts are compared before the element loops, so indexing the other action's lists
            // cannot go out of range.
            if (_settings.Count != action._settings.Count)
            {
                return false;
            }

            if (_parameters.Count != action._parameters.Count)
            {
                return false;
            }

            // Settings and parameters are compared by position, so the same entries in a different
            // order count as unequal.
            for (int i = 0; i < _settings.Count; i++)
            {
                if (!_settings[i].Equals(action._settings[i]))
                {
                    return false;
                }
            }

            for (int i = 0; i < _parameters.Count; i++)
            {
                if (!_parameters[i].Equals(action._parameters[i]))
                {
                    return false;
                }
            }

            return true;
        }

        public static bool Equals(Action left, Action right)
        {
            // Two nulls are equal, a null and a non-null are not; otherwise the instance Equals
            // decides.
            if (left == null)
                return right == null;
            return left.Equals(right);
        }
        #endregion
        #endregion Public Instance Methods 

        #endregion Methods 
    }
}
