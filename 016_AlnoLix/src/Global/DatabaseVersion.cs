/*
 * Holds a four-part schema version built from integers, a System.Version or a dotted string, and
 * renders it in three ways: as a dotted interface version, as a full dotted schema version, or in
 * a compact form whose minor is one character from _chars. Equality and ordering compare major,
 * minor, build and revision in that order, and the remaining operators are derived from == and >.
 */
using System;

namespace AlnoLix.Global 
{
	#region DatabaseVersion -- class
	//This class allows comparing/querying the database schema version
	public sealed class DatabaseVersion 
	{
		//returns "major.minor"
		public string InterfaceVersion 
		{
			get { return string.Format("{0}.{1}", _major, _minor); }
		}

		//returns "major.minor.build.rev"
		public string SchemaVersion 
		{
			get { return string.Format("{0}.{1}.{2}.{3}", _major, _minor, _build, _revision); }
		}

		//returns "major" + (0-9, A-Z) 
		public string DbVersion 
		{
			get { return string.Format("{0}{1}", _major, _chars[_minor]); }
		}

		//returns "major.minor"
		public string OffsetInterfaceVersion(int offsetBy) 
		{
			return string.Format("{0}.{1}", _major, _minor - offsetBy);
		}

		//returns "major" + (0-9, A-Z) 
		public string OffsetDbVersion(int offsetBy) 
		{
			// Uses the same mapping after subtracting offsetBy from the minor; for 1.11 with
			// offset 1 the index is 10, giving "1A". The difference must stay within 0 to 35.
			return string.Format("{0}{1}", _major, _chars[_minor - offsetBy]);
		}

		//string writer
		public override string ToString() 
		{
			return SchemaVersion;
		}

		public int Major 
		{
			get { return _major; }
		}

		public int Minor 
		{
			get { return _minor; }
		}

		//constructor
		public DatabaseVersion(int major, int minor, int build, int revision) 
		{
			//If any of the parameters are invalid throw an exception.
			if(major < 1 || minor < 0 || build < 0 || revision < 0) 
			{
				throw new System.ArgumentException("Invalid version string.");
			}
			_major = major;
			_minor = minor;
			_build = build;
			_revision = revision;
		}

		public DatabaseVersion(System.Version version)
			: this(version.Major, version.Minor, version.Build, version.Revision) 
		{
		}

		public DatabaseVersion(string version) 
		{
			//If the parameter is invalid throw an exception.
			if(string.IsNullOrEmpty(version)) 
			{
				throw new System.ArgumentException("Invalid version string.");
			}
			// Parts past the fourth are ignored, and a missing build or revision becomes 0, so
			// "1.11" parses as 1.11.0.0.
			string[] parts = version.Split('.');
			if(parts == null || parts.Length < 2) 
			{
				throw new System.ArgumentException("Invalid version string.");
			}
			try 
			{
				_major = int.Parse(parts[0]);
				_minor = int.Parse(parts[1]);
				_build = (parts.Length > 2) ? int.Parse(parts[2]) : 0;
				_revision = (parts.Length > 3) ? int.Parse(parts[3]) : 0;
			}
			catch(Exception e) 
			{
				// int.Parse failures, whether bad format or overflow, are rewrapped so callers
				// only ever see ArgumentException, with the cause kept as the inner exception.
				throw new ArgumentException("Invalid version string.", e);
			}
		}

		public override bool Equals(object obj) 
		{
			return (obj is DatabaseVersion && obj as DatabaseVersion == this);
		}

		public override int GetHashCode() 
		{
			return _major + _minor + _build + _revision;
		}

		public static bool operator ==(DatabaseVersion x, DatabaseVersion y) 
		{
			if(object.ReferenceEquals(x, null) || object.ReferenceEquals(y, null)) 
			{
				return (object.ReferenceEquals(x, null) && object.ReferenceEquals(y, null));
			}
			return (x._major == y._major && x._minor == y._minor && x._build == y._build && x._revision == y._revision);
		}

		public static bool operator !=(DatabaseVersion x, DatabaseVersion y) 
		{
			return !(x == y);
		}

		public static bool operator >(DatabaseVersion x, DatabaseVersion y) 
		{
			if(x._major > y._major) 
			{
				return true;
			}
			else if(x._major == y._major) 
			{
				if(x._minor > y._minor) 
				{
					return true;
				}
				else if(x._minor == y._minor) 
				{
					if(x._build > y._build) 
					{
						return true;
					}
					else if(x._build == y._build) 
					{
						return x._revision > y._revision;
					}
				}
			}
			return false;
		}

		public static bool operator <(DatabaseVersion x, DatabaseVersion y) 
		{
			return (!(x > y) && !(x == y));
		}

		public static bool operator >=(DatabaseVersion x, DatabaseVersion y) 
		{
			return (x > y || x == y);
		}

		public static bool operator <=(DatabaseVersion x, DatabaseVersion y) 
		{
			return (x < y || x == y);
		}

		private int _major;
		private int _minor;
		private int _build;
		private int _revision;
		private static string _chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
	}
	#endregion
}
