namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Defines the database alias settings interface
   /// </summary>
   public interface IDatabaseAliasSettings
   {
      /// <summary>
      /// Gets/Sets customly defined database properties.
      /// Accepts a ";" delimited string.
      /// </summary>
      string CustomProperties
      {         
         get;
        set;
      }

      /// <summary>
      /// Gets/Sets connection timeout in seconds.
      /// </summary>
      int ConnectionTimeOut
      {
         get;
         set;
      }

      /// <summary>
      /// Gets/Sets keep alive setting.
      /// </summary>
      bool KeepConnectionAlive
      {
         get;
         set;
      }
   }
}
