/*
 * Writes and reads the replication container as one BinaryWriter/BinaryReader stream in UTF-8: a
 * header string and format version, the descriptor fields, a counted list of objects, then the
 * data and audit blocks, each preceded by an Int64 length. WriteReplicationData and the
 * ReplicationDataReader constructor must keep the same fields in the same order, since nothing in
 * the stream names them. The reader parses everything at construction and copies both blocks into
 * byte arrays. It then restores a seekable stream's position and turns any parsing failure into
 * ReplicationInvalidImportFileException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;

namespace ZalneZa.Repository.Common.Replication
{
  /// <summary>
  /// The container of a replication export: the descriptor of what it holds, then the replication data
  /// and the audit data, each framed by its length.
  /// </summary>
  public static class CommonReplication
  {
    /// <summary>
    /// Written as a length-prefixed string; the reader rejects a stream whose first string is
    /// anything else.
    /// </summary>
    private const string Header = "COS-ReplicationData";
    private const int FormatVersion = 1;

    /// <summary>
    /// A reader of a container; a stream that is no container is refused. The stream is left at the
    /// position it had, so that it can be read again.
    /// </summary>
    public static IReplicationDataReader GetReplicationDataReader(Stream data)
    {
      return new ReplicationDataReader(data);
    }

    /// <summary>
    /// Writes a container to output, which stays open.
    /// </summary>
    public static void WriteReplicationData(Stream output, IReplicationDescriptor information, Stream data, Stream audit)
    {
      // leaveOpen is true, so disposing the writer at the end of the using block leaves output
      // open for the caller.
      using (var writer = new BinaryWriter(output, Encoding.UTF8, true))
      {
        writer.Write(Header);
        writer.Write(FormatVersion);
        // Null ids and versions are written as empty strings, which the reader turns back into
        // null.
        writer.Write(information.RepositoryId == null ? string.Empty : information.RepositoryId.ToString());
        // Stored as its integer value; the reader casts it back without checking it against the
        // defined ReplicationArea values.
        writer.Write((int)information.ContentType);
        writer.Write(information.Comment ?? string.Empty);
        writer.Write(information.AuditSetting);
        writer.Write(information.CommandTimeout);
        writer.Write(information.HasSsoLink);
        writer.Write(information.ApplicationVersion == null ? string.Empty : information.ApplicationVersion.ToString());
        writer.Write(information.DatabaseSchemaVersion == null ? string.Empty : information.DatabaseSchemaVersion.ToString());
        // A null object list is written as count 0, which reads back as an empty list.
        var objects = information.Objects ?? new List<ReplicationObjectInfo>();
        writer.Write(objects.Count);
        foreach (var item in objects)
        {
          writer.Write(item.Id.ToString());
          writer.Write(item.Name ?? string.Empty);
          writer.Write(item.MetadataType ?? string.Empty);
        }
        // Data comes before audit, the order in which the reader fills _data and _audit.
        WriteBlock(writer, data);
        WriteBlock(writer, audit);
      }
    }

    private static void WriteBlock(BinaryWriter writer, Stream block)
    {
      // The block is copied from its current position into memory first, so its length is known
      // even for a stream that cannot report one. A null block yields length 0 and no bytes.
      var bytes = new MemoryStream();
      if (block != null)
        block.CopyTo(bytes);
      // MemoryStream.Length is a long, so eight bytes are written. A 5-byte block becomes the
      // Int64 5 followed by those 5 bytes, as ReadBlock expects.
      writer.Write(bytes.Length);
      bytes.WriteTo(writer.BaseStream);
    }

    private sealed class ReplicationDataReader : IReplicationDataReader
    {
      private readonly Stream _stream;
      private readonly byte[] _data;
      private readonly byte[] _audit;

      public ReplicationDataReader(Stream stream)
      {
        ArgumentValidator.IsNotNull("stream", stream);
        _stream = stream;
        // Dispose closes the source stream unless the caller sets IsStreamOwner to false.
        IsStreamOwner = true;

        // A stream that cannot seek is left where parsing stopped, which is after the audit block
        // on success.
        var start = stream.CanSeek ? stream.Position : 0;
        try
        {
          var reader = new BinaryReader(stream, Encoding.UTF8, true);
          if (reader.ReadString() != Header)
            throw new ReplicationInvalidImportFileException(typeof(CommonReplication));

          var information = new ReplicationDescriptor { Version = reader.ReadInt32() };
          var repositoryId = reader.ReadString();
          information.RepositoryId = repositoryId.Length == 0 ? null : new ObjectId(repositoryId);
          information.ContentType = (ReplicationArea)reader.ReadInt32();
          information.Comment = reader.ReadString();
          information.AuditSetting = reader.ReadBoolean();
          information.CommandTimeout = reader.ReadInt32();
          information.HasSsoLink = reader.ReadBoolean();
          var applicationVersion = reader.ReadString();
          information.ApplicationVersion = applicationVersion.Length == 0 ? null : new Version(applicationVersion);
          var schemaVersion = reader.ReadString();
          information.DatabaseSchemaVersion = schemaVersion.Length == 0 ? null : new DatabaseVersion(schemaVersion);
          for (var count = reader.ReadInt32(); count > 0; count--)
            information.Objects.Add(new ReplicationObjectInfo(new ObjectId(reader.ReadString()), reader.ReadString(), reader.ReadString()));
          Information = information;

          // Both blocks are read whole into memory, so GetReplicationData and GetAuditData no
          // longer need the stream.
          _data = ReadBlock(reader);
          _audit = ReadBlock(reader);
        }
        catch (ReplicationInvalidImportFileException)
        {
          throw;
        }
        catch (Exception)
        {
          // Every other failure becomes the same invalid-file exception: a truncated stream, text
          // that ObjectId, Version or DatabaseVersion reject, or an oversized block length. The
          // exception caught above passes through unchanged.
          throw new ReplicationInvalidImportFileException(typeof(CommonReplication));
        }
        finally
        {
          // Runs on success and on failure, so a seekable stream is always back at its starting
          // position.
          if (stream.CanSeek)
            stream.Position = start;
        }
      }

      private static byte[] ReadBlock(BinaryReader reader)
      {
        // checked turns a length above int.MaxValue into an OverflowException, and a negative
        // length makes ReadBytes throw. Both end as invalid-file exceptions in the constructor.
        var length = checked((int)reader.ReadInt64());
        var bytes = reader.ReadBytes(length);
        // ReadBytes returns fewer bytes instead of throwing when the stream ends early, so a
        // truncated block is caught here.
        if (bytes.Length != length)
          throw new EndOfStreamException();
        return bytes;
      }

      public bool IsStreamOwner { get; set; }

      public IReplicationDescriptor Information { get; private set; }

      public Stream GetReplicationData()
      {
        // Each call returns a new read-only stream over the same array, so callers can read a
        // block more than once and independently.
        return new MemoryStream(_data, false);
      }

      public Stream GetAuditData()
      {
        return new MemoryStream(_audit, false);
      }

      public void Dispose()
      {
        if (IsStreamOwner)
          _stream.Dispose();
      }
    }
  }

  /// <summary>
  /// What a replication container holds, as its writer gives it.
  /// </summary>
  public class ReplicationDescriptor : IReplicationDescriptor
  {
    public ReplicationDescriptor()
    {
      // Created here so the reader can add objects without checking for null.
      Objects = new List<ReplicationObjectInfo>();
    }

    public ObjectId RepositoryId { get; set; }
    public List<ReplicationObjectInfo> Objects { get; set; }
    public System.Version ApplicationVersion { get; set; }
    public DatabaseVersion DatabaseSchemaVersion { get; set; }
    public ReplicationArea ContentType { get; set; }
    public string Comment { get; set; }
    public bool AuditSetting { get; set; }
    public int CommandTimeout { get; set; }
    public int Version { get; set; }
    public bool HasSsoLink { get; set; }
  }
}
