/*
 * Builds the MDX query that fetches members. Calculated members from the parameters go into a WITH
 * clause, and the first one's member serves as the stopper passed to every axis's separated member
 * set. Each axis is built from its member groups, each group wrapped in the decorator chosen from
 * its additional parameters. The WITH, SELECT and FROM clauses are then written into one command
 * in that order.
 */
namespace EltaNor.DatabaseInterfaces.MdxGenerator.Directors
{
    #region Using Statements

    using EltaNor.DatabaseInterfaces.MdxGenerator.Builder.Axes;
    using EltaNor.DatabaseInterfaces.MdxGenerator.Interfaces;

    #endregion

    internal class MemberGetDirector : IDirector
    {
        public MdxCommand BuildMdx(IMdxBuilder builder, MdxParams mdxParams)
        {
            MdxCommand cmd = new MdxCommand();
            IWith withClause = GenerateWith(builder, mdxParams);
            // Needs at least one calculated member; the first one's name is looked up in the WITH
            // clause just built to get the stopper member.
            IMember stopper = withClause.GetCalculatedMember(mdxParams.CalculatedMembers[0].MemberUniqeName).Member;

            ISelect selectClause = GenerateSelect(builder, mdxParams, stopper);
            IFrom fromClause = builder.CreateFrom(mdxParams.Cubes);
            // Emission order follows MDX syntax: WITH before SELECT before FROM, all appended to
            // the same command.
            withClause.GenerateMDX(cmd);
            selectClause.GenerateMDX(cmd);
            fromClause.GenerateMDX(cmd);
            return cmd;
        }

        private ISelect GenerateSelect(IMdxBuilder builder, MdxParams mdxParams, IMember stopper)
        {
            IMembersBuilder memberBuilder = builder.MembersBuilder;
            IAxisBuilder axisBuilder = builder.AxisBuilder;
            AxisNameGenerator axisNGenerator = new AxisNameGenerator(axisBuilder);
            IAxes axes = axisBuilder.CreateAxes();
            foreach (AxisParams ap in mdxParams.Axis)
            {
                IMembersBundle separatedMembers = memberBuilder.CreateMembersBundle();
                // Each MembersInfo becomes one group: its members are created, then wrapped with
                // the decorator for its additional parameters.
                foreach(MembersInfo mi in ap.MembersInfo)
                {
                    IMembers createdMembers = memberBuilder.CreateMembers(mi.MembersEnumerator);
                    IMemberDecorator decorator = memberBuilder.CreateMemberPropertyDecorator(mi.AdditionalParams);
                    IMembers decorableMembers = memberBuilder.CreateDecorableMembers(createdMembers, decorator);
                    separatedMembers.Add(decorableMembers);
                }
                // The groups are combined into one member list for the axis, using the stopper
                // from the WITH clause.
                IMembers memebrs = memberBuilder.CreateSeparatedMembers(separatedMembers, stopper);
				ISet axisSet = builder.CreateSet(memebrs);
                // One generator serves all axes and is asked once per axis, in the order of
                // mdxParams.Axis.
                IAxisName axisName = axisNGenerator.GetAxisName();
                IAxis axis = axisBuilder.CreateAxis(axisName, axisSet);
                axes.AddAxis(axis);
            }

            return builder.CreateSelect(axes);
        }


		private IWith GenerateWith(IMdxBuilder builder, MdxParams mdxParams)
		{
			IWith with = builder.CreateWith();
			// Every calculated member from the parameters is added, not just the first used as the
			// stopper.
			foreach (CalculatedMember cMbmer in mdxParams.CalculatedMembers)
			{
				ICalculatedMember calculatedMember = builder.CreateCalculatedMember(cMbmer.MemberUniqeName, cMbmer.Value);
				with.AddCalculatedMember(calculatedMember);
			}
			return with;
		}
    }
}
