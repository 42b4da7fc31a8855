/*
 * Models a centerline rumble strip treatment site whose crash modification factors are fixed
 * constants chosen by facility and crash type. Setting CrashType resets PropFI and PropHO and
 * notifies dependent UI flags. Calc then fills the factors and the crash estimates, which scale
 * Observed_Total by those factors. Validation errors from the PropFI and PropHO setters sit in
 * _Errors and stop Calc until cleared. InheritFromParent copies inputs from another site and
 * recalculates.
 */
using System;
using System.Collections;
using ProtoBuf;

namespace MelvoVan.Core.CMFs
{
  [ProtoContract]
  public class CMF_CenterlineRumbleStrips : CMFSiteBase
  {
    #region Private Members
    private Nullable<CMF_FacilityType> _FacilityType = null;
    private Nullable<CMF_CenterlineRumbleStrips_CrashTypeToEstimate> _CrashType = null;
    private double _PropFI;
    private double _PropHO;
    #endregion

    #region Constructors
    public CMF_CenterlineRumbleStrips()
      : base()
    {
      // The PDO values are set here, and Calc never changes them.
      _StandardError_PDO = -666d;
      _CMF_PDO = -666d;

      // This is the only facility type for which the Calc_CMF_* methods assign real constants.
      _FacilityType = CMF_FacilityType.RuralTwoLaneRoadway;
    }

    public CMF_CenterlineRumbleStrips(CMF_CenterlineRumbleStrips other)
      : this()
    {
    }
    #endregion

    /// <summary>
    /// A null site is ignored. Fields are assigned directly rather than through the setters, so no
    /// validation, default proportions or notifications run for them. Calc then runs once on the
    /// copied inputs.
    /// </summary>
    public override void InheritFromParent(CMFSiteBase site)
    {
      if (site != null)
      {
        base.InheritFromParent(site);
        var source = site as CMF_CenterlineRumbleStrips;

        this._FacilityType = source.FacilityType;
        this._CrashType = source.CrashType;
        this._PropFI = source.PropFI;
        this._PropHO = source.PropHO;

        this._Observed_FI = source.Observed_FI;
        this._Observed_PDO = source.Observed_PDO;
        this._Observed_Total = source.Observed_Total;

        Calc();
      }
    }

    #region Public Properties

    /// <summary>
    /// Gets or sets the FacilityType associated with this site.
    /// </summary>
    [ProtoMember(1, IsRequired = true)]
    public Nullable<CMF_FacilityType> FacilityType
    {
      get { return _FacilityType; }
      // A null value is ignored, so once set the facility type cannot be cleared through this
      // property.
      set
      {
        if (_FacilityType != value && value != null)
        {
          _FacilityType = value;
          OnPropertyChanged("FacilityType", true);
        }
      }
    }

    /// <summary>
    /// Gets or sets the type of CrashType to estimate.
    /// </summary>
    [ProtoMember(2, IsRequired = true)]
    public Nullable<CMF_CenterlineRumbleStrips_CrashTypeToEstimate> CrashType
    {
      get { return _CrashType; }
      // Null is ignored. Each change overwrites both proportions, so a PropFI or PropHO typed
      // earlier is lost when the crash type switches.
      set
      {
        if (_CrashType != value && value != null)
        {
          _CrashType = value;

          // For TotalAndInjury, PropFI comes from observed counts when Observed_FI has a value.
          // Otherwise it is 0.321. Assigning through the property runs its range check and
          // notification.
          if (_CrashType.HasValue && _CrashType.Value == CMF_CenterlineRumbleStrips_CrashTypeToEstimate.TotalAndInjury)
          {
            if (!Observed_FI.HasValue())
            {
              this.PropFI = 0.321; // as a default
            }
            else
            {
              UpdatePropFIAndPDO();
            }

            this.PropHO = -666d;
          }
          else if (_CrashType.HasValue && _CrashType.Value == CMF_CenterlineRumbleStrips_CrashTypeToEstimate.HeadOnOpposing)
          {
            this.PropHO = 0.016;
            this.PropFI = -666d;
          }

          // Notifications
          this.OnPropertyChanged("CrashType");
          // The enable and visibility flags below are computed from CrashType, so bindings need
          // these notifications to refresh.
          this.OnPropertyChanged("IsPropFIEnabled");
          this.OnPropertyChanged("IsPropHOEnabled");
          this.OnPropertyChanged("IsCMFFIVisible");
          this.OnPropertyChanged("IsCMFSPVisible", true);

        }

      }
    }

