/*
 * Declares a factory with no Create methods that only same-assembly code or subclasses can
 * construct.
 */
namespace ZalneZa.Repository.Metadata.Objects
{

    public class ClassFactoryInternal
    {

        protected internal ClassFactoryInternal()
        { }

    }

}
