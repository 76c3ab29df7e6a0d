using QuateTo.Tools.Xml;
using System.Collections.Generic;
using QuateTo.ObjectModel;
using EltaNor.Common;
using AlnoLix.ObjectModel;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Calculated member collection.
   /// </summary>
   public interface ICalculations : INamedRepositoryObjects<ICalculation, CalculationEventArgs>
   {
      /// <summary>
      /// Adds a calculated member to the collection.
      /// </summary>
      ICalculation Add(string name, IHierarchy hierarchy);

      /// <summary>
      /// Adds a calculated member to the collection.
      /// </summary>
      ICalculation Add(string name, string description, IHierarchy hierarchy);

      /// <summary>
      /// Pastes a set from the clipboard.
      /// </summary>
      IList<ICalculation> Paste(XmlLoader loader, IHierarchy hierarchy);

      /// <summary>
      /// Copies the set to the clipboard.
      /// </summary>
      void Copy(XmlBuilder builder);
   }
}
