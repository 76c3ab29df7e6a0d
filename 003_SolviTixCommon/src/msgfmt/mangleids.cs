/*
 * Lowercases resource ids and cuts any id longer than 100 characters down to its first 100. It can
 * optionally check the result against a table of ids already in use, and throws MangleException
 * with the id and the kind of clash when it finds one. The exception carries both values through
 * serialization.
 */
using System;
using System.Collections;
using System.Security.Permissions;

namespace msgfmt
{
	[Serializable]
	public class MangleException : System.ArgumentException {
		private const string MANGLE_ID = "mangle_id";
		private const string MANGLE_EXCEPTION_TYPE = "mangle_exception_type";
		
		private string m_id;
		private MangleExceptionType m_type;

		public MangleException(string id, MangleExceptionType type) : base() {
			m_id = id;
			m_type = type;
		}
		
		/// <summary>
		/// Reads back the id and type from the same keys that GetObjectData writes.
		/// </summary>
		protected MangleException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
			m_id = info.GetString(MANGLE_ID);
			m_type = (MangleExceptionType) info.GetValue(MANGLE_EXCEPTION_TYPE, typeof(MangleExceptionType));
		}

		public string Id {
			get {
				return m_id;
			}
		}
		
		public MangleExceptionType Type {
			get {
				return m_type;
			}
		}

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue(MANGLE_ID, m_id);
			info.AddValue(MANGLE_EXCEPTION_TYPE, m_type);
		}
	}

	public class mangleids
	{
		public const int MANGLESIZE = 100;

		public static string GetMangledId (string id)
		{
			return GetMangledId(null, id);
		}

		/// <summary>
		/// The single-argument overload passes no table, so there only the lowercasing and cutting
		/// happen. With a table, a 120-character id whose first 100 lowercased characters already
		/// appear as a key fails as DuplicateMangledId.
		/// </summary>
		public static string GetMangledId (Hashtable entries, string id)
		{
			// compute id in lower case, and then mangle if too long
			string tempId = id.ToLower();

			if (tempId.Length > MANGLESIZE)
			{	// mangle on the first 100 characters
				string mangled = tempId.Substring(0, MANGLESIZE);
				if (entries != null && entries.Contains(mangled))
				{
					throw new MangleException(mangled, MangleExceptionType.DuplicateMangledId);
				}
				return mangled;
			}
			else
			{	// use string as is, if already exists die
				if (entries != null && entries.Contains(tempId))
				{
					throw new MangleException(tempId, MangleExceptionType.DuplicateId);
				}
				return tempId;
			}
		}
	}
}
