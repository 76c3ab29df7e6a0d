/*
 * Wraps one enumerator of property names and renders those names as a separated list in MDX. Both
 * enumeration paths call Reset on the shared enumerator first, so each pass starts again at the
 * first name. Two passes running at the same time would move each other's position. GenerateMDX
 * uses the volatile path, which yields one reused Property object renamed for each name.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Lists
{
    using System.Collections;
    using System.Collections.Generic;

    using EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Atoms;
    using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

    internal class Properties : IProperties
    {
        
        private readonly IEnumerator<string> _membersEnumerator;

        internal Properties()
        {
            // An empty list's enumerator yields no properties, so the list renders empty.
            _membersEnumerator = new List<string>().GetEnumerator();
        }

        internal Properties(IEnumerator<string> membersEnumerator)
        {
            _membersEnumerator = membersEnumerator;
        }

        internal Properties(IList<string> items)
        {
            _membersEnumerator = items.GetEnumerator();
        }

        public void GenerateMDX(MdxCommand command)
        {
            SeparatedListResultHelper.GenerateSeparatedList(command, GetVolatileMemberEnumerator());
        }

        public IEnumerator<IProperty> GetVolatileMemberEnumerator()
        {
            _membersEnumerator.Reset();
            IPropertyVolatile property = Property.CreateVolatileProperty();
            while (_membersEnumerator.MoveNext())
            {
                // The same object is yielded every time, so a caller must use it before advancing.
                // Collecting the yielded items would leave every one of them showing the last
                // name.
                property.MemberName = _membersEnumerator.Current;
                yield return property;
            }
        }

        public IEnumerator<IProperty> GetEnumerator()
        {
            _membersEnumerator.Reset();
            while (_membersEnumerator.MoveNext())
            {
                yield return new Property(_membersEnumerator.Current);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

    }
}
