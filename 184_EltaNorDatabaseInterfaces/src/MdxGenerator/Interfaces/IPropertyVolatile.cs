/*
 * A property whose MemberName can be replaced after creation through a write-only setter.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces
{
#pragma warning disable 1591
    internal interface IPropertyVolatile : IProperty
    {
        string MemberName { set; }
    }
#pragma warning restore 1591
}
