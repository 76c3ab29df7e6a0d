/*
 * Holds one node of a folder tree of books and moves it to and from XML through the QuateTo loader
 * and builder, on top of what the ReportObject base reads and writes. Load runs the base first. It
 * then reads an optional BookFolders element, whose children become nested BookFolder objects
 * loaded recursively, and then an optional Books element, whose children become Book objects. Save
 * follows the same order and leaves out either wrapper when its list is empty, which Load reads
 * back as an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvroLix.WSDataProvider.Books
{
    [DataContract]
    public class BookFolder : ReportObject
    {
        public BookFolder()
        {
            Folders = new List<BookFolder>();
            Books = new List<Book>();
        }

        #region Instance Properties

        [DataMember]
        public List<BookFolder> Folders
        {
            get;
            private set;
        }

        [DataMember]
        public List<Book> Books
        {
            get;
            private set;
        }

        #endregion

        #region Implement Custom Serialization

        /// <summary>
        /// Loading into an instance that already has items appends to Folders and Books rather than
        /// replacing them. Each new child is added to its list before its own LoadInternal runs.
        /// </summary>
        protected override void Load(QuateTo.Tools.Xml.XmlLoader loader)
        {
            base.Load(loader);

            if (loader.SelectElement("BookFolders"))
            {
                BookFolder folder = null;
                loader.ForEachChildElement(
                    delegate
                    {
                        folder = new BookFolder();
                        this.Folders.Add(folder);
                        folder.LoadInternal(loader);
                    });
                loader.UnselectElement();
            }

            if (loader.SelectElement("Books"))
            {
                Book book = null;
                loader.ForEachChildElement(
                    delegate
                    {
                        book = new Book();
                        Books.Add(book);
                        book.LoadInternal(loader);
                    });
                loader.UnselectElement();
            }
        }

        protected override void Save(QuateTo.Tools.Xml.XmlBuilder builder)
        {
            base.Save(builder);
            
            if (this.Folders.Count > 0)
            {
                builder.BeginElement("BookFolders");

                foreach (BookFolder folder in this.Folders)
                {
                    folder.SaveInternal(builder);
                }

                builder.EndElement(); // end BookFolders
            }

            if (Books.Count > 0)
            {
                builder.BeginElement("Books");

                foreach (Book book in Books)
                {
                    book.SaveInternal(builder);
                }

                builder.EndElement(); // end Books
            }
        }

        #endregion
    }
}
