/*
 * A repository collection of shared media. Every Add overload takes a name and a media type,
 * optionally a description. The content comes from a stream, a byte array or a file name.
 */
using System;
using System.IO;

using AlnoLix.ObjectModel;

namespace QuateTo.ObjectModel
{
    public interface ISharedMedia : INamedRepositoryObjects<ISharedMedium, SharedMediumEventArgs>
    {
       ISharedMedium Add(String name, SharedMediumType type, Stream stream);

       ISharedMedium Add(String name, String description, SharedMediumType type, Stream stream);

       ISharedMedium Add(String name, SharedMediumType type, byte[] stream);

       ISharedMedium Add(String name, String description, SharedMediumType type, byte[] stream);

       ISharedMedium Add(String name, String description, String fileName, SharedMediumType type);
    }
}
