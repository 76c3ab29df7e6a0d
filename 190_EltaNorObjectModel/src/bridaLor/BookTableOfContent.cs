/*
 * Wraps a book's table of contents XML, whose root element must be BookTOC. Setting Definition
 * first stores the text on the book, then checks its root. Reading Definition builds fresh XML
 * from the root name and version 1 through XmlBuilder rather than returning the stored text.
 */
using QuateTo.Tools.Xml;
using System;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;

namespace EltaNor.ObjectModel.bridaLor
{
    internal class BookTableOfContent : IBookTableOfContent
    {
        private Book parent;
        private static int version = 1;
        private static string root = "BookTOC";

        public BookTableOfContent(Book book)
        {
            parent = book;
            // The check is skipped when the stored text equals "<BookTOC/>", the EmptyDefinition.
            if (book.XMLToc != EmptyDefinition) LoadXml(book.XMLToc);
        }

        public string Definition
        {
            get { return SaveXml(); }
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

            QuateTo.Tools.Xml.XmlLoader loader = new QuateTo.Tools.Xml.XmlLoader(xml, true);
            if (root.Equals(loader.NodeName) == false) return false;


            return true;
        }

        private string SaveXml()
        {

            QuateTo.Tools.Xml.XmlBuilder builder = new QuateTo.Tools.Xml.XmlBuilder(root, version);
            return builder.Result;

        }
    }
}
