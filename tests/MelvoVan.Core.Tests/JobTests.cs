using System.IO;
using System.Linq;
using MelvoVan.Core;
using MelvoVan.Core.Ch10;
using MelvoVan.Core.Ch11;
using MelvoVan.Core.Ch12;
using MelvoVan.Core.CMFs;
using Xunit;

namespace MelvoVan.Core.Tests
{
    /// <summary>
    /// One test per calculation job, driven as PagesViewModel does: the site is created, added to
    /// Analysis.Sites, its inputs set through the properties (each set runs Calc), results read
    /// from the properties. Sites are at base conditions, so every CMF is 1. Tolerances allow for
    /// the getters' rounding (3 decimals for crashes, 2 for CMFs and expected crashes).
    /// </summary>
    public class JobTests
    {
        internal static T Add<T>(AnalysisBase analysis, T site) where T : SiteBase
        {
            analysis.Sites.Add(site);
            return site;
        }

        internal static Ch10Segment Ch10Seg(AnalysisBase analysis, long aadt, double length)
        {
            var seg = Add(analysis, new Ch10Segment());
            seg.AADT = aadt;
            seg.L = length;
            return seg;
        }

        [Fact]
        public void Ch10Segment_PredictsCrashes()
        {
            // 12-ft lanes, 6-ft paved shoulders, no curve, DD 5, RHR 3: CMFcomb = 1.
            // Nspf = 1000 × 1 × 365 × 10^-6 × e^-0.312 = 0.2672 → 0.267
            // FI = 0.267 × 0.321 = 0.0857 → 0.086; PDO = 0.267 × 0.679 = 0.1813 → 0.181
            var seg = Ch10Seg(new Ch10Analysis(), 1000, 1);
            Assert.Equal(1, seg.CMFcomb, 0.001);
            Assert.Equal(0.267, seg.Npredrs_Total, 0.001);
            Assert.Equal(0.086, seg.Npredrs_FI, 0.001);
            Assert.Equal(0.181, seg.Npredrs_PDO, 0.001);
        }

        [Fact]
        public void Ch10Intersection_PredictsCrashes()
        {
            // 3ST, no skew, no turn lanes, no lighting: CMFcomb = 1.
            // Nspf = exp(-9.86 + 0.79 ln 8000 + 0.49 ln 1000) = exp(-9.86 + 7.1000 + 3.3848) = 1.8677 → 1.868
            // FI = 1.868 × 0.415 = 0.7752 → 0.775
            var i = Add(new Ch10Analysis(), new Ch10Intersection());
            i.IntersectionType = Ch10IntersectionTypes.Type3ST;
            i.AADTmajor = 8000;
            i.AADTminor = 1000;
            Assert.Equal(1.868, i.Npredint_Total, 0.002);
            Assert.Equal(0.775, i.Npredint_FI, 0.002);

            // 4ST, same volumes: Nspf = exp(-8.56 + 0.60 ln 8000 + 0.61 ln 1000)
            // = exp(-8.56 + 5.3923 + 4.2137) = exp(1.0460) = 2.846
            i.IntersectionType = Ch10IntersectionTypes.Type4ST;
            Assert.Equal(2.846, i.Npredint_Total, 0.002);
        }

        [Fact]
        public void Ch11Segment_PredictsCrashes()
        {
            // 4U, 12-ft lanes, 6-ft paved shoulders, 1:7 side slopes: CMFcomb = 1.
            // Total = exp(-9.653 + 1.176 ln 10000) × 1 = exp(1.1783) = 3.249
            // FI = exp(-9.410 + 1.094 ln 10000) = exp(0.6661) = 1.947; PDO = 3.249 - 1.947 = 1.302
            var seg = Add(new Ch11Analysis(), new Ch11Segment());
            seg.SegmentType = Ch11SegmentTypes.Type4U;
            seg.LW = 12;
            seg.SW = 6;
            seg.AADT = 10000;
            seg.L = 1;
            Assert.Equal(1, seg.CMFcomb, 0.001);
            Assert.Equal(3.249, seg.Npredrs_Total, 0.002);
            Assert.Equal(1.947, seg.Npredrs_FI, 0.002);
            Assert.Equal(1.302, seg.Npredrs_PDO, 0.003);
        }

