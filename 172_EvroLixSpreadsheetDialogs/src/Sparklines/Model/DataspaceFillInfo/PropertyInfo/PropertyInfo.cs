namespace EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo.PropertyInfo
{
	/// <summary>
	/// Abstract class inherited by all property classes. Property classes define the actual selection type.
	/// </summary>
   public abstract class PropertyInfo
    {
	    /// <summary>
	    /// Returns a new instance of the current PropertyInfo.
	    /// </summary>
	   public abstract PropertyInfo Clone();
    }
}
