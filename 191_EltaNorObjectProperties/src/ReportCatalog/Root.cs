using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.ReportDatabase;
using EltaNor.ObjectProperties.Common;
using EltaNor.ObjectProperties.Resources;

namespace EltaNor.ObjectProperties.ReportCatalog
{
  /// <summary>
  /// Grid view of a report catalog. Edits are written straight to the catalog and committed with
  /// Update.
  /// </summary>
  class Root : PropertiesPaneItem, IChangeable
  {
    private readonly IReportCatalog _reportCatalog;

    public Root(IReportCatalog reportCatalog)
      : base()
    {
      _reportCatalog = reportCatalog;
    }

    public override string ObjectName
    {
      get { return Name; }
    }

    public override bool IsReadOnly
    {
      // Editable only with write permission and while the catalog is checked out.
      get { return (_reportCatalog.Permission & Permission.Write) != Permission.Write || _reportCatalog.CheckStatus != CheckStatus.CheckedOut; }
    }

    [Property(Category = Strings.Category_General,
      Name = Strings.Name_Name,
      Description = Strings.Description_Name)]
    public string Name
    {
      get { return _reportCatalog.UniqueName; }
      set
      {
        // Assigning the same name does nothing: no Update and no Changed notification. The
        // comparison is case-sensitive, so a change of case alone counts.
        if (string.Compare(_reportCatalog.UniqueName, value) != 0)
        {
          _reportCatalog.UniqueName = value;
          _reportCatalog.Update();
          FireChanged("Name", value);
        }
      }
    }

    [Property(Category = Strings.Category_General,
      Name = Strings.Name_Description,
      Description = Strings.Description_Description)]
    public string Description
    {
      get { return ConvertFromMultiLine(_reportCatalog.Description); }
      set
      {
        // The stored form is multi-line, and comparison is against that form. The Changed
        // notification carries the value as entered, not the converted one.
        var descriptionTemp = ConvertToMultiLine(value);

        if (string.Compare(_reportCatalog.Description, descriptionTemp) != 0)
        {
          _reportCatalog.Description = descriptionTemp;
          _reportCatalog.Update();
          FireChanged("Description", value);
        }
      }
    }

    [Property(Category = Strings.Category_Advanced,
      Name = Strings.Name_Id,
      Description = Strings.Description_Id)]
    public System.Guid Id
    {
      get { return _reportCatalog.ID; }
    }
  }
}
