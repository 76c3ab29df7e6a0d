/*
 * Decides whether server and client lists can be added under a dimension. The answer depends on
 * Insert permission on the lists of the dimension's default hierarchy, the application type and
 * the kind of alias.
 */
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using AlnoLix.ObjectModel;
namespace EltaNor.Panes.DatabasePane.Nodes
{
	internal class ListItemHelpers 
	{
		public static void GetListItemsEnableStatus(IDimension dimension, ApplicationType applicationType, out bool serverListEnabled, out bool clientListEnabled)
		{
			bool enableStatus = CanAddListToHierarchy(GetDefaultHierarchy(dimension));

			serverListEnabled = enableStatus;
			// In the Refresher application, client lists are always disabled; otherwise both flags
			// start from the same permission result.
			clientListEnabled = applicationType == ApplicationType.Refresher ? false : enableStatus;

			IDatabaseAlias alias = dimension.Parent.Parent;
			// Server lists are turned off for a PredefinedOnCore alias that uses the
			// DatamartDatabase driver, whatever the permission says.
			if(alias.Type == DatabaseAliasType.PredefinedOnCore && alias.Driver == DatabaseInterfaces.ProviderDriver.DatamartDatabase)
			{
				serverListEnabled = false;
			}
		}

		private static bool CanAddListToHierarchy(IHierarchyBase hirearchy)
		{
			return hirearchy != null && hirearchy.Lists != null
				&& (hirearchy.Lists.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
		}

		private static IHierarchy GetDefaultHierarchy(IDimension dimension)
		{
			if(dimension != null && dimension.Hierarchies != null && dimension.Hierarchies.Count > 0)
			{
				// If no hierarchy has the default unique name, the first hierarchy is used. With
				// no hierarchies this returns null, and CanAddListToHierarchy then yields false.
				IHierarchy hierarchy = dimension.Hierarchies[dimension.DefaultHierarchyUniqueName];
				if(hierarchy == null)
				{
					return dimension.Hierarchies[0];
				}
				else
				{
					return hierarchy;
				}
			}

			return null;
		}

	}
}
