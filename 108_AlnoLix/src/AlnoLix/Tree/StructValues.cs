/*
 * Wrappers that pair an int, bool, Int64, long, double, float or DateTime value with a null flag,
 * all built the same way. Assigning Value clears the flag, while SetNull or setting Null to true
 * raises it without erasing the stored value. Equals accepts only the same wrapper type with the
 * same flag, counts any two null wrappers as equal and otherwise compares values with ==.
 * GetHashCode returns 0 for every null wrapper so that it agrees with Equals. A
 * default-constructed wrapper is not null and holds the type's default value.
 */
using System;

namespace AlnoLix.Tree
{	
	#region IntValue
	public struct IntValue	
	{
		private int m_Member;
		private bool m_Null;
		internal static int DefaultValue { get { return 0; } }
		/// <summary>
		/// Passing Null as true together with a value stores that value behind the flag, and Value
		/// still returns it.
		/// </summary>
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
			// Setting false exposes whatever m_Member last held: after Value = 7 and then
			// SetNull(), setting Null = false makes the wrapper read 7 again.
			set { m_Null = value; }
		}
		public int Value
		{
			get { return m_Member; }
			set { m_Member = value; m_Null = false; }
		}

		public override bool Equals(object obj)
		{
			// The exact type must match, so a boxed LongValue(5, false) or a plain int 5 is not
			// equal to IntValue(5, false).
			if (obj != null && obj.GetType() == this.GetType() && Null == ((IntValue)obj).Null)
			{
				// Two null wrappers are equal even if one holds 3 and the other holds 9.
				if (Null)
					return true;

				return Value == ((IntValue)obj).Value;
			}
			return false;
		}

		public static IntValue NullValue
		{
			get { return new IntValue(0, true); }
		}

		/// <summary>
		/// All null wrappers share one hash, so a null wrapper and a non-null one may share a
		/// hash, which is allowed since Equals is still false.
		/// </summary>
		public override int GetHashCode()
		{
			return m_Null ? 0 : m_Member.GetHashCode();
		}

	}
	#endregion	
	#region BoolValue
	public struct BoolValue	
	{
		private bool m_Member;
		private bool m_Null;
		internal static bool DefaultValue { get { return false; } }
		/// <summary>
		/// As with IntValue, a wrapper built with Null true keeps its bool value hidden but
		/// readable through Value.
		/// </summary>
		public BoolValue(bool Value, bool Null)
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
		public bool Value
		{
			get { return m_Member; }
			set { m_Member = value; m_Null = false; }
		}

		public override bool Equals(object obj)
		{
			if (obj != null && obj.GetType() == this.GetType() && Null == ((BoolValue)obj).Null)
			{
				if (Null)
					return true;

				return Value == ((BoolValue)obj).Value;
			}
			return false;
		}

		public static BoolValue NullValue
		{
			get { return new BoolValue(false, true); }
		}

		public override int GetHashCode()
		{
			return m_Null ? 0 : m_Member.GetHashCode();
		}

	}
	#endregion	
	#region Int64Value
	/// <summary>
	/// Int64 and long are the same type, so Int64Value and LongValue hold identical data, yet
	/// Equals between them is false because it requires the exact wrapper type.
	/// </summary>
	public struct Int64Value	
	{
		private Int64 m_Member;
		private bool m_Null;
		internal static Int64 DefaultValue { get { return 0; } }
		public Int64Value(Int64 Value, bool Null)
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
		public Int64 Value
		{
			get { return m_Member; }
			set { m_Member = value; m_Null = false; }
		}

		public override bool Equals(object obj)
		{
			if (obj != null && obj.GetType() == this.GetType() && Null == ((Int64Value)obj).Null)
			{
				if (Null)
					return true;

				return Value == ((Int64Value)obj).Value;
			}
			return false;
		}

		public static Int64Value NullValue
		{
			get { return new Int64Value(0, true); }
		}

		public override int GetHashCode()
		{
			return m_Null ? 0 : m_Member.GetHashCode();
		}

	}
	#endregion	
	#region LongValue
	public struct LongValue	
	{
		private long m_Member;
		private bool m_Null;
		internal static long DefaultValue { get { return 0; } }
		public LongValue(long Value, bool Null)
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
		public long Value
		{
			get { return m_Member; }
			set { m_Member = value; m_Null = false; }
		}

		public override bool Equals(object obj)
		{
			if (obj != null && obj.GetType() == this.GetType() && Null == ((LongValue)obj).Null)
			{
				if (Null)
					return true;

				return Value == ((LongValue)obj).Value;
			}
			return false;
		}

		public static LongValue NullValue
		{
			get { return new LongValue(0, true); }
		}

		public override int GetHashCode()
		{
			return m_Null ? 0 : m_Member.GetHashCode();
		}

	}
	#endregion	
	#region DoubleValue
	public struct DoubleValue	
	{
		private double m_Member;
		private bool m_Null;
		internal static double DefaultValue { get { return 0; } }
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

		public override bool Equals(object obj)
		{
			if (obj != null && obj.GetType() == this.GetType() && Null == ((DoubleValue)obj).Null)
			{
				if (Null)
					return true;

				return Value == ((DoubleValue)obj).Value;
			}
			return false;
		}

		public static DoubleValue NullValue
		{
			get { return new DoubleValue(0, true); }
		}

		public override int GetHashCode()
		{
			return m_Null ? 0 : m_Member.GetHashCode();
		}

	}
	#endregion	
	#region FloatValue
	public struct FloatValue	
	{
		private float m_Member;
		private bool m_Null;
		internal static float DefaultValue { get { return 0; } }
		public FloatValue(float Value, bool Null)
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
		public float Value
		{
			get { return m_Member; }
			set { m_Member = value; m_Null = false; }
		}

		public override bool Equals(object obj)
		{
			if (obj != null && obj.GetType() == this.GetType() && Null == ((FloatValue)obj).Null)
			{
				if (Null)
					return true;

				return Value == ((FloatValue)obj).Value;
			}
			return false;
		}

		public static FloatValue NullValue
		{
			get { return new FloatValue(0, true); }
		}

		public override int GetHashCode()
		{
			return m_Null ? 0 : m_Member.GetHashCode();
		}

	}
	#endregion	
	#region DateTimeValue
	public struct DateTimeValue	
	{
		private DateTime m_Member;
		private bool m_Null;
		/// <summary>
		/// Unlike the other wrappers, this default is not fixed: every read returns the current
		/// local time, so two reads usually differ.
		/// </summary>
		internal static DateTime DefaultValue { get { return DateTime.Now; } }
		public DateTimeValue(DateTime Value, bool Null)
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
		public DateTime Value
		{
			get { return m_Member; }
			set { m_Member = value; m_Null = false; }
		}

		public override bool Equals(object obj)
		{
			if (obj != null && obj.GetType() == this.GetType() && Null == ((DateTimeValue)obj).Null)
			{
				if (Null)
					return true;

				// DateTime equality compares ticks only, so two values with the same ticks but a
				// different Kind are equal.
				return Value == ((DateTimeValue)obj).Value;
			}
			return false;
		}

		public static DateTimeValue NullValue
		{
			// The stored time has no effect while the flag is set, because Equals and GetHashCode
			// ignore the value of null wrappers.
			get { return new DateTimeValue(DateTime.Now, true); }
		}

		public override int GetHashCode()
		{
			return m_Null ? 0 : m_Member.GetHashCode();
		}

	}
	#endregion
}
