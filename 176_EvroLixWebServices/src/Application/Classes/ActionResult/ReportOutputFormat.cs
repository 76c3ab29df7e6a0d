/*
 * Output formats for a report, numbered from zero in declared order.
 */
namespace EvroLix.WebServices.Application.Classes.ActionResult
{
	internal enum ReportOutputFormat
	{
		Html,
		HtmlRefreshAction,
		ExcelXml,
		ExcelValueXml,
		Pdf
	}
}
