using System;
using System.Globalization;
using AlnoLix.Tree;

namespace EltaNor.SecurityObjectModel
{
    /// <summary>
    /// A repository permission as the security model shows it: NoRights is the one permission of
    /// type NoPermission; names and descriptions are read in the current UI culture.
    /// </summary>
    internal class PermissionEx : Permission, IPermission
    {
        public PermissionEx(DataCollectionBase parent, bool readOnly) : base(parent, readOnly) {}

        PermissionType IPermission.Type
        {
            get { return ID == PermissionID.ObjectPermission.NoRights ? PermissionType.NoPermission : PermissionType.Unknown; }
        }

        public string LocalizedName
        {
            get { return NameByCulture(CultureInfo.CurrentUICulture.Name); }
        }

        string IPermission.Description
        {
            get { return DescriptionByCulture(CultureInfo.CurrentUICulture.Name); }
        }
    }
}
