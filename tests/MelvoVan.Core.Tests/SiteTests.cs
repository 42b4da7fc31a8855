using System.Collections.Generic;
using MelvoVan.Core.Ch11;
using MelvoVan.Core.Ch12;
using Xunit;

namespace MelvoVan.Core.Tests
{
    public class SiteTests
    {
        [Fact]
        public void PedestrianAndBicycleCrashesTakeCalibrationOnce()
        {
            var segment = new Ch12Segment { RoadType = Ch12RoadTypes.Type2U, L = 1, AADT = 10000, SpeedCategory = 30, LandUse = LandUseTypes.Residential_Other, CurbL = 0, RFODensity = 0, Offset = 30, MajComDr = 0, MinComDr = 0, MajIndDr = 0, MinIndDr = 0, MajResDr = 0, MinResDr = 0, OtherDr = 0, Cr = 2 };
            // 2U, no driveways, base conditions: multiple-vehicle exp(-15.22 + 1.68 ln 10000) = exp(0.25337) = 1.28838,
            // single-vehicle exp(-5.47 + 0.56 ln 10000) = exp(-0.31221) = 0.73184; Nbr = 2.02022 * Cr 2 = 4.04044
            // Npedr = 4.04044 * 0.036 = 0.14546; Nbiker = 4.04044 * 0.018 = 0.07273
            Assert.Equal(0.145, segment.Npedr, 3);
            Assert.Equal(0.073, segment.Nbiker, 3);
            var intersection = new Ch12Intersection { IntersectionType = Ch12IntersectionTypes.Type3ST, AADTmajor = 10000, AADTminor = 2000, Ci = 2 };
            // 3ST: multiple-vehicle exp(-13.36 + 1.11 ln 10000 + 0.41 ln 2000) = exp(-0.02015) = 0.98005,
            // single-vehicle exp(-6.81 + 0.16 ln 10000 + 0.51 ln 2000) = exp(-1.45989) = 0.23227; Nbi = 1.21232 * Ci 2 = 2.42464
            // Npedi = 2.42464 * 0.021 = 0.05092; Nbikei = 2.42464 * 0.016 = 0.03879
            Assert.Equal(0.051, intersection.Npedi, 3);
            Assert.Equal(0.039, intersection.Nbikei, 3);
        }

        [Fact]
        public void SignalizedIntersectionTypeIsAnnounced()
        {
            var intersection = new Ch11Intersection();
            var raised = new List<string>();
            intersection.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            intersection.IntersectionType = Ch11IntersectionTypes.Type4SG;
            Assert.Contains(nameof(intersection.IsIsIntersectionTypeSignalized), raised);
        }
    }
}
