/*
 * Supplies history entries for an object by having the repository factory build each entry from
 * the collection's Repository and Parent.
 */
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ProjectHistories : HistoryCollectionBase<ProjectHistory>
    {
        /// <summary>
        /// Creates history object for <see cref="Project"/>.
        /// </summary>
        protected override ProjectHistory CreateHistory() 
        {
            // The entry gets the same Repository and Parent that this collection holds.
            return Repository.Factory.CreateProjectHistory(Repository, Parent);
        }
    }
    
}
