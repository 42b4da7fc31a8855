/*
 * Checks that values a user enters survive saving and reopening: local proportion overrides on a
 * Ch11 segment and a Ch12 intersection through a protobuf round trip, and a CMF site's
 * countermeasure types and user-defined factor through the XML round trip.
 */
using System.IO;
using MelvoVan.Core.Ch11;
using MelvoVan.Core.Ch12;
using MelvoVan.Core.CMFs;
using Xunit;

namespace MelvoVan.Core.Tests
{
    public class PersistenceTests
    {
        [Fact]
        public void LocalProportionOverridesSurviveSaveAndReopen()
        {
            // OverrideLocals is on, so the four proportions set below replace the local defaults
            // and feed the lighting factor checked next.
            var segment = new Ch11Segment { SegmentType = Ch11SegmentTypes.Type4D, LightingPresent = true, OverrideLocals = true };
            segment.pra = 0.4;
            segment.pinr = 0.3;
            segment.ppnr = 0.6;
            segment.pnr = 0.5;
            // lighting recalculated: 1 - (1 - 0.72 * 0.3 - 0.83 * 0.6) * 0.5 = 1 - 0.286 * 0.5 = 0.857
            Assert.Equal(0.86, segment.CMF4rd, 2);
            // The intersection's four overrides use distinct values so a swap between fields on
            // reload would fail the check.
            var intersection = new Ch12Intersection { IntersectionType = Ch12IntersectionTypes.Type4SG, OverrideLocals = true };
            intersection.pramvFI = 0.1;
            intersection.pramvPDO = 0.2;
            intersection.premvFI = 0.3;
            intersection.premvPDO = 0.4;
            var project = new Project();
            // The collection initializer adds each site to the analysis' existing Sites list
            // rather than replacing it.
            project.AddAnalysis(new Ch11Analysis { Sites = { segment } });
            project.AddAnalysis(new Ch12Analysis { Sites = { intersection } });

            // Save and Open as MainViewModel does
            var file = new MemoryStream();
            ProtoBuf.Serializer.Serialize(file, project);
            // The stream is rewound to 0 before reading; otherwise Deserialize would start at the
            // end of the written data.
            file.Position = 0;
            project = ProtoBuf.Serializer.Deserialize<Project>(file);

            segment = (Ch11Segment)project.Analyses[0].Sites[0];
            // Arrays compare element by element, so one assertion checks all four values in their
            // order.
            Assert.Equal(new[] { 0.4, 0.3, 0.6, 0.5 }, new[] { segment.pra, segment.pinr, segment.ppnr, segment.pnr });
            intersection = (Ch12Intersection)project.Analyses[1].Sites[0];
            Assert.Equal(new[] { 0.1, 0.2, 0.3, 0.4 }, new[] { intersection.pramvFI, intersection.pramvPDO, intersection.premvFI, intersection.premvPDO });
        }

        [Fact]
        public void CMFAnalysisXmlRoundTrip()
        {
            var analysis = new CMFAnalysis();
            var site = new CMFSite(false);
            analysis.Sites.Add(site);
            site.Observed_FI = 3;
            site.Observed_PDO = 7;
            site.CMF1SelectedType = CMF_Types.Stop_To_Signal;
            site.CMF2SelectedType = CMF_Types.Custom;
            site.CMF2.CMF_Total = 0.8;

            // The site is read back from a new analysis built from the XML, not from the one in
            // memory.
            site = (CMFSite)analysis.ToXDocument().ToAnalysis<CMFAnalysis>().Sites[0];
            // IsType checks the exact class, so CMF1 must come back as the stop-to-signal
            // countermeasure object, not only its type tag.
            Assert.IsType<CMF_StopToSignal>(site.CMF1);
            // (3 + 7) * 0.8 = 8
            Assert.Equal(8, site.CMF2.TotalCrashes, 6);
        }
    }
}
