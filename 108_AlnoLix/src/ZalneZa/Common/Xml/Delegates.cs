namespace ZalneZa.Common.Xml {

    /// <summary> Setter function for the value, called by XmlLoader when deserialization is successful e.g. the value has been obtained. </summary>
    public delegate void SetValue<in T>(T value);
}
