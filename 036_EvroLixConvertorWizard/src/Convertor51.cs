using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Diagnostics;
using Process = System.Diagnostics.Process;

using AlnoLix.Tools.Configuration;
using QuateTo.Tools.Authentication;
using EltaNor.Convertor;
using EltaNor.Forms;
using EltaNor.ObjectModel;
using EltaNor.Common;
using AlnoLix.ObjectModel;

namespace EvroLix.ConvertorWizard
{
    /// <summary>
    /// Konvertor pro verzi 5.1.
    /// Předává externímu konvertoru konfigurační soubor a startuje samotný konvertor.
    /// </summary>
    /// <remarks>
    /// Třída implementuje abstraktní metodu Convert() stejně jako všechny její potomky v této knihovně,
    /// nepoužívají se ale abstraktní metody konvertorů do verzí 5.1 - tyto konvertory neprovádějí konverzi vůbec
    /// ale předávají úkol externí aplikaci.
    /// </remarks>
    class Convertor51 : EltaNor.Convertor.Convertor
    {
        /// <summary>
        /// These names form the file contract with the external tool, so renaming one breaks the
        /// exchange.
        /// </summary>
        private const string xmlElemCallFromHigherVersion = "CallFromHigherVersion";
        private const string xmlAttVersion = "version";
        private const string xmlAttLangCulture = "langCulture";
        private const string xmlAttCos = "cos";//Jméno center object serveru
        private const string xmlAttIsBasicAuth = "isBasicAuth";//Basic autentizace nebo jiná "true" | "false"
        private const string xmlAttAuthGuid = "customAuthGuid";//Pokud je autentizace "false" - určuje uid SsoProvideru
        private const string xmlAttUser = "user";//Jméno uživatele
        private const string xmlAttPass = "pass";//Heslo u basic autentizace
        private const string xmlAttWindowTop = "windowTop";//Počáteční pozice okna konvertoru - odkazující na vyšší verzi
        private const string xmlAttWindowLeft = "windowLeft";//Počáteční pozice okna konvertoru - odkazující na vyšší verzi
        private const string xmlElemProject = "Project";
        private const string xmlElemConversionResult = "ConversionResult";
        private const string xmlElemConversionMessage = "ConversionMessage";
        private const string xmlElemWarningMessage = "WarningMessage";
        private const string xmlAttSuccess = "success";
        private const string xmlAttCancel = "cancel";
        private const string xmlAttNoProjectToConvert = "noProject";//Konvertor neidentifikoval ani jeden projekt starého formátu k konverzi

        public Convertor51(ConversionContext _context, ProgressWindow _progress)
            : base(_context, _progress)
        {
        }


        #region Properties

        /// <summary>
        /// Vraci 0, protoze konvertor 5.1 neda uzivateli sance ovlivnit konverzi, pouze mu oznami co se bude provadet
        /// </summary>
        public override int InitializationPhases
        {
            // All work happens in the external tool, so no progress phases are reported here.
            get { return 0; }
        }

        /// <summary>
        /// Vraci 0, protoze konvertor 5.1 neda uzivateli sance ovlivnit konverzi, pouze mu oznami co se bude provadet
        /// </summary>
        public override int ConvertCatalogPhases
        {
            get { return 0; }
        }

        /// <summary>
        /// Vraci 0, protoze konvertor 5.1 neda uzivateli sance ovlivnit konverzi, pouze mu oznami co se bude provadet
        /// </summary>
        public override int ConvertProjectPhases
        {
            get { return 0; }
        }
        #endregion


