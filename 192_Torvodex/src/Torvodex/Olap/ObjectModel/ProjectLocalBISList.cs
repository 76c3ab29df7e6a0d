/*
 * Wraps a BISListModel as a project-local list whose rows come from an export service under a BIS
 * database alias. The model holds the alias and export service as typed strings. If either is not
 * a plain value, the list is variable, and Alias and ExportService return null instead of
 * resolving. Columns come from the model's enabled column items, filtered against the resolved
 * service, and fall back to every output column of that service. Both constructors fill the model
 * before calling Initialize.
 */
using QuateTo.Tools.Xml;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using QuaneRa.Executor.ListObjectModel;
using QuaneRa.Executor;
using System.Collections.Generic;
using System;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace Torvodex.Olap.ObjectModel
{
    internal sealed class ProjectLocalBISList : ProjectLocalList<BISListModel>, ILocalBISList
    {
        public ProjectLocalBISList(OlapSubSystem _parent, IContextObject _parentContext, string name, IExportService service)
            : base(_parent, _parentContext)
        {
            model.Value = new BISListModel();
            // The ExportService setter writes the alias and service names into the model as plain
            // values, so the model must exist first.
            this.ExportService = service;
            model.Value.UName = service.UniqueName;
            // A non-empty name becomes the display Name. Otherwise the service's display name is
            // used.
            if (!string.IsNullOrEmpty(name))
            {
                model.Value.Name = name;
            }
            else
            {
                model.Value.Name = service.DisplayName;
            }
            Initialize();
        }

        public ProjectLocalBISList(OlapSubSystem _parent, IContextObject _parentContext, string name, BISListModel _model,
            bool reuseListModel)
            : base(_parent, _parentContext)
        {
            // With reuseListModel true, the caller's model object is shared and name is ignored.
            // Otherwise a clone is edited, leaving the caller's model untouched.
            if (reuseListModel)
            {
                model.Value = _model;
            }
            else
            {
                model.Value = _model.Clone() as BISListModel;
                // UName precedence is the given name, then the clone's own UName, then the alias.
                // Example: name "" with an empty UName and Alias "A" gives UName "A".
                if (name.Length != 0)
                {
                    model.Value.UName = name;
                }
                else if (string.IsNullOrEmpty(model.Value.UName))
                {
                    model.Value.UName = _model.Alias;
                }
                // Name is filled only when the clone has none.
                if (string.IsNullOrEmpty(model.Value.Name))
                {
                    model.Value.Name = name;
                }
            }
            Initialize();
        }

        public override ListType Type
        {
            get { return ListType.Local | ListType.BIS; }
        }

        public override bool IsVariable
        {
            // True when either the alias or the export service is held as anything other than a
            // plain value.
            get { return model.Value.Alias.Type != ValueType.Value || model.Value.ExportService.Type != ValueType.Value; }
        }

        public override ListModel Model
        {
            get
            {
                return model.Value;
            }
            set
            {
                base.Model = value;
                // After assignment, UName is reset to the alias, replacing any UName the incoming
                // model carried.
                model.Value.UName = model.Value.Alias;
            }
        }

        public override List<TypedString> Columns
        {
            get
            {
                List<TypedString> columns = new List<TypedString>();
                // For a non-variable list, this can throw InvalidListParentException, which
                // propagates out of Columns.
                IExportService service = ExportService;
                // Model columns are used only when the column list exists and Enable is true.
                if (model.Value.Columns != null && model.Value.Columns.Items != null && model.Value.Columns.Enable.Value == true)
                {
                    foreach (TypedString item in model.Value.Columns.Items)
                    {
                        // An item is kept when there is no service to check against, when it is
                        // not a plain value, or when the service has a column of that name. Kept
                        // items are deep copies.
                        if (service == null || item.Type != ValueType.Value || service.Columns[item.Value] != null)
                        {
                            columns.Add(item.DeepCopy());
                        }
                    }
                }
                // If no item survived and a service exists, every output column of the service is
                // listed. A variable list with no usable items returns an empty list.
                if (columns.Count == 0 && service != null)
                {
                    foreach (IOutputColumn column in service.Columns)
                    {
                        columns.Add(new TypedString(column.UniqueName));
                    }
                }
                return columns;
            }
        }

        public override void Copy(XmlBuilder builder, ContextObjectIDManager coManager)
        {
        }

        public override void Overwrite(XmlLoader loader, ContextObjectIDManager coManager, bool protectPosition, bool updateDependencies)
        {
        }

        public IBISDatabaseAlias Alias
        {
            get
            {
                if (IsVariable)
                {
                    return null;
                }
                // Null also results when the named alias is not a BIS alias.
                return parent.DatabaseAliases[model.Value.Alias] as IBISDatabaseAlias;
            }
        }

        public IExportService ExportService
        {
            get
            {
                if (IsVariable)
                {
                    return null;
                }
                // Unlike Alias, a missing or non-BIS alias throws here.
                IBISDatabaseAlias alias = parent.DatabaseAliases[model.Value.Alias] as IBISDatabaseAlias;
                if (alias == null)
                {
                    throw new InvalidListParentException(this, InvalidListParentException.ParentType.Alias, model.Value.Alias);
                }
                // The service is searched for by name in the alias's export service root group.
                IExportService service = (alias as DatabaseAlias).ExportServiceRootGroup.FindService(model.Value.ExportService, true);
                if (service == null)
                {
                    throw new InvalidListParentException(this, InvalidListParentException.ParentType.ExportService, model.Value.ExportService);
                }
                return service;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("List: ExportService cannot be set to null.");
                }
                // The alias name is taken from the service's parent ExportServiceGroup. Both
                // values are stored as plain values, which makes the list non-variable.
                model.Value.Alias.Value = (value.Parent as ExportServiceGroup).Alias.UniqueName;
                model.Value.Alias.Type = ValueType.Value;
                model.Value.ExportService.Value = value.UniqueName;
                model.Value.ExportService.Type = ValueType.Value;
            }
        }
    }
}
