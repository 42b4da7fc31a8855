using MelvoVan.Core.Ch10;
using MelvoVan.Core.Ch11;
using MelvoVan.Core.CMFs;
using Xunit;

namespace MelvoVan.Core.Tests
{
    /// <summary>
    /// Calculation slips; each test failed before its mend.
    /// </summary>
    public class CalcSlipTests
    {
        [Fact]
        public void AnalysisEB_SplitsExpectedTotalByPredictedFIAndPDO()
        {
            // Site as in SiteEB_ExpectedCrashesFromObserved: predicted FI 0.858, PDO 1.814,
            // total 2.672, k 0.12; the analysis has 6 observed crashes.
            // k·N² = 0.12 × 2.672² = 0.8568 → w1 = 1/(1 + 0.8568/2.672) = 0.7572, v1 = 0.7572 × 2.672 + 0.2428 × 6 = 3.480
            // √(k·N) = √0.3206 = 0.5663 → w2 = 1/(1 + 0.5663/2.672) = 0.8251, v2 = 0.8251 × 2.672 + 0.1749 × 6 = 3.254
            // total = (3.480 + 3.254) / 2 = 3.367 → 3.37; FI = 3.367 × 0.858/2.672 = 1.08; PDO = 3.367 × 1.814/2.672 = 2.29
            var analysis = new Ch10Analysis { PerformAnalysisEB = true };
            JobTests.Ch10Seg(analysis, 5000, 2);
            analysis.Observed_Total = 6;
            Assert.Equal(3.37, analysis.Nexpected_Total, 0.011);
            Assert.Equal(1.08, analysis.Nexpected_FI, 0.011);
            Assert.Equal(2.29, analysis.Nexpected_PDO, 0.011);
        }

        [Fact]
        public void Ch10Segment_LaneWidthUsesRuralTwoLaneFormula()
        {
            // 9-ft lanes, AADT 2000: 1.05 + 2.81e-4 × 1600 = 1.4996; CMF1r = 0.4996 × 0.574 + 1 = 1.287 → 1.29
            var seg = JobTests.Ch10Seg(new Ch10Analysis(), 2000, 1);
            seg.LW = 9;
            Assert.Equal(1.29, seg.CMF1r, 0.001);
        }

        [Theory]
        // 2-ft: 1.07 + 1.43e-4 × 1600 = 1.2988; (1.2988 - 1) × 0.574 + 1 = 1.172 → 1.17
        [InlineData(2, 1.17)]
        // 8-ft: 0.98 - 6.875e-5 × 1600 = 0.87; (0.87 - 1) × 0.574 + 1 = 0.925 → 0.93
        [InlineData(8, 0.93)]
        public void Ch10Segment_ShoulderWidthMeetsTableAt2000(int sw, double cmf2r)
        {
            var seg = JobTests.Ch10Seg(new Ch10Analysis(), 2000, 1);
            seg.SW = sw;
            Assert.Equal(cmf2r, seg.CMF2r, 0.001);
        }

        [Theory]
        // 8-ft, AADT 2000: 0.98 - 0.00006875 × 1600 = 0.87; (0.87 × 1.00 - 1) × 0.27 + 1 = 0.965 → 0.96
        [InlineData(8, 2000, 0.96)]
        // 5-ft, AADT 1000: (1.02 + 0.00008125 × 600 + 1) / 2 = 1.0344; paved 5-ft 1.00:
        // (1.0344 - 1) × 0.27 + 1 = 1.009 → 1.01
        [InlineData(5, 1000, 1.01)]
        // 5-ft, AADT 10000: the 4-ft and 6-ft values above 2000 are 1.15 and 1.00, (1.15 + 1.00) / 2 = 1.075;
        // (1.075 - 1) × 0.27 + 1 = 1.020 → 1.02
        [InlineData(5, 10000, 1.02)]
        public void Ch11Segment_UndividedShoulderFactor(int sw, long aadt, double cmf2ru)
        {
            var seg = JobTests.Add(new Ch11Analysis(), new Ch11Segment());
            seg.SegmentType = Ch11SegmentTypes.Type4U;
            seg.SW = sw;
            seg.AADT = aadt;
            seg.L = 1;
            Assert.Equal(cmf2ru, seg.CMF2ru, 0.001);
        }

        [Fact]
        public void Ch11Segment_NewSegmentHasBaseDefaults()
        {
            // Defaults 12-ft lanes, 8-ft shoulders, 30-ft median: CMF1rd = CMF2rd = CMF3rd = 1.
            // 4D, AADT 10000, 1 mi: exp(-9.025 + 1.049 ln 10000) = exp(0.6366) = 1.890
            var seg = JobTests.Add(new Ch11Analysis(), new Ch11Segment());
            seg.SegmentType = Ch11SegmentTypes.Type4D;
            seg.AADT = 10000;
            seg.L = 1;
            Assert.Equal(1.890, seg.Npredrs_Total, 0.002);
        }

        [Fact]
        public void CMFLaneWidth_DividedAbove2000UsesThe2000Values()
        {
            // 12 → 9 ft both sides at AADT 2000: 1.03 + 1.38e-4 × 1600 = 1.2508; above 2000 the table holds 1.25
            var site = new CMFSite(true) { CMF1SelectedType = CMF_Types.Lane_Width };
            var lw = (CMF_LaneWidth)site.CMF1;
            lw.FacilityType = CMF_LaneShoulderWidth_FacilityType.DividedRuralMultilaneHighways;
            lw.ERLW = lw.ELLW = CMF_LaneWidths.GTE12;
            lw.PRLW = lw.PLLW = CMF_LaneWidths.LTE9;
            lw.AADT = 2001;
            Assert.Equal(1.25, lw.CMF_SP, 0.001);
        }
    }
}
