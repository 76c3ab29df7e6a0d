/*
 * Locates each section of a package file by an (Id, StartOffset, Size) triple, written as three
 * Int32 values. PackageStructures is the ordered table of these entries, written as a count
 * followed by the entries. Offsets come from the stream position during writing. The table is
 * written once as a placeholder and later rewritten in place at the offset remembered from the
 * first write or from loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace ZalneZa.Common.Content
{
  internal class PackageStructure
  {
    /// <summary>
    /// -1 marks an unset field, and such an entry fails IsValid.
    /// </summary>
    public PackageStructure() : this(-1, -1, -1)
    {
    }

    public PackageStructure(int id) : this(id, -1, -1)
    {
    }

    public PackageStructure(int id, int offset, int size)
    {
      Id = id;
      StartOffset = offset;
      Size = size;
    }

    public int Id { get; private set; }
    public int StartOffset { get; private set; }
    public int Size { get; private set; }

    public bool IsValid
    {
      get
      {
        // A size of 0 is valid, which lets an empty identity block pass the final save check.
        return Id > 0 && StartOffset >= 0 && Size >= 0;
      }
    }

    public void RecordStart(Stream source)
    {
      StartOffset = (int)source.Position;
    }

    public void RecordEnd(Stream source)
    {
      // RecordStart must come first. A start of 30 and an end position of 72 give a size of 42.
      Size = (int)source.Position - StartOffset;
    }

    public void Load(BinaryReader reader)
    {
      Id = reader.ReadInt32();
      StartOffset = reader.ReadInt32();
      Size = reader.ReadInt32();
    }

    public void Save(BinaryWriter writer, bool checkValidity)
    {
      if (checkValidity && !IsValid)
      {
        throw new PackageFormatException(GetType(), "Package structure descriptor {0} is invalid.", Id);
      }

      writer.Write(Id);
      writer.Write(StartOffset);
      writer.Write(Size);
    }
  }

  internal class PackageStructures : System.Collections.Generic.IEnumerable<PackageStructure>
  {
    /// <summary>
    /// Ids 1 and 2 are reserved, and the constructor seeds them so that a new package can be saved.
    /// </summary>
    public const int IdentityStructureId = 1;
    public const int ManifestStructureId = 2;

    private List<PackageStructure> _structures;
    private int _startOffset;

    public PackageStructures()
    {
      _structures = new List<PackageStructure>();
      _structures.Add(new PackageStructure(IdentityStructureId));
      _structures.Add(new PackageStructure(ManifestStructureId));
    }

    public int Count
    {
      get
      {
        return _structures.Count;
      }
    }

    public PackageStructure this[int id]
    {
      get
      {
        return _structures.FirstOrDefault(s => s.Id == id);
      }
    }

    public PackageStructure Add(int offset, int size)
    {
      // A new id is one above the largest; with ids 1 and 2 it gets 3. Max throws on an empty
      // table.
      var id = _structures.Max(s => s.Id) + 1;

      var structure = new PackageStructure(id, offset, size);
      _structures.Add(structure);

      return structure;
    }

    public void Remove(PackageStructure structure)
    {
      _structures.Remove(structure);
    }

    public void RemoveAll()
    {
      _structures.Clear();
    }

    public IEnumerator<PackageStructure> GetEnumerator()
    {
      return _structures.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    public void Load(BinaryReader reader)
    {
      // Remembers where the table starts so a later Save with assurePossition rewrites it in
      // place. Entries are appended to any already present.
      _startOffset = (int)reader.BaseStream.Position;
      var count = reader.ReadInt32();

      for (var i = 0; i < count; i++)
      {
        var structure = new PackageStructure();
        structure.Load(reader);

        _structures.Add(structure);
      }
    }

    public void Save(BinaryWriter writer, bool assurePossition)
    {
      // Zero means no start has been recorded yet, so the first Save takes the current position.
      if (_startOffset == 0)
      {
        _startOffset = (int)writer.BaseStream.Position;
      }

      if (assurePossition)
      {
        // Seeking back requires a seekable stream.
        writer.BaseStream.Position = _startOffset;
      }

      writer.Write(_structures.Count);

      foreach(var structure in _structures)
      {
        // Entries are validated only on the rewriting pass, because placeholders legitimately hold
        // -1.
        structure.Save(writer, assurePossition);
      }
    }
  }
}
