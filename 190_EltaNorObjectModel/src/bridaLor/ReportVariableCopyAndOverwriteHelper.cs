/*
 * Writes report variables to XML with XmlBuilder and reads them back with XmlLoader, either as one
 * variable element or as a wrapper of many. Import resolves each element to an existing variable
 * or a newly added one, then lets Overwrite load the stored fields into it. A
 * ContextObjectIDManager, shared across the import, records which old context object ID became
 * which new variable, so later elements with the same ID reach the same variable. For system
 * variables only the name, description and context ID travel, and value, default and persistence
 * are left as they are.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using QuateTo.ObjectModel;
using EltaNor.Common;
using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel.bridaLor
{
    internal class ReportVariableCopyAndOverwriteHelper
    {
        protected internal static void Export(IVariableBase variable, XmlBuilder builder)
        {
            // The ID, name and SystemVariable flag are written as attributes and the rest as child
            // elements, and Overwrite and Import read them back by the same names.
            builder.BeginElement("ReportVariable", "ID", variable.ID);
            builder.AddAttribute("Name", variable.UniqueName);
            builder.AddAttribute("SystemVariable", variable.IsSystemVariable);
            builder.AddElement("Description", variable.Description);
            builder.AddElement("ContextObjectID", variable.ContextObject.ID);
            
            // We don't copy Value, DefaultValue and Persistent for SystemVariables
            if (!variable.IsSystemVariable)
            {
                builder.AddElement("Value", variable.Value);
                builder.AddElement("DefaultValue", variable.DefaultValue);
                builder.AddElement("Persistent", variable.IsPersistent);
            }

            builder.EndElement();
        }

        protected internal static void Overwrite(IVariableBase variable, XmlLoader loader)
        {
            // Any other node name leaves the variable untouched and skips Update.
            if ((loader.NodeName.CompareTo("ReportVariable") == 0) ||                   // Common export/import
                (loader.NodeName.CompareTo("ProjectVariable") == 0))                    // Backwards compatibility 
            {
                // Read attributes and elements
                string uniqueName, description, value, defaultValue;
                bool systemVariable; 
                bool persistent;


                loader.ReadAttribute("SystemVariable", out systemVariable);
                loader.ReadAttribute("Name", out uniqueName);
                loader.ReadElement("Description", out description);
                loader.ReadElement("Value", out value);
                loader.ReadElement("DefaultValue", out defaultValue);
                loader.ReadElement("Persistent", out persistent);

                //Update attributes
                variable.Description = description;
                if (!systemVariable) // We don't care about name for system variables.
                {                    // It doesn't mean system variables cannot be renamed - it's just not important for us.
                    variable.UniqueName = uniqueName;
                    variable.Value = value;
                    variable.DefaultValue = defaultValue;
                    variable.IsPersistent = persistent;
                }
                    

                // Update runs for system variables too, so a changed description is still saved.
                variable.Update();
            }

        }

        protected internal static void Export(IReportVariables variables, XmlBuilder builder)
        {
            builder.BeginElement("ReportVariables");

            foreach (IReportVariable var in variables)
            {
                // System and system-user variables are left out of a collection export, so only
                // user-defined variables are written.
                if (!var.IsSystemUserVariable && !var.IsSystemVariable)
                {
                    var.Copy(builder);
                }
            }

            builder.EndElement();
        }

        protected internal static IList<IReportVariable> Import(IReportVariables variables, XmlLoader loader, ContextObjectIDManager coManager, bool createNew)
        {

            // Holds each variable that was resolved, in element order, and stays empty when the
            // node name matches neither accepted form.
            IList<IReportVariable> createdVariables = new List<IReportVariable>();
            IReportVariable variable = null;
            string oldCoID = null;
            if ((loader.NodeName.CompareTo("ReportVariables") == 0) ||
                (loader.NodeName.CompareTo("ProjectVariables") == 0))
            {
                loader.ForEachChildElement(() =>
                    {
                        // The variable is captured from the enclosing method, so it must be
                        // cleared for each element. Otherwise an element that resolves to nothing
                        // would overwrite the previous element's variable again.
                        variable = null;

                        // We try to read context object id for all vars
                        loader.ReadElement("ContextObjectID", out oldCoID);
                        ContextObjectID id = new ContextObjectID(oldCoID);
                        bool systemVariable;
                        loader.ReadAttribute("SystemVariable", out systemVariable);

                        // A system variable with a non-global context ID is matched to an existing
                        // system variable by exact name, and the first match wins. One with a
                        // global ID matches neither branch and is skipped, as is a name with no
                        // match.
                        if (systemVariable && !id.IsGlobal)
                        {
                            string name;
                            loader.ReadAttribute("Name", out name);

                            foreach (IReportVariable v in variables)
                            {
                                if (v.IsSystemVariable && v.UniqueName.CompareTo(name) == 0)
                                {
                                    variable = v;
                                    break;
                                }
                            }
                        }
                        else if (!systemVariable)
                        {
                            // We create new variable only if there is no variable with the same context object ID
                            if ((createNew || (variables[id.ID] == null)) && !coManager.Contains(id))
                            {
                                // The placeholder name and the empty value and description are
                                // replaced when Overwrite reads the element. Mapping the old ID to
                                // the new variable's ID lets later elements with the same old ID
                                // find it.
                                variable = variables.Add("NewPastedVariable", String.Empty, String.Empty, false);
                                coManager.Add(id, variable.ContextObject.ID);
                            }
                            else
                            {
                                // If the coID is found in coManager, we return that variable
                                variable = variables[coManager.Contains(id) ? coManager[id].ID : id.ID];
                            }
                        }

                        if (variable != null)
                        {
                            variable.Overwrite(loader);
                            // Example: with createNew true and two elements sharing one context
                            // ID, the first element creates and maps a variable. The second is
                            // routed through the mapping to that same variable, so it is
                            // overwritten twice and listed twice.
                            createdVariables.Add(variable);
                        }
                    }
            );
            }
            else if ((loader.NodeName.CompareTo("ReportVariable") == 0) ||
                     (loader.NodeName.CompareTo("ProjectVariable") == 0))
            {
                // A single variable element is resolved in place, without iterating children. The
                // system-variable name match and the create-and-map step follow the same rules as
                // in the loop above.
                loader.ReadElement("ContextObjectID", out oldCoID);
                ContextObjectID id = new ContextObjectID(oldCoID);
                bool systemVariable;
                loader.ReadAttribute("SystemVariable", out systemVariable);

                if (systemVariable && !id.IsGlobal)
                {
                    string name;
                    loader.ReadAttribute("Name", out name);

                    foreach (IReportVariable v in variables)
                    {
                        if (v.IsSystemVariable && v.UniqueName.CompareTo(name) == 0)
                        {
                            variable = v;
                            break;
                        }
                    }
                }
                else if (!systemVariable)
                {
                    // We create new variable only if there is no variable with the same context object ID
                    if ((createNew || (variables[id.ID] == null)) && !coManager.Contains(id))
                    {
                        variable = variables.Add("NewPastedVariable", String.Empty, String.Empty, false);
                        coManager.Add(id, variable.ContextObject.ID);
                    }
                    else
                    {
                        // If the coID is found in coManager, we return that variable
                        variable = variables[id.ID];
                    }
                }

                if (variable != null)
                {
                    createdVariables.Add(variable);
                    variable.Overwrite(loader);
                }

            }

            return createdVariables;
        }
    }
}
