using System;
using System.Collections.Generic;

namespace Ixritra.PM.Olap
{
    /// <summary>
    /// Provides the delegate functions for finding a cube in a list of cubes using 
    /// FindIndex method of the List class
    /// </summary>
    class CubeInfoSearcher
    {
        private string _cubeName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="cubeName">Name of the cube to be searched</param>
        public CubeInfoSearcher(string cubeName)
        {
            _cubeName = cubeName;
        }

        /// <summary>
        /// A function which is used as the delegtae for finding The cube based on name
        /// This function is a implementation of Match(T) class for a cubeInfo class
        /// </summary>
        /// <param name="cubeInfo">Name of the CubeInfo to be compared</param>
        /// <returns></returns>
        public bool FindCubeName(CubeInfo cubeInfo)
        {
            // do the comparision in ignore case
            if (String.Compare(cubeInfo.Name, _cubeName, StringComparison.OrdinalIgnoreCase) == 0)
                return true;
            else
                return false;
        }
    }
}
