using System;
using System.Collections.Generic;
using System.Linq;
using AlnoLix.ObjectModel;
using EltaNor.Common.Exceptions;
using EltaNor.Common.Resources;

namespace EltaNor.ObjectModel.bridaLor.Engine
{
    /// <summary>
    /// Holds one context per running engine, keyed by engine ID; each engine ID can be registered
    /// at most once.
    /// </summary>
    internal class Engines : IEngines
    {
        Dictionary<EngineID, EngineContext> _engines;

        public Engines()
        {
            _engines = new Dictionary<EngineID, EngineContext>();
        }

        public int Count
        {
            get
            {
                return _engines.Count;
            }
        }

        public void AddEngine(EngineID engineid, IEngineCallback cb)
        {
            EngineContext ec = new EngineContext(engineid, cb);
            // Dictionary.Add throws on a duplicate engine ID, so the event is raised only for an
            // engine that was really added.
            _engines.Add(engineid, ec);
            if (OnEngineAdded != null)
            {
                OnEngineAdded(this, new EngineAddedEventArgs(ec));
            }
        }

        public void RemoveEngine(EngineID engineid)
        {
            // Throws KeyNotFoundException for an unknown engine ID. The context is taken out of
            // the map and disposed before the event fires, so handlers receive an already disposed
            // context.
            EngineContext ec = _engines[engineid];
            _engines.Remove(engineid);
            ec.Dispose();         
            if (OnEngineRemoved != null)
            {
                OnEngineRemoved(this, new EngineRemovedEventArgs(ec));
            }
        }

