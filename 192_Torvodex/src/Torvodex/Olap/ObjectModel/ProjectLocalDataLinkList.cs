/*
 * Wraps a DataLinkListModel as a project-local list bound to a data-link database alias. The model
 * stores the alias as a typed string. When that is not a plain value, the list is variable and
 * Alias returns null. Column names are not stored. Columns obtains a list executor from the parent
 * subsystem, runs a one-level calculation, and reads the names from the resulting reader.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using QuaneRa.Executor;
using QuaneRa.Executor.ListObjectModel;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace Torvodex.Olap.ObjectModel
{
    internal sealed class ProjectLocalDataLinkList : ProjectLocalList<DataLinkListModel>, ILocalDataLinkList
    {
        public ProjectLocalDataLinkList(OlapSubSystem _parent, IContextObject _parentContext, string name,
            IDataLinkDatabaseAlias alias)
            : base(_parent, _parentContext)
        {
            model.Value = new DataLinkListModel();
            // The Alias setter also sets UName to the alias name. The lines below overwrite UName
            // only when a name is given.
            this.Alias = alias;
            if (!string.IsNullOrEmpty(name))
            {
                model.Value.UName = name;
            }
            else
            {
                model.Value.UName = alias.UniqueName;
            }
            // Name is always the alias unique name, whatever name was passed.
            model.Value.Name = alias.UniqueName;
            Initialize();
        }

        public ProjectLocalDataLinkList(OlapSubSystem _parent, IContextObject _parentContext, string name, DataLinkListModel _model,
            bool reuseListModel)
            : base(_parent, _parentContext)
        {
            // With reuseListModel true, the caller's model is shared and name is ignored.
            // Otherwise a clone gets UName from name, its own UName, or the alias, in that order,
            // and Name falls back to the alias.
            if (reuseListModel)
            {
                model.Value = _model;
            }
            else
            {
                model.Value = _model.Clone() as DataLinkListModel;
                if (name.Length != 0)
                {
                    model.Value.UName = name;
                }
                else if (string.IsNullOrEmpty(model.Value.UName))
                {
                    model.Value.UName = _model.Alias;
                }
                if (string.IsNullOrEmpty(model.Value.Name))
                {
                    model.Value.Name = _model.Alias;
                }
            }
            Initialize();
        }

        public override ListType Type
        {
            get { return ListType.Local | ListType.DataLink; }
        }

        public override bool IsVariable
        {
            // Variable whenever the alias is held as anything other than a plain value.
            get { return model.Value.Alias.Type != ValueType.Value; }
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
                // The assigned model's UName is replaced by its alias.
                model.Value.UName = model.Value.Alias;
            }
        }

        [Browsable(false)]
        public override List<TypedString> Columns
        {
            get
            {
                List<TypedString> columns = new List<TypedString>();
                {
                    // Each read runs a real calculation. Any exception from getting the executor,
                    // calculating or reading is swallowed, and an empty list is returned.
                    try
                    {
                        IListExecutor executor = this.parent.GetListExecutor(Type, model.Value, this.ContextObject);
                        CalculationParameters createParameters = this.CreateCalculationParameters();
                        // Only one level is expanded, since only the reader's column names are
                        // used.
                        createParameters.LevelsToExpand = 1;
                        using (IMemberDataReader reader = executor.Calculate(model.Value, createParameters, ContextObject))
                        {
                            columns.AddRange(reader.Columns.Select<string, TypedString>(delegate(string column) { return new TypedString(column); }));
                        }
                    }
                    catch
                    {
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

        public IDataLinkDatabaseAlias Alias
        {
            get
            {
                if (this.IsVariable)
                {
                    return null;
                }
                // Null also results when no alias of that name exists or it is not a data-link
                // alias.
                return parent.DatabaseAliases[model.Value.Alias] as IDataLinkDatabaseAlias;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("List: Alias cannot be set to null.");
                }

                // The name is stored as a plain value, making the list non-variable, and UName
                // follows the alias.
                model.Value.Alias = value.UniqueName;
                model.Value.Alias.Type = ValueType.Value;
                model.Value.UName = model.Value.Alias;
            }
        }
    }
}
