/*
 * Holds a chapter 12 analysis: a list of sites plus a last-updated time, both serialized as
 * required protobuf-net members 1 and 2 and notified on change.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MelvoVan.Core.Ch12
{
  [Serializable]
  [ProtoContract]
  public class Ch12Analysis : AnalysisBase
  {
    #region Private Members
    private DateTime _LastUpdated;
    private List<SiteBase> _Sites;
    #endregion

    #region Constructors
    public Ch12Analysis()
    {
      // Both dates start at the same construction time.
      _AnalysisDate =
        _LastUpdated = DateTime.Now;

      _Sites = new List<SiteBase>();
    }
    #endregion

    #region Public Properties
    [ProtoMember(1, IsRequired = true)]
    public DateTime LastUpdated
    {
      get
      {
        return _LastUpdated;
      }
      set
      {
        if (_LastUpdated != value)
        {
          _LastUpdated = value;
          OnPropertyChanged("LastUpdated");
        }
      }
    }

    [ProtoMember(2, IsRequired = true)]
    [System.Xml.Serialization.XmlArrayItem("Site")]
    public override List<SiteBase> Sites
    {
      get { return _Sites; }
      // The check compares references only, so adding or removing sites in the existing list
      // raises no notification.
      set
      {
        if (_Sites != value)
        {
          _Sites = value;
          OnPropertyChanged("Sites");
        }
      }
    }
    #endregion
  }
}
