/*
 * Layouts page that relays a search to Wolfram|Alpha for the browser script and answers with JSON.
 * Page_Load reads the query string and calls FetchData. FetchData builds the service URL from
 * Constants, posts the request and passes the response stream to ProcessWolframResponseData. That
 * method parses the XML into a QueryResult and also assembles an HTML fragment in OutPutString.
 * Failures inside FetchData come back as a QueryResult carrying an error div, while failures
 * earlier in Page_Load return the bare exception message as the response body.
 */
using System;
using System.Collections.Generic;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Constants = Dorveren.WebParts.Wolfram.Classes.Constants;
using Dorveren.CompanyOn.Core; 
using System.Net;
using System.Text;
using System.IO;
using System.Globalization;
using System.Xml;
using System.Web;
using System.Web.Script.Serialization;

namespace Dorveren.WebParts.Wolfram
{
    public class WolframHandler : LayoutsPageBase
    {
        /// <summary>
        /// Milliseconds applied to the service point's connection lease and idle time in FetchData.
        /// </summary>
        private const int TimeOut = 5000;

        /// <summary>
        /// This function processes the response data from Wolfram and build the HTML content
        /// </summary>
        /// <param name="responseStream">Response stream from Wolfram</param>
        /// <param name="urlWolfram">The Wolfram URL</param>
        /// <param name="cultureInfo">The current culture info</param>
        /// <returns>QueryResult containing the Html Content for the Wolfram search result</returns>
        public QueryResult ProcessWolframResponseData(Stream responseStream, string urlWolfram, string cultureInfo)
        {
            // An unknown culture name throws here, before the stream is read, and FetchData's
            // catch turns the exception into an error div.
            CultureInfo culture = new CultureInfo(cultureInfo);

            //Response is returned in plaintext so do not decode the responseStream
            string responseString = new StreamReader(responseStream).ReadToEnd();

            //XML data is returned parse the returned data
            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver keeps the parser from fetching external entities or DTDs that the
            // response names.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(responseString);

            //We have three root node, but the queryresult node encapsulates the other two nodes termed success and error
            XmlNodeList queryResultNodes = xmlDoc.SelectNodes("/queryresult");


            QueryResult queryResult = new QueryResult();

            // If the root element is not queryresult, the list is empty, the loop is skipped and
            // every field of the result stays null.
            foreach (XmlNode xmlOutput in queryResultNodes)
            {
                queryResult.Success = xmlOutput.Attributes["success"] != null ? xmlOutput.Attributes["success"].Value : string.Empty;

                queryResult.Error = xmlOutput.Attributes["error"] != null ? xmlOutput.Attributes["error"].Value : string.Empty;

                queryResult.NumberOfPods = xmlOutput.Attributes["numpods"] != null ? xmlOutput.Attributes["numpods"].Value : string.Empty;

                queryResult.DataTypes = xmlOutput.Attributes["datatypes"] != null ? xmlOutput.Attributes["datatypes"].Value : string.Empty;

                queryResult.TimedOut = xmlOutput.Attributes["timedout"] != null ? xmlOutput.Attributes["timedout"].Value : string.Empty;

                queryResult.Timing = xmlOutput.Attributes["timing"] != null ? xmlOutput.Attributes["timing"].Value : string.Empty;

                queryResult.ParseTiming = xmlOutput.Attributes["parsetiming"] != null ? xmlOutput.Attributes["parsetiming"].Value : string.Empty;

                queryResult.ParseTimedOut = xmlOutput.Attributes["parsetimedout"] != null ? xmlOutput.Attributes["parsetimedout"].Value : string.Empty;

                queryResult.RecalculateUrl = xmlOutput.Attributes["recalculate"] != null ? xmlOutput.Attributes["recalculate"].Value : string.Empty;

                queryResult.Id = xmlOutput.Attributes["id"] != null ? xmlOutput.Attributes["id"].Value : string.Empty;

                queryResult.Related = xmlOutput.Attributes["related"] != null ? xmlOutput.Attributes["related"].Value : string.Empty;

                queryResult.Version = xmlOutput.Attributes["version"] != null ? xmlOutput.Attributes["version"].Value : string.Empty;

                //If Pods are found create Pod Class and add it to the list
                if (Convert.ToInt32(queryResult.NumberOfPods) > 0)
                {
                    queryResult.Pods = new List<Pods>();
                    // Pods are selected again from the whole document, not from xmlOutput. For
                    // example, with numpods='2' and two pod elements, two Pods are added in
                    // document order.
                    XmlNodeList xmlPods = xmlDoc.SelectNodes("/queryresult/pod");
                    foreach (XmlNode pod in xmlPods)
                    {
                        Pods objPod = new Pods();

                        objPod.Title = pod.Attributes["title"] != null ? pod.Attributes["title"].Value : string.Empty;
                        objPod.Scanner = pod.Attributes["scanner"] != null ? pod.Attributes["scanner"].Value : string.Empty;
                        objPod.Id = pod.Attributes["id"] != null ? pod.Attributes["id"].Value : string.Empty;
                        objPod.Position = pod.Attributes["position"] != null ? pod.Attributes["position"].Value : string.Empty;
                        objPod.Error = pod.Attributes["error"] != null ? pod.Attributes["error"].Value : string.Empty;
                        objPod.NumberofSubPods = pod.Attributes["numsubpods"] != null ? pod.Attributes["numsubpods"].Value : string.Empty;

                        objPod.SubPods = new List<SubPods>();

                        // Only the pod's first child is read, as its first subpod. A pod with no
                        // children is still added, with an empty SubPods list, and contributes
                        // nothing to the HTML.
                        if (pod.FirstChild != null)
                        {
                            objPod.SubPods = new List<SubPods>();

                            SubPods objSubPod = new SubPods();

                            // Each pod becomes a div that holds its title, a colon and the copied
                            // XML. For example, the title Result yields the div, then
                            // Result:<br/>, then an inner div with the markup.
                            queryResult.OutPutString += "<div id='WolframAlphaPodImg' class= 'WolframAlphaPodImg'>";

                            queryResult.OutPutString += objPod.Title;
                            // Whatever element is last inside that first child is copied as raw
                            // XML, so its tags reach the output unchanged.
                            objSubPod.PlainText = pod.FirstChild.LastChild.OuterXml;

                                queryResult.OutPutString += ":<br/><div style='marging-top:5px;'>";
                                queryResult.OutPutString += pod.FirstChild.LastChild.OuterXml;
                                queryResult.OutPutString += "</div> </div>";
                                objPod.SubPods.Add(objSubPod);
                        }
                        queryResult.Pods.Add(objPod);
                    }
                }
                else
                {
                    //Else check if the result has any error, it could be error or data not found
                    if (queryResult.Error == "true")
                    {
                        // When error='true', the text under error/msg is shown. If that node is
                        // absent, OutPutString stays null.
                        XmlNode xmlErrorNode = xmlDoc.SelectSingleNode("/queryresult/error/msg");
                        if (xmlErrorNode != null)
                        {
                            queryResult.OutPutString += string.Format("<div class= 'WolframAlphaPodError'>{0}</div>", xmlErrorNode.InnerText);
                        }
                    }
                    else
                    {
                        // With no pods and no error flag, the input attribute of the first related
                        // example decides which message is shown.
                        XmlNode xmlErrorNode = xmlDoc.SelectSingleNode("/queryresult/relatedexamples/relatedexample/@input");
                        if (xmlErrorNode == null)
                        {
                            // With no related example, two localized messages are written. The
                            // Warning resource (held in tip) comes before the Tip resource (held
                            // in warningLabel).
                            string warningLabel = Utilities.GetLocalizedString("$Resources:WebParts_Wolfram_Tip", Constants.ResourceName);
                            string tip = Utilities.GetLocalizedString("$Resources:WebParts_Wolfram_Warning", Constants.ResourceName);
                            queryResult.OutPutString += String.Format("<div class= 'WolframAlphaPodError'>{0}</div>", tip);
                            queryResult.OutPutString += String.Format("<div class= 'WolframAlphaPodError'>{0}</div>", warningLabel);

                        }
                        else
                        {
                            string relatedExample = xmlErrorNode.Value;
                            if (!string.IsNullOrEmpty(relatedExample))
                            {
                                string warningLabel = Utilities.GetLocalizedString("$Resources:WebParts_Wolfram_Warning_Interpretation", Constants.ResourceName);

                                queryResult.OutPutString += String.Format("<div class= 'companyon-error'>{0}: {1}</div>", warningLabel, relatedExample);
                                // Related is overwritten with the example input, replacing the
                                // related attribute read earlier.
                                queryResult.Related = relatedExample;
                            }
                        }

                    }
                }
            }
            return queryResult;
        }

