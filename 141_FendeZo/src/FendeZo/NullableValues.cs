using System.Runtime.InteropServices;

namespace FendeZo
{
	/// <summary>
	/// An integer column value that can be NULL, as the tree hands it to COM clients.
	/// </summary>
	[ComVisible(true)]
	public struct IntValue
	{
		internal static int DefaultValue { get { return 0; } }
		private int m_Member;
		private bool m_Null;

		public IntValue(int Value, bool Null)
		{
			m_Member = Value;
			m_Null = Null;
		}

		public void SetNull()
		{
			m_Null = true;
		}

		public bool Null
		{
			get { return m_Null; }
			set { m_Null = value; }
		}

		public int Value
		{
			get { return m_Member; }
			set { m_Member = value; m_Null = false; }
		}
	}

	/// <summary>
	/// A floating point column value that can be NULL, as the tree hands it to COM clients.
	/// </summary>
	[ComVisible(true)]
	public struct DoubleValue
	{
		internal static double DefaultValue { get { return 0; } }
		private double m_Member;
		private bool m_Null;

		public DoubleValue(double Value, bool Null)
		{
			m_Member = Value;
			m_Null = Null;
		}

		public void SetNull()
		{
			m_Null = true;
		}

		public bool Null
		{
			get { return m_Null; }
			set { m_Null = value; }
		}

		public double Value
		{
			get { return m_Member; }
			set { m_Member = value; m_Null = false; }
		}
	}
}
