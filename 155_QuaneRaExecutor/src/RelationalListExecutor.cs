/*
 * Serves list requests for relational lists by passing the calculation to the callback given at
 * construction. First, if requested, the root's formula evaluator fixes the variables in the list
 * against the context. Default-member lookup and member validation are both built on Calculate.
 * Drill path lookup throws, and attribute, expand-all and MDX queries return null.
 */
namespace QuaneRa.Executor
{
    using AlnoLix.Tools;
    using QuaneRa.Executor.ListObjectModel;
    using EltaNor.Common;
    using EltaNor.DatabaseObjectModel;
    using System;
    using System.Collections.Generic;

    internal sealed class RelationalListExecutor : IListExecutor
    {
        private IObjectModelRoot root;
        private IListExecutorCallback callback;

        public RelationalListExecutor(IObjectModelRoot _root, IListExecutorCallback _callback)
        {
            this.root = _root;
            this.callback = _callback;
        }

        /// <summary>
        /// Fixing variables needs a context, so a null context with FixVariables throws
        /// DWCoreException before any work. When variables are fixed, the evaluator's returned
        /// list, cast to ListModel, is what gets calculated.
        /// </summary>
        public IMemberDataReader Calculate(ListModel list, CalculationParameters parameters, IContextObject context)
        {
            if ((context == null) && parameters.FixVariables)
            {
                throw new AlnoLix.Tools.DWCoreException("RelationalListExecutor: Context is null.");
            }
            if (parameters.FixVariables && (this.callback != null))
            {
                list = (ListModel) this.root.FormulaEvaluator.FixVariablesInList(list, context);
            }
            return this.callback.CalculateRelationalList(list, parameters, context);
        }

        public List<string> FixDrillPath(ListModel list, FixDrillPathParameters parameters, IContextObject context)
        {
            throw new InvalidOperationException("Relational list is not hierarchical.");
        }

        public string GetAttributeForUniqueName(ListModel list, IContextObject context, string uniqueName, string attributeName)
        {
            return null;
        }

        public IMemberDataReader GetDefaultMember(ListModel list, IContextObject context)
        {
            // Reuses Calculate with fresh parameters whose AdditionalOperation asks for the
            // default member. The reader it returns is passed through unchanged.
            CalculationParameters parameters = new CalculationParameters();
            parameters.AdditionalOperation = AdditionalOperation.GetDefaultMember;
            return this.Calculate(list, parameters, context);
        }

        public List<string> GetExpandAllDrillPath(ListModel list, string expandedMember, IContextObject context)
        {
            return null;
        }

        public string GetMDXForList(ListModel list, bool onlyStructureSelection)
        {
            return null;
        }

        public bool ValidateMember(ListModel list, string memberUniqueName, IContextObject context)
        {
            // Validates one name through ValidateMembers. The result is true only when the first
            // matching name equals the given name.
            bool flag = false;
            List<string> validatedMembers = new List<string>(1);
            validatedMembers.Add(memberUniqueName);
            List<string> list3 = this.ValidateMembers(list, validatedMembers, context);
            if (((list != null) && (list3.Count > 0)) && (list3[0] == memberUniqueName))
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Calculates the whole list and keeps the read members whose unique name is in the input.
        /// The output follows reader order, not input order. A duplicate name in the input makes
        /// Dictionary.Add throw ArgumentException. A member read twice is added twice. A null
        /// reader gives an empty list.
        /// </summary>
        public List<string> ValidateMembers(ListModel list, List<string> validatedMembers, IContextObject context)
        {
            CalculationParameters parameters = new CalculationParameters();
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (string str in validatedMembers)
            {
                dictionary.Add(str, null);
            }
            IMemberDataReader reader = this.Calculate(list, parameters, context);
            List<string> list3 = new List<string>();
            if (reader != null)
            {
                while (reader.Read())
                {
                    if (dictionary.ContainsKey(reader.MEMBER_UNIQUE_NAME))
                    {
                        list3.Add(reader.MEMBER_UNIQUE_NAME);
                    }
                }
            }
            return list3;
        }
    }
}