    /// <summary>
    /// Gets or sets the fraction of fatal plus injury crashes (that occur at all roadway sites prior to installation).
    /// </summary>
    [ProtoMember(3, IsRequired = true)]
    public double PropFI
    {
      get { return _PropFI; }
      // An out-of-range value is still stored; only the _Errors entry marks it. Calc refuses to
      // run while any error remains.
      set
      {
        if (_PropFI != value)
        {
          // Check to see if it in range [0.0, 1.0]?
          if (value.HasValue() && (value < 0.0 || value > 1.0))
          {
            _Errors.Add("PropFI", "Please enter a numerical value between 0.0 and 1.0");
          }
          else
          {
            _Errors.Remove("PropFI");
          }

          _PropFI = value;
          OnPropertyChanged("PropFI", true);
        }
      }
    }

    /// <summary>
    /// Gets or sets the propHO.
    /// </summary>
    [ProtoMember(4, IsRequired = true)]
    public double PropHO
    {
      get { return _PropHO; }
      // Same rule as PropFI: the value is stored even when it fails the 0.0 to 1.0 check.
      set
      {
        if (_PropHO != value)
        {
          // Check to see if it in range [0.0, 1.0]?
          if (value.HasValue() && (value < 0.0 || value > 1.0))
          {
            _Errors.Add("PropHO", "Please enter a numerical value between 0.0 and 1.0");
          }
          else
          {
            _Errors.Remove("PropHO");
          }

          _PropHO = value;
          OnPropertyChanged("PropHO", true);
        }
      }
    }

    public static IDictionary CrashTypeList
    {
      get
      {
        return GetBindingDictionary<CMF_CenterlineRumbleStrips_CrashTypeToEstimate>();
      }
    }

    public string CrashTypeStr
    {
      get
      {
        // Returns "N/A" when no crash type is chosen. Otherwise it returns the display text from
        // the binding dictionary for the enum value.
        if (!_CrashType.HasValue)
        {
          return "N/A";
        }

        return GetBindingDictionary<CMF_CenterlineRumbleStrips_CrashTypeToEstimate>()[_CrashType].ToString();
      }
    }

    /// <summary>
    /// False when no crash type is set. The four flags below pair TotalAndInjury with the FI inputs
    /// and HeadOnOpposing with the SP inputs.
    /// </summary>
    public bool IsPropFIEnabled
    {
      get
      {
        if (CrashType != null)
        {
          return (this.CrashType.Value == CMF_CenterlineRumbleStrips_CrashTypeToEstimate.TotalAndInjury);
        }

        return false;
      }
    }

    public bool IsPropHOEnabled
    {
      get
      {
        if (CrashType != null)
        {
          return (this.CrashType.Value == CMF_CenterlineRumbleStrips_CrashTypeToEstimate.HeadOnOpposing);
        }

        return false;
      }
    }

    public override bool IsCMFFIVisible
    {
      get
      {
        if (CrashType != null)
        {
          return (this.CrashType.Value == CMF_CenterlineRumbleStrips_CrashTypeToEstimate.TotalAndInjury);
        }

        return false;
      }
    }

    public override bool IsCMFSPVisible
    {
      get
      {
        if (CrashType != null)
        {
          return (this.CrashType.Value == CMF_CenterlineRumbleStrips_CrashTypeToEstimate.HeadOnOpposing);
        }

        return false;
      }
    }
    #endregion

    /// <summary>
    /// Order matters: every output is reset first, then the factors and their bounds are set, and
    /// only then do the crash estimates read them. Custom sites keep their own CMF and standard
    /// error values and defer to base.Calc.
    /// </summary>
    public override void Calc()
    {
      if (_Errors.Count > 0)
      {
        // Validation errors. Don't do calc if validation errors exist.
        return;
      }

      // Custom sites skip this reset so that user-entered factors survive.
      if (!IsCustom)
      {
        CMF_FI = CMF_SP = CMF_Total = -666d;
        StandardError_FI = StandardError_SP = StandardError_Total = -666d;
      }

      CMF_FILB = CMF_FIUB = -666d;
      CMF_SPLB = CMF_SPUB = -666d;
      CMFLB = CMFUB = -666d;

      FICrashesLB = FICrashesUB = FICrashes = -666d;
      SPCrashesLB = SPCrashesUB = SPCrashes = -666d;
      TotalCrashesLB = TotalCrashesUB = TotalCrashes = -666d;

      if (!IsCustom)
      {
        Calc_CMF_FI();
        Calc_CMF_SP();
        Calc_CMF_Total();
      }
      else
      {
        base.Calc();
      }

      Calc_FICrashes();
      Calc_SPCrashes();
      Calc_TotalCrashes();
    }

    protected override void UpdatePropFIAndPDO()
    {
      if (Observed_Total.HasValue() && Observed_FI.HasValue() && Observed_Total > 0)
      {
        // Example: 30 fatal plus injury of 100 total gives 0.30. A zero total gives no
        // proportion, so PropFI keeps its value.
        PropFI = Observed_FI / Observed_Total;
      }
    }

