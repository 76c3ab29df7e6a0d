using System.Data.Common;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using EltaNor.DatabaseObjectModel;


namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Directing state of the event agent.
   /// </summary>
   public enum EventAgentState
   {
      /// <summary>
      /// Error is -1 and Any is 0, so Any is the default value of an unset field.
      /// </summary>
      Error = -1,
      Any = 0,
      Running = 1,
      Paused = 2,
      Stopped = 3,
      Deactivated = 4,
      // The names the client forms (186) use.
      PausedOrGreater = 5,
      StoppedOrGreater = 6,
   }

   /// <summary>
   /// Summary description for IAleaUserSettings.
   /// </summary>
   public interface IAleaUserSettings : IDatabaseAliasUserSettings
   {
      /// <summary>
      /// Gets/Sets required state of the event agent.
      /// </summary>
      EventAgentState EVARequiredState
      {
         get;
         set;
      }
   }
}
