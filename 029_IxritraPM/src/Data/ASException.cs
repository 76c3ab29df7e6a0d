using System;
using System.Runtime.Serialization;

namespace Ixritra.PM.Data
{
	[Serializable()]
	public class ASException : ApplicationException, ISerializable
	{
		private string _server;
		private string _database;
		private string _cube;

		// This constructor is used when converting serialized exceptions back to real exceptions.
		protected ASException(SerializationInfo data, StreamingContext context) : base(data, context)
		{
			// These keys must match the ones written in GetObjectData, or deserialization throws
			// SerializationException. Null fields round-trip as null.
			_server = data.GetString("SERVER");
			_database = data.GetString("DATABASE");
			_cube = data.GetString("CUBE");
		}

		public ASException(string message) : base(message)
		{
		}

		public ASException(string message, Exception innerException) : base(message, innerException)
		{
		}

		public ASException(string message, string server, string database, string cube) : base(message)
		{
			_server = server;
			_database = database;
			_cube = cube;
		}

		public ASException(string message, string server, string database, string cube, Exception innerException) : base(message, innerException)
		{
			_server = server;
			_database = database;
			_cube = cube;
		}

		public string Server
		{
			get
			{
				return _server;
			}
		}
		public string Database
		{
			get
			{
				return _database;
			}
		}
		public string Cube
		{
			get
			{
				return _cube;
			}
		}

		// Base exception overload, returns a string message that has the base exceptions message concatenated
		// with the exceptions Server, Database, and Cube.
		public override string Message
		{
			get
			{
				// A null server, database or cube shows as empty brackets, for example Server=[].
				string str = base.Message + " Server=[" + _server + "] Database=[" + _database + "] Cube=[" + _cube + "]";
				return str;
			}
		}

		// Costomize serialization.
		void ISerializable.GetObjectData(SerializationInfo data, StreamingContext context)
		{
			base.GetObjectData(data, context);
			// The key names here are the contract with the serialization constructor above.
			data.AddValue("SERVER", _server);
			data.AddValue("DATABASE", _database);
			data.AddValue("CUBE", _cube);
		}
	}
}
