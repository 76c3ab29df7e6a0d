/*
 * Plain holder for a database name and description, both starting empty rather than null.
 */
using System;
using Ixritra.PM.Olap.Constants;

namespace Ixritra.PM.Olap
{
    public class DatabaseData
    {
        public String Name = string.Empty;
        public string Description = string.Empty;
    }
}
