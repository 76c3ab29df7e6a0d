/*
 * Holds the page setup of one book's printed report and converts it to and from an XML string
 * stored on the book. The constructor fills in defaults and then, unless the book's stored
 * settings equal EmptyDefinition, lets LoadXml overwrite them. SaveXml and LoadXml use the same
 * element names. Plain values are top-level elements, while margins, scaling, header and footer
 * sit in nested elements that LoadXml enters with SelectElement and leaves with UnselectElement.
 * Header and footer are PageCaption objects created once in the constructor, and each reads and
 * writes its own children inside those nested elements.
 */
using QuateTo.Tools.Xml;
using System;
using System.Xml;
using System.Xml.Serialization;

using System.Xml.Schema;
using System.Drawing.Printing;

using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    internal class BookReportLayout : IBookReportLayout, IPaperSize
    {
        // Fields used by the Xml parser
        private static int version = 1;
        /// <summary>
        /// Root element name. LoadXml rejects XML whose root differs, and EmptyDefinition builds
        /// its text from it.
        /// </summary>
        private static string root = "BookReportLayout";

        // Member fields
        private Book parent;

        /// <summary>
        /// The Margins setter refuses null and LoadXml assigns this object's sides in place, so it
        /// has to be non-null before LoadXml runs.
        /// </summary>
        private Margins margins;
        private PageCaption header;
        private PageCaption footer;

        // Constructor -------------------------------------------------------

        public BookReportLayout(Book book)
        {
            // The book is kept so the Definition setter can write new settings back to it.
            parent = book;

            PaperSize = PaperSizes.DefaultSize;
            Landscape = false;

            CenterHorizontally = false;
            CenterVertically = false;

            // Margins and both captions are created before the LoadXml call below, which writes
            // into these objects instead of replacing them.
            margins = new Margins(25, 25, 25, 25);
            HeaderMargin = 10;
            FooterMargin = 10;

            PrintGrid = false;
            PrintRowsHeader = false;
            PrintColumnsHeader = false;
            RowsHeaderOnFirstPage = false;
            ColumnsHeaderOnFirstPage = false;

            ScaleMode = ScalingMode.Both;
            ScaleFactor = 100;

            header = new PageCaption();
            footer = new PageCaption();

            // This is an exact string comparison against "<BookReportLayout/>". Any other spelling
            // of an empty element, such as one with a space before the slash, is passed to
            // LoadXml.
            if (book.XMLPageSettings != EmptyDefinition)
            {
                LoadXml(book.XMLPageSettings);
            }
        }

        // IBookReportLayout interface ---------------------------------------

        public bool UseDefaultPaperSize
        {
            get
            {
                return (PaperSize == PaperSizes.DefaultSize);
            }
            set
            {
                // Setting false does nothing, so the current paper size stays until another size
                // is assigned.
                if (value)
                {
                    PaperSize = PaperSizes.DefaultSize;
                }
            }
        }

        public PaperSize PaperSize
        {
            get;
            set;
        }

        public bool CenterHorizontally
        {
            get;
            set;
        }

        public bool CenterVertically
        {
            get;
            set;
        }

        public bool Landscape
        {
            get;
            set;
        }

        public Margins Margins
        {
            get
            {
                return margins;
            }
            set
            {
                // Null is refused so that LoadXml and SaveXml, which use margins.Left and the
                // other sides directly, have an object to work on.
                if (value == null)
                {
                    throw new ArgumentException("Margins cannot be null.");
                }
                margins = value;
            }
        }

        public int HeaderMargin
        {
            get;
            set;
        }
        public int FooterMargin
        {
            get;
            set;
        }

        public bool PrintGrid
        {
            get;
            set;
        }
        public bool PrintRowsHeader
        {
            get;
            set;
        }
        public bool PrintColumnsHeader
        {
            get;
            set;
        }
        public bool RowsHeaderOnFirstPage
        {
            get;
            set;
        }
        public bool ColumnsHeaderOnFirstPage
        {
            get;
            set;
        }

        public ScalingMode ScaleMode
        {
            get;
            set;
        }
        public int ScaleFactor
        {
            get;
            set;
        }


        public string CellArea
        {
            get;
            set;
        }
        public string ColumnsToRepeat
        {
            get;
            set;
        }
        public string RowsToRepeat
        {
            get;
            set;
        }


        public IPageCaption Header
        {
            get
            {
                return header;
            }
        }
        public IPageCaption Footer
        {
            get
            {
                return footer;
            }
        }

        public string Definition
        {
            get
            {
                // Built fresh from the current property values on every read, so it can differ
                // from the string last stored on the book.
                return SaveXml();
            }
            set
            {
                // The raw string is stored on the book before parsing, so the book keeps it even
                // when LoadXml returns false for a wrong root element.
                parent.XMLPageSettings = value;
                LoadXml(value);
            }
        }

        public static string EmptyDefinition
        {
            get
            {
                return '<' + root + "/>";
            }
        }

        // Private methods ---------------------------------------------------

        private bool LoadXml(string xml)
        {
            XmlLoader loader = new XmlLoader(xml, true);

            if (root.Equals(loader.NodeName) == false)
            {
                return false;
            }

            // Paper size is stored as its RawKind number (see SaveXml) and mapped back to a
            // PaperSize through PaperSizes.Find.
            loader.ReadElement<int>("PaperSize", delegate(int value) { PaperSize = PaperSizes.Find(value); });
            loader.ReadElement<bool>("Landscape", delegate(bool value) { Landscape = value; });
            loader.ReadElement<bool>("CenterHorizontally", delegate(bool value) { CenterHorizontally = value; });
            loader.ReadElement<bool>("CenterVertically", delegate(bool value) { CenterVertically = value; } );

            // The four sides are assigned to the existing margins object through an out value,
            // while the header and footer distances use the delegate form like the other settings.
            if (loader.SelectElement("Margins") == true)
            {
                int values;
                loader.ReadElement<int>("Left", out values);
                margins.Left = values;
                loader.ReadElement<int>("Right", out values);
                margins.Right = values;
                loader.ReadElement<int>("Top", out values);
                margins.Top = values;
                loader.ReadElement<int>("Bottom", out values);
                margins.Bottom = values;
                // These Header and Footer elements are distances inside Margins. They are read
                // while Margins is selected, so they do not clash with the caption elements of the
                // same name read after UnselectElement.
                loader.ReadElement<int>("Header", delegate(int val) { this.HeaderMargin = val; });
                loader.ReadElement<int>("Footer", delegate(int val) { this.FooterMargin = val; });

                loader.UnselectElement();
            }

            loader.ReadElement<bool>("Grid", delegate(bool value) { this.PrintGrid = value; });
            loader.ReadElement<bool>("RowHeader", delegate(bool value) { this.PrintRowsHeader = value; });
            loader.ReadElement<bool>("ColumnHeader", delegate(bool value) { this.PrintColumnsHeader = value; });
            loader.ReadElement<bool>("RowHeaderFirstPage", delegate(bool value) { this.RowsHeaderOnFirstPage = value; });
            loader.ReadElement<bool>("ColumnHeaderFirstPage", delegate(bool value) { this.ColumnsHeaderOnFirstPage = value; });

            if (loader.SelectElement("Scale") == true)
            {
                // SaveXml writes Mode and Factor as attributes of the Scale element, so they are
                // read with ReadAttribute rather than ReadElement.
                loader.ReadAttribute<ScalingMode>("Mode", delegate(ScalingMode value) { this.ScaleMode = value; });
                loader.ReadAttribute<int>("Factor", delegate(int value) { this.ScaleFactor = value; });

                loader.UnselectElement();
            }

            loader.ReadElement<string>("CellArea", delegate(string value) { this.CellArea = value; });
            loader.ReadElement<string>("RowsToRepeat", delegate(string value) { this.RowsToRepeat = value; });
            loader.ReadElement<string>("ColumnsToRepeat", delegate(string value) { this.ColumnsToRepeat = value; });

            if (loader.SelectElement("Header") == true)
            {
                // The caption reads its own children while Header is the selected element, and the
                // footer below follows the same pattern.
                header.LoadXml(loader);
                loader.UnselectElement();
            }

            if (loader.SelectElement("Footer") == true)
            {
                footer.LoadXml(loader);
                loader.UnselectElement();
            }

            // The root check above is the only place this method returns false.
            return true;
        }

        private string SaveXml()
        {
            // The version number is handed to the builder along with the root name, and LoadXml
            // does not read it back.
            XmlBuilder builder = new XmlBuilder(root, version);

            // Only the numeric paper kind is written, not the page dimensions.
            builder.AddElement<int>("PaperSize", PaperSize.RawKind);
            builder.AddElement<bool>("Landscape", this.Landscape);
            builder.AddElement<bool>("CenterHorizontally", this.CenterHorizontally);
            builder.AddElement<bool>("CenterVertically", this.CenterVertically);

            builder.BeginElement("Margins");
            builder.AddElement<int>("Left", margins.Left);
            builder.AddElement<int>("Right", margins.Right);
            builder.AddElement<int>("Top", margins.Top);
            builder.AddElement<int>("Bottom", margins.Bottom);
            builder.AddElement<int>("Header", this.HeaderMargin);
            builder.AddElement<int>("Footer", this.FooterMargin);
            builder.EndElement();

            builder.AddElement<bool>("Grid", this.PrintGrid);
            builder.AddElement<bool>("RowHeader", this.PrintRowsHeader);
            builder.AddElement<bool>("ColumnHeader", this.PrintColumnsHeader);
            builder.AddElement<bool>("RowHeaderFirstPage", this.RowsHeaderOnFirstPage);
            builder.AddElement<bool>("ColumnHeaderFirstPage", this.ColumnsHeaderOnFirstPage);

            // Margins, Scale, Header and Footer are always written, even at default values, while
            // the three string settings below are skipped when null.
            builder.BeginElement("Scale");
            builder.AddAttribute<ScalingMode>("Mode", this.ScaleMode);
            builder.AddAttribute<int>("Factor", this.ScaleFactor);
            builder.EndElement();

            if (this.CellArea != null)
            {
                builder.AddElement<string>("CellArea", this.CellArea);
            }
            if (this.RowsToRepeat != null)
            {
                builder.AddElement<string>("RowsToRepeat", this.RowsToRepeat);
            }
            if (this.ColumnsToRepeat != null)
            {
                builder.AddElement<string>("ColumnsToRepeat", this.ColumnsToRepeat);
            }

            builder.BeginElement("Header");
            header.SaveXml(builder);
            builder.EndElement();

            builder.BeginElement("Footer");
            footer.SaveXml(builder);
            builder.EndElement();

            return builder.Result;
        }
    }
}
