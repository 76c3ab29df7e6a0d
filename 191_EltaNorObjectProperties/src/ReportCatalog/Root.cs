/*
 * Property-pane item for the report catalog root that exposes its name, description and id.
 * Editing is allowed only when the user has Modify permission and the catalog is checked out by
 * them. Each setter writes and calls Update only when the value actually differs, and then raises
 * a change notification with the property name.
 */
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using IReportCatalog = EltaNor.ObjectModel.bridaLor.IReportCatalog;
using EltaNor.ObjectProperties.Common;
using EltaNor.ObjectProperties.Resources;

namespace EltaNor.ObjectProperties.ReportCatalog
{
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
      // Both conditions are required: for example, having Modify permission without holding the
      // checkout still leaves the item read-only.
      get { return (_reportCatalog.Permission & ObjectPermissionAccess.Modify) != ObjectPermissionAccess.Modify || _reportCatalog.CheckStatus != CheckStatus.CheckedOutByMe; }
    }

    [Property(Category = "Category_General",
      Name = "Name_Name",
      Description = "Description_Name")]
    public string Name
    {
      get { return _reportCatalog.UniqueName; }
      set
      {
        // The comparison is case-sensitive, so a change in letter case alone still updates the
        // catalog.
        if (string.Compare(_reportCatalog.UniqueName, value) != 0)
        {
          _reportCatalog.UniqueName = value;
          _reportCatalog.Update();
          FireChanged("Name", value);
        }
      }
    }

    [Property(Category = "Category_General",
      Name = "Name_Description",
      Description = "Description_Description")]
    public string Description
    {
      get { return ConvertFromMultiLine(_reportCatalog.Description); }
      set
      {
        // The stored and compared form is the converted text, while the change notification
        // carries the value as entered.
        var descriptionTemp = ConvertToMultiLine(value);

        if (string.Compare(_reportCatalog.Description, descriptionTemp) != 0)
        {
          _reportCatalog.Description = descriptionTemp;
          _reportCatalog.Update();
          FireChanged("Description", value);
        }
      }
    }

    [Property(Category = "Category_Advanced",
      Name = "Name_Id",
      Description = "Description_Id")]
    public System.Guid Id
    {
      // Read-only in the grid because the property has no setter.
      get { return _reportCatalog.ID; }
    }
  }
}