        /// <summary>
        /// This is the event that is raised on page load
        /// </summary>
        /// <param name="sender">The page object</param>
        /// <param name="e">The arguments</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {

                // Calling ToString on a missing query value throws a NullReferenceException, and
                // the catch writes its message as the response body.
                string strWolfram = Request.QueryString["WolframInput"].ToString();
                string cultureInfo = Request.QueryString["cultureInfo"].ToString();
                string wolframSearchText = Request.QueryString["WolframSearchText"].ToString();
                string width = Request.QueryString["Width"].ToString();
                // The service is asked for 20 pixels less than the client width. For Width=400
                // this gives 380, and FetchData adds 20 back for maxwidth, so width and plotwidth
                // are 380 while maxwidth is 400.
                width = (Convert.ToInt32(width) - 20).ToString();
      
                string JsonCollection = string.Empty;
                // Only WolframInput=Wolfram triggers a search; any other value writes an empty
                // body.
                switch (strWolfram)
                {
                    case "Wolfram":
                        JavaScriptSerializer serializer = new JavaScriptSerializer();

                        QueryResult queryResult = FetchData(wolframSearchText, width, cultureInfo);

                        // JavaScriptSerializer writes every public property, and properties that
                        // were never set appear as null.
                        JsonCollection = serializer.Serialize(queryResult);
                        break;
                }

