using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo
{
   	/// <summary>
	/// Saves all relevant information about the selectedext of a dimension.
	/// </summary>
	[XmlInclude(typeof(ImaginaryHierarchy)), XmlInclude(typeof(Hierarchy))]
	
	public class Dimension
	{
		/// <summary>
		/// Back reference to the owner; it is not serialized and Clone does not set it, so a cloned
		/// dimension has none until it is assigned again.
		/// </summary>
		protected DataspaceFillInfo m_dataspaceFillInfo;
		/// <summary>
		/// Back reference to parent object
		/// </summary>
		internal DataspaceFillInfo DataspaceFillInfo
		{
			get
			{
				return m_dataspaceFillInfo;
			}
			set
			{
				m_dataspaceFillInfo = value;
			}
		}
		
		protected string m_uniqueName;
		/// <summary>
		/// UniqueName of the Dimension.
		/// </summary>
		[XmlAttribute("uniqueName")]
		public string UniqueName
		{
			get
			{
				return m_uniqueName;
			}
			set
			{
				m_uniqueName = value;
			}
		}

		private string _caption = string.Empty;
		/// <summary>
		/// Caption of the Dimension.
		/// </summary>
		[XmlAttribute("caption")]
		public string Caption
		{
			get
			{
				return _caption;
			}
			set
			{
				_caption = value;
			}
		}

		protected List<Hierarchy> m_hierarchies = new List<Hierarchy>();
		/// <summary>
		/// List of allowed hierachies in a dimension.
		/// </summary>
		public List<Hierarchy> Hierarchies
		{
			get
			{
				return m_hierarchies;
			}
			set
			{
				m_hierarchies = value;
			}
		}

        /// <summary>
        /// Initializes the dimension object.
        /// </summary>
        public Dimension() : this(string.Empty)
		{
		}
		
		/// <summary>
		/// Initializes the dimension object.
		/// </summary>
		/// <param name="mUniqueName">The unque name.</param>
		public Dimension(string mUniqueName)
		{
			m_uniqueName = mUniqueName;
		}

		/// <summary>
		/// Adds a hierarchy to the dimensions hierarchy list.
		/// </summary>
		/// <param name="hierarchy">The hierachy to add.</param>
		public virtual void AddHierarchy(Hierarchy hierarchy)
		{
			// Prevents duplicates in the list but always rebinds the hierarchy's owner, even when
			// it was already present.
			if (!m_hierarchies.Contains(hierarchy))
			{
				m_hierarchies.Add(hierarchy);
			}
			hierarchy.Dimension = this;
		}
		
		/// <summary>
		/// Add a selected element to the selected elements of the hierarchy of the dimension.
		/// </summary>
		/// <param name="hierarchyUniqeName">The unique name of the hierarchy.</param>
		/// <param name="element">The element to add to the hierarchy.</param>
		public Hierarchy AddHierarchyElement(ElementDefinition hierarchyUniqeName, ElementDefinition element)
		{
			Hierarchy hierarchy = GetOrCreateHierarchy(hierarchyUniqeName);
			hierarchy.AddPreselectedElement(element);
			// The first element added becomes the current one; later additions leave an existing
			// current element in place.
			if (hierarchy.CurrentElement == null)
			{
				hierarchy.CurrentElement = element;
			}
			return hierarchy;
		}

		/// <summary>
		/// Returns the unique name of the dimension.
		/// </summary>
		public override string ToString()
		{
			return m_uniqueName;
		}

		/// <summary>
		/// Get the desired hierarchy with hierarchy unique name provided.
		/// </summary>
		/// <param name="hierarchyUniqeName">Unique name of the hierarchy within the dimension.</param>
		internal Hierarchy GetHierarchy(ElementDefinition hierarchyUniqeName)
		{
			foreach (Hierarchy hierarchy in m_hierarchies)
			{
				// Matches with the == operator on ElementDefinition, so lookups depend on how that
				// type defines equality.
				if (hierarchy.UniqueName == hierarchyUniqeName)
				{
					return hierarchy;
				}
			}
			return null;
		}

		/// <summary>
		/// Get he desired hierarchy with the unique name provided and create a new one in case it does not exist.
		/// </summary>
		/// <param name="hierarchyUniqeName">Unique name of the hierarchy within the dimension.</param>
		internal Hierarchy GetOrCreateHierarchy(ElementDefinition hierarchyUniqeName)
		{
			Hierarchy ret = GetHierarchy(hierarchyUniqeName);

			if (ret != null)
			{
				return ret;
			}

			ret = new Hierarchy(hierarchyUniqeName);
			// A newly created hierarchy is added and given its owner here, so callers always get
			// one already attached to this dimension.
			m_hierarchies.Add(ret);
			ret.Dimension = this;

			return ret;
		}

		/// <summary>
		/// Removes the hierachy if present within the list of hierachies of th dimension.
		/// </summary>
		/// <param name="hierarchyToRemove">The hierarchy to remove.</param>
		internal void RemoveHierarchy(Hierarchy hierarchyToRemove)
		{
			m_hierarchies.Remove(hierarchyToRemove);

			// Without an owner set, removal only changes the list and never clears the current
			// hierarchy or prunes the dimension.
			if (m_dataspaceFillInfo != null)
			{
				if (m_dataspaceFillInfo.CurrentHierarchy == hierarchyToRemove)
				{
					m_dataspaceFillInfo.CurrentHierarchy = null;
				}
				// Runs after removal so the owner sees the shortened list and can drop this
				// dimension once it has no hierarchies left.
				m_dataspaceFillInfo.RemoveDimensionIfEmpty(hierarchyToRemove.Dimension);
			}
		}

		/// <summary>
		/// Checks if the hierarchy with the hierarchy unque name provided is already selected.
		/// </summary>
		/// <param name="hierarchyUniqeName">Unique name of the hierarchy within the dimension.</param>
		internal bool ContainsHierarchy(ElementDefinition hierarchyUniqeName)
		{
			foreach (Hierarchy hierarchy in m_hierarchies)
			{
				if (hierarchy.UniqueName == hierarchyUniqeName)
				{
					// currrent is checked
					return true;
				}
			}
			return false;
		}


		/// <remarks>
		/// This procedure is called to clone the <see cref="Dimension" />.
		/// </remarks>
      internal virtual Dimension Clone()
		{
			// A deep copy: every hierarchy is cloned and pointed at the new dimension, so edits to
			// the copy do not touch the original.
			Dimension newDimension = new Dimension(m_uniqueName);
			newDimension._caption = _caption;
			foreach (Hierarchy hierarchy in m_hierarchies)
			{
				Hierarchy newHierarchy = hierarchy.Clone();
				newHierarchy.Dimension = newDimension;
				newDimension.m_hierarchies.Add(newHierarchy);
			}
			return newDimension;
		}
	}
}