        /// <summary>
        /// Metoda ktera neprovadi konverzi, pouze spousti externi konvertor
        /// </summary>
        /// <returns>ConversionResult</returns>
        public override ConversionResult Convert()
        {
            //Nastaveni stareho rozhrani
            EnableDBInterface dbInterface = new EnableDBInterface(context, "1.4");
            dbInterface.Icon = context.Wizard.Icon;
            // Any result other than OK aborts the step before a temporary file is created.
            if (dbInterface.ShowDialog(context.Wizard) != System.Windows.Forms.DialogResult.OK)
            {
                EmitMessage(ConvertorMessageLevel.Error, Resources.Strings.Error_FailedEnableDBInterface);
                return ConversionResult.Error;
            }

            string tmpConfigFileName = CreateConfigFile();
            if (tmpConfigFileName == null)
            {
                EmitMessage(ConvertorMessageLevel.Error, Resources.Strings.Error_CallingExternalConvertor);
                return ConversionResult.Error;
            }
                   
            Process convertorProcess;            
            try
            {
                //Skryju okno statického konvertoru, externi okno je vidět.
                context.Wizard.Hide();  
                //Spustí samotný konvertor
                convertorProcess = new Process();
                // The context must be an OVConversionContext. Otherwise the 'as' cast gives null,
                // the dereference throws, and the run is reported as an unknown error.
                convertorProcess.StartInfo.FileName = (context as OVConversionContext).ConversionSupportPath;
                // The path is quoted so that a temp path containing spaces reaches the tool as one
                // argument.
                convertorProcess.StartInfo.Arguments = "\"" + tmpConfigFileName + "\"";
                // Compatibility mode is held only while the tool runs and the project list is
                // refreshed. Disposing it restores the normal configuration.
                using (IDisposable tmpDisp = DWCoreConfiguration.Singleton.RunConfigurationCompatibilityMode())
                {
                    convertorProcess.Start();
                    // This blocks the wizard's thread until the tool exits. The wizard stays
                    // hidden, so only the tool's window is visible.
                    convertorProcess.WaitForExit();
                    //Mohlo se zmenit prostredi - je treba refresh!
                    context.COS.Projects.Refresh();
                }

                //Zobrazí okno statickeho konvertoru
                context.Wizard.Show();

                //Načte se obsah souboru výsledků
                ConversionResult conversionResult = ReadResultFile(tmpConfigFileName);

                //Nakonec se smaže dočasný soubor
                File.Delete(tmpConfigFileName);

                if (conversionResult == ConversionResult.Cancel)
                {
                    EmitMessage(ConvertorMessageLevel.Info, Resources.Strings.Info_ConversionCanceled);
                }
                return conversionResult;

            }
            catch (Exception ex)
            {
                // The finally block below makes the wizard visible again even after an exception.
                EmitMessage(ConvertorMessageLevel.Error, Resources.Strings.Error_Unknown, ex);
            }
            finally
            {
                //Zobrazí okno statickeho konvertoru v každém případě
                context.Wizard.Show();                
                try
                {
                    File.Delete(tmpConfigFileName);
                }
                catch
                {
                }
            }
            // This is reached only when an exception was caught above.
            return ConversionResult.Error;
        }

        /// <summary>
        /// Pro tyto konvertory nemá význam, pouze proto aby třída nebyla abstraktní - viz. komentář u třídy
        /// </summary>
        /// <returns>string vždy "5.1"</returns>
        protected override string ConvertorMajorVersion
        {
            get { return "5.1"; }
        }

        /// <summary>
        /// Vzhledem k tomu, že pouze volá konvertor novější verze, tak tyto nemohou realně zkonvertovatelné projekty
        /// na své úrovni a předávají je tedy konvertoru v nové verzi, kde by měly být zkonvertovatelné
        /// </summary>
        /// <param name="project">IProject</param>
        /// <returns>vždy ConvertorVersion.DoesNotMatch</returns>
        protected override ConvertorVersion CanConvert(IProject project)
        {
            // This converter never claims a project or catalog itself. Everything goes through
            // Convert().
            return ConvertorVersion.DoesNotMatch;
        }

        /// <summary>
        /// Vzhledem k tomu, že pouze volá konvertor novější verze, tak tyto nemohou realně zkonvertovatelné projekty
        /// na své úrovni a předávají je tedy konvertoru v nové verzi, kde by měly být zkonvertovatelné
        /// </summary>
        /// <param name="catalog">IReportCatalog</param>
        /// <returns>vždy ConvertorVersion.DoesNotMatch</returns>
        protected override ConvertorVersion CanConvert(IReportCatalog catalog)
        {
            return ConvertorVersion.DoesNotMatch;
        }

        /// <summary>
        /// Vzhledem k tomu, že pouze volá konvertor novější verze, tak tyto nemohou realně zkonvertovatelné
        /// katalogy na své úrovni a předávají je tedy konvertoru v nové verzi, kde by měly být zkonvertovatelné
        /// </summary>
        /// <param name="catalog">IReportCatalog</param>
        /// <returns>vždy false</returns>
        protected override bool Convert(IReportCatalog catalog)
        {
            return false;
        }

