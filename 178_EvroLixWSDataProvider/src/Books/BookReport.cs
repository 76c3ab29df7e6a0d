/*
 * Describes one report inside a book and round-trips it through XML. Load first lets the base
 * class read its own elements, then reads Type, Position, IsChild and ReportFileName, and adds
 * each child of an optional Parameters element as a Parameter. Save writes the same names in the
 * same order and always opens a Parameters element, even when the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuateTo.Tools.Xml;

namespace EvroLix.WSDataProvider.Books
{
  /// <summary>
  /// Kind of book entry, stored under the Type element; Unknown is the zero default.
  /// </summary>
  public enum ReportDescriptorType
  {
    Unknown = 0,
    Standard = 1,
    CoverPage = 2,
    CommentaryPage = 3,
    TableOfContent = 4,
    BurstingController = 5,
  }

  [DataContract]
  public class BookReport : ReportObject
  {
    /// <summary>
    /// Parameters starts as an empty list, so Load can append to it and Save can enumerate it
    /// without a null check.
    /// </summary>
    public BookReport()
    {
      Parameters = new List<Parameter>();
    }

    [DataMember]
    public ReportDescriptorType ReportType { get; set; }

    [DataMember]
    public int Position { get; set; }

    [DataMember]
    public bool IsChild { get; set; }

    [DataMember]
    public string ReportFileName { get; set; }

    /// <summary>
    /// Private setter: callers can add to or clear this list but cannot replace it.
    /// </summary>
    [DataMember]
    public List<Parameter> Parameters { get; private set; }

    protected override void Load(XmlLoader loader)
    {
      base.Load(loader);

      loader.ReadElement<ReportDescriptorType>("Type", value =>
        {
          ReportType = value;
        });
      loader.ReadElement<int>("Position", value =>
        {
          Position = value;
        });
      loader.ReadElement<bool>("IsChild", value =>
       {
         IsChild = value;
       });
      loader.ReadElement<string>("ReportFileName", value =>
       {
         ReportFileName = value;
       });

      // Parameters are read only when the element exists. Load appends, so entries already in the
      // list are kept. UnselectElement returns the loader to the report level.
      if (loader.SelectElement("Parameters"))
      {
        Parameter parameter;
        loader.ForEachChildElement(() =>
        {
          parameter = new Parameter();
          parameter.Load(loader);
          Parameters.Add(parameter);
        });
        loader.UnselectElement();
      }
    }

    protected override void Save(XmlBuilder builder)
    {
      base.Save(builder);

      builder.AddElement<ReportDescriptorType>("Type", ReportType);
      builder.AddElement<int>("Position", Position);
      builder.AddElement<bool>("IsChild", IsChild);
      builder.AddElement<string>("ReportFileName", ReportFileName);

      builder.BeginElement("Parameters");
      foreach (Parameter item in Parameters)
      {
        item.Save(builder);
      }
      builder.EndElement();
    }
  }
}
