/*
 * Entry point that turns the command-line arguments into settings and runs SocialMigrationTool
 * only when a settings dictionary comes back. Any exception is reduced to its message on the log
 * and console. The log is then closed, and the process exits with code 0 whether or not an error
 * occurred.
 */
using System;
using System.Collections.Generic;
using DraleDex.DrillbackMigrationTool.Data;
using DraleDex.DrillbackMigrationTool.Models;

namespace DraleDex.DrillbackMigrationTool
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                Dictionary<string, string> appSettingDictionary = Utilities.InitializeAppSettings(args);

                if (appSettingDictionary != null)
                {
                    SocialMigrationTool socialMigrationTool = new SocialMigrationTool();
                    socialMigrationTool.Execute();
                }
            }
            catch (Exception ex)
            {
                Utilities.LogTextAndConsole("\r\nERROR - " + ex.Message);
            }

            Utilities.CloseLog();
            
            System.Environment.Exit(0);
        }
    }
}
