using System.Linq;
using ZalneZa.Log;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary>
  /// A collection of history instances for 'DashboardRolePermission' object with specified ID.
  /// Returned data is read-only.
  /// </summary>
  /// <remarks>
  /// Automatically generated.
  /// Specific specification is not used.
  /// 
  /// This class is replaceable.  To customize this class please override it!
  /// </remarks>
  public class DashboardRolePermissionHistories : HistoryCollectionBase<DashboardRolePermissionHistory>
  {
    /// <summary>
    /// Creates a new instance of <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardRolePermissionHistory"/>  and sets a reference to a parent object.
    /// </summary>
    /// <returns>The created representation of DashboardRolePermissionHistory object.</returns>
    /// <remarks>
    /// Calls 'Repository.Factory.CreateDashboardRolePermissionHistory' internally.
    /// </remarks>
    protected override DashboardRolePermissionHistory CreateHistory()
    {
      // Each history entry gets this collection's parent, so every version refers to the same
      // DashboardRolePermission.
      return Repository.Factory.CreateDashboardRolePermissionHistory(Repository, Parent);
    }

    /// <summary>
    /// Initializes new instance of <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardRolePermissionHistories"/> class.
    /// </summary>
    public DashboardRolePermissionHistories()
    {
    }
  } // DashboardRolePermissionHistories
} // ZalneZa.Repository.Metadata.Objects

namespace ZalneZa.Repository.Metadata.Objects
{
  // *** Specific specification is used ***
  //
  // *** This class is replaceable.  To customize this class please override it! ***

  /// <summary>
  /// Defines semantic object that represents history data for one version of 'DashboardRolePermission' instance.
  /// This is read-only object.
  /// </summary>
  /// <remarks>
  /// Automatically generated.
  /// Specific specification is used.
  /// 
  /// This class is replaceable.  To customize this class please override it!
  /// </remarks>
  [AspectTypeDependency(AspectDependencyAction.Order, AspectDependencyPosition.After, typeof(DataObjectTransactionSupportAttribute))]
  public class DashboardRolePermissionHistory : HistoryBase
  {
    /// <summary>
    /// Initializes new instance of <see cref="T:ZalneZa.Repository.Metadata.Objects.DashboardRolePermissionHistory"/> class and sets parent object.
    /// </summary>
    /// <remarks>
    /// This constructor is a part of a framework and should never be called explicitly.
    /// 
    /// Automatically generated.
    /// 
    /// This constructor is a part of a framework so its visibility must be marked as "internal".
    /// </remarks>
    internal DashboardRolePermissionHistory(DataObjectBase parent) : base(parent)
    {}

    /// <summary>
    /// Gets the IDFolderOrDashboard property value.
    /// </summary>
    public ObjectId IDFolderOrDashboard { get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardRolePermission.Properties.IDFolderOrDashboard); } }

    /// <summary>
    /// Gets the IDModelRole property value.
    /// </summary>
    public ObjectId IDModelRole { get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardRolePermission.Properties.IDModelRole); } }

    /// <summary>
    /// Gets the IDPermission property value.
    /// </summary>
    public ObjectId IDPermission { get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardRolePermission.Properties.IDPermission); } }

    /// <summary>
    /// Gets the IDProjectContent value.
    /// </summary>
    public ObjectId IDProjectContent { get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.DashboardRolePermission.Properties.IDProjectContent); } }

    /// <summary>
    /// Gets the ProjectContentState value.
    /// </summary>
    public int ProjectContentState { get { OnAccess(); return RawData.GetValue<int>(ObjectDescriptors.DashboardRolePermission.Properties.ProjectContentState); } }

    /// <summary>
    /// Gets the IsProjectContentProtected value.
    /// </summary>
    public bool IsProjectContentProtected { get { OnAccess(); return RawData.GetValue<bool>(ObjectDescriptors.DashboardRolePermission.Properties.IsProjectContentProtected); } }
  } // DashboardRolePermissionHistory
} // ZalneZa.Repository.Metadata.Objects
