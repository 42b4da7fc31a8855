/*
 * Holds one crash analysis: descriptive metadata, an observed crash total and a list of sites, and
 * it can be saved by both protobuf-net and XmlSerializer as one of four concrete analysis types.
 * Metadata setters raise change notifications and mark the analysis dirty. Site-level and
 * analysis-level calculations blend predicted and observed crash counts with weights of the form 1
 * / (1 + k · predicted) and write the expected crashes back to the sites or to this object. The
 * summary methods run these calculations and turn the results into ordered lists of
 * SiteSummaryDetail rows, with totals inserted at the front. Values that fail HasValue pass
 * through the Add, PerYear and SumOfYears helpers without being summed or divided.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MelvoVan.Core.Ch10;
using MelvoVan.Core.Ch11;
using MelvoVan.Core.Ch12;
using MelvoVan.Core.CMFs;
using ProtoBuf;

namespace MelvoVan.Core {
  /// <summary>
  /// The ProtoInclude tags 21 to 24 and the matching XmlInclude entries let both serializers write
  /// and read a concrete analysis through an AnalysisBase reference; each tag must stay unique and
  /// unchanged for stored binary data to load as the right subtype.
  /// </summary>
  [ProtoInclude( 21, typeof( Ch10Analysis ) )]
  [XmlInclude( typeof( Ch10Analysis ) )]

  [ProtoInclude( 22, typeof( Ch11Analysis ) )]
  [XmlInclude( typeof( Ch11Analysis ) )]

  [ProtoInclude( 23, typeof( Ch12Analysis ) )]
  [XmlInclude( typeof( Ch12Analysis ) )]

  [ProtoInclude( 24, typeof( CMFAnalysis ) )]
  [XmlInclude( typeof( CMFAnalysis ) )]
  [ProtoContract( UseProtoMembersOnly = true )]
  [XmlRoot( "Analysis" )]
  public abstract class AnalysisBase : CommonBase {
    #region Fields

    /// <summary>
    /// Backing fields for the metadata properties; each setter compares against the field before
    /// writing, so only real changes raise events.
    /// </summary>
    protected string _AnalysisName, _Analyst, _Agency , _State , _Region , _Jurisdiction , _Comments , _ProjectNumber , _Highway;
    /// <summary>
    /// Keeps the full date and time as assigned, while the AnalysisDate getter returns only the
    /// date part.
    /// </summary>
    protected DateTime _AnalysisDate;
    /// <summary>
    /// CalcAnalysisEB writes these directly rather than through the setters, so its results raise
    /// no change events and leave IsDirty untouched.
    /// </summary>
    protected double _Nexpected_FI, _Nexpected_PDO, _Nexpected_Total;
    /// <summary>
    /// A negative value means no observed total is known; CalcAnalysisEB then blanks all three
    /// expected values instead of blending.
    /// </summary>
    private int _Observed_Total;

    #endregion

    #region ctor/dtor

    /// <summary>
    /// Each new analysis gets a fresh Guid, and Observed_Total starts at -666, below zero, so
    /// analysis-level results stay empty until a real count is set.
    /// </summary>
    public AnalysisBase () {
      ID = Guid.NewGuid();
      this._Observed_Total = -666;
      }

    #endregion

    #region Properties

    /// <summary>
    /// ID is written only by protobuf; XmlSerializer skips it, so an analysis read from XML keeps
    /// the new Guid made by the constructor.
    /// </summary>
    [ProtoMember( 100, IsRequired = true )]
    [XmlIgnore]
    public override Guid ID { get; set; }

    /// <summary>
    /// A plain auto-property: setting it raises no change event and does not set IsDirty, unlike
    /// the metadata properties below.
    /// </summary>
    [ProtoMember( 1, IsRequired = true )]
    public string ProjectName { get; set; }

    /// <summary>
    /// Gates the site-level calculation in CalcNexpected(Guid) and the expected-crash rows that
    /// GetSiteSummary adds.
    /// </summary>
    [ProtoMember( 2, IsRequired = true )]
    public bool PerformSiteEB { get; set; }

    /// <summary>
    /// Gates CalcNexpected() and the recalculation that the Observed_Total setter triggers.
    /// </summary>
    [ProtoMember( 3, IsRequired = true )]
    public bool PerformAnalysisEB { get; set; }

    /// <summary>
    /// Set to true by the two-argument OnPropertyChanged; nothing in this class sets it back to
    /// false.
    /// </summary>
    public bool IsDirty { get; set; }

    /// <summary>
    /// Setting the same name again raises no event and leaves IsDirty as it is, because the setter
    /// only acts on a different value.
    /// </summary>
    [ProtoMember( 4, IsRequired = true )]
    public string AnalysisName {
      get { return _AnalysisName; }
      set {
        if( _AnalysisName != value ) {
          _AnalysisName = value;
          OnPropertyChanged( "AnalysisName", true );
          }
        }
      }

    /// <summary>
    /// The setter compares the full stored value, so assigning 15:00 on a day stored as 10:00
    /// counts as a change and raises the event even though the getter returns the same date.
    /// </summary>
    [ProtoMember( 5, IsRequired = true )]
    public DateTime AnalysisDate {
      get { return _AnalysisDate.Date; }
      set {
        if( _AnalysisDate != value ) {
          _AnalysisDate = value;
          OnPropertyChanged( "AnalysisDate", true );
          }
        }
      }

    /// <summary>
    /// Same compare, assign and notify pattern as AnalysisName; it is repeated for each string
    /// property through Highway.
    /// </summary>
    [ProtoMember( 6, IsRequired = true )]
    public string Analyst {
      get { return _Analyst; }
      set {
        if( _Analyst != value ) {
          _Analyst = value;
          OnPropertyChanged( "Analyst", true );
          }
        }
      }

    [ProtoMember( 7, IsRequired = true )]
    public string Agency {
      get { return _Agency; }
      set {
        if( _Agency != value ) {
          _Agency = value;
          OnPropertyChanged( "Agency", true );
          }
        }
      }

    [ProtoMember( 8, IsRequired = true )]
    public string State {
      get { return _State; }
      set {
        if( _State != value ) {
          _State = value;
          OnPropertyChanged( "State", true );
          }
        }
      }

    [ProtoMember( 9, IsRequired = true )]
    public string Region {
      get { return _Region; }
      set {
        if( _Region != value ) {
          _Region = value;
          OnPropertyChanged( "Region", true );
          }
        }
      }

    [ProtoMember( 10, IsRequired = true )]
    public string Jurisdiction {
      get { return _Jurisdiction; }
      set {
        if( _Jurisdiction != value ) {
          _Jurisdiction = value;
          OnPropertyChanged( "Jurisdiction", true );
          }
        }
      }

    [ProtoMember( 11, IsRequired = true )]
    public string Comments {
      get { return _Comments; }
      set {
        if( _Comments != value ) {
          _Comments = value;
          OnPropertyChanged( "Comments", true );
          }
        }
      }

    [ProtoMember( 12, IsRequired = true )]
    public string ProjectNumber {
      get { return _ProjectNumber; }
      set {
        if( _ProjectNumber != value ) {
          _ProjectNumber = value;
          OnPropertyChanged( "ProjectNumber", true );
          }
        }
      }

    [ProtoMember( 13, IsRequired = true )]
    public string Highway {
      get { return _Highway; }
      set {
        if( _Highway != value ) {
          _Highway = value;
          OnPropertyChanged( "Highway", true );
          }
        }
      }

    /// <summary>
    /// The change event fires before the recalculation, so listeners handling Observed_Total still
    /// read the previous expected values.
    /// </summary>
    [ProtoMember( 14, IsRequired = true )]
    public int Observed_Total {
      get { return _Observed_Total; }
      set {
        if( _Observed_Total != value ) {
          _Observed_Total = value;
          OnPropertyChanged( "Observed_Total", true );
          // CalcNexpected() checks PerformAnalysisEB again itself; this test only spares the call.
          if( PerformAnalysisEB )
            CalcNexpected();
          }
        }
      }

    /// <summary>
    /// Not persisted in either format, so it is recalculated after loading. The getter rounds to
    /// two decimals while the field keeps full precision, and the setter compares against the
    /// unrounded field.
    /// </summary>
    [XmlIgnore]
    public double Nexpected_FI {
      get { return _Nexpected_FI.Round( 2 ); }
      set {
        if( _Nexpected_FI != value ) {
          _Nexpected_FI = value;
          OnPropertyChanged( "Nexpected_FI", true );
          }
        }
      }

    /// <summary>
    /// Uses the one-argument base notification, so unlike Nexpected_FI a change here does not set
    /// IsDirty.
    /// </summary>
    [XmlIgnore]
    public double Nexpected_PDO {
      get { return _Nexpected_PDO.Round( 2 ); }
      set {
        if( _Nexpected_PDO != value ) {
          _Nexpected_PDO = value;
          OnPropertyChanged( "Nexpected_PDO" );
          }
        }
      }

    /// <summary>
    /// Like Nexpected_PDO, a change raises only the base notification and does not mark the
    /// analysis dirty.
    /// </summary>
    [XmlIgnore]
    public double Nexpected_Total {
      get { return _Nexpected_Total.Round( 2 ); }
      set {
        if( _Nexpected_Total != value ) {
          _Nexpected_Total = value;
          OnPropertyChanged( "Nexpected_Total" );
          }
        }
      }

    /// <summary>
    /// Holds parent sites and their additional-year rows together; the filters in this class treat
    /// a site as a child of a parent when its Parent equals that parent's ID.
    /// </summary>
    [XmlArrayItem( "Site" )]
    public abstract List<SiteBase> Sites { get; set; }

    /// <summary>
    /// Skipped by XmlSerializer and not a protobuf member, so it is never saved with the analysis.
    /// </summary>
    [XmlIgnore]
    public bool FromStore { get; set; }
    #endregion

    #region Methods

    /// <summary>
    /// Raises the base notification for the property first, then sets IsDirty and notifies about
    /// it, so a handler for the property still sees the old IsDirty value.
    /// </summary>
    protected void OnPropertyChanged ( string propertyName, bool isDirty ) {
      base.OnPropertyChanged( propertyName );
      IsDirty = true;
      // With one argument this call resolves to the inherited base overload, not back into this
      // method, so it does not recurse.
      OnPropertyChanged( "IsDirty" );
      }

    /// <summary>
    /// Site-level calculation for the parent with this id: it picks the chapter-12 or the
    /// chapter-10/11 routine by type name, then divides the parent's expected crashes by the number
    /// of years (the parent plus its children). Example: Nexpected_Total 9 for a parent with two
    /// children gives 9 / 3 = 3 per year. Nothing happens when PerformSiteEB is off or the id is
    /// not found.
    /// </summary>
    public void CalcNexpected ( Guid id ) {
      if( PerformSiteEB ) {
        var parent = Sites.ByID( id );
        // A deferred query: each Count() below enumerates Sites again.
        var sites  = Sites.Where( s => s.ID == id || s.Parent == id );
        if( parent != null ) {
          // Any site type whose name contains "12" takes the chapter-12 path, which works on three
          // components per crash type.
          if( parent.GetType().Name.Contains( "12" ) ) {
            CalcCh12SiteEB( id );
            }
          else {
            CalcCh1011SiteEB( id );
            }
          // PerYear returns a value that has none unchanged, so a missing expected value stays
          // missing instead of being divided.
          parent.NexpectedPerYr_FI    = PerYear( parent.Nexpected_FI,    sites.Count() );
          parent.NexpectedPerYr_PDO   = PerYear( parent.Nexpected_PDO,   sites.Count() );
          parent.NexpectedPerYr_Total = PerYear( parent.Nexpected_Total, sites.Count() );
          }
        }
      }

    /// <summary>
    /// Analysis-level calculation: after CalcAnalysisEB, every parent receives the analysis-wide
    /// expected values (rounded by the getters) divided by that parent's own year count. Example:
    /// Nexpected_Total 12 and a parent with two children gives 12 / 3 = 4 per year. It does nothing
    /// when PerformAnalysisEB is off.
    /// </summary>
    public void CalcNexpected () {
      if( !PerformAnalysisEB )
        return;

      CalcAnalysisEB();

      foreach( var site in Sites.OnlyParents().InOrder() ) {
        var sites              = Sites.Where( s => s.ID == site.ID || s.Parent == site.ID );
        site.NexpectedPerYr_FI = PerYear( Nexpected_FI, sites.Count() );
        site.NexpectedPerYr_PDO = PerYear( Nexpected_PDO, sites.Count() );
        site.NexpectedPerYr_Total = PerYear( Nexpected_Total, sites.Count() );
        }
      }

    /// <summary>
    /// Builds the rows for one parent. The parent row and the child rows come first, then inserts
    /// put them into this order: [0] predicted total for the whole period, [1] predicted per year,
    /// and, with PerformSiteEB, [2] expected total and [3] expected per year, followed by the
    /// parent and child rows. GetAnalysisSummary reads rows by these indexes. An unknown id gives
    /// an empty list.
    /// </summary>
    public List<SiteSummaryDetail> GetSiteSummary ( Guid id ) {
      // An exact type test, so only CMFAnalysis itself is sent to the countermeasure layout.
      if( this.GetType() == typeof( CMFAnalysis ) )
        return GetCMFSiteSummary( id );

      List<SiteSummaryDetail> details = new List<SiteSummaryDetail>();
      Tuple<double, double, double> detail = null;
      Tuple<double, double, double> totalPredict = null;

      var parent = Sites.ByID( id );
      var yearSites = Sites.Where( s => s.ID == id || s.Parent == id );
      if( parent != null ) {
        // Calc must run before GetPredictedCrashes so the parent row shows current inputs.
        parent.Calc();
        detail = parent.GetPredictedCrashes();
        // SiteNo here is a placeholder; GetAnalysisSummary overwrites it on every row of the list.
        details.Add( new SiteSummaryDetail( parent.ID, parent.SiteName, new Tuple<double, double, double>( detail.Item1, detail.Item2, detail.Item3 ) ) {
          SiteNo = 2
        } );
        // The running total starts from the parent's three values.
        totalPredict = new Tuple<double, double, double>( detail.Item1, detail.Item2, detail.Item3 );

        foreach( var child in Sites.ChildrenOf(parent).InOrder() ) {
          // InheritFromParent runs before Calc so the additional year is computed from the
          // parent's current inputs.
          child.InheritFromParent( parent );
          child.Calc();
          detail = child.GetPredictedCrashes();
          details.Add( new SiteSummaryDetail( child.ID, string.Format( "Additional Year - {0}", child.AnalysisYear ), new Tuple<double, double, double>( detail.Item1, detail.Item2, detail.Item3 ) ) {
            IsChild = true,
            Order   = child.Order,
            SiteNo  = 2
          } );

          // A child's row is always listed, but its values join the total only when all three
          // components have a value.
          if( detail.Item1.HasValue() && detail.Item2.HasValue() && detail.Item3.HasValue() )
            totalPredict = new Tuple<double, double, double>( totalPredict.Item1 + detail.Item1, totalPredict.Item2 + detail.Item2, totalPredict.Item3 + detail.Item3 );
          }

        // Inserted after the loop so the totals sit above the site rows.
        details.Insert( 0, new SiteSummaryDetail( Guid.Empty, "Total Predicted Crashes (entire study period)", new Tuple<double, double, double>( totalPredict.Item1, totalPredict.Item2, totalPredict.Item3 ) ) {
          IsTotal = true
        } );

        // The divisor counts every year row, the parent included. Example: a period total of 6
        // over a parent and two children gives 2 per year. When any component lacks a value, the
        // row is filled with -666 in all three slots instead.
        if( totalPredict.Item1.HasValue() && totalPredict.Item2.HasValue() && totalPredict.Item3.HasValue() )
          details.Insert( 1, new SiteSummaryDetail( Guid.Empty, "Total Predicted Crashes (crashes/year)", new Tuple<double, double, double>( totalPredict.Item1 / yearSites.Count(), totalPredict.Item2 / yearSites.Count(), totalPredict.Item3 / yearSites.Count() ) ) {
            IsTotal     = true,
            SpaceBelow = true
          } );
        else
          details.Insert( 1, new SiteSummaryDetail( Guid.Empty, "Total Predicted Crashes (crashes/year)", new Tuple<double, double, double>( -666, -666, -666 ) ) {
            IsTotal = true,
            SpaceBelow = true
          } );

        // Runs the site calculation again, so building a summary also updates the parent's
        // expected and per-year values.
        if( PerformSiteEB ) {
          if( parent.GetType().Name.Contains( "12" ) )
            CalcCh12SiteEB( id );
          else
            CalcCh1011SiteEB( id );
          parent.NexpectedPerYr_FI    = PerYear( parent.Nexpected_FI,    yearSites.Count() );
          parent.NexpectedPerYr_PDO   = PerYear( parent.Nexpected_PDO,   yearSites.Count() );
          parent.NexpectedPerYr_Total = PerYear( parent.Nexpected_Total, yearSites.Count() );
          // IsEBTotal keeps these rows out of the plain row copy in GetAnalysisSummary, which
          // instead picks them up by index.
          details.Insert( 2, new SiteSummaryDetail( Guid.Empty, "Total Expected Crashes (entire study period)", new Tuple<double, double, double>( parent.Nexpected_FI, parent.Nexpected_PDO, parent.Nexpected_Total ) ) {
            IsEBTotal = true,
            SiteNo    = 1
          } );
          // The per-year row is built from GetExpectedCrashes divided by the year count, not from
          // the rounded Nexpected properties above.
          details.Insert( 3, new SiteSummaryDetail( Guid.Empty, "Total Expected Crashes (crashes/year)", PerYear( parent.GetExpectedCrashes(), yearSites.Count() ) ) {
            IsEBTotal  = true,
            SiteNo     = 1,
            SpaceBelow = true
          } );
          }
        }

      return details;
      }

    /// <summary>
    /// Countermeasure layout for one parent: four rows per year, one for each countermeasure 1 to 3
    /// and one for the combination. The combined row carries its value only in Item1, with -666 in
    /// the other two slots. Totals are summed across the years with Add and inserted at indexes 0
    /// to 3 as per-year values only. No period-total rows are produced.
    /// </summary>
    public List<SiteSummaryDetail> GetCMFSiteSummary ( Guid id ) {
      List<SiteSummaryDetail> details = new List<SiteSummaryDetail>();
      Tuple<double, double, double> detail = null;
      Tuple<double, double, double> totalPredict1 = null;
      Tuple<double, double, double> totalPredict2 = null;
      Tuple<double, double, double> totalPredict3 = null;
      Tuple<double, double, double> totalPredict123 = null;

      // The cast gives null for a missing id or for a site that is not a CMFSite, and the method
      // then returns an empty list.
      var parent    = Sites.ByID( id ) as CMFSite;
      var yearSites = Sites.Where( s => s.ID == id || s.Parent == id );
      if( parent != null ) {
        parent.Calc();

        details.Add( new SiteSummaryDetail( parent.ID, parent.SiteName + " with Countermeasure 1", parent.GetTotalCrashes( 1 ) ) {
          SiteNo = 2
        } );
        details.Add( new SiteSummaryDetail( parent.ID, parent.SiteName + " with Countermeasure 2", parent.GetTotalCrashes( 2 ) ) {
          SiteNo = 2
        } );
        details.Add( new SiteSummaryDetail( parent.ID, parent.SiteName + " with Countermeasure 3", parent.GetTotalCrashes( 3 ) ) {
          SiteNo = 2
        } );
        details.Add( new SiteSummaryDetail( parent.ID, parent.SiteName + " with Countermeasure 1, 2 & 3", new Tuple<double, double, double>( parent.CombinedTotalCrashes, -666, -666 ) ) {
          SiteNo        = 2,
          SpaceBelow    = true,
          IsCombinedTotal = true
        } );

        // Each running total starts from the parent's values; the children are added in the loop.
        totalPredict1 = parent.GetTotalCrashes( 1 );
        totalPredict2 = parent.GetTotalCrashes( 2 );
        totalPredict3 = parent.GetTotalCrashes( 3 );
        totalPredict123 = new Tuple<double, double, double>( parent.CombinedTotalCrashes, -666, -666 );

        // The foreach casts every child to CMFSite, so a child of another type throws
        // InvalidCastException.
        foreach( CMFSite child in Sites.ChildrenOf( parent ).InOrder() ) {
          child.InheritFromParent( parent );
          child.Calc();
          
          details.Add( new SiteSummaryDetail( child.ID, string.Format("Additional Year - {0} with Countermeasure 1", child.AnalysisYear), child.GetTotalCrashes( 1 ) ) {
            IsChild = true,
            Order   = child.Order,
            SiteNo  = 2
          } );
          details.Add( new SiteSummaryDetail( child.ID, string.Format( "Additional Year - {0} with Countermeasure 2", child.AnalysisYear ), child.GetTotalCrashes( 2 ) ) {
            IsChild = true,
            Order   = child.Order,
            SiteNo  = 2
          } );
          details.Add( new SiteSummaryDetail( child.ID, string.Format( "Additional Year - {0} with Countermeasure 3", child.AnalysisYear ), child.GetTotalCrashes( 3 ) ) {
            IsChild = true,
            Order   = child.Order,
            SiteNo  = 2
          } );
          details.Add( new SiteSummaryDetail( child.ID, string.Format( "Additional Year - {0} with Countermeasure 1, 2 & 3", child.AnalysisYear ), new Tuple<double, double, double>( child.CombinedTotalCrashes, -666, -666 ) ) {
            IsChild         = true,
            Order           = child.Order,
            SiteNo          = 2,
            SpaceBelow      = true,
            IsCombinedTotal = true
          } );

          detail = child.GetTotalCrashes( 1 );
          // Add keeps the other side when one component lacks a value. Example: (missing, 2, 3) +
          // (1, missing, 4) gives (1, 2, 7).
          totalPredict1 = Add( totalPredict1, detail );

          detail = child.GetTotalCrashes( 2 );
          totalPredict2 = Add( totalPredict2, detail );

          detail = child.GetTotalCrashes( 3 );
          totalPredict3 = Add( totalPredict3, detail );

          // Only Item1 of the combined total accumulates; the other two slots are reset to -666
          // each time.
          totalPredict123 = new Tuple<double, double, double>( Add( totalPredict123.Item1, child.CombinedTotalCrashes ), -666, -666 );
          }

        // Divides by the number of years (parent plus children). Example: a total of 8 over four
        // years gives 2.
        details.Insert( 0, new SiteSummaryDetail( Guid.Empty, "Total crashes with Countermeasure 1", PerYear( totalPredict1, yearSites.Count() ) ) {
          IsTotal = true
        } );
        details.Insert( 1, new SiteSummaryDetail( Guid.Empty, "Total crashes with Countermeasure 2", PerYear( totalPredict2, yearSites.Count() ) ) {
          IsTotal = true
        } );
        details.Insert( 2, new SiteSummaryDetail( Guid.Empty, "Total crashes with Countermeasure 3", PerYear( totalPredict3, yearSites.Count() ) ) {
          IsTotal = true
        } );
        // Slots without a value, such as the -666 fillers in Item2 and Item3, pass through PerYear
        // unchanged.
        details.Insert( 3, new SiteSummaryDetail( Guid.Empty, "Total crashes with Countermeasure 1, 2 & 3", PerYear( totalPredict123, yearSites.Count() ) ) {
          IsTotal         = true,
          SpaceBelow      = true,
          IsCombinedTotal = true
        } );
        }

      return details;
      }

    /// <summary>
    /// Merges the per-parent summaries. For each parent it copies the rows that are not totals and
    /// reuses that parent's per-year rows ([1], and [3] when present) as subtotals. It adds the
    /// parent's period totals ([0] and [2]) into running sums, then inserts analysis-wide totals at
    /// indexes 0 to 3.
    /// </summary>
    public List<SiteSummaryDetail> GetAnalysisSummary () {
      if( this.GetType() == typeof( CMFAnalysis ) )
        return GetCMFAnalysisSummary();

      List<SiteSummaryDetail> details = new List<SiteSummaryDetail>();
      List<SiteSummaryDetail> list = null;
      Tuple<double,double,double> listTotalPred = new Tuple<double,double,double>( 0, 0, 0 );
      Tuple<double, double, double> listTotalEB = new Tuple<double, double, double>( 0, 0, 0 );
      // Site numbers start at 2 when any expected rows can appear, because the analysis totals use
      // 0 and the expected-total rows use 1.
      int siteNo = PerformSiteEB || PerformAnalysisEB ? 2 : 1;
      int firstSiteNo = siteNo;

      foreach( var parent in Sites.OnlyParents().InOrder() ) {
        list = GetSiteSummary( parent.ID );
        // Overwrites the placeholder SiteNo on every row of this parent, total rows included, so
        // each parent gets its own number.
        list.ForEach( s => s.SiteNo = siteNo );
        details.AddRange( list.Where( s => !s.IsTotal && !s.IsEBTotal ).ToArray() );

        // Clearing IsTotal turns the parent's per-year row into an ordinary subtotal row, which
        // keeps it out of the siteTotals query below.
        list[1].IsTotal = false;
        if( list[0].PredictedCrashes.Item1.HasValue() && list[0].PredictedCrashes.Item2.HasValue() && list[0].PredictedCrashes.Item3.HasValue() )
          listTotalPred = new Tuple<double, double, double>( listTotalPred.Item1 + list[0].PredictedCrashes.Item1, listTotalPred.Item2 + list[0].PredictedCrashes.Item2, listTotalPred.Item3 + list[0].PredictedCrashes.Item3 );
        
        // A list has more than three rows only when the parent has children or expected rows were
        // added; with PerformSiteEB the spacing is removed so the expected subtotal follows
        // directly.
        if( list.Count > 3 ) {
          list[1].SpaceBelow = PerformSiteEB ? false : list[1].SpaceBelow;
          details.Add( list[1] );
          }

        // Index 3 holds the expected per-year row only when the site calculation added rows; its
        // period total at index 2 feeds listTotalEB.
        if( list.Count > 4 && list[3].IsEBTotal ) {
          list[3].IsEBTotal = false;
          details.Add( list[3] );
          if( list[2].PredictedCrashes.Item1.HasValue() && list[2].PredictedCrashes.Item2.HasValue() && list[2].PredictedCrashes.Item3.HasValue() )
            listTotalEB = new Tuple<double, double, double>( listTotalEB.Item1 + list[2].PredictedCrashes.Item1, listTotalEB.Item2 + list[2].PredictedCrashes.Item2, listTotalEB.Item3 + list[2].PredictedCrashes.Item3 );
          }

        siteNo++;
        }

      // The divisor is the number of child rows plus one, and only rows with the first parent's
      // site number count, so it counts the additional years of the first parent only.
      var childrenCount = details.Where( s => s.SiteNo == firstSiteNo && s.IsChild ).Count() + 1;
      var siteTotals    = details.Where( s => s.IsTotal && !s.IsEBTotal );

      // Example: two parents with period totals 6 and 9 give 15 here; if the first parent spans
      // three years, the per-year row below shows 15 / 3 = 5.
      details.Insert( 0, new SiteSummaryDetail( Guid.Empty, "Total Predicted Crashes (entire study period)", new Tuple<double, double, double>( listTotalPred.Item1, listTotalPred.Item2, listTotalPred.Item3 ) ) {
        IsTotal = true,
        SiteNo  = 0
      } );

      // siteTotals is deferred and runs while the arguments below are built, after row 0 was
      // inserted and after the per-site rows had IsTotal cleared, so it sums the analysis-wide
      // period total.
      if( siteTotals.All( t => t.PredictedCrashes.Item1.HasValue() && t.PredictedCrashes.Item2.HasValue() && t.PredictedCrashes.Item3.HasValue() ) )
        details.Insert( 1, new SiteSummaryDetail( Guid.Empty, "Total Predicted Crashes (crashes/year)", new Tuple<double, double, double>( siteTotals.Sum( s => s.PredictedCrashes.Item1 ) / childrenCount, siteTotals.Sum( s => s.PredictedCrashes.Item2 ) / childrenCount, siteTotals.Sum( s => s.PredictedCrashes.Item3 ) / childrenCount ) ) {
          IsTotal     = true,
          SiteNo      = 0,
          SpaceBelow = true
        } );
      else
        details.Insert( 1, new SiteSummaryDetail( Guid.Empty, "Total Predicted Crashes (crashes/year)", new Tuple<double, double, double>( -666, -666, -666 ) ) {
          IsTotal = true,
          SiteNo     = 0,
          SpaceBelow = true
        } );

      // Analysis-level results replace the summed site results. The per-year row uses the same
      // childrenCount divisor as the predicted rows.
      if( PerformAnalysisEB ) {
        CalcAnalysisEB();
        // These are the rounded property values, not the raw fields that CalcAnalysisEB wrote.
        details.Insert( 2, new SiteSummaryDetail( Guid.Empty, "Total Expected Crashes (entire study period)", new Tuple<double, double, double>( Nexpected_FI, Nexpected_PDO, Nexpected_Total ) ) {
          IsEBTotal = true,
          SiteNo    = 1
        } );
        details.Insert( 3, new SiteSummaryDetail( Guid.Empty, "Total Expected Crashes (crashes/year)", PerYear( new Tuple<double, double, double>( Nexpected_FI, Nexpected_PDO, Nexpected_Total ), childrenCount ) ) {
          IsEBTotal  = true,
          SiteNo     = 1,
          SpaceBelow = true
        } );
        }
      else if( PerformSiteEB ) {
        // Also deferred: when the arguments at the next insert are built it matches the row just
        // inserted at index 2, because the per-site expected rows had IsEBTotal cleared, so the
        // per-year value is listTotalEB / childrenCount.
        siteTotals = details.Where( s => !s.IsTotal && s.IsEBTotal );
        details.Insert( 2, new SiteSummaryDetail( Guid.Empty, "Total Expected Crashes (entire study period)", new Tuple<double, double, double>( listTotalEB.Item1, listTotalEB.Item2, listTotalEB.Item3 ) ) {
            IsEBTotal = true,
            SiteNo    = 1
          } );
        details.Insert( 3, new SiteSummaryDetail( Guid.Empty, "Total Expected Crashes (crashes/year)", new Tuple<double, double, double>( siteTotals.Sum( s => s.PredictedCrashes.Item1 ) / childrenCount, siteTotals.Sum( s => s.PredictedCrashes.Item2 ) / childrenCount, siteTotals.Sum( s => s.PredictedCrashes.Item3 ) / childrenCount ) ) {
            IsEBTotal = true,
            SiteNo    = 1,
            SpaceBelow = true
          } );
        }

      return details;
      }

    /// <summary>
    /// Analysis-wide countermeasure totals. GetCMFSiteSummary runs first for each parent, which
    /// calls Calc and InheritFromParent, so the GetTotalCrashes values read afterwards are current.
    /// Unlike GetAnalysisSummary, yearsCounted counts every parent and child across all sites.
    /// Example: two parents, one of them with two children, give 4 years. Only the four total rows
    /// plus the per-site rows are returned.
    /// </summary>
    public List<SiteSummaryDetail> GetCMFAnalysisSummary () {
      int yearsCounted = 0;
      List<SiteSummaryDetail> details = new List<SiteSummaryDetail>();
      List<SiteSummaryDetail> list = null;
      // Seeded with -666 so the first Add simply takes the other value.
      Tuple<double, double, double> listTotalPred1 = new Tuple<double, double, double>( -666, -666, -666 );
      Tuple<double, double, double> listTotalPred2 = new Tuple<double, double, double>( -666, -666, -666 );
      Tuple<double, double, double> listTotalPred3 = new Tuple<double, double, double>( -666, -666, -666 );
      Tuple<double, double, double> listTotalPred123 = new Tuple<double, double, double>( -666, -666, -666 );
      Tuple<double, double, double> detail;

      foreach( CMFSite parent in Sites.OnlyParents().InOrder() ) {
        // Called for its rows and also for the Calc and InheritFromParent side effects on the
        // parent and its children.
        list = GetCMFSiteSummary( parent.ID );
        details.AddRange( list.Where( s => !s.IsTotal && !s.IsEBTotal ).ToArray() );
        
        detail = parent.GetTotalCrashes( 1 );
        listTotalPred1 = Add( listTotalPred1, detail );
        detail = parent.GetTotalCrashes( 2 );
        listTotalPred2 = Add( listTotalPred2, detail );
        detail = parent.GetTotalCrashes( 3 );
        listTotalPred3 = Add( listTotalPred3, detail );
        // As in the site summary, only Item1 of the combined total accumulates.
        listTotalPred123 = new Tuple<double, double, double>( Add( listTotalPred123.Item1, parent.CombinedTotalCrashes ), -666, -666 );
        foreach( CMFSite child in Sites.ChildrenOf( parent ).InOrder() ) {
          detail = child.GetTotalCrashes( 1 );
          listTotalPred1 = Add( listTotalPred1, detail );
          detail = child.GetTotalCrashes( 2 );
          listTotalPred2 = Add( listTotalPred2, detail );
          detail = child.GetTotalCrashes( 3 );
          listTotalPred3 = Add( listTotalPred3, detail );
          listTotalPred123 = new Tuple<double, double, double>( Add( listTotalPred123.Item1, child.CombinedTotalCrashes ), -666, -666 );
          yearsCounted++;
          }
        yearsCounted++;
        }

      // With no parents, yearsCounted stays 0 and the totals keep their seeds, which PerYear
      // passes through without dividing.
      details.Insert( 0, new SiteSummaryDetail( Guid.Empty, "Total Crashes with Countermeasure 1", PerYear( listTotalPred1, yearsCounted ) ) {
        IsTotal = true,
        SiteNo  = 0
      } );
      details.Insert( 1, new SiteSummaryDetail( Guid.Empty, "Total Crashes with Countermeasure 2", PerYear( listTotalPred2, yearsCounted ) ) {
        IsTotal = true,
        SiteNo  = 0
      } );
      details.Insert( 2, new SiteSummaryDetail( Guid.Empty, "Total Crashes with Countermeasure 3", PerYear( listTotalPred3, yearsCounted ) ) {
        IsTotal = true,
        SiteNo  = 0
      } );
      details.Insert( 3, new SiteSummaryDetail( Guid.Empty, "Total Crashes with Countermeasure 1, 2 & 3", PerYear( listTotalPred123, yearsCounted ) ) {
        IsTotal         = true,
        SiteNo          = 0,
        SpaceBelow      = true,
        IsCombinedTotal = true
      } );

      return details;
      }

    /// <summary>
    /// Sums of years and per-year values: -666 and -6666 markers are no values, so they are never
    /// added or divided.
    /// </summary>
    static double Add ( double a, double b ) {
      // Example: Add(-666, 3) gives 3, Add(2, 3) gives 5, and when neither side has a value it
      // returns b.
      return !a.HasValue() ? b : !b.HasValue() ? a : a + b;
      }

    static Tuple<double, double, double> Add ( Tuple<double, double, double> a, Tuple<double, double, double> b ) {
      return new Tuple<double, double, double>( Add( a.Item1, b.Item1 ), Add( a.Item2, b.Item2 ), Add( a.Item3, b.Item3 ) );
      }

    /// <summary>
    /// Only values are divided. A value divided by zero years gives an infinite or NaN double
    /// rather than an exception.
    /// </summary>
    static double PerYear ( double value, int years ) {
      return value.HasValue() ? value / years : value;
      }

    /// <summary>
    /// Applies PerYear to each component separately, so one missing component does not block the
    /// other two.
    /// </summary>
    static Tuple<double, double, double> PerYear ( Tuple<double, double, double> t, int years ) {
      return new Tuple<double, double, double>( PerYear( t.Item1, years ), PerYear( t.Item2, years ), PerYear( t.Item3, years ) );
      }

    /// <summary>
    /// Observed counts over several years are a value only when every year has one; a negative
    /// count is a sum holding a -666 marker.
    /// </summary>
    static double SumOfYears ( IEnumerable<double> values ) {
      // Example: {2, 3} gives 5, while {2, -666} gives EMPTY. An empty sequence passes All and
      // sums to 0.
      return values.All( v => v.HasValue() && v >= 0 ) ? values.Sum() : NumberExtensions.EMPTY;
      }

    /// <summary>
    /// Blends the summed predicted and observed counts of a parent and its children using the
    /// parent's single k. When only the total was observed, the blended total is split by the
    /// predicted FI and PDO shares. When FI and PDO were observed, each of the three is blended on
    /// its own. Example: k 0.5, predicted total 4 and observed 6 give w = 1 / 3 and expected 4/3 +
    /// 2/3 · 6 ≈ 5.33; a predicted FI of 1 then gets 5.33 · 0.25 ≈ 1.33.
    /// </summary>
    protected void CalcCh1011SiteEB ( Guid id ) {
      var site  = Sites.ByID( id );
      var k     = site.Get_k();
      var sites = Sites.Where( s => s.ID == id || s.Parent == id );

      // Predictions are summed plainly across the years, while observed counts go through
      // SumOfYears.
      var predFI    = sites.Sum( s => s.GetPredictedCrashes().Item1 );
      var predPDO   = sites.Sum( s => s.GetPredictedCrashes().Item2 );
      var predTotal = sites.Sum( s => s.GetPredictedCrashes().Item3 );
      var actualFI  = SumOfYears( sites.Select( s => s.GetObservedCrashes().Item1 ) );
      var actualPDO = SumOfYears( sites.Select( s => s.GetObservedCrashes().Item2 ) );
      var actualTot = SumOfYears( sites.Select( s => s.GetObservedCrashes().Item3 ) );

      // Without k, or with any prediction missing or negative, the site's expected values are left
      // as they were.
      if( k.HasValue() && predFI.HasValue() && predPDO.HasValue() && predTotal.HasValue() && predFI >= 0 && predPDO >= 0 && predTotal >= 0 ) {
        // Chooses the total-only path when neither FI nor PDO has a usable observed sum.
        if( ( !actualFI.HasValue() || actualFI < 0 ) && ( !actualPDO.HasValue() || actualPDO < 0 ) ) {
          if( actualTot.HasValue() ) {
            var w = 1 / ( 1 + k * predTotal );
            site.Nexpected_Total = w * predTotal + ( 1 - w ) * actualTot;
            site.Nexpected_FI    = site.Nexpected_Total * ( predFI / predTotal );
            site.Nexpected_PDO   = site.Nexpected_Total * ( predPDO / predTotal );
            return;
            }
          }

        // When neither branch applies, for example when FI is observed but PDO is not, nothing is
        // written.
        if( actualFI.HasValue() && actualPDO.HasValue() ) {
          var w = 1 / ( 1 + k * predFI );
          site.Nexpected_FI = w * predFI + ( 1 - w ) * actualFI;
          w = 1 / ( 1 + k * predPDO );
          site.Nexpected_PDO = w * predPDO + ( 1 - w ) * actualPDO;
          w = 1 / ( 1 + k * predTotal );
          site.Nexpected_Total = w * predTotal + ( 1 - w ) * actualTot;
          }
        }
      }

    /// <summary>
    /// Chapter-12 version: for each crash type, Get_k and GetPredictedCrashes return three
    /// components, and each component is blended separately when its k, prediction and observed
    /// count are present and non-negative. The blended components are summed, and the GetNpedNbike
    /// sum is added to FI and Total but not to PDO. If neither path applies, the site is left
    /// unchanged.
    /// </summary>
    protected void CalcCh12SiteEB ( Guid id ) {
      var site  = Sites.ByID( id );
      var sites = Sites.Where( s => s.ID == id || s.Parent == id );

      double actualFI  = SumOfYears( sites.Select( s => s.GetObservedCrashes().Item1 ) );
      double actualPDO = SumOfYears( sites.Select( s => s.GetObservedCrashes().Item2 ) );
      double actualTot = SumOfYears( sites.Select( s => s.GetObservedCrashes().Item3 ) );

      if( ( !actualFI.HasValue() || actualFI < 0 ) && ( !actualPDO.HasValue() || actualPDO < 0 ) ) {
        if( actualTot.HasValue() ) {
          var k           = site.Get_k( CrashType.Total );
          var predTotal3  = new Tuple<double, double, double>( sites.Sum( s => s.GetPredictedCrashes( CrashType.Total ).Item1 ), sites.Sum( s => s.GetPredictedCrashes( CrashType.Total ).Item2 ), sites.Sum( s => s.GetPredictedCrashes( CrashType.Total ).Item3 ) );
          var actual3     = new Tuple<double, double, double>( sites.Sum( s => s.GetObservedCrashes( CrashType.Total ).Item1 ), sites.Sum( s => s.GetObservedCrashes( CrashType.Total ).Item2 ), sites.Sum( s => s.GetObservedCrashes( CrashType.Total ).Item3 ) );
          // The arrays start at zero, so a component that fails its guard adds 0 to the sum.
          var w           = new double[3];
          var nexpected   = new double[3];

          if( k.Item1.HasValue() && predTotal3.Item1.HasValue() && predTotal3.Item1 >= 0 && actual3.Item1.HasValue() && actual3.Item1 >= 0 ) {
            w[0]  = 1 / ( 1 + k.Item1 * predTotal3.Item1 );
            nexpected[0] = w[0]  * predTotal3.Item1 + ( 1 - w[0] )  * actual3.Item1;
            }
          if( k.Item2.HasValue() && predTotal3.Item2.HasValue() && predTotal3.Item2 >= 0 && actual3.Item2.HasValue() && actual3.Item2 >= 0 ) {
            w[1]  = 1 / ( 1 + k.Item2 * predTotal3.Item2 );
            nexpected[1] = w[1] * predTotal3.Item2 + ( 1 - w[1] ) * actual3.Item2;
            }
          if( k.Item3.HasValue() && predTotal3.Item3.HasValue() && predTotal3.Item3 >= 0 && actual3.Item3.HasValue() && actual3.Item3 >= 0 ) {
            w[2]  = 1 / ( 1 + k.Item3 * predTotal3.Item3 );
            nexpected[2] = w[2] * predTotal3.Item3 + ( 1 - w[2] ) * actual3.Item3;
            }

          var nped_nbike = sites.Sum( s => s.GetNpedNbike() );
          site.Nexpected_Total = 0;
          site.Nexpected_Total += nexpected[0].HasValue() && nexpected[0] >= 0 ? nexpected[0] : 0;
          site.Nexpected_Total += nexpected[1].HasValue() && nexpected[1] >= 0 ? nexpected[1] : 0;
          site.Nexpected_Total += nexpected[2].HasValue() && nexpected[2] >= 0 ? nexpected[2] : 0;

          var predFI    = sites.Sum( s => s.GetTotalPredictedCrashes( CrashType.FI ) );
          var predPDO   = sites.Sum( s => s.GetTotalPredictedCrashes( CrashType.PDO ) );
          var predTotal = sites.Sum( s => s.GetTotalPredictedCrashes( CrashType.Total ) );
          // predTotal must be above 0 before it is used as a divisor; otherwise the share is -666.
          // The split happens before nped_nbike is added, so the shares apply only to the blended
          // part.
          site.Nexpected_FI  = predFI  >= 0 && predTotal > 0 ? site.Nexpected_Total * ( predFI  / predTotal ) : -666;
          site.Nexpected_FI  += nped_nbike;
          site.Nexpected_PDO = predPDO >= 0 && predTotal > 0 ? site.Nexpected_Total * ( predPDO / predTotal ) : -666;
          site.Nexpected_Total += nped_nbike;
          return;
          }
        }

      // Full path: FI, PDO and Total are each blended from their own k, predictions and observed
      // counts.
      if( actualFI.HasValue() && actualPDO.HasValue() ) {
        var nped_nbike  = sites.Sum( s => s.GetNpedNbike() );
        var k           = site.Get_k( CrashType.FI );
        var predTotal3  = new Tuple<double, double, double>( sites.Sum( s => s.GetPredictedCrashes( CrashType.FI ).Item1 ), sites.Sum( s => s.GetPredictedCrashes( CrashType.FI ).Item2 ), sites.Sum( s => s.GetPredictedCrashes( CrashType.FI ).Item3 ) );
        var actual3     = new Tuple<double, double, double>( sites.Sum( s => s.GetObservedCrashes( CrashType.FI ).Item1 ), sites.Sum( s => s.GetObservedCrashes( CrashType.FI ).Item2 ), sites.Sum( s => s.GetObservedCrashes( CrashType.FI ).Item3 ) );
        var w           = new double[3];
        var nexpected   = new double[3];

        if( k.Item1.HasValue() && predTotal3.Item1.HasValue() && predTotal3.Item1 >= 0 && actual3.Item1.HasValue() && actual3.Item1 >= 0 ) {
          w[0]  = 1  / ( 1  + k.Item1 * predTotal3.Item1 );
          nexpected[0] = w[0] * predTotal3.Item1 + ( 1 - w[0] ) * actual3.Item1;
          }
        if( k.Item2.HasValue() && predTotal3.Item2.HasValue() && predTotal3.Item2 >= 0 && actual3.Item2.HasValue() && actual3.Item2 >= 0 ) {
          w[1]  = 1 / ( 1 + k.Item2 * predTotal3.Item2 );
          nexpected[1] = w[1] * predTotal3.Item2 + ( 1 - w[1] ) * actual3.Item2;
          }
        if( k.Item3.HasValue() && predTotal3.Item3.HasValue() && predTotal3.Item3 >= 0 && actual3.Item3.HasValue() && actual3.Item3 >= 0 ) {
          w[2]  = 1 / ( 1 + k.Item3 * predTotal3.Item3 );
          nexpected[2] = w[2] * predTotal3.Item3 + ( 1 - w[2] ) * actual3.Item3;
          }

        site.Nexpected_FI = 0;
        site.Nexpected_FI += nexpected[0].HasValue() && nexpected[0] >= 0 ? nexpected[0] : 0;
        site.Nexpected_FI += nexpected[1].HasValue() && nexpected[1] >= 0 ? nexpected[1] : 0;
        site.Nexpected_FI += nexpected[2].HasValue() && nexpected[2] >= 0 ? nexpected[2] : 0;
        site.Nexpected_FI += nped_nbike;

        // Fresh arrays here and for Total stop the FI components from leaking into the later sums.
        k = site.Get_k( CrashType.PDO );
        predTotal3  = new Tuple<double, double, double>( sites.Sum( s => s.GetPredictedCrashes( CrashType.PDO ).Item1 ), sites.Sum( s => s.GetPredictedCrashes( CrashType.PDO ).Item2 ), sites.Sum( s => s.GetPredictedCrashes( CrashType.PDO ).Item3 ) );
        actual3     = new Tuple<double, double, double>( sites.Sum( s => s.GetObservedCrashes( CrashType.PDO ).Item1 ), sites.Sum( s => s.GetObservedCrashes( CrashType.PDO ).Item2 ), sites.Sum( s => s.GetObservedCrashes( CrashType.PDO ).Item3 ) );
        w           = new double[3];
        nexpected   = new double[3];

        if( k.Item1.HasValue() && predTotal3.Item1.HasValue() && predTotal3.Item1 >= 0 && actual3.Item1.HasValue() && actual3.Item1 >= 0 ) {
          w[0]  = 1 / ( 1 + k.Item1 * predTotal3.Item1 );
          nexpected[0] = w[0] * predTotal3.Item1 + ( 1 - w[0] ) * actual3.Item1;
          }
        if( k.Item2.HasValue() && predTotal3.Item2.HasValue() && predTotal3.Item2 >= 0 && actual3.Item2.HasValue() && actual3.Item2 >= 0 ) {
          w[1]  = 1 / ( 1 + k.Item2 * predTotal3.Item2 );
          nexpected[1] = w[1] * predTotal3.Item2 + ( 1 - w[1] ) * actual3.Item2;
          }
        if( k.Item3.HasValue() && predTotal3.Item3.HasValue() && predTotal3.Item3 >= 0 && actual3.Item3.HasValue() && actual3.Item3 >= 0 ) {
          w[2]  = 1 / ( 1 + k.Item3 * predTotal3.Item3 );
          nexpected[2] = w[2] * predTotal3.Item3 + ( 1 - w[2] ) * actual3.Item3;
          }

        site.Nexpected_PDO = 0;
        site.Nexpected_PDO += nexpected[0].HasValue() && nexpected[0] >= 0 ? nexpected[0] : 0;
        site.Nexpected_PDO += nexpected[1].HasValue() && nexpected[1] >= 0 ? nexpected[1] : 0;
        site.Nexpected_PDO += nexpected[2].HasValue() && nexpected[2] >= 0 ? nexpected[2] : 0;

        k = site.Get_k( CrashType.Total );
        predTotal3  = new Tuple<double, double, double>( sites.Sum( s => s.GetPredictedCrashes( CrashType.Total ).Item1 ), sites.Sum( s => s.GetPredictedCrashes( CrashType.Total ).Item2 ), sites.Sum( s => s.GetPredictedCrashes( CrashType.Total ).Item3 ) );
        actual3     = new Tuple<double, double, double>( sites.Sum( s => s.GetObservedCrashes( CrashType.Total ).Item1 ), sites.Sum( s => s.GetObservedCrashes( CrashType.Total ).Item2 ), sites.Sum( s => s.GetObservedCrashes( CrashType.Total ).Item3 ) );
        w           = new double[3];
        nexpected   = new double[3];

        if( k.Item1.HasValue() && predTotal3.Item1.HasValue() && predTotal3.Item1 >= 0 && actual3.Item1.HasValue() && actual3.Item1 >= 0 ) {
          w[0]  = 1 / ( 1 + k.Item1 * predTotal3.Item1 );
          nexpected[0] = w[0] * predTotal3.Item1 + ( 1 - w[0] ) * actual3.Item1;
          }
        if( k.Item2.HasValue() && predTotal3.Item2.HasValue() && predTotal3.Item2 >= 0 && actual3.Item2.HasValue() && actual3.Item2 >= 0 ) {
          w[1]  = 1 / ( 1 + k.Item2 * predTotal3.Item2 );
          nexpected[1] = w[1] * predTotal3.Item2 + ( 1 - w[1] ) * actual3.Item2;
          }
        if( k.Item3.HasValue() && predTotal3.Item3.HasValue() && predTotal3.Item3 >= 0 && actual3.Item3.HasValue() && actual3.Item3 >= 0 ) {
          w[2]  = 1 / ( 1 + k.Item3 * predTotal3.Item3 );
          nexpected[2] = w[2] * predTotal3.Item3 + ( 1 - w[2] ) * actual3.Item3;
          }

        site.Nexpected_Total = 0;
        site.Nexpected_Total += nexpected[0].HasValue() && nexpected[0] >= 0 ? nexpected[0] : 0;
        site.Nexpected_Total += nexpected[1].HasValue() && nexpected[1] >= 0 ? nexpected[1] : 0;
        site.Nexpected_Total += nexpected[2].HasValue() && nexpected[2] >= 0 ? nexpected[2] : 0;
        site.Nexpected_Total += nped_nbike;
        }
      }

    /// <summary>
    /// Blends the whole analysis against Observed_Total. Over the parents it accumulates Σ k·N² and
    /// Σ √(k·N) and forms two weights against the analysis-wide predicted total, then averages the
    /// two blended values. Example: predicted total 10, one parent with k 0.2 and N 10, observed
    /// 16: w1 = 1 / (1 + 20/10) = 1/3 gives 14, w2 = 1 / (1 + √2/10) ≈ 0.876 gives ≈ 10.74, so the
    /// expected total is ≈ 12.37.
    /// </summary>
    public void CalcAnalysisEB () {
      double term_numerator = 0;
      double term_denominator = 0;

      // Without an observed total there is nothing to weigh the predictions against.
      if( _Observed_Total < 0 ) {
        // Writes the fields directly, so no change events are raised.
        _Nexpected_FI = _Nexpected_PDO = _Nexpected_Total = NumberExtensions.EMPTY;
        return;
        }

      // These sums cover every site, children included, whereas the loop below walks the parents
      // and reaches each child through its parent.
      double analysisPredFI     = Sites.Sum( s => s.GetTotalPredictedCrashes( CrashType.FI ) );
      double analysisPredPDO    = Sites.Sum( s => s.GetTotalPredictedCrashes( CrashType.PDO ) );
      double analysisPredTotal  = Sites.Sum( s => s.GetTotalPredictedCrashes( CrashType.Total ) );
      double nped_nbike         = Sites.Sum( s => s.GetNpedNbike() );
      Tuple<double, double, double> k;
      Tuple<double, double, double> siteTotalPred;
      double siteTotalPred3;
      double siteK;

      foreach( var site in Sites.OnlyParents() ) {
        var sites = Sites.Where( s => s.ID == site.ID || s.Parent == site.ID );

        // Chapter-12 sites add one term per Total-type component whose k and prediction are
        // present and whose prediction is non-negative.
        if( site.GetType().Name.Contains( "12" ) ) {
          k              = site.Get_k( CrashType.Total );
          siteTotalPred  = new Tuple<double, double, double>( sites.Sum( s => s.GetPredictedCrashes( CrashType.Total ).Item1 ), sites.Sum( s => s.GetPredictedCrashes( CrashType.Total ).Item2 ), sites.Sum( s => s.GetPredictedCrashes( CrashType.Total ).Item3 ) );
          if( k.Item1.HasValue() && siteTotalPred.Item1.HasValue() && siteTotalPred.Item1 >= 0 ) {
            Console.WriteLine( k.Item1 * Math.Pow( siteTotalPred.Item1, 2 ) );
            term_numerator    += k.Item1 * Math.Pow( siteTotalPred.Item1, 2 );
            term_denominator  += Math.Sqrt( k.Item1 * siteTotalPred.Item1 );
            }
          if( k.Item2.HasValue() && siteTotalPred.Item2.HasValue() && siteTotalPred.Item2 >= 0 ) {
            Console.WriteLine( k.Item2 * Math.Pow( siteTotalPred.Item2, 2 ) );
            term_numerator    += k.Item2 * Math.Pow( siteTotalPred.Item2, 2 );
            term_denominator  += Math.Sqrt( k.Item2 * siteTotalPred.Item2 );
            }
          if( k.Item3.HasValue() && siteTotalPred.Item3.HasValue() && siteTotalPred.Item3 >= 0 ) {
            Console.WriteLine( k.Item3 * Math.Pow( siteTotalPred.Item3, 2 ) );
            term_numerator    +=  k.Item3 * Math.Pow( siteTotalPred.Item3, 2 );
            term_denominator  += Math.Sqrt( k.Item3 * siteTotalPred.Item3 );
            }
          }
        else {
          siteK          = site.Get_k();
          siteTotalPred3 = sites.Sum( s => s.GetPredictedCrashes().Item3 );
          // Other sites contribute one term from the single k, which must be positive, and the
          // summed third prediction component.
          if( siteK.HasValue() && siteK > 0 && siteTotalPred3.HasValue() && siteTotalPred3 >= 0 ) {
            term_numerator += siteK * Math.Pow( siteTotalPred3, 2 );
            term_denominator += Math.Sqrt( siteK * siteTotalPred3 );
            }
          }
        }

      // analysisPredTotal is the divisor; with 0 these double divisions produce non-finite values.
      double w1 = 1 / ( 1 + term_numerator / analysisPredTotal );
      double value1 = w1 * analysisPredTotal + ( 1 - w1 ) * _Observed_Total;

      double w2 = 1 / ( 1 + term_denominator / analysisPredTotal );
      double value2 = w2 * analysisPredTotal + ( 1 - w2 ) * _Observed_Total;

      // Averages the two blends, and then splits FI and PDO by their shares of the predicted
      // total.
      _Nexpected_Total  = ( value1 + value2 ) / 2;
      _Nexpected_FI     = _Nexpected_Total * analysisPredFI  / analysisPredTotal;
      _Nexpected_PDO    = _Nexpected_Total * analysisPredPDO / analysisPredTotal;

      // Tests the analysis's own type name. Like the site routines, it adds the pedestrian and
      // bicycle sum to Total and FI but not to PDO.
      if( GetType().Name.Contains( "12" ) ) {
        _Nexpected_Total  += nped_nbike;
        _Nexpected_FI     += nped_nbike;
        }
      }

    #endregion
    }
  }
