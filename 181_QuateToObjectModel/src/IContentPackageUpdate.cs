/*
 * Describes one content package update by its version, time, update kind and comment.
 */
using System;

namespace QuateTo.ObjectModel
{
   public interface IContentPackageUpdate
   {
      Version Version { get; }

      DateTime UpdateAt { get; }

      ContentUpdate UpdateType { get; }

      string Comment { get; }
   }
}
