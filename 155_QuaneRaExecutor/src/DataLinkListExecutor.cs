/*
 * Runs a list as a query against a data-link database instead of through the callback. Calculate
 * optionally fixes the list's variables through the root's formula evaluator. It then executes the
 * list's query text with a row limit and the list's row-number and column-name flags. It returns
 * null when there is no database or the list is not a data-link list with query text.
 * ValidateMember and ValidateMembers filter Calculate's rows down to the requested member names.
 * The remaining members return null.
 */
using System.Collections.Generic;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using AlnoLix.Tools;
using EltaNor.DatabaseObjectModel.DataLink;

namespace QuaneRa.Executor
{
    sealed class DataLinkListExecutor : IListExecutor
    {
        IObjectModelRoot m_root;
        IListExecutorCallback m_callback;
        IDataLinkDatabase m_database;

        public DataLinkListExecutor(IObjectModelRoot root, IDataLinkDatabase database, IListExecutorCallback callback)
        {
            m_root = root;
            m_database = database;
            m_callback = callback;

        }


        public IMemberDataReader Calculate(ListObjectModel.ListModel list, CalculationParameters parameters, IContextObject context)
        {
            // No context check is made here. The context goes to the evaluator as given, null or
            // not.
            if (parameters.FixVariables == true && m_callback != null)
            {
                list = (ListModel)m_root.FormulaEvaluator.FixVariablesInList(list, context);

            }

            // Any list other than a DataLinkListModel, or one with no query text, yields a null
            // reader. ValidateMembers treats a null reader as no rows.
            DataLinkListModel dataLinkList = list as DataLinkListModel;
            if (m_database != null && dataLinkList != null && dataLinkList.Query != null && dataLinkList.Query.Value != null)
            {
                // int.Parse throws on a null or non-numeric RowLimit. A positive LevelsToExpand
                // replaces the limit. For example, RowLimit "100" with LevelsToExpand 5 gives 5,
                // and with LevelsToExpand 0 it stays 100.
                int rowLimit = int.Parse(dataLinkList.RowLimit);
                if (parameters.LevelsToExpand > 0)
                    rowLimit = parameters.LevelsToExpand;
                return m_database.ExecuteQuery(dataLinkList.Query.Value, rowLimit, dataLinkList.RowNumberAsIndex, dataLinkList.ShowColumnNames);
            }

            return null;
        }

        public IMemberDataReader GetDefaultMember(ListModel list, IContextObject context)
        {
            return null;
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

            // True only for a non-null list whose first returned name is the single name asked
            // for.
            if (list != null && listResult.Count > 0 && listResult[0] == memberUniqueName) result = true;

            return result;
        }


        public List<string> ValidateMembers(ListModel list, List<string> validatedMembers, IContextObject context)
        {
            CalculationParameters parameters = new CalculationParameters();

            // Used as a lookup set. Duplicate or null names in validatedMembers make Add throw.
            Dictionary<string, string> tmp = new Dictionary<string, string>();
            foreach (string member in validatedMembers)
                tmp.Add(member, null);

            using (IMemberDataReader reader = Calculate(list, parameters, context))
            {
                // Kept in reader order, once per matching row. The list is empty when Calculate
                // returns null.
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
            return null;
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
