using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Services
{
    /// <summary>
    /// The services of one farm: one FarmService per service installed on this machine, each
    /// showing only the instances that belong to the farm.
    /// </summary>
    public sealed class FarmServices : IEnumerable<FarmService>
    {
        private readonly Farm _farm;
        private readonly List<FarmService> _services = new List<FarmService>();

        internal FarmServices(Farm farm)
        {
            ArgumentValidator.IsNotNull("farm", farm);
            _farm = farm;
        }

        public int Count
        {
            get { return _services.Count; }
        }

        /// <summary>
        /// Returns null when the service is not installed on this machine.
        /// </summary>
        public FarmService this[ApplicationDescriptor service]
        {
            get { return _services.FirstOrDefault(s => s.Type == service); }
        }

        public FarmService this[ApplicationRealm realm, ApplicationType type]
        {
            get { return _services.FirstOrDefault(s => s.Type.Realm == realm && s.Type.Type == type); }
        }

        internal void Load(IEnumerable<ServiceInstances> services)
        {
            _services.Clear();
            _services.AddRange(services.Select(instances => new FarmService(_farm, instances)));
        }

        public IEnumerator<FarmService> GetEnumerator()
        {
            return _services.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
