/*
 * Keeps the machine's farm list in memory and reads it from, or writes it to, a fixed XML file.
 * Load sets the file path and fills the list; Save validates every farm and writes the list back,
 * so Load must run before Save. Farms are added and removed by ObjectId. Services lists installed
 * manager and worker services and is read lazily, independent of the file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Xml;

namespace ZalneZa.Common.Services
{
    /// <summary>
    /// The farms this machine belongs to, kept in one farm configuration file under the common
    /// application data folder, and the service instances installed on this machine.
    /// </summary>
    public sealed class Farms : IEnumerable<Farm>
    {
        /// <summary>
        /// Load rejects a file whose version is higher than this; Save writes this version.
        /// </summary>
        private const int Version = 1;
        private const string NodeRoot = "FarmConfiguration";
        private const string NodeFarms = "Farms";

        private readonly List<Farm> _farms = new List<Farm>();
        private List<ServiceInstances> _services;
        private string _file;

        public int Count
        {
            get { return _farms.Count; }
        }

        /// <summary>
        /// Returns null when no farm has the id.
        /// </summary>
        public Farm this[ObjectId id]
        {
            // Returns the first match, since Add does not reject duplicate ids.
            get { return _farms.FirstOrDefault(f => f.Id == id); }
        }

        public Farm Add(ObjectId id)
        {
            // Only null is rejected; an id already in the list is added again.
            ArgumentValidator.IsNotNull("id", id);

            var farm = new Farm(this, id);
            _farms.Add(farm);
            return farm;
        }

        public void Remove(ObjectId id)
        {
            // Removes every farm with the id, and does nothing when none matches.
            _farms.RemoveAll(f => f.Id == id);
        }

        /// <summary>
        /// The service instances of every service installed on this machine, whatever farm they
        /// belong to; read once, on first use.
        /// </summary>
        internal IEnumerable<ServiceInstances> Services
        {
            get
            {
                // Read once and cached, so services installed later are not seen. Entries whose
                // Load returns false are left out.
                if (_services == null)
                {
                    _services = new List<ServiceInstances>();
                    foreach (var service in Applications.All.Where(a => a.Type == ApplicationType.Manager || a.Type == ApplicationType.Worker))
                    {
                        var instances = new ServiceInstances(this, null);
                        if (instances.Load(service))
                            _services.Add(instances);
                    }
                }
                return _services;
            }
        }

        internal void Load()
        {
            // Save writes to this path, so it relies on Load having set it.
            _file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Dorveren", "BI", "Farms.config");
            // Cleared before the existence check, so a missing file leaves the list empty.
            _farms.Clear();
            if (!File.Exists(_file))
                throw new FrameworkConfigurationException(GetType(), "Farm configuration file not found at '{0}'", _file);

            try
            {
                var loader = new XmlLoader(File.ReadAllText(_file), true);
                // Needs a supported version, the root element and a Farms element, otherwise the
                // file counts as badly formatted.
                if (loader.CustomVersion > Version || !loader.IsAtNode(NodeRoot) || !loader.SelectElement(NodeFarms))
                    throw new FrameworkConfigurationException(GetType(), "Farm configuration file '{0}' has wrong format.", _file);

                // Each child element becomes one farm. If Load or Validate throws, loading stops
                // and the farms already added stay in the list.
                loader.ForEachChildElement(() =>
                {
                    var farm = new Farm(this, ObjectId.Empty);
                    farm.Load(loader, _file);
                    farm.Validate();
                    _farms.Add(farm);
                });
                loader.UnselectElement();
            }
            catch (FrameworkConfigurationException)
            {
                // Configuration errors pass through unchanged; any other error is wrapped with the
                // file name below.
                throw;
            }
            catch (Exception ex)
            {
                throw new FrameworkConfigurationException(GetType(), ex, "Cannot read farm configuration file '{0}'.", _file);
            }
        }

        internal void Save()
        {
            // Every farm is validated before any XML is built, so an invalid farm stops the save
            // before the file is touched.
            foreach (var farm in _farms)
                farm.Validate();

            var builder = new XmlBuilder(NodeRoot, Version);
            builder.BeginElement(NodeFarms);
            foreach (var farm in _farms)
                farm.Save(builder);
            builder.EndElement();

            // Creates the folder if it is missing, so a first save still works.
            Directory.CreateDirectory(Path.GetDirectoryName(_file));
            File.WriteAllText(_file, builder.Result);
        }

        public IEnumerator<Farm> GetEnumerator()
        {
            return _farms.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
