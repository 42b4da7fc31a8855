namespace MelvoVanWPF.Reports
{
    /// <summary>
    /// Report page for a SiteSummary tab: the same rows and rptSummaryResults as the analysis
    /// summary; its observed total stays hidden, as SiteSummary.DisplayObservedTotal is false.
    /// </summary>
    public class RptSiteSummary1 : RptAnalysisSummary1
    {
    }
}
