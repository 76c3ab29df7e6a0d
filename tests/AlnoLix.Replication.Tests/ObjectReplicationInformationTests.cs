/*
 * Round-trips replication metadata through its own serializers. A package timestamp goes through
 * XML, and an external object's decimal property goes through a binary writer and reader. Each
 * test checks that the value read back equals the one written.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Xunit;

namespace AlnoLix.Replication.Tests
{
    public class ObjectReplicationInformationTests
    {
        [Fact]
        public void AnAfternoonTimestampOfAPackageIsReadBackAsWritten()
        {
            ObjectReplicationInformation info;
            // The timestamp is written day first with a 24-hour afternoon hour, so a reader that
            // assumed month first or a 12-hour clock would not return the same DateTime.
            using (XmlReader reader = XmlReader.Create(new StringReader("<Information><LastTimestamp>14/12/2026 15:30:00</LastTimestamp></Information>")))
                info = ObjectReplicationInformation.ReadXml(reader);
            StringBuilder xml = new StringBuilder();
            // Disposing the writer flushes it into the StringBuilder before the text is parsed
            // again.
            using (XmlWriter writer = XmlWriter.Create(xml))
                info.WriteXml(writer);

            using (XmlReader reader = XmlReader.Create(new StringReader(xml.ToString())))
                Assert.Equal(new DateTime(2026, 12, 14, 15, 30, 0), ObjectReplicationInformation.ReadXml(reader).LastTimestamp);
        }

        [Fact]
        public void ADecimalPropertyOfExternalObjectDataIsReadBackWithItsValue()
        {
            ObjectData data = new ObjectData("Report", "Map", 1);
            data.AddData("Amount", 12.5m);
            MemoryStream stream = new MemoryStream();
            data.SaveData(new BinaryWriter(stream));

            // Rewinds the shared MemoryStream, whose position the writer left at the end.
            stream.Position = 0;
            ObjectData read = new ObjectData();
            read.LoadData(new BinaryReader(stream));
            // The value read back is converted with the invariant culture, so the check compares
            // numbers and not text shaped by the current culture.
            Assert.Equal(12.5m, Convert.ToDecimal(read.GetObject("Amount"), System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
