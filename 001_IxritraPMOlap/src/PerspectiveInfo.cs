/*
 * Holds one perspective's settings: its name and owning cube name, which start as empty strings, a
 * default measure string, and Microsoft.AnalysisServices collections of actions, annotations,
 * calculations, dimensions, KPIs, measure groups and translations. Every property is a plain get
 * and set over its field with no checks. The collection fields and the default measure stay null
 * until a caller assigns them.
 */
using System;
using Microsoft.AnalysisServices;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// This is used ot store the information that we get back from the DB server
	/// </summary>
	internal class PerspectiveInfo
	{
		private string _name = String.Empty;
		private string _cubeName = String.Empty;

		/// <summary>
		/// A setter stores the collection reference it is given, so the caller and this object then
		/// share one collection and changes through either are seen by both.
		/// </summary>
		private PerspectiveActionCollection _actions;
		private AnnotationCollection _annotations;
		private PerspectiveCalculationCollection _calculations;
		/// <summary>
		/// Kept as a bare string; nothing here checks that it names a measure in MeasureGroups.
		/// </summary>
		private string _defaultMeasure;

		private PerspectiveDimensionCollection _dimensions;
		private PerspectiveKpiCollection _kpis;

		private PerspectiveMeasureGroupCollection _measureGroups;

		private TranslationCollection _translations;

		public string Name
		{
			get
			{
				return _name;
			}

			set
			{
				_name = value;
			}
		}

		public string CubeName
		{
			get
			{
				return _cubeName;
			}

			set
			{
				_cubeName = value;
			}
		}

		public PerspectiveActionCollection Actions
		{
			get
			{
				return _actions;
			}

			set
			{
				_actions = value;
			}
		}

		public AnnotationCollection Annotations
		{
			get
			{
				return _annotations;
			}

			set
			{
				_annotations = value;
			}
		}

		public PerspectiveCalculationCollection Calculations
		{
			get
			{
				return _calculations;
			}

			set
			{
				_calculations = value;
			}
		}

		public string DefaultMeasure
		{
			get
			{
				return _defaultMeasure;
			}

			set
			{
				_defaultMeasure = value;
			}
		}

		public PerspectiveDimensionCollection Dimensions
		{
			get
			{
				return _dimensions;
			}

			set
			{
				_dimensions = value;
			}
		}

		public PerspectiveKpiCollection Kpis
		{
			get
			{
				return _kpis;
			}

			set
			{
				_kpis = value;
			}
		}

		public PerspectiveMeasureGroupCollection MeasureGroups
		{
			get
			{
				return _measureGroups;
			}

			set
			{
				_measureGroups = value;
			}
		}

		public TranslationCollection Translations
		{
			get
			{
				return _translations;
			}

			set
			{
				_translations = value;
			}
		}
	}
}
