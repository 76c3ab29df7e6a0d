namespace Dorveren.ElmeRio.SharePoint.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Administration;
    using Microsoft.Win32;
    using System.Net;
	using Dorveren.ElmeRio.ISA;

    /// <summary>
    /// Every member is static, so all callers in the process share the fields below and the results
    /// they accumulate.
    /// </summary>
    public class SharePointUtility
    {
        /// <summary>
        /// Constant name of Dorveren Group
        /// </summary>
        private const string INFORGROUP = "Dorveren";
        /// <summary>
        /// Flag to decide whether the operation is a success or not
        /// </summary>
        private static bool isSuccess = true;
        /// <summary>
        /// Variable for storing the installer configuration xml contents
        /// </summary>
        private static Dorveren10WorkspaceInstallerType installerConfig = new Dorveren10WorkspaceInstallerType();
        /// <summary>
        /// list of solutions that has been not installed/uninstalled and needs to be capture in the summary text
        /// </summary>
        private static List<SPSolution> solutionList = new List<SPSolution>();
        /// <summary>
        /// gets the protocol http or https
        /// </summary>
        private static string protocol;
        /// <summary>
        /// gets the virtual port under which workspace is deployed
        /// </summary>
        private static string port;



		/// <summary>
        /// string containing the dorveren isa xml
        /// </summary>
        private const string DORVEREN_ISA_XML = "workspace-isa.xml";

        /// <summary>
        /// list of strings 
        /// </summary>
        private static List<string> summaryLines = new List<string>();
        /// <summary>
        /// gets or sets the protocol http or https
        /// </summary>
        public static string Protocol
        {
            // Callers may set this before an install; GetEBIPropertyBagValues and
            // GetSocialPropertyBagValues overwrite it when their registry value is present, and
            // otherwise use it as it stands.
            get { return protocol; }
            set { protocol = value; }
        }
        /// <summary>
        /// gets or sets the virtual port under which workspace is deployed
        /// </summary>
        public static string Port
        {
            // Overwritten under the same rule as Protocol: taken from the registry binding when
            // one is found, otherwise left at whatever was set before.
            get { return port; }
            set { port = value; }
        }
        /// <summary>
        /// This Method also installs and uninstalls the WSP solution 
        /// </summary>
        /// <param name="action">This is either install or uninstall</param>
        /// <param name="installFolder">install path where the wsp solution are located</param>
        /// <param name="features">list of features to install or uninstall</param>
        /// <returns>returns int</returns>
        public static int InstallOrUninstallSolution(string action, string installFolder, string[] features)
        {
            // 1 means the whole run succeeded and 0 means it failed or never reached the farm, the
            // reverse of InstallSolution and UninstallSolution, which return 0 on success.
            int returnValue = 0;
			
			// Folder of the ISA XML file below the machine-wide common application data folder;
			// the trailing separator lets the file name be appended by plain concatenation.
			string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\DorverenElmeRio\\";

			// When loading yields null, a fresh record with an empty solution list is used, so the
			// file saved at the end then holds only this run's solutions.
			WorkSpaceApplicationType appType = WorkSpaceApplicationType.LoadFromFile(path + DORVEREN_ISA_XML);

			List<SolutionTypeSolution> lista = null;

			if(appType != null)
				lista = appType.Solutions;
			else
			{
				appType = new WorkSpaceApplicationType();
				lista = new List<SolutionTypeSolution>();
			}

            // Opened for appending, so install.txt grows across runs; installFolder must end with
            // a path separator because the file name is concatenated, not combined.
            using (StreamWriter sr = new StreamWriter(installFolder + "install.txt", true))
            {
                try
                {
                    // The configuration file is opened by a relative name, so it resolves against
                    // the process working directory; on any failure DeserializeObject returns
                    // null, and every later configuration lookup then finds nothing.
                    installerConfig = DeserializeObject("Dorveren10WorkspaceInstallerConfig.xml", sr);
                    // SPFarm.Local is null when the process cannot reach the farm configuration;
                    // nothing is installed then and the method returns 0.
                    if (SPFarm.Local != null)
                    {
                        LogComment(sr, "INFO: SPFarm.Local is not null");
                        SPFarm farm = SPFarm.Local;

                        foreach (string feature in features)
                        {
                            LogComment(sr, " INFO: Started Install Feature : " + feature);
                            // An empty path (feature unknown to the configuration) skips the
                            // package loop, but not the property bag step further down.
                            string completePath = GetCompleteFolderPath(feature, installFolder);

                            if (completePath.Length > 0 && Directory.Exists(completePath))
                            {
                                DirectoryInfo di = new DirectoryInfo(completePath);
                                // completePath is joined to file.Name by concatenation, so
                                // configured install paths must end with a separator; only .wsp
                                // files directly in that folder are handled, not subfolders.
                                foreach (FileInfo file in di.GetFiles("*.wsp"))
                                {
                                    LogComment(sr, "INFO: Found - " + file.Name + " - for deployment");

                                    // Equals is ordinal, so a farm solution matches only when its
                                    // stored name equals the lowercased file name; a null result
                                    // makes the overload add the package as new on install, or log
                                    // that it was not installed on uninstall.
                                    SPSolution dorverenSolution = farm.Solutions.FirstOrDefault(solution => solution.Name.Equals(file.Name.ToLower()));

                                    LogComment(sr, " INFO: Installing Solution: " + file.Name);
									Dorveren.ElmeRio.ISA.SolutionTypeSolution solutionType = new Dorveren.ElmeRio.ISA.SolutionTypeSolution();
                                    // The out argument replaces the object created just above; it
                                    // carries the solution GUID in braces and, after a successful
                                    // install, the name and web applications.
                                    InstallOrUninstallSolution(action, farm, dorverenSolution, completePath + file.Name, sr, out solutionType);
									try
									{
										// Reconciles the ISA list by GUID. An unknown GUID is
										// appended only when the record has a name; a known one is
										// overwritten by the record, or by a default entry when
										// the record's name is empty. Entries without a GUID are
										// dropped before saving.
										int n = lista.FindIndex(p => p.SolutionGUID == solutionType.SolutionGUID);
										if(n < 0)
										{
											if(!string.IsNullOrEmpty(solutionType.SolutionName))
												lista.Add(solutionType);
										}
										else
										{
											if(!string.IsNullOrEmpty(solutionType.SolutionName))
												lista[n] = solutionType;
											else
												lista[n] = new SolutionTypeSolution();
										}

										// On uninstall, the feature GUID from the configuration is
										// wrapped in braces to match the stored site collection
										// feature entries, and the first match in each site
										// collection is set to null rather than removed.
										if (action.ToLower().Equals("uninstall"))
										{
											string featureGUID = GetFeatureGUID(feature);
											foreach (SiteCollectionTypeSiteCollection site in appType.SiteCollections)
											{
												foreach (SiteCollectionTypeSiteCollectionFeature f in site.Features)
												{
													if(f != null)
													{
														if(f.FeatureGUID == "{" + featureGUID + "}")
														{
															int i = site.Features.IndexOf(f);
															site.Features[i] = null;
															// Leaving right after writing into the collection
															// keeps the loop from taking another enumeration
															// step over it; any later match in the same site
															// collection stays.
															break;
														}
													}
												}
											}
										}
									}
									catch(Exception e)
									{
										// Failures while updating the ISA record are only logged;
										// the package operation above has already run and is not
										// undone.
										LogComment(sr, " ERROR: Error finding the index and updating the WorkSpaceApplicationType object : " + e.Message);
									}
                                }
                            }

                            // Property bag entries are written for every feature on install,
                            // whether or not a package was found or succeeded.
                            if (action.ToLower().Equals("install"))
                            {
                                string propertyValue = string.Empty;
                                string key;

                                // The key is the configured property bag key followed by the
                                // feature GUID; an empty key means the feature was not found, and
                                // nothing is written.
                                propertyValue = GetPropertyBagKeyValue(feature, out key, sr);
                                if (!string.IsNullOrEmpty(key))
                                {
                                    AddInfrastructureProperty(farm, key, propertyValue, sr);
                                }

                                // Case-sensitive and matched anywhere in the name; the helper then
                                // strips the first three characters of the name to find the
                                // related plugin feature.
                                if (feature.IndexOf("BI_", 0) >= 0)
                                {
                                    GetEBIPropertyBagValues(feature, out key, out propertyValue, sr);
                                    if (!string.IsNullOrEmpty(key))
                                    {
                                        AddInfrastructureProperty(farm, key, propertyValue, sr);
                                    }
                                }
                                // This match ignores case and accepts "velritor" anywhere in the
                                // feature name.
                                if (feature.ToLower().IndexOf("velritor", 0) >= 0)
                                {
                                    // Unlike the BI case, the feature name is used unchanged for
                                    // the lookup, and the binding comes from a different registry
                                    // value.
                                    GetSocialPropertyBagValues(feature, out key, out propertyValue, sr);
                                    if (!string.IsNullOrEmpty(key))
                                    {
                                        AddInfrastructureProperty(farm, key, propertyValue, sr);
                                    }
                                }
                            }
							
							LogComment(sr, " INFO: Ended Install Feature : " + feature);
                        }

                        // Uninstall only schedules retractions per package; removal from the
                        // solution store waits until every feature has been processed, and then
                        // the shared DLL counters under installFolder are lowered.
                        if (action.ToLower().Equals("uninstall"))
                        {
                            RemoveSolutions(farm, sr);
                            ResetSharedDllKey(installFolder);
                        }
                        // Apart from its initializer, isSuccess is only ever set to false, so a
                        // failure in an earlier call in the same process also makes this call
                        // report 0.
                        returnValue = isSuccess ? 1 : 0;
                        // Runs before the ISA save, so the summary covers package failures only,
                        // not errors while writing the ISA file.
                        WriteToSummaryFile(installFolder, sr);


						
						try
						{
                        // Iterates over a copy so entries can be removed from lista during the
                        // loop; entries without a GUID are blanked records or records that never
                        // matched a farm solution.
                        foreach (var sol in lista.ToList())
                        {
                            if (string.IsNullOrEmpty(sol.SolutionGUID))
                            {
                                lista.Remove(sol);
                            }
                        }
                        // The filtered list is stored back, so the saved file lists only entries
                        // that carry a GUID.
                        appType.Solutions = lista.ToList();

						Exception Error = null;
						// SaveToFile reports problems through the ref argument, which is logged
						// with its inner exception; anything it throws instead is caught just
						// below.
						appType.SaveToFile(path + DORVEREN_ISA_XML, ref Error);

						if (Error != null)
						{
							LogComment(sr, "ERROR: Error while writing ISA xml file " + Error.Message + "\n" + Error.InnerException);
						}
                        }
						catch (Exception _ex)
						{
							LogComment(sr, "ERROR: Error while writing ISA xml file " + _ex.Message);
						}

                    }
                    else
                    {
                        LogComment(sr, "ERROR: SPFarm.Local is null. \n\r\tCheck if you are running the installer as an Administrator.\n\r\tCheck if you are running the installer on a server that has SharePoint Installed.\n\r\tYou will need to have permissions on the SharePoint configuration database. Usually the service account and the application pool accounts can read the configuration database");

                    }
                }
                catch (Exception e)
                {
                    // Any exception not handled further down ends the run here with returnValue
                    // still 0, skipping the summary file and the ISA save.
                    LogComment(sr, " ERROR: " + e.Message);
                }
            }

            return returnValue;
        }
        /// <summary>
        /// Installs or uninstalls the SharePoint solution.(Recommended to have only 1 feature at a time)
        /// </summary>
        /// <param name="action">This is either install or uninstall</param>
        /// <param name="farm">The SharePoint Farm</param>
        /// <param name="dorverenSolution">The solution scheduled for installation/uninstallation</param>
        /// <param name="wspLocation">The WSP File Being Installed</param>
        /// <param name="sr">The installation log file location</param>
		/// <param name="appSolution">Solution info to add to the WorkSpaceApplicationType</param>
        public static void InstallOrUninstallSolution(string action, SPFarm farm, SPSolution dorverenSolution, string wspLocation, StreamWriter sr, out Dorveren.ElmeRio.ISA.SolutionTypeSolution appSolution)
        {
            // Holds the 0-on-success result of InstallSolution or UninstallSolution, which decides
            // whether the record gets the solution's details.
            int retVal = 0;

			// Assigned before anything can throw, so the caller receives a record even if every
			// later step fails.
			appSolution = new Dorveren.ElmeRio.ISA.SolutionTypeSolution();

			// Presetting the GUID from the existing farm solution lets the caller find its ISA
			// entry even when the operation fails; the "B" format yields the GUID in braces with
			// hyphens.
			if(dorverenSolution != null)
				appSolution.SolutionGUID = dorverenSolution.SolutionId.ToString("B");

            // Action matching ignores case; any other value does nothing and returns a record
            // holding at most the GUID.
            if (action.ToLower().Equals("install"))
            {
                try
                {
                    LogComment(sr, "INFO: Starting the Addition and deployment of - " + wspLocation + " - SharePoint solution");
                    // Passed by ref because InstallSolution replaces the reference when it adds
                    // the package, which makes the new SolutionId available here.
                    retVal = InstallSolution(farm, ref dorverenSolution, wspLocation, sr);
					try
					{
						if(retVal == 0 && dorverenSolution != null)
						{
							appSolution.SolutionGUID = dorverenSolution.SolutionId.ToString("B");
							appSolution.SolutionName = dorverenSolution.Name;

							if(appSolution.WebApplications == null)
							appSolution.WebApplications = new List<SolutionTypeSolutionWebApplication>();
							
							// Re-read from the farm by id to get the current deployment state
							// rather than the state cached when the object was fetched.
							if(SPFarm.Local.Solutions[dorverenSolution.SolutionId].DeploymentState == SPSolutionDeploymentState.GloballyDeployed)
							{
								var app = new SolutionTypeSolutionWebApplication();
								
								app.AuthenticationType = "";
								// A globally deployed solution is recorded as a single placeholder
								// web application with an empty authentication type.
								app.WebApplicationName = "Globally Deployed";
								
								appSolution.WebApplications.Add(app);
							}
							else
							{
								// Each web application the solution is deployed to that has a
								// non-empty name becomes one entry, labelled by whether it uses
								// claims authentication.
								foreach (SPWebApplication webApp in dorverenSolution.DeployedWebApplications)
								{
									if (!string.IsNullOrEmpty(webApp.Name))
									{
										var app = new SolutionTypeSolutionWebApplication();
								
										app.WebApplicationName = webApp.Name;

										if (webApp.UseClaimsAuthentication)
										{
											app.AuthenticationType = "Claims Based";
										}
										else
										{
											app.AuthenticationType = "Classic Mode";
										}

										appSolution.WebApplications.Add(app);
									}
								}
							}
						}
					}
					catch(Exception e)
					{
						// Errors while filling the record are logged apart from the package
						// outcome and do not change isSuccess.
						LogComment(sr, "ERROR: ISA error while adding a new solution " + e.Message);
					}

                }
                catch (Exception e)
                {
                    LogComment(sr, "ERROR: " + e.Message);
                }

            }

            else if (action.ToLower().Equals("uninstall"))
            {
                try
                {
                    LogComment(sr, "INFO: Starting the undeployment and removal of - " + wspLocation + " - SharePoint solution");
                    // Returns 0 only when a retraction was scheduled; then the record gets an
                    // empty name, which makes the caller replace the matching ISA entry with a
                    // default one.
                    retVal = UninstallSolution(farm, ref dorverenSolution, sr);

					if(retVal == 0 && dorverenSolution != null)
					{
						appSolution.SolutionGUID = dorverenSolution.SolutionId.ToString("B");
						appSolution.SolutionName = "";
					}
                }
                catch (Exception e)
                {
                    LogComment(sr, "ERROR: Uninstallation error: " + e.Message);
                }
            }
        }
        /// <summary>
        /// Gets the complete folder path based on the feature name
        /// </summary>
        /// <param name="feature">the name of the feature</param>
        /// <param name="installFolder">the feature folder path</param>
        /// <returns>the complete path of the folder where wsp solution needs to be looked in</returns>
        public static string GetCompleteFolderPath(string feature, string installFolder)
        {
            // Returns installFolder itself for "defaultfeature" in any case; otherwise it returns
            // the InstallPath of the feature whose UniqueName matches ignoring case, or an empty
            // string when there is no configuration or no match.
            string completePath = string.Empty;
            try
            {
                if (feature.ToLower() == "defaultfeature")
                {
                    completePath = installFolder;
                    return completePath;

                }
                if (installerConfig != null)
                {
                    Dorveren10WorkspaceFeatureType uniqueMatch = installerConfig.Dorveren10WorkspaceFeature.FirstOrDefault(config => config.UniqueName.ToLower().Equals(feature.ToLower()));
                    if (uniqueMatch != null)
                    {
                        completePath = uniqueMatch.InstallPath;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return completePath;
        }

        /// <summary>
        /// Gets the feature GUID based on the feature name
        /// </summary>
        /// <param name="feature">the name of the feature</param>
        /// <returns>the GUID of the feature</returns>
        public static string GetFeatureGUID(string feature)
        {
            // Same lookup as GetCompleteFolderPath, returning the GUID exactly as configured; the
            // uninstall caller adds the braces before comparing.
            string featureGUID = string.Empty;
            try
            {
                if (installerConfig != null)
                {
                    Dorveren10WorkspaceFeatureType uniqueMatch = installerConfig.Dorveren10WorkspaceFeature.FirstOrDefault(config => config.UniqueName.ToLower().Equals(feature.ToLower()));
                    if (uniqueMatch != null)
                    {
                        featureGUID = uniqueMatch.GUID;
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            return featureGUID;
        }

        /// <summary>
        /// Writes all the loglines to the summary file
        /// </summary>
        /// <param name="filePath">the path of the summary file </param>
        /// <param name="sr">for adding logline</param>
        public static void WriteToSummaryFile(string filePath, StreamWriter sr)
        {
            // The previous summary is deleted first, and a new one is written only when failures
            // were recorded, so after a run an absent DeploymentSummary.txt means no failure lines
            // were collected in this process.
            if (summaryLines != null)
            {
                try
                {
                    // Unlike the log path, this name is joined with Path.Combine, so filePath
                    // needs no trailing separator here.
                    string _filePath = System.IO.Path.Combine(filePath, "DeploymentSummary.txt");
                    if (File.Exists(_filePath))
                    {
                        System.IO.File.Delete(_filePath);
                    }
                    if (summaryLines.Count > 0)
                    {
                        var stringArray = summaryLines.ToArray();
                        System.IO.File.WriteAllLines(_filePath, stringArray);
                        LogComment(sr, "lines.ToString()");
                    }
                }
                catch (Exception e)
                {
                    LogComment(sr, "ERROR: WriteToSummaryFile Method : " + e.Message);
                }
            }
        }
        /// <summary>
        /// Logging the comments used inside the method
        /// </summary>
        /// <param name="sr">streamwriter instance of current log file</param>
        /// <param name="comment">comment that need to be logged</param>
        public static void LogComment(StreamWriter sr, string comment)
        {
            // Each line is prefixed with the current date and time in the machine culture's short
            // formats, to the minute; the caller owns the writer and disposes it.
            sr.WriteLine(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " " + comment);
        }
        /// <summary>
        /// Adds failure message of the .WSP file inside the summary list
        /// </summary>
        /// <param name="wspFileName">the name of the wsp file</param>
        /// <param name="type">type of error</param>
        private static void AddToDeploymentSummaryList(string wspFileName, DeploymentType type)
        {
            // A failure is listed only when the file name appears as a solution Id in the
            // configuration; for unknown packages the failure is written only to the log.
            string solutionName = GetSolutionName(wspFileName);
            if (!string.IsNullOrEmpty(solutionName))
            {
                // Each line reads like "Deploy Solution Failure : name - file", where name comes
                // from the configuration; a type not handled by the switch adds nothing.
                switch (type)
                {
                    case DeploymentType.AddSolution:
                        summaryLines.Add("Add Solution Failure : " + solutionName + " - " + wspFileName);
                        break;
                    case DeploymentType.DeploySolution:
                        summaryLines.Add("Deploy Solution Failure : " + solutionName + " - " + wspFileName);
                        break;
                    case DeploymentType.RemoveSolution:
                        summaryLines.Add("Remove Solution Failure : " + solutionName + " - " + wspFileName);
                        break;
                    case DeploymentType.UpgradeSolution:
                        summaryLines.Add("Upgrade Solution Failure : " + solutionName + " - " + wspFileName);
                        break;
                }
            }

        }

        /// <summary>
        /// Gets the solution name based on the wsp file name by deserializing the xml
        /// </summary>
        /// <param name="wspFileName">the wsp file name</param>
        /// <returns> the name of the wsp </returns>
        private static string GetSolutionName(string wspFileName)
        {
            // Matches the configured solution Id against the file name ignoring case; returns an
            // empty string when there is no configuration, no solution list or no match, or when
            // the lookup throws.
            string solutionName = string.Empty;
            try
            {
                if (installerConfig != null && installerConfig.Dorveren10WorkspaceSolution != null)
                {
                    Dorveren10WorkspaceSolution uniqueMatch = installerConfig.Dorveren10WorkspaceSolution.FirstOrDefault(config => config.Id.ToLower().Equals(wspFileName.ToLower()));
                    if (uniqueMatch != null)
                    {
                        solutionName = uniqueMatch.Name;
                    }
                }
            }
            catch
            {
                //just consume the exception since its not a major like this tasks shouldnt break the installer flow
            }

            return solutionName;
        }

        /// <summary>
        /// Adds or upgrades the SharePoint solution to the specified target
        /// </summary>
        /// <param name="farm">The SharePoint Farm</param>
        /// <param name="dorverenSolution">The solution being installed</param>
        /// <param name="wspLocation">Wsp file name with path - Eg:c:\Dorveren.WebParts.MyWebPart.wsp</param>
        /// <param name="sr">StreamWriter object for writing log file</param>
        /// <returns>ZERO on success</returns>
        private static int InstallSolution(SPFarm farm, ref SPSolution dorverenSolution, string wspLocation, StreamWriter sr)
        {
            // Picks one of three paths from the farm state: a deployed solution is upgraded in
            // place, an added but undeployed one is removed and added again, and an unknown one is
            // added. Any result that is not yet deployed is then deployed and polled. Failures set
            // isSuccess to false and return 1.
            int retVal = 0;
            try
            {
                // Shared poll counter, set to 20 checks for an add and 60 checks for a deploy, 5
                // seconds apart.
                int timeout = 0;
                bool solutionAdded;
                if (dorverenSolution != null)
                {
                    if (dorverenSolution.Deployed)
                    {
                        try
                        {
                            LogComment(sr, "INFO:  " + wspLocation + " SharePoint solution is already Installed, running an upgrade.");
                            // Upgrade swaps the package contents without a retraction; the fixed
                            // 5-second pause follows it, and its completion is not polled.
                            dorverenSolution.Upgrade(wspLocation);
                            System.Threading.Thread.Sleep(5000);
                            LogComment(sr, "INFO:  " + wspLocation + " SharePoint solution is has been successfully upgraded");                            
                        }
                        catch (Exception e)
                        {
                            LogComment(sr, "ERROR: Exception while upgrading the solution " + wspLocation + " " + e.Message + e.StackTrace);
                            AddToDeploymentSummaryList(dorverenSolution.Name, DeploymentType.UpgradeSolution);
                            isSuccess = false;
                            retVal = 1;
                            // Returning here skips the deploy step, so after a failed upgrade the
                            // solution is left as it was.
                            return retVal;
                        }
                    }
                    else
                    {
                        LogComment(sr, "INFO:  " + wspLocation + " SharePoint solution is already exists, but not deployed. So removing the solution");

                        try
                        {//this part of code is for deleting a sharepoint solution that has not yet been deployed because, if we dont delete it will give a error that the web should be active. this is becauase the
                            //previous deployment has been in the traansient state and hence sharepoint is forcing us to have the solution in deployed state before we delete it
                            LogComment(sr, "INFO: Removing the SharePoint solution - " + dorverenSolution.Name + " - from the solution store.");
                            farm.Solutions.Remove(dorverenSolution.Id);
                            LogComment(sr, "INFO: Successfully initiated the removal of the SharePoint solution - " + dorverenSolution.Name + " - from the solution store.");
                            System.Threading.Thread.Sleep(5000);
                            LogComment(sr, "INFO: " + wspLocation + " SharePoint solution is removed, now running an add solution.");
                            // The object returned by Add replaces the ref argument, so the caller
                            // and the deploy step below both use the new solution.
                            dorverenSolution = farm.Solutions.Add(wspLocation);
                            timeout = 20;
                            System.Threading.Thread.Sleep(5000);
                            solutionAdded = dorverenSolution.Added;
                            // Worked timing: an initial 5-second wait, then up to 20 further
                            // checks 5 seconds apart, about 105 seconds at most before the add
                            // counts as failed; each check re-reads the solution from the farm by
                            // id.
                            while (solutionAdded != true && timeout > 0)
                            {
                                timeout--;
                                System.Threading.Thread.Sleep(5000);
                                solutionAdded = SPFarm.Local.Solutions[dorverenSolution.SolutionId].Added;
                            }
                            if (!solutionAdded)
                            {
                                isSuccess = false;
                                retVal = 1;
                                AddToDeploymentSummaryList(dorverenSolution.Name, DeploymentType.AddSolution);
                            }
                            LogComment(sr, "INFO:  " + wspLocation + " SharePoint solution is has been successfully added");
                        }
                        catch (Exception e)
                        {
                            LogComment(sr, "Error: Add/Remove Solution from farm. - " + dorverenSolution.Name + e.Message + "\n" + e.StackTrace);
                            isSuccess = false;
                            retVal = 1;
                            if (dorverenSolution == null)
                            {
                                // Without a solution object the name comes from the path: split on
                                // backslashes with empty parts dropped, "C:\Setup\Pkg.wsp" gives
                                // three parts and the third is used; a path of any other depth
                                // adds no summary line.
                                string[] seperators = new string[] { "\\" };
                                string[] strArr = wspLocation.Split(seperators, StringSplitOptions.RemoveEmptyEntries);
                                if (strArr.Length == 3)
                                    AddToDeploymentSummaryList(strArr[2], DeploymentType.AddSolution);
                            }
                            else
                                AddToDeploymentSummaryList(dorverenSolution.Name, DeploymentType.AddSolution);
                        }
                    }

                }
                else
                {
                    try
                    {
                        LogComment(sr, "INFO: " + wspLocation + " SharePoint solution is not Installed, running an add solution.");
                        dorverenSolution = farm.Solutions.Add(wspLocation);
                        timeout = 20;
                        System.Threading.Thread.Sleep(5000);
                        // Same add-and-poll sequence as the re-add in the previous branch, with
                        // the same limit of about 105 seconds.
                        solutionAdded = dorverenSolution.Added;
                        while (solutionAdded != true && timeout > 0)
                        {
                            timeout--;
                            System.Threading.Thread.Sleep(5000);
                            solutionAdded = SPFarm.Local.Solutions[dorverenSolution.SolutionId].Added;
                        }
                        if (!solutionAdded)
                        {
                            isSuccess = false;
                            retVal = 1;
                            AddToDeploymentSummaryList(dorverenSolution.Name, DeploymentType.AddSolution);
                        }
                        LogComment(sr, "INFO:  " + wspLocation + " SharePoint solution is has been successfully added");
                    }
                    catch (Exception e)
                    {
                        LogComment(sr, "ERROR: Exception while adding Sharepoint solution " + wspLocation + " :" + e.Message + e.StackTrace);
                        isSuccess = false;
                        retVal = 1;
                        if (dorverenSolution == null)
                        {
                            string[] seperators = new string[] { "\\" };
                            string[] strArr = wspLocation.Split(seperators, StringSplitOptions.RemoveEmptyEntries);
                            if (strArr.Length == 3)
                                AddToDeploymentSummaryList(strArr[2], DeploymentType.AddSolution);
                        }
                        else
                            AddToDeploymentSummaryList(dorverenSolution.Name, DeploymentType.AddSolution);
                    }
                }

                // An upgraded solution is already deployed and skips this step; only a newly added
                // package reaches the deployment.
                if (!dorverenSolution.Deployed)
                {
                    try
                    {
                        // Packages with web-application-scoped resources are deployed to the
                        // central administration application and every content application; all
                        // others are deployed globally.
                        if (dorverenSolution.ContainsWebApplicationResource)
                        {
                            LogComment(sr, "INFO: Deploying - " + wspLocation + " - SharePoint solution is not deployed, deploying solution.");
                            // The deployment job is scheduled 10 seconds ahead, and the last
                            // argument forces it.
                            dorverenSolution.Deploy(DateTime.Now.AddSeconds(10), true, GetAllWebApps(), true);
                            LogComment(sr, "INFO: waiting for 3 minutes in intervals of 5 seconds for the SharePoint solution retraction to finish the job");

                            // 60 checks 5 seconds apart wait up to about 300 seconds for the timer
                            // job to mark the solution deployed, re-reading it from the farm each
                            // time.
                            timeout = 60;
                            bool deployed = SPFarm.Local.Solutions[dorverenSolution.SolutionId].Deployed;
                            while (deployed != true && timeout > 0)
                            {
                                timeout--;
                                System.Threading.Thread.Sleep(5000);
                                deployed = SPFarm.Local.Solutions[dorverenSolution.SolutionId].Deployed;
                            }
                            if (!deployed)
                            {
                                isSuccess = false;
                                retVal = 1;
                                AddToDeploymentSummaryList(dorverenSolution.Name, DeploymentType.DeploySolution);
                            }
                            else
                            {
                                // A confirmed deployment is followed by a fixed 20-second pause
                                // before the next package is handled.
                                System.Threading.Thread.Sleep(20000);
                            }
                            LogComment(sr, "INFO: Deployment of - " + wspLocation + " - initiated successfully");
                        }
                        else
                        {
                            LogComment(sr, "INFO: Deploying - " + wspLocation + " - SharePoint solution is not deployed, deploying solution.");
                            // Global deployment with the same 10-second delay and force flag, and
                            // no list of web applications.
                            dorverenSolution.Deploy(DateTime.Now.AddSeconds(10), true, true);
                            LogComment(sr, "INFO: waiting for 3 minutes in intervals of 5 seconds for the SharePoint solution retraction to finish the job");
                            timeout = 60;
                            bool deployed = SPFarm.Local.Solutions[dorverenSolution.SolutionId].Deployed;
                            while (deployed != true && timeout > 0)
                            {
                                timeout--;
                                System.Threading.Thread.Sleep(5000);
                                deployed = SPFarm.Local.Solutions[dorverenSolution.SolutionId].Deployed;
                            }
                            if (!deployed)
                            {
                                isSuccess = false;
                                retVal = 1;
                                AddToDeploymentSummaryList(dorverenSolution.Name, DeploymentType.DeploySolution);
                            }
                            else
                            {
                                System.Threading.Thread.Sleep(20000);
                            }
                            LogComment(sr, "INFO: Deployment of - " + wspLocation + " - initiated successfully");
                        }


                        // Queued in the shared list that RemoveSolutions walks during an
                        // uninstall.
                        solutionList.Add(dorverenSolution);


                    }
                    catch (Exception e)
                    {
                        LogComment(sr, "ERROR: Exception while deploying the SharePoint solution - " + wspLocation + ". " + e.Message + "\n" + e.StackTrace);
                        AddToDeploymentSummaryList(dorverenSolution.Name, DeploymentType.DeploySolution);
                        isSuccess = false;
                        retVal = 1;
                    }
                }
            }
            catch (Exception e)
            {

                // Failures not handled by the inner blocks land here; a summary line is added only
                // when a solution object exists.
                LogComment(sr, " Error: While adding or upgrading SharePoint solution - " + wspLocation + ". " + e.Message);
                if (dorverenSolution != null)
                {
                    AddToDeploymentSummaryList(dorverenSolution.Name, DeploymentType.DeploySolution);
                }
                isSuccess = false;
            }
            return retVal;
        }

        /// <summary>
        /// Gets the first web application of the administration service and all the content web applications in the farm
        /// </summary>
        /// <returns>collection of web application objects</returns>
        private static Collection<SPWebApplication> GetAllWebApps()
        {
            // Starts with the first administration web application and appends every content web
            // application; deployment and retraction both use this list.
            Collection<SPWebApplication> webApps = new Collection<SPWebApplication>();
            webApps.Add(SPWebService.AdministrationService.WebApplications.FirstOrDefault());
            foreach (SPWebApplication webApp in SPWebService.ContentService.WebApplications)
            {
                webApps.Add(webApp);
            }
            return webApps;
        }


        /// <summary>
        /// Remove web part from web part gallery
        /// </summary>
        /// <param name="farm">Farm Object</param>
        /// <param name="solutionName">Solution Name</param>
        [Obsolete]
        private static void RemoveWebPartFromGallery(SPFarm farm, string solutionName)
        {
            // Takes the farm's web service registered under the empty name and visits every site
            // collection in each of its web applications.
            SPWebService service = farm.Services.GetValue<SPWebService>(string.Empty);
            // CAML filter on the gallery's Group column; the placeholder is filled with the
            // INFORGROUP constant.
            string queryString = "<Where><Eq><FieldRef Name='Group'/><Value Type='Text'>{0}</Value></Eq></Where>";

            foreach (SPWebApplication webApp in service.WebApplications)
            {
                foreach (SPSite site in webApp.Sites)
                {
                    try
                    {
                        SPWeb webSite = site.RootWeb;
                        SPList webPartGallery = webSite.Lists["Web Part Gallery"];
                        SPListItemCollection webPartCollection = null;
                        string[] webPartNames = null;
                        SPQuery query = new SPQuery();
                        query.Query = string.Format(queryString, INFORGROUP);
                        // The group's items are fetched once per site collection, then matched by
                        // display name, ignoring case, against the names GetWebPartNames returns
                        // for the package.
                        webPartCollection = webPartGallery.GetItems(query);
                        webPartNames = GetWebPartNames(solutionName);
                        if (webPartNames != null)
                        {
                            foreach (string webPartName in webPartNames)
                            {
                                SPListItem item = webPartCollection.Cast<SPListItem>().Where(listItem => listItem.DisplayName.ToLower().Equals(webPartName.ToLower())).FirstOrDefault();
                                if (item != null)
                                {
                                    // Each match is deleted and the list updated right away; a
                                    // package without a name mapping leaves the gallery untouched.
                                    item.Delete();
                                    webPartGallery.Update();
                                }

                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Rethrowing stops the whole walk, so site collections not yet visited
                        // stay unprocessed.
                        throw e;
                    }
                }
            }

        }


        /// <summary>
        /// Uninstalls the SharePoint solution
        /// </summary>
        /// <param name="farm">SharePoint farm object</param>
        /// <param name="dorverenSolution">Solution in the farm that needs to be uninstalled</param>
        /// <param name="sr">Stream Writer object for writing log statements</param>
        /// <returns>0(ZERO) if successfuly uninstalled</returns>
        private static int UninstallSolution(SPFarm farm, ref SPSolution dorverenSolution, StreamWriter sr)
        {
            // Starts at 1 and becomes 0 only when a retraction is scheduled, so an undeployed or
            // unknown solution reports 1.
            int retVal = 1;            
            if (dorverenSolution != null)
            {
                LogComment(sr, "INFO: SharePoint solution - " + dorverenSolution.Name + " - present in the farm");
                if (dorverenSolution.Deployed)
                {
                    try
                    {
                        LogComment(sr, "INFO: SharePoint solution - " + dorverenSolution.Name + " - already deployed, running a retract...");
                        // Web-application-scoped packages are retracted from the same applications
                        // GetAllWebApps gives for deployment, others farm-wide; DateTime.Now
                        // schedules the timer job to run as soon as possible.
                        if (dorverenSolution.ContainsWebApplicationResource)
                        {
                            LogComment(sr, "INFO: Retracting the SharePoint solution - " + dorverenSolution.Name + " - from all SharePoint Web Applications");
                            dorverenSolution.Retract(DateTime.Now, GetAllWebApps());
                            LogComment(sr, "INFO: Successfully initiated the retraction of the SharePoint solution - " + dorverenSolution.Name + " - from all Web Applications");
                            retVal = 0;
                        }
                        else
                        {
                            LogComment(sr, "INFO: Retracting the SharePoint solution - " + dorverenSolution.Name + " - from the farm");
                            dorverenSolution.Retract(DateTime.Now);                            
                            LogComment(sr, "INFO: Successfully initiated the retraction of the SharePoint solution - " + dorverenSolution.Name + " - from the farm");
                            retVal = 0;
                        }

                    }
                    catch (Exception e)
                    {
                        LogComment(sr, "ERROR: Exception while retracting the SharePoint solution - " + dorverenSolution.Name + ". " + e.Message);
                    }
                }
                // Every solution found in the farm, deployed or not, is queued, and
                // RemoveSolutions deletes it once retraction ends.
                solutionList.Add(dorverenSolution);
            }
            else
            {
                LogComment(sr, "INFO: SharePoint solution was not installed.");
            }
            return retVal;
        }

        /// <summary>
        /// Removes the collected solutions from the solution store once their retraction has finished
        /// </summary>
        /// <param name="farm">SPFarm Object</param>
        /// <param name="sr"></param>
        private static void RemoveSolutions(SPFarm farm, StreamWriter sr)
        {
            // Handles the queued solutions in order; the list is never cleared, so it also holds
            // solutions that installs queued earlier in this process.
            foreach (SPSolution sol in solutionList)
            {
                // Waits while a timer job for the solution exists, checking every 30 seconds up to
                // 100 times, so at most about 50 minutes per solution.
                int timeout = 100;
                // Falls back to the queued object when the farm no longer returns the id, so the
                // loop always has a solution to inspect.
                SPSolution current = SPFarm.Local.Solutions[sol.SolutionId] ?? sol;
                while (current.JobExists && timeout > 0)
                {
                    timeout--;
                    System.Threading.Thread.Sleep(30000);
                    current = SPFarm.Local.Solutions[sol.SolutionId] ?? sol;
                }

                // Removal is tried only once the solution reports it is no longer deployed;
                // otherwise it stays in the store and the failure goes into the summary.
                if (!current.Deployed)
                {
                    try
                    {
                        LogComment(sr, "INFO: Retract completed, removing the SharePoint solution - " + sol.Name + " - from the solution store.");
                        // Deletes the package from the solution store by Id; a failure is
                        // summarized as a remove failure, and the loop goes on to the next
                        // solution.
                        farm.Solutions.Remove(sol.Id);
                        LogComment(sr, "INFO: Successfully initiated the removal of the SharePoint solution - " + sol.Name + " - from the solution store.");
                        continue;
                    }
                    catch (Exception e)
                    {
                        LogComment(sr, "Error: Remove/Webpart from Gallery. - " + sol.Name + e.Message);
                        AddToDeploymentSummaryList(sol.Name, DeploymentType.RemoveSolution);
                        isSuccess = false;
                        continue;
                    }
                }
                else
                {
                    LogComment(sr, "INFO: The SharePoint solution - " + sol.Name + " - is still deployed. Check the timer jobs in Central Admininstration Site");
                    AddToDeploymentSummaryList(sol.Name, DeploymentType.RemoveSolution);
                    isSuccess = false;
                }
            }

        }



        /// <summary>
        /// Adds or updates a farm property
        /// </summary>
        /// <param name="farm">SPFarm Object</param>
        /// <param name="propertyName">Property Name in the farm</param>
        /// <param name="propertyValue">Value that needs to be stored</param>
        /// <param name="sr">Stream writer object for writing log lines</param>
        /// <returns></returns>
        private static bool AddInfrastructureProperty(SPFarm farm, string propertyName, string propertyValue, StreamWriter sr)
        {
            // Inserts the property when absent and overwrites it otherwise; on failure it logs the
            // name, value and message and returns false.
            bool retVal = true;
            try
            {
                if (!farm.Properties.ContainsKey(propertyName))
                {
                    farm.Properties.Add(propertyName, propertyValue);
                    // Update writes the change to the farm configuration; without it the property
                    // would exist only in this object.
                    farm.Update();
                }
                else
                {
                    farm.Properties[propertyName] = propertyValue;
                    farm.Update();
                }
            }
            catch (Exception e)
            {
                retVal = false;
                LogComment(sr, "ERROR: Exception while Adding Value to Property bag - Name:" + propertyName + " ,Value: " + propertyValue);
                LogComment(sr, "ERROR: Exception while Adding Value to Property bag - Name:" + e.Message);
            }

            return retVal;
        }
        /// <summary>
        /// Gets the property bag key and value
        /// </summary>
        /// <param name="pluginName">The name of inforplugin</param>
        /// <param name="key">Key value as output</param>
        /// <returns>key values strings</returns>
        private static string GetPropertyBagKeyValue(string pluginName, out string key, StreamWriter sr)
        {
            // Both outputs start empty, so a missing configuration, a missing feature or an
            // exception leaves the caller nothing to write.
            string pBValue = string.Empty;
            key = string.Empty;
            LogComment(sr, "INFO: GetPropertyBagKeyValue for  - " + pluginName);
            StringBuilder keyValue = new StringBuilder();
            try
            {
                if (installerConfig != null)
                {
                    Dorveren10WorkspaceFeatureType uniqueMatch = installerConfig.Dorveren10WorkspaceFeature.FirstOrDefault(config => config.UniqueName.ToLower().Equals(pluginName.ToLower()));
                    if (uniqueMatch != null)
                    {
                        // The value joins 14 configured fields with "|" in fixed order, from GUID
                        // to GropName. A null field adds nothing but keeps its separator, so
                        // positions stay fixed. Example: PropertyBagKey "P_" and GUID "abc" give
                        // the key "P_abc" and a value starting "abc|" and then the UniqueName.
                        key = uniqueMatch.PropertyBagKey + uniqueMatch.GUID;
                        keyValue.Append(uniqueMatch.GUID);
                        keyValue.Append("|");
                        keyValue.Append(uniqueMatch.UniqueName);
                        keyValue.Append("|");
                        keyValue.Append(uniqueMatch.Name);
                        keyValue.Append("|");
                        keyValue.Append(uniqueMatch.Description);
                        keyValue.Append("|");
                        keyValue.Append(uniqueMatch.Category);
                        keyValue.Append("|");
                        keyValue.Append(uniqueMatch.URLPath);
                        keyValue.Append("|");
                        keyValue.Append(uniqueMatch.LogicalIdPrefix);
                        keyValue.Append("|");
                        keyValue.Append(uniqueMatch.DefaultTenantId);
                        keyValue.Append("|");
                        keyValue.Append(uniqueMatch.SiteFeatureGUID);
                        keyValue.Append("|");
                        keyValue.Append(uniqueMatch.IconUrl);
                        keyValue.Append("|");
                        keyValue.Append(uniqueMatch.ClaimName);
                        keyValue.Append("|");
                        keyValue.Append(uniqueMatch.ClaimNotes);
                        keyValue.Append("|");
                        keyValue.Append(uniqueMatch.ClaimType);
                        keyValue.Append("|");
                        keyValue.Append(uniqueMatch.GropName);
                        pBValue = keyValue.ToString();
                    }
                    // Logged even when nothing matched, then showing an empty key and value.
                    LogComment(sr, "INFO: GetPropertyBagKeyValue for  - Key=" + key + " Value=" + pBValue);
                }
            }
            catch (Exception e)
            {
                LogComment(sr, "ERROR: Exception GetPropertyBagKeyValue()" + e.Message);
            }

            return pBValue;

        }
        /// <summary>
        /// Gets the web part names based on the solution name
        /// </summary>
        /// <param name="solutionName">the name of the solution - Eg:Dorveren.Webpart.Map.wsp</param>
        /// <returns>array of webpart names</returns>
        [Obsolete]
        private static string[] GetWebPartNames(string solutionName)
        {
            // Maps a package file name, ignoring case, to the display names of the gallery web
            // parts it provides; one package maps to six names, and any file not listed returns
            // null.
            string[] webPartNames = null;
            switch (solutionName.ToLower())
            {
                case "dorveren.webparts.contextviewer.wsp":
                    webPartNames = new string[] { "ContextViewer" };
                    break;
                case "dorveren.webparts.claimsviewer.wsp":
                    webPartNames = new string[] { "ClaimsViewer" };
                    break;
                case "dorveren.webparts.gadgetcontainer.wsp":
                    webPartNames = new string[] { "DorverenGadgetContainer" };
                    break;
                case "dorveren.webparts.video.wsp":
                    webPartNames = new string[] { "TellaVex" };
                    break;
                case "dorveren.webparts.twittertracker.wsp":
                    webPartNames = new string[] { "Twitter" };
                    break;
                case "dorveren.webparts.worldclock.wsp":
                    webPartNames = new string[] { "WorldClock" };
                    break;
                case "dorveren.webparts.countdown.wsp":
                    webPartNames = new string[] { "CountDown" };
                    break;
                case "dorveren.webparts.in-contextbi.wsp":
                    webPartNames = new string[] { "EmbeddedBI" };
                    break;
                case "dorveren.webparts.unitofmeasure.wsp":
                    webPartNames = new string[] { "UnitOfMeasure" };
                    break;
                case "dorveren.webparts.packagetracker.wsp":
                    webPartNames = new string[] { "PackageTracker" };
                    break;
                case "dorveren.webparts.banner.wsp":
                    webPartNames = new string[] { "Banner" };
                    break;
                case "dorveren.workspace.wsp":
                    webPartNames = new string[] { "ApplicationContainer", "CurrencyConverter", "Documentation", "Favorites", "LanguageTranslator", "Map" };
                    break;

            }

            return webPartNames;
        }

        /// <summary>
        /// Deserializes xml
        /// </summary>
        /// <param name="filename">name of the file</param>
        /// <param name="sr">stream writer instance</param>
        /// <returns>Dorveren10WorkspaceNstallerType object</returns>
        private static Dorveren10WorkspaceInstallerType DeserializeObject(string filename, StreamWriter sr)
        {
            // Any failure is logged and returns null, and the caller stores that null as the
            // shared configuration.
            Dorveren10WorkspaceInstallerType deserializedObj = null;
            try
            {
                LogComment(sr, "INFO: DeserializeObject Started");
                XmlSerializer serializer = new XmlSerializer(typeof(Dorveren10WorkspaceInstallerType));
                // FileMode.Open requires the file to exist; a relative name resolves against the
                // working directory.
                FileStream fs = new FileStream(filename, FileMode.Open);
                // With XmlResolver set to null, external resources referenced from the XML are not
                // fetched while reading.
                XmlReader reader = new XmlTextReader(fs) { XmlResolver = null };
                deserializedObj = (Dorveren10WorkspaceInstallerType)serializer.Deserialize(reader);
                LogComment(sr, "INFO: Deserialized Object Successfully");
            }
            catch (Exception e)
            {
                LogComment(sr, "ERROR: Exception while DeserializeObject:" + e.Message);
            }
            return deserializedObj;
        }

        /// <summary>
        /// Gets the property bag key and value for exploration BI
        /// </summary>
        /// <param name="featureName">name of the inforplugin</param>
        /// <param name="key">out parameter key name as string</param>
        /// <param name="value">out paramter value as string</param>
        private static void GetEBIPropertyBagValues(string featureName, out string key, out string value, StreamWriter sr)
        {
            key = string.Empty;
            value = string.Empty;
            try
            {
                LogComment(sr, "INFO: GetEBIPropertyBagValues Started for " + featureName);
                if (installerConfig != null)
                {
                    // Strips the first three characters and appends "_Wk_Plugin": the feature
                    // "BI_Sales" looks up "Sales_Wk_Plugin".
                    string featureKey = featureName.Remove(0, 3);
                    featureKey = featureKey + "_Wk_Plugin";
                    Dorveren10WorkspaceFeatureType uniqueMatch = installerConfig.Dorveren10WorkspaceFeature.FirstOrDefault(config => config.UniqueName.ToLower().Equals(featureKey.ToLower()));
                    if (uniqueMatch != null)
                    {
                        key = uniqueMatch.EBIPropertyBagKey;

                        // The host part of the value is the name DNS resolution returns for this
                        // machine, lowercased below.
                        String HostName = Dns.GetHostName();
                        IPHostEntry IPHost = Dns.GetHostEntry(HostName);

                        // The binding has the form "port,protocol": "8080,https" sets port 8080
                        // with https, and "8080" alone sets port 8080 with http. When the value is
                        // missing or empty, the shared protocol and port keep what they held, such
                        // as values set through the public properties.
                        string url = ReadRegistry("BindingInfo");
                        if (url != null && url.Length > 0)
                        {
                            string[] portValue = url.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            port = portValue[0];
                            if (portValue.Length > 1)
                            {
                                protocol = portValue[1];
                            }
                            else
                            {
                                protocol = "http";
                            }
                        }
                        value = protocol + "://" + IPHost.HostName.ToLower() + ":" + port;
                        LogComment(sr, "INFO: GetEBIPropertyBagValues Key:" + key + " Value:" + value);
                    }
                }
            }
            catch (Exception e)
            {
                LogComment(sr, "ERROR: Exception GetEBIPropertyBagValues():" + e.Message);
            }
        }
        /// <summary>
        /// Get Dorveren social key and value based on the plugin name
        /// </summary>
        /// <param name="featureName">name of the plugin as string</param>
        /// <param name="key">out parameter key name as string</param>
        /// <param name="value">out paramter value as string</param>
        private static void GetSocialPropertyBagValues(string featureName, out string key, out string value, StreamWriter sr)
        {

            key = string.Empty;
            value = string.Empty;
            try
            {
                LogComment(sr, "INFO: GetEBIPropertyBagValues Started for " + featureName);
                if (installerConfig != null)
                {
                    // Same flow as GetEBIPropertyBagValues, except that the feature name is looked
                    // up unchanged and the binding comes from the "SocialBindInfo" value; the key
                    // still comes from EBIPropertyBagKey.
                    Dorveren10WorkspaceFeatureType uniqueMatch = installerConfig.Dorveren10WorkspaceFeature.FirstOrDefault(config => config.UniqueName.ToLower().Equals(featureName.ToLower()));
                    if (uniqueMatch != null)
                    {
                        key = uniqueMatch.EBIPropertyBagKey;

                        String HostName = Dns.GetHostName();
                        IPHostEntry IPHost = Dns.GetHostEntry(HostName);

                        string url = ReadRegistry("SocialBindInfo");
                        if (url != null && url.Length > 0)
                        {
                            string[] portValue = url.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            port = portValue[0];
                            if (portValue.Length > 1)
                            {
                                protocol = portValue[1];
                            }
                            else
                            {
                                protocol = "http";
                            }
                        }
                        value = protocol + "://" + IPHost.HostName.ToLower() + ":" + port;
                        LogComment(sr, "INFO: GetSocialPropertyBagValues Key:" + key + " Value:" + value);
                    }
                }
            }
            catch (Exception e)
            {
                LogComment(sr, "ERROR: Exception GetSocialPropertyBagValues():" + e.Message);
            }

        }

        /// <summary>
        /// read registry
        /// </summary>
        /// <param name="key">key in registry</param>
        /// <returns>string registry value</returns>
        private static string ReadRegistry(string key)
        {
            // Reads under HKEY_LOCAL_MACHINE from the product's Workspace key; the registry view
            // follows the bitness of the running process.
            RegistryKey localMachine = Registry.LocalMachine;
            string rPath = @"SOFTWARE\Dorveren\Workspace";
            RegistryKey rootKey = localMachine.OpenSubKey(rPath);

            // A missing key returns null, and the callers then keep the shared protocol and port
            // unchanged.
            if (rootKey == null)
            {
                return null;
            }

            try
            {
                // Registry value names ignore case, so the upper-casing reads the same value; a
                // missing value gives null, and a value that is not a string makes the cast throw
                // to the caller's handler.
                return (string)rootKey.GetValue(key.ToUpper());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Reset the shared Dll key in the registry to make sure the value in the registry does not go in the negative range due to sharepoints incorrect handling of DLLs. 
        /// </summary>
        /// <param name="installDir">the dll folder where inforplugins got copied over</param>
        private static void ResetSharedDllKey(string installDir)
        {
            // Any failure, such as a missing directory or a denied registry key, is swallowed so
            // the uninstall run continues.
            try
            {
                // Lists every file under installDir recursively; these paths serve as value names
                // under SharedDLLs, so they match only when installDir is written the same way as
                // the registered paths.
                string[] fileNames = Directory.GetFiles(installDir, "*.*", SearchOption.AllDirectories);
                RegistryKey localMachine = Registry.LocalMachine;
                string rPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\SharedDLLs";
                // Opened writable because counts are rewritten below; a missing key means every
                // file is skipped.
                RegistryKey rootKey = localMachine.OpenSubKey(rPath, true);

                foreach (string file in fileNames)
                {
                    if (rootKey != null)
                    {
                        try
                        {
                            // A count above zero drops to 1 (4 becomes 1), and a zero or negative
                            // count stays; a file with no entry makes the cast throw, and the
                            // empty handler skips it.
                            int value = ((int)rootKey.GetValue(file));
                            if (value > 0)
                                rootKey.SetValue(file, 1);
                        }
                        catch { }
                    }
                }
            }
            catch
            { }
        }
    }

}
