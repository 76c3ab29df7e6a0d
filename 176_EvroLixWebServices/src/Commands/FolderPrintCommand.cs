/*
 * Abstract, empty base for folder-print commands; subclasses add their own ids, parameters and
 * execution on top of InstanceDependantCommand.
 */
using System.Diagnostics.CodeAnalysis;
using EvroLix.WebServices.Application.Classes;
using EvroLix.WSDataProvider;


namespace EvroLix.WebServices.Commands
{
    /// <summary>
    /// Base command for folder printing.
    /// </summary>
    public abstract class FolderPrintCommand : InstanceDependantCommand
    {
        protected FolderPrintCommand()
        {

        }
    }
}
