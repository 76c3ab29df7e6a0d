/*
 * Stores the named level of a descendants property as an element definition, serialized as the
 * namedLevelElement element. The XmlInclude attributes let XmlSerializer read and write the three
 * listed element definition subtypes in that element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using QuaneRa.Executor.ListObjectModel;


using EltaNor.Common;

using EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.ElementsDefinition;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.PropertyInfo {
	[XmlInclude(typeof(ElementDefinitionFormula))]
	[XmlInclude(typeof(ElementDefinitionName))]
	[XmlInclude(typeof(ElementDefinitionCustomFormula))]
	public class DescendantsOnNamedLevel : PropertyInfo {
		private ElementDefinition _namedLevelElem;
		#region Xml Serialization

		[Obsolete("Originally was used for storing name as string. Will be removed!")]
		[XmlAttribute("namedLevel")]
		public string OldStoredNamedLevel {
			// Reading yields an empty string; setting a non-empty string replaces the named level
			// with an ElementDefinitionName built from it, while null or empty leaves it
			// unchanged.
			get { return string.Empty; }
			set {
				if (!string.IsNullOrEmpty(value))
					_namedLevelElem = new ElementDefinitionName(value);
			}
		}

		[XmlElement("namedLevelElement")]
		public ElementDefinition NamedLevel {
			get { return _namedLevelElem; }
			set { _namedLevelElem = value; }
		}

		#endregion

		#region Ctors

		public DescendantsOnNamedLevel() : this(ElementDefinitionName.CreateEmpty) { }

		public DescendantsOnNamedLevel(ElementDefinition namedLevel) {
			_namedLevelElem = namedLevel;
		}

		#endregion

		public override PropertyInfo Clone() {
			// The clone receives the same element definition object, so the clone and the original
			// share it.
			return new DescendantsOnNamedLevel(_namedLevelElem);
		}
	}
}
