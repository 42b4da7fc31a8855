using System.Collections.Generic;
using MelvoVan.Core.Ch11;
using Xunit;

namespace MelvoVan.Core.Tests
{
    public class SiteTests
    {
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
