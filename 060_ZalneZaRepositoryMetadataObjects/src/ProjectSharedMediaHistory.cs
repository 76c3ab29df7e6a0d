/*
 * Exposes one historical record of a shared media item as a read-only object. The internal
 * constructor hands the parent data object to HistoryBase. Every property getter follows the same
 * two steps: call OnAccess, then read a typed value from RawData using the matching property
 * descriptor of ObjectDescriptors.ProjectSharedMedia. There are no setters, so these values cannot
 * be changed through this type.
 */
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
  /// <summary>
  /// Historical object type for <c>ProjectSharedMedia</c> objects.
  /// </summary>
  [PostSharp.Patterns.Contracts.NotNullByDefault]
  public class ProjectSharedMediaHistory : HistoryBase
  {
    /// <summary>
    /// Internal, so outside code cannot construct records; the history collection gets its
    /// instances from the repository factory instead.
    /// </summary>
    internal ProjectSharedMediaHistory([JetBrains.Annotations.NotNull] DataObjectBase parent)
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
        // OnAccess runs first in every getter, so whatever the base class does on access happens
        // before RawData is read.
        OnAccess();
        // Keys come from the live ProjectSharedMedia descriptor, so a history record reads its
        // values by that object's property descriptors.
        return RawData.GetValue<string>(ObjectDescriptors.ProjectSharedMedia.Properties.Name);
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
        return RawData.GetValue<string>(ObjectDescriptors.ProjectSharedMedia.Properties.Description);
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
        // Only the ObjectId of the containing project is returned; turning it into a Project
        // object is left to the caller.
        return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectSharedMedia.Properties.IDProject);
      }
    }

    /// <summary>
    /// [Mandatory]  [Reference: ZalneZa.Repository.Metadata.Objects.ProjectMediaType] 
    /// </summary>
    public ObjectId IDProjectMediaType
    {
      get
      {
        OnAccess();
        return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectSharedMedia.Properties.IDProjectMediaType);
      }
    }

    /// <summary>
    /// [Mandatory] 
    /// </summary>
    public string Filename
    {
      get
      {
        OnAccess();
        return RawData.GetValue<string>(ObjectDescriptors.ProjectSharedMedia.Properties.Filename);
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
        return RawData.GetValue<ObjectId>(ObjectDescriptors.ProjectSharedMedia.Properties.IDProjectContent);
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
        return RawData.GetValue<int>(ObjectDescriptors.ProjectSharedMedia.Properties.ProjectContentState);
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
        return RawData.GetValue<bool>(ObjectDescriptors.ProjectSharedMedia.Properties.IsProjectContentProtected);
      }
    }

    /// <summary>
    /// [Mandatory] 
    /// </summary>
    public byte[] MediaStream
    {
      get
      {
        OnAccess();
        return RawData.GetValue<byte[]>(ObjectDescriptors.ProjectSharedMedia.Properties.MediaStream);
      }
    }


  }
}
