/*
 * Creates a batch of manual users named by a base pattern plus a zero-padded sequence number, all
 * with the same optional password, and optionally adds each one to an existing manual group. The
 * group is resolved before the transaction. All users are then added in one transaction, which is
 * rolled back as a whole and reported as a failure if any step throws.
 */
namespace SolviTix.Repository.AdminTools.Jobs
{
    using System;
    using System.Collections.Generic;

    using ZalneZa.Common.Console;
    using ZalneZa.Common.Console.ConsoleTools;
    using ZalneZa.Repository.Metadata.Objects;
    using SolviTix.Repository.AdminTools.Arguments.UserPattern;

    internal class CreateUserByPatternJob : RepositoryJob
    {
        public static readonly JobId ID = JobId.Create("create-user-by-pattern");

        protected override IEnumerable<ArgId> MandatoryArgs
        {
            get
            {
                return new[]
                {
                    CountArg.ID,
                    UserPatternArg.ID
                };
            }
        }
        protected override IEnumerable<ArgId> OptionalArgs
        {
            get
            {
                return new[]
                {
                    UserPatternPasswordArg.ID,
                    GroupArg.ID
                };
            }
        }

        protected override void ExecuteJob()
        {
            var count = GetArgument<CountArg>().ValueInt;
            var baseName = GetValue(UserPatternArg.ID);
            var groupName = string.Empty;
            if (this.IsPresent(GroupArg.ID))
            {
                groupName = GetValue(GroupArg.ID);
            }
            string password;
            if (this.IsPresent(UserPatternPasswordArg.ID))
            {
                password = GetArgument<UserPatternPasswordArg>().Password;
            }
            else
            {
                // Without the password argument every user gets an empty password.
                password = string.Empty;
            }
            var rep = this.Connect(this);

            SsoManualGroup group;
            // IndexerThrowsException is switched off only around the group lookup and restored to
            // its prior value afterwards.
            var suppress = rep.Repository.IndexerThrowsException;
            rep.Repository.IndexerThrowsException = false;
            if (!string.IsNullOrWhiteSpace(groupName))
            {
                if (!rep.Administration.ManualGroups.TryGet(groupName, out group))
                {
                    // An unknown group name throws before any user is created.
                    throw new ArgumentException(string.Format("Cannot find specified basic group of name '{0}'", groupName));
                }
            }
            else
            {
                group = null;
            }
            rep.Repository.IndexerThrowsException = suppress;
            // Pad width is the digit count of count: count 250 gives width 3 and names base001 to
            // base250, while count 9 gives base1 to base9.
            var numberLength = count.ToString().Length;
            try
            {
                rep.BeginTransaction();
                // A count of zero or less skips the loop and commits an empty transaction.
                for (var i = 1; i <= count; i++)
                {
                    var userName = string.Format("{0}{1}", baseName, i.ToString().PadLeft(numberLength, '0'));
                    var user = rep.Administration.ManualUsers.Add();
                    user.Name = userName;
                    user.Description = string.Empty;
                    user.Password = password;
                    user.CheckinRecursive(true);

                    if (group != null)
                    {
                        // Membership is a link object added to the group and pointing at the new
                        // user.
                        var userGroup = group.SsoManualUserManualGroups.Add();
                        userGroup.SsoManualUser = user;
                        userGroup.CheckinRecursive(true);
                    }
                }
                rep.CommitTransaction();
                this.Result = new SuccessResult();
            }
            catch (Exception ex)
            {
                rep.RollbackTransaction();
                this.Result = new FailureResult(ex);
            }
        }
    } 
}
