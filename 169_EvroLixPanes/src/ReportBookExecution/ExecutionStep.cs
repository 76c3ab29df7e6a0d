/*
 * Builds and runs an execution plan for a report book. CreateExecutionPlan turns the book's
 * checkable reports into a tree of ExecutionStep nodes under a root that has no report, and
 * Execute walks that tree against a ReportExecutor. Each report step consumes its sorted
 * parameters one at a time in ExecuteRecursive, iterates over the members each parameter selects
 * and records the current choice in fixedParameterValues before running the report and then its
 * child steps. Document boundaries are driven through NewDocument, EndDocument and AbortDocument:
 * one document per run, one per output file name at the root when the executor supports multiple
 * files, and fresh documents for split or bursting parameters, where ExecuteUpTo replays earlier
 * siblings into the new document.
 */
using System;
using System.Collections.Generic;

using EvroLix.Application;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.OlapObjectModel;

namespace EvroLix.Panes.ReportBookExecution
{
    class ExecutionStep
    {
        /// <summary>
        /// Null only for the root; every report step gets a parent in CreateExecutionPlan, and
        /// ExecuteRecursive relies on it when replaying siblings into a new document.
        /// </summary>
        ExecutionStep parent;
        List<ExecutionStep> children;

        IBookReport bookReport;
        /// <summary>
        /// The report's parameters ordered by Position; ExecuteInternal copies this list because
        /// ExecuteRecursive removes entries from the list it is given.
        /// </summary>
        List<IBookReportParameter> parametersToProcess;
        /// <summary>
        /// Member chosen for each parameter on the current recursion path, used like a stack; null
        /// until the step first runs, and rebuilt empty by TakeOverParentSelections on every run.
        /// </summary>
        List<SimpleMemberSelection> fixedParameterValues;

        // Root
        public ExecutionStep(ExecutionStep parent)
        {
            this.parent = parent;

            children = new List<ExecutionStep>();

            // All three stay null for the root; CreateExecutionPlan fills bookReport and
            // parametersToProcess on report steps after construction.
            bookReport = null;
            parametersToProcess = null;
            fixedParameterValues = null;
        }

        static int CompareIBookReportsByPosition(IBookReport x, IBookReport y)
        {
            return x.Position.CompareTo(y.Position);
        }

        static int CompareIBookReportParameterByPosition(IBookReportParameter x, IBookReportParameter y)
        {
            return x.Position.CompareTo(y.Position);
        }

        public static ExecutionStep CreateExecutionPlan(ReportBookExecutor bookExecutor, IBookDefinition bookDefinition, ReportExecutor executor)
        {
            List<IBookReport> sortedBookReports = new List<IBookReport>();
            foreach (IBookReport bookReport in bookDefinition.Reports)
            {
                // Reports whose CheckReport result is anything but None are left out of the plan
                // entirely, so they are neither executed nor registered for progress.
                if (ReportBookExecutor.CheckReport(bookReport.Report) == PrintErrorType.None)
                {
                    sortedBookReports.Add(bookReport);
                }
            }

            // List.Sort is not stable, so reports with equal Position have no guaranteed relative
            // order.
            sortedBookReports.Sort(CompareIBookReportsByPosition);

            // Create execution tree
            ExecutionStep root = new ExecutionStep(null);
            // The last top-level node is where child reports attach. The last Parent-type report
            // is where non-child reports attach once a parent exists. Example: with positions
            // A(Parent), B(child), C, B goes under A and C also goes under A. Until a top-level
            // node exists, child reports attach to the root.
            ExecutionStep lastParentOrRoot = root;
            // Most recent Parent-type report; it stays null until one is seen, so until then
            // non-child reports go straight under the root.
            ExecutionStep lastParent = null;

            foreach (IBookReport bookReport in sortedBookReports)
            {
                ExecutionStep parent = null;

                if (bookReport.IsChild)
                {
                    parent = lastParentOrRoot;
                }
                else if (lastParent != null)
                {
                    parent = lastParent;
                }
                else
                {
                    parent = root;
                }

                ExecutionStep newNode = new ExecutionStep(parent);
                newNode.bookReport = bookReport;
                newNode.parametersToProcess = new List<IBookReportParameter>(bookReport.Parameters);
                newNode.parametersToProcess.Sort(CompareIBookReportParameterByPosition);

                // Registers every parameter with the progress tracker at zero members;
                // ExecuteRecursive sets the real count once the members are calculated.
                foreach (IBookReportParameter p in newNode.parametersToProcess)
                {
                    executor.Progress.Add(newNode.BookReport.Report, p, 0);
                }

                parent.children.Add(newNode);
                // Only nodes placed directly under the root become the attach point for later
                // child reports, so a child never nests under another child or under a report that
                // was attached to a Parent.
                if (parent == root)
                {
                    lastParentOrRoot = newNode;
                }

                // A Parent-type report becomes the target for later non-child reports even when it
                // was itself attached below another node.
                if (bookReport.Type == BookReportType.Parent)
                {
                    lastParent = newNode;
                }
            }

            return root;
        }

