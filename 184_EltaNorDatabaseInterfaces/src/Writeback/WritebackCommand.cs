/*
 * Holds one writeback request: a numeric or string value, the write type, a distribution mode, and
 * optional reallocation members, source tuple, source cube and weight expression. IsValid checks
 * which combinations of these fields fit together. ReadXml and SaveXml move the same fields to and
 * from a WritebackCommand XML element. Optional lists and strings stay null when unused, and the
 * validity rules test for null rather than for empty values.
 */
using System;
using System.Collections.Generic;
using QuateTo.Tools.Xml;

namespace EltaNor.DatabaseInterfaces.Writeback {
  public class WritebackCommand {
    private WritebackValueType _valueType;
    private double _value;
    private string _stringValue;
    private WritebackType _type;
    private WritebackDistribution _distribution;
    private bool _reallocate;
    private List<string> _reallocateMembers;
    private string _sourceCube;
    private List<string> _sourceTuple;
    private string _weightExpression;

    public WritebackCommand() {
      // bool already defaults to false. With Reallocate false, IsValid requires ReallocateMembers
      // to be null.
      this._reallocate = false;
    }
    
    public WritebackValueType ValueType {
      get { return this._valueType; }
      set { this._valueType = value; }
    }
    public double Value {
      get { return this._value; }
      set { this._value = value; }
    }
    public string StringValue {
      get { return this._stringValue; }
      set { this._stringValue = value; }
    }
    public WritebackType Type {
      get { return this._type; }
      set { this._type = value; }
    }
    public WritebackDistribution Distribution {
      get { return this._distribution; }
      set { this._distribution = value; }
    }
    public bool Reallocate {
      get { return this._reallocate; }
      set { this._reallocate = value; }
    }
    public List<string> ReallocateMembers {
      get { return this._reallocateMembers; }
      set { this._reallocateMembers = value; }
    }
    public string SourceCube {
      get { return this._sourceCube; }
      set { this._sourceCube = value; }
    }
    public List<string> SourceTuple {
      get { return this._sourceTuple; }
      set { this._sourceTuple = value; }
    }
    public string WeightExpression {
      get { return this._weightExpression; }
      set { this._weightExpression = value; }
    }
    
    public bool IsValid() {
      // Starts at true and ANDs in every rule, so one failed rule makes the result false, and all
      // rules are still evaluated.
      bool isValid = true;
      
      // For a Write, the clear, delete and copy distributions must carry no value, and every other
      // distribution needs a numeric or string value.
      if (this._type == WritebackType.Write) {
        if (this._distribution == WritebackDistribution.Clear || this._distribution == WritebackDistribution.Delete || this._distribution == WritebackDistribution.Copy || this._distribution == WritebackDistribution.CopyFull) {
          isValid &= this._valueType == WritebackValueType.NoValue;
        }
        else {
          isValid &= (this._valueType == WritebackValueType.Numeric || this._valueType == WritebackValueType.String);
        }
      }
      
      if (this._valueType == WritebackValueType.String) {
        // A string value passes only for a Write with a non-null StringValue and the Default
        // distribution. Example: ValueType String with Distribution Like fails here.
        isValid &= (this._type == WritebackType.Write && this._stringValue != null && this.Distribution == WritebackDistribution.Default);
      }
      
      // The copy modes need a non-empty source tuple and no weight expression. Like needs a
      // numeric or percentage value and either a non-empty tuple or a weight expression. Every
      // other distribution must leave both null.
      if (this.Distribution == WritebackDistribution.Copy || this.Distribution == WritebackDistribution.CopyFull) {
        isValid &= (this._sourceTuple != null && this._sourceTuple.Count > 0 && this._weightExpression == null);
      }
      else if (this.Distribution == WritebackDistribution.Like) {
        isValid &= (this._valueType == WritebackValueType.Numeric || this._valueType == WritebackValueType.Percentage);
        isValid &= ((this._sourceTuple != null && this._sourceTuple.Count > 0) || this._weightExpression != null);
      }
      else {
        isValid &= (this._sourceTuple == null && this._weightExpression == null);
      }

      // Reallocation needs at least one member. Without reallocation the list must be null, so an
      // empty list with Reallocate false still fails.
      if (this.Reallocate) {
        isValid &= (this._reallocateMembers != null && this._reallocateMembers.Count > 0);
      }
      else {
        isValid &= (this._reallocateMembers == null);
      }
      
      // Example: Write, Default, Numeric, no tuple, no weight, Reallocate false and null members
      // passes every rule and returns true.
      return isValid;
    }

