using System;
using System.Collections.Generic;

using QuaneRa.Executor.ListObjectModel;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.BIS;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.BIS;

namespace QuaneRa.Executor
{
    /// <summary>
    /// List executor for the BIS data provider
    /// </summary>
    internal sealed class BISListExecutor : IListExecutor
    {
        /// <summary>
        /// Model root object
        /// </summary>
        private IObjectModelRoot root;

        /// <summary>
        /// List executor callback
        /// </summary>
        private IListExecutorCallback callback;

        /// <summary>
        /// BIS database
        /// </summary>
        private IBISDatabase database;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_root">Model root object</param>
        /// <param name="_database">BIS database</param>
        /// <param name="_callback">List executor callback</param>
        public BISListExecutor(IObjectModelRoot _root, IBISDatabase _database, IListExecutorCallback _callback)
        {
            this.root = _root;
            this.database = _database;
            this.callback = _callback;
        }

        #region IListExecutor Members

        /// <summary>
        /// Executes the member selection by using the provided calculation parameters
        /// </summary>
        /// <param name="list">Member selection definition</param>
        /// <param name="parameters">Calculations parameters</param>
        /// <param name="context">Context</param>
        /// <returns>A member reader which contains the executed member selection</returns>
        public IMemberDataReader Calculate(ListModel list, CalculationParameters parameters, IContextObject context)
        {
            if (database == null)
                return null;

            if (list == null)
                return null;

            //If the list is not a BISListModel, return
            if (!(list is BISListModel))
                return null;

            //Fix the variables if asked
            if (parameters.FixVariables && callback != null)
                list = (ListModel)root.FormulaEvaluator.FixVariablesInList(list, context);

            // The type check above guarantees this cast succeeds; FixVariablesInList must hand
            // back a BISListModel or blist is null here.
            BISListModel blist = list as BISListModel;

            //Prepare the exection option of the BIS data provider
            BISExecutionOption execOption = new BISExecutionOption();

            //If this is the report server, the page size is always -1;
            bool isReportServer = root.ApplicationInfo.Type == ApplicationType.TORVODEXSingleProcessServer;
            //If this is the rich client, the concept of background column names does not exist
            bool isRichClient = root.ApplicationInfo.Type == ApplicationType.TORVODEXRichClient;

            //Parse the page size value, in case of error set this to -1
            int bPageSize;
            // The report server ignores the stored page size and always asks for everything (-1);
            // elsewhere a value that is not a whole number, e.g. "" or "50a", also falls back to
            // -1.
            if (isReportServer || !Int32.TryParse(blist.PageSize, out bPageSize))
                execOption.PageSize = -1;
            else
                execOption.PageSize = bPageSize;

            //Parse the row limit value, in case of error set this to -1
            int bRowLimit;
            // A row limit that is not a whole number becomes -1; "200" is passed on as 200.
            if (!Int32.TryParse(blist.RowLimit, out bRowLimit))
                execOption.RowLimit = -1;
            else
                execOption.RowLimit = bRowLimit;

            //Copy the row number as index option
            execOption.RowNumberAsIndex = blist.RowNumberAsIndex.Value;

            //Set the ShowColumnNames based on the application
            if (isRichClient)
            {
                // The rich client has no background column names, so the stored setting is
                // overridden.
                execOption.ShowColumnNames = false;
            }
            else
            {
                execOption.ShowColumnNames = blist.ShowColumnNames.Value;
            }

            //Selected columns
            if (blist.Columns != null && blist.Columns.Items != null
                && blist.Columns.Enable.Value)
            {
                foreach (TypedString column in blist.Columns.Items)
                {
                    execOption.Columns.Add(column.Value);
                }
            }

            //Sorting criterias
            if (blist.Sorting != null && blist.Sorting.Criterias != null
                && blist.Sorting.Enable.Value)
            {
                foreach (BISListModelSortingCriteria criteria in blist.Sorting.Criterias)
                {
                    // Disabled criteria are skipped, so only enabled ones keep their relative
                    // order in SortingColumns.
                    if (!criteria.Enable)
                        continue;

                    // Stays None for any order other than ASC or DESC, and the column is still
                    // added with that value.
                    ColumnSorting cSort = ColumnSorting.None;

                    switch (criteria.Order.Value)
                    {
                        case SortOrder.ASC:
                            cSort = ColumnSorting.Ascending;
                            break;
                        case SortOrder.DESC:
                            cSort = ColumnSorting.Descending;
                            break;
                    }

                    execOption.SortingColumns.Add(new BISExecutionOption.SortColumn(criteria.ColumnName.Value, cSort));
                }
            }

            //Parameters
            if (blist.Parameters != null && blist.Parameters.Items != null
                && blist.Parameters.Enable.Value)
            {
                object value;

                foreach (ListModelParameter param in blist.Parameters.Items)
                {
                    // A disabled parameter is left out entirely, not sent with a null value.
                    if (!param.Enable)
                        continue;
                    
                    // Reset each pass so a parameter type not handled below is sent with null
                    // instead of the previous parameter's value.
                    value = null;
                    //Single parameter
                    switch (param.ParameterType)
                    {
                        case BisListModelParameterType.Single:
                            value = ((ListModelSingleParameter)param).Value.Value;
                            break;
                        // A range is sent as a two-item list in the order From, To.
                        case BisListModelParameterType.Range:
                            ListModelRangeParameter rangeParam = param as ListModelRangeParameter;
                            value = new List<String>(2) { rangeParam.From, rangeParam.To };
                            break;
                        case BisListModelParameterType.List:
                            ListModelListParameter listParam = param as ListModelListParameter;
                            List<String> listValues = new List<String>(listParam.List.Count);
                            foreach (TypedString s in listParam.List)
                                listValues.Add(s);
                            value = listValues;
                            break;
                        // Handled before the List case can be reached only by its own type value,
                        // since this class derives from ListModelListParameter.
                        case BisListModelParameterType.HierarchyNodes:
                            ListModelHierarchyNodesParameter hierachyNodesParam = param as ListModelHierarchyNodesParameter;
                            List<String> nodeValues = new List<String>(hierachyNodesParam.List.Count);
                            foreach (TypedString s in hierachyNodesParam.List)
                                nodeValues.Add(s);
                            value = nodeValues;
                            break;
                    }

                    // Dictionary-style Add: two enabled parameters with the same unique name would
                    // collide here.
                    execOption.ParameterValues.Add(param.UniqueName, value);
                }
            }
            // Null is returned earlier when there is no database, no list, or the list is not a
            // BISListModel.
            return database.ExecuteService(blist.ExportService, execOption);
        }

