using System;
using System.Data;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tree;
using Xunit;

namespace AlnoLix.Tree.Tests
{
    public class TreeObjectStateTests
    {
        static T WithStatus<T>(T obj, EObjectStatus status) where T : DataObjectBase
        {
            obj.InitStatus(status, false);
            return obj;
        }

        // A stored version 3 by admin, stamped at the given time.
        static DataRow StampRow(DateTime time)
        {
            var table = new DataTable();
            foreach (string column in new[] { "StampVersion", "StampActor", "StampStatus", "StampTime", "StampComment" })
                table.Columns.Add(column, typeof(object));
            return table.Rows.Add(3, "admin", 0, time, "");
        }

        [Fact]
        public void TypeEnumSettersRefuseObjectNotCheckedOut()
        {
            var root = new Root();
            var bookFolder = WithStatus(root.Factory.CreateReportingBookFolder(Guid.NewGuid(), Guid.Empty, null, false), EObjectStatus.Normal);
            var booking = WithStatus(root.Factory.CreateApplicationBookingData(Guid.NewGuid(), null, false), EObjectStatus.Normal);
            var replicationItem = WithStatus(root.Factory.CreateModelReplicationItem(Guid.NewGuid(), null, false), EObjectStatus.Normal);
            var folder = WithStatus(root.Factory.CreateReportingFolder(Guid.NewGuid(), Guid.Empty, null, false), EObjectStatus.Normal);
            var report = WithStatus(root.Factory.CreateReportingReport(Guid.NewGuid(), Guid.Empty, null, false), EObjectStatus.Normal);
            var definition = WithStatus(root.Factory.CreateSsoPropertyDefinition(Guid.NewGuid(), null, false), EObjectStatus.Normal);
            var list = WithStatus(root.Factory.CreateProjectList(Guid.NewGuid(), Guid.Empty, null, false), EObjectStatus.Normal);
            var statusItem = WithStatus(root.Factory.CreateVisualFrameworkStatusBarItem(Guid.NewGuid(), null, false), EObjectStatus.Normal);
            var cube = WithStatus(root.Factory.CreateProjectCubeAttribute(Guid.NewGuid(), null, false), EObjectStatus.Normal);
            var dimension = WithStatus(root.Factory.CreateProjectDimensionAttribute(Guid.NewGuid(), null, false), EObjectStatus.Normal);
            var text = WithStatus(root.Factory.CreateProjectSharedString(Guid.NewGuid(), Guid.Empty, null, false), EObjectStatus.Normal);
            var source = WithStatus(root.Factory.CreateProjectDataSource(Guid.NewGuid(), Guid.Empty, null, false), EObjectStatus.Normal);
            var setting = WithStatus(root.Factory.CreateProjectDataSourceSetting(Guid.NewGuid(), null, false), EObjectStatus.Normal);
            var book = WithStatus(root.Factory.CreateReportingBook(Guid.NewGuid(), Guid.Empty, null, false), EObjectStatus.Normal);

            Assert.Throws<MemberIsNotCheckedOutException>(() => cube.ProjectCacheTypeEnum = EProjectCacheType.User);
            Assert.Throws<MemberIsNotCheckedOutException>(() => dimension.ProjectCacheTypeEnum = EProjectCacheType.User);
            Assert.Throws<MemberIsNotCheckedOutException>(() => text.ProjectSharedStringTypeEnum = EProjectSharedStringType.BookName);
            Assert.Throws<MemberIsNotCheckedOutException>(() => source.DatabaseAuthenticationTypeEnum = EDatabaseAuthenticationType.Basic);
            Assert.Throws<MemberIsNotCheckedOutException>(() => setting.DatabaseAuthenticationTypeEnum = EDatabaseAuthenticationType.Basic);
            Assert.Throws<MemberIsNotCheckedOutException>(() => book.ReportingBookTypeEnum = EReportingBookType.Standard);
            Assert.Throws<MemberIsNotCheckedOutException>(() => bookFolder.ReportingBookFolderTypeEnum = EReportingBookFolderType.Standard);
            Assert.Throws<MemberIsNotCheckedOutException>(() => booking.BookingTypeEnum = EApplicationBookingType.Company);
            Assert.Throws<MemberIsNotCheckedOutException>(() => replicationItem.ReplicationItemTypeEnum = EModelReplicationItemType.DataArea);
            Assert.Throws<MemberIsNotCheckedOutException>(() => folder.ReportingFolderTypeEnum = EReportingFolderType.StandardFolder);
            Assert.Throws<MemberIsNotCheckedOutException>(() => report.ReportingReportTypeEnum = EReportingReportType.TemplateReport);
            Assert.Throws<MemberIsNotCheckedOutException>(() => definition.SsoPropertyDataTypeEnum = ESsoPropertyDataType.String);
            Assert.Throws<MemberIsNotCheckedOutException>(() => list.ProjectListTypeEnum = EProjectListType.RelationalList);
            Assert.Throws<MemberIsNotCheckedOutException>(() => statusItem.StatuBarItemTypeEnum = EVisualFrameworkStatusBarItemType.Text);
            Assert.False(cube.IsChanged || dimension.IsChanged || text.IsChanged || source.IsChanged || setting.IsChanged || book.IsChanged);
            Assert.False(bookFolder.IsChanged || booking.IsChanged || replicationItem.IsChanged || folder.IsChanged || report.IsChanged || definition.IsChanged || list.IsChanged || statusItem.IsChanged);
        }

