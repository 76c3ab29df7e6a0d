/*
 * Exposes one historical record of a shared string as a read-only object. The internal constructor
 * hands the parent data object to HistoryBase. Every getter calls OnAccess and then reads a typed
 * value from RawData using the property descriptors of ObjectDescriptors.ProjectSharedString, so
 * this record reads its values through the live object's descriptors. No setters exist, so the
 * record cannot be changed through this class.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary>
  /// Historical object type for <c>ProjectSharedString</c> objects.
  /// </summary>
  [PostSharp.Patterns.Contracts.NotNullByDefault]
  public class ProjectSharedStringHistory : HistoryBase
  {
    /// <summary>
    /// Internal, so records come from within the assembly; the history collection obtains them
    /// through the repository factory.
    /// </summary>
    internal ProjectSharedStringHistory([JetBrains.Annotations.NotNull] DataObjectBase parent)
       : base(parent)
    {
    }
    /// <summary>
    /// [Mandatory] 
    /// </summary>
    public string Name
    {
      get
      {
        // OnAccess precedes each read, so the base class's access handling always runs before
        // RawData is consulted.
        OnAccess();
        return RawData.GetValue<string>(ObjectDescriptors.ProjectSharedString.Properties.Name);
      }
    }

    /// <summary>
    /// [Mandatory] 
    /// </summary>
    public string Description
    {
      get
      {
        OnAccess();
        return RawData.GetValue<string>(ObjectDescriptors.ProjectSharedString.Properties.Description);
      }
    }

    /// <summary>
    /// [Mandatory]  [Reference: ZalneZa.Repository.Metadata.Objects.ProjectLanguage] 
    /// [Container] 
    /// </summary>
    public ObjectId IDCreatorLanguage
    {
      get
      {
        OnAccess();
        // Both this creator language reference and IDProject are marked as containers, and each is
        // returned as a bare ObjectId for the caller to resolve.
        return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectSharedString.Properties.IDCreatorLanguage);
      }
    }

    /// <summary>
    /// [Mandatory]  [Reference: ZalneZa.Repository.Metadata.Objects.Project] 
    /// [Container] 
    /// </summary>
    public ObjectId IDProject
    {
      get
      {
        OnAccess();
        return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectSharedString.Properties.IDProject);
      }
    }

    /// <summary>
    /// [Mandatory]  [Reference: ZalneZa.Repository.Metadata.Objects.ProjectSharedStringType] 
    /// </summary>
    public ObjectId IDProjectSharedStringType
    {
      get
      {
        OnAccess();
        return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectSharedString.Properties.IDProjectSharedStringType);
      }
    }

    /// <summary>
    /// [Mandatory] 
    /// </summary>
    public string UName
    {
      get
      {
        OnAccess();
        // UName is read from its own descriptor, separate from Name; this record does not compare
        // or combine the two values.
        return RawData.GetValue<string>(ObjectDescriptors.ProjectSharedString.Properties.UName);
      }
    }

    /// <summary>
    /// [Mandatory]  [Composition: ZalneZa.Repository.Metadata.Proxy.ProjectContent] 
    /// </summary>
    public ObjectId IDProjectContent
    {
      get
      {
        OnAccess();
        return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectSharedString.Properties.IDProjectContent);
      }
    }

    /// <summary>
    /// [Mandatory]  [Inherited from: ZalneZa.Repository.Metadata.Proxy.ProjectContent] 
    /// </summary>
    public int ProjectContentState
    {
      get
      {
        OnAccess();
        return RawData.GetValue<int>(ObjectDescriptors.ProjectSharedString.Properties.ProjectContentState);
      }
    }

    /// <summary>
    /// [Mandatory]  [Inherited from: ZalneZa.Repository.Metadata.Proxy.ProjectContent] 
    /// </summary>
    public bool IsProjectContentProtected
    {
      get
      {
        OnAccess();
        return RawData.GetValue<bool>(ObjectDescriptors.ProjectSharedString.Properties.IsProjectContentProtected);
      }
    }


  }
}
