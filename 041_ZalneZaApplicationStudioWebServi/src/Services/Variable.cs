/*
 * Holds one variable criterion, made of a name, an optional value and a kind, and reports through
 * IsValid whether the fields that kind needs are filled in.
 */
namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Services {
    using System;
    
    using System.Web;
    using System.Web.Security;
    using System.Web.UI.WebControls;


    public class Variable {
        private VariableCriterionType type;
        private bool caseSensitive;
        private String variableName;
        private String variableValue;

        /// <summary>
        /// New criteria default to the Context kind with CaseSensitive false.
        /// </summary>
        public Variable() {
            CaseSensitive = false;
            Type = VariableCriterionType.Context;        
        }

        public VariableCriterionType Type {
            get { return type; }
            set {type = value; }
        }

        public Boolean CaseSensitive
        {
            get { return caseSensitive; }
            set {caseSensitive = value; }
        }

        public String VariableName
        {
            get { return variableName; }
            set {variableName = value; }
        }

        public String VariableValue
        {
            get { return variableValue; }
            set {variableValue = value; }
        }

        /// <summary>
        /// Null and empty names both count as missing.
        /// </summary>
        public Boolean HasVariableName
        {
            get { return !String.IsNullOrEmpty(VariableName); }
        }

        public Boolean HasVariableValue
        {
            get { return !String.IsNullOrEmpty(VariableValue); }
        }

        public Boolean IsValid {
            get { 
                // A name is always required; ReportVariableValue also needs a non-empty value,
                // ReportVariableExistence and Context need nothing more, and any other kind fails,
                // so kind ReportVariableValue with name "x" and value "" gives false.
                return HasVariableName && 
                    (Type == VariableCriterionType.ReportVariableExistence || (Type == VariableCriterionType.ReportVariableValue && HasVariableValue) || Type == VariableCriterionType.Context);
            }
        }
    }
}
