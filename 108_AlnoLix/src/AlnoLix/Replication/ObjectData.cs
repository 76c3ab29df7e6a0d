/*
 * Holds one object's class name, type, level and a set of named values, and writes or reads them
 * in a fixed binary layout. SaveData writes the class name, type, level and entry count, then for
 * each entry its key, its .NET type name and its value. LoadData clears every field and reads that
 * same layout back, so the two must stay in step. The value encodings cover null, Boolean, Int32,
 * Int64, String, Guid, Double and DateTime.
 */
using System;
using System.Collections.Generic;

using System.IO;

namespace AlnoLix.Replication
{
  public class ObjectData
  {
    private const string PROPERTY_ID = "ID";
    
    private int m_LevelCount = 0;
    private string m_ObjectType = String.Empty;
    /// <summary>
    /// Keys are kept sorted by the default string comparer, so SaveData writes entries in key order
    /// regardless of the order they were added.
    /// </summary>
    private SortedList<String, Object> m_ObjectData = new SortedList<string, object>();
    private string m_ClassName = String.Empty;
  
    public ObjectData()
    { }
    public ObjectData( string className, string objectType, int level )
    {
      m_ClassName   = className;
      m_ObjectType  = objectType;
      m_LevelCount      = level;
    }

    /// <summary>
    /// The first value for a key is kept and later calls with the same key are ignored; a null key
    /// throws from SortedList.
    /// </summary>
    public void AddData( string propertyname, object data )
    {
      if ( !m_ObjectData.ContainsKey( propertyname ) )
      {
        m_ObjectData.Add( propertyname, data );
      }
    }
    public string ObjectType
    { 
      get { return m_ObjectType; }
    }

    public string ClassName
    {
      get { return m_ClassName; }
    }

    public int Level
    {
      get { return m_LevelCount; }
    }
    
    public SortedList<String, Object> Data
    {
      get { return m_ObjectData; }
    }
    
    public int Count 
    {
      get { return m_ObjectData.Count; }
    }

    public object GetObject ( string key )
    {
      if ( m_ObjectData.ContainsKey( key ) )
      {
        return m_ObjectData[key];
      }

      return null;
    }

    /// <summary>
    /// Returns the upper-cased text of the value stored under ID. When that key is missing or its
    /// value is null, it returns the upper-cased text of Guid.Empty.
    /// </summary>
    public string ID
    {
      get { 
          if ( m_ObjectData.ContainsKey( ObjectData.PROPERTY_ID )  )
          {
              object objID  = m_ObjectData[ObjectData.PROPERTY_ID];
              if ( objID != null )
                  return objID.ToString().ToUpper();
          }

          Guid guid = Guid.Empty;
          return guid.ToString().ToUpper();
      }
    }

    /// <summary>
    /// Joins type and ID with no separator; for example, type Tab with ID 42 gives Tab42.
    /// </summary>
    public string Key
    {
      get 
      { 
      return ObjectType + ID; 
      }
    }

    /// <summary>
    /// All fields are reset before reading, so a read that fails partway leaves a partly filled
    /// object rather than the previous content.
    /// </summary>
    public void LoadData(  BinaryReader binaryreader )
    {
      // reset attributes
      m_ClassName   = String.Empty;
      m_ObjectType  = String.Empty;
      m_LevelCount      = 0;
      m_ObjectData.Clear();

      // read normal attributes
      m_ClassName   =     binaryreader.ReadString();
      m_ObjectType  =     binaryreader.ReadString();
      m_LevelCount      =     binaryreader.ReadInt32();

      // read data depending on data type
      int count = binaryreader.ReadInt32();
      for ( int i=0; i < count; i++ )
      {
        string sKey = binaryreader.ReadString();
        string sType = binaryreader.ReadString();
        object objValue = null;
        // A Guid is read from its string form and a DateTime from ticks, matching SaveData. A type
        // name not listed leaves the value null without reading any bytes.
        switch ( sType )
        {
          case "null"               : objValue = null;
                                      break;

          case "System.Boolean"     : objValue = binaryreader.ReadBoolean();
                                      break;

          case "System.Int32"       : objValue = binaryreader.ReadInt32();
                                      break;

          case "System.Int64"       : objValue = binaryreader.ReadInt64();
                                      break;

          case "System.String"      : objValue = binaryreader.ReadString();
                                      break;
            
          case "System.Guid"        : string sID = binaryreader.ReadString();
                                      objValue = new Guid(sID);
                                      break;
                                    
          
          case "System.Double"      : objValue = binaryreader.ReadDouble();
                                      break;

          case "System.DateTime"    : Int64 iDate = binaryreader.ReadInt64();
                                      objValue = new DateTime(iDate);
                                      break;
                                    
        }
        // Add throws when the stream repeats a key, unlike AddData.
        m_ObjectData.Add( sKey, objValue );
      }

    }

    public void SaveData( BinaryWriter binarywriter )
    {
      // store normal attributes
      binarywriter.Write(ClassName);
      binarywriter.Write(ObjectType);
      binarywriter.Write(Level);
      
      // store data depending on data type
      int count = m_ObjectData.Count;
      binarywriter.Write( count );
      for ( int i=0; i < count; i++ )
      {
        // Keys[i] walks the entries in sorted key order.
        string sKey = m_ObjectData.Keys[i];
        binarywriter.Write(sKey);
        object obj  = m_ObjectData[sKey];
        if ( obj != null )
        {
          Type type   = obj.GetType();
          string sType = type.ToString();
          binarywriter.Write(sType);
          
          switch (sType )
          {
            case "System.Boolean"     : binarywriter.Write( (bool) obj );
                                        break;

            case "System.Int32"       : binarywriter.Write( (int) obj);
                                        break;

            case "System.Int64"       : binarywriter.Write( (Int64) obj);
                                        break;

            case "System.String"      : binarywriter.Write( (string) obj );
                                        break;
            
            // A Guid is written as its default string form and a DateTime as Ticks, so the
            // DateTime Kind is not stored and comes back unspecified.
            case "System.Guid"        : Guid guid = (Guid)obj;
                                        binarywriter.Write(guid.ToString());
                                        break;

            case "System.Double"      : binarywriter.Write( (Double)obj);
                                        break;

            case "System.DateTime"    : DateTime date = (DateTime)obj;
                                        binarywriter.Write(date.Ticks);
                                        break;
            }

        }
        else
        {
          string sType = "null";
          binarywriter.Write( sType ); // write the NULL information to the Stream
        }
      }
    }

  }
}
