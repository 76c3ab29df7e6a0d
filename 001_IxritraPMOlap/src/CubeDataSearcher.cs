using System;
using System.Collections.Generic;
using Ixritra.PM.Olap;


namespace Ixritra.PM.Olap
{
    /// <summary>
    /// This class is used to search a List<CubeData> for a cube with the specified name
    /// </summary>
    public class CubeDataSearcher
    {
        private string _cubeName;

        public CubeDataSearcher(string cubeName)
        {
            _cubeName = cubeName;
        }
        /// <summary>
        /// Match predicate for searching a List&lt;CubeData&gt;. Names are compared ordinally and
        /// ignoring case, so "Sales" matches "SALES".
        /// </summary>
        public bool FindCubeName(CubeData cubeData)
        {
            if (string.Compare(cubeData.Name, _cubeName, StringComparison.OrdinalIgnoreCase) == 0)
                return true;

            return false;
        }
    }
}
