/*
 * Holds a set of levels together with one member property, storing the references passed to the
 * constructor and exposing them through read-only getters.
 */
namespace EltaNor.DatabaseObjectModel.Olap.MetadataCache
{
	internal class HierarchyProperty : IHierarchyProperty
	{
		public HierarchyProperty(ILevels levels, IMemberProperty property)
		{
			m_levels = levels;
			m_property = property;
		}

		public IMemberProperty Property { get { return m_property; } }
		public ILevels Levels { get { return m_levels; } }

		ILevels m_levels;
		IMemberProperty m_property;

	}
}
