/*
 * Describes a print delivery for a scheduled task, covering printer, paper, copies, duplex and
 * page range. It writes this to XML and reads it back through the ScheduledTaskDelivery Load and
 * Save overrides.
 */
using System.Drawing.Printing;
using QuateTo.Tools.Xml;
using System.Runtime.Serialization;
using XmlLoader = QuateTo.Tools.Xml.XmlLoader;
using XmlBuilder = QuateTo.Tools.Xml.XmlBuilder;

namespace EvroLix.WSDataProvider.Schedules
{
  public class ScheduledTaskPrint : ScheduledTaskDelivery
  {
    /// <summary>
    /// Save does not write a paper source whose Value equals this constant.
    /// </summary>
    private const int DEFAULT_PAPERSOURCE = -1;
    private PrintPagesMode pagesMode;

    public ScheduledTaskPrint()
    {
      DuplexMode = Duplex.Default;
      PageMode = Schedules.PageMode.All;
      NumberOfCopies = 1;

      // Set through the property so FromPage and ToPage start at -1.
      PagesMode = PrintPagesMode.All;
    }

    [DataMember]
    public string Printer { get; set; }

    [DataMember]
    public PaperSize PaperSize { get; set; }

    [DataMember]
    public PaperSource PaperSource { get; set; }

    [DataMember]
    public bool Collate { get; set; }

    [DataMember]
    public System.Drawing.Printing.Duplex DuplexMode { get; set; }

    [DataMember]
    public int NumberOfCopies { get; set; }

    [DataMember]
    public PageMode PageMode { get; set; }
    
    /// <summary>
    /// True exactly when PaperSize is null; setting true clears PaperSize, while setting false
    /// changes nothing. UseDefaultPaperSource works the same way for PaperSource.
    /// </summary>
    [DataMember]
    public bool UseDefaultPaperSize
    {
      get { return PaperSize == null; }
      set { if (value) PaperSize = null; }
    }
    
    [DataMember]
    public bool UseDefaultPaperSource
    {
      get { return PaperSource == null; }
      set { if (value) PaperSource = null; }
    }

    [DataMember]
    public PrintPagesMode PagesMode
    {
      get
      {
        return pagesMode;
      }
      // Choosing All resets FromPage and ToPage to -1; other modes leave them as they were.
      set
      {
        pagesMode = value;

        if (pagesMode == PrintPagesMode.All)
        {
          FromPage = -1;
          ToPage = -1;
        }
      }
    }
    
    [DataMember]
    public int FromPage { get; set; }

    [DataMember]
    public int ToPage { get; set; }

    internal override void Load(XmlLoader loader)
    {
      loader.ReadElement<string>("Printer", value => Printer = value);
      PaperSize = PaperSize.Load(loader);
      PaperSource = PaperSource.Load(loader);
      loader.ReadElement<bool>("Collate", value => Collate = value);
      loader.ReadElement<Duplex>("Duplex", value => DuplexMode = value);
      loader.ReadElement<int>("Copies", value => NumberOfCopies = value);
      loader.ReadElement<PageMode>("PageMode", value => PageMode = value);
      
      if (loader.SelectElement("Pages"))
      {
        // Reading into the field skips the setter, so a loaded All mode does not reset FromPage
        // and ToPage; they are read only in FromTo mode.
        loader.ReadAttribute<PrintPagesMode>("Mode", out pagesMode);

        if (pagesMode == PrintPagesMode.FromTo)
        {
          loader.ReadElement<int>("From", value => FromPage = value);
          loader.ReadElement<int>("To", value => ToPage = value);
        }
        loader.UnselectElement();
      }
    }

    internal override void Save(XmlBuilder builder)
    {
      builder.AddElement("Printer", Printer);

      if (PaperSize != null)
        PaperSize.Save(builder);

      if (PaperSource != null && PaperSource.Value != DEFAULT_PAPERSOURCE)
        PaperSource.Save(builder);

      builder.AddElement("Collate", Collate);
      builder.AddElement("Duplex", DuplexMode);
      builder.AddElement("Copies", NumberOfCopies);
      builder.AddElement("PageMode", PageMode);
      
      // Pages is always written with its Mode attribute. For example, FromTo with FromPage 2 and
      // ToPage 5 adds From 2 and To 5, while other modes write no range.
      builder.BeginElement("Pages");
        builder.AddAttribute("Mode", pagesMode);
        if (pagesMode == PrintPagesMode.FromTo)
        {
          builder.AddElement("From", FromPage);
          builder.AddElement("To", ToPage);
        }
      builder.EndElement();
    }
  }
}