        /// <summary>
        /// Returns the default member of a list
        /// </summary>
        /// <param name="list">List member selction definition</param>
        /// <param name="context">Context</param>
        /// <returns>A reader which contains the attributes of the default member</returns>
        public IMemberDataReader GetDefaultMember(ListModel list, IContextObject context)
        {
            return null;
        }

        /// <summary>
        /// Validates a member
        /// </summary>
        /// <param name="list">List member selection definition</param>
        /// <param name="memberUniqueName">Unique name of the member to validate</param>
        /// <param name="context">Context</param>
        /// <returns>True if the member is in the list</returns>
        public bool ValidateMember(ListModel list, string memberUniqueName, IContextObject context)
        {
            bool isValid = false;

            // Routes the single member through ValidateMembers so both paths share the same
            // matching.
            List<string> memberList = new List<string>(1) { memberUniqueName };

            List<string> validatedMembers = ValidateMembers(list, memberList, context);

            // Only the first returned member is compared; an exact, case-sensitive match is
            // required.
            if (list != null && validatedMembers.Count > 0 && validatedMembers[0] == memberUniqueName)
            {
                isValid = true;
            }

            return isValid;
        }

        /// <summary>
        /// Validates a list of members. A valid member needs to be in List.
        /// </summary>
        /// <param name="list">List member selection definition</param>
        /// <param name="validatedMembers">The list containing the members which need to be validated</param>
        /// <param name="context">Context</param>
        /// <returns>A list containing only the members contained in the validatedMembers parameter that are in the list</returns>
        public List<string> ValidateMembers(ListModel list, List<string> validatedMembers, IContextObject context)
        {
            // Default parameters are used, so validation runs with whatever FixVariables default
            // they carry.
            CalculationParameters parameters = new CalculationParameters();

            Dictionary<string, string> validMembers = new Dictionary<string, string>();

            foreach (string validatedMember in validatedMembers)
            {
                // Add throws on a duplicate or null entry in validatedMembers; the value is
                // unused, only keys are looked up.
                validMembers.Add(validatedMember, null);
            }

            // A null reader, such as for a non-BIS list, yields an empty result rather than an
            // error.
            IMemberDataReader reader = Calculate(list, parameters, context);

            List<string> returnValue = new List<string>();

            if (reader != null)
            {
                while (reader.Read())
                {
                    // Results keep the order of the service rows, not the order of the input list.
                    if (validMembers.ContainsKey(reader.MEMBER_UNIQUE_NAME))
                    {
                        returnValue.Add(reader.MEMBER_UNIQUE_NAME);
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Corrects a drill path if the members in the drill path do not
        /// correspond directely to the list but with ancestors or descendenst
        /// of the expanded level
        /// </summary>
        /// <param name="list">List member selction definition</param>
        /// <param name="parameters">Parameters</param>
        /// <param name="context">Context</param>
        /// <returns>Fixed drill path</returns>
        public List<string> FixDrillPath(ListModel list, FixDrillPathParameters parameters, IContextObject context)
        {
            return null;
        }

        /// <summary>
        /// Returns the value of an attribute for a member of a list
        /// </summary>
        /// <param name="list">List member selction definition</param>
        /// <param name="context">Context</param>
        /// <param name="uniqueName">Unique name of the member</param>
        /// <param name="attributeName">Attribute Name</param>
        /// <returns>The value of the attribute for a given unique name</returns>
        public string GetAttributeForUniqueName(ListModel list, IContextObject context, string uniqueName, string attributeName)
        {
            return null;
        }

        /// <summary>
        /// Calcultates a drill path for expanding all members of a list at a given level
        /// </summary>
        /// <param name="list">List member selction definition</param>
        /// <param name="expandedMember">Unique name of the expanded member</param>
        /// <param name="context">Context</param>
        /// <returns>Drill path containing all members at the next level</returns>
        public List<string> GetExpandAllDrillPath(ListModel list, string expandedMember, IContextObject context)
        {
            return null;
        }

        /// <summary>
        /// Returns the MDX string associated to a list
        /// </summary>
        /// <param name="list">List member selection definition</param>
        /// <param name="onlyStructureSelection">Indicates if only the structure selection should be taken into account
        /// or if list filters should be included</param>
        /// <returns>MDX associated with the list</returns>
        public string GetMDXForList(ListModel list, bool onlyStructureSelection)
        {
            return null; 
        }

        #endregion
    }
}
