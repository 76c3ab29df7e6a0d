/*
 * Exposes an ArrayList kept in m_refArrayList as a non-generic enumerable with Count and Clear.
 * The list field is internal, so only code in the same assembly or a derived type can fill it.
 */
using System;
using System.Collections;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Runtime.Remoting;
using System.Xml.Serialization;
using System.ServiceProcess;
using System.Security;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace AlnoLix.Tools
{
	[Serializable()]
	public class ArrayListCollectionBase : IEnumerable
	{
		internal ArrayList m_refArrayList;

		// Constructors

		public ArrayListCollectionBase()
		{
			m_refArrayList = new ArrayList();
		}

		public IEnumerator GetEnumerator()
		{
			return new ColBaseEnumerator(this);
		}

        public void Clear()
		{
			m_refArrayList.Clear();
		}

		public int Count
		{
			get
			{
				return m_refArrayList.Count;
			}
		}

		// Enumerator Class
		private class ColBaseEnumerator : IEnumerator
		{
			protected ArrayListCollectionBase m_refColBase;
			/// <summary>
			/// Starts one before the first element. MoveNext advances only while the index is below
			/// Count - 1, so three items yield indices 0, 1 and 2 and then false. The enumerator
			/// reads the live list, not a copy.
			/// </summary>
			protected int m_intIndex = -1;

			public ColBaseEnumerator(ArrayListCollectionBase refColBase)
			{
				m_refColBase = refColBase;
			}

			public void Reset()
			{
				m_intIndex = -1;
			}
			public object Current
			{
				get
				{
					return m_refColBase.m_refArrayList[m_intIndex];
				}
			}
			public bool MoveNext()
			{
				if(m_intIndex < m_refColBase.m_refArrayList.Count - 1)
				{
					m_intIndex++;
					return true;
				}
				return false;
			}
		}

	}
}
