/*
 * Describes the page layout of a book report: paper size inherited from IPaperSize, orientation,
 * centering, margins, grid and header printing, scaling, the printed cell area, repeated rows and
 * columns, and the header and footer captions. Header and Footer have no setters, so callers
 * change a caption through the returned IPageCaption rather than replacing it.
 */
using System.Drawing;
using System.Drawing.Printing;

using AlnoLix.Tree;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;

using EltaNor.Common;
using EltaNor.OlapObjectModel;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IBookReportLayout : IPaperSize
    {
        #region Settings
        bool CenterHorizontally { get; set; }
        bool CenterVertically { get; set; }
        bool Landscape { get; set; }

        Margins Margins { get; set; }
        int HeaderMargin { get; set; }
        int FooterMargin { get; set; }

        bool PrintGrid { get; set; }
        bool PrintRowsHeader { get; set; }
        bool PrintColumnsHeader { get; set; }

        bool RowsHeaderOnFirstPage { get; set; }
        bool ColumnsHeaderOnFirstPage { get; set; }

        /// <summary>
        /// ScaleFactor below is given in percent, so a value of 100 means unscaled size.
        /// </summary>
        ScalingMode ScaleMode { get; set; }

        /// <summary>Scaling factor in percent</summary>
        int ScaleFactor { get; set; }
        /// <summary>[Default:] Entire worksheet</summary>
        string CellArea { get; set; }
        string ColumnsToRepeat { get; set; }
        string RowsToRepeat { get; set; }
        #endregion
        #region Page Captions
        /// <summary>Page header</summary>
        IPageCaption Header { get; }
        /// <summary>Page footer</summary>
        IPageCaption Footer { get; }
        #endregion
    }

    /// <summary>
    /// One page header or footer: its text, font, color, horizontal alignment and a Separator flag.
    /// </summary>
    public interface IPageCaption 
    {
        string Text { get; set; }
        System.Drawing.Font Font { get; set; }
        System.Drawing.Color Color { get; set; }
        TextHAlignment Alignment { get; set; }
        bool Separator { get; set; }
    }
}
