/*
 * Builds a project with one reporting entirely in memory through the root's factory and checks the
 * lookups and back-links between them. It then shows that a collection created read-only refuses
 * additions and stays empty.
 */
using System;
using System.Linq;
using AlnoLix.Tree;
using Xunit;

namespace AlnoLix.Tree.Tests
{
    public class TreeInMemoryTests
    {
        [Fact]
        public void RootAndFactoryBuildProjectsAndReportingsInMemory()
        {
            var root = new Root();
            // The false second argument gives a writable collection; the read-only test below
            // passes true.
            Projects projects = root.Factory.CreateProjects(null, false);

            Project project = projects.Add();
            project.Name = "Planning";
            Reporting reporting = project.Reportings.Add(new Guid("F6814440-7EC3-4111-86DF-7ECB5134794A"));
            reporting.Name = "Sales";

            Assert.True(project.IsNew);
            Assert.Equal("Planning", project.Name);
            Assert.Same(project, projects[project.Identification()]);
            // The name lookup ignores case, so "planning" finds "Planning".
            Assert.Same(project, projects["planning"]);
            Assert.Same(project, projects.Single());
            Assert.Same(reporting, project.Reportings["Sales"]);
            Assert.Same(project, reporting.Project);
            // A new reporting defaults to OfficePlus.
            Assert.Equal(EReportingType.OfficePlus, reporting.TypeEnum);
            Assert.Same(root, reporting.Root());
        }

        [Fact]
        public void ReadOnlyCollectionRefusesAdd()
        {
            var root = new Root();
            Projects projects = root.Factory.CreateProjects(null, true);

            Assert.Throws<CollectionIsReadOnlyException>(() => projects.Add());
            // The refused Add leaves nothing in the collection.
            Assert.Equal(0, projects.Count);
        }
    }
}
