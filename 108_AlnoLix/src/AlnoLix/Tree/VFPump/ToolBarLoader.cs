/*
 * Reads a toolbar's id, description and names from an XML element. Attributes are matched without
 * regard to case, and the names come from the first "name" child through XmlHelper.GetNames. Name
 * combines the id and description into one string; for example, id 3 with description "Main" gives
 * "3.Main".
 */
using System;
using System.Xml;

namespace AlnoLix.Tree.VFPump
{
   /// <summary>
   /// This class is used to load a ToolBar from a configurationfile
   /// </summary>
   class ToolBarLoader
   {
      private System.Collections.Hashtable names;
      private int id;
      private string description = string.Empty;
      
      public ToolBarLoader(XmlNode node)
      {
         foreach (System.Xml.XmlAttribute attr in node.Attributes)
         {
             // Lower-casing the name lets "ID" or "Description" match as well; other attributes
             // are ignored, and a non-numeric id throws.
             switch (attr.LocalName.ToLower())
             {
                 case "id":
                     id = Convert.ToInt32(node.Attributes[attr.LocalName].Value);
                     break;
                 case "description":
                     description = node.Attributes[attr.LocalName].Value;
                     break;
               }
         }
         // Only the first "name" child is used. If none exists, the indexer yields null, which is
         // what gets passed to GetNames.
         names = XmlHelper.GetNames(node.SelectNodes("name")[0]);
      } 
   
      public System.Collections.Hashtable Names
      {
         get
         {
            return names;
         }
      }


      public string Description
      {
         get
         {
            return description;
         }
      }

      public int Id
      {
         get
         {
            return id;
         }
      }

      /// <summary>
      /// Toolbar name contructed by Id + . + Description
      /// </summary>
      public string Name
      {
         get
         {
            // A missing description gives just the id and a dot, such as "3.".
            return Id + "." + Description;
         }
      }
   }
}
