/*
 * Turns a member's additional parameter into the decorator that adds the matching MDX navigation
 * to it. Kinds without arguments (first, next, previous, parent, self, all descendants, children)
 * are built on first request, cached in protected fields and returned as the same instance on
 * later calls. Kinds that carry data (child, sibling, descendants on levels or named levels) get a
 * new decorator each call. The getters and creation methods are virtual, letting a derived factory
 * swap in variants while reusing this switch and the cache fields.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators
{
    #region UsingStatements

    using EltaNor.DatabaseInterfaces.MdxGenerator.Builder.MemberDecorators.MemberProperties.Common;
    using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;
    using EltaNor.DatabaseInterfaces.MemberInfo.AdditionalParams;

    #endregion

    internal class MemberDecoratorFactoryCommon :
        IMemberDecoratorFactory
    {
        #region Variables

        /// <summary>
        /// Lazily filled caches for the argument-free decorators; derived getters write these same
        /// fields, so each kind has one cached instance per factory.
        /// </summary>
        protected IMemberDecorator memPropFirst;
        protected IMemberDecorator memPropNext;
        protected IMemberDecorator memPropPrev;
        protected IMemberDecorator memPropParent;
        protected IMemberDecorator memPropSelf;
        protected IMemberDecorator memPropAllDescendants;
        protected IMemberDecorator memPropChildren;

        #endregion

        #region IMemberDecoratorFactory implementation

        /// <summary>
        /// Dispatches on the parameter's Type, not its runtime class; any Type not listed falls
        /// back to the shared Self decorator.
        /// </summary>
        public virtual IMemberDecorator GetMemberPropertyDecorator(MemberAdditionalParam additionalParams)
        {
            switch (additionalParams.Type)
            {
                case AdditionalPramType.FirstMember:
                    return First;

                case AdditionalPramType.NextMemebr:
                    return Next;

                case AdditionalPramType.PrevMember:
                    return Previous;

                case AdditionalPramType.ParentMember:
                    return Parent;

                case AdditionalPramType.SelfMember:
                    return Self;

                case AdditionalPramType.AllDescendants:
                    return AllDescendants;

                case AdditionalPramType.Children:
                    return Children;

                // Child, sibling and descendant kinds read data from the parameter, so they cannot
                // share a cached instance and are built fresh.
                case AdditionalPramType.Child:
                    return Child(additionalParams);

                case AdditionalPramType.SiblingMember:
                    return SiblingMember(additionalParams);

                case AdditionalPramType.DescendantsOnLevels:
                    return DescendantsOnLevels(additionalParams);

                case AdditionalPramType.DescendantsOnNamedLevels:
                    return DescendantsOnNamedLevels(additionalParams);

                default:
                    return Self;
            }
        }

        #endregion

        #region Protected methods

        protected IMemberDecorator Child(MemberAdditionalParam additionalParams)
        {
            // The parameter must really be an APChild when its Type says Child; otherwise the cast
            // yields null and reading Index throws NullReferenceException. The sibling and
            // descendant methods below rely on the same pairing.
            APChild apChild = additionalParams as APChild;
            return new MemberDecoratorChild(apChild.Index);
        }

        protected IMemberDecorator SiblingMember(MemberAdditionalParam additionalParams)
        {
            APSibling apSibling = additionalParams as APSibling;
            return CreateSiblingProperties(apSibling.Index);
        }

        /// <summary>
        /// Hook for derived factories to replace the sibling decorator while keeping the cast and
        /// dispatch above.
        /// </summary>
        protected virtual IMemberDecorator CreateSiblingProperties(int index)
        {
            return new MemberDecoratorSibling(index);
        }

        protected virtual IMemberDecorator DescendantsOnLevels(MemberAdditionalParam additionalParams)
        {
            APDescendantsOnLevels apDescendants = additionalParams as APDescendantsOnLevels;
            return new MemberDecoratorDescendantsOnLevels(apDescendants.Levels, apDescendants.HierarchyUniqeName);
        }

        protected virtual IMemberDecorator DescendantsOnNamedLevels(MemberAdditionalParam additionalParams)
        {
            APDescendantsOnNamedLevels apDescendants = additionalParams as APDescendantsOnNamedLevels;
            return new MemberDecoratorDescendantsOnNamedLevels(apDescendants.NamedLevels);
        }

        #endregion

        #region Decorators getters

        /// <summary>
        /// Creates the decorator on first use and returns that same object on every later request.
        /// </summary>
        protected virtual IMemberDecorator First
        {
            get
            {
                if (memPropFirst == null)
                {
                    memPropFirst = new MemberDecoratorFirst();
                }
                return memPropFirst;
            }
        }

        protected virtual IMemberDecorator Next
        {
            get
            {
                if (memPropNext == null)
                {
                    memPropNext = new MemberDecoratorNext();
                }
                return memPropNext;
            }
        }

        protected virtual IMemberDecorator Previous
        {
            get
            {
                if (memPropPrev == null)
                {
                    memPropPrev = new MemberDecoratorPrev();
                }
                return memPropPrev;
            }
        }

        protected virtual IMemberDecorator Parent
        {
            get
            {
                if (memPropParent == null)
                {
                    memPropParent = new MemberDecoratorParent();
                }
                return memPropParent;
            }
        }

        protected virtual IMemberDecorator Self
        {
            get
            {
                if (memPropSelf == null)
                {
                    memPropSelf = new MemberDecoratorSelf();
                }
                return memPropSelf;
            }
        }

        protected virtual IMemberDecorator AllDescendants
        {
            get
            {
                if (memPropAllDescendants == null)
                {
                    memPropAllDescendants = new MemberDecoratorAllDescendants();
                }
                return memPropAllDescendants;
            }
        }

        protected virtual IMemberDecorator Children
        {
            get
            {
                if (memPropChildren == null)
                {
                    memPropChildren = new MemberDecoratorChildren();
                }
                return memPropChildren;
            }
        }

        #endregion
    }
}
