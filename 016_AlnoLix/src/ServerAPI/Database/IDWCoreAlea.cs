using System;

namespace AlnoLix.ServerAPI.Database
{
    /// <summary>
    /// datamartwizard core administration interface
    /// </summary>
    public interface IDWCoreAlea
    {
        #region Operations


        /// <summary>
        /// this function makes it possible to create alea conform databases for cockpit-projects, means that the
        /// database is customizable without coding actions by just adding this database to the WB2 alea
        /// </summary>
        /// <param name="ProjectName">the cockpit project name</param>
        /// <param name="AleaName">the database name</param>
        /// <param name="AleaRoleNames">optional database role names that shall be aligned to the dwcore roles of the corresponding project</param>
        /// <returns>true if successfull, otherwise false</returns>
        bool AddProjectDatabaseRoles(string ProjectName, string AleaName, string[] AleaRoleNames);

        /// <summary>
        /// great for manualy alea conform databases to be creted
        /// </summary>
        /// <param name="ProjectName">the project name</param>
        /// <param name="ProjectDescription">the projects description</param>
        /// <param name="AleaName">the database name</param>
        /// <param name="AleaDescription">the databases description</param>
        /// <param name="AleaRoleNames">the database available roles</param>
        /// <param name="AleaRoleDescriptions">the database role descriptions</param>
        /// <returns>true if successfull, otherwise false</returns>
        bool AddProjectDatabaseRoles(string ProjectName, string ProjectDescription, string AleaName, string AleaDescription, string[] AleaRoleNames, string[] AleaRoleDescriptions);

        /// <summary>
        /// this function makes it possible to get a list of projects available that are used 
        /// for cockpit databases
        /// </summary>
        /// <returns>a list of projects or null</returns>
        string[] GetProjectNames();

        /// <summary>
        /// this function makes it possible to get a list of databases for the given project
        /// </summary>
        /// <param name="ProjectName">the project name</param>
        /// <returns>a list of database names or null</returns>
        string[] GetDatabaseNames(string ProjectName);

        /// <summary>
        /// this function is used to get the cockbit project database identifier
        /// </summary>
        /// <param name="ProjectName">the cockpit project name</param>
        /// <param name="AleaName">the cockpit database name</param>
        /// <returns>the database identifier</returns>
        Guid GetDatabaseID(string ProjectName, string AleaName);

        /// <summary>
        /// this method is used to get the roll names for the given project database, the database will be conform to alea configuration
        /// </summary>
        /// <param name="ProjectName">the project name</param>
        /// <param name="AleaName">the database name</param>
        /// <returns>a list of available role names or an empty list</returns>
        string[] GetRoleNames(string ProjectName, string AleaName);

        /// <summary>
        /// this method is used to get the role names and their project right. this is usefull for databases that have a alea configuration
        /// so their project right if not set to free rights per database should be used anywhere instead of the personal group or user rights
        /// per database
        /// 
        /// possible rights are:
        /// 1) FreeRights      = 0,
        /// 2) NoRights        = 1,
        /// 3) Read            = 2,
        /// 4) ReadWrite       = 4,
        /// 5) ReadWriteModify = 8,
        /// 6) ReadWriteAppend = 16,
        /// 7) Modify          = 32,
        /// 8) Append          = 64
        /// </summary>
        /// <param name="ProjectName">the project name</param>
        /// <param name="AleaName">the database name</param>
        /// <param name="Rights">the calling method has to set this output parameter with the payload</param>
        /// <returns>a list of available role names or an empty list</returns>
        string[] GetRoles(string ProjectName, string AleaName, out int[] Rights);

        /// <summary>
        /// this method is used to get the role names and their project right for the currently logged in user of the requesting cockpit. 
        /// this is usefull for databases that have a alea configuration so their project right if not set to free rights per database
        /// should be used anywhere instead of the personal group or user rights per database.
        /// 
        /// possible rights are:
        /// 1) FreeRights      = 0,
        /// 2) NoRights        = 1,
        /// 3) Read            = 2,
        /// 4) ReadWrite       = 4,
        /// 5) ReadWriteModify = 8,
        /// 6) ReadWriteAppend = 16,
        /// 7) Modify          = 32,
        /// 8) Append          = 64
        /// </summary>
        /// <param name="ProjectName">the project name</param>
        /// <param name="AleaName">the database name</param>
        /// <returns>a list of available role names or an empty list</returns>
        string[] GetUserRoleNames(string ProjectName, string AleaName);

        /// <summary>
        /// this method is used to get the role names and their project right for the currently logged in user. 
        /// this is usefull for databases that have a alea configuration so their project right if not set to free rights per database
        /// should be used anywhere instead of the personal group or user rights per database.
        /// 
        /// possible rights are:
        /// 1) FreeRights      = 0,
        /// 2) NoRights        = 1,
        /// 3) Read            = 2,
        /// 4) ReadWrite       = 4,
        /// 5) ReadWriteModify = 8,
        /// 6) ReadWriteAppend = 16,
        /// 7) Modify          = 32,
        /// 8) Append          = 64
        /// </summary>
        /// <param name="ProjectName">the project name</param>
        /// <param name="AleaName">the database name</param>
        /// <param name="Rights">the calling method has to set this output parameter with the payload</param>
        /// <returns>a list of available role names or an empty list</returns>
        string[] GetUserRoles(string ProjectName, string AleaName, out int[] Rights);

        /// <summary>
        /// this method is called to add a manual user without an authentification to the sso-configuration
        /// </summary>
        Guid AddSsoManualUser(string Name, string Description, string AleaPassword);

        /// <summary>
        /// this method is called to get the complete username by its well-known short name
        /// </summary>
        /// <param name="shortName">the well-known username</param>
        /// <returns>the complete username if found, otherwise an empty string</returns>
        string GetUsername(string shortName);
        #endregion
    }
}
