/*
 * Conflict callback that receives the import conflict, a bool check for a proposed new name, and a
 * bool permission check per resolution.
 */
using Contracts = ZalneZa.Common.Content.Import;

namespace ZalneZa.Repository.Metadata.ContentPackages
{
	public delegate void ResolveConflictDelegate(ZalneZa.Common.Content.Import.ObjectImportConflict conflict, 
		System.Func<string, bool> newNameValidator, 
		System.Func<ZalneZa.Common.Content.Import.ImportConflictResolution, bool>  checkPermission);
}
