using System;
using System.Diagnostics;
using System.Runtime.Serialization;

using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Database.Connection
{
	/// <summary>
	/// ConnectionStringPacket
	/// </summary>
	[Serializable]
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	[DataContract]
	public class ConnectionStringPacket
	{
		/// <summary>
		/// Empty instance of <see cref="ConnectionStringPacket"/>.
		/// </summary>
		public static readonly ConnectionStringPacket Empty = new ConnectionStringPacket();

		/// <summary>
		/// Constructor
		/// </summary>
		public ConnectionStringPacket(ProviderType provider, DataSourceType dataSourceType, string connectionString)
		{
			Provider = provider;
			DataSourceType = dataSourceType;
			ConnectionString = connectionString;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ConnectionStringPacket()
		{
			Update(null);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ConnectionStringPacket(IConnectionStringBuilder connectionString)
		{
			Update(connectionString);
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public ConnectionStringPacket(ConnectionStringPacket other)
		{
			// Rejects null before copying, since the copy reads every member of other.
			ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("other", other);
			Provider = other.Provider;
			DataSourceType = other.DataSourceType;
			ConnectionString = other.ConnectionString;
		}

		/// <summary>
		/// Get provider type.
		/// </summary>
		[DataMember]
		public ProviderType Provider { get; private set; }

		/// <summary>
		/// Get data source type.
		/// </summary>
		[DataMember]
		public DataSourceType DataSourceType { get; private set; }

		/// <summary>
		/// Gets or sets the connection string.
		/// </summary>
		public string ConnectionString
		{
			get { return _plainConnectionString; }
			set { _plainConnectionString = value; }
		}

		[NonSerialized]
		private string _plainConnectionString;

		/// <summary>
		/// Updates the object with the connection string builder.
		/// </summary>
		/// <param name="builder">Connection string builder</param>
		public void Update(IConnectionStringBuilder builder)
		{
			if (builder == null)
			{
				// Without a builder the packet falls back to SqlServer over Ado with no connection
				// text; Empty and the parameterless constructor both get this state.
				Provider = ProviderType.SqlServer;
				DataSourceType = DataSourceType.Ado;
				ConnectionString = null;
				return;
			}

			Provider = builder.ProviderType;
			DataSourceType = builder.DataSourceType;
			// GetFull is taken rather than a partial form so Unpack can rebuild an equivalent
			// builder.
			ConnectionString = builder.GetFull();
		}

		/// <summary>
		/// Creates the connection string builder from the provider, data source type and connection string.
		/// </summary>
		public IConnectionStringBuilder Unpack()
		{
			// A null ConnectionString is passed through as is; how it is handled is left to
			// GetConnectionStringBuilder.
			return ConnectionStrings.GetConnectionStringBuilder(Provider, DataSourceType, ConnectionString);
		}
		
		/// <summary> 
		/// Clones object. 
		/// </summary> 
		/// <returns>New instance of the object</returns> 
		public ConnectionStringPacket Clone()
		{
			return new ConnectionStringPacket(this);
		}

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			// The connection text is left out so logs and UI output never show it.
			return string.Format("{0}({1}): <connection>", Provider, DataSourceType);
		}

		#region Equality

		/// <summary>
		/// Determines whether the specified <see cref="ConnectionStringPacket" />, is equal to this instance.
		/// </summary>
		/// <param name="other">The <see cref="ConnectionStringPacket" /> to compare with this instance.</param>
		/// <returns>
		/// <c>true</c> if the specified <see cref="ConnectionStringPacket" /> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		protected bool Equals(ConnectionStringPacket other)
		{
			// Connection text is compared ordinally and case-sensitively, so texts differing only
			// in case or key order are unequal.
			return
				Provider == other.Provider &&
				DataSourceType == other.DataSourceType &&
				string.Equals(ConnectionString, other.ConnectionString);
		}

		/// <summary>
		/// Determines whether the specified object is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
		/// <returns>
		/// <c>true</c> if the specified other is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Exact type match keeps equality symmetric between this class and any subclass.
			if (obj.GetType() != GetType()) return false;
			return Equals((ConnectionStringPacket)obj);
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
		/// </returns>
		public override int GetHashCode()
		{
			unchecked
			{
				int result = (int)Provider;
				result = (result * 397) ^ (int)DataSourceType;
				// Null text hashes as 0, matching Equals treating two nulls as equal.
				result = (result * 397) ^ (ConnectionString != null ? ConnectionString.GetHashCode() : 0);
				return result;
			}
		}

		/// <summary>
		/// Implements the operator ==.
		/// </summary>
		/// <param name="left">Left value.</param>
		/// <param name="right">Right value.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator ==(ConnectionStringPacket left, ConnectionStringPacket right)
		{
			// Goes through object.Equals, which handles null on either side before calling the
			// override.
			return Equals(left, right);
		}

		/// <summary>
		/// Implements the operator !=.
		/// </summary>
		/// <param name="left">Left value.</param>
		/// <param name="right">Right value.</param>
		/// <returns>The result of the operator.</returns>
		public static bool operator !=(ConnectionStringPacket left, ConnectionStringPacket right)
		{
			return !Equals(left, right);
		}

		#endregion

		private string DebuggerDisplay
		{
			// Shows the plain connection text, unlike ToString, so it only appears in the
			// debugger.
			get { return string.Format("{0}({1}): {2}", Provider, DataSourceType, ConnectionString); }
		}

		[OnSerializing]
		// ReSharper disable once UnusedMember.Local
		private void OnSerializing(StreamingContext context)
		{
			if (ConnectionString == null)
			{
				// A null connection is stored as null rather than encrypted, and read back as
				// null.
				_connectionString = null;
				return;
			}
			// Refreshed on every serialization, so the encrypted field always reflects the current
			// ConnectionString; a stale value from an earlier pass cannot be written.
			_connectionString = ConnectionStrings.EncryptConnectionString(ConnectionString);
		}

		[OnDeserialized]
		// ReSharper disable once UnusedMember.Local
		private void OnDeserialized(StreamingContext context)
		{
			if (_connectionString == null)
			{
				ConnectionString = null;
				return;
			}
			// Runs after all members are read, so the field already holds the stored encrypted
			// text; a mismatched key or format fails here during deserialization.
			ConnectionString = ConnectionStrings.DecryptConnectionString(_connectionString);
		}

		/// <summary>
		/// Serialized under the public property's name, so stored data holds only the encrypted
		/// text; the plain ConnectionString property carries no DataMember and is never written
		/// directly.
		/// </summary>
		[DataMember(Name="ConnectionString")]
		// ReSharper disable once InconsistentNaming
		private string _connectionString;
	}
}
