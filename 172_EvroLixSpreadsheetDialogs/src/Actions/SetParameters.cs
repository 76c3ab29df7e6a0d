using System;
using EltaNor.ObjectModel;
using System.Collections.Generic;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using System.Windows.Forms;
using System.ComponentModel;
using EvroLix.SpreadsheetDialogs.Actions;

namespace EvroLix.SpreadsheetDialogs.Actions
{
  /// <summary>
  /// This action is for setting parametes.
  /// </summary>
  public class SetParameters : Action
  {
		#region Constructors
    /// <summary>
    /// Object constructor
    /// </summary>
    /// <param name="appConnection">Application Connection</param>
    /// <param name="actionsList">Actions list.</param>
    public SetParameters(IApplicationConnection appConnection, ActionsList actionsList)
			: base(appConnection, actionsList)
		{
			foreach (IActionParameter param in GetDefaultSettings())
			{
				// Defaults are added through AddSetting, which may mark the action modified, hence
				// the reset below.
				this.AddSetting(param);
			}
      //after the settings have been initialised, the Action is flagged as NOT modified
      IsModified = false;
    }

		#endregion //Constructors
    //-------------------------------------------------------------
		#region Type
    /// <summary>
    /// Description: Gets the action type. <p />
    /// Allowed values: read only
    /// </summary>
    public override ActionTypes Type
    {
      get
      {
        return ActionTypes.SetParameters;
      }
    }
		#endregion //Type
		//-------------------------------------------------------------
		#region RequiredSettings
		/// <summary>
    /// Description: Gets list of required settings for the action. <p />
    /// Allowed values: read only
    /// </summary>
    public override  List<ParameterTypes> RequiredSettings
    {
    	get 
    	{
    	  List<ParameterTypes> list = base.RequiredSettings;
    	  return list;
    	}
    }
		#endregion //RequiredSettings
    /// <summary>
    /// This action is not allowed when printed.
    /// </summary>
    public override List<ActionModes> ForbiddenModes
    {
      get
      {
        List<ActionModes> list = base.ForbiddenModes;
        // The base list is extended here, adding the printed mode to whatever the base forbids.
        list.Add(ActionModes.WhenPrinted);
        return list;
      }
    }
    /// <summary>
    /// This action allows parameters.
    /// </summary>
    public override bool AllowParameters
    {
      get
      {
        return true;
      }
    }
    /// <summary>
    /// Cannot have the OPTIONAL.
    /// </summary>
    public override bool AllowOptSettings
    {
      get
      {
        // Optional settings are allowed only while no Optional setting is present yet.
        return GetSetting(ParameterTypes.Optional) == null;
      }
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    public override bool Equals(object obj)
    {
      // Equality needs both base equality and the exact same runtime type, so a subclass instance
      // never equals a SetParameters.
      if (!base.Equals(obj))
        return false;
      if (obj == null)
        return false;
      if (this.GetType() != obj.GetType())
        return false;
        return true;
    }
    public static bool Equals(SetParameters left, SetParameters right)
    {
      // Two null references compare equal; a null and a non-null one do not.
      if (object.ReferenceEquals(left, null))
        return object.ReferenceEquals(right, null);
      return left.Equals(right);
    }
  }/*SetParameters*/
}/*namespace*/
