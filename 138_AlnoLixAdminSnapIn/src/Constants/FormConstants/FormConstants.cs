/*
 * Groups caption resource-key names by form, and each constant's value is the same text as its own
 * name.
 */
using AlnoLix.Tools;

namespace AlnoLix.Admin.SnapIn.Constants.FormConstants
{
    public class FormClient
    {
        public const string Cap_TextFileGroup = "Cap_TextFileGroup";
        public const string Cap_SelectFolder = "Cap_SelectFolder";
    }

    public class FormDWServer
    {
        public const string Cap_Remoting = "Cap_Remoting";
        public const string Cap_ConnectionString = "Cap_ConnectionString";
    }
}
