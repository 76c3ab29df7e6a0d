/*
 * Converts report metadata into the filter-report list that a FilterReports request asks for.
 */
using System.Collections.Generic;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.FilterReports;
using EvroLix.WebServices.Handlers.FilterReports;
using EvroLix.WSDataProvider.Reports;
using Report = EvroLix.WebServices.Handlers.FilterReports.Report;

namespace EvroLix.WebServices.Services
{
	internal interface IReportMetaDataConverter
	{
		List<Report> ToFilterReports(FilterReportsRequestDefinition definition, ReportMetadatas reportMetadatas);
	}
}