        /// <summary>
        /// Lookup that returns null for an unknown engine ID, unlike the indexer, which throws.
        /// </summary>
        public IEngineContext FindEngineContext(EngineID engineid)
        {
            if (_engines.ContainsKey(engineid))
            {
                return _engines[engineid];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// The engine must be registered or the lookup throws. Null is returned only when that
        /// engine has no actual report loaded.
        /// </summary>
        public IReportContext FindReportContext(EngineContextID enginecontextid)
        {
            if (_engines[enginecontextid.Engine].ActualReport != null)
            {
                return _engines[enginecontextid.Engine].GetReportContext(enginecontextid.Page);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Indexer accessing IReportContext object
        /// </summary>
        /// <param name="enginecontext">Pass EngineContextID object</param>
        /// <returns>Return IReportContext objcet from given EngineContextID object</returns>
        public IReportContext this[EngineContextID enginecontext]
        {
            get
            {
                return FindReportContext(enginecontext);
            }
        }

        /// <summary>
        /// Indexer accessing the EngineContext object from Engines collection by passing the enginid
        /// object.
        /// </summary>
        /// <param name="engineid">EngineID object</param>
        /// <returns>Returns the IEngineContext object from the given EngineID object.</returns>
        public IEngineContext this[EngineID engineid]
        {
            get
            {
                return _engines[engineid];
            }
        }

        public event EventHandler<EngineAddedEventArgs> OnEngineAdded;
        public event EventHandler<EngineRemovedEventArgs> OnEngineRemoved;
        /// <summary>
        /// Saves the Engine ReportVariable values to Report definition layer
        /// </summary>
        /// <param name="engineFrom">From engine Id</param>
        /// <param name="engineTo">To engine Id</param>
        public void SaveReportVariablesValues(EngineContextID engineFrom, EngineContextID engineTo)
        {
            IReportContext rcfrom = FindReportContext(engineFrom);
            IReportContext rcTo;
            // A null target means the values go to the report definition that owns the source
            // report context.
            if (engineTo == null)
            {
                rcTo = rcfrom.Parent.ReportDefinitionContext;
            }
            else
            {
                rcTo = FindReportContext(engineTo);
            }
            // Only values are copied, and only for variables that already exist on both sides.
            // System variables are always skipped.
            foreach (IReportVariable var in rcfrom.ReportVariables)
            {
                if (var.IsSystemVariable == false)
                {
                    IReportVariable to = rcTo.ReportVariables[var.ID];
                    if (to != null)
                    {
                        if (engineTo == null)
                        {
                            // When the target is the definition, every source variable is expected
                            // to be a ReportEngineVariable; any other type leaves engvar null and
                            // the next line throws.
                            ReportEngineVariable engvar = var as ReportEngineVariable;

                            //Engine variables inheriting data source values (for example, most of list
                            //report favorites conditions) cannot be saved to the server because they 
                            //are runtime artefacts (the engine passes them inside the parameters
                            //inside the data source query)
                            if (engvar.InheritsValue == false)
                            {
                                to.Value = var.Value;
                            }
                        }
                        else
                        {
                            to.Value = var.Value;
                        }
                    }
                }
            }
        }

        public void CopyReportVariables(EngineContextID engineFrom, EngineContextID engineTo, ECopyVariablesType variableTypes)
        {
            // Identical source and target (including both null) is a no-op.
            if (engineFrom == engineTo)
            {
                return;
            }

            // Null source means the report definition variables are pushed into the engine report
            // context.
            if (engineFrom == null)
            {
                //Copying report definition variables to the engine vars
                IReportContext frc = FindReportContext(engineTo);
                ReportEngineVariables refrom = frc.ReportVariables as ReportEngineVariables;
                if (refrom != null)
                {
                    foreach (ReportDefinitionVariable v in frc.Parent.ReportDefinitionContext.ReportVariables)
                    {
                        if (v.IsSystemVariable)
                        {
                            // A variableTypes value of 0 behaves like CopyAllVariables for system
                            // variables only. User variables are copied only for CopyAllVariables
                            // or CopyUserVariables.
                            if (variableTypes == ECopyVariablesType.CopyAllVariables || variableTypes == 0)
                            {
                                //Factory/Product settings variables ar enot added on the engine which may cause error on document generation
                                //after variable replacement
                                refrom.Add(v.ID, v.Name, string.Empty, v.Value, true, v.IsPersistent, v.InheritsValue);
                            }
                        }
                        else
                        {
                            if (variableTypes == ECopyVariablesType.CopyAllVariables || variableTypes == ECopyVariablesType.CopyUserVariables)
                            {
                                refrom.Add(v.ID, v.Name, v.DefaultValue, v.Value, false, v.IsPersistent, v.InheritsValue);
                            }
                        }
                    }
                    (frc.Parent as ReportBase).OnEngineVariablesCreated(frc);
                }
                return;
            }

            // Null target means the engine variables are synchronised back into the definition:
            // deletions first, then updates, then additions.
            if (engineTo == null)
            {
                //Copying engine vars to the report definition variables



                IReportContext fromreport = FindReportContext(engineFrom);
                ReportEngineVariables refrom = fromreport.ReportVariables as ReportEngineVariables;
                IReportContext toreport = fromreport.Parent.ReportDefinitionContext;
                ReportDefinitionVariables rdfvars = toreport.ReportVariables as ReportDefinitionVariables;
                // Refreshed first so the deletion check below compares against the current engine
                // variable set.
                refrom.Refresh();
                //Check if some variables were deleted in any one of engines, we must delete them
                //in the definition repository
                List<Guid> tobedeleted = new List<Guid>();
                foreach (IReportVariable rdv in rdfvars)
                {
                    if (refrom[rdv.ID] == null)
                    {
                        tobedeleted.Add(rdv.ID);
                    }
                }
                foreach (Guid id in tobedeleted)
                {
                    var ddel = rdfvars[id];
                    ddel.Delete();
                }
                // Every remaining definition variable now has an engine counterpart, so rev is
                // expected to be non-null here.
                foreach (IReportVariable rdv in rdfvars)
                {
                    if (rdv.IsSystemVariable == false)
                    {
                        ReportEngineVariable rev = refrom[rdv.ID] as ReportEngineVariable;
                        var to = rdv;
                        to.UniqueName = rev.UniqueName;
                        to.IsPersistent = rev.IsPersistent;
                        to.DefaultValue = rev.DefaultValue;

                        //Engine variables inheriting data source values (for example, most of list
                        //report favorites conditions) cannot be saved to the server because they 
                        //are runtime artefacts (the engine passes them inside the parameters
                        //inside the data source query)
                        if (rev.InheritsValue == false)
                        {
                            to.Value = rev.Value;
                        }
                        to.Update();
                    }
                }
                // Engine variables missing from the definition are added; a variable that inherits
                // its value is stored with a null value.
                foreach (ReportEngineVariable rev in refrom)
                {
                    if (rdfvars[rev.ID] == null)
                    {
                        IReportVariable tempvar = rdfvars.Add(rev.ID, rev.UniqueName, rev.DefaultValue, rev.InheritsValue?null:rev.Value,rev.IsPersistent);
                        // The engine variable takes back the unique name the definition assigned,
                        // which may differ from the one passed in.
                        rev.UniqueName = tempvar.UniqueName;
                    }
                }
                return;
            }
            else
            {
                //Copying engine variables to engine variables
                IReportContext frc = FindReportContext(engineTo);
                ReportEngineVariables refrom = frc.ReportVariables as ReportEngineVariables;
                IReportContext tor = FindReportContext(engineFrom);
                ReportEngineVariables to = tor.ReportVariables as ReportEngineVariables;
                foreach (ReportEngineVariable v in to)
                {
                    if (v.IsSystemVariable)
                    {
                        // System variables are added without a default value.
                        refrom.Add(v.ID, v.UniqueName, string.Empty, v.Value, v.IsSystemVariable, v.IsPersistent, v.InheritsValue);
                    }
                    else
                    {
                        refrom.Add(v.ID, v.UniqueName, v.DefaultValue, v.Value, v.IsSystemVariable, v.IsPersistent, v.InheritsValue);
                    }
                }
                return;
            }

        }
    }
}
