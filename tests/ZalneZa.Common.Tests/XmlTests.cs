/*
 * Checks XmlBuilder and XmlLoader together: a stream stored as an element reads back with all its
 * bytes, and ForEachChildElement visits only element children.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using ZalneZa.Common.Xml;
using Xunit;

namespace ZalneZa.Common.Tests
{
    public class XmlTests
    {
        [Fact]
        public void StreamJustWrittenIsStoredWholeAndReadBack()
        {
            var data = Encoding.UTF8.GetBytes("farm payload");
            // The position is left at the end after writing, so AddElement has to read from the
            // start of the stream and not from the current position.
            var stream = new MemoryStream();
            // The stream is handed over as written, its position at the end.
            stream.Write(data, 0, data.Length);

            var builder = new XmlBuilder("Root");
            builder.AddElement<Stream>("Data", stream);

            Stream read;
            Assert.True(new XmlLoader(builder.Result).ReadElement("Data", out read));
            Assert.Equal(data, ((MemoryStream)read).ToArray());
        }

        [Fact]
        public void ChildElementsAreVisitedPastCommentsAndText()
        {
            // The comment and the text node "note" sit between the children; only the two Farm
            // elements may reach the callback.
            var loader = new XmlLoader("<Farms><!-- production -->note<Farm Id=\"a\"/><Farm Id=\"b\"/></Farms>");
            var ids = new List<string>();

            // Inside the callback, ReadAttribute reads from the child currently visited, so the
            // ids come back in document order.
            loader.ForEachChildElement(() =>
            {
                string id;
                loader.ReadAttribute("Id", out id);
                ids.Add(id);
            });

            Assert.Equal(new[] { "a", "b" }, ids);
        }
    }
}
