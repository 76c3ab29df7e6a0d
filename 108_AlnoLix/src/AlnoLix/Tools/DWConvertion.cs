using System; 

namespace AlnoLix.Tools
{
    /// <summary>
    /// Standard DWConvertion
    /// </summary>
    public class DWConvertion
    {
        private DWConvertion()
        {
        }
    	
        /// <summary>
        /// Converts an object to a string.
        /// Similar to Class.ToString(), but returns null of the object is null or DBNull
        /// </summary>
        /// <param name="Obj">Object value to convert into a string</param>
        /// <returns>String value</returns>
        public static string ToString(object Obj)
        {
            string ret = null;
            // A null argument returns null.
            if (Obj == null)
                return ret;
            if (Obj.GetType() == typeof(string))
            { 
                ret = Obj.ToString();
            }
            else
            {
                // DBNull converts to null, matching database reads where a missing value is DBNull
                // rather than null.
                if(Obj != DBNull.Value)
                    ret = Obj.ToString();
            }
            return ret;
        }

        /// <summary>
        /// Converts an object to a boolean.
        /// </summary>
        /// <param name="Obj">Value to convert</param>
        /// <returns>Converted boolean value</returns> 
        public static bool ToBoolean(object Obj)
        {
            if (Obj != null)
            {
                if (Obj.GetType() == typeof(string))
                {
                    string str = Obj.ToString();
                    // "0" and "1" are handled here because Convert.ToBoolean accepts only
                    // "True"/"False" strings and would throw on digits.
                    if (str == "0") return false;
                    if (str == "1") return true;
                }
            }
            // A null argument reaches Convert.ToBoolean, which returns false.
            return Convert.ToBoolean(Obj);
        }

        /// <summary>
        /// Converts a value into an object.
        /// </summary>
        /// <param name="Obj">Value to convert</param>
        /// <returns>Converted Guid value</returns> 
        public static Guid ToGuid(object Obj)
        {
            if (Obj != null)
            {
                if (Obj.GetType() == typeof(Guid))
                {
                    return (Guid)Obj;
                }
                else if (Obj.GetType() == typeof(string))
                {
                    return new Guid(Obj.ToString()); 
                } 
            }
            // Null or any type other than Guid or string gives Guid.Empty, while a malformed
            // string throws from the Guid constructor.
            return new Guid();
        }

        /// <summary>
        /// Converts a parts version number (xx.xx.xx) into a
        /// string that alligns all parts to 5 chars.
        /// </summary>
        /// <param name="sVersion">Version to align</param>
        /// <param name="parts">Number of parts</param>
        /// <returns>Aligned version</returns>
        public static string AlignVersion(string sVersion, int parts)
        {
            string[] arrVersion = sVersion.Split('.'); 
            int nParts = parts;
            // A part count of zero or below is treated as one part.
            if (nParts <= 0) 
                nParts = 1;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < nParts; i++)
            {
                int nVersion = 0;
                // Missing parts are padded with zeros and extra parts are dropped, e.g. "2.1" with
                // 3 parts gives "00002.00001.00000".
                if(arrVersion.Length > i)
                    nVersion = Convert.ToInt32(arrVersion[i]);
                if (sb.ToString().Length > 0)
                    sb.Append('.');
                // Fixed five-digit parts let versions compare correctly as plain strings.
                sb.Append(nVersion.ToString("D5"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Indicates wheter a string is numeric or not.
        /// </summary>
        /// <param name="numberString">String to check.</param>
        /// <returns>true, if all characters are numeric</returns>
        public static bool IsNumeric(string numberString)
        {
            // An empty string returns true, and char.IsNumber also accepts non-ASCII digits and
            // numeric symbols, so true does not guarantee int.Parse succeeds.
            foreach (char c in numberString.ToCharArray())
            {
                if (!char.IsNumber(c)) return false;
            }
            return true;
        }

        /// <summary>
        /// Check the DataBase version with needed version for the requested updating possibility.
        /// If neededVersion &lt;= scriptVersion it returns TRUE which can be updated by scripts.
        /// </summary>        
        /// <param name="neededVersion">Database version in repository registration.</param>
        /// <param name="scriptVersion">Needed version in scripts.</param>
        /// <returns>true - if the database version in the repository registration is equal or lower than the needed version in script.</returns>
        public static bool CheckDBVersion(string neededVersion, string scriptVersion)
        {
            bool isVersionCorrect = true;

            if (neededVersion.Length == 3)
                neededVersion += ".0.0";

            string[] neededVersionArr = new string[4];
            string[] scriptVersionArr = new string[4];
            neededVersionArr = neededVersion.Split('.');
            scriptVersionArr = scriptVersion.Split('.');

            for (int i = 0; i < 4; i++)
            {
                int scriptPart = i < scriptVersionArr.Length ? int.Parse(scriptVersionArr[i]) : 0;
                int neededPart = i < neededVersionArr.Length ? int.Parse(neededVersionArr[i]) : 0;
                if (scriptPart > neededPart) break;
                if (scriptPart < neededPart) { isVersionCorrect = false; break; }
            }

            return isVersionCorrect;
        }

        /// <summary>
        /// Read the update script version. Returns the version read, if valid.
        /// </summary>
        /// <param name="path">The file to read the version from</param>
        /// <returns>Returns the script version.</returns>
        public static string ReadUpdateScriptVersion(string path)
        {
            string result = null;

            if (!string.IsNullOrEmpty(path) && System.IO.File.Exists(path))
            {
                string line = string.Empty;
                string version = string.Empty;
                int currentLineCount = 0;

                bool isFound = false;

                using (System.IO.StreamReader streamreader = new System.IO.StreamReader(path))
                {
                    while ((line = streamreader.ReadLine()) != null)
                    {
                        // Only the first five lines are examined for the version comment.
                        if (currentLineCount >= 5)
                            break;

                        if (!isFound && line.StartsWith("--"))
                        {
                            version = line.Trim().Replace("--", string.Empty);
                            isFound = true;
                        }
                        currentLineCount++;
                    }
                    streamreader.Close();
                }

                // A file without a "--" line in its first five lines, a missing file or an empty
                // path all give null.
                if (isFound)
                    result = version;
                else
                    result = null;
            }

            return result;
        }
    }
}
