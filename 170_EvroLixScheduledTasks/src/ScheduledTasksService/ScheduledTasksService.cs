namespace EvroLix.ScheduledTasks.ScheduledTasksService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks", ConfigurationName="ScheduledTasksService.ScheduledTasksService")]
    public interface ScheduledTasksService {
        
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UnhandledServiceFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tScheduledTasksContextUnhandledServiceFaultFault", Name="UnhandledServiceFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UserIsNotLoggedInFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tScheduledTasksContextUserIsNotLoggedInFaultFault", Name="UserIsNotLoggedInFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.CommandExecutionFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tScheduledTasksContextCommandExecutionFaultFault", Name="CommandExecutionFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tScheduledTasksContext", ReplyAction="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tScheduledTasksContextResponse")]
        System.IAsyncResult BeginGetScheduledTasksContext(int instanceId, System.AsyncCallback callback, object asyncState);
        
        EvroLix.ScheduledTasks.ScheduledTasksService.ScheduledTasksContext EndGetScheduledTasksContext(System.IAsyncResult result);
        
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.CommandExecutionFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tScheduledTasksCommandExecutionFaultFault", Name="CommandExecutionFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UnhandledServiceFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tScheduledTasksUnhandledServiceFaultFault", Name="UnhandledServiceFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tScheduledTasks", ReplyAction="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tScheduledTasksResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UserIsNotLoggedInFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tScheduledTasksUserIsNotLoggedInFaultFault", Name="UserIsNotLoggedInFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        System.IAsyncResult BeginGetScheduledTasks(int instanceId, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<EvroLix.ScheduledTasks.ScheduledTasksService.ScheduledTask> EndGetScheduledTasks(System.IAsyncResult result);
        
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UserIsNotLoggedInFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Se" +
            "tReportBookForSettingsUserIsNotLoggedInFaultFault", Name="UserIsNotLoggedInFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UnhandledServiceFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Se" +
            "tReportBookForSettingsUnhandledServiceFaultFault", Name="UnhandledServiceFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Se" +
            "tReportBookForSettings", ReplyAction="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Se" +
            "tReportBookForSettingsResponse")]
        System.IAsyncResult BeginSetReportBookForSettings(int instanceId, EvroLix.ScheduledTasks.ScheduledTasksService.ReportBook book, System.AsyncCallback callback, object asyncState);
        
        void EndSetReportBookForSettings(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tReportBookForSettings", ReplyAction="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tReportBookForSettingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UnhandledServiceFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tReportBookForSettingsUnhandledServiceFaultFault", Name="UnhandledServiceFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UserIsNotLoggedInFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tReportBookForSettingsUserIsNotLoggedInFaultFault", Name="UserIsNotLoggedInFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        System.IAsyncResult BeginGetReportBookForSettings(int instanceId, System.AsyncCallback callback, object asyncState);
        
        EvroLix.ScheduledTasks.ScheduledTasksService.ReportBook EndGetReportBookForSettings(System.IAsyncResult result);
        
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UserIsNotLoggedInFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tReportBookDefinitionUserIsNotLoggedInFaultFault", Name="UserIsNotLoggedInFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UnhandledServiceFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tReportBookDefinitionUnhandledServiceFaultFault", Name="UnhandledServiceFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tReportBookDefinition", ReplyAction="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tReportBookDefinitionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.CommandExecutionFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tReportBookDefinitionCommandExecutionFaultFault", Name="CommandExecutionFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        System.IAsyncResult BeginGetReportBookDefinition(int instanceId, string bookId, System.AsyncCallback callback, object asyncState);
        
        EvroLix.ScheduledTasks.ScheduledTasksService.ReportBook EndGetReportBookDefinition(System.IAsyncResult result);
        
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UserIsNotLoggedInFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tScheduledTaskDefinitionUserIsNotLoggedInFaultFault", Name="UserIsNotLoggedInFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.CommandExecutionFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tScheduledTaskDefinitionCommandExecutionFaultFault", Name="CommandExecutionFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UnhandledServiceFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tScheduledTaskDefinitionUnhandledServiceFaultFault", Name="UnhandledServiceFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tScheduledTaskDefinition", ReplyAction="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tScheduledTaskDefinitionResponse")]
        System.IAsyncResult BeginGetScheduledTaskDefinition(int instanceId, string taskId, System.AsyncCallback callback, object asyncState);
        
        EvroLix.ScheduledTasks.ScheduledTasksService.ScheduledTaskDefinition EndGetScheduledTaskDefinition(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Sa" +
            "veScheduledTask", ReplyAction="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Sa" +
            "veScheduledTaskResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UnhandledServiceFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Sa" +
            "veScheduledTaskUnhandledServiceFaultFault", Name="UnhandledServiceFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UserIsNotLoggedInFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Sa" +
            "veScheduledTaskUserIsNotLoggedInFaultFault", Name="UserIsNotLoggedInFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.CommandExecutionFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Sa" +
            "veScheduledTaskCommandExecutionFaultFault", Name="CommandExecutionFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        System.IAsyncResult BeginSaveScheduledTask(int instanceId, EvroLix.ScheduledTasks.ScheduledTasksService.ScheduledTaskDefinition task, System.AsyncCallback callback, object asyncState);
        
        System.Nullable<System.Guid> EndSaveScheduledTask(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/De" +
            "leteScheduledTask", ReplyAction="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/De" +
            "leteScheduledTaskResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UnhandledServiceFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/De" +
            "leteScheduledTaskUnhandledServiceFaultFault", Name="UnhandledServiceFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.CommandExecutionFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/De" +
            "leteScheduledTaskCommandExecutionFaultFault", Name="CommandExecutionFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UserIsNotLoggedInFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/De" +
            "leteScheduledTaskUserIsNotLoggedInFaultFault", Name="UserIsNotLoggedInFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        System.IAsyncResult BeginDeleteScheduledTask(int instanceId, string taskId, System.AsyncCallback callback, object asyncState);
        
        bool EndDeleteScheduledTask(System.IAsyncResult result);
        
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UserIsNotLoggedInFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ad" +
            "dScheduledTaskForBookUserIsNotLoggedInFaultFault", Name="UserIsNotLoggedInFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ad" +
            "dScheduledTaskForBook", ReplyAction="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ad" +
            "dScheduledTaskForBookResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.CommandExecutionFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ad" +
            "dScheduledTaskForBookCommandExecutionFaultFault", Name="CommandExecutionFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UnhandledServiceFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ad" +
            "dScheduledTaskForBookUnhandledServiceFaultFault", Name="UnhandledServiceFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        System.IAsyncResult BeginAddScheduledTaskForBook(int instanceId, string bookId, System.AsyncCallback callback, object asyncState);
        
        EvroLix.ScheduledTasks.ScheduledTasksService.ScheduledTaskDefinition EndAddScheduledTaskForBook(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ad" +
            "dScheduledTaskForReport", ReplyAction="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ad" +
            "dScheduledTaskForReportResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.CommandExecutionFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ad" +
            "dScheduledTaskForReportCommandExecutionFaultFault", Name="CommandExecutionFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UnhandledServiceFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ad" +
            "dScheduledTaskForReportUnhandledServiceFaultFault", Name="UnhandledServiceFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UserIsNotLoggedInFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ad" +
            "dScheduledTaskForReportUserIsNotLoggedInFaultFault", Name="UserIsNotLoggedInFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        System.IAsyncResult BeginAddScheduledTaskForReport(int instanceId, string reportId, System.AsyncCallback callback, object asyncState);
        
        EvroLix.ScheduledTasks.ScheduledTasksService.ScheduledTaskDefinition EndAddScheduledTaskForReport(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Cr" +
            "eateReportBookForSingleReport", ReplyAction="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Cr" +
            "eateReportBookForSingleReportResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UnhandledServiceFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Cr" +
            "eateReportBookForSingleReportUnhandledServiceFaultFault", Name="UnhandledServiceFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.CommandExecutionFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Cr" +
            "eateReportBookForSingleReportCommandExecutionFaultFault", Name="CommandExecutionFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UserIsNotLoggedInFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Cr" +
            "eateReportBookForSingleReportUserIsNotLoggedInFaultFault", Name="UserIsNotLoggedInFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        System.IAsyncResult BeginCreateReportBookForSingleReport(int instanceId, string guid, System.AsyncCallback callback, object asyncState);
        
        EvroLix.ScheduledTasks.ScheduledTasksService.ReportBook EndCreateReportBookForSingleReport(System.IAsyncResult result);
        
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UnhandledServiceFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tBookTreeUnhandledServiceFaultFault", Name="UnhandledServiceFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UserIsNotLoggedInFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tBookTreeUserIsNotLoggedInFaultFault", Name="UserIsNotLoggedInFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tBookTree", ReplyAction="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tBookTreeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.CommandExecutionFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tBookTreeCommandExecutionFaultFault", Name="CommandExecutionFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        System.IAsyncResult BeginGetBookTree(int instanceId, string guid, System.AsyncCallback callback, object asyncState);
        
        EvroLix.ScheduledTasks.ScheduledTasksService.BookTree EndGetBookTree(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ex" +
            "pandBookTree", ReplyAction="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ex" +
            "pandBookTreeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UserIsNotLoggedInFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ex" +
            "pandBookTreeUserIsNotLoggedInFaultFault", Name="UserIsNotLoggedInFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.CommandExecutionFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ex" +
            "pandBookTreeCommandExecutionFaultFault", Name="CommandExecutionFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UnhandledServiceFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ex" +
            "pandBookTreeUnhandledServiceFaultFault", Name="UnhandledServiceFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        System.IAsyncResult BeginExpandBookTree(int instanceId, string guid, System.AsyncCallback callback, object asyncState);
        
        EvroLix.ScheduledTasks.ScheduledTasksService.BookFolder EndExpandBookTree(System.IAsyncResult result);
        
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UnhandledServiceFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tReportTreeUnhandledServiceFaultFault", Name="UnhandledServiceFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UserIsNotLoggedInFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tReportTreeUserIsNotLoggedInFaultFault", Name="UserIsNotLoggedInFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tReportTree", ReplyAction="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ge" +
            "tReportTreeResponse")]
        System.IAsyncResult BeginGetReportTree(int instanceId, string guid, System.AsyncCallback callback, object asyncState);
        
        EvroLix.ScheduledTasks.ScheduledTasksService.LodReportTreeNode EndGetReportTree(System.IAsyncResult result);
        
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UserIsNotLoggedInFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ex" +
            "pandReportTreeUserIsNotLoggedInFaultFault", Name="UserIsNotLoggedInFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.FaultContractAttribute(typeof(EvroLix.ScheduledTasks.ScheduledTasksService.UnhandledServiceFault), Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ex" +
            "pandReportTreeUnhandledServiceFaultFault", Name="UnhandledServiceFault", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WebServices.Services.Faults")]
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ex" +
            "pandReportTree", ReplyAction="http://SolviTix.ApplicationStudio.WebServices.ScheduledTasks/ScheduledTasksService/Ex" +
            "pandReportTreeResponse")]
        System.IAsyncResult BeginExpandReportTree(int instanceId, string guid, System.AsyncCallback callback, object asyncState);
        
        EvroLix.ScheduledTasks.ScheduledTasksService.LodReportTreeNode EndExpandReportTree(System.IAsyncResult result);
    }
}
