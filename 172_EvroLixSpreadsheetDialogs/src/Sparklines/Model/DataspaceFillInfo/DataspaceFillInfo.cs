/*
 * Describes where sparkline data comes from: a database alias, a cube, a property kind and a list
 * of dimensions with their hierarchies, and it can be written to and read from XML. One hierarchy
 * is the current one, and it is stored in XML only as its unique name. After deserialization,
 * UpdateObjectReferencesAfterDeserialize must run to link hierarchies back to their dimensions and
 * restore the current hierarchy from that name. When no current hierarchy is set, reading
 * CurrentHierarchy picks one on demand. Clone and GetMergedWith build new instances, and the
 * slicer methods list every hierarchy except the current one.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.PropertyInfo;
using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo
{
	/// <summary>
	/// Data ponúkané pre grafy z DB
	/// obsahuje informácie už nepriamo nutné pre možnosť ponúknuť konrétne informácie (napr príprava dát formulara)
	/// </summary>
	[XmlInclude(typeof(ElementDefinitionFormula))]
	[XmlInclude(typeof(Dimension))]
	[XmlInclude(typeof(ElementDefinitionMember))]
	[XmlInclude(typeof(ElementDefinitionCustomFormula))]
	[XmlInclude(typeof(Children))]
	[XmlInclude(typeof(None))]
	[XmlInclude(typeof(Period))]
    [XmlInclude(typeof(ElementDefinitionName))]
    [XmlInclude(typeof(DescendantsOnNamedLevel))]
    [XmlInclude(typeof(ImaginaryDimension))]
	public class DataspaceFillInfo
	{
		#region data members

        private ElementDefinition _alias;
        private ElementDefinition _cube;

        /// <summary>
        /// Starts as None so Property is non-null for a default instance.
        /// </summary>
        private PropertyInfo.PropertyInfo _property = new None();

        private List<Dimension> _dimensions = new List<Dimension>();
		private Hierarchy _currentHierarchy;
		private string _currentHierarchyUniqeName = string.Empty;

		private ImaginaryHierarchy _variableHierarchy;

		#endregion data members
		
		#region properties

		/// <summary>
		///	Original way of storing AliasDBName. Replaced with this younger and cooler one
		/// </summary>
        [XmlAttribute("alias")]
		[Obsolete("Originally was used for storing name as string. Will be removed!")]
        public string OldStoredAliasName
        {
            // The getter always gives an empty string, so Alias is kept under aliasElement. The
            // setter only turns a legacy non-empty attribute into an ElementDefinitionName.
            get { return string.Empty; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    _alias = new ElementDefinitionName(value);
                }
            }
        }

        [XmlElement("aliasElement")]
        public ElementDefinition Alias
        {
            get { return _alias; }
            set { _alias = value; }
        }

        /// <summary>
        ///	Original way of storing CubeName. Replaced with this younger and cooler one
        /// </summary>
        [XmlAttribute("cube")]
        [Obsolete("Originally was used for storing name as string. Will be removed!")]
        public string OldStoredCubeName
        {
            get { return string.Empty; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    _cube = new ElementDefinitionName(value);
                }
            }
        }

        [XmlElement("cubeElement")]
        public ElementDefinition Cube
        {
            get { return _cube; }
            set { _cube = value; }
        }

		[XmlElement("PropertyInfo")]
		public PropertyInfo.PropertyInfo Property
		{
			get { return _property; }
			set { _property = value; }
		}

		public List<Dimension> Dimensions
		{
			get { return _dimensions; }
			set { _dimensions = value; }
		}

		[XmlElement("CurrentHierarchyUniqeName")]
		public string CurrentHierarchyUniqeName
		{
			get { return _currentHierarchyUniqeName; }
			set { _currentHierarchyUniqeName = value; }
		}

		[XmlIgnore]
		public Hierarchy CurrentHierarchy
		{
			get
			{
				// If no usable hierarchy exists this stays null, and the lookup is retried on
				// every read.
				if (_currentHierarchy == null)
				{
					_currentHierarchy = GetFirstUsableHierarchy();
					SetCurrentHierarchyUniqename();
				}

				return _currentHierarchy;
			}
			set
			{
				_currentHierarchy = value;
				// Picking any hierarchy directly drops the variable one. Assigning null also
				// clears the stored name.
				_variableHierarchy = null;
				SetCurrentHierarchyUniqename();
			}
		}

		[XmlElement("VariableHierarchy")]
		public Hierarchy VariableHierarchy
		{
			get { return _variableHierarchy; }
			set
			{
				// A value that is not an ImaginaryHierarchy becomes null here, which also clears
				// the current hierarchy.
				_variableHierarchy = value as ImaginaryHierarchy;
				_currentHierarchy = _variableHierarchy;
				SetCurrentHierarchyUniqename();
			}
		}

		private void SetCurrentHierarchyUniqename()
		{
			if (_currentHierarchy != null)
			{
				_currentHierarchyUniqeName = _currentHierarchy.UniqueName.Definition;
			}
			else
			{
				_currentHierarchyUniqeName = String.Empty;
			}
		}

		/// <summary>
		/// Returns the first hierarchy of the first non-imaginary dimension that has any. Otherwise
		/// it falls back to the variable hierarchy, which may be null.
		/// </summary>
		private Hierarchy GetFirstUsableHierarchy()
		{
			foreach (var d in _dimensions)
			{
				if (!(d is ImaginaryDimension) && d.Hierarchies.Count > 0)
				{
					return d.Hierarchies[0];
				}
			}

			return _variableHierarchy;
		}

		#endregion properties

		public DataspaceFillInfo()
			: this(ElementDefinitionName.CreateEmpty, ElementDefinitionName.CreateEmpty)
		{

		}

        public DataspaceFillInfo(ElementDefinition dbAlias, ElementDefinition cube)
		{
            _alias = dbAlias;
            _cube = cube;
		}

		public void AddDimension(Dimension dimension)
		{
			// Duplicates found by Contains are ignored, and only new dimensions get their
			// back-reference set to this instance.
			if (!_dimensions.Contains(dimension))
			{
				_dimensions.Add(dimension);
				dimension.DataspaceFillInfo = this;
			}
		}

		/// <summary>
		/// A different alias or cube returns this same instance rather than a copy. Otherwise the
		/// clone gains the other side's data, dimensions are matched by unique name ignoring case,
		/// and other is left unchanged.
		/// </summary>
		internal DataspaceFillInfo GetMergedWith(DataspaceFillInfo other)
		{
            if (_alias != other._alias
                || _cube != other._cube)
			{
				return this;
			}

			DataspaceFillInfo result = this.Clone();

			foreach (Dimension d in other.Dimensions)
			{
				if (result.ContainsDimension(d.UniqueName))
				{
					Dimension oldD = result.GetDimension(d.UniqueName);

					foreach (Hierarchy h in d.Hierarchies)
					{
						if (oldD.ContainsHierarchy(h.UniqueName))
						{
							Hierarchy oldH = oldD.GetHierarchy(h.UniqueName);

							foreach (ElementDefinition preElem in h.PreselectedElements)
							{
								// Skips elements already preselected and the hierarchy's current
								// element, so merging never adds duplicates.
								if (!oldH.ContainsElement(preElem) && !oldH.CurrentElement.Equals(preElem))
								{
									oldH.AddPreselectedElement(preElem);
								}
							}
						}
						else
						{
							if (h.CurrentElement is ElementDefinitionFormula)
							{
								bool hasRealChild = false;
								// A new formula hierarchy is added only when every existing
								// hierarchy in the dimension has a member as its current element.
								// This also holds for a dimension with no hierarchies.
								foreach (Hierarchy child in oldD.Hierarchies)
								{
									if (!(child.CurrentElement is ElementDefinitionMember))
									{
										hasRealChild = true;
									}
								}

								if (!hasRealChild)
								{
									Hierarchy clonedH = h.Clone();
									oldD.AddHierarchy(clonedH);
								}
							}
						}
					}
				}
				else
				{
					result.AddDimension(d.Clone());
				}
			}

			return result;
		}

		internal void RemoveDimension(Dimension dimension)
		{
			if (_dimensions.Contains(dimension))
			{
				_dimensions.Remove(dimension);
				if (_currentHierarchy != null && _currentHierarchy.Dimension == dimension)
				{
					// Going through the property also clears the stored name, and the next read of
					// CurrentHierarchy picks a replacement.
					CurrentHierarchy = null;
				}
			}
		}

		internal void RemoveDimensionIfEmpty(Dimension dimension)
		{
			if (dimension.Hierarchies.Count == 0)
			{
				_dimensions.Remove(dimension);
			}
		}

		internal bool ContainsDimension(string dimensionUniqeName)
		{
			foreach (Dimension d in _dimensions)
			{
				// Case-insensitive match; GetDimension below returns the first such match, or
				// null.
				if (String.Compare(d.UniqueName, dimensionUniqeName, true) == 0)
				{
					return true;
				}
			}

			return false;
		}

		internal Dimension GetDimension(string dimensionUniqeName)
		{
			foreach (Dimension d in _dimensions)
			{
				if (String.Compare(d.UniqueName, dimensionUniqeName,true) == 0)
				{
					return d;
				}
			}

			return null;
		}

		internal DataspaceFillInfo Clone()
		{
			// The alias and cube objects are passed on as they are, while the property and
			// dimensions are cloned and the dimensions reparented to the copy.
			DataspaceFillInfo result = new DataspaceFillInfo(_alias, _cube);
			result.Property = this.Property.Clone();
			foreach (Dimension dim in _dimensions)
			{
				var clonedDim = dim.Clone();
				clonedDim.DataspaceFillInfo = result;
				result._dimensions.Add(clonedDim);
			}

			if (_currentHierarchy != null)
			{
				if (_currentHierarchy is ImaginaryHierarchy)
				{
					result.VariableHierarchy = _variableHierarchy.Clone();
				}
				else
				{
					// The current hierarchy is found again by name inside the cloned dimensions.
					// If the dimension is missing, the copy has no current hierarchy and picks one
					// later on demand.
					var d = result.GetDimension(_currentHierarchy.Dimension.UniqueName);
					if (d != null)
					{
						result.CurrentHierarchy = d.GetOrCreateHierarchy(_currentHierarchy.UniqueName);
					}
				}
			}

			return result;
		}

        internal IList<Hierarchy> GetAllSlicers(IElementDefinitionEvaluator evaluator)
        {
            IList<Hierarchy> result = new List<Hierarchy>();

            // Reading the property may select and store a current hierarchy as a side effect.
            Hierarchy popContainer = this.CurrentHierarchy;
			string popContainerUniqName = String.Empty;
			if (popContainer != null)
			{
				popContainerUniqName = evaluator.Evaluate(popContainer.UniqueName);
			}

			foreach (Dimension dimension in _dimensions)
            {
                foreach (Hierarchy hierarchy in dimension.Hierarchies)
                {
                    // Excluded both by reference and by evaluated unique name compared
                    // case-insensitively, so an equally named hierarchy in another dimension is
                    // also left out.
                    if (hierarchy != popContainer 
						&& String.Compare(evaluator.Evaluate(hierarchy.UniqueName), popContainerUniqName, true) != 0)
                    {
                        result.Add(hierarchy);
                    }
                }
            }

            return result;
        }

        internal IList<Hierarchy> GetRealSlicers()
        {
            IList<Hierarchy> result = new List<Hierarchy>();

            Hierarchy popContainer = this.CurrentHierarchy;

            foreach (Dimension dimension in _dimensions)
            {
                // Unlike GetAllSlicers, imaginary dimensions are skipped and the exclusion is by
                // reference only.
                if (!(dimension is ImaginaryDimension))
                {
                    foreach (Hierarchy hierarchy in dimension.Hierarchies)
                    {
                        if (hierarchy != popContainer)
                        {
                            result.Add(hierarchy);
                        }
                    }
                }
            }

            return result;
        }

		internal void UpdateObjectReferencesAfterDeserialize()
		{
			foreach (var dim in _dimensions)
			{
				foreach (var h in dim.Hierarchies)
				{
					h.Dimension = dim;

					// Exact, case-sensitive match with the stored name. If several hierarchies
					// match, the last one wins.
					if (h.UniqueName.Definition == _currentHierarchyUniqeName)
					{
						_currentHierarchy = h;
					}
				}
			}
		}
	}
}
