namespace AlnoLix.Tree
{
	// Structura para indicar valores con NULL para INT	
	public struct IntValue
	{
		internal static int DefaultValue {get{return 0;}}
		int m_Member;
		bool m_Null;

		public IntValue(int Value, bool Null)
		{
			m_Member=Value;
			m_Null=Null;
		}

		public void SetNull()
		{
			m_Null=true;
		}

		public bool Null
		{
			get{return m_Null;}
			set{m_Null=value;}
		}

		public int Value
		{
			get{return m_Member;}
			// Setting a value always clears the null flag; setting Null to true keeps the old
			// number stored.
			set{m_Member=value;m_Null=false;}
		}
		/// <summary>
		/// Two nulls are equal whatever numbers they hold; a null and a non-null are never equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj.GetType()==this.GetType())
				if (Null==((IntValue)obj).Null)
				{
					if (Null)
						return true;
					else
						return Value==((IntValue)obj).Value;
				}

			return false;
		}

		public static IntValue NullValue 
		{
			get{return new IntValue(0,true);}
		}

		/// <summary>
		/// All null values share one hash, so equal nulls holding different numbers hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			return m_Null ? 0 : m_Member.GetHashCode();
		}
	}
	//fin Structura para indicar valores con NULL para INT
	
	// Structura para indicar valores con NULL para booleanos	
	public struct BoolValue
	{
		internal static bool DefaultValue {get{return false;}}
		bool m_Member;
		bool m_Null;

		public BoolValue(bool Value, bool Null)
		{
			m_Member=Value;
			m_Null=Null;
		}

		public void SetNull()
		{
			m_Null=true;
		}

		public bool Null
		{
			get{return m_Null;}
			set{m_Null=value;}
		}

		/// <summary>
		/// Assigning clears the null flag, so false as a value is different from null.
		/// </summary>
		public bool Value
		{
			get{return m_Member;}
			set{m_Member=value;m_Null=false;}
		}
		public override bool Equals(object obj)
		{
			if (obj.GetType()==this.GetType())
				if (Null==((BoolValue)obj).Null)
				{
					if (Null)
						return true;
					else
						return Value==((BoolValue)obj).Value;
				}

			return false;
		}

		/// <summary>
		/// Null with false stored; equals any other null BoolValue.
		/// </summary>
		public static BoolValue NullValue 
		{
			get{return new BoolValue(false,true);}
		}
		public override int GetHashCode()
		{
			return m_Null ? 0 : m_Member.GetHashCode();
		}
	}
	//fin Structura para indicar valores con NULL para booleanos

	// Structura para indicar valores con NULL para INT64
	public struct Int64Value
	{
		internal static long DefaultValue {get{return 0;}}
		long m_Member;
		bool m_Null;

		public Int64Value(long Value, bool Null)
		{
			m_Member=Value;
			m_Null=Null;
		}

		public void SetNull()
		{
			m_Null=true;
		}

		public bool Null
		{
			get{return m_Null;}
			set{m_Null=value;}
		}

		/// <summary>
		/// Assigning a value clears the null flag.
		/// </summary>
		public long Value
		{
			get{return m_Member;}
			set{m_Member=value;m_Null=false;}
		}
		public override bool Equals(object obj)
		{
			if (obj.GetType()==this.GetType())
				if (Null==((Int64Value)obj).Null)
				{
					if (Null)
						return true;
					else
						return Value==((Int64Value)obj).Value;
				}
		
			return false;
		}

		public static Int64Value NullValue 
		{
			get{return new Int64Value(0L,true);}
		}
		public override int GetHashCode()
		{
			return m_Null ? 0 : m_Member.GetHashCode();
		}
	}
	//fin Structura para indicar valores con NULL para INT64
	
	//Structura para indicar valores con NULL para Longs
	public struct LongValue
	{
		internal static long DefaultValue {get{return 0;}}
		long m_Member;
		bool m_Null;

		public LongValue(long Value, bool Null)
		{
			m_Member=Value;
			m_Null=Null;
		}

		public void SetNull()
		{
			m_Null=true;
		}

		public bool Null
		{
			get{return m_Null;}
			set{m_Null=value;}
		}

		public long Value
		{
			get{return m_Member;}
			set{m_Member=value;m_Null=false;}
		}
		public override bool Equals(object obj)
		{
			if (obj.GetType()==this.GetType())
				if (Null==((LongValue)obj).Null)
				{
					if (Null)
						return true;
					else
						return Value==((LongValue)obj).Value;
				}

			return false;
		}

		public static LongValue NullValue 
		{
			get{return new LongValue(0L,true);}
		}
		public override int GetHashCode()
		{
			return m_Null ? 0 : m_Member.GetHashCode();
		}
	}
	//fin Structura para indicar valores con NULL para Longs

	//Structura para indicar valores con NULL para double
	public struct DoubleValue
	{
		internal static double DefaultValue {get{return 0;}}
		private double m_Member;
		private bool m_Null;

		public DoubleValue(double Value, bool Null)
		{
			m_Member=Value;
			m_Null=Null;
		}

		public void SetNull()
		{
			m_Null=true;
		}

		public bool Null
		{
			get{return m_Null;}
			set{m_Null=value;}
		}

		/// <summary>
		/// Value equality uses ==, so a NaN value is never equal to itself even with the same null
		/// state.
		/// </summary>
		public double Value
		{
			get{return m_Member;}
			set{m_Member=value;m_Null=false;}
		}
		public override bool Equals(object obj)
		{
			if (obj.GetType()==this.GetType())
				if (Null==((DoubleValue)obj).Null)
				{
					if (Null)
						return true;
					else
						return Value==((DoubleValue)obj).Value;
				}
			
			return false;
		}

		public static DoubleValue NullValue 
		{
			get{return new DoubleValue(0,true);}
		}
		public override int GetHashCode()
		{
			return m_Null ? 0 : m_Member.GetHashCode();
		}
	}
	//fin Structura para indicar valores con NULL para double

	//Structura para indicar valores con NULL para float
	public struct FloatValue
	{
		internal static float DefaultValue {get{return 0;}}
		float m_Member;
		bool m_Null;

		public FloatValue(float Value, bool Null)
		{
			m_Member=Value;
			m_Null=Null;
		}

		public void SetNull()
		{
			m_Null=true;
		}

		public bool Null
		{
			get{return m_Null;}
			set{m_Null=value;}
		}

		public float Value
		{
			get{return m_Member;}
			set{m_Member=value;m_Null=false;}
		}
		public override bool Equals(object obj)
		{
			if (obj.GetType()==this.GetType())
				if (Null==((FloatValue)obj).Null)
				{
					if (Null)
						return true;
					else
						return Value==((FloatValue)obj).Value;
				}

			return false;
		}

		public static FloatValue NullValue 
		{
			get{return new FloatValue(0,true);}
		}
		public override int GetHashCode()
		{
			return m_Null ? 0 : m_Member.GetHashCode();
		}
	}
	//fin Structura para indicar valores con NULL para float

	//Structura para indicar valores con NULL para DateTime
	public struct DateTimeValue
	{
		/// <summary>
		/// Gives the current clock time, so it changes on every read.
		/// </summary>
		internal static System.DateTime DefaultValue {get{return System.DateTime.Now;}}
		System.DateTime m_Member;
		bool m_Null;

		public DateTimeValue(System.DateTime Value, bool Null)
		{
			m_Member=Value;
			m_Null=Null;
		}

		public void SetNull()
		{
			m_Null=true;
		}

		public bool Null
		{
			get{return m_Null;}
			set{m_Null=value;}
		}

		public System.DateTime Value
		{
			get{return m_Member;}
			set{m_Member=value;m_Null=false;}
		}
		public override bool Equals(object obj)
		{
			if (obj.GetType()==this.GetType())
				if (Null==((DateTimeValue)obj).Null)
				{
					if (Null)
						return true;
					else
						return Value==((DateTimeValue)obj).Value;
				}

			return false;
		}

		/// <summary>
		/// Holds the time of the call, but since nulls compare equal regardless, the stored time
		/// does not matter for Equals.
		/// </summary>
		public static DateTimeValue NullValue 
		{
			get{return new DateTimeValue(System.DateTime.Now,true);}
		}
		public override int GetHashCode()
		{
			return m_Null ? 0 : m_Member.GetHashCode();
		}

	}
	//fin Structura para indicar valores con NULL para DateTime
}
