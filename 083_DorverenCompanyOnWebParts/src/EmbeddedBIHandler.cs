namespace Dorveren.Companyon.WebParts.EmbeddedBI
{
    using System;
    using System.IO;
    using System.Net;
    using System.Web;

    using Dorveren.CompanyOn.Core;
    using Dorveren.CompanyOn.Core.Impl;
    using Dorveren.CompanyOn.Core.Impl.Common;
    using Dorveren.CompanyOn.WebParts;

    /// <summary>
    /// EmbeddedBIHandler.ashx, which the feature registers in web.config: passes the browser's request on to
    /// the BI application's service (the "EBI service request" view of the deployment named by LogicalId)
    /// from the SharePoint server, and returns its answer.
    /// </summary>
    public class EmbeddedBIHandler : IHttpHandler
    {
        public bool IsReusable => true;

        public void ProcessRequest(HttpContext context)
        {
            var drillbackRequest = new DrillbackRequest { LogicalId = context.Request.QueryString["LogicalId"], ViewId = EmbeddedBIConstants.EBI_SERVICE_REQUEST_VIEW_ID };
            var request = (HttpWebRequest)WebRequest.Create(ApplicationDrillbackUtil.GetApplicationDrillbackURL(drillbackRequest) + context.Request.Url.Query);
            request.Method = context.Request.HttpMethod;
            Utilities.SetWebProxy(request);
            if (request.Method == "POST")
            {
                request.ContentType = context.Request.ContentType;
                using (Stream body = request.GetRequestStream())
                {
                    context.Request.InputStream.CopyTo(body);
                }
            }
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                context.Response.ContentType = response.ContentType;
                response.GetResponseStream().CopyTo(context.Response.OutputStream);
            }
        }
    }
}
