/*
 * Plain data holders that WolframHandler fills from the Wolfram|Alpha XML response and then
 * serializes to JSON for the browser script. Every attribute is kept as a raw string, and an
 * attribute that is absent is stored as an empty string.
 */
using System.Collections.Generic;

namespace Dorveren.WebParts.Wolfram
{
    public class Pods
    {
        public string Title { get; set; }
        public string Scanner { get; set; }
        public string Id { get; set; }
        public string Position { get; set; }
        public string Error { get; set; }
        public string NumberofSubPods { get; set; }
        public IList<SubPods> SubPods { get; set; }
    }

    public class QueryResult
    {
        public string Success { get; set; }
        public string Error { get; set; }
        public string NumberOfPods { get; set; }
        public string DataTypes { get; set; }
        public string TimedOut { get; set; }
        public string Timing { get; set; }
        public string ParseTiming { get; set; }
        public string ParseTimedOut { get; set; }
        public string RecalculateUrl { get; set; }
        public string Id { get; set; }
        public string Related { get; set; }
        public string Version { get; set; }
        public string Scripts { get; set; }
        public string Css { get; set; }
        /// <summary>
        /// HTML fragment that the handler builds up for display. It stays null until some branch
        /// appends to it.
        /// </summary>
        public string OutPutString { get; set; }

        public IList<Pods> Pods { get; set; }
    }

    public class SubPods
    {
        public string Title { get; set; }
        /// <summary>
        /// Holds the raw outer XML of the last child of the pod's first child, tags included,
        /// rather than extracted text.
        /// </summary>
        public string PlainText { get; set; }
    }
}
