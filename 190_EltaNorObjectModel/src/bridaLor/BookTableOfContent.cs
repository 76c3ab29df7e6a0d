using System;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Holds a book's table of contents as XML with root element BookTOC.
    /// </summary>
    internal class BookTableOfContent : IBookTableOfContent
    {
        private Book parent;
        private static int version = 1;
        private static string root = "BookTOC";

        public BookTableOfContent(Book book)
        {
            parent = book;
            // The empty form is skipped, so a book without contents is not parsed.
            if (book.XMLToc != EmptyDefinition) LoadXml(book.XMLToc);
        }

        public string Definition
        {
            get { return SaveXml(); }
            // The text is stored on the book before it is parsed, so it is kept even when its root
            // element does not match.
            set
            {
                parent.XMLToc = value;
                LoadXml(value);
            }
        }

        public static string EmptyDefinition
        {
            get { return string.Format("<{0}/>", root); }
        }

        private bool LoadXml(string xml)
        {

            EltaNor.Common.XmlLoader loader = new EltaNor.Common.XmlLoader(xml, true);
            // A root element other than BookTOC makes loading report false and changes nothing.
            if (root.Equals(loader.NodeName) == false) return false;


            return true;
        }

        private string SaveXml()
        {

            EltaNor.Common.XmlBuilder builder = new EltaNor.Common.XmlBuilder(root, version);
            return builder.Result;

        }
    }
}
