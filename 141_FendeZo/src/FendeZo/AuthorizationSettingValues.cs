/*
 * Holds AuthorizationSettingValue objects keyed by GUID in m_Collection. CreateMember builds
 * members from DataRows through the root factory, and Add creates new members with a fresh GUID
 * and an Inserted status. Lookups by key or by index first call CheckTimeStamp and OnAccess, then
 * wrap any failure in a COMTreeException. Trashcan returns a separate read-only collection of
 * deleted members, taken from m_trashcan or reloaded from storage when that is empty.
 */
namespace FendeZo
{

	using Log = AlnoLix.Tools.Log.LOG;

	/// <summary>
	/// The collection object for data type AuthorizationSettingValue
	/// </summary>
	/// <remarks></remarks>
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual), System.Runtime.InteropServices.Guid("18db578e-e6a2-4dee-a1df-9266debb495e"), System.Runtime.InteropServices.ComVisible(true), System.ComponentModel.Description("The collection object for data type AuthorizationSettingValue")]
	public class AuthorizationSettingValues : DataCollectionBase
	{

		// Construction

		protected internal AuthorizationSettingValues(DataObjectBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}


	   // Named members

#region Strongly typed enumerator

		internal AuthorizationSettingValuesEnumerator GetStrongEnumerator()
		{

			CheckTimeStamp();
			OnAccess();
			// The enumerator walks the values of m_Collection, so order follows that collection's
			// value order, not insertion by key.
			return new AuthorizationSettingValuesEnumerator(m_Collection.Values.GetEnumerator());

		}

		internal class AuthorizationSettingValuesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

			public AuthorizationSettingValuesEnumerator(System.Collections.IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public AuthorizationSettingValue Current
			{
				get
				{
					object o = baseEnumerator.Current;
					// A value that is not an AuthorizationSettingValue makes this cast throw
					// InvalidCastException.
					return (AuthorizationSettingValue)o;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

#endregion

#region "Named accessor"

  [System.Runtime.InteropServices.DispId(50000), System.ComponentModel.Description("Returns a AuthorizationSettingValue object by key. the function returns an exception if the key does not exist.")]
  public AuthorizationSettingValue ItemByGuid(string key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();

				// A key string that is not a valid GUID makes the Guid constructor throw, and that
				// error is wrapped below like a missing key.
				object oMember = m_Collection[new System.Guid(key)];

				if (oMember == null) {
					// A null result means the key is not in the collection.
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				return (AuthorizationSettingValue)oMember;

			}
			catch (System.Exception exc)
			{
				//NOTE: the using of this object should handle this particular exception for user display
				throw new COMTreeException(exc);
			}
		}

		internal AuthorizationSettingValue ItemByGuid(System.Guid key)
		{
			try
			{
				CheckTimeStamp();
				OnAccess();

				object oMember = m_Collection[key];

				if (oMember == null) {
					throw new MemberDoesNotExistOrIsNotAccessibleException(ObjectType(), key);
				}
				return (AuthorizationSettingValue)oMember;

			}
			catch (System.Exception exc)
			{
				//NOTE: the using of this object should handle this particular exception for user display
				throw new COMTreeException(exc);
			}
		}


#endregion

#region "Index accessor"

  [System.Runtime.InteropServices.DispId(50001), System.ComponentModel.Description("Returns a AuthorizationSettingValue object by numeric index. The function returns null if no AuthorizationSettingValue object with the given index was found.")]
  public AuthorizationSettingValue Item(int Index)
		{
			try
			{
				int I = -1;
				AuthorizationSettingValue foundObject = null;

				//go through the collection for the required index

				AuthorizationSettingValuesEnumerator myEnum = GetStrongEnumerator();

				while (myEnum.MoveNext())
				{
					I += 1;
					foundObject = myEnum.Current;
					if (I == Index) {
						return foundObject;
					}
				}
				return null;

			}
			catch (System.Exception exc)
			{
				//NOTE: the using of this object should handle this particular exception for user display
				throw new COMTreeException(exc);
			}
		}


#endregion

#region "Trashcan"

  [System.Runtime.InteropServices.DispId(50005), System.ComponentModel.Description("Returns the deleted AuthorizationSettingValues which were moved to the trashcan. A checkin empties the trashcan.")]
  public AuthorizationSettingValues Trashcan()
		{
			AuthorizationSettingValues result;
			try
			{
				CheckTimeStamp();
				OnAccess();

				// The trash collection has no parent, so SetRoot is needed for Root-based calls
				// such as Refresh to work.
				result = new AuthorizationSettingValues(null, true);
				result.m_isTrash = true;
				result.SetRoot(Root);
				foreach (System.Collections.DictionaryEntry tc in m_trashcan)
				{
					AuthorizationSettingValue m = (AuthorizationSettingValue)tc.Value;
					if (m != null) {
						result.m_Collection.Add(m.Identification(), m);
					}
				}

				// When nothing is cached, deleted members are loaded from storage. Load errors are
				// logged and swallowed, which leaves the result empty.
				if (result.Count == 0)
				{
					try
					{
						result.Refresh(true);
						foreach (DataObjectBase m in result)
						{
							// The indexer assignment overwrites any entry with the same ID instead
							// of failing on a duplicate.
							m_trashcan[m.Identification()] = m;
						}
					}
					catch (System.Exception e)
					{
						Log.WriteError(e);
					}
				}

				// An empty trashcan is reported as null, not as an empty collection.
				return result.Count == 0 ? null : result;
			}
			catch (System.Exception exc)
			{
				//NOTE: the using of this object should handle this particular exception for user display
				throw new COMTreeException(exc);
			}
		}
#endregion

		// Accessor functions

		[System.Runtime.InteropServices.ComVisible(false)]
		public override string ObjectType()
		{
			return "AuthorizationSettingValue";
		}

		// Internal functions

		internal override string IdentificationColumn()
		{
			return "ID";
		}

		internal override bool IsSsoMember()
		{
			return false;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		internal override bool CheckoutEnabled()
		{
			return true;
		}

		// Object creation

		protected internal override DataObjectBase CreateMember(System.Data.DataRow dr)
		{

			// The ID column is parsed with the Guid constructor, which throws on a value that is
			// not a GUID.
			System.Guid id = new System.Guid(dr[IdentificationColumn()].ToString());
			AuthorizationSettingValue result = Root.Factory.CreateAuthorizationSettingValue(id, this, IsReadOnly);

			if (result != null)
			{
				//Refresh the object unless it is valid and checked out
				if (!result.IsValid || !result.IsCheckedout)
				{
					result.Refresh(dr);
				}
			}
			try
			{
				// StampStatus is read as an integer and cast to EObjectStatus. Any failure here,
				// such as a missing column or DBNull, is silently ignored, so the member is still
				// returned but without InitStatus or PostInitialize having run.
				AlnoLix.ServerAPI.Database.EObjectStatus vEstatus = (AlnoLix.ServerAPI.Database.EObjectStatus)System.Convert.ToInt32(dr["StampStatus"]);
				result.InitStatus(vEstatus, false);
				result.PostInitialize();
			}
			catch (System.Exception)
			{
			}
			return result;

		}


  [System.Runtime.InteropServices.DispId(50010), System.ComponentModel.Description("Create a new AuthorizationSettingValue object and add it to the collection")]
  public AuthorizationSettingValue Add()
		{
			try
			{
				OnAccess();

				AuthorizationSettingValue result = null;
				if (!IsReadOnly)
				{
					// Each new member gets a fresh random GUID as its identification.
					System.Guid id = System.Guid.NewGuid();
					AuthorizationSettingValue memberResult = Root.Factory.CreateAuthorizationSettingValue(id, this, IsReadOnly);
					if (memberResult != null)
					{
						// New members start with the Inserted status, which separates them from
						// members loaded through CreateMember.
						memberResult.InitStatus(AlnoLix.ServerAPI.Database.EObjectStatus.Inserted, true);
						memberResult.PostInitialize();

						AddMemberToCollection(memberResult);

						result = memberResult;
					}
				}
				else
				{
					// Adding to a read-only collection throws. If the factory returns null, no
					// member is added and null is returned.
					throw new CollectionIsReadOnlyException(ObjectType());
				}

				return result;
			}
			catch (System.Exception exc)
			{
				//NOTE: the using of this object should handle this particular exception for user
				throw new COMTreeException(exc);
			}
		}

	}

}
