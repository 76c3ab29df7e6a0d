/*
 * Deep-copies an object graph by serializing it with BinaryFormatter into memory and reading it
 * back, so every object it reaches must be serializable.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace EltaNor.Common
{
    public class SerializableCloner
    {
        public static Object Clone(Object o)
        {
            MemoryStream ms = new MemoryStream();
            IFormatter formatter = new BinaryFormatter();
            formatter.Serialize(ms, o);
            // After writing, the position sits at the end of the stream; rewinding lets
            // Deserialize read from the first byte.
            ms.Seek(0, SeekOrigin.Begin);
            Object clone = formatter.Deserialize(ms);
            ms.Close();
            return clone;
        }
    }
}
