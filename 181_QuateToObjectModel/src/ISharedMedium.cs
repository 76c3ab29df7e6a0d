/*
 * A named content package medium of a fixed type. Its content can be read as a byte array or as a
 * stream, and it has a file name.
 */
using System.IO;

using AlnoLix.ObjectModel;

namespace QuateTo.ObjectModel
{
   public interface ISharedMedium : INamedRepositoryObject, IContentPackageObject
   {
      string FileName
      {
         get;
         set;
      }

      SharedMediumType Type
      {
         get;
      }

      byte[] StreamData
      {
         get;
         set;
      }

      Stream Stream
      {
         get;
         set;
      }
   }
}
