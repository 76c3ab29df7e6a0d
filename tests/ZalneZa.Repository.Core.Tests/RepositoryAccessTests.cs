/*
 * Runs the repository engine end to end against a fresh Repository fixture in each test. The tests
 * cover log-on, insert, select, update, delete and undelete, check-in history and checkout locks,
 * permissions, and authentication through a loaded SSO provider and through cached tickets. Each
 * test connects as the system user, disposes the returned Access at the end, and wraps its
 * operations in RepositoryUserContext.WithUser so the engine acts as that user. Rows go in and
 * come out as ArrayLists in the layout described below, so the tests read and write by column
 * position.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ZalneZa.Common;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using Xunit;

namespace ZalneZa.Repository.Core.Tests
{
    /// <summary>
    /// The engine as a host runs it: RepositoryAccessFactory.ConnectRepository on a repository the
    /// PostgreSQL driver's schema administration created, each test on its own database.
    /// </summary>
    public class RepositoryAccessTests
    {
        // Row layout: the id, the properties, then StampTime, StampStatus, StampActor, StampVersion, StampComment, ...
        private static readonly int ProjectStatus = ObjectDescriptors.Project.Properties.IDProjectStatusType.Index + 2;
        /// <summary>
        /// Both status columns are read a fixed two places past the named property's Index. The
        /// tests read 1 there after a delete, 0 after an undelete and 2 after a checkout.
        /// </summary>
        private static readonly int CatalogStatus = ObjectDescriptors.DashboardCatalog.Properties.IsProjectContentProtected.Index + 2;
        // The project permission type and one of its permissions (PermissionTypeID, PermissionID in 060).
        private static readonly ObjectId ProjectPermissionType = new ObjectId("bc499a06-9120-40ff-a14b-30aa5a199554");
        private static readonly ObjectId AdministerAleaComManager = new ObjectId("f0f37625-15b4-4f53-9e4e-8ea5bce5afc4");

        [Fact]
        public void AdministratorLogsOnAndAWrongPasswordIsRefused()
        {
            using (var repository = new Repository())
            {
                // A wrong password fails before any connection is returned, so nothing needs
                // disposing.
                Assert.Throws<ZalneZa.Common.Security.AuthenticationException>(() => repository.Connect("not-the-password"));

                var connection = repository.Connect(Repository.SystemPassword);
                // The access object is disposed through a cast to IDisposable, which releases it
                // when the test leaves the block.
                using ((IDisposable)connection.Access)
                {
                    Assert.Equal(Repository.SystemUser, connection.SystemUser.User.Name);
                    Assert.True(connection.SystemUser.IsValid);
                    // A non-empty repository identifier shows that the connection reached a
                    // repository database.
                    Assert.False(ObjectId.IsNullOrEmpty(connection.Access.GetRepositoryDatabaseDescriptor().RepositoryIdentifier));
                }
            }
        }

        [Fact]
        public void ProjectAndCatalogAreCreatedReadRenamedDeletedAndUndeleted()
        {
            using (var repository = new Repository())
            {
                var connection = repository.Connect(Repository.SystemPassword);
                using ((IDisposable)connection.Access)
                using (RepositoryUserContext.WithUser(repository.Registration.Id, connection.SystemUser.User))
                {
                    var access = connection.Access;
                    // The id slot is passed as null and Insert returns the stored row, so element
                    // 0 is the generated id.
                    var projectId = (ObjectId)access.Insert(ObjectDescriptors.Project, new ArrayList { null, "Sales", "Sales planning", 0, null }, false, true)[0];
                    // The catalog's second slot holds the project id, which the selection on
                    // IDProject matches below.
                    var catalogId = (ObjectId)access.Insert(ObjectDescriptors.DashboardCatalog, new ArrayList { null, projectId, "Board", null, 0, null, 0, 0 }, false, true)[0];

                    var catalogs = access.SelectObjects(ObjectDescriptors.DashboardCatalog, new SelectionSettings(ObjectDescriptors.DashboardCatalog.Properties.IDProject, projectId.ToString()), DataLoadingType.Basic, DataReturnType.Row);
                    Assert.Equal(catalogId, (ObjectId)catalogs.Single()[0]);
                    Assert.Equal("Sales", access.SelectObject(ObjectDescriptors.Project, projectId, DataLoadingType.Basic, DataReturnType.Row)[1]);

                    // The row passed in holds the existing id in slot 0; the final argument is the
                    // change comment.
                    access.UpdateAtomically(ObjectDescriptors.Project, projectId, new ArrayList { projectId, "Sales 2027", "Sales planning", 0, null }, false, false, false, "renamed");
                    Assert.Equal("Sales 2027", access.SelectObject(ObjectDescriptors.Project, projectId, DataLoadingType.Basic, DataReturnType.Row)[1]);

                    access.Delete(ObjectDescriptors.DashboardCatalog, catalogId, false);
                    // Delete marks the row rather than removing it: the object can still be
                    // selected and its status column reads 1.
                    Assert.Equal(1, access.SelectObject(ObjectDescriptors.DashboardCatalog, catalogId, DataLoadingType.Basic, DataReturnType.Row)[CatalogStatus]);
                    access.UnDelete(ObjectDescriptors.DashboardCatalog, catalogId, false);
                    Assert.Equal(0, access.SelectObject(ObjectDescriptors.DashboardCatalog, catalogId, DataLoadingType.Basic, DataReturnType.Row)[CatalogStatus]);
                }
            }
        }

        [Fact]
        public void CheckedInChangeKeepsBothVersionsAndASecondUsersCheckoutIsRefused()
        {
            using (var repository = new Repository())
            {
                var connection = repository.Connect(Repository.SystemPassword);
                using ((IDisposable)connection.Access)
                {
                    var access = connection.Access;
                    ObjectId projectId;
                    UserAuthentication ann;
                    using (RepositoryUserContext.WithUser(repository.Registration.Id, connection.SystemUser.User))
                    {
                        access.Insert(ObjectDescriptors.SsoManualUser, new ArrayList { null, "Ann", null, Cryptography.CodePassword("Ann", "Ann-Pass-1", true, null), null, 0, 0, 0, 0, null, null, null, null }, false, true);
                        ann = access.Authenticate(AuthenticationSystems.Basic.Id, new AuthenticationContext("Ann", "Ann-Pass-1"), null).UserAuthentication;

                        // Unlike the other inserts, this one passes false as the last flag, and
                        // the project then goes through an explicit Checkin.
                        projectId = (ObjectId)access.Insert(ObjectDescriptors.Project, new ArrayList { null, "Sales", null, 0, null }, false, false)[0];
                        access.Checkin(ObjectDescriptors.Project, projectId, false, "created");
                        access.Checkout(ObjectDescriptors.Project, projectId, false, false);
                        // A value of 2 in the status column shows the project is checked out after
                        // the Checkout above.
                        Assert.Equal(2, access.SelectObject(ObjectDescriptors.Project, projectId, DataLoadingType.Basic, DataReturnType.Row)[ProjectStatus]);
                        access.Update(ObjectDescriptors.Project, projectId, new ArrayList { projectId, "Sales 2027", null, 0, null }, false, false, false);
                        access.Checkin(ObjectDescriptors.Project, projectId, false, "renamed");

                        var history = access.SelectHistoryIds(ObjectDescriptors.Project, projectId);
                        // Index 5 of each history row is the check-in comment; both comments
                        // appear in check-in order.
                        Assert.Equal(new[] { "created", "renamed" }, history.Select(h => (string)h[5]));
                        // History versions are numbered from 1: version 1 holds the name at the
                        // first check-in and version 2 the renamed one.
                        Assert.Equal("Sales", access.SelectObjectHistory(ObjectDescriptors.Project, projectId, 1)[1]);
                        Assert.Equal("Sales 2027", access.SelectObjectHistory(ObjectDescriptors.Project, projectId, 2)[1]);

                        // Leaves the project checked out by the system user, so the second user's
                        // checkout below runs into an existing lock.
                        access.Checkout(ObjectDescriptors.Project, projectId, false, false);
                    }

                    using (RepositoryUserContext.WithUser(repository.Registration.Id, ann.User))
                    {
                        // The refusal arrives as a database exception mapped to
                        // ObjectAlreadyCheckedOut.
                        var refused = Assert.Throws<RepositoryDatabaseException>(() => access.Checkout(ObjectDescriptors.Project, projectId, false, false));
                        Assert.Equal(RepositoryDatabaseExceptionType.ObjectAlreadyCheckedOut, refused.ErrorType);
                    }
                }
            }
        }

        [Fact]
        public void APermissionGrantedToAUserIsReadBackThroughThePermissionChecks()
        {
            using (var repository = new Repository())
            {
                var connection = repository.Connect(Repository.SystemPassword);
                using ((IDisposable)connection.Access)
                using (RepositoryUserContext.WithUser(repository.Registration.Id, connection.SystemUser.User))
                {
                    var access = connection.Access;
                    var annId = (ObjectId)access.Insert(ObjectDescriptors.SsoManualUser, new ArrayList { null, "Ann", null, Cryptography.CodePassword("Ann", "Ann-Pass-1", true, null), null, 0, 0, 0, 0, null, null, null, null }, false, true)[0];
                    var ann = access.Authenticate(AuthenticationSystems.Basic.Id, new AuthenticationContext("Ann", "Ann-Pass-1"), null).UserAuthentication;
                    var projectId = (ObjectId)access.Insert(ObjectDescriptors.Project, new ArrayList { null, "Sales", null, 0, null }, false, true)[0];
                    // Before any grant, the new user has no permissions of the project permission
                    // type on this project.
                    Assert.Empty(access.GetUserOrGroupPermissions(connection.SystemUser, ObjectDescriptors.Project, projectId, ProjectPermissionType, ann.User.Id, false));

                    // After the id slot, the permission row lists the permission id, the user id
                    // and the project id.
                    access.Insert(ObjectDescriptors.ProjectOrModelUserPermission, new ArrayList { null, AdministerAleaComManager, annId, projectId }, false, true);
                    Assert.Equal(new[] { AdministerAleaComManager }, access.GetUserOrGroupPermissions(connection.SystemUser, ObjectDescriptors.Project, projectId, ProjectPermissionType, ann.User.Id, false));
                }
            }
        }

        [Fact]
        public void AUserIsAuthenticatedThroughARegisteredSsoProviderAssembly()
        {
            // The provider assembly stands where the repository loads it from: <root>\Provider\<location>\<version>.
            var root = Path.GetDirectoryName(typeof(RepositoryAccessTests).Assembly.Location);
            // Creates the folder, with any missing parents, if it is absent; the copy overwrites,
            // so repeated runs reuse the folder.
            var folder = Directory.CreateDirectory(Path.Combine(root, "Provider", "SOP", "1.14")).FullName;
            File.Copy(Path.Combine(root, "ZalneZa.Repository.SopSsoProvider.dll"), Path.Combine(folder, "ZalneZa.Repository.SopSsoProvider.dll"), true);

            using (var repository = new Repository())
            {
                var connection = repository.Connect(Repository.SystemPassword);
                using ((IDisposable)connection.Access)
                using (RepositoryUserContext.WithUser(repository.Registration.Id, connection.SystemUser.User))
                {
                    var access = connection.Access;
                    var sop = AuthenticationSystems.DorverenSop.Id;
                    ((IRepositoryAdmin)access).RegisterSsoProvider(sop);
                    // The custom user ties the login name to the provider's id, which lets the
                    // provider admit that name.
                    access.Insert(ObjectDescriptors.SsoCustomUser, new ArrayList { null, "anna", null, "anna", sop, 0, null }, false, true);

                    // The token accepted here is the Base64 form of the MD5 hash of the login name
                    // followed by "#_EverySopUser".
                    var token = Convert.ToBase64String(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("anna#_EverySopUser")));
                    var anna = access.Authenticate(sop, new AuthenticationContext("anna", token), null).UserAuthentication;
                    Assert.Equal("anna", anna.User.Name);
                    // The same text sent unhashed is refused, so the provider checks the hash and
                    // not the raw value.
                    Assert.Throws<ZalneZa.Common.Security.AuthenticationException>(() => access.Authenticate(sop, new AuthenticationContext("anna", "anna#_EverySopUser"), null));
                }
            }
        }

        [Fact]
        public void AUserAdmittedThroughACustomGroupKeepsItWhenTheTicketIsExtended()
        {
            var root = Path.GetDirectoryName(typeof(RepositoryAccessTests).Assembly.Location);
            var folder = Directory.CreateDirectory(Path.Combine(root, "Provider", "SOP", "1.14")).FullName;
            File.Copy(Path.Combine(root, "ZalneZa.Repository.SopSsoProvider.dll"), Path.Combine(folder, "ZalneZa.Repository.SopSsoProvider.dll"), true);

            using (var repository = new Repository())
            {
                var connection = repository.Connect(Repository.SystemPassword);
                using ((IDisposable)connection.Access)
                using (RepositoryUserContext.WithUser(repository.Registration.Id, connection.SystemUser.User))
                {
                    var access = connection.Access;
                    var sop = AuthenticationSystems.DorverenSop.Id;
                    ((IRepositoryAdmin)access).RegisterSsoProvider(sop);
                    // No custom user for bob: only the provider's group, registered as a custom group, lets him in.
                    access.Insert(ObjectDescriptors.SsoCustomGroup, new ArrayList { null, "Every S&OP User", null, null, "_EverySopUser", sop, 0, null }, false, true);

                    var token = Convert.ToBase64String(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("bob#_EverySopUser")));
                    // This user has no custom user of their own and is admitted only through the
                    // custom group whose external name matches the group in the token.
                    var bob = access.Authenticate(sop, new AuthenticationContext("bob", token), null);
                    // Calls the cached-ticket handler with the earlier result and a time ten
                    // minutes before now; the check below resolves the ticket it returns.
                    var extended = ((ICachedTicketAuthenticationHandler)access).Authenticate(bob, DateTime.UtcNow.AddMinutes(-10));

                    // Resolving the extended ticket still yields the same user, so admission
                    // through the group survived the extension.
                    Assert.Equal("bob", access.AuthenticateTicket(extended.UserAuthentication.Ticket).UserAuthentication.User.Name);
                }
            }
        }
    }
}
