using System;
using System.Collections.Generic;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <remarks>This collection contains all members which have as Parent a
	/// AlnoLix.Tree.Dashboard.</remarks>
	public class DashboardWidgets : DataCollectionBase<DashboardWidget>
	{

		protected internal DashboardWidgets(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		/// <remarks>Working Collection call to fill a collection with the content of the Trashcan Dictionary for
		/// objects of type DashboardWidget</remarks>
		public DashboardWidgets RummageTrashcan()
		{
			CheckTimeStamp();
			OnAccess();
			// A separate read-only collection flagged as trash that shares the root and filter.
			// The widgets are not moved out of this collection.
			var widgetCol = new DashboardWidgets(null, true);
			widgetCol.IsTrash = true;
			widgetCol.Root(Root());
			widgetCol.WhereClause = WhereClause;
			foreach (var kv in TrashCan)
			{
				if (kv.Value != null)
				{
					widgetCol.InnerDictionary.Add(kv.Value.Identification(), kv.Value);
				}
			}
			// If TrashCan holds no widgets, the trash is read from the database and cached in
			// TrashCan for later calls.
			if (widgetCol.Count == 0)
			{
				try
				{
					widgetCol.Refresh(true);
					foreach (var widget in widgetCol)
					{
						TrashCan[widget.Identification()] = widget;
					}
				}
				catch (Exception ex)
				{
					ApplicationContext.Log.Error(GetType(), ex, null);
				}
			}
			if (widgetCol.Count == 0)
				return null;
			;
			return widgetCol;
		}

		public override string ObjectType()
		{
			return AlnoLix.Tree.DashboardWidget.OBJECT_TYPE;
		}

		internal override string IdentificationColumn()
		{
			return AlnoLix.Tree.DashboardWidget.MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return AlnoLix.Tree.DashboardWidget.OBJECTGROUP_SSO;
		}

		/// <remarks>this manages whether there are Foreign Keys that
		/// do not have to be there always. For example a scenario has either need of a dashboard or a server Farm. 
		/// Where there is a need of type of multiple ParentType</remarks>
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <remarks>Verifies that this type supports Versioning</remarks>
		internal override bool CheckoutEnabled()
		{
			return true;
		}

		internal Dashboard Parent
		{
			get { return (Dashboard)ParentObject; }
		}

		// Summary:
		//     Factory method for creating a AlnoLix.Tree.DashboardWidget from a data row.
		protected internal override DashboardWidget CreateMember(DataRow dr)
		{
			// Throws if the identification column is DBNull or not a valid GUID.
			var id = new Guid(dr[IdentificationColumn()].ToString());
			var widg = Root().Factory.CreateDashboardWidget(id, this, IsReadOnly);
			if (widg != null)
			{
				// Rows are not reapplied to objects that are already valid or checked out, so
				// local edits are not overwritten.
				if (!widg.IsValid && !widg.IsCheckedout)
					widg.Refresh(dr);
				;
			}

			// A missing or invalid StampStatus column is ignored silently. In that case InitStatus
			// and PostInitialize are also skipped.
			try
			{
				EObjectStatus status = (EObjectStatus)global::System.Convert.ToInt32(dr["StampStatus"]);

				widg.InitStatus(status, false);
				widg.PostInitialize();
			}
			catch (Exception)
			{
			}


			return widg;
		}

		// Summary:
		//     Adds a new AlnoLix.Tree.DashboardWidget with a default GUID to the AlnoLix.Tree.DashboardWidgets
		//     collection.
		public DashboardWidget Add()
		{
			return Add(Guid.NewGuid());
		}

		// Summary:
		//     Add a new AlnoLix.Tree.DashboardWidget with a given GUID to the AlnoLix.Tree.DashboardWidgets
		//     collection.
		public DashboardWidget Add(Guid id)
		{
			DashboardWidget functionReturnValue = null;
			OnAccess();
			// Read-only collections throw. A null result means the factory returned null.
			if (!IsReadOnly)
			{
				var widg = Root().Factory.CreateDashboardWidget(id, this, IsReadOnly);
				if (widg != null)
				{
					widg.InitStatus(EObjectStatus.Inserted, true);
					// The owning dashboard's ID must be set before PostInitialize and before the
					// widget is added to the collection.
					widg.IDDashboard = ParentObject.Identification();
					widg.PostInitialize();
					AddMemberToCollection(widg);
					functionReturnValue = widg;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(ObjectType());
			}
			return functionReturnValue;
		}
	}
}
