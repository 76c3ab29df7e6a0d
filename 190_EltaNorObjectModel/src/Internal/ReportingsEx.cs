/*
 * Presents a Project's report catalogs through IReportCatalogCollection on top of the Reportings
 * base collection, casting base lookups to IReportCatalog. Add creates a catalog through the base
 * class, names and persists it, then raises Added. Refresh reloads the base collection, then
 * raises Refreshed.
 */
using System;
using System.Collections;

using EltaNor.Common;
using EltaNor.ObjectModel.Events;
using AlnoLix.Tree;
using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel.Internal
{
    internal sealed class ReportingsEx : Reportings, IReportCatalogCollection, IEnumerable
	{
        public Project parentProject;

        public event EventHandler<ReportCatalogEventArgs> Added;
        public event EventHandler<ReportCatalogCollectionEventArgs>  Refreshed;

        public ReportingsEx(DataObjectBase Parent) : base(Parent, false) 
		{
			// The cast throws InvalidCastException when the parent is not a Project, so this
			// collection can only be built under a project.
			parentProject = (Project) Parent;
		}

        #region IReportCatalogCollection Members

        public IReportCatalog this[Int32 index]
		{
			get
			{
				return (IReportCatalog) base[index];
			}
		}

        public IReportCatalog this[Guid guid]
		{
			get
			{
				return (IReportCatalog) base[guid];
			}
		}

        public IReportCatalog this[string name]
		{
			get
			{
				return (IReportCatalog) base[name];
			}
        }

        public CollectionPermissionAccess Permission
        {
            get
            {
                // Read is always granted. Insert is OR-ed in only when the project inherits edit
                // permission, which gives Read | Insert in that case and Read alone otherwise.
                CollectionPermissionAccess result = CollectionPermissionAccess.Read;

                if (parentProject.GetInheritedPermission(PermissionID.ObjectPermission.Edit))
                {
                    result |= CollectionPermissionAccess.Insert;
                }

                return result;
            }
        }


        public ICollection SortedByName
        {
            get
            {
                // Sorting a new ArrayList copy leaves the dictionary order unchanged, and each
                // call returns a fresh snapshot.
                ArrayList list = new ArrayList(Dictionary.Values);
                list.Sort(new ReportCatalogNameComparer());

                return list;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return Dictionary.Values.GetEnumerator();
        }


        public bool Refresh()
        {
            // Refreshed is raised only after the reload, so handlers see the new contents, and the
            // method returns true in every case.
            base.Refresh(true);

            OnRefreshed(new ReportCatalogCollectionEventArgs(this));

            return true;
        }

        public IReportCatalog Add(String name, String description, ReportCatalogType reportCatalogType)
        {
            // Any type other than EvroLix becomes a plain catalog.
            ReportingEx reportingEx = (ReportingEx)base.Add(reportCatalogType == ReportCatalogType.EvroLix ? ExtenderEReportingType.Id(EReportingType.ApplicationStudio) : ExtenderEReportingType.Id(EReportingType.TORVODEX_AG_REPORT_CATALOG));
            // Name and Description are set before the update so the persisted catalog carries
            // them, and Added fires only once it is stored.
            reportingEx.Name = name;
            reportingEx.Description = description;
            DWCoreObjectUpdater.Update(reportingEx);

            OnAdded(new ReportCatalogEventArgs(reportingEx));

            return reportingEx;
		}

		#endregion

        #region Event Handlers

        private void OnAdded(ReportCatalogEventArgs e)
        {
            if (Added != null)
            {
                Added(this, e);
            }
        }

        private void OnRefreshed(ReportCatalogCollectionEventArgs e)
        {
            if (Refreshed != null)
            {
                Refreshed(this, e);
            }
        }

        #endregion

        #region IReportCatalogCollection Members


        int IReportCatalogCollection.Count
        {
            get { return base.Count; }
        }

        #endregion
    }
}
