/*
 * Gives a data-contract class XML string serialization, deserialization and cloning through one
 * DataContractSerializer per TSerializeType. The serializer is built lazily on first use and then
 * reused. Its contract resolver gets the assembly most recently passed to a constructor, or
 * TSerializeType's own assembly when no constructor has run yet. Clone is a Serialize followed by
 * a Deserialize, so it copies only what the data contract writes.
 */
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

namespace EltaNor.Common.ContractHelpers
{
    [DataContractAttribute]
    public class DataSerializable<TSerializeType>
        where TSerializeType : class
    {
        #region fields
        /// <summary>
        /// Static fields belong to each closed generic type, so every TSerializeType has its own
        /// assembly and its own serializer.
        /// </summary>
        private static Assembly _assembly;
        private static DataContractSerializer _serializer = null;
        #endregion

        #region constructors
        protected DataSerializable(Assembly assembly)
        {
            // The most recently constructed instance sets the assembly; the serializer below uses
            // whatever is set when it is first created, or TSerializeType's own assembly if none is.
            DataSerializable<TSerializeType>._assembly = assembly;
        }
        #endregion

        #region methods
        private static DataContractSerializer GetSerializer()
        {
            if (DataSerializable<TSerializeType>._serializer == null)
            {
                // preserveObjectReferences keeps shared references and cycles as single objects
                // across a round trip, and int.MaxValue lifts the limit on how many objects a
                // graph may hold.
                DataSerializable<TSerializeType>._serializer = new DataContractSerializer(typeof(TSerializeType),
                                                                      null, //knownTypes
                                                                      int.MaxValue, //maxItemsInObjectGraph
                                                                      false, //ignoreExtensionDataObject
                                                                      true, //preserveObjectReferences
                                                                      null, //surrogate
                                                                      new SharedContractResolver(DataSerializable<TSerializeType>._assembly ?? typeof(TSerializeType).Assembly)
                                                                      );
            }

            return DataSerializable<TSerializeType>._serializer;
        }

        public static TSerializeType Deserialize(string definition)
        {
            XmlTextReader reader = new XmlTextReader(new StringReader(definition));
            // Input that contains a DTD raises an exception instead of being processed.
            reader.DtdProcessing = DtdProcessing.Prohibit;
            reader.XmlResolver = null;
            // When the XML root is some other type, the as-cast yields null.
            TSerializeType deserialized = GetSerializer().ReadObject(reader, false) as TSerializeType;
            reader.Close();

            return deserialized;
        }

        public virtual string Serialize()
        {
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(stringWriter);
            // The instance is written as TSerializeType, so a derived class is expected to be that
            // type or to derive from it.
            DataSerializable<TSerializeType>.GetSerializer().WriteObject(writer, this as TSerializeType);
            writer.Close();

            return stringWriter.ToString();
        }

        public virtual TSerializeType Clone()
        {
            return DataSerializable<TSerializeType>.Deserialize(this.Serialize());
        }
        #endregion
    }
}
