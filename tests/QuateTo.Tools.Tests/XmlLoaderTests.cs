using System.Collections.Generic;
using System.IO;
using QuateTo.Tools.Xml;
using Xunit;

namespace QuateTo.Tools.Tests
{
    public class XmlLoaderTests
    {
        [Fact]
        public void ReadsConfigurationFile()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<Configuration Version=\"3\"><Server Port=\"5432\"><Name>localhost</Name><Mode>Append</Mode></Server></Configuration>");
            try
            {
                XmlLoader loader = new XmlLoader(File.ReadAllText(file));
                Assert.Equal(3, loader.CustomVersion);

                int port;
                string name;
                FileMode mode;
                using (loader.SelectAutoElement("Server"))
                {
                    Assert.Equal("/Configuration/Server", loader.Position);
                    Assert.True(loader.ReadAttribute("Port", out port));
                    Assert.True(loader.ReadElement("Name", out name));
                    Assert.True(loader.ReadElement("Mode", out mode));
                    Assert.False(loader.ReadElement("Missing", out name, "none"));
                }
                Assert.Equal("/Configuration", loader.Position);
                Assert.Equal(5432, port);
                Assert.Equal("none", name);
                Assert.Equal(FileMode.Append, mode);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ForEachChildElementWalksOnlyTheElementsPastCommentsAndText()
        {
            // A comment and loose text stand between the entries.
            XmlLoader loader = new XmlLoader("<Manifest><!-- exported --><Item Name=\"a\"/>note<Item Name=\"b\"/></Manifest>", false);
            List<string> names = new List<string>();

            Assert.True(loader.ForEachChildElement(() => { string name; loader.ReadAttribute("Name", out name); names.Add(name); return true; }));
            loader.ForEachChildElement(() => { string name; loader.ReadAttribute("Name", out name); names.Add(name); });

            Assert.Equal(new[] { "a", "b", "a", "b" }, names);
        }

        [Fact]
        public void StreamElementReadsFromItsStart()
        {
            XmlLoader loader = new XmlLoader("<Report><Stream>AQID</Stream></Report>", false);
            Stream stream;

            Assert.True(loader.ReadElement("Stream", out stream));
            Assert.Equal(1, stream.ReadByte());
        }
    }
}
