using System;

namespace EltaNor.ApplicationStudio.Services
{
    /// <summary>
    /// Provides access to functionality provided by Report Wizard.
    /// </summary>
    public interface IReportWizardService : IApplicationStudioService
    {
        /// <summary>
        /// Indicates the connection to source multicube repository.
        /// </summary>
        bool SourceConnected { get;}
        /// <summary>
        /// Connects to source repository where project are defind.
        /// </summary>
        /// <param name="cosName">CoS name.</param>
        /// <param name="cosTicket">CoS ticket.</param>
        /// <param name="project">Selected project</param>
        /// <param name="catalog">Selected catalog</param>
        /// <returns>True when connection was successful, false else.</returns>
        bool ConnectSourceRepository(string cosName,string cosTicket,Guid project, Guid catalog);

        /// <summary>
        /// Connects to source repository where project are defind.
        /// </summary>
        /// <param name="cosName">CoS name.</param>
        /// <param name="project">Selected project</param>
        /// <param name="catalog">Selected catalog</param>
        /// <returns>True when connection was successful, false else.</returns>
        bool ConnectSourceRepository(string cosName, Guid project, Guid catalog);

        /// <summary>
        /// Connects to source repository where project are defind.
        /// </summary>
        /// <param name="cosName">CoS name.</param>
        /// <param name="user">Username.</param>
        /// <param name="password">Password.</param>
        /// <param name="project">Selected project</param>
        /// <param name="catalog">Selected catalog</param>
        /// <returns>True when connection was successful, false else.</returns>
        bool ConnectSourceRepository(string cosName, string user, string password, Guid project, Guid catalog); 

        /// <summary>
        /// Connects to source repository where project are defind.
        /// </summary>
        /// <param name="cosName">CoS name.</param>
        /// <param name="authentication">Authentication type.</param>
        /// <param name="user">Username.</param>
        /// <param name="password">Password.</param>
        /// <param name="project">Selected project</param>
        /// <param name="catalog">Selected catalog</param>
        /// <returns>True when connection was successful, false else.</returns>
        bool ConnectSourceRepository(string cosName, SSOType authentication, string user, string password, Guid project, Guid catalog);
        /// <summary>
        /// Disconnects from source repository.
        /// </summary>
        /// <returns>True when connection was successful, false else.</returns>
        bool DisconnectSourceRepository();

        /// <summary>
        /// Show Report Wizard.
        /// </summary>
        /// <returns>Id of created report. Guid.Empty when user cancel wizard.</returns>
        Guid ShowWizard();

        /// <summary>
        /// Show report wizard and allows user to edit report.
        /// </summary>
        /// <param name="report">Id of report which should be edited.</param>
        /// <returns>True if report was succesfully updated, false else.</returns>
        bool ShowWizard(Guid report);
    }
}
