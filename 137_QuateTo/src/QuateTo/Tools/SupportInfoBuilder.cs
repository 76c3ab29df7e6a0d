using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuateTo.Tools
{
    /// <summary>
    /// Builds the support text of the about box from the sections named in InfoModes, in their
    /// order: the environment of the process and the modules loaded into it. The other modes name
    /// sources this builder is not given and add nothing.
    /// </summary>
    public class SupportInfoBuilder
    {
        private readonly List<SupportInfoMode> _infoModes = new List<SupportInfoMode>();

        public List<SupportInfoMode> InfoModes
        {
            get { return _infoModes; }
        }

        public string SupportInfo
        {
            get
            {
                StringBuilder text = new StringBuilder();
                foreach (SupportInfoMode mode in _infoModes)
                {
                    switch (mode)
                    {
                        case SupportInfoMode.Environment:
                            text.AppendLine("Environment:");
                            text.AppendFormat("  Machine: {0}", Environment.MachineName).AppendLine();
                            text.AppendFormat("  User: {0}", Environment.UserName).AppendLine();
                            text.AppendFormat("  Operating system: {0}", Environment.OSVersion).AppendLine();
                            text.AppendFormat("  Runtime: {0}", Environment.Version).AppendLine();
                            break;
                        case SupportInfoMode.LoadedModules:
                            text.AppendLine("Loaded modules:");
                            foreach (var name in AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName()).OrderBy(n => n.Name))
                            {
                                text.AppendFormat("  {0} {1}", name.Name, name.Version).AppendLine();
                            }
                            break;
                    }
                }
                return text.ToString();
            }
        }
    }
}
