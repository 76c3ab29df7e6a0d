/*
 * Supplies a fixed set of text tokens through read-only static properties, each returning one
 * string literal, so code in the same assembly can refer to a token by property instead of
 * repeating the literal. The properties share no state and need no call order. Because C# interns
 * literals, every call to a given property yields the same string instance.
 */
using System;

namespace EvroLix.DecisionView {
   /// <summary>
   /// The class is public, but every property is internal, so code outside this assembly can see
   /// the type but none of its tokens.
   /// </summary>
   public static class DVXmlText {
      /// <summary>
      /// Each getter returns its literal unchanged. For most properties the text matches the
      /// property name exactly. Renaming a property leaves its text alone, while editing a literal
      /// changes the value every caller receives.
      /// </summary>
      internal static String solvitix {
         get {
            return "solvitix";
         }
      }
      internal static String views {
         get {
            return "views";
         }
      }
      internal static String view {
         get {
            return "view";
         }
      }
      internal static String datasource {
         get {
            return "datasource";
         }
      }
      internal static String cube {
         get {
            return "cube";
         }
      }
      internal static String omitMissing {
         get {
            return "omitMissing";
         }
      }
      internal static String none {
         get {
            return "none";
         }
      }
      internal static String rows {
         get {
            return "rows";
         }
      }
      internal static String columns {
         get {
            return "columns";
         }
      }
      internal static String both {
         get {
            return "both";
         }
      }
      internal static String writebackEnabled {
         get {
            return "writebackEnabled";
         }
      }
      internal static String dimensions {
         get {
            return "dimensions";
         }
      }
      internal static String dimension {
         get {
            return "dimension";

         }
      }
      internal static String uniqueName {
         get {
            return "uniqueName";
         }
      }
      internal static String name {
         get {
            return "name";
         }
      }
      internal static String customName {
         get {
            return "customName";
         }
      }
      internal static String memberOn {
         get {
            return "memberOn";
         }
      }
      internal static String label {
         get {
            return "label";
         }
      }
      internal static String expandDirection {
         get {
            return "expandDirection";
         }
      }
      /// <summary>
      /// Properties that each hold a short word, such as up and down here, are separate tokens with
      /// no link between them in this class.
      /// </summary>
      internal static String up {
         get {
            return "up";
         }
      }
      internal static String down {
         get {
            return "down";
         }
      }
      internal static String activeMember {
         get {
            return "activeMember";
         }
      }
      internal static String allowedMembers {
         get {
            return "allowedMembers";
         }
      }
      internal static String selection {
         get {
            return "selection";
         }
      }
      internal static String member {
         get {
            return "member";
         }
      }
      internal static String keyword {
         get {
            return "keyword";
         }
      }
      internal static String selectionFunction {
         get {
            return "selectionFunction";
         }
      }
      internal static String type {
         get {
            return "type";
         }
      }
      /// <summary>
      /// These three literals begin with a capital letter, unlike most tokens here. String
      /// comparison in .NET is case-sensitive by default, so "Self" and "self" count as different
      /// strings.
      /// </summary>
      internal static String Self {
         get {
            return "Self";
         }
      }
      internal static String Children {
         get {
            return "Children";
         }
      }
      internal static String Descendants {
         get {
            return "Descendants";
         }
      }
      internal static String includeSelf {
         get {
            return "includeSelf";
         }
      }
      internal static String orientation {
         get {
            return "orientation";
         }
      }
      internal static String axes {
         get {
            return "axes";
         }
      }
      internal static String axis {
         get {
            return "axis";
         }
      }
      /// <summary>
      /// Here the property name and its text differ: axisDirection returns "direction", not
      /// "axisDirection". Code that matches on the text must use "direction".
      /// </summary>
      internal static String axisDirection {
         get {
            return "direction";
         }
      }
      /// <summary>
      /// axisHorizontal returns "horizontal" and axisVertical returns "vertical", so neither text
      /// keeps the axis prefix from its property name.
      /// </summary>
      internal static String axisHorizontal {
         get {
            return "horizontal";
         }
      }
      internal static String axisVertical {
         get {
            return "vertical";
         }
      }
      internal static String group {
         get {
            return "group";
         }
      }
      internal static String slicers {
         get {
            return "slicers";
         }
      }
      internal static String styles {
         get {
            return "styles";
         }
      }
      /// <summary>
      /// Like every other property, gridStyle returns a compile-time literal. Its value can't
      /// change at run time, and changing it means editing this getter.
      /// </summary>
      internal static String gridStyle {
         get {
            return "gridStyle";
         }
      }
   }
}
