namespace AlnoLix.Controls
{
	/// <summary>
	/// Where the last control placed on a panel ended, so the next is placed below it.
	/// </summary>
	public class LastControlPosition
	{
		private int m_Left;
		private int m_Top;

		public LastControlPosition(int left, int top)
		{
			m_Left = left;
			m_Top = top;
		}

		public int Left
		{
			get { return m_Left; }
			set { m_Left = value; }
		}

		public int Top
		{
			get { return m_Top; }
			set { m_Top = value; }
		}
	}
}