    #region Private Methods
    /// <summary>
    /// Nothing is assigned when FacilityType or CrashType has no value, so the values reset in Calc
    /// stay. Any facility other than RuralTwoLaneRoadway, or crash type other than TotalAndInjury,
    /// gets -6666d.
    /// </summary>
    protected void Calc_CMF_FI()
    {
      if (this.FacilityType.HasValue && this.CrashType.HasValue)
      {
        if (this.FacilityType.Value == CMF_FacilityType.RuralTwoLaneRoadway && this.CrashType == CMF_CenterlineRumbleStrips_CrashTypeToEstimate.TotalAndInjury)
        {
          // Both values are assigned before Calc_CMF_FILBUB runs, which fills CMF_FILB and
          // CMF_FIUB for the crash estimates.
          CMF_FI = 0.85;
          StandardError_FI = 0.08;

          Calc_CMF_FILBUB();
        }
        else
        {
          CMF_FI = CMF_FILB = CMF_FIUB = StandardError_FI = -6666d;
        }
      }
    }

    /// <summary>
    /// Mirrors Calc_CMF_FI, but it only yields a factor for HeadOnOpposing on a rural two-lane
    /// roadway.
    /// </summary>
    protected void Calc_CMF_SP()
    {
      if (this.FacilityType.HasValue && this.CrashType.HasValue)
      {
        if (this.FacilityType.Value == CMF_FacilityType.RuralTwoLaneRoadway && this.CrashType == CMF_CenterlineRumbleStrips_CrashTypeToEstimate.HeadOnOpposing)
        {
          CMF_SP = 0.79;
          StandardError_SP = 0.10;

          Calc_CMF_SPLBUB();
        }
        else
        {
          CMF_SP = CMF_SPLB = CMF_SPUB = StandardError_SP = -6666d;
        }
      }
    }

    /// <summary>
    /// Uses the same condition as Calc_CMF_FI, so a TotalAndInjury site gets both an FI factor and
    /// a total factor.
    /// </summary>
    protected void Calc_CMF_Total()
    {
      if (this.FacilityType.HasValue && this.CrashType.HasValue)
      {
        if (this.FacilityType.Value == CMF_FacilityType.RuralTwoLaneRoadway && this.CrashType == CMF_CenterlineRumbleStrips_CrashTypeToEstimate.TotalAndInjury)
        {
          CMF_Total = 0.86;
          StandardError_Total = 0.05;

          Calc_CMFLBUB();
        }
        else
        {
          CMF_Total = CMFLB = CMFUB = StandardError_Total = -6666d;
        }
      }
    }

    // Calculate FI Crashes
    protected void Calc_FICrashes()
    {
      if (this.CrashType.HasValue)
      {
        if (this.CrashType == CMF_CenterlineRumbleStrips_CrashTypeToEstimate.TotalAndInjury)
        {
          if (CMF_FILB.HasValue() && CMF_FIUB.HasValue() && CMF_FI.HasValue() && PropFI.HasValue() && Observed_Total.HasValue())
          {
            // Example: with Observed_Total 100, the default PropFI 0.321 and CMF_FI 0.85,
            // FICrashes is 100 × 0.321 × 0.85 = 27.285. The bounds use CMF_FILB and CMF_FIUB in
            // the same way.
            FICrashesLB = Observed_Total * PropFI * CMF_FILB;
            FICrashesUB = Observed_Total * PropFI * CMF_FIUB;
            FICrashes = Observed_Total * PropFI * CMF_FI;
          }
        }
      }
    }

    // Calculate SP Crashes
    protected void Calc_SPCrashes()
    {
      if (this.CrashType.HasValue)
      {
        if (this.CrashType == CMF_CenterlineRumbleStrips_CrashTypeToEstimate.HeadOnOpposing)
        {
          if (CMF_SPLB.HasValue() && CMF_SPUB.HasValue() && CMF_SP.HasValue() && PropHO.HasValue() && Observed_Total.HasValue())
          {
            // Example: with Observed_Total 100, the default PropHO 0.016 and CMF_SP 0.79,
            // SPCrashes is 100 × 0.016 × 0.79 = 1.264.
            SPCrashesLB = Observed_Total * PropHO * CMF_SPLB;
            SPCrashesUB = Observed_Total * PropHO * CMF_SPUB;
            SPCrashes = Observed_Total * PropHO * CMF_SP;
          }
        }
      }
    }

    // Calculate Total Crashes
    protected void Calc_TotalCrashes()
    {
      if (this.CrashType.HasValue)
      {
        if (this.CrashType == CMF_CenterlineRumbleStrips_CrashTypeToEstimate.TotalAndInjury)
        {
          // No proportion applies here. With Observed_Total 100 and CMF_Total 0.86, TotalCrashes
          // is 86.
          if (CMFLB.HasValue() && CMFUB.HasValue() && CMF_Total.HasValue() && Observed_Total.HasValue())
          {
            TotalCrashesLB = Observed_Total * CMFLB;
            TotalCrashesUB = Observed_Total * CMFUB;
            TotalCrashes = Observed_Total * CMF_Total;
          }
        }
      }
    }
    #endregion
  }
}
