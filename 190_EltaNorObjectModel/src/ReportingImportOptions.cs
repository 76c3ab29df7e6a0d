/*
 * Holds import settings, including lists of global and report variable names to skip. Names are
 * matched without regard to case, because they are stored and compared upper-cased.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EltaNor.Common;
using QuateTo.ObjectModel;

namespace EltaNor.ObjectModel
{
    public sealed class ReportingImportOptions: EltaNor.Common.ImportOptions 
    {
        private List<string> _globalVars;
        private List<string> _reportVars;

        #region Public methods
        public IContentPackage ContentPackage { get; set; }


        public void IgnoreGlobalVariable(string uniqueName)
        {
            // Each list is created on first use, so an options object with nothing ignored keeps
            // it null.
            if (_globalVars == null)
            {
                _globalVars = new List<string>();
            }

            // Upper-casing before the duplicate check makes "myVar" and "MYVAR" one entry, and a
            // null name throws here.
            uniqueName = uniqueName.ToUpper();
            if (!_globalVars.Contains(uniqueName))
            {
                _globalVars.Add(uniqueName);
            }
        }

        public void IgnoreReportVariable(string uniqueName)
        {
            if (_reportVars == null)
            {
                _reportVars = new List<string>();
            }

            uniqueName = uniqueName.ToUpper();
            if (!_reportVars.Contains(uniqueName))
            {
                _reportVars.Add(uniqueName);
            }
        }

        public bool IsGlobalVariableIgnored(string uniqueName)
        {
            // A list that was never created means no name was ignored, so the answer is false.
            if (_globalVars == null)
            {
                return false;
            }
            return _globalVars.Contains(uniqueName.ToUpper());
        }

        public bool IsReportVariableIgnored(string uniqueName)
        {
            if (_reportVars == null)
            {
                return false;
            }

            return _reportVars.Contains(uniqueName.ToUpper());
        }

        #endregion
    }
}
