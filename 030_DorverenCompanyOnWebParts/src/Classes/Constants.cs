/*
 * Holds the names, IDs and settings shared by the video web part, its feature receiver and its
 * data handler. Most members return fixed strings or numbers. MaxRowLimit is the exception: it
 * reads a stored property the first time it is asked for and keeps the result in a static field
 * for later calls.
 */
using System;
using Dorveren.CompanyOn.Core;

namespace Dorveren.CompanyOn.WebParts.Classes
{
    public class Constants
    {
        #region Variable Declaration

        /// <summary>
        /// The feature receiver matches this against each list's root folder name and creates the
        /// library under it. VideoHandler opens the library through its own constant with the same
        /// text, so both values must change together.
        /// </summary>
        public static readonly string TellaVexLibraryName = "TellaVex Library";

        public static readonly string TellaVexLibraryDescription = "Library created to store all the Dorveren videos";

        /// <summary>
        /// The feature receiver uses this ID to look up the content type in the root web and attach
        /// it to the new library.
        /// </summary>
        public static readonly string TellaVexLibraryContentTypeId = "0x01010058d4224f4f764e87bff22d4cf92d860d";

        #endregion

        #region Static Methods

        public static int TellaVexLoggingEventId
        {
            get { return 1003; }
        }

        public static string TellaVexResourceFileName
        {
            get
            {
                return "TellaVex";
            }
        }

        public static string VideoDiagnosticCategoryName
        {
            get
            {
                return "TellaVex";
            }
        }

        /// <summary>
        /// "0" serves as the not-yet-loaded marker. If the stored property itself reads "0", the
        /// lookup is repeated on every access. VideoHandler treats an empty value, "0" or any
        /// exception from this getter as 50.
        /// </summary>
        private static string rowLimit = "0";
        public static string MaxRowLimit
        {
            get
            {
                if (rowLimit.Equals("0"))
                    rowLimit = Core.Utilities.GetPropertyRecursive("Dorveren_WebPart_Videos_Max_Results");
                return rowLimit;
            }
        }

        #endregion

        #region Infrastructure Property Constants
        /// <summary>
        /// Gets the infrastructure property Dorveren_Infrastructure_WebPart_Video_Enabled
        /// </summary>
        /// <value>The Dorveren_Infrastructure_WebPart_Video_Enabled.</value>
        public static string Dorveren_Infrastructure_WebPart_Video_Enabled
        {
            get { return "Dorveren_Infrastructure_WebPart_Video_Enabled"; }
        }

        /// <summary>
        /// Gets the infrastructure property Dorveren_WebPart_Videos_Max_Results
        /// </summary>
        /// <value>The Dorveren_WebPart_Videos_Max_Results.</value>
        public static string Dorveren_WebPart_Videos_Max_Results
        {
            // The feature receiver writes "50" under this key at site level, and MaxRowLimit reads
            // it back.
            get { return "Dorveren_WebPart_Videos_Max_Results"; }
        }

        #endregion

    }
}
