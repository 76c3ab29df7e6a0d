/*
 * Hands out MDX builders, creating each one on first access and caching it in a static field so
 * later calls get the same instance. CreateBuilder reads the descriptor's provider and returns the
 * common builder.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator
{
    using EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Builders;
    using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

    internal class MdxBuilderFactory
    {

        private static IMdxBuilder _commonBuilder;
        private static IMdxBuilder _mpcBuilder;

        /// <summary>
        /// The lazy check is not locked, so concurrent first calls may each build a builder, and
        /// the last one stored is the one kept.
        /// </summary>
        private static IMdxBuilder CommonBuilder {
            get {
                if (_commonBuilder == null)
                {
                    _commonBuilder = new MdxBuilder();
                }

                return _commonBuilder;
            }
        }

        private static IMdxBuilder MpcBuilder {
            get {
                if (_mpcBuilder == null)
                {
                    _mpcBuilder = new MdxBuilderMpc();
                }

                return _mpcBuilder;
            }
        }

        internal static IMdxBuilder CreateBuilder(DatabaseDescriptor dbDescriptor)
        {
            ProviderType provider = dbDescriptor.Provider;
            
            return CommonBuilder;
        }

    }
}