        [Fact]
        public void Ch11Intersection_PredictsCrashes()
        {
            // 3ST, no skew, no turn lanes, no lighting: CMFs 1.
            // Total = exp(-12.526 + 1.204 ln 8000 + 0.236 ln 1000) = exp(-0.0752) = 0.928
            // FI = exp(-12.664 + 1.107 ln 8000 + 0.272 ln 1000) = exp(-0.8363) = 0.433; PDO = 0.495
            var i = Add(new Ch11Analysis(), new Ch11Intersection());
            i.IntersectionType = Ch11IntersectionTypes.Type3ST;
            i.AADTmajor = 8000;
            i.AADTminor = 1000;
            Assert.Equal(0.928, i.Npredint_Total, 0.002);
            Assert.Equal(0.433, i.Npredint_FI, 0.002);
            Assert.Equal(0.495, i.Npredint_PDO, 0.003);
        }

        [Fact]
        public void Ch12Segment_PredictsCrashes()
        {
            // 2U, no parking, no driveways, no fixed objects, no lighting, 30 mph: CMFs 1; Cr 2.
            // Nbrmv = exp(-15.22 + 1.68 ln 10000) = 1.2884; Nbrsv = exp(-5.47 + 0.56 ln 10000) = 0.7318
            // Nbr = 2 × 2.0202 = 4.0404; Nped = 4.0404 × 0.036 = 0.1455; Nbike = 4.0404 × 0.018 = 0.0727
            // (Cr once: it is already in Nbr). Total = 4.0404 + 0.1455 + 0.0727 = 4.259
            var seg = Add(new Ch12Analysis(), new Ch12Segment());
            seg.RoadType = Ch12RoadTypes.Type2U;
            seg.SpeedCategory = 30;
            seg.RFODensity = 0;
            seg.Offset = 30;
            seg.AADT = 10000;
            seg.L = 1;
            seg.Cr = 2;
            Assert.Equal(1, seg.CMFcomb, 0.001);
            Assert.Equal(0.145, seg.Npedr, 0.001);
            Assert.Equal(0.073, seg.Nbiker, 0.001);
            Assert.Equal(4.259, seg.Total_Total, 0.01);
            // Fixed objects 1 ft and 40 ft off, outside the table's 2 to 30 ft, take its edge values:
            // 2 ft: .232 × 20 × .059 + .941 = 1.2148 → 1.21; 30 ft: .044 × 100 × .059 + .941 = 1.2006 → 1.20
            seg.RFODensity = 20;
            seg.Offset = 1;
            Assert.Equal(1.21, seg.CMF2r, 0.001);
            seg.RFODensity = 100;
            seg.Offset = 40;
            Assert.Equal(1.20, seg.CMF2r, 0.001);
        }

        [Fact]
        public void Ch12Intersection_PredictsCrashes()
        {
            // 3ST, no turn lanes, no lighting, no cameras: CMFs 1; Ci 2.
            // Nbimv = exp(-13.36 + 1.11 ln 10000 + 0.41 ln 1000) = 0.7376
            // Nbisv = exp(-6.81 + 0.16 ln 10000 + 0.51 ln 1000) = 0.1631; Nbi = 2 × 0.9007 = 1.8014
            // Nped = 1.8014 × 0.021 = 0.0378; Nbike = 1.8014 × 0.016 = 0.0288 (Ci once)
            // Total = 1.8014 × (1 + 0.021 + 0.016) = 1.868
            var i = Add(new Ch12Analysis(), new Ch12Intersection());
            i.IntersectionType = Ch12IntersectionTypes.Type3ST;
            i.AADTmajor = 10000;
            i.AADTminor = 1000;
            i.Ci = 2;
            Assert.Equal(1, i.CMFcomb, 0.001);
            Assert.Equal(0.038, i.Npedi, 0.001);
            Assert.Equal(0.029, i.Nbikei, 0.001);
            Assert.Equal(1.868, i.Total_Total, 0.01);
        }

