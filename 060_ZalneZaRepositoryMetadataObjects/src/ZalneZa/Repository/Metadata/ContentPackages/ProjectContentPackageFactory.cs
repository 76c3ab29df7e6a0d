/*
 * Makes application packages that are loaded with this factory create their Repository entry as a
 * ProjectContentPackage bound to the given metadata. Every other type is left to the base factory.
 */
using ZalneZa.Common;
using ZalneZa.Common.Content;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.ContentPackages
{
    internal class ProjectContentPackageFactory : ContentPackageFactory
    {
        IRepositoryMetadata _metadata;

        public ProjectContentPackageFactory(IRepositoryMetadata metadata)
        {
            _metadata = metadata;
        }

        public override ContentPackage CreatePackage(ApplicationPackage parent, ContentPackageType type)
        {
            switch (type)
            {
                // The guard compares with == instead of a constant pattern, because
                // ContentPackageType is matched as a value here.
                case ContentPackageType t when t == ContentPackageType.Repository:
                    var projectContentPackage = new ProjectContentPackage(_metadata, parent);

                    return projectContentPackage;

                default:
                    return base.CreatePackage(parent, type);
            }
        }
    }
}
