using System;
using System.Globalization;
using System.Threading;

namespace EltaNor.DatabaseObjectModel
{
	public struct MemberPropertyValue
	{
	  private MemberPropertyValueType type;

    // We have to store all the member property values in this class because
    // the align process will execute very many tests on these variables
    private object propertyValue;
    private string stringValue;
    private double numberValue;

    public MemberPropertyValue(object propertyValue)
    {
      this.propertyValue = propertyValue;
      this.numberValue = double.NaN;

      if (propertyValue == null)
      {
        this.type = MemberPropertyValueType.Null;
        this.stringValue = null;
      }
      else
      {
        if (propertyValue is string)
        {
          type = MemberPropertyValueType.String;
        }
        else if (propertyValue is DateTime)
        {
          DateTime date = (DateTime)propertyValue;
          this.type = MemberPropertyValueType.Date;
          this.numberValue = date.ToOADate();
        }
        else if (propertyValue is bool)
        {
          this.type = MemberPropertyValueType.Bool;
          this.numberValue = ((bool)propertyValue ? 1 : 0);
        }
        else
        {
          try 
          { 
            this.numberValue = System.Convert.ToDouble(propertyValue, Thread.CurrentThread.CurrentCulture);
            this.type = MemberPropertyValueType.Number;
          } 
          catch (InvalidCastException) 
          { 
            this.type = MemberPropertyValueType.Unknown; 
          }
        }

        if (propertyValue is DateTime)
        {
          DateTime date = (DateTime)propertyValue;
          if (date.Hour == 0 && date.Minute == 0 && date.Second == 0 && date.Millisecond == 0)
          {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            DateTimeFormatInfo dateTimeFormat = culture.DateTimeFormat;
            this.stringValue = date.ToString(dateTimeFormat.ShortDatePattern);
          }
          else
          {
            this.stringValue = date.ToString();
          }
        }
        else
        {
          this.stringValue = this.propertyValue.ToString();
        }
      }
    }

    public void MemberPropertyValueCurrency(double val)
    {
      type = MemberPropertyValueType.Currency;
      numberValue = val;
    }
    
    public MemberPropertyValueType Type
    {
      get { return this.type; }
    }

    public string String
    {
      get { return this.stringValue; }
    }

    public double Number
    {
      get { return this.numberValue; }
    }

    /// <summary>
    /// When this structure was created from an object, then that object is returned.
    /// This is particularly useful when the object is a currency type.
    /// </summary>
    public object RawValue
    {
      get { return this.propertyValue; }
    }

#if DEBUG
    public override string ToString()
    {
      if (this.Type == MemberPropertyValueType.String)
      {
        return "MemberPropertyValue: '" + this.String + "' (" + this.Type + ")";
      }
      else
      {
        return "MemberPropertyValue: '" + this.Number + "' (" + this.Type + ")";
      }
    }
#endif
  }
}
