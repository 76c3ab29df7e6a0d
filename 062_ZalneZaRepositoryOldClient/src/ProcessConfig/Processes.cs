using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

using ZalneZa.Common;
using ZalneZa.Common.Xml;
using ZalneZa.Repository.OldClient.Configuration;

namespace ZalneZa.Repository.OldClient.ProcessConfig
{
    /// <summary>
    /// List of processes
    /// </summary>
    public sealed class Processes : IEnumerable<Process>
    {
        /// <summary>
        /// This constant says that all processes should be used that are running on this computer
        /// </summary>
        public const string UseAllProcessesOnComputer = "*";

        private const Int32 Version = 1;
        private const string FileName = "Services.config";

        private List<Process> _processes;
        private List<Process> _defaultProcesses;

        [DllImport("Kernel32.dll")]
        private static extern int GetModuleFileName( IntPtr hModule, System.Text.StringBuilder lpFilename, int nSize);

        /// <summary>
        /// The default list must exist before Load, because Load falls back to it and reconciles
        /// descriptions against it.
        /// </summary>
        internal Processes()
        {
            _processes = new List<Process>();
            CreateDefaultList();
            Load();
        }

        /// <summary>
        /// Number of processes
        /// </summary>
        public int Count
        {
            get
            {
                return _processes.Count;
            }
        }

        /// <summary>
        /// Returns process by its index in the list
        /// </summary>
        /// <param name="index">index</param>
        /// <returns>process at requested index</returns>
        public Process this[int index]
        {
            get
            {
                return _processes[index];
            }
        }

        /// <summary>
        /// Returns process by name or null if not found
        /// </summary>
        /// <param name="name">Name of a process</param>
        /// <returns>Process object or null if not found</returns>
        public Process this[string name]
        {
            get
            {
                // Name lookup ignores case; returns the first match or null.
                return _processes.FirstOrDefault(process => string.Compare(process.Name, name, true) == 0);
            }
        }

        /// <summary>
        /// Adds new process 
        /// </summary>
        /// <param name="name">Name of the process</param>
        /// <returns>Newly added process or null if process exists</returns>
        public Process Add(string name)
        {
            // Duplicate names, compared without case, are rejected by returning null rather than
            // throwing.
            if (this[name] != null) return null;

            Process process = new Process(name, null);
            _processes.Add(process);
            return process;
        }

        /// <summary>
        /// Removes a process from the list
        /// </summary>
        /// <param name="name">Name of the process</param>
        public void Remove(string name)
        {
            Process process = this[name];
            if (process != null) _processes.Remove(process);
        }

        /// <summary>
        /// Clears the list
        /// </summary>
        public void Clear()
        {
            _processes.Clear();
        }

        /// <summary>
        /// Adds default processes
        /// </summary>
        /// <param name="keepCurrent">Keep current processes if items already exists, otherwise set existing to default</param>
        public void AddDefaults(bool keepCurrent)
        {
            if (keepCurrent)
            {
                foreach (Process process in _defaultProcesses)
                {
                    // Only defaults missing by name are appended; existing entries keep their
                    // settings.
                    if (_processes.FirstOrDefault(s => string.Compare(s.Name, process.Name, true) == 0) == null)
                    {
                        _processes.Add(process);
                    }
                }
            }
            else
            {
                // Replaces the whole list with the defaults, dropping any custom processes.
                CreateDefaultConfig();
            }
        }

        /// <summary>
        /// Saves the config
        /// </summary>
        public void Save()
        {
            // Locks on this instance, so concurrent Save calls on one Processes object serialise;
            // all failures, including directory creation, are swallowed and leave the file
            // unchanged.
            lock (this)
            {
                try
                {
                    if (!Directory.Exists(Path.GetDirectoryName(ConfigFile)))
                    {
                        try
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                    XmlBuilder builder = new XmlBuilder("ServicesRoot", Version);
                    builder.AddElement("Version", Version);

                    builder.BeginElement("Services");

                    foreach (Process s in _processes)
                    {
                        s.Save(builder);
                    }

                    builder.EndElement();

                    // Overwrites the whole file in UTF-8 each time.
                    using (StreamWriter writer = new StreamWriter(ConfigFile, false, Encoding.UTF8))
                    {
                        writer.Write(builder.Result);
                    }
                }
                catch (System.Exception)
                {
                }
            }
        }

        /// <summary>
        /// Returns true if current process is a DataWarehouse server process
        /// </summary>
        /// <returns>True if this is a server process</returns>
        public bool IsCurrentProcessServer()
        {
            // A "*" entry marks every process on the computer as a server process.
            if (this[UseAllProcessesOnComputer] != null) return true;

            System.Diagnostics.Process process = System.Diagnostics.Process.GetCurrentProcess();

            return this[process.ProcessName] != null;
        }

        #region IEnumerable<Process> Members

        /// <summary>
        /// Enumerator of a collection
        /// </summary>
        /// <returns>Next process in the collection</returns>
        public IEnumerator<Process> GetEnumerator()
        {
            return _processes.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        #region Utilities

        private string ConfigFile
        {
            get
            {
                return ConfigFileManager.MachineDataPath + Path.DirectorySeparatorChar + FileName;
            }
        }

        private void Load()
        {
            // With no config file the defaults are written out at once, so the file exists after
            // first use.
            if (!File.Exists(ConfigFile))
            {
                CreateDefaultConfig();
                Save();
                return;
            }

            using (StreamReader reader = new StreamReader(ConfigFile))
            {
                XmlLoader loader = new XmlLoader(reader.ReadToEnd());
                
                if(loader.SelectElement("Services"))
                {
                    // Each child element under Services becomes one Process, appended after any
                    // already in the list.
                    loader.ForEachChildElement(()=>
                                                    {
                                                        Process process = new Process();
                                                        process.Load(loader);
                                                        _processes.Add(process);
                                                    });
                    loader.UnselectElement();
                }
            }

            // Check default processes
            bool changed = false;
            foreach (Process process in _processes)
            {
                // Descriptions of entries that match a default by name are reset to the default's
                // text, and the file is saved again only when something changed.
                Process defaultProcess = _defaultProcesses.FirstOrDefault(p => string.Compare(p.Name, process.Name, true) == 0);
                if (defaultProcess != null && process.Description != defaultProcess.Description)
                {
                    changed = true;
                    process.Description = defaultProcess.Description;
                }
            }
            if (changed) Save();
        }

        private void CreateDefaultList()
        {
            if (_defaultProcesses == null)
            {
                _defaultProcesses = new List<Process>();

                // Only applications of type Service contribute, one entry per process name, with
                // the application name as description.
                foreach (ApplicationDescriptor ad in Applications.All)
                {
                    if (ad.Type == ApplicationType.Service)
                    {
                        foreach (string processName in ad.ProcessNames)
                        {
                            _defaultProcesses.Add(new Process(processName, ad.Name));
                        }
                    }
                }
            }
        }

        private void CreateDefaultConfig()
        {
            // The default Process objects themselves are added, not copies, so edits to a listed
            // default also change the default list.
            _processes.Clear();

            foreach (Process process in _defaultProcesses)
            {
                _processes.Add(process);
            }
        }

        #endregion
    }
}
