/*
 * Supplies history entries for a preferred role. The overridden CreateHistory passes this
 * collection's Repository and Parent to the repository factory, so each entry it makes is bound to
 * the same parent object as the collection.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System.Security.Cryptography;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Metadata.Objects.Serialization;
	using ZalneZa.Common;
	using ZalneZa.Common.Security;
	using ZalneZa.Common.Validation;
	using ZalneZa.Repository;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Metadata.Exceptions;


#pragma warning disable 1591
#pragma warning disable 62008 // Interface property set on field

	public class VisualFrameworkPreferredRoleHistories : HistoryCollectionBase<VisualFrameworkPreferredRoleHistory>
	{
		/// <summary>
		/// Returns the first available history for the object in the history scope
		/// </summary>
		protected override VisualFrameworkPreferredRoleHistory CreateHistory()
		{
			// Hands over the collection's own Repository and Parent, so both need to be set before
			// this runs.
			return Repository.Factory.CreateVisualFrameworkPreferredRoleHistory(this.Repository, Parent);
		}

		/// <summary>
		/// Takes no arguments, so Repository and Parent are not assigned here.
		/// </summary>
		public VisualFrameworkPreferredRoleHistories()
		{
		}
#pragma warning restore 0108
#pragma warning restore 62008
#pragma warning restore 1591
	}
}