        [Fact]
        public void CMFSite_WithOneCountermeasure()
        {
            // Centerline rumble strips, total crashes: CMF 0.86, standard error 0.05.
            // Observed 3 FI + 7 PDO = 10; crashes = 10 × 0.86 = 8.6
            // bounds 10 × (0.86 ∓ 2 × 0.05) = 7.6 and 9.6; combined = 0.86 × 10 = 8.6
            var site = Add(new CMFAnalysis(), new CMFSite(true));
            site.CMF1SelectedType = CMF_Types.Centerline_Rumble_Strips;
            site.Observed_FI = 3;
            site.Observed_PDO = 7;
            ((CMF_CenterlineRumbleStrips)site.CMF1).CrashType = CMF_CenterlineRumbleStrips_CrashTypeToEstimate.TotalAndInjury;
            var crashes = site.GetTotalCrashes(1);
            Assert.Equal(7.6, crashes.Item1, 0.001);
            Assert.Equal(9.6, crashes.Item2, 0.001);
            Assert.Equal(8.6, crashes.Item3, 0.001);
            Assert.Equal(8.6, site.CombinedTotalCrashes, 0.001);
            // No crashes observed: 0 × PropFI × 0.85 = 0 FI crashes, not 0 × (0 / 0) × 0.85 = NaN
            site.Observed_FI = 0;
            site.Observed_PDO = 0;
            Assert.Equal(0, site.CMF1.FICrashes);
        }

        [Fact]
        public void SiteEB_ExpectedCrashesFromObserved()
        {
            // Ch10 segment AADT 5000, 2 mi: Npred = 2 × 1.3359 = 2.672, FI 0.858, PDO 1.814;
            // k = 0.236 / 2 = 0.118 → 0.12. Observed 2 FI, 3 PDO, 5 total.
            // FI:    w = 1/(1 + 0.12 × 0.858) = 0.9067; 0.9067 × 0.858 + 0.0933 × 2 = 0.965 → 0.96
            // PDO:   w = 1/(1 + 0.12 × 1.814) = 0.8212; 0.8212 × 1.814 + 0.1788 × 3 = 2.026 → 2.03
            // Total: w = 1/(1 + 0.12 × 2.672) = 0.7572; 0.7572 × 2.672 + 0.2428 × 5 = 3.237 → 3.24
            var analysis = new Ch10Analysis { PerformSiteEB = true };
            var seg = Ch10Seg(analysis, 5000, 2);
            seg.Observed_FI = 2;
            seg.Observed_PDO = 3;
            analysis.CalcNexpected(seg.ID);
            Assert.Equal(0.96, seg.Nexpected_FI, 0.011);
            Assert.Equal(2.03, seg.Nexpected_PDO, 0.011);
            Assert.Equal(3.24, seg.Nexpected_Total, 0.011);
        }

