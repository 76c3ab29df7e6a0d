/*
 * Describes a report filter, made of a parent folder name, an Operator and a list of criteria, and
 * converts it to and from XML as an XmlObject.
 */
using System.Collections.Generic;
using QuateTo.Tools.Xml;
using XmlLoader = QuateTo.Tools.Xml.XmlLoader;
using XmlBuilder = QuateTo.Tools.Xml.XmlBuilder;

namespace EvroLix.WSDataProvider.Reports
{
  public class ReportFilter : XmlObject
  {
    public ReportFilter()
    {
      Criteria = new List<ReportCriterion>();
    }

    public string ParentFolderUniqueName { get; set; }

    public Operator Operator { get; set; }

    public List<ReportCriterion> Criteria { get; private set; }

    protected override void Load(XmlLoader loader)
    {
      loader.ReadElement<string>("ParentFolderUniqueName", value => ParentFolderUniqueName = value);
      loader.ReadElement<Operator>("Operator", value => Operator = value);

      if (loader.SelectElement("Criteria"))
      {
        // Each child of Criteria is parsed by ReportCriterion.Load and appended, so loading into a
        // filter that already has criteria adds to them.
        loader.ForEachChildElement(() => Criteria.Add(ReportCriterion.Load(loader)));
        loader.UnselectElement();
      }
    }

    protected override void Save(XmlBuilder builder)
    {
      builder.AddElement("ParentFolderUniqueName", ParentFolderUniqueName);
      builder.AddElement("Operator", Operator);

      // Criteria is written even when empty, and each criterion writes its own XML inside it.
      builder.BeginElement("Criteria");
      foreach (ReportCriterion criterion in Criteria)
        criterion.Save(builder);
      builder.EndElement();
    }
  }
}