        [Fact]
        public void DeletingNewObjectReportsSuccess()
        {
            var root = new Root();
            Projects projects = root.Factory.CreateProjects(null, false);
            Project project = projects.Add();

            Assert.True(project.Delete());
            Assert.True(project.IsDeleted);
            Assert.Equal(0, projects.Count);
        }

        [Fact]
        public void RoleSettersMarkCheckedOutObjectChanged()
        {
            var root = new Root();
            var byAuthorization = WithStatus(root.Factory.CreateProjectDataSourceSetting(Guid.NewGuid(), null, false), EObjectStatus.Checkedout);
            var byRole = WithStatus(root.Factory.CreateProjectDataSourceSetting(Guid.NewGuid(), null, false), EObjectStatus.Checkedout);
            var variableValue = WithStatus(root.Factory.CreateProjectVariableRoleValue(Guid.NewGuid(), null, false), EObjectStatus.Checkedout);

            byAuthorization.AuthorizationObject = null;
            byRole.ReportingRole = null;
            variableValue.ProjectRole = null;

            Assert.True(byAuthorization.IsChanged);
            Assert.True(byRole.IsChanged);
            Assert.True(variableValue.IsChanged);
        }

        [Fact]
        public void StoredProcedureParameterWithoutDefaultValueLoads()
        {
            var table = new DataTable();
            foreach (string column in new[] { "ID", "IDDataType", "IDModelStoredProcedure", "Name", "Description", "Ordinal", "Direction", "DefaultValue" })
                table.Columns.Add(column, typeof(object));
            Guid id = Guid.NewGuid();
            DataRow row = table.Rows.Add(id.ToString(), Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), "p_year", DBNull.Value, 1, 0, DBNull.Value);

            var root = new Root();
            var parameter = root.Factory.CreateModelStoredProcedureParameter(id, null, false);
            parameter.RefreshMember(row);
            new ModelStoredProcedureParameterHistory(parameter).RefreshMember(row);

            Assert.Null(parameter.DefaultValue);
            Assert.Equal("p_year", parameter.Name);
        }

        [Fact]
        public void ParticipationReserveAndItsHistoryLoadReserveAccount()
        {
            var table = new DataTable();
            foreach (string column in new[] { "ID", "IDPartChange", "ReserveNumber", "Account", "ContraAccount", "Value", "Amortization", "AmortizationType",
                "AmortizationStartYear", "AmortizationStartPeriod", "AmortizationEndYear", "AmortizationEndPeriod", "Closed", "DetailAccount", "DetailContraAccount",
                "Segment1", "PartnerSegment1", "Segment2", "PartnerSegment2", "Segment3", "PartnerSegment3", "AmortLevel", "ReserveAccount" })
                table.Columns.Add(column, typeof(object));
            Guid id = Guid.NewGuid();
            DataRow row = table.Rows.Add(id.ToString(), Guid.NewGuid().ToString(), 1, "4000", "4100", 100.0, 0.0, 0, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value,
                false, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, "4900");

            var reserve = WithStatus(new Root().Factory.CreateApplicationParticipationReserve(id, null, false), EObjectStatus.Normal);
            reserve.RefreshMember(row);
            new ApplicationParticipationReserveHistory(reserve).RefreshMember(row);

            Assert.Equal("4900", reserve.ReserveAccount);
        }