        [Fact]
        public void SiteAndAnalysisSummaries()
        {
            // Two segments of two years each. A (1000, 1 mi): 0.267 = FI 0.086 + PDO 0.181; its
            // second year, AADT 2000: 2000 × 1 × 365 × 10^-6 × e^-0.312 = 0.534, FI 0.534 × 0.321 = 0.171.
            // A: 0.267 + 0.534 = 0.801 (FI 0.086 + 0.171 = 0.257), per year 0.801 / 2 = 0.4005.
            // B (5000, 2 mi, second year takes the parent's AADT): 2 × 2.672 = 5.344.
            // Analysis: 0.801 + 5.344 = 6.145, per year 6.145 / 2 = 3.0725.
            var analysis = new Ch10Analysis();
            var a = new Ch10Segment { AADT = 1000, L = 1 };
            var b = new Ch10Segment { AADT = 5000, L = 2 };
            SummaryTests.TwoYears(analysis, a, new Ch10Segment { AADT = 2000 });
            SummaryTests.TwoYears(analysis, b, new Ch10Segment());

            var rows = analysis.GetSiteSummary(a.ID);
            Assert.Equal(0.801, rows[0].PredictedCrashes.Item3, 0.001);
            Assert.Equal(0.257, rows[0].PredictedCrashes.Item1, 0.001);
            Assert.Equal(0.4005, rows[1].PredictedCrashes.Item3, 0.001);
            Assert.Equal(0.534, rows[3].PredictedCrashes.Item3, 0.001);
            rows = analysis.GetAnalysisSummary();
            Assert.Equal(6.145, rows[0].PredictedCrashes.Item3, 0.002);
            Assert.Equal(3.0725, rows[1].PredictedCrashes.Item3, 0.001);
            // A alone (no EB, so it is site 1): per year 0.801 / 2 = 0.4005, not 0.801 / 1
            analysis.Sites.RemoveAll(s => s == b || s.Parent == b.ID);
            Assert.Equal(0.4005, analysis.GetAnalysisSummary()[1].PredictedCrashes.Item3, 0.001);
        }

        [Fact]
        public void ProjectAndAnalysis_XmlRoundTrip()
        {
            var project = new Project { Name = "p.hsmx" };
            var analysis = new Ch10Analysis { AnalysisName = "A1" };
            project.AddAnalysis(analysis);
            var seg = new Ch10Segment { AADT = 1000, L = 1, LW = 10 };
            SummaryTests.TwoYears(analysis, seg, new Ch10Segment { AADT = 2000 });

            var a = (Ch10Analysis)project.ToXDocument().ToProject().Analyses.Single();
            a = a.ToXDocument().ToAnalysis<Ch10Analysis>();
            Assert.Equal("A1", a.AnalysisName);
            var s = (Ch10Segment)a.Sites[0];
            // 10-ft lanes at 1000: 1.02 + 1.75e-4 × 600 = 1.125; CMF1r = 0.125 × 0.574 + 1 = 1.07
            // 0.267 × 1.07 = 0.286
            Assert.Equal(10, s.LW);
            Assert.Equal(0.286, s.Npredrs_Total, 0.001);
            Assert.Equal(s.ID, a.Sites[1].Parent);
            Assert.Equal(2000, ((Ch10Segment)a.Sites[1]).AADT);
        }

        [Fact]
        public void Project_ProtobufRoundTrip_KeepsSiteInputsAndResults()
        {
            var project = new Project { Name = "p.hsmx" };
            var analysis = new Ch10Analysis { AnalysisName = "A1" };
            project.AddAnalysis(analysis);
            var seg = Ch10Seg(analysis, 1000, 1);
            seg.SegmentName = "Main St";

            var stream = new MemoryStream();
            ProtoBuf.Serializer.Serialize(stream, project);
            stream.Position = 0;
            var loaded = ProtoBuf.Serializer.Deserialize<Project>(stream);

            var a = Assert.IsType<Ch10Analysis>(loaded.Analyses.Single());
            Assert.Equal(analysis.ID, a.ID);
            Assert.Equal("A1", a.AnalysisName);
            var s = Assert.IsType<Ch10Segment>(a.Sites.Single());
            Assert.Equal(seg.ID, s.ID);
            Assert.Equal("Main St", s.SegmentName);
            Assert.Equal(1000, s.AADT);
            Assert.Equal(1, s.L);
            // Same site as Ch10Segment_PredictsCrashes: 0.267 crashes/yr
            Assert.Equal(0.267, s.Npredrs_Total, 0.001);
        }
    }
}
