namespace ZalneZa.Repository.Common.Tests
{
    // Inside the namespace, so that the metadata classes come before the older ones of ZalneZa.Repository.Common.
    using System.Linq;
    using ZalneZa.Repository.Common.Metadata;
    using Xunit;

    public class ObjectDependenciesTests
    {
        [Fact]
        public void ChildTypesAreFoundAmongTheDependenciesOfTheirParentType()
        {
            // Looked up as the engine's GetDependentObjectIds and the bulk load's default filter do.
            var folders = ObjectDescriptors.DashboardCatalog.Dependencies.Single(d => d.ChildObjectType == ObjectDescriptors.DashboardFolder);
            var members = ObjectDescriptors.ProjectStringHierarchy.Dependencies.Single(d => d.ChildObjectType == ObjectDescriptors.ProjectStringHierarchyMember);

            Assert.Same(ObjectDescriptors.DashboardFolder.Properties.IDDashboardCatalog, folders.ChildProperty);
            Assert.Same(ObjectDescriptors.ProjectStringHierarchyMember.Properties.IDProjectStringHierarchy, members.ChildProperty);
        }
    }
}