        [Fact]
        public void StringHierarchyMemberLoadsItsRecordBeforeFindingItsHierarchy()
        {
            var root = new Root();
            Guid hierarchyId = Guid.NewGuid(), memberId = Guid.NewGuid();
            ProjectStringHierarchy hierarchy = root.Factory.CreateProjectStringHierarchy(hierarchyId, null, false);
            var member = WithStatus(root.Factory.CreateProjectStringHierarchyMember(memberId, null, false), EObjectStatus.Normal);
            var table = new DataTable();
            foreach (string column in new[] { "ID", "IDProjectStringHierarchy", "Name", "IDParentStringHierarchyMember", "IDProjectSharedString", "ChildOrder" })
                table.Columns.Add(column, typeof(object));
            table.Rows.Add(memberId.ToString(), hierarchyId.ToString(), "Europe", DBNull.Value, Guid.NewGuid().ToString(), 1.0);
            typeof(Root).GetField("m_Data", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(root, new OneRecord(table).GetTransparentProxy());
            member.ForceRefresh();

            Assert.Same(hierarchy, member.ProjectStringHierarchy);
        }

        // A repository that answers SelectObject with the given record.
        private sealed class OneRecord : RealProxy
        {
            private readonly DataTable _table;

            public OneRecord(DataTable table) : base(typeof(IDWCoreDataObject))
            {
                _table = table;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName != "SelectObject")
                    throw new NotSupportedException(call.MethodName);
                return new ReturnMessage(_table, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void AuthorizationAndPermissionTypeEnumSettersRefuseObjectNotCheckedOut()
        {
            var root = new Root();
            var authorization = WithStatus(root.Factory.CreateAuthorizationObject(Guid.NewGuid(), null, false), EObjectStatus.Normal);
            var permission = WithStatus(root.Factory.CreatePermission(Guid.NewGuid(), null, false), EObjectStatus.Normal);

            Assert.Throws<MemberIsNotCheckedOutException>(() => authorization.AuthorizationObjectTypeEnum = EAuthorizationObjectType.ManualUser);
            Assert.Throws<MemberIsNotCheckedOutException>(() => permission.TypeEnum = EPermissionType.RepositoryPermission);
            Assert.False(authorization.IsChanged || permission.IsChanged);
        }

        [Fact]
        public void SsoProviderWithoutInformationLoads()
        {
            var table = new DataTable();
            foreach (string column in new[] { "ID", "SSOType", "Path", "Version", "Assembly", "Parameter", "Information" })
                table.Columns.Add(column, typeof(object));
            Guid id = Guid.NewGuid();
            DataRow row = table.Rows.Add(id.ToString(), Guid.NewGuid().ToString(), "Sso.dll", "1.0", DBNull.Value, DBNull.Value, DBNull.Value);

            var provider = WithStatus(new Root().Factory.CreateSsoProvider(id, null, false), EObjectStatus.Normal);
            provider.RefreshMember(row);

            Assert.Null(provider.Information);
            Assert.Equal("Sso.dll", provider.Path);
        }

        [Fact]
        public void ObjectDataCopiesTaskWithoutPeriod()
        {
            var task = WithStatus(new Root().Factory.CreateProjectTask(Guid.NewGuid(), null, false), EObjectStatus.Checkedout);
            task.Periodical = IntValue.NullValue;
            var datas = new ObjectDatas();

            Assert.True(datas.AddObject(task, 0));
            Assert.Null(datas.Objects[0].GetObject("Periodical"));
        }

        [Fact]
        public void HistoryContainsAStoredVersion()
        {
            DataRow row = StampRow(new DateTime(2026, 1, 1));
            var history = new SsoManualGroupRoleHistory(null);
            history.RefreshStamp(row);
            var histories = new SsoManualGroupRoleHistories();
            histories.AddMemberToCollection(history);

            Assert.True(histories.Contains(3L));
            Assert.False(histories.Contains(4L));
        }

        [Fact]
        public void TreeNodeActionHistoryContainsAStoredVersion()
        {
            var history = new VisualFrameworkTreeNodeActionHistory(null);
            history.RefreshStamp(StampRow(new DateTime(2026, 1, 1)));
            var histories = new VisualFrameworkTreeNodeActionHistories();
            histories.AddMemberToCollection(history);

            Assert.True(histories.Contains(3L));
        }

        [Fact]
        public void HistoryReadsAStoredVersionByPositionTimeAndVersion()
        {
            var stamp = new DateTime(2026, 1, 1);
            DataRow row = StampRow(stamp);
            var history = new ModelCubeDimensionHistory(null);
            history.RefreshStamp(row);
            var histories = new ModelCubeDimensionHistories();
            histories.AddMemberToCollection(history);

            Assert.Same(history, histories[0]);
            Assert.Same(history, histories[stamp]);
            Assert.Same(history, histories.GetHistoryByVersion(3));
        }

        [Fact]
        public void ProjectHistoriesFindAStoredVersion()
        {
            DataRow row = StampRow(new DateTime(2026, 1, 1));
            var roleSetting = new ProjectRoleSettingHistory(null);
            roleSetting.RefreshStamp(row);
            var roleSettings = new ProjectRoleSettingHistories();
            roleSettings.AddMemberToCollection(roleSetting);
            var attribute = new ProjectDimensionAttributeHistory(null);
            attribute.RefreshStamp(row);
            var attributes = new ProjectDimensionAttributeHistories();
            attributes.AddMemberToCollection(attribute);

            Assert.Same(roleSetting, roleSettings[0]);
            Assert.True(attributes.Contains(3L));
            Assert.False(attributes.Contains(4L));
        }
    }
}
