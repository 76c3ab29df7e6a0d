/*
 * Reads and writes paper size and paper source entries as XML elements named after the runtime
 * class, each holding Name and Value attributes. The subclasses only supply a typed Load that
 * passes a fresh instance to the shared loader and casts it back.
 */
using System;
using System.Runtime.Serialization;

using QuateTo.Tools;
using QuateTo.Tools.Xml;

namespace EvroLix.WSDataProvider
{
	[DataContract]
	public abstract class  PaperEntity
	{ 
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public int Value { get; set; }

		protected static PaperEntity Load(XmlLoader loader, PaperEntity pe)
		{
			bool needToUnselectSelf;

			// If the loader already sits on an element named like the class, compared ignoring
			// case, attributes are read in place; otherwise a child of that name is selected and
			// unselected afterwards, and null is returned when none exists.
			needToUnselectSelf = (String.Compare(loader.NodeName, pe.GetType().Name, true) != 0);
			if (!needToUnselectSelf || loader.SelectElement(pe.GetType().Name))
			{
				loader.ReadAttribute<string>("Name", (value) => pe.Name = value);
				loader.ReadAttribute<Int32>("Value", (value) => pe.Value = value);
				if (needToUnselectSelf)
					loader.UnselectElement();
			}
			else
				pe = null;

			return pe;
		}

		public void Save(XmlBuilder builder)
		{
			// The element name comes from the runtime class, such as PaperSource, which is the
			// name Load looks for.
			builder.BeginElement(GetType().Name);
			builder.AddAttribute<string>("Name", Name);
			builder.AddAttribute<Int32>("Value", Value);
			builder.EndElement();
		}
	}

	[DataContract]
	public class PaperSize : PaperEntity
	{
		public new static PaperSize Load(XmlLoader loader)
		{
			return PaperEntity.Load(loader, new PaperSize()) as PaperSize;
		}
	}

	[DataContract]
	public class PaperSource : PaperEntity
	{
		public static new PaperSource Load(XmlLoader loader)
		{
			return PaperEntity.Load(loader, new PaperSource()) as PaperSource;
		}
	}
}
