/*
 * Carries replication data as a stream on the local side and as a serialized byte array on the
 * wire. PrepareToTransfer copies the stream into the array before sending, and after
 * deserialization the Stream getter rebuilds a stream from that array.
 */
namespace ZalneZa.Repository.Contracts.DataContracts
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;
	using System.Runtime.Serialization;

	[DataContract]
	public class ReplicationDataStream
	{
		[DataMember]
		private byte[] _data;

		private Stream _stream; 

		public ReplicationDataStream(Stream replicationData)
		{
			_stream = replicationData;
		}

		public Stream Stream
		{
			get
			{
				if (_stream == null && _data != null)
				{
					// The rebuilt stream is a temporary file opened with DeleteOnClose, so the
					// file is removed when the stream is closed.
					_stream = File.Create(Path.GetTempFileName(), 4096, FileOptions.DeleteOnClose);
					using (var memoryStream = new MemoryStream(_data))
					{
						memoryStream.CopyTo(_stream);
						_stream.Position = 0;
					}
				}

				return _stream;
			}
		}

		public Int32 Length
		{
			get
			{
				if (Stream != null)
				{
					return (int)Stream.Length;
				}
				else if (_data != null)
				{
					return _data.Length;
				}

				return 0;
			}
		}

		public void PrepareToTransfer()
		{
			using (var memoreyStream = new MemoryStream())
			{
				// Copying starts at the stream's current position, so the array holds only the
				// bytes from there to the end.
				_stream.CopyTo(memoreyStream);
				memoreyStream.Position = 0;
				_data = memoreyStream.ToArray();
			}
		}
	}
}
