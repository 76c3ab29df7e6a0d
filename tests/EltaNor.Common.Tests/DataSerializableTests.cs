using System.Runtime.Serialization;
using EltaNor.Common.ContractHelpers;
using Xunit;

namespace EltaNor.Common.Tests
{
    public class DataSerializableTests
    {
        [DataContract]
        public class Shape : DataSerializable<Shape>
        {
            public Shape()
                : base(typeof(Shape).Assembly)
            {
            }

            [DataMember]
            public object Value;
        }

        [Fact]
        public void TypesOfOtherAssembliesAreRefusedAlsoBeforeTheFirstInstance()
        {
            // A definition pasted from elsewhere, read before any Shape was made: its value names a type of mscorlib.
            string foreign = "<Shape xmlns=\"http://schemas.datacontract.org/2004/07/EltaNor.Common.Tests\" xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\">"
                + "<Value i:type=\"a:System.Version\" xmlns:a=\"mscorlib\" xmlns:s=\"http://schemas.datacontract.org/2004/07/System\">"
                + "<s:_Build>3</s:_Build><s:_Major>1</s:_Major><s:_Minor>2</s:_Minor><s:_Revision>4</s:_Revision></Value></Shape>";
            Assert.Throws<SerializationException>(() => DataSerializable<Shape>.Deserialize(foreign));

            Assert.IsType<Shape>(new Shape { Value = new Shape() }.Clone().Value);
        }
    }
}