        /// <summary>
        /// Vzhledem k tomu, že pouze volá konvertor novější verze, tak tyto nemohou realně zkonvertovatelné projekty
        /// na své úrovni a předávají je tedy konvertoru v nové verzi, kde by měly být zkonvertovatelné
        /// </summary>
        /// <param name="project">IProject</param>
        /// <returns>vždy false</returns>
        protected override bool Convert(IProject project)
        {
            return false;
        }




        /// <summary>
        /// Metoda posílá parametry nutné pro jednoznačnou identifikaci projektu
        /// v sobě novější verzi prostřednictvím XML konfigurácního souboru.
        /// </summary>
        /// <returns>Cesta k vytvořenému dočasnému souboru</returns>
        private string CreateConfigFile()
        {
            // GetTempFileName creates an empty file with a unique name. Its path is also the
            // channel the tool uses to return its results.
            string tmpConfigFile = Path.GetTempFileName();
            XmlTextWriter configWriter = null;
            try
            {
                configWriter = new XmlTextWriter(new StreamWriter(tmpConfigFile));
                configWriter.WriteStartDocument();
                configWriter.WriteStartElement(xmlElemCallFromHigherVersion);
                //Pokud IS4 - bude se přepisovat XML soubor
                if (context.Version == SourceVersion.IS4)
                    configWriter.WriteAttributeString(xmlAttVersion, "4");
                //Pokud IS5 - bude se přepisovat XML soubor
                else if (context.Version == SourceVersion.IS5)
                    configWriter.WriteAttributeString(xmlAttVersion, "5");

                // LangCultureID is a numeric culture id, and the tool receives the culture name.
                // For example, 1029 is written as "cs-CZ".
                System.Globalization.CultureInfo info = new System.Globalization.CultureInfo(context.LangCultureID);
                configWriter.WriteAttributeString(xmlAttLangCulture ,info.Name);
                configWriter.WriteAttributeString(xmlAttCos, context.COS.Parent.Name);
                // bool.ToString writes "True" or "False".
                configWriter.WriteAttributeString(xmlAttIsBasicAuth, (context.LoginInfo.Authentication == AuthenticationType.BasicAuthentication).ToString());
                // This is written whatever the authentication type is.
                configWriter.WriteAttributeString(xmlAttAuthGuid, context.LoginInfo.SsoProviderType.ToString());
                configWriter.WriteAttributeString(xmlAttUser, context.LoginInfo.UserName);
                configWriter.WriteAttributeString(xmlAttPass, context.LoginInfo.Password);
                // Passing the wizard's position lets the tool's window open where the wizard was.
                configWriter.WriteAttributeString(xmlAttWindowTop, context.Wizard.Top.ToString());
                configWriter.WriteAttributeString(xmlAttWindowLeft, context.Wizard.Left.ToString());
                configWriter.WriteEndElement();
                configWriter.WriteEndDocument();
            }
            catch
            {
                // Any write failure returns null, and Convert treats that as an error.
                tmpConfigFile = null;
            }
            finally
            {
                if (configWriter != null)
                    configWriter.Close();
            }
            return tmpConfigFile;
        }
        
