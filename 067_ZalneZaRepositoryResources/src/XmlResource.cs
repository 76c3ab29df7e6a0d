/*
 * Maps object ids to XML text embedded as manifest resources in this assembly and serves that text
 * on demand. On first use, an embedded index of guid/path pairs is read into _xmlMappings. GetXml
 * looks each id up there, reads the named resource from the XML folder, and keeps the text in
 * _xmls so later calls skip the read. Any error or missing resource yields null.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Threading;
using ZalneZa.Common.Xml;

namespace ZalneZa.Repository.Resources
{
  public static class XmlResource
  {
    #region consts and fields

    const  string XmlMappingResource = "XmlDefinition-GuidPath.xml";
    const  string XmlResourcePath     = "XML";

    static Dictionary<ObjectId, String>       _xmlMappings;
    static ConcurrentDictionary<ObjectId, String> _xmls;

    static readonly Object _lock;

    #endregion

    #region constructors

    static XmlResource ()
    {
      _lock  = new Object();

      _xmls   = new ConcurrentDictionary<ObjectId,String>();
    }

    #endregion

    #region methods

    /// <summary>
    /// Load XML definition from resource if not already loaded
    /// </summary>
    public static String GetXml (ObjectId id)
    {
      ArgumentValidator.IsNotNullOrEmpty("id", id);

      // The id-to-path index is built once, guarded by _lock, before any lookup can use
      // _xmlMappings.
      ThreadHelper.EnsureInitialized(ref _xmlMappings, LoadXmlMappings, _lock);

      String result;

      if (!_xmls.TryGetValue(id, out result))
      {
        String xmlPath;

        if (!_xmlMappings.TryGetValue(id, out xmlPath))
        {
          // Ids absent from the index return null and are not cached.
          return null;
        }

        lock (_lock)
        {
          // TryAdd keeps the first value stored for an id, and a null from a failed read is cached
          // too.
          result = LoadResource(XmlResourcePath, xmlPath);

          _xmls.TryAdd(id, result);
        }
      }
      
      return result;
    }

    private static Dictionary<ObjectId, String> LoadXmlMappings ()
    {
      Dictionary<ObjectId, String> xmlMappings = new Dictionary<ObjectId, String>();

      try
      {
        String xmlPath = ".XML.";
        // Each resource name is cut to the part after ".XML." so it can be compared with the
        // relative paths in the index.
        List<String> names = typeof(XmlResource).Assembly.GetManifestResourceNames()
          .Select(n => n.Substring(n.IndexOf(xmlPath) + xmlPath.Length))
          .ToList();

        String xmlIndex = LoadResource(null, XmlMappingResource);

        if (!String.IsNullOrEmpty(xmlIndex))
        {
          XmlLoader loader = new XmlLoader(xmlIndex, false);

          if (loader.SelectElement("GUIDPATHS"))
          {
            loader.ForEachChildElement(() =>
              {
                ObjectId id;
                String   xmlResource;

                loader.ReadAttribute<ObjectId>("guid", out id);
                loader.ReadAttribute<String>("path", out xmlResource);

                // Paths match ignoring case, the resource's own casing is stored, and index
                // entries without a resource are dropped.
                xmlResource = names.FirstOrDefault(n => String.Compare(n, xmlResource, StringComparison.OrdinalIgnoreCase) == 0);

                if (xmlResource != null)
                {
                  xmlMappings.Add(id, xmlResource);
                }
              }
            );
            
            loader.UnselectElement();
          }
        }
      }
      catch { }

      return xmlMappings;
    }

    private static String LoadResource (String localPath, String name)
    {
      try
      {
        Assembly assembly = typeof(XmlResource).Assembly;

        // For assembly "A", localPath "XML" and name "x.xml" this gives "A.XML.x.xml"; an empty
        // localPath gives "A.x.xml".
        String resource = String.Format("{0}.{1}{2}{3}", assembly.GetName().Name, localPath, String.IsNullOrEmpty(localPath) ? String.Empty : ".", name);

        using (Stream res = assembly.GetManifestResourceStream(resource))
        {
          if (res != null)
          {
            using (StreamReader reader = new StreamReader(res))
            {
              return reader.ReadToEnd();
            }
          }
        }
      }
      catch (Exception) { }

      return null;
    }
    
    #endregion
  }
}
