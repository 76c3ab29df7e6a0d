using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using EvroLix.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.SpreadsheetDialogs.Actions
{
    /// <summary>
    /// Описывает действие редактируемой ячейки - переход
    /// </summary>
    public class Jump : Action
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Jump class
        /// </summary>
        public Jump(IApplicationConnection appConnection, ActionsList actionsList)
            : base(appConnection, actionsList)
        {
            // All three constructors finish with IsModified = false, so the default setup does not
            // count as a user change.
            this.Condition = Action.DefaultCondition;

            ReadOnlyCollection<IActionParameter> settings = this.GetDefaultSettings();

            foreach (IActionParameter setting in settings)
            {
                // A plain `as` cast is used here. A JumpTarget setting of another type would throw
                // NullReferenceException, which the other constructors avoid with a null check.
                if (setting.Type == ParameterTypes.JumpTarget)
                {
                    (setting as JumpTargetParameter).Report = this.SourceReport;
                }
                this.AddSetting(setting);
            }

            this.IsModified = false;
        }

        /// <summary>
        /// Initializes a new instance of the Jump class
        /// </summary>
        public Jump(IApplicationConnection appConnection, ActionsList actionsList, IReportBase report)
            : base(appConnection, actionsList)
        {
            this.Condition = Action.DefaultCondition;

            ReadOnlyCollection<IActionParameter> settings = this.GetDefaultSettings(report);

            foreach (IActionParameter setting in settings)
            {
                this.AddSetting(setting);
            }
            this.IsModified = false;
        }

        /// <summary>
        /// Initializes a new instance of the Jump class
        /// </summary>
        public Jump(IApplicationConnection appConnection, ActionsList actionsList, string formula)
            : base(appConnection, actionsList)
        {
            this.Condition = Action.DefaultCondition;

            ReadOnlyCollection<IActionParameter> settings = this.GetDefaultSettings();

            foreach (IActionParameter setting in settings)
            {
                if (setting.Type == ParameterTypes.JumpTarget)
                {
                    JumpTargetParameter parameter = setting as JumpTargetParameter;
                    if (parameter != null)
                    {
                        parameter.Formula = formula;
                    }
                }

                this.AddSetting(setting);
            }
            this.IsModified = false;
        }
        #endregion

        #region Overridden properties

        /// <summary>
        /// Type of action
        /// </summary>
        public override ActionTypes Type { get { return ActionTypes.Jump; } }

        /// <summary>
        /// All parameters which required for action                    
        /// </summary>
        public override List<ParameterTypes> RequiredSettings
        {
            get
            {
                // Base.RequiredSettings is added to directly. If the base returns a shared list
                // rather than a new one, each read appends another JumpTarget.
                List<ParameterTypes> settings = base.RequiredSettings;
                
                settings.Add(ParameterTypes.JumpTarget);
                
                return settings;
            }
        }

        /// <summary>
        /// List modes which is forbidden for this action
        /// </summary>
        public override List<ActionModes> ForbiddenModes
        {
            get
            {
                // The same holds for the base list of forbidden modes.
                List<ActionModes> modes = base.ForbiddenModes;
                
                modes.Add(ActionModes.Drag);
                modes.Add(ActionModes.OnReportLoaded);
                modes.Add(ActionModes.CellEdited);
                modes.Add(ActionModes.WhenPrinted);

                return modes;
            }
        }

        /// <summary>
        /// Indicates does allow parameters in action
        /// </summary>
        public override bool AllowParameters { get { return true; } }

        /// <summary>
        /// Indicates does allow additional options in action
        /// </summary>
        public override bool AllowOptSettings { get { return true; } }

        /// <summary>
        /// Target IReport (IReport must be null, if Formula is not null)
        /// </summary>
        public IReportBase Report
        {
            get 
            {
                IActionParameter parameter = this.GetSetting(ParameterTypes.JumpTarget); 
                if (parameter == null)
                {
                   // If no target setting exists, one is created and added while the property is
                   // being read. The getter can therefore change the settings list.
                   parameter = FixReportSetting();
                }

                JumpTargetParameter jumparameter = parameter as JumpTargetParameter;
                if (jumparameter != null)
                {
                    return jumparameter.Report; 
                }

                return null;
            }
            set 
            {
                IActionParameter parameter = this.GetSetting(ParameterTypes.JumpTarget);

                if (parameter == null)
                {
                    // The setter creates the target setting when it is missing, unlike the getter.
                    // It marks the action as modified only when the setting really is a
                    // JumpTargetParameter.
                    parameter = ActionParameter.CreateParameter(ParameterTypes.JumpTarget, this);
                    this.AddSetting(parameter);  
                }

                JumpTargetParameter jumparameter = parameter as JumpTargetParameter;
                if (jumparameter != null)
                {
                    jumparameter.Report = value;
                    this.IsModified = true;
                }
            }
        }

        /// <summary>
        /// Target Formula (Formula must be null, if IReport if not null)
        /// </summary>
        public string Formula
        {
            get
            {
                IActionParameter parameter = this.GetSetting(ParameterTypes.JumpTarget);
                if (parameter == null)
                {
                    parameter = FixReportSetting();
                }

                JumpTargetParameter jumparameter = parameter as JumpTargetParameter;
                if (jumparameter != null)
                {
                    return jumparameter.Formula;
                }

                // Returns an empty string, not null, when there is no usable target.
                return string.Empty;
            }
            set
            {
                IActionParameter parameter = this.GetSetting(ParameterTypes.JumpTarget);

                if (parameter == null)
                {
                    parameter = ActionParameter.CreateParameter(ParameterTypes.JumpTarget, this);
                    this.AddSetting(parameter);
                }

                JumpTargetParameter parameterControl = parameter as JumpTargetParameter;
                if (parameterControl != null)
                {
                    parameterControl.Formula = value;
                    this.IsModified = true;
                }
            }
        }
        #endregion

        #region Setting functions

        /// <summary>
        /// Overloaded function by GetDefaultSettings
        /// </summary>
        protected new ReadOnlyCollection<IActionParameter> GetDefaultSettings(IReportBase report)
        {
            // Hides the parameterless base method with `new`. It fills in the report on the
            // default JumpTarget parameter and returns the same collection.
            ReadOnlyCollection<IActionParameter> parameters = GetDefaultSettings();

            if (parameters != null)
            {
                foreach (IActionParameter parameter in parameters)
                {
                    if (parameter.Type == ParameterTypes.JumpTarget)
                    {
                        JumpTargetParameter jumpTargetParameter = parameter as JumpTargetParameter;
                        if (jumpTargetParameter != null)
                        {
                            jumpTargetParameter.Report = report;
                        }
                    }
                }
            }

            return parameters;
        }

        /// <summary>
        /// Иногда RequiredSettings = null, а ActionParam <> null;
        /// </summary>
        private IActionParameter FixReportSetting()
        {
            IActionParameter actionParameter;
            bool hasReport = false;
            // A JumpTarget setting is recreated only when RequiredSettings lists it. Otherwise
            // null is returned and the properties yield null or an empty string.
            foreach (ParameterTypes paramType in this.RequiredSettings)
            {
                if (paramType == ParameterTypes.JumpTarget)
                {
                    hasReport = true;
                    break;
                }
            }
            if (hasReport)
            {
                actionParameter = ActionParameter.CreateParameter(ParameterTypes.JumpTarget, this);
                // The overload with `true` is used here, unlike the setters. Its effect is not
                // defined in this class.
                this.AddSetting(actionParameter, true);
            }
            else
            {
                return null;
            }
            return actionParameter;
        }

        #endregion

        #region Span names finders

        /// <summary>
        /// Находит контекстный объект действия по его идентификатору
        /// </summary>
        /// <param name="id">Идентификатор контекстного объекта</param>
        /// <param name="fromInputs">
        /// Если true, то поиск области начнется из родительского объекта контейнера действий,
        /// иначе - из контенера действий, содержащихся в группе локальных действий ячейки 
        /// и поиска по имени области в наборе имен действий.
        /// </param>            
        /// <returns>Найденный контекстный объект или null в противном случае</returns>
        public override IContextObject FindContextObject(ContextObjectID id, bool fromInputs)
        {
            JumpTargetParameter param = this.GetSetting(ParameterTypes.JumpTarget) as JumpTargetParameter;
            if (param == null)
            {
                return null;
            }

            IContextObject contextObject = null;
            // The search root depends on fromInputs first, then on the target kind. A report
            // target searches from ActionContext, and a formula target searches the whole project.
            // Any other ValidMember gives null.
            if (fromInputs)
            {
                IContextObject inputsContext = this.ActionsList.Source.FindContext(this.ActionsList.Engine).ContextObject;
                contextObject = id.FindContextObject(this.ApplicationConnection.Project, inputsContext);
            }
            else if (param.ValidMember == ValidMembers.IReport)
            {
                contextObject = id.FindContextObject(this.ApplicationConnection.Project, this.ActionContext);
            }
            else if (param.ValidMember == ValidMembers.Formula)
            {
                contextObject = id.FindContextObject(this.ApplicationConnection.Project);
            }
            return contextObject;
        }

        /// <summary>
        /// Находит контекстный объект по его пространству имен и имени
        /// </summary>
        /// <param name="type">Пространство имен, в котором необходимо производить поиск</param>
        /// <param name="name">Имя, по которому производится поиск</param>
        /// <param name="fromInputs">
        /// Если true, то поиск области начнется из родительского объекта контейнера действий,
        /// иначе - из контенера действий, содержащихся в группе локальных действий ячейки 
        /// и поиска по имени области в наборе имен действий.
        /// </param>
        /// <returns>Найденный контекстный объект или null в противном случае</returns>
        public override IContextObject FindContextObject(ContextObjectType type, string name, bool fromInputs)
        {
            ContextObjectNamespace contextNamespace = ContextObjectNamespaces.GetNamespace(type);
            if (contextNamespace == null)
            {
                return null;
            }

            JumpTargetParameter param = this.GetSetting(ParameterTypes.JumpTarget) as JumpTargetParameter;
            if (param == null)
            {
                return null;
            }

            IContextObject contextObject = null;
            if (fromInputs)
            {
                IContextObject inputsContext = this.ActionsList.Source.FindContext(this.ActionsList.Engine).ContextObject;
                contextObject = contextNamespace.Find(this.ApplicationConnection.Project, name, inputsContext);
            }
            else if (param.ValidMember == ValidMembers.IReport)
            {
                contextObject = contextNamespace.Find(this.ApplicationConnection.Project, name, this.ActionContext);
            }
            else if (param.ValidMember == ValidMembers.Formula)
            {
                contextObject = contextNamespace.Find(this.ApplicationConnection.Project, name, null);
            }
            return contextObject;
        }
        #endregion

        #region Equals

        /// <summary>
        /// Вычисляет хэш
        /// </summary>
        /// <returns>Значение хэша текущего объекта</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Household Equals function
        /// </summary>
        /// <param name="obj">Object for comparison</param>
        /// <returns>True if equal, false if not equal</returns>
        public override bool Equals(object obj)
        {
            // Equality is only the base comparison plus an exact runtime type check. The report
            // and formula targets are not compared.
            if (!base.Equals(obj))
            {
                return false;
            }

            if (obj == null)
            {
                return false;
            }

            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Household Equals function
        /// </summary>
        /// <param name="left">Object for comparison</param>
        /// <param name="right">Object for comparison</param>
        /// <returns>True if equal, false if not equal</returns>
        public new static bool Equals(Jump left, Jump right)
        {
            // `==` on Jump is not overloaded here, so this is a reference null check. Two nulls
            // compare equal.
            if (left == null)
            {
                return right == null;
            }

            return left.Equals(right);
           
        }
        #endregion
    }
}