                Response.ContentType = "text/plain";
                Response.Write(JsonCollection);
            }
            catch (Exception ex)
            {
                Response.ContentType = "text/plain";
                Response.Write(ex.Message);
            }
        }

        /// <summary>
        /// This function calls the Wolfram service and fetches the search results
        /// </summary>
        /// <param name="wolframSearchText">the wolfram search query</param>
        /// <param name="width">the result width</param>
        /// <param name="cultureInfo">the current culture info</param>
        /// <returns>QueryResult containing the Html Content for the Wolfram search result</returns>
        private QueryResult FetchData(string wolframSearchText, string width, string cultureInfo)
        {
            QueryResult queryResult = null;
            try
            {
                byte[] byte1;
                StringBuilder strOut = new StringBuilder();
                // The request body is only a UTF-8 encoded XML declaration; the query itself
                // travels in the URL.
                strOut.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
                byte1 = Encoding.UTF8.GetBytes(strOut.ToString());

                // Fills the five slots of the template. Uri.EscapeDataString keeps characters such
                // as &, + or spaces from breaking the query string; for example, x + y becomes
                // x%20%2B%20y. Reading WolframAlphaAppId here also reads the user's profile and
                // SPContext.
                string queryString = string.Format(Constants.WolframAlphaServiceUrl, width, (Convert.ToInt32(width) + 20).ToString(), width, Uri.EscapeDataString(wolframSearchText), Constants.WolframAlphaAppId);
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(queryString);
                req.Method = "POST";
                req.ContentType = "application/x-www-form-urlencoded";
                req.ContentLength = byte1.Length;
                // Both service point settings use TimeOut. They govern how long a connection is
                // reused, not how long the request itself may take.
                req.ServicePoint.ConnectionLeaseTimeout = TimeOut;
                req.ServicePoint.MaxIdleTime = TimeOut;
                // The proxy is set before the request stream is opened, because opening the stream
                // starts the connection.
                Utilities.SetWebProxy((WebRequest)req);

                Stream outputStream = req.GetRequestStream();
                outputStream.Write(byte1, 0, byte1.Length);
                outputStream.Close();

                // A non-success HTTP status raises a WebException here, and the catch turns it
                // into an error div.
                WebResponse res = req.GetResponse();

                Stream responseStream = res.GetResponseStream();

                queryResult = ProcessWolframResponseData(responseStream, queryString, cultureInfo);
                // The response is closed only after parsing, because ProcessWolframResponseData
                // reads from its stream.
                res.Close();
            }
            catch (System.Exception ex)
            {
                // Any failure, including bad XML or an unknown culture, returns a new QueryResult
                // whose only content is the error message in OutPutString.
                queryResult = new QueryResult();
                queryResult.OutPutString += String.Format("<div class= 'WolframAlphaPodError'>ERROR: {0}</div>", ex.Message);
            }
            return queryResult;
        }
    }
}
