/*
 * Reports through the exit code whether the local SharePoint farm can be obtained: 0 if so, 1 if
 * it is null, -12 if the lookup throws, and -1 if an exception escapes the check. Errors are also
 * shown in a message box.
 */
using System;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebPartPages;
using Microsoft.SharePoint.Utilities;

namespace Dorveren.Installer.Utility
{
    public class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                Environment.ExitCode = CheckFarmSolution();
            }
            catch (Exception ex)
            {
                // This value differs from the check's own codes, so callers can tell which layer
                // failed.
                Environment.ExitCode = -1;
                System.Windows.Forms.MessageBox.Show("Error" + ex.Message);
               
            }
           
            // Main returns the value it stored, so both routes report the same exit code.
            return Environment.ExitCode;
        }

        private static int CheckFarmSolution()
        {
            int returnvalue = 0;
            try
            {
                SPFarm farm = SPFarm.Local;
                if (farm == null)
                    returnvalue = 1;
                else
                    returnvalue = 0;
            }
            catch (Exception ex) { returnvalue = -12;
            System.Windows.Forms.MessageBox.Show("Error" + ex.Message);
            }
            return returnvalue;

        }

    }
}
