/*
 * Produces a complete standalone HTML page around the hierarchy markup. The head holds a fixed
 * title, YUI 2 stylesheet links, an inline style block and script tags, and the body is filled by
 * the inherited renderHierarchyBody. Every tag goes through the Writer property, which reads the
 * base writer as an HtmlTextWriter. The base Writer must therefore be assigned before
 * writeDocument runs. Asset URLs are built by appending relative paths to UrlRoot.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;

using EvroLix.WSDataProvider.PropertyBags.ElementBrowser;

namespace EvroLix.WebServices.Application.Classes
{
    /// <summary>
    /// document writer is an html hybrid producer
    /// </summary>
    public class HtmlHierarchyDocumentWriter : HtmlHierarchyWriter
    {
        public HtmlHierarchyDocumentWriter(String id)
            : base(id)
        {
        }

        /// <summary>
        /// Assumes the base Writer has been set; with none assigned, the Writer property returns
        /// null and the first call throws.
        /// </summary>
        public void writeDocument(List<Member> elements)
        {
            Writer.BeginRender();

            Writer.RenderBeginTag(HtmlTextWriterTag.Html);

            Writer.RenderBeginTag(HtmlTextWriterTag.Head);

            Writer.RenderBeginTag(HtmlTextWriterTag.Title);
            Writer.WriteEncodedText("Select Element");
            Writer.RenderEndTag();

            writeCssIncludes();

            Writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/css");
            Writer.RenderBeginTag(HtmlTextWriterTag.Style);

            // Only the plain standard rules and Styles go into this block. The checkbox rules with
            // image URLs are written by the base writeStyles, which this method does not call.
            string[] values = STANDARD_STYLES;
            foreach (string style in values)
            {
                Writer.WriteLine(style);
            }
            // Styles yields a fresh empty array in the base class, so this loop currently writes
            // nothing.
            values = Styles;
            foreach (string style in values)
            {
                Writer.WriteLine(style);
            }

            Writer.RenderEndTag();

            writeScriptIncludes();

            Writer.RenderEndTag(); // head

            Writer.RenderBeginTag(HtmlTextWriterTag.Body);

            // The hierarchy renders through the same underlying writer, so its markup lands inside
            // the body tag opened above.
            renderHierarchyBody(elements);

            Writer.RenderEndTag(); // body

            Writer.RenderEndTag(); // html

            Writer.EndRender();
        }

        //
        // private methods
        //

        private void writeCssInclude(string src)
        {
            Writer.WriteLine();
            Writer.AddAttribute(HtmlTextWriterAttribute.Rel, "stylesheet");
            Writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/css");
            Writer.AddAttribute(HtmlTextWriterAttribute.Href, src);
            Writer.RenderBeginTag(HtmlTextWriterTag.Link);
            Writer.RenderEndTag();
        }

        private void writeCssIncludes()
        {
            // UrlRoot is concatenated without a separator, so it must end with a slash for these
            // links to resolve.
            string prefix = UrlRoot + "js/yui/2.9.0/build/";

            writeCssInclude(prefix + "reset-fonts/reset-fonts.css");
            writeCssInclude(prefix + "logger/assets/skins/sam/logger.css");
            Writer.WriteLine();
        }

        /// <summary>
        /// Attributes are added before RenderBeginTag because HtmlTextWriter attaches pending
        /// attributes to the next tag it opens.
        /// </summary>
        private void writeScriptInclude(string src)
        {
            Writer.WriteLine();
            Writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
            Writer.AddAttribute(HtmlTextWriterAttribute.Src, src);
            Writer.RenderBeginTag(HtmlTextWriterTag.Script);
            Writer.RenderEndTag();
        }

        private void writeScriptIncludes()
        {
            string prefix = UrlRoot + "js/yui/2.9.0/build/";

            // yui libs

            writeScriptInclude(prefix + "yahoo/yahoo-debug.js");
            writeScriptInclude(prefix + "dom/dom-debug.js");
            writeScriptInclude(prefix + "event/event-debug.js");
            writeScriptInclude(prefix + "connection/connection-debug.js");
            writeScriptInclude(prefix + "json/json-debug.js");
            writeScriptInclude(prefix + "selector/selector-debug.js");
            writeScriptInclude(prefix + "stylesheet/stylesheet-debug.js");
            writeScriptInclude(prefix + "logger/logger-debug.js");

            // service

            prefix = UrlRoot + "js/";

            writeScriptInclude(prefix + "DomAux.js");
            writeScriptInclude(prefix + "Request.js");
            writeScriptInclude(prefix + "Hierarchy.js");

            Writer.WriteLine();
        }

        private void writeScript()
        {
            Writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
            Writer.RenderBeginTag(HtmlTextWriterTag.Script);
            Writer.RenderEndTag();
        }

        private HtmlTextWriter Writer
        {
            get
            {
                // The base setter only ever stores an HtmlTextWriter, so this cast returns null
                // only while no writer has been assigned.
                HtmlTextWriter tw = base.Writer as HtmlTextWriter;

                return tw;
            }
        }
    }
}
