/*
 * Holds one analysis as a timestamp, a list of sites and a flag, with fixed protobuf field numbers
 * 1 to 3 and XML list items named Site.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;

namespace MelvoVan.Core.CMFs
{
    [ProtoContract]
    public class CMFAnalysis : AnalysisBase
    {
        [ProtoMember(1, IsRequired = true)]
        public DateTime LastUpdated { get { return _LastUpdated; } set { if (_LastUpdated != value) { _LastUpdated = value; OnPropertyChanged("LastUpdated"); } } }
        private DateTime _LastUpdated;

        [ProtoMember(2, IsRequired = true)]
        [XmlArrayItem("Site")]
        public override List<SiteBase> Sites { get { return _Sites; } set { if (_Sites != value) { _Sites = value; OnPropertyChanged("Sites"); } } }
        private List<SiteBase> _Sites;

        [ProtoMember(3, IsRequired = true)]
        public bool UsePartC { get; set; }

        public CMFAnalysis()
        {
            // Both the analysis date and LastUpdated get the same current local time, and Sites
            // starts empty so callers can add to it at once.
            _AnalysisDate = _LastUpdated = DateTime.Now;
            _Sites = new List<SiteBase>();
        }
    }
}
