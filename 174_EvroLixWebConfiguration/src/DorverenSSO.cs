/*
 * Prepares a web server for CAS single sign-on by working through a series of steps. It trusts the
 * CAS server's self-signed root certificate by making one HTTPS request to it. It writes CAS and
 * proxy-ticket settings under a machine registry key. It switches a CasIsapiSecurity.txt file on
 * or off by renaming it, and copies the CASIsapi filter DLL and its config into the IIS working
 * folder. Each step reads its inputs from the shared SettingsBag and reports progress through
 * SendMessage. The two static URL builders produce the https addresses the other steps use, and
 * the CAS URL's trailing /login is stripped again when it is written to the registry.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.IO;
using EvroLix.WebConfiguration.Configuration;
using Microsoft.Win32;


namespace EvroLix.WebConfiguration
{
    public class DorverenSSO
    {
        public const string RegistryPath_SolviTixCas = @"SOFTWARE\Dorveren\PM\CAS";

        /// <summary>
        /// Swaps the process-wide certificate policy for the duration of one request. The finally
        /// block puts the saved policy back even when GetResponse throws. Any other HTTPS request
        /// the process makes in the meantime also passes through this policy.
        /// </summary>
        public static void ImportCasSSLCertificate(SettingsBag settingsBag,
            string url)
        {
            ICertificatePolicy previousPolicy = ServicePointManager.CertificatePolicy;
            ICertificatePolicy policy = new MyCertificatePolicy(settingsBag);
            ServicePointManager.CertificatePolicy = policy;

            try
            {
                HttpWebRequest req = WebRequest.Create(url) as HttpWebRequest;
                // When the policy returns false, the request fails and GetResponse throws. The two
                // messages below are therefore sent only when the certificate check passed, for
                // example on a later call after the root was imported.
                using (HttpWebResponse res = req.GetResponse() as HttpWebResponse)
                {
                    using (Stream rs = res.GetResponseStream())
                    {
                        using (StreamReader sr = new StreamReader(rs))
                        {
                            sr.ReadToEnd();
                            settingsBag.SendMessage(Messages.GetMsg_DorverenSSO_ContactedCasURL(url));
                            settingsBag.SendMessage(Messages.GetMsg_DorverenSSO_TrustEstablished(settingsBag));
                        }
                    }
                }
            }
            finally
            {
                ServicePointManager.CertificatePolicy = previousPolicy;
            }
        }

        private class MyCertificatePolicy : ICertificatePolicy
        {
            SettingsBag m_refSettingsBag;
            /// <summary>
            /// The hex literal is larger than int.MaxValue, so it is a uint. The unchecked cast
            /// reinterprets its bits as the negative int that certificateProblem carries.
            /// </summary>
            private const int CertEUntrustedRoot = unchecked((int)0x800B0109);

            public MyCertificatePolicy(SettingsBag settingsBag)
            {
                m_refSettingsBag = settingsBag;
            }

            public bool CheckValidationResult(ServicePoint srvPoint,
                X509Certificate certificate, WebRequest request,
                int certificateProblem)
            {
                // Only this one problem code triggers an import; any other nonzero code is
                // rejected without touching the store.
                if (certificateProblem == CertEUntrustedRoot)
                {
                    // Re-created as X509Certificate2 because the base type has no NotBefore or
                    // NotAfter properties.
                    byte[] arrBytes = certificate.Export(X509ContentType.Cert);
                    X509Certificate2 cert = new X509Certificate2(arrBytes);
                    DateTime now = DateTime.Now;
                    // Imports only a self-issued certificate (subject text equal to issuer text)
                    // that lies inside its validity window. NotBefore and NotAfter are local
                    // times, which matches DateTime.Now.
                    if (cert.Subject == cert.Issuer && now >= cert.NotBefore && now <= cert.NotAfter)
                    {
                        X509Store x509Store = new X509Store(StoreName.Root,
                            StoreLocation.LocalMachine);
                        x509Store.Open(OpenFlags.MaxAllowed);
                        // Adding to the LocalMachine Root store needs administrator rights;
                        // without them this call throws inside the callback.
                        x509Store.Add(cert);
                        x509Store.Close();
                        m_refSettingsBag.SendMessage(
                            Messages.GetMsg_DorverenSSO_CertificateImport(cert.Issuer));
                    }
                }
                // Returns false for every nonzero code, including the untrusted-root case just
                // imported, so the request that triggered the import still fails.
                return certificateProblem == 0;
            }
        }

        /// <summary>
        /// Opens the HKLM key, creating it if missing, and overwrites its four values. The message
        /// shows the secret as asterisks so it is never echoed.
        /// </summary>
        public static void SetSolviTixCasRegistrySettings(SettingsBag settingsBag)
        {
            RegistryKey key = Registry.LocalMachine.CreateSubKey(RegistryPath_SolviTixCas);
            string sPtrUrl = DorverenSSO.GetPtrUrl(settingsBag.PtrServerName,
                settingsBag.PtrServerPort.ToString(), settingsBag.PtrApplicationName);
            string sCasUrlToRegistry = settingsBag.CasUrl.Replace("/login", "");
            key.SetValue("ApplicationURL", sCasUrlToRegistry);
            key.SetValue("PGTCallback", sPtrUrl);
            key.SetValue("PGTCookieName", settingsBag.PGTCookieName);
            key.SetValue("PGTSecret", settingsBag.PGTSecret);
            settingsBag.SendMessage(Messages.GetMsg_DorverenSSO_RegistrySettings(sCasUrlToRegistry, sPtrUrl, 
                settingsBag.PGTCookieName, "********"));
        }

        /// <summary>
        /// There are three outcomes. An existing CasIsapiSecurity.txt is left alone; otherwise
        /// Disable_CasIsapiSecurity.txt is renamed back with its contents kept; otherwise an empty
        /// file is created. A second call only reports that the file exists.
        /// </summary>
        public static void EnableCasIsapiSecurityFile(SettingsBag settingsBag)
        {
            String sNewFile = null;
            String sDisabledFile = null;
            sNewFile = Path.Combine(settingsBag.PhysicalPath, "CasIsapiSecurity.txt");
            sDisabledFile = Path.Combine(settingsBag.PhysicalPath, "Disable_CasIsapiSecurity.txt");

            if (File.Exists(sNewFile))
            {
                settingsBag.SendMessage(Messages.GetMsg_DorverenSSO_SecurityFileAlreadyExists());
                return;
            }
            if (File.Exists(sDisabledFile))
            {
                FileInfo fi = new FileInfo(sDisabledFile);
                fi.MoveTo(sNewFile);
                settingsBag.SendMessage(Messages.GetMsg_DorverenSSO_SecurityFileCreated());
                return;
            }
            // File.Create returns an open stream; closing it at once leaves a zero-length file and
            // releases the handle.
            FileStream fsNewFile = File.Create(sNewFile);
            fsNewFile.Close();
            settingsBag.SendMessage(Messages.GetMsg_DorverenSSO_SecurityFileCreated());
        }

        /// <summary>
        /// Does the reverse of EnableCasIsapiSecurityFile, but takes the folder directly and sends
        /// no messages. It does nothing if the enabled file is absent, and MoveTo throws if
        /// Disable_CasIsapiSecurity.txt already exists.
        /// </summary>
        public static void DisableCasIsapiSecurityFile(String aswsRootFolder)
        {
            String sNewFile = null;
            String sDisabledFile = null;
            sNewFile = Path.Combine(aswsRootFolder, "CasIsapiSecurity.txt");
            sDisabledFile = Path.Combine(aswsRootFolder, "Disable_CasIsapiSecurity.txt");
            if (!File.Exists(sNewFile))
            {
                return;
            }
            FileInfo fi = new FileInfo(sNewFile);
            fi.MoveTo(sDisabledFile);
        }

        /// <summary>
        /// Copies rather than moves: the source files stay in place, and existing destination files
        /// are kept, not overwritten. Returns the destination DLL path.
        /// </summary>
        public static string MoveFilterDllAndConfigToIIS(SettingsBag settingsBag)
        {
            string sFileName = null;
            string sCasIsapiPath = settingsBag.CasFilterPath;
            // The paths come from a case-sensitive text replacement, so C:\cas\CASIsapi.dll gives
            // C:\cas\CASIsapi.config and the folder C:\cas\. A name cased any other way is left
            // unchanged.
            string sCasIsapiConfig = sCasIsapiPath.Replace("CASIsapi.dll",
                "CASIsapi.config");
            string sCasIsapiFolder = sCasIsapiPath.Replace("CASIsapi.dll", "");
            
            // Every branch resolves the folder through the same call.
            if(IISConfiguration.IIsVersion == IIsVersions.IIs6) {
                sFileName = (IIS6Application.GetIIs6WorkingFolder());
            } else if (IISConfiguration.IIsVersion == IIsVersions.IIs7) {
                sFileName = IIS6Application.GetIIs6WorkingFolder();
            } else {
                sFileName = IIS6Application.GetIIs6WorkingFolder();
            }

            string sIisIsapiPath = Path.Combine(sFileName, "CasIsapi.dll");
            string sIisIsapiConfig = Path.Combine(sFileName, "CasIsapi.config");

            if (! File.Exists(sIisIsapiPath))
                File.Copy(sCasIsapiPath, sIisIsapiPath);
            
            if (! File.Exists(sIisIsapiConfig))
                File.Copy(sCasIsapiConfig, sIisIsapiConfig);
            
            settingsBag.SendMessage(Messages.GetMsg_DorverenSSO_MovedFilterAndConfigFiles(sCasIsapiFolder, 
                sFileName));
            return sIisIsapiPath;
        }

        public static string GetCasUrl(string casServerName, string casPort, string casApplicationName)
        {
            return string.Format("https://{0}:{1}/{2}/login", casServerName, casPort, casApplicationName);
        }
        public static string GetPtrUrl(string ptrServerName, string ptrPort, string ptrApplicationName)
        {
            return string.Format("https://{0}:{1}/{2}/authentication?command=SaveProxyGrantingTicket", ptrServerName, ptrPort, ptrApplicationName);
        }
    }
}
