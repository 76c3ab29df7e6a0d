namespace Ixritra.PM.Decision.UIControls.DWebService {
    
    
    /// <param name="AddChartResult">The value returned to the pending asynchronous invocation method by "Ixritra.PM.Decision.UIControls.DWebService.DWebService.AddChart()".</param>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void AddChartCompletedEventHandler(object sender, AddChartCompletedEventArgs e);
    
    /// <summary>The completion notification delegate used by the Ixritra.PM.Decision.UIControls.DWebService.DWebService class.</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void AddExceptionCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
    
    /// <param name="AddLinkFilterResult">The value returned to the pending asynchronous invocation method by "Ixritra.PM.Decision.UIControls.DWebService.DWebService.AddLinkFilter()".</param>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void AddLinkFilterCompletedEventHandler(object sender, AddLinkFilterCompletedEventArgs e);
    
    /// <param name="AddOverviewResult">The value returned to the pending asynchronous invocation method by "Ixritra.PM.Decision.UIControls.DWebService.DWebService.AddOverview()".</param>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void AddOverviewCompletedEventHandler(object sender, AddOverviewCompletedEventArgs e);
    
    /// <param name="ClearLinkFilterResult">The value returned to the pending asynchronous invocation method by "Ixritra.PM.Decision.UIControls.DWebService.DWebService.ClearLinkFilter()".</param>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    public delegate void ClearLinkFilterCompletedEventHandler(object sender, ClearLinkFilterCompletedEventArgs e);
}
