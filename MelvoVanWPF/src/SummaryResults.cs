/*
 * Two summary objects derived from SiteBase give a view its titles, flags and result rows, and
 * each asks an AnalysisBase for those rows. The AnalysisBase is set from outside. SiteSummary
 * requests rows for its own ID and never shows an observed-total entry. AnalysisSummary requests
 * rows for the whole analysis and accepts an edited observed total.
 */
using MelvoVan.Core;
using System.Collections.Generic;

namespace MelvoVanWPF
{
    public class SiteSummary: SiteBase
    {
        public override string SiteName
        {
            get
            {
                return "Site Summary";
            }
        }
        public string SiteTitle
        {
            get
            {
                return "Site Summary Results";
            }
        }
        public bool IsCMF
        {
            get
            {
                return Analysis != null && Analysis is MelvoVan.Core.CMFs.CMFAnalysis;
            }
        }
        public bool DisplayObservedTotal
        {
            get
            {
                return false;
            }
        }
        public AnalysisBase Analysis { get; set; }

        /// <summary>
        /// Analysis must be set before this is read, since it is dereferenced, and the rows are
        /// fetched again on every read.
        /// </summary>
        public List<SiteSummaryDetail> SummaryResults { get { return Analysis.GetSiteSummary(this.ID); } }

    }

    public class AnalysisSummary : SiteBase
    {
        public override string SiteName
        {
            get
            {
                return "Analysis Summary";
            }
        }
        public string SiteTitle
        {
            get
            {
                return "Analysis Summary Results";
            }
        }
        public bool IsCMF
        {
            get
            {
                return Analysis != null && Analysis is MelvoVan.Core.CMFs.CMFAnalysis;
            }
        }
        public bool DisplayObservedTotal
        {
            get
            {
                return Analysis.PerformAnalysisEB;
            }
        }
        public AnalysisBase Analysis { get; set; }
        public int Observed_Total
        {
            get
            {
                return Analysis.Observed_Total;
            }
            set
            {
                // Clearing the old error first means an accepted value leaves no stale message
                // behind.
                _Errors.Remove("Observed_Total");
                if (value.HasValue())
                {
                    // Values outside 0 to 9999, such as 10000, record an error and return without
                    // changing the analysis.
                    if (value < 0 || value > 9999)
                    {
                        _Errors.Add("Observed_Total", "Please enter a value greater than 0.");
                        return;
                    }
                }
                Analysis.Observed_Total = value;
                // This notice makes bound views re-read the rows, which are fetched again after
                // the total changes.
                OnPropertyChanged("SummaryResults");
            }
        }
        public List<SiteSummaryDetail> SummaryResults { get { return Analysis.GetAnalysisSummary(); } }
    }
}
