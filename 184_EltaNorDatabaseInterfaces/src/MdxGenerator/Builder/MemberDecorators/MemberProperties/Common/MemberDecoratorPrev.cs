/*
 * Decorates a wrapped member with ".PrevMember", either appended to an MDX command or built as a
 * string, so a member written as [Product].[Bikes] becomes [Product].[Bikes].PrevMember.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties.Common
{
    #region Using Statements

    using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

    #endregion

    internal class MemberDecoratorPrev : MemberDecorator
    {
        #region IMemberDecorator implementation

        /// <summary>
        /// Returns a new instance and does not pass on the wrapped member.
        /// </summary>
        public override IMemberDecorator Clone()
        {
            return new MemberDecoratorPrev();
        }

        public override void GenerateMDX(MdxCommand command)
        {
            // The wrapped member's MDX must be emitted first so the suffix follows it.
            _member.GenerateMDX(command);
            command.Append(".PrevMember");
        }

        public override string GetAsString()
        {
            return string.Format("{0}.PrevMember", _member.GetAsString());
        }

        #endregion
    }
}
