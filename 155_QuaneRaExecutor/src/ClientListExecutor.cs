/*
 * Runs a list by passing it to the callback's CalculateClientList, after the root's formula
 * evaluator has optionally fixed its variables against the context. GetDefaultMember and the
 * member checks are all built on Calculate. GetDefaultMember sets an extra operation on the
 * parameters. ValidateMembers runs the list with default parameters and keeps only the member
 * unique names that were asked for. ValidateMember wraps one name for ValidateMembers. The
 * drill-path, attribute and MDX members return null, except FixDrillPath, which throws.
 */
using System;
using System.Collections.Generic;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using AlnoLix.Tools;

namespace QuaneRa.Executor
{
   sealed class ClientListExecutor : IListExecutor
    {
        IObjectModelRoot root;
        IListExecutorCallback callback;
       
        public ClientListExecutor(IObjectModelRoot _root, IListExecutorCallback _callback)
        {
            this.root = _root;
            this.callback = _callback;

        }


        public IMemberDataReader Calculate(ListObjectModel.ListModel list, CalculationParameters parameters, IContextObject context)
        {
            // A context is required only when variables are to be fixed, because the evaluator
            // resolves them against it. Otherwise a null context is passed on as it is.
            if (context == null && parameters.FixVariables)
                throw new DWCoreException("ListExecutor: Context is null.");

            
            if (parameters.FixVariables == true && callback!=null)
            {
                // The cast throws InvalidCastException if the evaluator returns an object that is
                // not a ListModel.
                list = (ListModel)root.FormulaEvaluator.FixVariablesInList(list, context);

            }

            return callback.CalculateClientList(list, parameters, context);
        }

        public IMemberDataReader GetDefaultMember(ListModel list, IContextObject context)
        {
            CalculationParameters parameters = new CalculationParameters();
            // Default member lookup reuses Calculate. Only AdditionalOperation is changed from a
            // fresh parameter set.
            parameters.AdditionalOperation = AdditionalOperation.GetDefaultMember;
            return Calculate(list, parameters, context);
        }

        /// <summary>
        /// Method that check if member is part of list
        /// Used from Auto Populating value for user properties
        /// </summary>
        /// <param name="list"></param>
        /// <param name="memberUniqueName"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public bool ValidateMember(ListModel list, string memberUniqueName, IContextObject context)
        {
            bool result = false;

            List<string> validatedMembers = new List<string>(1);
            validatedMembers.Add(memberUniqueName);

            List<string> listResult = ValidateMembers(list, validatedMembers, context);

            // Only one name was asked for, so any row kept by ValidateMembers carries that name.
            // Checking the first entry is enough. A null list gives false even if rows came back.
            if (list != null && listResult.Count > 0 && listResult[0] == memberUniqueName) result = true;

            return result;
        }


        public List<string> ValidateMembers(ListModel list, List<string> validatedMembers, IContextObject context)
        {
            CalculationParameters parameters = new CalculationParameters();

            // The dictionary serves only as a lookup set. Add throws ArgumentException on a
            // duplicate name and ArgumentNullException on a null name.
            Dictionary<string, string> tmp = new Dictionary<string, string>();
            foreach (string member in validatedMembers)
                tmp.Add(member, null);

            using (IMemberDataReader reader = this.Calculate(list, parameters, context))
            {
                // Names are kept in reader order, once per matching row. For example, asking for A
                // and B against rows C, A, A gives [A, A]. A null reader gives an empty list.
                List<string> result = new List<string>();
                if (reader != null)
                {
                    while (reader.Read() == true)
                    {
                        if (tmp.ContainsKey(reader.MEMBER_UNIQUE_NAME))
                            result.Add(reader.MEMBER_UNIQUE_NAME);
                    }
                }
                return result;
            }
        }

        public List<string> FixDrillPath(ListModel list, FixDrillPathParameters parameters, IContextObject context)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string GetAttributeForUniqueName(ListModel list, IContextObject context, string uniqueName, string attributeName)
        {
            return null;
        }

        public List<string> GetExpandAllDrillPath(ListModel list, string expandedMember, IContextObject context)
        {
            return null;
        }

        public string GetMDXForList(ListModel list, bool onlyStructureSelection)
        {
            return null;
        }
    }
}
