namespace QuateTo.Tools.Xml
{
    /// <summary>
    /// Delegate used when set values of e.g. NameValue-pairs.
    /// </summary>
    /// <typeparam name="T">The type of the value to set.</typeparam>
    /// <param name="value">The value to assign.</param>
    public delegate void SetValue<in T>(T value);
}
