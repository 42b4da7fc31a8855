/*
 * Tests CMFSite's per-countermeasure and combined crash estimates as types, factors and standard
 * errors change, when a countermeasure is reset, when a facility type drops out, when an
 * additional year inherits from its parent, when a factor is overridden and when a site is
 * duplicated. Each test builds its sites through the Site helper, then checks numbers worked by
 * hand in its comments.
 */
using MelvoVan.Core.CMFs;
using Xunit;

namespace MelvoVan.Core.Tests
{
    public class CMFSiteTests
    {
        // A site as AddSegment makes it, with the observed counts entered on its tab and, when
        // given, a user-defined first countermeasure.
        static CMFSite Site(double fi, double pdo, double cmf1 = NumberExtensions.EMPTY)
        {
            var site = new CMFSite(true);
            site.Observed_FI = fi;
            site.Observed_PDO = pdo;
            // HasValue tells a given factor from the EMPTY default, so Site(3, 7) leaves CMF1
            // unselected.
            if (cmf1.HasValue())
            {
                // The type is chosen before the factor, since the factor is set on the CMF1 object
                // that the selected type provides.
                site.CMF1SelectedType = CMF_Types.Custom;
                site.CMF1.CMF_Total = cmf1;
            }
            return site;
        }

        [Fact]
        public void UserDefinedFactorWithStandardErrorEstimatesCrashes()
        {
            var site = Site(3, 7);
            site.CMF1SelectedType = CMF_Types.Custom;
            // The standard error only widens the bounds; the estimate itself still comes from the
            // factor 0.8.
            site.CMF1.StandardError_Total = 0.1;
            site.CMF1.CMF_Total = 0.8;
            // (3 + 7) * 0.8 = 8; bounds 10 * (0.8 - 2 * 0.1) = 6 and 10 * (0.8 + 2 * 0.1) = 10
            Assert.Equal(8, site.CMF1.TotalCrashes, 6);
            Assert.Equal(6, site.CMF1.TotalCrashesLB, 6);
        }

        [Fact]
        public void ResetCountermeasureUpdatesCombinedTotal()
        {
            var site = Site(3, 7, 0.9);
            site.CMF2SelectedType = CMF_Types.Custom;
            site.CMF2.CMF_Total = 0.8;
            site.CMF2SelectedType = null; // ResetCMF("2")
            // 10 * 0.9 = 9, no longer 10 * 0.9 * 0.8 = 7.2
            Assert.Equal(9, site.CombinedTotalCrashes, 6);
        }

        [Fact]
        public void LightingClearsCrashesThatNoLongerApply()
        {
            var site = Site(30, 70);
            site.CMF1SelectedType = CMF_Types.Lighting;
            // The cast holds because selecting Lighting gives CMF1 a CMF_Lighting, whose facility
            // type drives the night-time proportions.
            var lighting = (CMF_Lighting)site.CMF1;
            lighting.FacilityType = CMF_Lighting_FacilityType.RuralTwoLaneRoadway;
            // 100 * 0.382 * 0.72 = 27.504 FI crashes
            Assert.Equal(27.504, lighting.FICrashes, 3);
            // freeways have no night-time proportions, so no FI or PDO estimate
            lighting.FacilityType = CMF_Lighting_FacilityType.Freeway;
            Assert.False(lighting.FICrashes.HasValue());
            Assert.False(lighting.PDOCrashes.HasValue());
        }

        [Fact]
        public void AdditionalYearInheritsFactorsAndKeepsItsOwnCounts()
        {
            var parent = Site(3, 7, 0.8);
            parent.CMF2SelectedType = CMF_Types.Roadside_Hazard_Rating;
            // Selecting Roadside_Hazard_Rating gives CMF2 a CMF_RoadsideHazardRating, whose
            // existing and proposed ratings set the factor.
            var rhr = (CMF_RoadsideHazardRating)parent.CMF2;
            rhr.ERHR = 3;
            rhr.PRHR = 5;
            var year = Site(5, 15);
            year.IsChild = true;
            // The year is tied to the parent by ID before inheriting, as an additional year would
            // be.
            year.Parent = parent.ID;
            // The year keeps its own counts 5 and 15 while taking both factors from the parent, so
            // each factor scales 20 crashes rather than the parent's 10.
            year.InheritFromParent(parent); // SelectedIndex on the additional year
            // user-defined factor: (5 + 15) * 0.8 = 16
            Assert.Equal(16, year.CMF1.TotalCrashes, 6);
            // hazard rating 3 -> 5: exp(0.0668 * (5 - 3)) = exp(0.1336) = 1.142935; 20 * 1.142935 = 22.859
            Assert.Equal(22.859, year.CMF2.TotalCrashes, 3);
        }

        [Fact]
        public void OverriddenHorizontalCurveKeepsTheUserFactorInEveryYear()
        {
            var site = Site(3, 7);
            site.CMF1SelectedType = CMF_Types.Horizontal_Curve;
            var curve = (CMF_HorizontalCurve)site.CMF1;
            curve.ER = 1000;
            curve.ELc = 0.2;
            curve.PR = 2000;
            curve.PLc = 0.2;
            // With the override on, the 0.5 set next is kept in place of the factor the curve
            // derives from its radii and lengths.
            site.OverrideCMF1 = true;
            site.CMF1.CMF_Total = 0.5;
            // 10 * 0.5 = 5, not the curve's (0.31 + 0.0401) / (0.31 + 0.0802) = 0.897 -> 8.97
            Assert.Equal(5, site.CMF1.TotalCrashes, 6);
            // With only CMF1 selected, the combined total equals CMF1's own estimate.
            Assert.Equal(5, site.CombinedTotalCrashes, 6);
            var year = Site(4, 16);
            year.IsChild = true;
            year.Parent = site.ID;
            // first and later selections of the additional year's tab: 20 * 0.5 = 10, not 20 * 0.897
            year.InheritFromParent(site);
            Assert.Equal(10, year.CMF1.TotalCrashes, 6);
            // Inheriting carries the override flag to the year, which is why its factor stays 0.5.
            Assert.True(year.OverrideCMF1);
            // A second inherit must not bring back the curve's derived factor.
            year.InheritFromParent(site);
            Assert.Equal(10, year.CMF1.TotalCrashes, 6);
        }

        [Fact]
        public void DuplicateUpdatesItsOwnCombinedTotal()
        {
            var site = Site(3, 7, 0.8);
            var copy = (CMFSite)site.Duplicate();
            // Changing only the copy's factor checks that the copy holds its own CMF1 and
            // recomputes its own combined total.
            copy.CMF1.CMF_Total = 0.5;
            // copy 10 * 0.5 = 5; the original keeps 10 * 0.8 = 8
            Assert.Equal(5, copy.CombinedTotalCrashes, 6);
            Assert.Equal(8, site.CombinedTotalCrashes, 6);
        }
    }
}
