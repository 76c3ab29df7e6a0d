/*
 * Fills a browser tree with book folders and books, level by level, and lets callers select them.
 * The base class calls LoadChildren for a node (or with null for the root) and gets back child
 * nodes for its folders and books. StructureMode decides which kinds are listed, and
 * SelectionStructureMode is checked the same way. The two custom predicates then narrow each kind
 * further. The Select overloads find an object's node through its chain of Parent folders and
 * select it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EltaNor.Controls.Resources;
namespace EltaNor.Controls
{
    public sealed class BookBrowserDocument : Browsers.BrowserDocument
    {
        /// <summary>
        /// By default both flag sets are All, so folders and books are both listed and both flags
        /// passed to AddNode are true.
        /// </summary>
        public BookBrowserDocument()
            : base()
        {
            this.StructureMode = BookStructureMode.All;
            this.SelectionStructureMode = BookStructureMode.All;
        }

        #region IBookBrowserDocument Members

        /// <summary>
        /// When null, the top level lists the report catalog's book folders and no books.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        [System.ComponentModel.Browsable(false)]
        public ObjectModel.bridaLor.IBookFolder RootBookFolder
        {
            get;
            set;
        }

        /// <summary>
        /// Flags that decide which object kinds LoadChildren adds. A kind is added only when all of
        /// its flag bits are set.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(BookStructureMode.All)]
        public BookStructureMode StructureMode
        {
            get;
            set;
        }

        /// <summary>
        /// Tested like StructureMode for each kind. The result is passed as the last argument of
        /// AddNode.
        /// </summary>
        [System.ComponentModel.DefaultValue(BookStructureMode.All)]
        [System.ComponentModel.Browsable(true)]
        public BookStructureMode SelectionStructureMode
        {
            get;
            set;
        }

        /// <summary>
        /// When null, every book passes. Otherwise only books for which the predicate returns true
        /// are added.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(null)]
        public Predicate<ObjectModel.bridaLor.IBook> CustomBookFilter
        {
            get;
            set;
        }

        /// <summary>
        /// Used only for folders that already passed the Standard type check. When null, all of
        /// them are added.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DefaultValue(null)]
        public Predicate<ObjectModel.bridaLor.IBookFolder> CustomBookFolderFilter
        {
            get;
            set;
        }

        [System.ComponentModel.Browsable(false)]
        public ObjectModel.bridaLor.IBook SelectedBook
        {
            get
            {
                return this.Selection<ObjectModel.bridaLor.IBook>();
            } 
        }

        [System.ComponentModel.Browsable(false)] 
        public IEnumerable<ObjectModel.bridaLor.IBook> SelectedBooks
        {
            get
            {
                return this.Selections<ObjectModel.bridaLor.IBook>();
            }
        }

        [System.ComponentModel.Browsable(false)]
        public ObjectModel.bridaLor.IBookFolder SelectedBookFolder
        {
            get
            {
                return this.Selection<ObjectModel.bridaLor.IBookFolder>();
            }     
        }

        [System.ComponentModel.Browsable(false)] 
        public IEnumerable<ObjectModel.bridaLor.IBookFolder> SelectedBookFolders
        {
            get
            {
                return this.Selections<ObjectModel.bridaLor.IBookFolder>();
            }
        }

        /// <summary>
        /// Returns false for a null folder or when no node can be found through the parent chain.
        /// It returns true only after the node has been selected.
        /// </summary>
        public bool Select(EltaNor.ObjectModel.bridaLor.IBookFolder folder)
        {
            if (folder == null)
            {
                return false;
            }

            var node = this.FindNode<ObjectModel.bridaLor.IBookFolder, ObjectModel.bridaLor.IBookFolder>(folder,
                                                                                                         f => f.Parent, 
                                                                                                         f => f.Parent);
            if (node == null)
            {
                return false;
            }

            base.Select(node);
            return true;
        }

        /// <summary>
        /// Books use the same lookup as folders, starting from the book's Parent folder.
        /// </summary>
        public bool Select(EltaNor.ObjectModel.bridaLor.IBook book)
        {
            if (book == null)
            {
                return false;
            }
            
            var node = this.FindNode<ObjectModel.bridaLor.IBook, ObjectModel.bridaLor.IBookFolder>(book,
                                                                                                   f => f.Parent,
                                                                                                   f => f.Parent);
            if (node == null)
            {
                return false;
            }

            base.Select(node);
            return true;
        }

        #endregion

        #region Overridden Members

        protected override void LoadChildren(QuaneRaControls.ITreeNode node)
        {

            // Child nodes carry their folder as user data. A null node means the root, which
            // starts at RootBookFolder.
            ObjectModel.bridaLor.IBookFolder parent = node != null ? ListViewExtender.Data<ObjectModel.bridaLor.IBookFolder>(node) : this.RootBookFolder;
            // With no parent folder, the folders come from the report catalog's top-level
            // BookFolders.
            ObjectModel.bridaLor.IBookFolders folders = parent != null ? parent.Folders : Connection.ReportCatalog.RealReporting.BookFolders;

            // Books exist only below a folder, so the catalog top level never lists books.
            ObjectModel.bridaLor.IBooks books = parent != null ? parent.Books : null;

            // New nodes go under the given node, or under the tree's root node when loading the
            // top level.
            QuaneRaControls.ITreeNode current = node ?? this.lvDocument.RootNode;

            // For example, StructureMode = ReportBook fails this test, so only books are listed
            // and the folder hierarchy below the current level stays hidden.
            if((this.StructureMode & BookStructureMode.BookFolder) == BookStructureMode.BookFolder)
            {
                // Only folders of type Standard are listed, in position order. The custom filter
                // applies only after that type check.
                foreach (var folder in folders.SortedByPosition.Where(f => f.Type == ObjectModel.bridaLor.BookFolderType.Standard
                                                                        && (this.CustomBookFolderFilter == null
                                                                                ? true
                                                                                : this.CustomBookFolderFilter(f))))
                {
                    // Folders pass true as the fourth argument to AddNode and books pass false.
                    this.AddNode(current, folder, Common.Images.BookFolderNormal, true, (this.SelectionStructureMode & BookStructureMode.BookFolder) == BookStructureMode.BookFolder);
                }
            }

            // Books are added after all folders, so folders always come first under a node.
            if (books != null && (this.StructureMode & BookStructureMode.ReportBook) == BookStructureMode.ReportBook)
            {
                foreach (var entity in books.SortedByPosition.Where(b => this.CustomBookFilter == null
                                                                                ? true
                                                                                : this.CustomBookFilter(b)))
                {
                    this.AddNode(current, entity, Common.Images.BookNormal, false, (this.SelectionStructureMode & BookStructureMode.ReportBook) == BookStructureMode.ReportBook);
                }
            }
        }

        #endregion
    }
}
