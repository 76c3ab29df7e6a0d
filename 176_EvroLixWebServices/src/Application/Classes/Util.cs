/*
 * Static helpers shared by the web service handlers: reading the current HTTP request (query
 * string, body, URL, user agent), escaping text for quoted parameters, JavaScript and XML,
 * converting between UTF-8 and Base64, small number and unit conversions, and handling temporary
 * files and zip archives in a folder. The methods keep no state of their own. The ones without a
 * request argument read HttpContext.Current, so they only work while a request is being served.
 * Failures in file and zip work are either logged through Log.WriteDebug or turned into a -1 or
 * false result instead of being thrown.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using ICSharpCode.SharpZipLib.Zip;

namespace EvroLix.WebServices.Application.Classes
{
    /// <summary>
    /// Class is a holder of useful methods
    /// </summary>
    public static class Util
    {
        #region public static methods

        /// <summary>
        /// Gets the parameters in the query string of a specified HTTP request.
        /// </summary>
        /// <param name="request">Specified HTTP request.</param>
        /// <returns>The portion of the request URL after the ?, or null if the request is null.</returns>
        public static string GetQueryString(HttpRequest request)
        {
            // A null request gives null rather than an empty string, so callers can tell a missing
            // request from an empty query.
            if (request == null)
            {
                return null;
            }

            // Uri.Query is either empty or starts with "?", so stripping the first character turns
            // "?a=1&b=2" into "a=1&b=2" and leaves an empty query empty.
            if (request.Url.Query.StartsWith("?"))
            {
                return request.Url.Query.Remove(0, 1);
            }

            return request.Url.Query;
        } // GetQueryString

        /// <summary>
        /// Gets the form buffer of the HTTP request.
        /// </summary>
        /// <param name="request">HTTP request</param>
        /// <returns>Empty string if body has zero length</returns>
        public static string FormBufferToString(HttpRequest request)
        {
            // The whole body is read with BinaryRead and decoded with Encoding.Default, the
            // machine's default code page, so non-ASCII bodies depend on server settings. A null
            // request throws here.
            if (request.TotalBytes > 0)
            {
                return System.Text.Encoding.Default.GetString(request.BinaryRead(request.TotalBytes));
            }
            return string.Empty;
        } // FormBufferToString

        /// <summary>
        /// Escapes used to enclose parameters 
        /// </summary>
        public static string EscapeStringParameter(char quotMark, string data)
        {
            // Null and empty input come back unchanged, so a null stays null.
            if (string.IsNullOrEmpty(data))
            {
                return data;
            }
            // Only single and double quotes count as quote marks; any other character returns the
            // data untouched.
            if (quotMark != '\'' && quotMark != '"')
            {
                return data;
            }
            // Backslashes are doubled before quotes are escaped, so the backslashes added on the
            // next line are not doubled again. With quotMark ' the input a'b\c becomes a\'b\\c.
            string escaped = data.Replace("\\", "\\\\");
            escaped = escaped.Replace(quotMark.ToString(CultureInfo.InvariantCulture), "\\" + quotMark.ToString(CultureInfo.InvariantCulture));
            return escaped;
        } // EscapeStringParameter

        /// <summary>
        /// Converts the special characters in a java script string in their escape sequence
        /// </summary>
        /// <param name="jsString">The java script string to convert</param>
        /// <returns>Java script string with converted special characters</returns>
        public static string EscapeJsString(string jsString)
        {
            // Uses the same backslash-first order as EscapeStringParameter but escapes both quote
            // kinds: it's "ok" becomes it\'s \"ok\". A null input throws NullReferenceException.
            return jsString.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"");
        }

        /// <summary>
        /// Gets the current url in the browser
        /// </summary>
        /// <returns>The current url</returns>
        public static string GetRootUrl()
        {
            // Get main URL - remove query string if it's present
            string absoluteUri = HttpContext.Current.Request.Url.AbsoluteUri;
            // Ordinal search for the first "?". Everything from it on is dropped, so a URL ending
            // in page.aspx?id=5 loses ?id=5.
            int urlLength = absoluteUri.IndexOf("?", StringComparison.Ordinal);
            // No query string
            if (urlLength == -1)
            {
                return absoluteUri;
            }

            return absoluteUri.Substring(0, urlLength);
        } // GetRootUrl

        /// <summary>
        /// Converts given UTF-8 encoded string to a base64 encoded string
        /// </summary>
        /// <param name="s">Input string(UTF-8 encoded string)</param>
        /// <returns>base64 encoded string</returns>
        public static string ConvertUtf8StringToBase64(string s)
        {
            // A unicode string (toBeConverted) is first converted into a byte[] using UTF-8 encoding
            // A Base64 string is then created(toBase64), containing only 64 chars ("A-Z","a-z","0-9","+","/","=")
            byte[] toBeConverted = Encoding.UTF8.GetBytes(s);
            // The output is padded with "=" to a multiple of four characters: "abc" gives "YWJj".
            // A null s throws.
            return Convert.ToBase64String(toBeConverted);
        }

        /// <summary>
        /// Converts given base64 encoded string to a UTF-8 encoded string
        /// </summary>
        /// <param name="base64String">Base64 encoded string</param>
        /// <returns>UTF-8 encoded string</returns>
        public static string ConvertFromBase64ToUtf8String(string base64String)
        {
            // Invalid Base64 text makes Convert.FromBase64String throw FormatException, which is
            // not caught here. Bytes that are not valid UTF-8 are decoded into replacement
            // characters.
            byte[] decodedByteArray = Convert.FromBase64String(base64String);
            string utf8String = Encoding.UTF8.GetString(decodedByteArray);
            return utf8String;
        }

        /// <summary>
        /// Gets the string from the specified xml string between start and end tag.
        /// </summary>
        /// <param name="xml">xml string.</param>
        /// <param name="tagName">tag to find.</param>
        /// <returns>Content between start and end tags</returns>
        public static string GetXmlTagString(string xml, string tagName)
        {
            // Null or empty xml gives an empty string, as does a missing start or end tag further
            // down.
            if (string.IsNullOrEmpty(xml))
            {
                return string.Empty;
            }

            // get <tag> string
            string startTag = "<" + tagName + ">";
            // get </tag> string
            string endTag = "</" + tagName + ">";
            
            // search start index of <tag> substring
            int searchStartTag = xml.IndexOf(startTag, StringComparison.Ordinal);
            // Both searches are ordinal and find the first occurrence in the whole string, so only
            // the first matching element is returned.
            if (searchStartTag > -1)
            {
                // search end index of </tag> substring
                int searchEndTag = xml.IndexOf(endTag, StringComparison.Ordinal);
                if (searchEndTag > -1)
                {
                    // end tag length
                    searchEndTag = searchEndTag + tagName.Length + 3;
                    
                    // content length
                    int count = searchEndTag - searchStartTag;
                    // The result includes both tags, not just the inner text. For xml
                    // "<a><b>1</b></a>" and tag "b": the start tag is at 3 and the end tag at 7,
                    // 7+1+3 = 11, count 8, result "<b>1</b>".
                    return xml.Substring(searchStartTag, count);
                }
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Return the 'string' enclosed with <![CDATA[]]> tags
        /// </summary>
        /// <param name="value">'string' to be enclosed with <![CDATA[]]> tags</param>
        /// <returns>'string' enclosed in <![CDATA[]]> tags</returns>
        public static string ToCDATA(string value)
        {
            // Null is treated as an empty value and gives an empty CDATA section. Any other text
            // is wrapped verbatim.
            if (value == null)
            {
                return "<![CDATA[]]>";
            }

            return "<![CDATA[" + value + "]]>";
        } // ToCDATA

        /// <summary>
        /// Gets the URL request query string value.
        /// </summary>
        /// <param name="server">Server object used.</param>
        /// <param name="request">HTTP request.</param>
        /// <param name="query">url query to be retrieved.</param>
        /// <returns>value of HTTP request</returns>
        public static string GetQueryStringValue(HttpServerUtility server, HttpRequest request, string query)
        {
            try
            {
                // NameValueCollection.Get returns null when the key is absent, so a missing
                // parameter is not an error. If several values share the key, they come back
                // comma-joined.
                string returnValue = request.QueryString.Get(query);
                return returnValue;
            }
            catch (Exception e)
            {
                // Exceptions, for example from a null request, are logged and rethrown with
                // "throw;", which keeps the original stack trace.
                Log.WriteDebug(e);
                throw;
            }
        } // GetQueryStringValue

        /// <summary>
        /// Encloses the content in the specified tag
        /// </summary>
        /// <param name="tag">The tag to insert around the content</param>
        /// <param name="content">The content</param>
        /// <returns>Content enclosed in tag</returns>
        public static string ToTag(string tag, string content)
        {
            // A null or empty tag yields an empty string and drops the content. Otherwise the
            // content is inserted verbatim, so callers must pass already-escaped text.
            if (string.IsNullOrEmpty(tag))
            {
                return string.Empty;
            }

            return "<" + tag + ">" + content + "</" + tag + ">";
        } // ToTag

        /// <summary>
        /// Build the parameter value query ("parameter=value")
        /// </summary>
        /// <param name="parameter">Name of Parameter</param>
        /// <param name="value">value</param>
        /// <returns>Query</returns>
        public static string BuildParameterValueQuery(string parameter, string value)
        {
            // Neither part is URL-encoded, and a null part becomes empty: ("id", null) gives
            // "id=".
            string query = parameter + "=" + value;
            return query;
        }

        /// <summary>
        /// Determines whether the specified value is numeric.
        /// </summary>
        /// <param name="value">The value to be examined.</param>
        /// <returns>
        /// 	<c>true</c> if the specified value is numeric; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsNumericValue(string value)
        {
            double number;
            // NumberStyles.Any with invariant formatting accepts signs, whitespace, exponents, ","
            // thousands groups, parentheses and currency symbols, so "1,234.5" and "(5)" both
            // count as numeric. Null or empty gives false. The parsed number is discarded.
            bool ret = double.TryParse(value, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out number);
            return ret;
        }

        /// <summary>
        /// Function that converts the parameter from millimeters to inches
        /// </summary>
        /// <param name="millimeters">Value in millimeters</param>
        /// <returns>Converted value</returns>
        public static int ConvertMillimetersToInches(int millimeters)
        {
            // The product is a double rounded with Math.Round's default banker's rounding: 10
            // gives 39.37, returned as 39.
            return (int)Math.Round(millimeters * 3.937);
        }

        /// <summary>
        /// Function that converts the parameter from Inches to millimeters
        /// </summary>
        /// <param name="inches">Value in inches</param>
        /// <returns>Converted value</returns>
        public static int ConvertInchesToMillimeters(int inches)
        {
            // The division is done in double because 3.937 is a double: 100 gives 25.4, returned
            // as 25. Exact halves round to even.
            return (int)Math.Round(inches / 3.937);
        }

        /// <summary>
        /// Encodes the spaces of given string.
        /// </summary>
        /// <param name="value">Value to be encoded.</param>
        /// <returns>Encoded value.</returns>
        public static string EncodeSpaces(string value)
        {
            // Null or empty input returns an empty string, never null.
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            // Every space, including consecutive ones, becomes its own &nbsp; entity, so "a  b"
            // yields "a&nbsp;&nbsp;b".
            return value.Replace(" ", "&nbsp;");
        }

        /// <summary>
        /// Removes the '_' prefix from temporary files 
        /// </summary>
        /// <param name="path">Path to file</param>
        /// <param name="prefix">Prefix to be removed</param>
        public static void RemovePrefixFromTempFiles(string path, string prefix)
        {
            // The search pattern is the prefix followed by "*.*", so only files whose names start
            // with prefix are considered.
            string strPrefix = prefix + "*.*";
            // Directory.GetFiles returns paths made of path plus the file name. For index nLength
            // to be the first character of the name, path must end with a directory separator.
            int nLength = path.Length;
            string[] files = Directory.GetFiles(path, strPrefix);
            string fileName;
            foreach (string t in files)
            {
                // Only files whose name begins with "_" are renamed, and the new name drops that
                // first character. With path "C:\temp\" and file "_rep.pdf", the file becomes
                // "C:\temp\rep.pdf".
                if (string.CompareOrdinal("_", t.Substring(nLength, 1)) == 0)
                {
                    fileName = t.Substring(nLength + 1);
                    try
                    {
                        // A failed move, for example when the target name already exists or the
                        // file is locked, is logged and the loop carries on with the next file.
                        File.Move(t, path + fileName);
                    }
                    catch (Exception ex)
                    {
                        Log.WriteDebug(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Checks if the http request was made by an iPad device
        /// </summary>
        /// <returns>true if request is made by an iPad device, false otherwise</returns>
        public static bool IsIPadDevice()
        {
            // A missing User-Agent header gives false. Otherwise the header is lowercased first,
            // so the match on "ipad" ignores case.
            return (HttpContext.Current.Request.UserAgent != null && HttpContext.Current.Request.UserAgent.ToLower().Contains("ipad"));
        }

        /// <summary>
        /// Gets the number of files in a zipped file
        /// </summary>
        /// <param name="directoryPathName">Path to file.</param>
        /// <param name="zipFileName">Zip file name.</param>
        /// <returns>Number of file in zip file</returns>
        public static int NumberOfFilesInZipFile(string directoryPathName, string zipFileName)
        {
            // Returns the number of file entries, 0 for an archive with none, or -1 when the
            // archive is missing or cannot be read.
            int count = 0;
            try
            {
                // The folder and file name are joined with "/" without checking for an existing
                // trailing separator.
                string fullFilename = directoryPathName + @"/" + zipFileName;
                if (File.Exists(fullFilename))
                {
                    var strm = new ZipInputStream(File.OpenRead(fullFilename));
                    ZipEntry theEntry;
                    while ((theEntry = strm.GetNextEntry()) != null)
                    {
                        // Directory entries are skipped, so only file entries are counted.
                        if (theEntry.IsFile)
                        {
                            count++;
                        }
                    }
                    strm.Close();
                }
                else
                {
                    count = -1;
                }
            }
            catch (Exception)
            {
                count = -1;
            }
            return count;
        }


        /// <summary>
        /// Extracts the file contained in a zipped file and deletes the zipped file
        /// </summary>
        /// <param name="directoryPathName">Path to file.</param>
        /// <param name="zipFileName">Zip file name.</param>
        /// <param name="pdfFileName">Pdf file name.</param>
        /// <returns>true if success, false otherwise</returns>
        public static bool UnZipSingleFile(string directoryPathName, string zipFileName, string pdfFileName)
        {
            // Starts as true and only becomes false when an exception is thrown while opening,
            // extracting or deleting.
            bool success = true;
            try
            {
                string fullFilename = directoryPathName + @"/" + zipFileName;
                if (File.Exists(fullFilename))
                {
                    var strm = new ZipInputStream(File.OpenRead(fullFilename));
                    ZipEntry theEntry;
                    while ((theEntry = strm.GetNextEntry()) != null)
                    {
                        if (theEntry.IsFile)
                        {
                            // Every file entry is written to this same target path, and
                            // File.Create truncates any existing file first.
                            string fileName = directoryPathName + @"/" + pdfFileName;

                            // create file 
                            using (FileStream streamWriter = File.Create(fileName))
                            {
                                var data = new byte[2048];

                                while (true)
                                {
                                    // ZipInputStream.Read returns data of the current entry only
                                    // and returns 0 at its end, which stops the copy loop. Data
                                    // moves in 2048-byte chunks.
                                    var size = strm.Read(data, 0, data.Length);

                                    // write file
                                    if (size > 0)
                                    {
                                        streamWriter.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                streamWriter.Close();
                            }
                        }

                    }
                    // The stream is closed before the archive is deleted, since the open file
                    // handle would otherwise block File.Delete.
                    strm.Close();
                    File.Delete(fullFilename);
                }
            }
            catch (Exception)
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// Stops browsers and proxies from caching the response. It sets no-cache cacheability and
        /// an explicit "no-cache, no-store" Cache-Control header. The expiry date is set a year in
        /// the past, so any stored copy is already stale.
        /// </summary>
        public static void DisableClientCaching(HttpResponse response)
        {
            response.Cache.SetCacheability(HttpCacheability.NoCache);
            response.Headers.Add("cache-Control", "no-cache, no-store");            
            response.Cache.SetExpires(DateTime.UtcNow.AddYears(-1));
        }

        #endregion
    }
}
