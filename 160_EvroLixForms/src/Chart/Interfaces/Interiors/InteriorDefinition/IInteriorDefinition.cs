/*
 * Declares the kinds of fill and the base that every fill definition shares. That base gives the
 * fill's kind, its enabled and common-center flags, a query for transparent colors, and a
 * conversion to a solid fill through a factory.
 */
namespace EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition
{
    [System.Serializable]
    public enum InteriorDefinitionType
    {
        Automatic,
        Solid,
        None,
        Gradient,
        Pattern,
        Image
    }

    public interface IInteriorDefinition : IPainter
    {
        InteriorDefinitionType InteriorDefinitionType { get; }

        bool Enabled { get; set; }
        bool HasTransparentColors { get; }
        bool HasCommonCenter { get; set; }

        IInteriorDefinition AsSolidColorInterior(IInteriorFactory interiorFactory);
    }
}
