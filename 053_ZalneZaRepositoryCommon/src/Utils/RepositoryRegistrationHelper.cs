using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Extenders;

namespace ZalneZa.Repository.Common.Utils
{
  /// <summary>
  /// This class provides Helper methods to work with repository registrations.
  /// </summary>
  public static class RepositoryRegistrationHelper
  {
    /// <summary>
    /// Expands the applications by replacing the <see cref="ObjectId.Empty"/> with all registered applications.
    /// </summary>
    /// <param name="apps">The applications that need to be expanded.</param>
    /// <returns>The result array based on the expanded list.</returns>
    public static ObjectId[] ExpandApplications(ObjectId[] apps)
    {
      return ExpandApplications(apps != null ? apps.ToList() : null).ToArray();
    }
    /// <summary>
    /// Expands the descriptors by replacing the <see cref="ObjectId.Empty"/> with all registered applications.
    /// </summary>
    /// <param name="apps">The apps.</param>
    /// <returns>The result list of application descriptors based on the expanded list.</returns>
    public static List<ApplicationDescriptor> ExpandApplicationsToDescriptors(List<ObjectId> apps)
    {
      // Each expanded id goes through Applications.Get, including ids that are not registered.
      return ExpandApplications(apps).Select(Applications.Get).ToList();
    }
    /// <summary>
    /// Expands the applications by replacing the <see cref="ObjectId.Empty"/> with all registered applications.
    /// </summary>
    /// <param name="apps">The applications that need to be expanded.</param>
    /// <returns>The result list based on the expanded list.</returns>
    public static List<ObjectId> ExpandApplications(List<ObjectId> apps)
    {
      // A null list gives an empty list and never throws, so the array and descriptor overloads
      // can pass null through.
      if (apps == null)
      {
        return new List<ObjectId>();
      }
      // Duplicates are dropped first, so {Empty, Empty} still counts as the single Empty entry.
      var items = apps.Distinct().ToList();
      // Empty only means "all applications" when it is the sole distinct entry; {Empty, A} stays
      // as given, Empty included.
      if ((items.Count == 1) && (items[0] == ObjectId.Empty))
      {
        // The Empty marker is swapped for the ids of everything registered right now, so the
        // result follows the current registrations.
        return Applications.All.Select(app => app.Id).ToList();
      }
      return items;
    }
    /// <summary>
    /// Collapses the applications by replacing the list of all registered applications or list containing only one item <see cref="ObjectId.Empty"/>.
    /// </summary>
    /// <param name="descriptors">The application descriptors.</param>
    /// <returns>New collapsed array of application ids.</returns>
    public static ObjectId[] CollapseApplications(IEnumerable<ApplicationDescriptor> descriptors)
    {
      // Null descriptors are treated as an empty sequence, so the result is an empty array.
      return CollapseApplications(descriptors.EmptyIfNull().Select(d => d.Id).ToList()).ToArray();
    }
    /// <summary>
    /// Collapses the applications by replacing the list of all registered applications or list containing only one item <see cref="ObjectId.Empty"/>.
    /// </summary>
    /// <param name="apps">The applications that need to be collapsed.</param>
    /// <returns>New collapsed array of application ids.</returns>
    public static ObjectId[] CollapseApplications(ObjectId[] apps)
    {
      return CollapseApplications(apps != null ? apps.ToList() : null).ToArray();
    }
    /// <summary>
    /// Collapses the applications by replacing the list of all registered applications or list containing only one item <see cref="ObjectId.Empty"/>.
    /// </summary>
    /// <param name="apps">The applications that need to be collapsed.</param>
    /// <returns>New collapsed list of application ids.</returns>
    public static List<ObjectId> CollapseApplications(List<ObjectId> apps)
    {
      if (apps == null)
      {
        return new List<ObjectId>();
      }
      var items = apps.Distinct().ToList();
      // Collapsing compares only counts, not ids, so any distinct list as long as Applications.All
      // also becomes { Empty }. For example, with 3 registered apps, {A, A, B, C} distinct to 3
      // and collapse.
      if (((items.Count == 1) && (items[0] == ObjectId.Empty)) || (items.Count == Applications.All.Count()))
      {
        return new List<ObjectId> { ObjectId.Empty };
      }
      return items;
    }
  }
}
