using System.IO;
using System.Web;
using Xunit;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Tests
{
    public class UrlBuilderTests
    {
        [Fact]
        public void GetUrl_BuildsViewerLinkFromParameters()
        {
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            try
            {
                var parameters = new UrlParameters("viewer", 8080, "EvroLix", "Repo 1", "Sales", "Reports") { ReportGuid = "g-1", InstanceId = 7 };
                parameters.GlobalVariables.Add(new Variable { VariableName = "Year", VariableValue = "2024" });

                string url = new UrlBuilder(new HttpContextHelper()).GetUrl(parameters);

                Assert.Equal("HTTP://viewer:8080/EvroLix/default.aspx?directLink=true&loginAuthSys=Windows&loginRepository=Repo+1"
                    + "&loginProject=Sales&loginReportCatalog=Reports&reportGUID=g-1&SingleReportCatalog=1"
                    + "&showlogin=0&tfBack=0&tfChangePW=0&tfEditAlias=0&tfExcel=0&tfLogoff=0&tfPDF=0"
                    + "&tfPrintFolder=0&tfHelp=0&tfWriteback=0&tfScheduleTasks=0&useStartReport=0&InstanceId=7"
                    + "&showTopFrame=0&showTree=0&DisableButtons=1&VariableName=Year&VariableValue=2024", url);
                Assert.DoesNotContain("InstanceId", new UrlBuilder(new HttpContextHelper()).GetUrlWithOutInstanceId(parameters));
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