    /// <summary>
    /// Reads only when a WritebackCommand element can be selected; otherwise the command is
    /// unchanged and the loader is returned as is. Each ReadElement sets a property through its
    /// delegate, in the same order that SaveXml writes the fields.
    /// </summary>
    public XmlLoader ReadXml(XmlLoader loader) {
      if (loader.SelectElement("WritebackCommand")) {
        loader.ReadElement<WritebackValueType>("ValueType", delegate(WritebackValueType value) { this.ValueType = value; });
        loader.ReadElement<double>("Value", delegate(double value) { this.Value = value; });
        loader.ReadElement<WritebackType>("WritebackType", delegate(WritebackType value) { this.Type = value; });
        loader.ReadElement<WritebackDistribution>("Distribution", delegate(WritebackDistribution value) { this.Distribution = value; });
        loader.ReadElement<bool>("Reallocate", delegate(bool value) { this.Reallocate = value; });
        
        if (loader.SelectElement("ReallocateMembers")) {
          // Names read here are appended to any list already present, so reading twice into the
          // same command duplicates them.
          if (this._reallocateMembers == null) { this._reallocateMembers = new List<string>(); }
          loader.ForEachChildElement(delegate() { string member; loader.ReadElement<string>(out member); this._reallocateMembers.Add(member); });
          loader.UnselectElement();
        }
        
        if (loader.SelectElement("SourceTuple")) {
          if (this._sourceTuple == null) { this._sourceTuple = new List<string>(); }
          loader.ForEachChildElement(delegate() { string member; loader.ReadElement<string>(out member); this._sourceTuple.Add(member); });
          loader.UnselectElement();
        }
        
        loader.ReadElement<string>("SourceCube", delegate(string value) { this.SourceCube = value; });
        loader.ReadElement<string>("WeightExpression", delegate(string value) { this.WeightExpression = value; });
        loader.ReadElement<string>("StringValue", delegate(string value) { this.StringValue = value; });
        loader.UnselectElement();
      }
      
      return loader;
    }

    /// <summary>
    /// Scalar fields are always written. Each list or string is written only when it is non-null,
    /// so a null list writes nothing and an empty list still writes its element, which keeps the
    /// null-versus-empty difference that IsValid depends on.
    /// </summary>
    public XmlBuilder SaveXml(XmlBuilder builder) {
      builder.BeginElement("WritebackCommand");
      builder.AddElement<WritebackValueType>("ValueType", this.ValueType);
      builder.AddElement<double>("Value", this.Value);
      builder.AddElement<WritebackType>("WritebackType", this.Type);
      builder.AddElement<WritebackDistribution>("Distribution", this.Distribution);
      builder.AddElement<bool>("Reallocate", this.Reallocate);
      
      if (this._reallocateMembers != null) {
        builder.BeginElement("ReallocateMembers");
        // Each entry becomes a child element named Member, and ReadXml reads these children back
        // in order.
        foreach (string member in this._reallocateMembers) { builder.AddElement<string>("Member", member); }
        builder.EndElement();
      }
      
      if (this._sourceTuple != null) {
        builder.BeginElement("SourceTuple");
        foreach (string member in this._sourceTuple) { builder.AddElement<string>("Member", member); }
        builder.EndElement();
      }
      
      if (this.SourceCube != null) { builder.AddElement<string>("SourceCube", this.SourceCube); }
      if (this.WeightExpression != null) { builder.AddElement<string>("WeightExpression", this.WeightExpression); }
      if (this.StringValue != null) { builder.AddElement<string>("StringValue", this.StringValue); }
      
      builder.EndElement();
      return builder;
    }
  }
}
