/*
 * Parse checks a whole command line against one regular expression: a leading token followed by
 * dash- or slash-prefixed parameters. Each captured parameter is matched again to split its name
 * from its value. The name's case is adjusted to the matching allowed key, surrounding quotes are
 * removed from the value, and the pair is checked against allowedParams. On any mismatch or
 * exception, Parse returns false with a null dictionary.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace EltaNor
{
    class CommandLineParser
    {

        public static bool Parse(string commandLine, Dictionary<string, bool> allowedParams, out Dictionary<string, string> cmdParams)
        {
            // The leading token is either a double-quoted string or a run of non-whitespace
            // characters.
            const string quotedValueExpr = @"(""[^""]+""|\S+)";
            const string paramNameWithoutDash = @"[^\s-/:=]+";
            // An unquoted value cannot contain a dash, slash or quote, so those characters need
            // single or double quotes.
            const string valueExpr = @"([^-/""']+|""[^""]*""|'[^']*')";
            // A parameter starts with one or two dashes or a slash, and may separate its value
            // with a colon, an equals sign or whitespace.
            const string paramExpr = @"(-{1,2}|/)(?<param>" + paramNameWithoutDash + @")((:|\s*=)?\s*(?<value>" + valueExpr + @"))?";
            Regex cmdRegEx = new Regex(quotedValueExpr + @"\s*((?<fullParam>" + paramExpr + @")\s*)*\s*", RegexOptions.IgnoreCase);
            Regex paramRegEx = new Regex(paramExpr, RegexOptions.IgnoreCase);
            string paramName, paramValue;
            bool ok;
            bool allowedParamsFlag;

            cmdParams = null;
            try
            {
                Match commandLineMatch = cmdRegEx.Match(commandLine);
                // Requiring the match to span the whole input rejects any trailing text that is
                // not a well-formed parameter.
                if (commandLineMatch.Success && commandLineMatch.Length == commandLine.Length)
                {
                    cmdParams = new Dictionary<string, string>();
                    foreach (Capture fullParamCapture in commandLineMatch.Groups["fullParam"].Captures)
                    {
                        Match paramMatch = paramRegEx.Match(fullParamCapture.Value);
                        if (paramMatch.Success && paramMatch.Groups["param"].Success)
                        {
                            paramName = paramMatch.Groups["param"].Value;
                            if (paramMatch.Groups["value"].Success)
                            {
                                // Trimming removes the trailing whitespace that the unquoted
                                // alternative captures, so a value of only whitespace becomes
                                // null.
                                paramValue = paramMatch.Groups["value"].Value.Trim();
                                if (paramValue.Length == 0)
                                    paramValue = null;
                            }
                            else
                                paramValue = null;

                            //// Adjust parameter name case to allowed parameter case
                            foreach (string allowedParamName in allowedParams.Keys)
                            {
                                // The comparison ignores case, and the first allowed key that
                                // matches wins.
                                if (string.Compare(paramName, allowedParamName, true) == 0)
                                {
                                    paramName = allowedParamName;
                                    break;
                                }
                            }

                            //// Verify parameter name and parameter value
                            ok = allowedParams.TryGetValue(paramName, out allowedParamsFlag);
                            // Removes the enclosing quotes, so "\"a b\"" becomes "a b".
                            if (paramValue != null && paramValue.Length > 2)
                                if ((paramValue.StartsWith("\"") && paramValue.EndsWith("\"")) || (paramValue.StartsWith("'") && paramValue.EndsWith("'"))) 
                                    paramValue = paramValue.Substring(1, paramValue.Length - 2);
                            if (paramValue != null && paramValue.Length < 1)
                            {
                                paramValue = null;
                            }
                            // A true flag means a value is required and a false flag means a value
                            // is forbidden. For example, with {"out", true}, "-out x" passes but
                            // "-out" fails.
                            if (!ok || (!allowedParamsFlag && paramValue != null) || (allowedParamsFlag && paramValue == null))
                            {
                                cmdParams = null;
                                return false;
                            }

                            // Adding a repeated name throws, and the catch below turns that into
                            // false.
                            cmdParams.Add(paramName, paramValue);
                        }
                    }

                    // A line with no parameters still returns true, but with a null dictionary.
                    if (cmdParams.Count == 0)
                        cmdParams = null;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {

                // This also covers a null commandLine, because Regex.Match throws on null input.
                cmdParams = null;
                return false;
            }
            return true;
        }
    }
}
