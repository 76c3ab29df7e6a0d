namespace EvroLix.SpreadsheetDialogs.Sparklines.RenderData {
	/// <summary>
	/// Class represents RenderData for renderers where axsis marked 'zero' supposed to be drawed always (for example, ColumnRenderer or LineRenderer)
	/// </summary>
	public class RenderDataZerobased : RenderData {
		private bool _initialized;
		/// <summary>
		/// Runs once; every setter clears the flag so the next getter recomputes it.
		/// </summary>
		private void Initialize() {
			if (_initialized)
				return;

			_initialized = true;

			FindMinMax();

			// Values set explicitly stay as they are; only missing ones come from the data.
			if (!m_min.HasValue)
				m_min = m_minMaxTuple.Item1;

			if (!m_max.HasValue)
				m_max = m_minMaxTuple.Item2;

			if (!m_displayMin.HasValue)
				m_displayMin = m_minMaxTuple.Item1;

			if (!m_displayMax.HasValue)
				m_displayMax = m_minMaxTuple.Item2;

			// zerobased (zero line always supposed to be drawed)

			// if all values of Chart are positive - make zero-based chart.
			if (m_minMaxTuple.Item1 >= 0 && m_minMaxTuple.Item2 > 0)
				m_min = 0;

			// if all values of Chart are negative - make zero-based chart.
			if (m_minMaxTuple.Item1 < 0 && m_minMaxTuple.Item2 <= 0)
				m_max = 0;
		}

		public override double Min {
			get {
				Initialize();
				return m_min.Value;
			}
			set {
				m_min = value;
				this._initialized = false;
			}
		}

		public override double Max {
			get {
				Initialize();
				return m_max.Value;
			}
			set {
				m_max = value;
				this._initialized = false;
			}
		}

		public override double DisplayMin {
			get {
				Initialize();
				return m_displayMin.Value;
			}
			set {
				m_displayMin = value;
				this._initialized = false;
			}
		}

		public override double DisplayMax {
			get {
				Initialize();
				return m_displayMax.Value;
			}
			set {
				m_displayMax = value;
				this._initialized = false;
			}
		}

	}
}
