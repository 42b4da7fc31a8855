/*
 * Holds one Ch10 analysis: its last-updated time and its list of sites, written by protobuf-net
 * under field numbers 1 and 2 and by XmlSerializer with each list entry named Site. Each setter
 * calls OnPropertyChanged only when the new value differs from the stored one.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;


namespace MelvoVan.Core.Ch10
{
    [Serializable]
    [ProtoContract]
    public class Ch10Analysis : AnalysisBase
    {
        #region Constructors

        public Ch10Analysis()
        {
            // The chained assignment gives both dates the same instant, and the list starts empty,
            // not null.
            this._AnalysisDate = this._LastUpdated = DateTime.Now;
            this._Sites = new List<SiteBase>();
        }

        #endregion

        #region Data member properties

        private DateTime _LastUpdated;
        [ProtoMember(1, IsRequired = true)]
        public DateTime LastUpdated
        {
            get { return this._LastUpdated; }
            set
            {
                if (this._LastUpdated != value)
                {
                    this._LastUpdated = value;
                    OnPropertyChanged("LastUpdated");
                }
            }
        }

        private List<SiteBase> _Sites;
        [XmlArrayItem("Site")]
        [ProtoMember(2, IsRequired = true)]
        public override List<SiteBase> Sites
        {
            get
            {
                return _Sites;
            }

            set
            {
                // This compares references, so replacing the list notifies, but adding to or
                // removing from the current list does not.
                if (this._Sites != value)
                {
                    this._Sites = value;
                    OnPropertyChanged("Sites");
                }
            }
        }

        #endregion
    }
}
