/*
 * Builds the same decorators as the common factory except for siblings, next and previous, which
 * use their Mpc variants. The overrides fill the base class's cache fields, so the inherited
 * switch returns the Mpc objects and caches them like any other kind.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators
{
    #region UsingStatements

    using EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties.Mpc;
    using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

    #endregion

    internal class MemberDecoratorFactoryMpc :
        MemberDecoratorFactoryCommon
    {
        #region Protected methods

        protected override IMemberDecorator CreateSiblingProperties(int index)
        {
            return new MpcMemberDecoratorSibling(index);
        }

        #endregion

        #region Protected properties

        protected override IMemberDecorator Next 
        {
            get
            {
                // Because this getter replaces the base one, the shared memPropNext field only
                // ever holds the Mpc variant in this factory.
                if (memPropNext == null)
                {
                    memPropNext = new MpcMemberDecoratorNext();
                }
                return memPropNext;
            }
        }

        protected override IMemberDecorator Previous
        {
            get
            {
                if (memPropPrev == null)
                {
                    memPropPrev = new MpcMemberDecoratorPrev();
                }
                return memPropPrev;
            }
        }

        #endregion
    }
}
