using System;
using System.Linq;

using ZalneZa.Common;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region ApplicationPlanningPreferredRoleHistories class
    /// <summary>
    /// This collection is used to expose the change history of an objects registered into <see cref="ZalneZa.Repository.Metadata.Objects.Repository">Repository.</see> <para />
    /// All the changes ocurred to an objects are registered into the repository along with details like: the date and time and the user who made the modification, or the operation took place, etc. 
    /// Each record contains the modified properties(attributes), but metadata related objects addition or deletion is described too, as they were properties themselves.
    /// For a registered object, according to its description (the <see cref="ZalneZa.Repository.Common.ObjectDescriptor">ObjectDescriptor</see>), 
    /// there are some properties tracked and some are not. It is up to the object developer to specify if any of the properties are tracked or not. <para/>
    /// Currently there are two limitations on the change tracking capability: 
    /// <list type="bullet">
    ///     <item>For metadata objects, the change tracking applies only to registered objects</item>
    ///     <item>For metadata objects owned by applications, the change tracking applies only to application metadata objects</item>
    /// </list>
    /// <para>
    /// You can directly obtain a collection of Histories for a registered object on which History property is automatically created by the generator or by adapting the generated code. 
    /// To be able to enable the tracked properties for a Metadata object please look on the object generation section of <see cref="ZalneZa.Repository.Common.ObjectDescriptor">ObjectDescriptor</see> class.</para>
    /// </summary>
    /// <remarks>
    /// <para>The <see cref="ZalneZa.Repository.Metadata.Objects.History">History</see> object contains all the properties that are tracked for the audited object along with
    /// information about when the modification was made and the user who made the modification.</para>
    /// <para>Some of the attributes are not populated at the instantiation time but declared in the class
    /// definition as being lazy initialized (lazy object's members are populated by the Repository on the first attempt to get the values).</para>
    /// </remarks>
    /// <example>
    /// <code>
    /// string message;
    /// Folders ownerFolders = Repository.Applications[0].Folders;
    /// ownerFolders.ClearFilters();
    /// foreach (Folder folder in ownerFolders.GetAll())
    /// {
    ///     // Create new instance of the collection for historical changes
    ///     FolderHistories histories = folder.History;
    ///     // Refresh all objects from histories collection
    ///     histories.Refresh();
    ///     message = String.Format("Folder Name {0}\n", folder.Name);
    ///     foreach (FolderHistory history in histories)
    ///     {
    ///         message += String.Format(" Modified By: {0}\n", history.ModificationUser.FirstName);
    ///         message += String.Format(" Modification Date: {0}\n", history.ModificationDate);
    ///         message += String.Format(" Root Type: {0}\n", history.RootObject.ObjectTypeDescriptor.Type);
    ///         // See if the Name property has been tracked and changed
    ///         if (history.PropertyNames.Contains(Folder.NameProperty.Name))
    ///         {
    ///             // According to the Name property of the Folder history
    ///             // You will find the new name of the Folder in the ModifiedFolderHistory object’s property
    ///             FolderHistory modifiedHistory = histories.FirstOrDefault(p => p.Id.Equals(history.ModifiedFolderHistory));
    ///             if (FolderHistory != null)
    ///             {
    ///                 ObjectId modifiedFolderId = modifiedHistory.RootObject.Id;
    ///  
    ///                 message += String.Format(" Modified Folder Id: {0}\n", modifiedFolderId);
    ///                 message += String.Format(" New Name: {0}\n", modifiedFolderId); 
    ///             }
    ///         }
    ///         // View the real Old Value of the property
    ///         // RealOldValue is the value of the property before the change operation
    ///         message += String.Format(" Old Name: {0}\n", history.RealOldValue);
    ///         message += "\n";
    ///     }
    /// }
    /// </code>
    /// </example>

    public class ApplicationPlanningPreferredRoleHistories : HistoryCollectionBase<ApplicationPlanningPreferredRoleHistory>
    {
        /// <summary>
        /// This method is overridden in the child class to create the appropriate History object.
        /// </summary>
        /// <returns></returns>
        protected override ApplicationPlanningPreferredRoleHistory CreateHistory()
        {
            // Each history record is created for the parent object this collection belongs to.
            return this.Repository.Factory.CreateApplicationPlanningPreferredRoleHistory(this.Repository,Parent);
        }
    }
    #endregion
}
