using System.IO;
using System.Web;
using System.Web.SessionState;
using Xunit;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.Services;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Tests
{
    public class HttpSessionTests
    {
        [Fact]
        public void Get_GivesTheStoredValueOrTheDefaultForAMissingKey()
        {
            var context = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("s1", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            try
            {
                var session = new HttpSession();
                session.Add("count", 3);

                Assert.Equal(3, session.Get<int>("count"));
                Assert.Equal(0, session.Get<int>("missing"));
            }
            finally
            {
                HttpContext.Current = null;
            }
        }
    }
}
