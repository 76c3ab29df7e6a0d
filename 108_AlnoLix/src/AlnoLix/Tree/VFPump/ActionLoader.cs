/*
 * Holds a subsystem and action number pair, given directly or read from the attributes of an XML
 * element.
 */
using System;
using System.Xml;

namespace AlnoLix.Tree.VFPump
{
    class ActionLoader
    {
      private int action;
      private int subsystem;
      
      public ActionLoader(int subsystem,int action)
      {
         this.subsystem = subsystem;
         this.action = action;
      }
      
      public ActionLoader(XmlNode node)
      {
        // Only an element whose local name is "action" is read; any other node leaves both numbers
        // at zero.
        switch (node.LocalName)
        {
          case "action":
            foreach (System.Xml.XmlAttribute attr in node.Attributes)
            {
                // Attribute names are matched case-sensitively. Unknown attributes are ignored,
                // and a non-numeric value makes Convert.ToInt32 throw.
                switch (attr.LocalName)
                {
                    case "subsystem":
                        subsystem = Convert.ToInt32(node.Attributes[attr.LocalName].Value);
                        break;
                    case "action":
                        action = Convert.ToInt32(node.Attributes[attr.LocalName].Value);
                        break;
                }
            }
            break;
        }
         
      }
      
      public int Action
      {
         get 
         {
            return action;
         }
      } 

      public int Subsystem
      {
         get 
         {
            return subsystem;
         }
      } 
   }
}
