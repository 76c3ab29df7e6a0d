namespace ZalneZa.Repository.Metadata.Objects {
    
    
    /// <summary>
    /// Closed set of roles: the constructor is private, so the five static fields are the only
    /// instances, and two values taken from them can be compared by reference. Name is the stored
    /// value, not the field name, so BulkImportRole's Name is "BulkImport", not "BulkImportRole".
    /// </summary>
    public class DefaultProjectOrModelRole {
        /// <summary>
        /// Private so that no caller can add a role outside this list.
        /// </summary>
        private DefaultProjectOrModelRole(string name, string description) {
            // The setters are private and only this constructor assigns them, so a role's values
            // never change after it is created.
            Name = name;
            Description = description;
        }

        /// <summary>
        /// The name of this object.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The description of this object.
        /// </summary>
        public string Description { get; private set; }


        /// <summary>
        /// Built-in role which enables administration of permissions.
        /// Original value: AdministratorRole
        /// Original text: Built-in role which enables administration of permissions.
        /// </summary>
        public static readonly DefaultProjectOrModelRole AdministratorRole = new DefaultProjectOrModelRole("AdministratorRole", "Built-in role which enables administration of permissions.");
        /// <summary>
        /// Original value: BulkImport
        /// </summary>
        public static readonly DefaultProjectOrModelRole BulkImportRole = new DefaultProjectOrModelRole("BulkImport", "");
        /// <summary>
        /// Built-in role which enables viewing and editing of all report and dashboard content, and writing values to OLAP.
        /// Original value: DesignerRole
        /// Original text: Built-in role which enables viewing and editing of all report and dashboard content, and writing values to OLAP.
        /// </summary>
        public static readonly DefaultProjectOrModelRole DesignerRole = new DefaultProjectOrModelRole("DesignerRole", "Built-in role which enables viewing and editing of all report and dashboard content, and writing values to OLAP.");
        /// <summary>
        /// Built-in role which enables viewing and editing of all content, and administration of permissions and databases.
        /// Original value: MasterRole
        /// Original text: Built-in role which enables viewing and editing of all content, and administration of permissions and databases.
        /// </summary>
        public static readonly DefaultProjectOrModelRole MasterRole = new DefaultProjectOrModelRole("MasterRole", "Built-in role which enables viewing and editing of all content, and administration of permissions and databases.");
        /// <summary>
        /// Built-in role which enables viewing of all report and dashboard content.
        /// Original value: ViewRole
        /// Original text: Built-in role which enables viewing of all report and dashboard content.
        /// </summary>
        public static readonly DefaultProjectOrModelRole ViewRole = new DefaultProjectOrModelRole("ViewRole", "Built-in role which enables viewing of all report and dashboard content.");
    }
}
