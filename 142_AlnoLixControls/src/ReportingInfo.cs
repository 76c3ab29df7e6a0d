namespace AlnoLix.Controls
{
	using AlnoLix.Tree;

	/// <summary>
	/// Name and type of an existing reporting catalog, as the name dialogs check a new name against.
	/// </summary>
	public class ReportingInfo
	{
		private string m_Name;
		private ReportingType m_Type;

		public ReportingInfo(string name, ReportingType type)
		{
			m_Name = name;
			m_Type = type;
		}

		public string Name
		{
			get { return m_Name; }
		}

		public ReportingType Type
		{
			get { return m_Type; }
		}
	}
}
