/*
 * Maps a list of book folders to and from XML. Load reads each child of an optional BookFolders
 * element into a new BookFolder, and Save writes that element only when at least one folder
 * exists.
 */
using System.Collections.Generic;
using QuateTo.Tools.Xml;
using System.Runtime.Serialization;
using XmlLoader = QuateTo.Tools.Xml.XmlLoader;
using XmlBuilder = QuateTo.Tools.Xml.XmlBuilder;

namespace EvroLix.WSDataProvider.Books
{
  [DataContract]
  public class BookTree : XmlObject
  {
    public BookTree()
    {
      Folders = new List<BookFolder>();
    }

    [DataMember]
    public List<BookFolder> Folders { get; private set; }

    protected override void Load(XmlLoader loader)
    {
      if (loader.SelectElement("BookFolders"))
      {
        BookFolder folder;
        // Each folder is added to Folders before LoadInternal fills it, and entries are appended
        // to the existing list.
        loader.ForEachChildElement(() => 
        {
          folder = new BookFolder();
          Folders.Add(folder);
          folder.LoadInternal(loader); 
        });
        loader.UnselectElement();
      }
    }

    protected override void Save(XmlBuilder builder)
    {
      if (Folders.Count > 0)
      {
        builder.BeginElement("BookFolders");
        foreach (BookFolder folder in Folders)
          folder.SaveInternal(builder);
        builder.EndElement();
      }
    }
  }
}
