/*
 * Wraps a RelationalListModel as a project-local list bound to a relational database alias. Alias
 * resolution, variability and the constructors follow the same rules as the other local lists.
 * Columns comes from a one-level calculation, and any failure yields an empty list. The model may
 * carry queries for several database providers. Query picks the one matching the resolved alias's
 * provider type and otherwise uses the model's default query. Calculate runs the list with a
 * caller-chosen expansion depth.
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
    internal sealed class ProjectLocalRelationalList : ProjectLocalList<RelationalListModel>, ILocalRelationalList
    {
        public ProjectLocalRelationalList(OlapSubSystem _parent, IContextObject _parentContext, string name,
            IRelationalDatabaseAlias alias) : base(_parent, _parentContext)
        {
            model.Value = new RelationalListModel();
            // Setting Alias stores the alias name as a plain value and sets UName to it. A
            // non-empty name then replaces UName.
            this.Alias = alias;
            if (!string.IsNullOrEmpty(name))
            {
                model.Value.UName = name;
            }
            else
            {
                model.Value.UName = alias.UniqueName;
            }

            // Name is always the alias unique name.
            model.Value.Name = alias.UniqueName;
            Initialize();
        }

        public ProjectLocalRelationalList(OlapSubSystem _parent, IContextObject _parentContext, string name, RelationalListModel _model,
            bool reuseListModel)
            : base(_parent, _parentContext)
        {
            // With reuseListModel true, the caller's model is shared and name is ignored.
            // Otherwise a clone is edited, with UName taken from name, its own UName, or the
            // alias, in that order.
            if (reuseListModel)
            {
                model.Value = _model;
            }
            else
            {
                model.Value = _model.Clone() as RelationalListModel;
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
            get { return ListType.Local | ListType.Relational; }
        }

        public override bool IsVariable
        {
            // Variable whenever the alias is not held as a plain value.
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
                // The incoming model's UName is replaced by its alias.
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
                    // Each read runs a calculation with one level expanded. Any exception is
                    // swallowed, so failure shows only as an empty column list.
                    try
                    {
                        IListExecutor executor = this.parent.GetListExecutor(Type, model.Value, this.ContextObject);
                        CalculationParameters createParameters = this.CreateCalculationParameters();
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

        public IRelationalDatabaseAlias Alias
        {
            get
            {
                if (this.IsVariable)
                {
                    return null;
                }
                // Null for a variable list, an unknown alias, or an alias that is not relational.
                return parent.DatabaseAliases[model.Value.Alias] as IRelationalDatabaseAlias;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("List: Alias cannot be set to null.");
                }
                // The name is stored as a plain value, making the list non-variable, and UName
                // follows it.
                model.Value.Alias = value.UniqueName;
                model.Value.Alias.Type = ValueType.Value;
                model.Value.UName = model.Value.Alias;
            }
        }

        public ListQuery Query
        {
            get
            {
                // Null when the alias does not resolve, including whenever the list is variable.
                DatabaseAlias alias = this.Alias as DatabaseAlias;
                if(alias == null)
                    return null;

                // Example: with alias provider "X" and queries for "Y" and "X", the "X" query is
                // returned. With no "X" query, DefaultQuery is used.
                ListQuery query = GetQuery((alias.Settings as DatabaseAliasSettings).ProviderType);
                if (query == null)
                    query = model.Value.DefaultQuery;
                return query;
            }
        }

        public ListQuery GetQuery(IDatabaseProviderType provider)
        {
            if (model.Value.Queries != null && model.Value.Queries.Queries != null)
                return model.Value.Queries.Queries.FirstOrDefault(q => String.Equals(q.Provider, provider.UniqueName));
            return null;
        }

        public ListQuery GetQuery(string providerName)
        {
            // Same lookup by a name string. Null when the model has no query collection or no
            // match.
            if (model.Value.Queries != null && model.Value.Queries.Queries != null)
                return model.Value.Queries.Queries.FirstOrDefault(q => String.Equals(q.Provider, providerName));
            return null;
        }

        public IMemberDataReader Calculate(int rowCount)
        {
            IListExecutor executor = this.parent.GetListExecutor(Type, model.Value, this.ContextObject);
            CalculationParameters createParameters = this.CreateCalculationParameters();
            // rowCount is passed as the number of levels to expand.
            createParameters.LevelsToExpand = rowCount;
            // The returned reader is not disposed here, so the caller owns it.
            return executor.Calculate(model.Value, createParameters, ContextObject);
        }
    }
}
