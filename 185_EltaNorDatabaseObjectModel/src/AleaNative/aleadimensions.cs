/*
 * Holds Alea dimensions keyed by string and exposes them as IDimensions; both enumerators walk the
 * dictionary's values, so enumeration yields dimensions rather than key/value pairs.
 */
using System.Collections.Generic;
using EltaNor.Common.Extenders;
using EltaNor.DatabaseObjectModel.Olap;

namespace EltaNor.DatabaseObjectModel.AleaNative
{
  internal class AleaDimensions : Dictionary<string, AleaDimension>, IDimensions
  {
    #region IEnumerable<IDimension> Members

    System.Collections.Generic.IEnumerator<IDimension> System.Collections.Generic.IEnumerable<IDimension>.GetEnumerator()
    {
      foreach (IDimension dim in (IEnumerable<AleaDimension>)this.Values)
        yield return dim;
    }

    #endregion

    #region IDimensions Members

    public IDimension this[string uniqueName]
    {
      // Lookup goes through the Get extension for AleaDimension rather than the dictionary
      // indexer.
      get { return this.Get<AleaDimension>(uniqueName); }
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return ((System.Collections.IEnumerable)this.Values).GetEnumerator();
    }

    #endregion
  }
}
