/*
 * Gives one farm's view of a ServiceInstances collection that is shared across farms. Reads and
 * removals only see instances whose Farm has the same Id as this farm, and Add tags new instances
 * with it. Save persists the whole shared collection, not only this farm's part.
 */
namespace ZalneZa.Common.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ZalneZa.Common.Validation;

    public sealed class FarmService
    {
        private Farm _farm;
        private ServiceInstances _instances;

        internal FarmService(Farm farm, ServiceInstances instances)
        {
            ArgumentValidator.IsNotNull("farm", farm);
            ArgumentValidator.IsNotNull("instances", instances);

            _farm = farm;
            _instances = instances;
        }

        public ApplicationDescriptor Type
        {
            get { return _instances.Type; }
        }

        public IEnumerable<ServiceInstance> Instances
        {
            // Filtered lazily, so each enumeration reflects the collection's current contents.
            get { return _instances.Where(i => i.Farm != null && i.Farm.Id == _farm.Id); }
        }

        public String LocationPath
        {
            get { return _instances.LocationPath; }
        }

        public ServiceInstance this[Int32 identity]
        {
            get
            {
                var item = _instances[identity];
                // An instance that belongs to another farm, or to none, is reported as missing.
                if (item == null || item.Farm == null || item.Farm.Id != _farm.Id)
                {
                    return null;
                }
                return item;
            }
        }

        public ServiceInstance this[ObjectId id]
        {
            get
            {
                var instance = _instances[id];
                if (instance == null || instance.Farm == null || instance.Farm.Id != _farm.Id)
                {
                    return null;
                }
                return instance;
            }
        }

        public ServiceInstance Add()
        {
            // The new instance comes from the shared collection and is then assigned to this farm.
            var added = _instances.Add();
            added.Farm = _farm;
            return added;
        }

        public void Remove(Int32 identity)
        {
            var removed = _instances[identity];
            // Instances of other farms are left untouched.
            if (removed != null && removed.Farm != null && removed.Farm.Id == _farm.Id)
            {
                _instances.Remove(identity);
            }
        }

        public void RemoveAll(Boolean removeInvalidEntries)
        {
            // Also removes instances with no farm, but only when removeInvalidEntries is set.
            var toRemove = _instances.Where(i => (i.Farm == null && removeInvalidEntries) || (i.Farm != null && i.Farm.Id == _farm.Id)).ToList();
            // The ToList above snapshots the matches, so removing them does not change the
            // collection while it is being enumerated.
            foreach (var instance in toRemove)
            {
                _instances.Remove(instance.Identity);
            }
        }

        public void Save()
        {
            // Saves every instance in the shared collection, including those of other farms.
            _instances.Save();
        }
    }
}
