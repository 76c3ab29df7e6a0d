/*
 * Renders one MDX axis clause into a shared MdxCommand, in the order set, an optional DIMENSION
 * properties clause, then " ON " and the axis name.
 */
using System.Collections.Generic;
using System.Linq;
using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Axes

{
  internal class Axis : IAxis, IResult
  {
    private readonly IAxisName _axisName;
    private readonly IProperties _properties;
    private readonly ISet _set;

    /// <summary>
    /// Leaves properties null, so generation writes no DIMENSION clause.
    /// </summary>
    internal Axis(IAxisName axisName, ISet set)
      : this(axisName, set, null)
    {
    }

    internal Axis(IAxisName axisName, ISet set, IProperties properties)
    {
      _axisName = axisName;
      _set = set;
      _properties = properties;
    }

    #region IAxis Members

    public void GenerateMDX(MdxCommand command)
    {
      _set.GenerateMDX(command);
      // No space is written between the set and "DIMENSION ".
      if (_properties != null)
      {
        command.Append("DIMENSION ");
        _properties.GenerateMDX(command);
      }
      command.Append(" ON ");
      _axisName.GenerateMDX(command);
    }

    #endregion

    public string GetAsString()
    {
      // A fresh command means the string holds only this axis.
      MdxCommand command = new MdxCommand();
      GenerateMDX(command);
      return command.Command;
    }
  }
}