        public List<SimpleMemberSelection> FixedParameterValues
        {
            get
            {
                return fixedParameterValues;
            }
        }

        public IBookReport BookReport
        {
            get
            {
                return bookReport;
            }
        }

        /// <summary>
        /// Starts the run with an empty selection list; nothing is copied from the parent step, so
        /// the list holds only this step's own parameter choices.
        /// </summary>
        protected void TakeOverParentSelections()
        {
            fixedParameterValues = new List<SimpleMemberSelection>();
        }

        /// <summary>
        /// Follows parent links up to the node that has no parent.
        /// </summary>
        protected ExecutionStep Root
        {
            get
            {
                ExecutionStep root = this;

                while (root.parent != null)
                {
                    root = root.parent;
                }

                return root;
            }
        }

        /// <summary>
        /// Re-executes, in order, the children that come before step. For example, with children A,
        /// B, C and step C, it runs A and B and returns true. Returns false if step is not a child
        /// or if an earlier sibling fails; the final return is reached only when step is missing,
        /// which the Contains check already excludes.
        /// </summary>
        bool ExecuteUpTo(ReportExecutor executor, ExecutionStep step)
        {
            if (!children.Contains(step))
            {
                return false;
            }

            foreach (ExecutionStep child in children)
            {
                if (child == step)
                {
                    return true;
                }
                else if (!child.ExecuteInternal(executor))
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// In single-file mode, one document titled title wraps the whole run. With multiple files,
        /// ExecuteChildren at the root opens the documents, and the last one is closed by this
        /// finally block. An exception leaves success false, so the document is aborted before the
        /// exception propagates.
        /// </summary>
        public bool Execute(ReportExecutor executor, string title)
        {
            bool success = false;

            try
            {
                if (!executor.MultipleFilesSupported)
                {
                    executor.NewDocument(title);
                }
                
                success = ExecuteInternal(executor);
            }
            finally
            {
                if (success)
                {
                    executor.EndDocument();
                }
                else
                {
                    executor.AbortDocument();
                }
            }

            return success;
        }

        public bool Execute(ReportExecutor executor)
        {
            return Execute(executor, "new document");
        }

        /// <summary>
        /// The root has no report and only runs its children. A report step resets its selections
        /// and works on a copy of its parameters, because ExecuteRecursive consumes the list it is
        /// handed.
        /// </summary>
        bool ExecuteInternal(ReportExecutor executor)
        {
            if (bookReport == null)
            {
                return ExecuteChildren(executor);
            }

            TakeOverParentSelections();

            List<IBookReportParameter> parameters = new List<IBookReportParameter>(parametersToProcess);

            return ExecuteRecursive(executor, parameters);
        }

        /// <summary>
        /// Computes one output file name per child, starting from each report's ReportFileName. A
        /// name that recurs after a different name in between gets the localized report name
        /// appended, with spaces turned into underscores. Any name still shared afterwards gets a
        /// -n counter. Example, with entries visited in insertion order: A 'x', B 'y', C 'x' with
        /// reports Sales, Cost, Sales become x_Sales, y, x_Sales-1.
        /// </summary>
        Dictionary<ExecutionStep, string> GetReportFileNames()
        {
            Dictionary<ExecutionStep, string> fileNames = new Dictionary<ExecutionStep, string>();
            Dictionary<string, string> filenamesToEnumerate = new Dictionary<string, string>();

            List<ExecutionStep> steps = new List<ExecutionStep>(children);

            // copy fileNames
            ExecutionStep lastStep = null;
            foreach (ExecutionStep es in children)
            {
                fileNames.Add(es, es.BookReport.ReportFileName);
            }

            bool second;

            foreach(ExecutionStep es in children)
            {
                second = false;
                // For the first child, lastStep is set to that child itself, so the name
                // comparison below does not fire.
                if (lastStep == null)
                {
                    lastStep = es;
                }

                // A change of raw file name between neighbours triggers a search from es to the
                // end for the previous name, ignoring case. Finding it means that name returns
                // after an interruption, so it is marked for renaming, once.
                if (lastStep.BookReport.ReportFileName != es.BookReport.ReportFileName)
                {
                    foreach(ExecutionStep lastStep2 in steps)
                    {
                        if (!second && lastStep2 == es)
                        {
                            second = true;
                        }
                        if (second && string.Compare(lastStep.BookReport.ReportFileName,fileNames[lastStep2],true) == 0)
                        {
                            if (filenamesToEnumerate.ContainsKey(lastStep.BookReport.ReportFileName))
                            {
                                break;
                            }
                            filenamesToEnumerate.Add(lastStep.BookReport.ReportFileName, lastStep.BookReport.ReportFileName);
                            break;
                        }
                    }
                }

                lastStep = es;
            }

            // now rename:
            // 1. rename parents:
            foreach (string s in filenamesToEnumerate.Values)
            {
                // Every child carrying a marked name is renamed, including its first occurrence,
                // not only the later ones.
                foreach (ExecutionStep es in children)
                {
                    if (string.Compare(s, es.BookReport.ReportFileName, true) == 0)
                    {
                        // rename
                        fileNames[es] = fileNames[es] + "_" + es.BookReport.Report.LocalizedName.Replace(" ", "_");
                    }
                }
            }

            // 2. instances:
            Dictionary<string, int> instance = new Dictionary<string, int>();
            Dictionary<ExecutionStep, string> orderedFileNames = new Dictionary<ExecutionStep, string>(fileNames);
            // Iterates over a copy so that fileNames can be modified inside the loop.
            foreach (KeyValuePair<ExecutionStep, string> kp in orderedFileNames)
            {
                if (instance.ContainsKey(kp.Value))
                {
                    // A step whose raw name matches the preceding step's raw name keeps the same
                    // final name, since ExecuteChildren writes such neighbours into one document.
                    // Only a repeat after a different raw name gets the next counter value.
                    if (string.Compare(lastStep.BookReport.ReportFileName, kp.Key.BookReport.ReportFileName,true) != 0)
                    {
                        instance[kp.Value]++;
                        fileNames[kp.Key] = fileNames[kp.Key] + "-" + instance[kp.Value].ToString();
                    }
                }
                else
                {
                    instance.Add(kp.Value, 0);
                }
                lastStep = kp.Key;
            }

            return fileNames;
        }

        /// <summary>
        /// At the root, with multiple files supported, the computed names go to the executor and a
        /// new document is opened whenever the raw file name differs from the previous child's. The
        /// previous document is ended first, and the last one stays open for Execute to close.
        /// Elsewhere, children simply run in order. Processing stops at the first failing child.
        /// </summary>
        bool ExecuteChildren(ReportExecutor executor)
        {
            if (executor.MultipleFilesSupported && bookReport == null)
            {
                executor.ReportFileNames = GetReportFileNames();
            }

            string lastFileName = string.Empty;

            foreach (ExecutionStep child in children)
            {
                if (executor.MultipleFilesSupported && bookReport == null && lastFileName != child.BookReport.ReportFileName)
                {
                    if (lastFileName != string.Empty)
                    {
                        executor.EndDocument();
                    }
                    executor.NewDocument(executor.ReportFileNames[child]);
                    lastFileName = child.BookReport.ReportFileName;
                }
                if (!child.ExecuteInternal(executor))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Takes the first remaining parameter, removes it from the list and iterates over its
        /// members. Once no parameters remain, the report runs with the collected selections and
        /// then its child steps, which are skipped if the report fails.
        /// </summary>
        protected bool ExecuteRecursive(ReportExecutor executor, List<IBookReportParameter> parameters)
        {
            if (parameters.Count == 0)
            {
                return executor.Execute(this) && ExecuteChildren(executor);
            }

            IBookReportParameter parameter = parameters[0];
            parameters.RemoveAt(0);

            List<SimpleMember> allMembers = null;
            SelectionCalculator calculator = null;
            IReportObject reportObject = null;

            // Complete takes every member of the list, while Specific takes only those matching
            // parameter.Selections. Both read the point-of-view list when the context is a
            // position on the POV, and the report object's list otherwise. Fixed yields no member
            // list and falls through to the single-pass path at the end.
            switch (parameter.SelectionMode)
            {
                case EltaNor.ObjectModel.bridaLor.ParameterSelectionMode.Complete:
                    {
                        // Check, if list is already loaded, with the engine in the parent document
                        if (!executor.LoadReport(bookReport.Report))
                        {
                            return false;
                        }

                        reportObject = bookReport.Report.FindContext(executor.EngineContextID).ReportObjects[parameter.ContextID];
                        allMembers = new List<SimpleMember>();
                        calculator = new SelectionCalculator();
                        calculator.CalculateAllMembers(parameter.ContextID.Type == EltaNor.Common.ContextObjectType.ObjectPositionOnPov ? parameter.PointOfView.List : reportObject.List, ref allMembers);

                        executor.Progress.Update(bookReport.Report, parameter, allMembers.Count);

                        break;
                    }

                case EltaNor.ObjectModel.bridaLor.ParameterSelectionMode.Specific:
                    {
                        // Check, if list is already loaded, with the engine in the parent document
                        if (!executor.LoadReport(bookReport.Report))
                        {
                            return false;
                        }

                        reportObject = bookReport.Report.FindContext(executor.EngineContextID).ReportObjects[parameter.ContextID];
                        allMembers = new List<SimpleMember>();
                        calculator = new SelectionCalculator();
                        calculator.CalculateMembers(parameter.ContextID.Type == EltaNor.Common.ContextObjectType.ObjectPositionOnPov ? parameter.PointOfView.List : reportObject.List, parameter.Selections, ref allMembers);

                        executor.Progress.Update(bookReport.Report, parameter, allMembers.Count);

                        break;
                    }

                case EltaNor.ObjectModel.bridaLor.ParameterSelectionMode.Fixed:
                    {
                        // Nothing to do here
                        break;
                    }
            }

            // Evaluate multiple selections
            if (allMembers != null)
            {
                // An empty selection is logged as an error but not treated as a failure: the loop
                // below does nothing, so neither this report nor its children run on this path,
                // and true is returned.
                if (allMembers.Count == 0)
                {
                    executor.Errors.Add(string.Format(Resources.Strings.Error_Execution_NoSelection, reportObject.Name));
                }

                // firstLoop is set after a bursting member completes, so each later member starts
                // in a new document. calculate keeps only the latest member's deliver-action
                // result.
                bool firstLoop = false;
                bool calculate = true;

                BurstingInfo unspoolNames;

                foreach (SimpleMember allMember in allMembers)
                {
                    // If first round of bursting_mode, close parent document and open a new parent
                    if (firstLoop)
                    {
                        executor.EndDocument();

                        // Prefers the name computed by GetReportFileNames and falls back to the
                        // report's raw file name.
                        string reportName = executor.ReportFileNames != null && executor.ReportFileNames.ContainsKey(this)?executor.ReportFileNames[this]:bookReport.ReportFileName;
                        executor.NewDocument(reportName);

                        // Replays the siblings before this step so the new document starts with
                        // the same leading content.
                        if (!parent.ExecuteUpTo(executor, this))
                        {
                            return false;
                        }

                        firstLoop = false;
                    }
                    else if (parameter.SplitsResult)
                    {
                        // A splitting parameter closes the current document for every member,
                        // including the first, and names the new one with the member caption as a
                        // suffix.
                        executor.EndDocument();

                        // If Splitting_mode, close document and open new document with parent name as 'suffix'
                        string reportName = (executor.ReportFileNames != null && executor.ReportFileNames.ContainsKey(this)?executor.ReportFileNames[this]:bookReport.ReportFileName) + "_" + allMember.Caption;
                        executor.NewDocument(reportName);

                        if (!parent.ExecuteUpTo(executor, this))
                        {
                            return false;
                        }
                    }

                    executor.Progress.Changed(bookReport.Report, parameter);

                    // Overwrites the last selection when it already belongs to this parameter's
                    // context; otherwise appends a new one.
                    if (fixedParameterValues.Count > 0 && fixedParameterValues[fixedParameterValues.Count - 1].Id == parameter.ContextID)
                    {
                        fixedParameterValues[fixedParameterValues.Count - 1].Selection = allMember;
                    }
                    else
                    {
                        fixedParameterValues.Add(new SimpleMemberSelection(parameter.ContextID, allMember));
                    }

                    if(!executor.SetReportSelections(this, fixedParameterValues))
                    {
                        return false;
                    }

                    calculate = true;

                    // Bursting Check for deliver action
                    if (parameter.DrivesBursting)
                    {
                        // A bursting parameter lets the deliver action decide whether this member
                        // is computed at all, and hands the resulting bursting info to the
                        // executor.
                        calculate = executor.EvaluateDeliverAction(this, out unspoolNames);
                        executor.CurrentBurstingInfo = unspoolNames;
                    }

                    // Recursive execution of other parameters
                    if (calculate)
                    {
                        // The recursion gets a copy of the remaining parameters because it removes
                        // entries, and every member needs the full remainder.
                        if (!ExecuteRecursive(executor, new List<IBookReportParameter>(parameters)))
                        {
                            return false;
                        }
                        if (parameter.DrivesBursting)
                        {
                            firstLoop = true;
                            if (executor.BurstDisabled)
                            {
                                // With bursting disabled, output stays in one document, and that
                                // document's name gets the member caption appended instead.
                                executor.PostfixDocumentName(allMember.Caption);
                            }
                        }
                    }

                    // Pops the last selection after each member, undoing the append made above
                    // before the next member is processed.
                    fixedParameterValues.RemoveAt(fixedParameterValues.Count - 1);
                }

                // Only the last member's deliver-action result decides whether the current
                // document is aborted.
                if (!calculate)
                {
                    executor.AbortDocument();
                }

                return true;
            }

            // Some might have had a selection mode of fixed
            bool success = true;
            // Fixed parameters, and any mode not handled above, leave allMembers null, so the
            // parameter contributes no member. A rejected deliver action aborts the document but
            // still returns true, so the run continues.
            BurstingInfo unspoolerNames;
            if (parameter.DrivesBursting)
            {
                success = executor.EvaluateDeliverAction(this, out unspoolerNames);
                executor.CurrentBurstingInfo = unspoolerNames;
            }

            if (success)
            {
                // parameters already lacks the consumed head, so the recursion moves on to the
                // next parameter.
                return ExecuteRecursive(executor, parameters);
            }
            else
            {
                executor.AbortDocument();
            }

            return true;
        }
    }
}