        /// <summary>
        /// The tool overwrites the same temporary file that carried its settings, so the results
        /// are read from the path CreateConfigFile returned.
        /// </summary>
        private ConversionResult ReadResultFile(string inputFile)
        {
            // The project list is replaced before reading, so projects from an earlier run never
            // carry over, including on cancel or error.
            context.Projects = new List<ProjectConversionInfo>();
            bool conversionSuccess = false;

            // With DTD processing prohibited, a result file that contains a DTD throws and ends as
            // Error.
            XmlReader result = new XmlTextReader(inputFile) { DtdProcessing = DtdProcessing.Prohibit };
            try
            {
                List<string> projects = new List<string>();
                while (result.Read())
                {
                    //Pokud najde ConversionResult a pokud je příznak canceled nastavený na true, pak je operace zrušena a konvertor
                    //je ukončen bez dalších výsledků. pokud je příznak canceled nastaven na false, pak jsou výsledky uloženy.
                    if (result.Name.Equals(xmlElemConversionResult) && result.HasAttributes)
                    {
                        // Cancel is checked first, so a cancelled run returns Cancel even if
                        // success or noProject is also set. Values compare case-insensitively, so
                        // both "True" and "true" match.
                        if (result[xmlAttCancel] != null && String.Compare(result[xmlAttCancel], "True", true) == 0)
                        {
                            return ConversionResult.Cancel;
                        }

                        if (result[xmlAttNoProjectToConvert] != null && String.Compare(result[xmlAttNoProjectToConvert], "True", true) == 0)
                        {
                            // The repository version is reported here, not a conversion failure.
                            context.Context.MessageStack.Add(Resources.Strings.Error_IncorrectRepositoryVersion, ConvertorMajorVersion);
                            return ConversionResult.OkButNoPojectFound;
                        }
                        //Zde se načte, zda konverze proběhla úspěšně - nastaví se jako úspěšná pokud nejsou nějaké nesrovnalosti
                        if (result[xmlAttSuccess] != null)
                        {
                            // If the file holds several ConversionResult elements, the last
                            // success attribute read wins.
                            conversionSuccess = String.Compare(result[xmlAttSuccess], "True", true) == 0;
                        }
                    }

                    if (result.Name.Equals(xmlElemConversionMessage))
                    {
                        string msg = result.ReadString();
                        if (msg != null && msg.Trim().Length > 0)
                        {
                            EmitMessage(ConvertorMessageLevel.Info, msg);
                        }
                    }

                    if (result.Name.Equals(xmlElemWarningMessage))
                    {
                        string msgWarning = result.ReadString();
                        if (msgWarning != null && msgWarning.Trim().Length > 0)
                        {
                            EmitMessage(ConvertorMessageLevel.Info, msgWarning);
                        }
                    }

                    //Načítání názvů konvertovaných projektů v externím konvertoru
                    if (result.Name.Equals(xmlElemProject))
                    {
                        string projectName = result.ReadString();
                        if (projectName != null)
                        {
                            projects.Add(projectName);
                        }
                    }
                }

                // Project names are resolved only after the whole file has been read, and only
                // when the tool reported success.
                if (conversionSuccess)
                {
                    //jsme v IS4, projekt js uložen v REF4 - je v něm tedy nastaven příznak ConvertProject na true, ale protože rootCatalog má ExternalPath nastavené na NULL, tak nekonvertujeme
                    //je potřeba tedy nastavit true zde, aby se nezobrazil další dotaz
                    bool trusted = false;

                    foreach (String projectName in projects)
                    {
                        IProject selectedProject = context.COS.Projects[projectName];
                        // A single unknown project name makes the whole step fail, even if other
                        // names matched.
                        if (selectedProject == null)
                        {
                            EmitMessage(ConvertorMessageLevel.Warning, Resources.Strings.Warning_UnknownProjectName);
                            return ConversionResult.Error;
                        }

                        // The trusted flag never changes, so the second argument is always true.
                        ProjectConversionInfo info = new ProjectConversionInfo(selectedProject, !trusted);

                        // Because && binds tighter than ||, a project is kept if it is marked for
                        // conversion and has compatible catalogs, or if it has at least one report
                        // catalog.
                        if (info.ConvertProject && info.HasCompatibleCatalogs || info.ReportCatalogs != null && info.ReportCatalogs.Count > 0)
                        {
                            context.Projects.Add(info);
                        }
                    }

                    // A successful run that yields no qualifying project is still treated as an
                    // error.
                    if (context.Projects.Count < 1)
                    {
                        EmitMessage(ConvertorMessageLevel.Warning, Resources.Strings.Warning_NoProjectToConvert);
                        return ConversionResult.Error;
                    }
                }
            }
            catch
            {
                // Any read or parse failure ends as Error. The finally block closes the reader,
                // including on the early Cancel and OkButNoPojectFound returns.
                conversionSuccess = false;
            }
            finally
            {
                result.Close();
            }

            if (!conversionSuccess)
                return ConversionResult.Error;

            //Uspesny result tady zatim nebudu komunikovat - konvertor v IS6 zavola InfoDialog - ten zobrazi uzivateli vsechny chybove/uspesne zpravy
            return ConversionResult.Ok;
        }
    }
}
