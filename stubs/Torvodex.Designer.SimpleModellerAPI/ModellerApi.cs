// Stand-in for the Alea modeller API (Torvodex.Designer.SimpleModellerAPI): the request document that
// the suite sends to the Alea server through MDSCHEMA_XMLREQUEST and the answer document it reads back.
// Only the members the suite calls; the documents are written and read as plain XML.
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Torvodex.Designer.SimpleModellerAPI.Transmit
{
	public class Document
	{
		[XmlElement("Request")]
		public List<Request> RequestList = new List<Request>();

		public Request AddRequest()
		{
			Request request = new Request();
			RequestList.Add(request);
			return request;
		}

		public string SerializeToString()
		{
			StringWriter writer = new StringWriter();
			new XmlSerializer(typeof(Document)).Serialize(writer, this);
			return writer.ToString();
		}
	}

	public class Request
	{
		public enum ClassType { Dimension }
		public enum MethodType { AddAttributeValue, Move }

		[XmlAttribute] public ClassType Class;
		[XmlAttribute] public MethodType Method;
		[XmlAttribute] public bool Process;
		[XmlElement("Dimension")]
		public List<Dimension> DimensionList = new List<Dimension>();

		public Dimension AddDimension(string name)
		{
			Dimension dimension = new Dimension { Name = name };
			DimensionList.Add(dimension);
			return dimension;
		}
	}

	public class Dimension
	{
		[XmlAttribute] public string Name;
		[XmlElement("Member")]
		public List<Member> MemberList = new List<Member>();

		public Member AddMember()
		{
			Member member = new Member();
			MemberList.Add(member);
			return member;
		}
	}

	public class Member
	{
		[XmlAttribute] public string Name;
		[XmlAttribute] public string NameUnique;
		[XmlAttribute] public string Description;
		[XmlElement("Parent")]
		public List<Parent> ParentList = new List<Parent>();
		public Parent OldParent;
		[XmlElement("AttributeValue")]
		public List<AttributeValue> AttributeValueList = new List<AttributeValue>();

		public Parent AddParent(string name, string nameUnique, double weight)
		{
			Parent parent = new Parent { Name = name, NameUnique = nameUnique, Weight = weight };
			ParentList.Add(parent);
			return parent;
		}

		public Parent AddOldParent(string name, string nameUnique)
		{
			OldParent = new Parent { Name = name, NameUnique = nameUnique, Weight = 1.0 };
			return OldParent;
		}

		public AttributeValue AddAttributeValue(string name, string value)
		{
			AttributeValue attributeValue = new AttributeValue { Name = name, Value = value };
			AttributeValueList.Add(attributeValue);
			return attributeValue;
		}
	}

	public class Parent
	{
		[XmlAttribute] public string Name;
		[XmlAttribute] public string NameUnique;
		[XmlAttribute] public double Weight;
		[XmlAttribute] public bool RemoveFromAll;
	}

	public class AttributeValue
	{
		[XmlAttribute] public string Name;
		[XmlAttribute] public string Value;
	}
}

namespace Torvodex.Designer.SimpleModellerAPI.Receive
{
	public class Document
	{
		public Error Error;
		[XmlElement("Request")]
		public List<Request> RequestList = new List<Request>();

		public static Document DeserializeFromString(string xml)
		{
			return (Document)new XmlSerializer(typeof(Document)).Deserialize(new StringReader(xml));
		}
	}

	public class Request
	{
		public Error Error;
	}

	public class Error
	{
		[XmlAttribute] public int ErrorID;
		[XmlAttribute] public string Message;
	}
}
