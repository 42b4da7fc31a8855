using System;
using System.Linq;
using System.Xml.Serialization;

namespace MelvoVan.Core
{
    /// <summary>
    /// this is more or less a duplication of CMFBase computation values.  Having this class simplifies the DataBinding and avoids fiddling around with siteNo
    /// and all those other things.  For purposes of DataEntry and DataStorage, this class is not needed.  Its only use is to accurately represent the Summary of Sites on the
    /// SiteSummary form. Since DataBinding is the main driver of design of this App, it is used here
    /// </summary>
    public class SiteSummaryDetail 
    {
        #region Properties

        public bool IsEBTotal { get; set; }
        public bool IsTotal { get; set; }
        public bool IsChild { get; set; }
        public bool IsSeparator { get; set; }
        public bool IsCombinedTotal { get; set; }

        public Guid ID { get; set; }
        public int Order { get; set; }
        public string SiteName { get; set; }
        public int SiteNo { get; set; } //This is a real simple counter that iterates from 1-[sitecount]
        public Tuple<double, double, double> PredictedCrashes { get; set; }
        public Tuple<double, double, double> ExpectedCrashes { get; set; }
        public bool SpaceBelow { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Order, SiteNo and the row-kind flags keep their defaults, and no combination of flags is
        /// enforced. predictedCrashes is stored as given. ExpectedCrashes starts with -666 in all
        /// three positions.
        /// </summary>
        public SiteSummaryDetail(Guid id, string siteName, Tuple<double, double, double> predictedCrashes)
        {
            this.ID = id;
            this.SiteName = siteName;
            this.PredictedCrashes = predictedCrashes;
            this.ExpectedCrashes = new Tuple<double, double, double>(-666, -666, -666);
        }

        #endregion
    }
}
