namespace Dorveren.SmartStreamAssets
{
	/// <summary>
	/// Class containing all the possible LoggingEvents for the module. Editing these will help find classes and methods where they have been used.
	/// </summary>
    public enum SmartStreamAssetsLoggingEvents
	{
		/// <summary>
		/// The values are implicit: this member is 0 and the next is 1. Both are cast to int and
		/// logged as event IDs, so reordering or inserting members changes the IDs written to the
		/// log.
		/// </summary>
		SmartStreamAssetsSiteCollectionFeatureReceiverIssue,
		SmartStreamAssetsWebFeatureReceiverIssue
	}
}
