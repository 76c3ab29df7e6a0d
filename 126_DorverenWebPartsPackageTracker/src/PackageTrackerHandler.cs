/*
 * Serves tracking data to the caller as text. Page_Load reads the carrier, operation, tracking
 * number and culture name from the query string and, only for operation "track" with carrier
 * "UPS", calls FetchData. FetchData builds an XML tracking request with credentials from
 * Constants, posts it to the configured service URL and hands the response stream to
 * ProcessUPSResponseData. That method walks the response with XPath, fills a
 * UPSPackageTrackerResponse section by section and formats dates and times in the requested
 * culture; FetchData then serializes the object to JSON. Fetch failures become "ERROR", other
 * failures an exception message.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Xml;
using Microsoft.SharePoint;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint.Administration;
using System.IO;
using Dorveren.WebParts.PackageTracker.Classes;
using System.Xml.XPath;
using System.Globalization;
using System.Security;
using System.Web;
using System.Web.Caching;
using System.Web.Script.Serialization;
using Microsoft.SharePoint.WebControls;
using Constants = Dorveren.WebParts.PackageTracker.Classes.Constants;

namespace Dorveren.WebParts.PackageTracker
{
    /// <summary>
    /// Runs as a SharePoint application page; the credential getters in Constants read
    /// SPContext.Current for the current site and user, so this page must be requested within a
    /// site.
    /// </summary>
    public class PackageTrackerHandler : LayoutsPageBase
    {
        /// <summary>
        /// In milliseconds. It is applied only to the service point's connection lease and idle
        /// limits; the request's own Timeout and ReadWriteTimeout keep their defaults.
        /// </summary>
        private const int TimeOut = 5000;
        #region ASP - Page_Load - Event Handler
        /// <summary>
        /// Writes its result directly to the response instead of rendering controls; the status
        /// code is never changed, so callers tell success from failure by the body text alone.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // QueryString returns null for a missing parameter, so ToString throws and the
                // catch below writes the exception message; all four parameters are required even
                // when op is not "track".
                string carrierName = Request.QueryString["carrier"].ToString();
                string operation = Request.QueryString["op"].ToString();
                string trackingNumber = Request.QueryString["trackingnumber"].ToString();
                // A culture name such as "en-US". It is only parsed later in
                // ProcessUPSResponseData, where an unknown name throws and FetchData turns that
                // into "ERROR".
                string cultureInfo = Request.QueryString["cultureInfo"].ToString();
                string data = string.Empty;
                // Matching is exact and case-sensitive: op=track with carrier=ups, or any other
                // unmatched pair, leaves data empty, so an empty body is written.
                switch (operation)
                {
                    case "track":
                        switch (carrierName)
                        {
                            case "UPS":
                                data = FetchData(trackingNumber, cultureInfo);
                                break;
                        }
                        break;
                }

                // The body is JSON text on success, "ERROR" when FetchData failed, or empty for an
                // unmatched request, all sent as plain text.
                Response.ContentType = "text/plain";
                Response.Write(data);
            }
            catch (Exception ex)
            {
                Response.ContentType = "text/plain";
                // Sends the exception message as the body, for example when a query parameter is
                // missing.
                Response.Write(ex.Message);
            }
        }
        #endregion
        #region FetchData - Method
        /// <summary>
        /// Returns the serialized response or "ERROR". Every exception from building, sending,
        /// reading or parsing is caught here, so Page_Load's catch only sees failures outside this
        /// method.
        /// </summary>
        private string FetchData(string trackNumber, string cultureInfo)
        {
            // Both the success path and the catch assign this value, so the method never returns
            // the empty initial value.
            string returnXML = string.Empty;
            try
            {
                //Build request using UPS user credentials
                System.Text.StringBuilder strBuild = new System.Text.StringBuilder();
                // The XML is assembled as plain text, so each inserted value goes through
                // SecurityElement.Escape; the declared utf-8 matches the encoding used for the
                // bytes below.
                strBuild.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
                strBuild.Append("<TrackRequest>");
                strBuild.Append("<Request>");
                strBuild.Append("<RequestOption>1</RequestOption>");
                strBuild.Append("<TransactionReference>");
                strBuild.Append("<CustomerContext>guidlikesubstance</CustomerContext>");
                strBuild.Append("</TransactionReference>");
                strBuild.Append("<RequestAction>Track</RequestAction>");
                strBuild.Append("</Request>");
                strBuild.Append("<TrackingNumber>");
                // Escape replaces <, >, &, " and ' with entity references, so a number such as A<B
                // is sent as A&lt;B and cannot open a new element.
                strBuild.Append(SecurityElement.Escape(trackNumber));
                strBuild.Append("</TrackingNumber>");
                strBuild.Append("</TrackRequest>");
                // The credential block follows the closing TrackRequest tag in the same body, so
                // both blocks are sent in one post.
                strBuild.Append("<AccessRequest xml:lang='en-US'>");
                strBuild.Append("<AccessLicenseNumber>");
                // Each credential getter checks the current user's profile field first and falls
                // back to the shared setting only when that field is empty; a user who stored only
                // a personal password is sent the shared user id and license number with that
                // password.
                strBuild.Append(SecurityElement.Escape(Constants.UPSAccessLicenseNumber));
                strBuild.Append("</AccessLicenseNumber>");
                strBuild.Append("<UserId>");
                strBuild.Append(SecurityElement.Escape(Constants.UPSUserId));
                strBuild.Append("</UserId>");
                strBuild.Append("<Password>");
                strBuild.Append(SecurityElement.Escape(Constants.UPSPassword));
                strBuild.Append("</Password>");
                strBuild.Append("</AccessRequest>");
                string strXML = strBuild.ToString();
                //Create a request object to attempt a request against the UPS API URL
                Byte[] byteData;
                // ContentLength must count bytes, not characters: a value containing é adds one to
                // the string length but two UTF-8 bytes.
                byteData = System.Text.Encoding.UTF8.GetBytes(strXML);
                // The URL comes from a configurable property and falls back to a built-in default
                // when that property is empty.
                HttpWebRequest hRequest = (HttpWebRequest)WebRequest.Create(Constants.UPSTrackingServiceUrl);
                hRequest.Method = "POST";
                hRequest.ContentType = "application/x-www-form-urlencoded";
                hRequest.ContentLength = byteData.Length;
                // The service point is shared by all requests to the same host, so these
                // connection limits also apply to other requests to that host.
                hRequest.ServicePoint.ConnectionLeaseTimeout = TimeOut;
                hRequest.ServicePoint.MaxIdleTime = TimeOut;
                Utilities.SetWebProxy(hRequest);
                // The body must be fully written and the stream closed before GetResponse is
                // called.
                Stream RequestStream = hRequest.GetRequestStream();
                RequestStream.Write(byteData, 0, byteData.Length);
                RequestStream.Close();
                //Get the response from the UPS now
                WebResponse webrespose = hRequest.GetResponse();
                // GetResponse above throws a WebException for non-success HTTP statuses, which the
                // catch turns into "ERROR"; otherwise the stream is parsed completely before the
                // response is closed.
                Stream hResponse = webrespose.GetResponseStream();
                #region Build UPSPackageTrackerResponse object from the XML stream
                //Since we have got the data from UPS, let us process it and remove the unwanted tags
                UPSPackageTrackerResponse upsPackageTrackerResponse = ProcessUPSResponseData(hResponse, cultureInfo);
                //Let us write this object to JSON and store it in a variable to be used on the template page.
                System.Web.Script.Serialization.JavaScriptSerializer js = new System.Web.Script.Serialization.JavaScriptSerializer();
                // JavaScriptSerializer writes every public property, so unset address objects and
                // null activity entries appear as null, and constructor defaults appear as empty
                // strings.
                returnXML = js.Serialize(upsPackageTrackerResponse);
                #endregion
                //. Close the response stream
                webrespose.Close();

            }
            catch (Exception e)
            {
                // Any failure, including network errors, malformed XML, an unknown culture name or
                // a badly formatted date, time or weight, yields this marker instead of partial
                // data.
                returnXML = "ERROR";
                // Traced at medium severity under this web part's event id, so the details appear
                // only in the developer trace, not in the response.
                Logger.TraceToDeveloper(e, "Exception while fetching data from UPS", Constants.PackageTrackerLoggingEventId, TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            return returnXML;
        }
        #endregion
        #region  Process UPS Response XML Stream
        /// <summary>
        /// Reads the whole stream into an XPath document, then runs one absolute query per section
        /// to fill a fresh UPSPackageTrackerResponse. A status code of "0" stops processing early;
        /// otherwise, sections missing from the XML keep their constructor defaults. Dates and
        /// times are reformatted for the caller's culture, and format errors are not caught here
        /// but propagate to FetchData.
        /// </summary>
        public UPSPackageTrackerResponse ProcessUPSResponseData(Stream responseStream, string cultureInfo)
        {
            // Built once and reused for every date and time conversion below; an unrecognised name
            // throws an ArgumentException before any XML is read.
            CultureInfo provider = new CultureInfo(cultureInfo);
            UPSPackageTrackerResponse packageTrackerResponse = new UPSPackageTrackerResponse();
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // DTDs in the response are skipped, and with no resolver no external resources are
            // fetched during parsing.
            readerSettings.DtdProcessing = DtdProcessing.Ignore;
            readerSettings.XmlResolver = null;
            // XPathDocument loads the full response into a read-only tree, so the navigator can
            // run each of the separate queries below over the same content.
            XPathDocument xmlDocumentWithXPath = new XPathDocument(XmlReader.Create(responseStream, readerSettings));
            XPathNavigator docNav = xmlDocumentWithXPath.CreateNavigator();
            XPathExpression xPathExpression = docNav.Compile("/TrackResponse/Response/ResponseStatusCode");
            XPathNodeIterator xPathNodeIterator = docNav.Select(xPathExpression);
            // With several status nodes the last value wins, unless one of them is "0", which
            // returns at once with every other field still at its default.
            while (xPathNodeIterator.MoveNext())
            {
                packageTrackerResponse.PackageResponseStatusCode = xPathNodeIterator.Current.Value;
                //First check the value of PackageResponseStatusCode in the XML stream, if it is 0, then stop our processing, since it means there is an error
                if (packageTrackerResponse.PackageResponseStatusCode.Equals("0"))
                {
                    //We received a failure response code, hence we will not process the stream any further.
                    return packageTrackerResponse;
                }
            }
            // Only reached when no status code was "0", so a failure response carries its code but
            // an empty description.
            xPathExpression = docNav.Compile("/TrackResponse/Response/ResponseStatusDescription");
            xPathNodeIterator = docNav.Select(xPathExpression);
            while (xPathNodeIterator.MoveNext())
            {
                packageTrackerResponse.PackageResponseStatusDescription = xPathNodeIterator.Current.Value;
            }
            //Now get the shipment details
            xPathExpression = docNav.Compile("/TrackResponse/Shipment");
            // Each Shipment element is visited, and with more than one, later values overwrite
            // earlier ones; children other than the three named cases are ignored.
            xPathNodeIterator = docNav.Select(xPathExpression);
            while (xPathNodeIterator.MoveNext())
            {
                XPathNodeIterator childNodes = xPathNodeIterator.Current.SelectChildren(XPathNodeType.Element);
                while (childNodes.MoveNext())
                {
                    switch (childNodes.Current.Name)
                    {
                        case "ShipmentIdentificationNumber":
                            packageTrackerResponse.PackageShipmentIdentificationNumber = childNodes.Current.Value;
                            break;
                        case "PickupDate":
                            // The empty check keeps ParseExact from failing on a blank element; a
                            // non-empty value must be exactly eight digits in yyyyMMdd form, or
                            // the FormatException ends the whole parse.
                            if (childNodes.Current.Value != string.Empty)
                            {
                                DateTime dtDate;
                                dtDate = DateTime.ParseExact(childNodes.Current.Value, "yyyyMMdd", CultureInfo.InvariantCulture);
                                // The "d" specifier renders the culture's short date pattern, so
                                // the same date appears day-first or month-first depending on the
                                // requested culture.
                                packageTrackerResponse.PackagePickupDate = dtDate.ToString("d", provider);
                            }
                            break;
                        // Same conversion as PickupDate, stored as the delivery date.
                        case "ScheduledDeliveryDate":
                            if (childNodes.Current.Value != string.Empty)
                            {
                                DateTime dtDate;
                                dtDate = DateTime.ParseExact(childNodes.Current.Value, "yyyyMMdd", CultureInfo.InvariantCulture);
                                packageTrackerResponse.PackageDeliveryDate = dtDate.ToString("d", provider);
                            }
                            break;
                    }
                }
            }
            //Get the Shipper data under the shipment
            xPathExpression = docNav.Compile("/TrackResponse/Shipment/Shipper");
            // Shipper has no constructor, so ShipperAddress stays null in the output unless an
            // Address child is present.
            xPathNodeIterator = docNav.Select(xPathExpression);
            while (xPathNodeIterator.MoveNext())
            {
                XPathNodeIterator childNodes = xPathNodeIterator.Current.SelectChildren(XPathNodeType.Element);
                while (childNodes.MoveNext())
                {
                    switch (childNodes.Current.Name)
                    {
                        case "ShipperNumber":
                            {
                                packageTrackerResponse.PackageShipmentShipper.ShipperNumber = childNodes.Current.Value;
                                break;
                            }
                        case "Address":
                            {
                                XPathNodeIterator shipperAddressNode = childNodes.Current.SelectChildren(XPathNodeType.Element);
                                // A fresh Address starts with all fields empty; AddressLine2 is
                                // not read, so Address2 always stays empty here.
                                packageTrackerResponse.PackageShipmentShipper.ShipperAddress = new Address();
                                while (shipperAddressNode.MoveNext())
                                {
                                    switch (shipperAddressNode.Current.Name)
                                    {
                                        case "AddressLine1":
                                            {
                                                packageTrackerResponse.PackageShipmentShipper.ShipperAddress.Address1 = shipperAddressNode.Current.Value;
                                                break;
                                            }
                                        case "City":
                                            {
                                                packageTrackerResponse.PackageShipmentShipper.ShipperAddress.City = shipperAddressNode.Current.Value;
                                                break;
                                            }
                                        case "StateProvinceCode":
                                            {
                                                packageTrackerResponse.PackageShipmentShipper.ShipperAddress.State = shipperAddressNode.Current.Value;
                                                break;
                                            }
                                        case "PostalCode":
                                            {
                                                packageTrackerResponse.PackageShipmentShipper.ShipperAddress.ZipCode = shipperAddressNode.Current.Value;
                                                break;
                                            }
                                        case "CountryCode":
                                            {
                                                packageTrackerResponse.PackageShipmentShipper.ShipperAddress.Country = shipperAddressNode.Current.Value;
                                                break;
                                            }
                                    }
                                }
                                break;
                            }
                    }
                }
            }
            //Get the Shipto data under the shipment
            xPathExpression = docNav.Compile("/TrackResponse/Shipment/ShipTo");
            // ShipToAddress likewise stays null unless an Address child exists; a second Address
            // child replaces the first.
            xPathNodeIterator = docNav.Select(xPathExpression);
            while (xPathNodeIterator.MoveNext())
            {
                XPathNodeIterator childNodes = xPathNodeIterator.Current.SelectChildren(XPathNodeType.Element);
                while (childNodes.MoveNext())
                {
                    if (childNodes.Current.Name == "Address")
                    {
                        XPathNodeIterator shipToAddressNode = childNodes.Current.SelectChildren(XPathNodeType.Element);
                        // Uses the same five-field mapping as the shipper address.
                        packageTrackerResponse.PackageShipmentShipTo.ShipToAddress = new Address();
                        while (shipToAddressNode.MoveNext())
                        {
                            switch (shipToAddressNode.Current.Name)
                            {
                                case "AddressLine1":
                                    {
                                        packageTrackerResponse.PackageShipmentShipTo.ShipToAddress.Address1 = shipToAddressNode.Current.Value;
                                        break;
                                    }
                                case "City":
                                    {
                                        packageTrackerResponse.PackageShipmentShipTo.ShipToAddress.City = shipToAddressNode.Current.Value;
                                        break;
                                    }
                                case "StateProvinceCode":
                                    {
                                        packageTrackerResponse.PackageShipmentShipTo.ShipToAddress.State = shipToAddressNode.Current.Value;
                                        break;
                                    }
                                case "PostalCode":
                                    {
                                        packageTrackerResponse.PackageShipmentShipTo.ShipToAddress.ZipCode = shipToAddressNode.Current.Value;
                                        break;
                                    }
                                case "CountryCode":
                                    {
                                        packageTrackerResponse.PackageShipmentShipTo.ShipToAddress.Country = shipToAddressNode.Current.Value;
                                        break;
                                    }
                            }
                        }
                    }
                }
            }
            //Get the ShipmentWeight  data under the shipment
            xPathExpression = docNav.Compile("/TrackResponse/Shipment/ShipmentWeight");
            // Both weight values are kept as strings: the unit from UnitOfMeasurement, and the
            // numeric weight re-rendered below.
            xPathNodeIterator = docNav.Select(xPathExpression);
            while (xPathNodeIterator.MoveNext())
            {
                XPathNodeIterator childNodes = xPathNodeIterator.Current.SelectChildren(XPathNodeType.Element);
                while (childNodes.MoveNext())
                {
                    switch (childNodes.Current.Name)
                    {
                        case "UnitOfMeasurement":
                            {
                                XPathNodeIterator uomNode = childNodes.Current.SelectChildren(XPathNodeType.Element);
                                // Every element child of UnitOfMeasurement is assigned in turn, so
                                // only the last child's text remains; with a code followed by a
                                // description, UOM ends as the description.
                                while (uomNode.MoveNext())
                                {
                                    packageTrackerResponse.PackageShipmentWeight.UOM = uomNode.Current.Value;
                                }
                                break;
                            }
                        case "Weight":
                            {
                                // Parsed with the invariant culture, so a dot is the decimal
                                // separator, then re-rendered with the server thread's culture:
                                // "5.50" becomes 5.5 and is written as "5.5", or as "5,5" under a
                                // culture that uses a comma. Non-numeric text throws and ends the
                                // parse.
                                double dblTempVal = double.Parse(childNodes.Current.Value, System.Globalization.CultureInfo.InvariantCulture);
                                packageTrackerResponse.PackageShipmentWeight.Weight = dblTempVal.ToString();
                                break;
                            }
                    }
                }
            }
            //Get the Activity  data under the shipment
            xPathExpression = docNav.Compile("/TrackResponse/Shipment/Package/Activity");
            // Each Activity element adds exactly one list entry, in document order.
            xPathNodeIterator = docNav.Select(xPathExpression);
            while (xPathNodeIterator.MoveNext())
            {
                // Both are reset for each Activity element, so status data never carries over from
                // the previous event.
                Activity activity = null;
                ActivityStatus activityStatus = null;
                XPathNodeIterator childNodes = xPathNodeIterator.Current.SelectChildren(XPathNodeType.Element);
                while (childNodes.MoveNext())
                {
                    switch (childNodes.Current.Name)
                    {
                        case "ActivityLocation":
                            {
                                // The Activity is created by whichever of ActivityLocation and
                                // Status comes first in the element.
                                if (activity == null)
                                    activity = new Activity();
                                // A new location for each ActivityLocation element; if the element
                                // appears twice, the second replaces the first when it is assigned
                                // below.
                                ActivityLocation activityLocation = new ActivityLocation();
                                XPathNodeIterator childNodes1 = childNodes.Current.SelectChildren(XPathNodeType.Element);
                                while (childNodes1.MoveNext())
                                {
                                    switch (childNodes1.Current.Name)
                                    {
                                        case "Address":
                                            {
                                                XPathNodeIterator addressNodes = childNodes1.Current.SelectChildren(XPathNodeType.Element);
                                                // Same five-field mapping as the shipment addresses;
                                                // AddressLine2 is ignored here too.
                                                activityLocation.ActivityAddress = new Address();
                                                while (addressNodes.MoveNext())
                                                {
                                                    switch (addressNodes.Current.Name)
                                                    {
                                                        case "AddressLine1":
                                                            {
                                                                activityLocation.ActivityAddress.Address1 = addressNodes.Current.Value;
                                                                break;
                                                            }
                                                        case "City":
                                                            {
                                                                activityLocation.ActivityAddress.City = addressNodes.Current.Value;
                                                                break;
                                                            }
                                                        case "StateProvinceCode":
                                                            {
                                                                activityLocation.ActivityAddress.State = addressNodes.Current.Value;
                                                                break;
                                                            }
                                                        case "PostalCode":
                                                            {
                                                                activityLocation.ActivityAddress.ZipCode = addressNodes.Current.Value;
                                                                break;
                                                            }
                                                        case "CountryCode":
                                                            {
                                                                activityLocation.ActivityAddress.Country = addressNodes.Current.Value;
                                                                break;
                                                            }
                                                    }
                                                }
                                                break;
                                            }
                                        case "Code":
                                            {
                                                activityLocation.Code = childNodes1.Current.Value;
                                                break;
                                            }
                                        case "Description":
                                            {
                                                activityLocation.Description = childNodes1.Current.Value;
                                                break;
                                            }
                                    }
                                }
                                // Assigned after its children are read; the null check above
                                // ensures activity exists at this point.
                                activity.PackageActivityLocation = activityLocation;
                                break;
                            }
                        case "Status":
                            {
                                // Date and Time below write into this object, so they need a
                                // Status element earlier in the same Activity.
                                activityStatus = new ActivityStatus();
                                // The Activity is created here when no ActivityLocation came
                                // before Status.
                                if (activity == null)
                                    activity = new Activity();
                                // Linked before its fields are filled; because it is the same
                                // object, the values set below appear in the activity.
                                activity.PackageActivityStatus = activityStatus;
                                XPathNodeIterator statusNodes = childNodes.Current.SelectChildren(XPathNodeType.Element);
                                while (statusNodes.MoveNext())
                                {
                                    switch (statusNodes.Current.Name)
                                    {
                                        // Only the Code and Description children of StatusType are
                                        // read.
                                        case "StatusType":
                                            {
                                                XPathNodeIterator statusTypeNodes = statusNodes.Current.SelectChildren(XPathNodeType.Element);
                                                while (statusTypeNodes.MoveNext())
                                                {
                                                    switch (statusTypeNodes.Current.Name)
                                                    {
                                                        case "Code":
                                                            {
                                                                activityStatus.StatusTypeCode = statusTypeNodes.Current.Value;
                                                                break;
                                                            }
                                                        case "Description":
                                                            {
                                                                activityStatus.StatusTypeDescription = statusTypeNodes.Current.Value;
                                                                break;
                                                            }
                                                    }
                                                }
                                                break;
                                            }
                                        // StatusCode is taken only from a nested Code element; any
                                        // other children are ignored.
                                        case "StatusCode":
                                            {
                                                XPathNodeIterator statusCodeNodes = statusNodes.Current.SelectChildren(XPathNodeType.Element);
                                                while (statusCodeNodes.MoveNext())
                                                {
                                                    switch (statusCodeNodes.Current.Name)
                                                    {
                                                        case "Code":
                                                            {
                                                                activityStatus.StatusCode = statusCodeNodes.Current.Value;
                                                                break;
                                                            }
                                                    }
                                                }
                                                break;
                                            }
                                    }
                                }
                                break;
                            }
                        case "Date":
                            {
                                if (childNodes.Current.Value != string.Empty)
                                {
                                    DateTime dtDate;
                                    // Same yyyyMMdd parse and short-date rendering as the shipment
                                    // dates, stored on the status rather than on the activity.
                                    dtDate = DateTime.ParseExact(childNodes.Current.Value, "yyyyMMdd", CultureInfo.InvariantCulture);
                                    activityStatus.ActivityDate = dtDate.ToString("d", provider);
                                }
                                break;
                            }
                        case "Time":
                            {
                                if (childNodes.Current.Value != string.Empty)
                                {
                                    DateTime dtTime;
                                    // HHmmss is a 24-hour format: "143000" becomes "2:30 PM" with
                                    // "t" under en-US and "14:30" under de-DE.
                                    dtTime = DateTime.ParseExact(childNodes.Current.Value, "HHmmss", CultureInfo.InvariantCulture);
                                    activityStatus.ActivityTime = dtTime.ToString("t", provider); ;
                                }
                                break;
                            }
                    }
                }
                // A null is appended when the element had neither ActivityLocation nor Status, so
                // consumers must allow null entries.
                packageTrackerResponse.PackageActivity.Add(activity);
            }
            //Return the data
            return packageTrackerResponse;
        }
        #endregion
    }
}
