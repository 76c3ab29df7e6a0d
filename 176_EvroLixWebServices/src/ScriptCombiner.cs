/*
 * Serves several script files as one HTTP response. Each query-string key is a script path without
 * extension that is mapped to a file on disk. Keys whose file is missing are dropped. The kept
 * keys, joined with no separator, name the set and form the cache key together with the minify and
 * compression flags. On a cache hit the stored bytes are written at once. Otherwise the files are
 * concatenated, gzip-compressed when the client allows it, cached with a 30-day sliding expiry,
 * and written.
 */
using System;

using System.IO;
using System.IO.Compression;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Collections.Generic;

namespace EvroLix.WebServices
{
    /// <summary>
    /// Combines the requested script files into one cached, optionally gzip-compressed response.
    /// </summary>
    public class ScriptCombiner : IHttpHandler
    {
        private const bool COMPRESS_GZIP = true;

        private static readonly TimeSpan CACHE_DURATION = TimeSpan.FromDays(30);
        private static readonly string CONTENT_TYPE = "application/x-javascript";
        private static readonly string JS_EXTENSION = ".js";
        private static readonly string JS_MINIFIED_EXTENSION = "-min.js";

        private bool minify = false;
        public ScriptCombiner()
        { }







        public void ProcessRequest(HttpContext context)
        {

            HttpRequest request = context.Request;

            StringBuilder scriptsDescriptor = new StringBuilder();


            List<string> fileNames = new List<string>();

            string scriptRawPath;
            string scriptPath;
            string minifiedScriptPath;

            // Collect all files from the request
            foreach (string scriptRawPathTMP in request.QueryString.AllKeys)
            {

                scriptRawPath = scriptRawPathTMP;

                // Only keys of name=value pairs appear here; blank keys are skipped before and
                // after trimming.
                if (string.IsNullOrWhiteSpace(scriptRawPath)) continue; // Incorrect entry


                scriptRawPath = scriptRawPath.Trim();


                if (string.IsNullOrWhiteSpace(scriptRawPath)) continue; // Incorrect entry


                scriptPath = context.Server.MapPath(scriptRawPath);
                // With minify false, "~/js/app" maps to ".../js/app.js". With minify true,
                // "-min.js" is tried first and ".js" is the fallback.
                minifiedScriptPath = scriptPath + (this.minify ? JS_MINIFIED_EXTENSION : JS_EXTENSION);


                if (!File.Exists(minifiedScriptPath))
                {
                    // With minify off there is no other candidate, so a missing file simply drops
                    // that key from the set.
                    if (!this.minify) continue; // We are looking for non-minified file, but it does not exists. Drop this to indicate an error

                    // The minified file does not exists. Fallback to non-minfied version.
                    minifiedScriptPath = scriptPath + JS_EXTENSION;

                    if (!File.Exists(minifiedScriptPath)) continue; // Not exists

                }




                // Append to file set descriptor
                scriptsDescriptor.Append(scriptRawPath);

                // Append file name to the list
                fileNames.Add(minifiedScriptPath);
            }






            // Determine HTTP response parameters
            string setName = scriptsDescriptor.ToString();
            string contentType = CONTENT_TYPE;
            // Returns true when Accept-Encoding contains "gzip" or "deflate" as a substring;
            // either way the body is written with GZipStream.
            bool request_accepts_gzip = this.CanGZip(context.Request);

            var encoder = new UTF8Encoding(false); // We will encode the output to this.



            // The cache is checked before any file is read, keyed by the names of the files found.
            if (!this.WriteFromCache(context, setName, request_accepts_gzip, contentType))
            {
                // The content was not cached, write it down.


                using (MemoryStream rawOutputStream = new MemoryStream(5000))
                {
                    // We will write output to this stream


                    using (Stream outputStream = request_accepts_gzip ? new GZipStream(rawOutputStream, CompressionMode.Compress) : (Stream)rawOutputStream)
                    {
                        // The operation is dependent on compression too


                        byte[] myBytes;
                        // For each requested file


                        foreach (string fileName in fileNames)
                        {
                            // The files are joined byte for byte with no separator, so each script
                            // must end cleanly on its own.
                            myBytes = File.ReadAllBytes(fileName);



                            if (myBytes != null)
                            {


                                outputStream.Write(myBytes, 0, myBytes.Length);

                            }

                        }



                        // Close the stream. This is mandatory, otherwise we may get no output.


                        outputStream.Close();


                    }

                    // Convert the output to C# byte[].



                    byte[] outputBuffer = rawOutputStream.ToArray();
                    // The key comes from the same set name and flag that WriteFromCache uses, so
                    // the next identical request hits the cache. Compressed and plain bodies are
                    // stored under separate keys.
                    string cacheKey = this.GetCacheKey(setName, request_accepts_gzip);
                    // NoAbsoluteExpiration together with a TimeSpan makes a sliding expiry, so the
                    // entry stays as long as it is read at least once every 30 days.
                    context.Cache.Insert(cacheKey, outputBuffer, null, System.Web.Caching.Cache.NoAbsoluteExpiration, CACHE_DURATION);
                    this.WriteBytes(outputBuffer, context, request_accepts_gzip, contentType);


                }
            }


        }

        /// <summary>
        /// A missing entry or an empty array counts as a miss, and the caller then builds the
        /// response.
        /// </summary>
        private bool WriteFromCache(HttpContext context, string setName, bool isCompressed, string contentType)
        {
            byte[] responseBytes = context.Cache[GetCacheKey(setName, isCompressed)] as byte[];
            if (responseBytes == null || responseBytes.Length == 0) return false;
            WriteBytes(responseBytes, context, isCompressed, contentType);
            return true;
        }
        /// <summary>
        /// Sets the length and content type and adds Content-Encoding only for gzip bodies. Vary:
        /// Accept-Encoding keeps shared caches from mixing up the two variants. The public cache
        /// headers use the same 30-day duration.
        /// </summary>
        private void WriteBytes(byte[] bytes, HttpContext context, bool isCompressed, string contentType)
        {
            HttpResponse response = context.Response;
            response.AppendHeader("Content-Length", bytes.Length.ToString());
            response.ContentType = contentType;

            if (isCompressed)
                response.AppendHeader("Content-Encoding", "gzip");
            response.AppendHeader("Vary", "Accept-Encoding");

            context.Response.Cache.SetCacheability(HttpCacheability.Public);
            context.Response.Cache.SetExpires(DateTime.Now.Add(CACHE_DURATION));
            context.Response.Cache.SetMaxAge(CACHE_DURATION);
            context.Response.Cache.AppendCacheExtension("must-revalidate, proxy-revalidate");


            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Flush();
        }
        private bool CanGZip(HttpRequest request)
        {
            string acceptEncoding = request.Headers["Accept-Encoding"];
            if (!string.IsNullOrEmpty(acceptEncoding) &&
                 (acceptEncoding.Contains("gzip") || acceptEncoding.Contains("deflate")))
                return true;
            return false;
        }
        /// <summary>
        /// For example, set "~/a~/b" with minify false and compression on gives
        /// "ScriptCombiner.~/a~/bFalse.True".
        /// </summary>
        private string GetCacheKey(string setName, bool isCompressed)
        {
            return "ScriptCombiner." + setName + minify + "." + isCompressed;
        }



        /// <summary>
        /// One instance can serve many requests because its only instance state, minify, is set at
        /// declaration and never changed in this class.
        /// </summary>
        public bool IsReusable
        {
            get { return true; }
        }
    }
}
