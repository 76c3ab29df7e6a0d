/*
 * Keeps SsoProviderInfo objects in a DictionaryBase keyed by ProviderType. Add fills it
 * internally, and COM callers read it by position through Item, which walks a typed enumerator
 * over the underlying hashtable.
 */
namespace FendeZo {
    using System;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using System.Collections;

	[Guid("B90FDDB4-82BD-4f95-A935-8CA2F3805000")]
	[ComVisible(true)]
	[Description("The SsoProviderInfo collection object")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public sealed class SsoProviderInfos : DictionaryBase 
	{
        private System.Collections.IDictionary m_diction;

		internal SsoProviderInfos()
		{
			m_diction = this;
		}

        internal void Add(SsoProviderInfo Obj)
        {
            // A second info with the same ProviderType makes the hashtable Add throw an
            // ArgumentException.
            m_diction.Add(Obj.ProviderType, Obj);
        }

		[Description("Returns a SsoProviderInfo by numeric Version. Returns null if no User with the given index was found.")]
		[DispId(50001)]
		public SsoProviderInfo Item(int Index)
		{
			try
			{
				// The index counts from 0 in hashtable order, so Item(0) is the first entry
				// visited, not a particular provider type. An index outside the range returns
				// null.
				int i = -1;
				SsoProviderInfo p = null;
				SsoProviderInfosEnumerator e = this.GetStrongEnumerator();
				while (e.MoveNext())
				{
					i++;
					p = e.Current;
					if (i == Index)
					{
						return p;
					}
				}
				return null;
			}
			catch (System.Exception e)
			{
				throw new COMTreeException(e);
			}
		}
		internal SsoProviderInfosEnumerator GetStrongEnumerator()
		{
            return new SsoProviderInfosEnumerator(this.GetEnumerator());
        }
		
		internal class SsoProviderInfosEnumerator  
		{
			private System.Collections.IEnumerator baseEnumerator;
			public SsoProviderInfosEnumerator(System.Collections.IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			} 
			public bool MoveNext()
			{
				return this.baseEnumerator.MoveNext(); 
			}
			public SsoProviderInfo Current
			{
				get 
				{
					object current = this.baseEnumerator.Current;
					// Unwraps the DictionaryEntry value stored by Add.
					return (SsoProviderInfo)(((DictionaryEntry)current).Value);
				}
			}
			public void Reset()
			{
				this.baseEnumerator.Reset();
			}
		}
	}
}
