/*
 * Describes one provider version: a name, a source folder, a runtime Version, and an inclusive
 * range of database versions From..To in which a null To leaves the range open upward. BelongsTo
 * tests a version against this range; the IDatabaseInterfaceInfo overload first builds a
 * DatabaseVersion from the Version text.
 */
using System;
using System.Linq;
using AlnoLix.Global;
using AlnoLix.Tools.Configuration;
using AlnoLix.ServerAPI.Provider;
using System.Windows.Forms;
using System.Drawing.Design;
using QuateTo.Resources;
using AlnoLix.Resource;
using QuateTo.Controls;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools.Log;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using System.Reflection.Emit;
using QuateTo.Tools;

namespace ZalneZa.Repository.Sso
{
    public class ProviderVersion : ISsoProviderVersion
    {
        internal ProviderVersion(string name, string folder, 
            DatabaseVersion from, DatabaseVersion to, 
            Version runtimeVersion)
        {
            Name = name;
            SourceFolder = folder;
            From = from;
            To = to;
            RuntimeVersion = runtimeVersion;
        }

        public string Name { get; private set; }
        public string SourceFolder { get; private set; }
        public DatabaseVersion From { get; private set; }
        public DatabaseVersion To { get; private set; }

        public Version RuntimeVersion { get; private set; }

        internal bool BelongsTo(DatabaseVersion version)
        {
            // Bounds are inclusive through the DatabaseVersion comparison operators, and a null To
            // accepts every version from From upward.
            return (version >= this.From) &&
                (this.To == null || version <= this.To); 
        }

        internal bool BelongsTo(IDatabaseInterfaceInfo version)
        {
            DatabaseVersion convertedVersion = new DatabaseVersion(version.Version);

            return (convertedVersion >= this.From) &&
                (this.To == null || convertedVersion <= this.To);
        }

        public override string ToString()
        {
            // An open upper bound is shown as "?".
            return string.Format("{0} ({1} - {2})", this.Name, this.From.InterfaceVersion,
                (this.To != null ? this.To.InterfaceVersion : "?")); 
        }
    }
}
