/*
 * Models which part of a report must be rendered (nothing, one cell, a set of cell ranges or the
 * whole report) and converts it to and from a document or XML form. Callers use the shared None
 * and Report instances or build Cell and CellRange ones through the factories. They fill a region
 * from a document element with LoadFrom and write it out with SerializeToXML. The writer emits a
 * type code and, for the cell kinds, a Ranges array of Item elements holding the L, T, R and B
 * edges. GetRanges reads that same layout back into rectangles.
 */
using System;
using System.Xml;
using System.Text;
using System.Web.UI;
using System.Collections.Generic;

using EvroLix.WebServices.Application.Classes;
using EvroLix.WebServices.Application.Classes.Document;

namespace EvroLix.WebServices.Application.Classes.ActionResult
{
  /// <summary>
  /// Describes the region of a report that has to be rendered.
  /// </summary>
  internal abstract class RenderRegion
  {
    #region Public Interfaces

    #region Const Vars

    internal static readonly string ELEM_RENDER_REGION = "RenderRegion";
    internal static readonly string ELEM_TYPE = "type";

    private static readonly string ARRAY_RANGES = "Ranges";
    private static readonly string ELEM_ITEM = "Item";
    private static readonly string ELEM_L = "L";
    private static readonly string ELEM_T = "T";
    private static readonly string ELEM_R = "R";
    private static readonly string ELEM_B = "B";

    #endregion

    #region Singletion

    /// <summary>
    /// None and Report hold no state, so one shared instance of each is handed out by the
    /// properties below.
    /// </summary>
    private static RenderRegion _none = new RenderRegionNone();
    private static RenderRegion _report = new RenderRegionReport();
    internal static RenderRegion None { get { return _none; } }
    internal static RenderRegion Report { get { return _report; } }

    #endregion

    #region factories

    /// <summary>
    /// Unlike None and Report, each factory call returns a new instance; the parameterless Cell
    /// starts at coordinate (-1,-1).
    /// </summary>
    internal static RenderRegion Cell() { return new RenderRegionCell(); }
    internal static RenderRegion Cell(System.Drawing.Point cellCoor) { return new RenderRegionCell(cellCoor); }
    internal static RenderRegion CellRange() { return new RenderRegionCellRange(); }
    internal static RenderRegion CellRange(IList<System.Drawing.Rectangle> ranges) { return new RenderRegionCellRange(ranges); }

    #endregion

    /// <summary>
    /// The base version reads nothing, so None and Report load as-is; Cell and CellRange override
    /// it to read the Ranges array.
    /// </summary>
    internal virtual void LoadFrom(EvroLix.WebServices.Application.Classes.Document.Element elemnt)
    { }

    #region serialization

    class RRXmlSerializer
    {
      /// <summary>
      /// The using block disposes the writer, which flushes it, before the StringBuilder's text is
      /// read.
      /// </summary>
      internal static string SerializeToXML(RenderRegion region)
      {
        StringBuilder sb = new StringBuilder(256);
        XmlWriterSettings settings = new XmlWriterSettings();
        settings.Indent = true;

        using (XmlWriter writer = XmlWriter.Create(sb, settings))
        {
          SerializeToXML(writer, region);
        }

        return sb.ToString();
      }

      /// <summary>
      /// Emits a RenderRegion element holding a type element with code 0 for None, 1 for Cell, 2
      /// for CellRange or 3 for Report. Each branch closes the type element before writing ranges,
      /// so Ranges becomes a sibling of type, not its child.
      /// </summary>
      internal static void SerializeToXML(XmlWriter writer, RenderRegion region)
      {
        writer.WriteStartElement(RenderRegion.ELEM_RENDER_REGION);

        writer.WriteStartElement(RenderRegion.ELEM_TYPE);

        if (region is RenderRegionNone)
        {
          writer.WriteString("0");
          writer.WriteEndElement();
        }
        else if (region is RenderRegionCell)
        {
          writer.WriteString("1");
          writer.WriteEndElement();

          // A cell is written as one 1x1 rectangle, so cell (3,5) gives L=3, T=5, R=4, B=6.
          RenderRegionCell cell = region as RenderRegionCell;
          SerializeRanges(writer, cell.CellCoorRange);
        }
        else if (region is RenderRegionCellRange)
        {
          writer.WriteString("2");
          writer.WriteEndElement();

          RenderRegionCellRange range = region as RenderRegionCellRange;
          SerializeRanges(writer, range.Ranges);
        }
        else if (region is RenderRegionReport)
        {
          writer.WriteString("3");
          writer.WriteEndElement();
        }

        writer.WriteEndElement(); //RenderRegion
      }

