namespace Dorveren.WebParts.ContentAssistant.Classes.UserSecurity
{
    using System;

    /// <summary>
    /// Class for holding document attributes
    /// </summary>
    public class DocumentVersion
    {
        /// <summary>
        /// document name
        /// </summary>
        private string docName;

        /// <summary>
        /// version user
        /// </summary>
        private string userName;

        /// <summary>
        /// created datetime
        /// </summary>
        private DateTime created;

        /// <summary>
        /// current version?
        /// </summary>
        private bool isCurrentVersion;

        /// <summary>
        /// version label
        /// </summary>
        private string versionLabel;

        /// <summary>
        /// version id
        /// </summary>
        private int versionId;

        /// <summary>
        /// file size
        /// </summary>
        private long size;

        /// <summary>
        /// document level
        /// </summary>
        private string docLevel;

        /// <summary>
        /// Initializes a new instance of the DocumentVersion class
        /// </summary>
        /// <param name="docName">
        /// document name
        /// </param>
        public DocumentVersion(string docName)
        {
            // Only the name is set here, so Created stays DateTime.MinValue and the version id
            // stays 0 until AddVersion runs.
            this.docName = docName;
        }

        /// <summary>
        /// Add version information
        /// </summary>
        /// <param name="userName">
        /// user name
        /// </param>
        /// <param name="created">
        /// created date
        /// </param>
        /// <param name="isCurrentVersion">
        /// iscurrent version?
        /// </param>
        /// <param name="versionLabel">
        /// version label
        /// </param>
        /// <param name="versionId">
        /// version id
        /// </param>
        /// <param name="docLevel">
        /// document level
        /// </param>
        public void AddVersion(string userName, DateTime created, bool isCurrentVersion, string versionLabel, int versionId, string docLevel)
        {
            this.userName = userName;
            this.created = created;
            this.isCurrentVersion = isCurrentVersion;
            this.versionLabel = versionLabel;
            // versionId is stored, but no property on this class exposes it.
            this.versionId = versionId;
            this.docLevel = docLevel;
        }

        /// <summary>
        /// Gets UserName
        /// </summary>
        public string UserName
        {
            get { return this.userName; }
        }

        /// <summary>
        /// Gets DocName
        /// </summary>
        public string DocName
        {
            get { return this.docName; }
        }

        /// <summary>
        /// Gets Created
        /// </summary>
        public DateTime Created
        {
            get { return this.created; }
        }

        /// <summary>
        /// Gets a value indicating whether IsCurrentVersion
        /// </summary>
        public bool IsCurrentVersion
        {
            get { return this.isCurrentVersion; }
        }

        /// <summary>
        /// Gets VersionLabel
        /// </summary>
        public string VersionLabel
        {
            get { return this.versionLabel; }
        }

        /// <summary>
        /// Gets DocLevel
        /// </summary>
        public string DocLevel
        {
            get { return this.docLevel; }
        }

        /// <summary>
        /// Gets or sets the FileSize
        /// </summary>
        public long FileSize
        {
            get { return this.size; }
            // Set independently of AddVersion; it defaults to 0 when never assigned.
            set { this.size = value; }
        }
    }
}
