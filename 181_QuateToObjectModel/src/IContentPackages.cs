/*
 * A repository collection of named content packages, where Add creates a package from name,
 * caption, description and version.
 */
using System;

using AlnoLix.ObjectModel;

namespace QuateTo.ObjectModel
{
   public interface IContentPackages : INamedRepositoryObjects<IContentPackage, ContentPackageEventArgs>
   {
      IContentPackage Add(String name, String caption, String description, Version version);
   }
}
