/*
 * Round-trips the repository's service contracts through their wire forms. The message header is
 * written by its own Write inside a wrapping element and read back from that XML with XmlLoader.
 * Descriptor packets and ObjectInfo go through DataContractSerializer via RoundTrip and Serialize.
 * The checks cover full and empty headers, unwrapping a packet to the registered descriptor
 * instance, and refusing a packet whose table id matches no registered descriptor.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using ZalneZa.Common;
using ZalneZa.Common.Xml;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using Xunit;

namespace ZalneZa.Repository.Contracts.Tests
{
    public class ContractTests
    {
        /// <summary>
        /// The client writes the header into the framework message header and the service reads it
        /// back from that header's XML.
        /// </summary>
        [Fact]
        public void MessageHeaderCarriesTheUserAndTransactionFromClientToService()
        {
            var user = new UserDescriptor("jdoe", ObjectId.NewId(), ObjectId.NewId(), ObjectId.NewId());
            var transaction = ObjectId.NewId();

            var header = new RepositoryMessageHeader();
            // Writes a populated header to XML and reads it into a fresh instance, so every field
            // checked afterwards has crossed the XML boundary.
            header.Read(new XmlLoader(Write(new RepositoryMessageHeader { User = user, Transaction = transaction })));

            Assert.Equal("jdoe", header.User.Name);
            Assert.Equal(user.Id, header.User.Id);
            Assert.Equal(user.SsoId, header.User.SsoId);
            Assert.Equal(user.AuthObjId, header.User.AuthObjId);
            Assert.Equal(transaction, header.Transaction);

            var anonymous = new RepositoryMessageHeader();
            // An empty header writes nothing that reads back as a user or a transaction, so both
            // stay null.
            anonymous.Read(new XmlLoader(Write(new RepositoryMessageHeader())));
            Assert.Null(anonymous.User);
            Assert.Null(anonymous.Transaction);
        }

        /// <summary>
        /// A packet names an object type across the service boundary; unwrapped it is the
        /// registered descriptor again.
        /// </summary>
        [Fact]
        public void ObjectTypePacketTravelsAsDataContractAndUnwrapsToTheRegisteredDescriptor()
        {
            // The descriptor converts implicitly to its packet form.
            ObjectDescriptorPacket packet = ObjectDescriptors.Project;
            var received = RoundTrip(new ObjectInfo { ObjectTypePacket = packet, Id = ObjectId.NewId(), Name = "Sales" });

            // Same, not just equal: Unwrap returns the registered descriptor instance itself, and
            // the sequence form keeps the input order.
            Assert.Same(ObjectDescriptors.Project, received.ObjectTypePacket.Unwrap());
            Assert.Equal(new ObjectDescriptor[] { ObjectDescriptors.Project, ObjectDescriptors.AuthorizationObject },
                new ObjectDescriptorPacket[] { ObjectDescriptors.Project, ObjectDescriptors.AuthorizationObject }.Unwrap().ToArray());
            // Unwrap can be called on a null packet reference, so it is an extension method, and
            // it returns null instead of throwing.
            Assert.Null(((ObjectDescriptorPacket)null).Unwrap());

            // String Replace swaps every occurrence of the table id in the XML for a new id, which
            // gives a packet that names no registered type.
            var xml = Serialize(packet).Replace(packet.TableId, ObjectId.NewId().ToString());
            var unknown = (ObjectDescriptorPacket)new DataContractSerializer(typeof(ObjectDescriptorPacket)).ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
            Assert.Throws<RepositoryException>(() => unknown.Unwrap());
        }

        private static T RoundTrip<T>(T value)
        {
            // Serializes to a UTF-8 string and deserializes a new instance from those bytes, so
            // the result shares no reference with the value passed in.
            return (T)new DataContractSerializer(typeof(T)).ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(Serialize(value))));
        }

        private static string Serialize<T>(T value)
        {
            var stream = new MemoryStream();
            new DataContractSerializer(typeof(T)).WriteObject(stream, value);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        private static string Write(RepositoryMessageHeader header)
        {
            var text = new StringBuilder();
            using (var writer = XmlDictionaryWriter.CreateDictionaryWriter(XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true })))
            {
                // The header writes its elements inside this wrapper, the way it would inside a
                // message header element; the prefix and namespace only name the test wrapper.
                writer.WriteStartElement("h", "Header", "urn:repository-test");
                header.Write(writer);
                writer.WriteEndElement();
            }
            return text.ToString();
        }
    }
}
