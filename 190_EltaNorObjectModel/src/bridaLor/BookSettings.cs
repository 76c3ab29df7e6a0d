/*
 * Holds a book's settings, the unique name of the folder the book was originally defined in and a
 * global page numbering flag, and mirrors them to and from the XML string kept in the parent
 * Book's XMLSettings. The constructor and the Definition setter parse that XML into the
 * properties. The Definition getter rebuilds XML from the current properties. Changing a property
 * alone does not write anything back to the book.
 */
using QuateTo.Tools.Xml;
using EltaNor.Common;
using EltaNor.ObjectModel.Resources;

namespace EltaNor.ObjectModel.bridaLor
{
	internal class BookSettings : IBookSettings
	{
		private Book parent = null;
		private static int version = 1;
		private static string root = "BookSettings";

		public BookSettings(EltaNor.ObjectModel.bridaLor.Book book)
		{
			this.parent = book;
			// A stored value equal to "<BookSettings/>" has no elements to read, so parsing is
			// skipped and the properties keep their defaults.
			if (book.XMLSettings != BookSettings.EmptyDefinition)
				this.LoadXml(book.XMLSettings);
		}

		#region IBookSettings Members

		public bool IsGenerated
		{
			// A book counts as generated only when a defining folder name was recorded; null and
			// empty both give false.
			get { return !string.IsNullOrEmpty(this.OriginalDefiningFolderUniqueName); }
		}

		public string OriginalDefiningFolderUniqueName
		{
			get;
			set;
		}

		public bool UseGlobalPageNumbering
		{
			get;
			set;
		}

		public string Definition
		{
			get
			{ return this.SaveXml(); }
			set
			{
				// The raw value is stored on the book before parsing, so it is kept even when
				// LoadXml rejects it.
				this.parent.XMLSettings = value;
				this.LoadXml(value);
			}
		}

		#endregion IBookSettings Members
				
		public static string EmptyDefinition
		{
			get { return string.Format("<{0}/>", BookSettings.root); }
		}
		
		private bool LoadXml(string xml)
		{
			XmlLoader xmlLoader = new XmlLoader(xml, true);
			// Input whose root element is not BookSettings is rejected and the properties keep
			// their previous values.
			if (BookSettings.root.Equals(xmlLoader.NodeName) == false)
				return false;

			xmlLoader.ReadElement<string>("OriginalParent", (value) => this.OriginalDefiningFolderUniqueName = value);
			xmlLoader.ReadElement<bool>("GlobalPageNumbering", (value) => this.UseGlobalPageNumbering = value);
			return true;
		}

		private string SaveXml()
		{
			XmlBuilder xmlBuilder = new XmlBuilder(BookSettings.root, BookSettings.version);
			xmlBuilder.AddElement<string>("OriginalParent", this.OriginalDefiningFolderUniqueName);
			xmlBuilder.AddElement<bool>("GlobalPageNumbering", this.UseGlobalPageNumbering);
			return xmlBuilder.Result;
		}
	}
}
