/*
 * Checks that DecisionViewImport.ImportXML accepts a view document and counts what it needs. The
 * document has a rows axis with one dimension, a columns axis holding a grouped pair of dimensions
 * plus one more, and a slicer; that must yield three OLAP blocks and one list view. Non-view XML
 * and non-XML text must be refused.
 */
using EvroLix.DecisionView;
using Xunit;

namespace EvroLix.DecisionView.Tests
{
    public class DecisionViewImportTests
    {
        const string View =
            "<solvitix><views><view>" +
            "<datasource cube=\"Sales\" omitMissing=\"rows\" />" +
            "<axes>" +
            "<axis orientation=\"rows\" direction=\"vertical\"><dimension uniqueName=\"[Product]\" /></axis>" +
            "<axis orientation=\"columns\" direction=\"horizontal\"><group><dimension uniqueName=\"[Time]\" /><dimension uniqueName=\"[Measures]\" /></group><dimension uniqueName=\"[Scenario]\" /></axis>" +
            "</axes>" +
            "<slicers><dimension uniqueName=\"[Region]\" /></slicers>" +
            "</view></views></solvitix>";

        [Fact]
        public void ImportXML_counts_the_olap_blocks_and_list_views_a_view_needs()
        {
            DecisionViewImport import = new DecisionViewImport();

            Assert.True(import.ImportXML(View));
            Assert.Equal(3, import.NeededOlapBlocksCount);
            Assert.Equal(1, import.NeededDrawListViewsCount);
        }

        [Fact]
        public void ImportXML_refuses_text_that_is_no_view_document_and_forgets_the_last_one()
        {
            DecisionViewImport import = new DecisionViewImport();
            import.ImportXML(View);

            Assert.False(import.ImportXML("<report />"));
            Assert.False(import.ImportXML("not xml"));
            Assert.Equal(0, import.NeededOlapBlocksCount);
        }
    }
}
