/*
 * Reads and writes a UI culture setting in the registry and maps a requested language to a culture
 * that has a satellite resource assembly installed. GetInstalledLanguages finds those cultures by
 * scanning the folders beside the English satellite assembly. CheckAndConvertLanguage then matches
 * the request against that list, falling back through parent cultures. Each method swallows
 * exceptions and reports failure as null, an empty list or no write.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using System.Text;

namespace EltaNor.Common
{
    public class UILanguageHelper
    {
        public static string FetchCultureFromRegistry(RegistryKey regroot, string regpath, string valuename)
        {
            string result = null;
            try
            {
                // Returns null when the key or value is missing or any error occurs. A numeric
                // value, such as a DWORD, becomes its digits, which CheckAndConvertLanguage
                // accepts as an LCID.
                using (RegistryKey key = regroot.OpenSubKey(regpath))
                {
                    if (key != null)
                    {
                        object data = key.GetValue(valuename);
                        if (data != null)
                        {
                            result = Convert.ToString(data);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        public static void WriteCultureToRegistry(RegistryKey regroot, string regpath, string valuename, object val)
        {
            try
            {
                // Opens the key writable; a missing key or any error leaves the registry
                // unchanged.
                using (RegistryKey key = regroot.OpenSubKey(regpath, true))
                {
                    if (key != null)
                    {
                        key.SetValue(valuename, val);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public static CultureInfo CheckAndConvertLanguage(Assembly resource_base_asm, string lang)
        {
            if (string.IsNullOrEmpty(lang))
                return null;
            try
            {
                CultureInfo cInfo = null;
                List<int> list = GetInstalledLanguages(resource_base_asm);

                int num;
                // A string of digits is taken as an LCID; anything else is taken as a culture
                // name.
                if (int.TryParse(lang, out num))
                {
                    cInfo = new CultureInfo(num);
                }
                else
                {
                    cInfo = new CultureInfo(lang);
                }
                if (list.Contains(cInfo.LCID))
                {
                    return cInfo;
                }
                // Walks up from specific to neutral cultures, so "de-AT" that is not installed
                // falls back to "de". The loop stops before the invariant culture, which is its
                // own parent.
                while ((cInfo.Parent != null) && (cInfo.Parent != CultureInfo.InvariantCulture))
                {
                    cInfo = cInfo.Parent;
                    if (list.Contains(cInfo.LCID))
                    {
                        return cInfo;
                    }
                }

            }
            catch (Exception)
            {
            }
            return null;
        }

        public static List<int> GetInstalledLanguages(Assembly sourceasm)
        {
            List<int> resultData = new List<int>();
            try
            {
                //EN language module always exists.. hopefully
                Assembly enAsm = sourceasm.GetSatelliteAssembly(new CultureInfo("en"));

                //get also location of other satellite asemblies for english culture..
                string baseName = Path.GetFileNameWithoutExtension(enAsm.Location);
                string ext = Path.GetExtension(enAsm.Location);
                string finaldir = Path.GetDirectoryName(enAsm.Location);
                // Scans every folder under the parent of the English satellite folder, that folder
                // included, for a file with the same name.
                string[] allDirectories = Directory.GetDirectories(finaldir + @"\..");
                for (int i = 0; i < allDirectories.Length; i++)
                {
                    string[] files = Directory.GetFiles(allDirectories[i], baseName + ext);
                    if (files.Length > 0)
                    {
                        //extract CI from this assembly 
                        string dirName = Path.GetFileName(allDirectories[i]);
                        AssemblyName asmName = enAsm.GetName();
                        // Strips decorations from the folder name: the version followed by "_",
                        // "_" plus the lower-case hex public key token, and "v4.0_". A decorated
                        // name thus reduces to the culture name, and a plain name such as "de"
                        // stays as is.
                        dirName = dirName.Replace(asmName.Version.ToString() + "_", "");
                        var keybytes = asmName.GetPublicKeyToken();
                        StringBuilder ib = new StringBuilder();
                        for (int b = 0; b < keybytes.GetLength(0); b++)
                        {
                            ib.Append(string.Format("{0:x2}", keybytes[b]));
                        }
                        dirName = dirName.Replace("_" + ib.ToString(), "");
                        dirName = dirName.Replace("v4.0_", "");

                        //convert this cultureinfo to ID and store still to discovered langugages
                        try
                        {
                            // Folder names that are not culture names throw here and are skipped.
                            CultureInfo ci = new CultureInfo(dirName);
                            resultData.Add(ci.LCID);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // After a failure part way through, the cultures found so far are returned, possibly
            // none.
            return resultData;
        }
    }
}
