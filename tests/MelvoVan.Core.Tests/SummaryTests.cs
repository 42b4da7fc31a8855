/*
 * Tests that site and analysis summaries average only real values, where -666 means no value: it
 * must neither be averaged in nor divided by the year count. TwoYears builds each scenario as a
 * parent site and a child year site in one analysis. The tests then read summary rows by index.
 * Rows 0 and 1 hold predictions for the period and per year, and rows 2 and 3 hold expected
 * crashes.
 */
using System.Linq;
using MelvoVan.Core.Ch10;
using MelvoVan.Core.Ch12;
using MelvoVan.Core.CMFs;
using Xunit;

namespace MelvoVan.Core.Tests
{
    public class SummaryTests
    {
        // AddSegment / AddIntersection with two analysis years.
        internal static AnalysisBase TwoYears(AnalysisBase analysis, SiteBase parent, SiteBase year)
        {
            // The child is tied to its parent only through Parent holding the parent's ID. Its
            // AnalysisYear is set one past the parent's, so it is the second year.
            year.IsChild = true;
            year.Parent = parent.ID;
            year.AnalysisYear = parent.AnalysisYear + 1;
            // The parent is added before the child, and the child is returned inside the same
            // analysis so callers can chain a summary call.
            analysis.Sites.Add(parent);
            analysis.Sites.Add(year);
            return analysis;
        }

        [Fact]
        public void CMFSummariesAddOnlyRealValues()
        {
            var parent = new CMFSite(true);
            var year2 = new CMFSite(true);
            var analysis = TwoYears(new CMFAnalysis(), parent, year2);
            // A third year is linked by hand, two years past the parent. With no observed counts,
            // it is the year whose -666 must stay out of the average; it also supplies the name on
            // the last row.
            analysis.Sites.Add(new CMFSite(true) { IsChild = true, Parent = parent.ID, Order = 1, AnalysisYear = parent.AnalysisYear + 2 });
            parent.CMF1SelectedType = CMF_Types.Custom;
            // Only the parent's CMF is set. The expected 8 for year 2 comes from its 10 observed
            // crashes times this 0.8.
            parent.CMF1.CMF_Total = 0.8;
            year2.Observed_FI = 3;
            year2.Observed_PDO = 7;
            // Only year 2 has counts: (3 + 7) * 0.8 = 8 over 3 years = 2.667, not (-666 + 8 - 666) / 3
            var rows = analysis.GetSiteSummary(parent.ID);
            Assert.Equal(8 / 3.0, rows[0].PredictedCrashes.Item3, 6);
            Assert.Equal(8 / 3.0, rows[3].PredictedCrashes.Item1, 6);
            Assert.Equal(-666, rows[0].PredictedCrashes.Item1); // no bounds in any year, not -666 / 3
            Assert.Equal("Additional Year - " + (parent.AnalysisYear + 2) + " with Countermeasure 1, 2 & 3", rows.Last().SiteName);
            rows = analysis.GetAnalysisSummary();
            Assert.Equal(8 / 3.0, rows[0].PredictedCrashes.Item3, 6);
            Assert.Equal(8 / 3.0, rows[3].PredictedCrashes.Item1, 6);
            Assert.True(rows[3].IsCombinedTotal); // shown under the crashes column, not "Lower bound"
        }

        [Fact]
        public void SiteEBWithoutObservedCountsGivesNoExpectedCrashes()
        {
            // The same check runs for a Chapter 10 segment and a Chapter 12 intersection.
            NoExpectedCrashes(new Ch10Analysis { PerformSiteEB = true }, new Ch10Segment { L = 1, AADT = 1000 }, new Ch10Segment());
            NoExpectedCrashes(new Ch12Analysis { PerformSiteEB = true }, new Ch12Intersection { IntersectionType = Ch12IntersectionTypes.Type3ST, AADTmajor = 10000, AADTminor = 2000 }, new Ch12Intersection());
        }

        [Fact]
        public void AnalysisEBWithoutObservedTotalGivesNoExpectedCrashes()
        {
            // No observed total entered: -666 for the period and per year, not the predictions
            // blended with -666, nor -666 / 2 = -333.
            var rows = TwoYears(new Ch10Analysis { PerformAnalysisEB = true }, new Ch10Segment { L = 1, AADT = 1000 }, new Ch10Segment()).GetAnalysisSummary();
            Assert.Equal(-666, rows[2].PredictedCrashes.Item3);
            Assert.Equal(-666, rows[3].PredictedCrashes.Item3);
        }

        static void NoExpectedCrashes(AnalysisBase analysis, SiteBase parent, SiteBase year)
        {
            // Neither year has observed counts, so EB has nothing to weigh: -666, and per year
            // -666 too (not -666 / 2 = -333).
            var rows = TwoYears(analysis, parent, year).GetSiteSummary(parent.ID);
            Assert.Equal(-666, rows[2].PredictedCrashes.Item3);
            Assert.Equal(-666, rows[3].PredictedCrashes.Item3);
            Assert.Equal(-666, parent.NexpectedPerYr_Total);
        }
    }
}
