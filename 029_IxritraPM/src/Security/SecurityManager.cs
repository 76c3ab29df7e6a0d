/*
 * Adds a named code group to one level of the .NET Code Access Security policy hierarchy and saves
 * the policy. AddCodeGroup walks the levels returned by
 * System.Security.SecurityManager.PolicyHierarchy until a label matches. On that level it checks
 * the root group's direct children for the name, looks up the named permission set, and attaches a
 * new UnionCodeGroup under the root.
 */
using System;
using System.Security;
using System.Security.Policy;
using System.Collections;

namespace Ixritra.PM.Security
{
	public class SecurityManager
	{
        private const String c_sPolicyLevelEnterprise = "Enterprise";
        private const String c_sPolicyLevelMachine    = "Machine";
        private const String c_sPolicyLevelUser       = "User";
		

		public SecurityManager()
		{

		}

		/// <summary>
		/// Returns without any change when no level label matches, when the name already exists
		/// among the root's direct children, or when the level has no permission set of that name.
		/// Only the first matching level is handled, because every path inside the match breaks out
		/// of the loop.
		/// </summary>
		public static void AddCodeGroup(string sPolicyLevelName, string sNewCodeGroupName, string sPermissionSetName, IMembershipCondition membershipcondition)
		{
            IEnumerator policylevelenumerator = System.Security.SecurityManager.PolicyHierarchy();
            while ( policylevelenumerator.MoveNext() )
            {
                PolicyLevel currentpolicylevel = (PolicyLevel)policylevelenumerator.Current;
                if (currentpolicylevel.Label.ToString() == sPolicyLevelName)
                {
                    CodeGroup parentcodegroup = currentpolicylevel.RootCodeGroup;
                    IList childcodegroups = parentcodegroup.Children;
                    int   childcodegroupscount = childcodegroups.Count;
                    bool  bfoundcodegroup = false;
                    int   index;
                    CodeGroup childcodegroup;
                    // Only the root's immediate children are scanned, so a group of the same name
                    // nested deeper does not stop the add.
                    for(index=0; index < childcodegroupscount; index++)
                    {
                        childcodegroup = (CodeGroup)childcodegroups[index];
                        if ( childcodegroup.Name == sNewCodeGroupName )
                        {
                            bfoundcodegroup = true;
                            break;
                        }
                    }

                    if (bfoundcodegroup) break;

                    PermissionSet permissionset = currentpolicylevel.GetNamedPermissionSet( sPermissionSetName );
                    // GetNamedPermissionSet gives null for an unknown set name, and the loop then
                    // ends with nothing added.
                    if (permissionset == null ) break;
                    CodeGroup newcodegroup = new UnionCodeGroup( membershipcondition, new PolicyStatement( permissionset ) );
                    newcodegroup.Name = sNewCodeGroupName;
                    parentcodegroup.AddChild( newcodegroup );
                    // Persists the policy hierarchy, so the new group outlives the process.
                    System.Security.SecurityManager.SavePolicy();

                    break;
                }
            }
        }
	}
}
