namespace Torvodex.Dorveren.SsoProvider
{
	/// <summary>
	/// Pairs a fixed key with a display label; ToString returns the label, so anything that renders
	/// the object through ToString shows the label while code reads the key.
	/// </summary>
	internal class KeyLabel
	{
		private string m_Key = string.Empty;
		private string m_Label = string.Empty;

		public KeyLabel(string key, string label)
		{
			m_Key = key;
			m_Label = label;
		}

		public string Key
		{
			get { return m_Key; }
		}

		public string Label
		{
			get { return m_Label; }
		}

		public override string ToString()
		{
			return Label;
		}
	}
}
