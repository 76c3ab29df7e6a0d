/*
 * Holds the data describing one report for the filter-reports handlers: id, names, description,
 * URL, report type and its variables. Only Variables gets a value in the constructor, an empty
 * list, so it is never null unless replaced; every other property starts unset.
 */
using System.Collections.Generic;
using EvroLix.WSDataProvider.Reports;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services;

namespace EvroLix.WebServices.Handlers.FilterReports
{
  internal class Report
  {    
    ///<summary>
    ///  Init object.
    ///</summary>
    public Report()
    {
      Variables = new List<Variable>();
    }

    ///<summary>
    ///  Report id.
    ///</summary>
    public string Id { get; set; }

    ///<summary>
    ///  Name for the report.
    ///</summary>
    public string Name { get; set; }

    ///<summary>
    ///  Description for the report.
    ///</summary>
    public string Description { get; set; }

    ///<summary>
    ///  Report unique name.
    ///</summary>
    public string UniqueName { get; set; }

    ///<summary>
    ///  Url for the report (Login info goes in url).
    ///</summary>
    public string Url { get; set; }

    ///<summary>
    ///  Type of the report.
    ///</summary>
    public ReportType Type { get; set; }

    ///<summary>
    ///  Variables for the report.
    ///</summary>
    public List<Variable> Variables { get; set; }
  }
}
