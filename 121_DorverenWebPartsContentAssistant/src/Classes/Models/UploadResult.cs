using System.Web;

namespace Dorveren.WebParts.ContentAssistant.Classes.Models
{
    /// <summary>
    /// The upload result model.
    /// </summary>
    public class UploadResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UploadResult"/> class.
        /// </summary>
        /// <param name="uploadStatusMessage">The upload status message.</param>
        /// <param name="uploadLocation">The upload location.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="documentUrl">The document URL.</param>
        /// <param name="uploadSuccessful">if set to <c>true</c> [upload successful].</param>
        public UploadResult(string uploadStatusMessage, string uploadLocation, string fileName, string documentUrl, bool uploadSuccessful)
        {
            // Stores all five values exactly as given; no value is checked or defaulted here.
            this.UploadStatusMessage = uploadStatusMessage;
            this.UploadLocation = uploadLocation;
            this.FileName = fileName;
            this.DocumentUrl = documentUrl;
            this.IsUploadSuccesful = uploadSuccessful;
        }

        /// <summary>
        /// Gets or sets the upload status message.
        /// </summary>
        /// <value>
        /// The upload status message.
        /// </value>
        public string UploadStatusMessage { get; set; }

        /// <summary>
        /// Gets or sets the upload location.
        /// </summary>
        /// <value>
        /// The upload location.
        /// </value>
        public string UploadLocation { get; set; }

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>
        /// The name of the file.
        /// </value>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the document URL.
        /// </summary>
        /// <value>
        /// The document URL.
        /// </value>
        public string DocumentUrl { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [upload successful].
        /// </summary>
        /// <value>
        /// true if [upload successful]; otherwise, false.
        /// </value>
        public bool IsUploadSuccesful { get; set; }
    }
}