      /// <summary>
      /// Edges are written as Left, Top, Right and Bottom rather than width and height; GetRanges
      /// relies on this layout when reading back.
      /// </summary>
      private static void SerializeRanges(XmlWriter writer, IList<System.Drawing.Rectangle> ranges)
      {
        writer.WriteStartElement(RenderRegion.ARRAY_RANGES);
        foreach (System.Drawing.Rectangle r in ranges)
        {
          writer.WriteStartElement(RenderRegion.ELEM_ITEM);

          writer.WriteStartElement(RenderRegion.ELEM_L);
          writer.WriteString(r.Left.ToString());
          writer.WriteEndElement();

          writer.WriteStartElement(RenderRegion.ELEM_T);
          writer.WriteString(r.Top.ToString());
          writer.WriteEndElement();

          writer.WriteStartElement(RenderRegion.ELEM_R);
          writer.WriteString(r.Right.ToString());
          writer.WriteEndElement();

          writer.WriteStartElement(RenderRegion.ELEM_B);
          writer.WriteString(r.Bottom.ToString());
          writer.WriteEndElement();

          writer.WriteEndElement();//ELEM_ITEM
        }

        writer.WriteEndElement(); //ELEM_RANGES
      }
    }

    internal String SerializeToXML()
    { return RRXmlSerializer.SerializeToXML(this); }

    internal void SerializeToXML(XmlWriter writer)
    { RRXmlSerializer.SerializeToXML(writer, this); }

    #endregion

    #endregion

    #region Protected Interfaces

    /// <summary>
    /// Turns each item's edges back into a Rectangle with width R-L and height B-T, so L=3, T=5,
    /// R=4, B=6 gives Rectangle(3,5,1,1). An empty array yields an empty list, not null.
    /// </summary>
    protected static IList<System.Drawing.Rectangle> GetRanges(Element parentElement)
    {
      IList<System.Drawing.Rectangle> ranges = new List<System.Drawing.Rectangle>();
      EvroLix.WebServices.Application.Classes.Document.Array array = parentElement.GetArray(ARRAY_RANGES);

      if (array.IsEmpty)
        return ranges;

      int l;
      int t;
      int r;
      int b;

      foreach (EvroLix.WebServices.Application.Classes.Document.Element range in array)
      {
        l = range.GetValue(ELEM_L).GetInt();
        t = range.GetValue(ELEM_T).GetInt();
        r = range.GetValue(ELEM_R).GetInt();
        b = range.GetValue(ELEM_B).GetInt();

        ranges.Add(new System.Drawing.Rectangle(l, t, r - l, b - t));
      }

      return ranges;
    }

    #endregion

  }

  internal class RenderRegionNone : RenderRegion
  { }

  internal class RenderRegionReport : RenderRegion
  { }

  internal class RenderRegionCell : RenderRegion
  {
    #region Member Variables

    private System.Drawing.Point _cellCoor;

    #endregion

    #region Properties

    internal System.Drawing.Point CellCoor { get { return _cellCoor; } }
    /// <summary>
    /// Builds a fresh one-element list on every read, which lets a cell share the range writer used
    /// for CellRange.
    /// </summary>
    internal IList<System.Drawing.Rectangle> CellCoorRange
    { get { return new List<System.Drawing.Rectangle>(1) { new System.Drawing.Rectangle(_cellCoor.X, _cellCoor.Y, 1, 1) }; } }

    #endregion

    #region Ctors

    /// <summary>
    /// (-1,-1) marks a cell that has no coordinate yet.
    /// </summary>
    internal RenderRegionCell()
    { _cellCoor = new System.Drawing.Point(-1, -1); }

    internal RenderRegionCell(System.Drawing.Point cellCoor)
    { _cellCoor = cellCoor; }

    #endregion

    /// <summary>
    /// Takes the top-left corner of the single range. With zero or several ranges the coordinate is
    /// left unchanged, for example still (-1,-1) for a cell made with Cell().
    /// </summary>
    internal override void LoadFrom(EvroLix.WebServices.Application.Classes.Document.Element parentElemnt)
    {
      IList<System.Drawing.Rectangle> ranges = RenderRegion.GetRanges(parentElemnt);
      if (ranges.Count != 1)
        return;

      _cellCoor = new System.Drawing.Point(ranges[0].Left, ranges[0].Top);
    }
  }

  internal class RenderRegionCellRange : RenderRegion
  {
    #region Member Variables

    private IList<System.Drawing.Rectangle> _ranges;

    #endregion

    #region Properties

    internal IList<System.Drawing.Rectangle> Ranges { get { return _ranges; } }

    #endregion

    #region Ctors

    internal RenderRegionCellRange()
    { _ranges = new List<System.Drawing.Rectangle>(); }

    /// <summary>
    /// Copies the rectangles into a new list, so later changes to the caller's list do not alter
    /// this region.
    /// </summary>
    internal RenderRegionCellRange(IList<System.Drawing.Rectangle> ranges)
    {
      _ranges = new List<System.Drawing.Rectangle>(ranges.Count);
      foreach (System.Drawing.Rectangle range in ranges)
      { _ranges.Add(range); }
    }

    #endregion

    /// <summary>
    /// Replaces the list outright; an empty Ranges array leaves an empty list.
    /// </summary>
    internal override void LoadFrom(EvroLix.WebServices.Application.Classes.Document.Element parentElemnt)
    { _ranges = RenderRegion.GetRanges(parentElemnt); }
  }
}
