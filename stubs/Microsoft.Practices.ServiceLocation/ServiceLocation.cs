// Stand-in for CommonServiceLocator 1.x (namespace Microsoft.Practices.ServiceLocation). NuGet serves only
// CommonServiceLocator 2.0.5, whose namespace is CommonServiceLocator; these names hand on to it.
namespace Microsoft.Practices.ServiceLocation
{
    public interface IServiceLocator : CommonServiceLocator.IServiceLocator
    {
    }

    public abstract class ServiceLocatorImplBase : CommonServiceLocator.ServiceLocatorImplBase, IServiceLocator
    {
    }
}
