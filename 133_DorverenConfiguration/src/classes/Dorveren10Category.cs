namespace Dorveren.Configuration.classes
{
    /// <summary>
    /// The group a Dorveren feature is listed under in the wizard's trees: the workspace itself, an
    /// application plug-in, a web part, or anything else.
    /// </summary>
    public enum Dorveren10Category
    {
        MainCategory,
        PluginCategory,
        WebPartCategory,
        Others
    }
}
