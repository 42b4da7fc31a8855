/*
 * Holds one site's observed crash counts and up to three crash modification factors, and
 * multiplies them into one combined total-crash estimate. Each factor is a CMFSiteBase built when
 * its selected type is set. The new factor starts from the site's current observed counts, and the
 * site listens to its PropertyChanged so that dirty state and TotalCrashes changes come back up
 * and rerun Calc. Changes to the observed counts and override flags flow the other way: they are
 * pushed into every existing factor, which then recalculates. Because the type setters reset the
 * override flags, copies and child years write those flags after the types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using ProtoBuf;
namespace MelvoVan.Core.CMFs
{
    /// <summary>
    /// Members 1 to 15 are written with protobuf-net. The properties marked XmlIgnore carry no
    /// ProtoMember tag, and neither does CombinedTotalCrashes, so they are rebuilt from the tagged
    /// state rather than stored.
    /// </summary>
    [ProtoContract]
    public class CMFSite : SiteBase
    {
        private string _SegmentName;
        /// <summary>
        /// The observed counts are kept here as well as in each factor. The property setters below
        /// keep the two in step, while code that writes these fields directly has to update the
        /// factors itself.
        /// </summary>
        protected double _Observed_FI;
        protected double _Observed_PDO;
        protected double _Observed_Total;
        /// <summary>
        /// A null selected type means that slot has no factor. A non-null type always comes with a
        /// factor built for that type.
        /// </summary>
        private CMF_Types? _CMF1SelectedType;
        private CMF_Types? _CMF2SelectedType;
        public CMF_Types? _CMF3SelectedType;
        /// <summary>
        /// These are the override flags. A type setter sets them to true for Custom and to false
        /// for any other type, before anything else can change them.
        /// </summary>
        private bool _OverrideCMF1;
        private bool _OverrideCMF2;
        private bool _OverrideCMF3;
        /// <summary>
        /// Sets none of the state the other constructors set, so ID keeps its default and all three
        /// override-enabled flags start false.
        /// </summary>
        public CMFSite()
            : base()
        {
        }

        public CMFSite(bool isSegment)
            : base()
        {
            // Each new site gets a fresh identity and the current year as its analysis year.
            ID = Guid.NewGuid();
            _AnalysisYear = DateTime.Today.Year;
            IsSegment = isSegment;
            // No factor exists yet, so all three override checkboxes start enabled.
            IsOverrideCMF1Enabled = true;
            IsOverrideCMF2Enabled = true;
            IsOverrideCMF3Enabled = true;
        }

        /// <summary>
        /// This copies the settings of another site. The selected-type setters build new factors
        /// from the copied counts instead of sharing the source's factors; they reset the override
        /// flags, so those are set after them.
        /// </summary>
        public CMFSite(CMFSite site)
            : this(site.IsSegment)
        {
            // The name is written to the field, so no SegmentName or SiteName change is raised for
            // the new copy.
            _SegmentName = site.SegmentName;
            IsSegment = site.IsSegment;
            // The observed fields are copied before the selected types on purpose.
            // CreateAndAssignCMF seeds each new factor from these fields, so with the opposite
            // order the factors would start with zero counts.
            _Observed_FI = site.Observed_FI;
            _Observed_PDO = site._Observed_PDO;
            _Observed_Total = site._Observed_Total;
            CMF1SelectedType = site.CMF1SelectedType;
            CMF2SelectedType = site.CMF2SelectedType;
            CMF3SelectedType = site.CMF3SelectedType;
            // The override setters also set IsCustom on the newly built factors and recalculate
            // them.
            OverrideCMF1 = site.OverrideCMF1;
            OverrideCMF2 = site.OverrideCMF2;
            OverrideCMF3 = site.OverrideCMF3;
            UsePartC = site.UsePartC;
            // This restores the source's enabled flags after the type setters have recomputed them
            // from the types.
            IsOverrideCMF1Enabled = site.IsOverrideCMF1Enabled;
            IsOverrideCMF2Enabled = site.IsOverrideCMF2Enabled;
            IsOverrideCMF3Enabled = site.IsOverrideCMF3Enabled;
        }

        public override void InheritFromParent(SiteBase parent)
        {
            if (parent != null)
            {
                // Any parent that is not a CMFSite makes this cast throw InvalidCastException.
                var cmfParent = (CMFSite)parent;
                _SegmentName = cmfParent.SegmentName;
                IsSegment = cmfParent.IsSegment;
                // A count this year already has is kept. Only missing counts come from the parent.
                if (!_Observed_FI.HasValue())
                {
                    _Observed_FI = cmfParent.Observed_FI;
                }
                if (!_Observed_PDO.HasValue())
                {
                    _Observed_PDO = cmfParent._Observed_PDO;
                }
                if (!_Observed_Total.HasValue())
                {
                    _Observed_Total = cmfParent._Observed_Total;
                }
                // Assigning the selected types through their setters replaces this child's factors
                // whenever the type differs from the parent's. That also resets the override flags,
                // so the parent's flags are copied after them.
                CMF1SelectedType = cmfParent.CMF1SelectedType;
                CMF2SelectedType = cmfParent.CMF2SelectedType;
                CMF3SelectedType = cmfParent.CMF3SelectedType;
                // The override fields are written directly, so these lines do not touch the
                // factors' IsCustom. The factors get their override state from their own
                // InheritFromParent further down.
                _OverrideCMF1 = cmfParent.OverrideCMF1;
                _OverrideCMF2 = cmfParent._OverrideCMF2;
                _OverrideCMF3 = cmfParent._OverrideCMF3;
                UsePartC = cmfParent.UsePartC;
                IsOverrideCMF1Enabled = cmfParent.IsOverrideCMF1Enabled;
                IsOverrideCMF2Enabled = cmfParent.IsOverrideCMF2Enabled;
                IsOverrideCMF3Enabled = cmfParent.IsOverrideCMF3Enabled;

                // Factors that survive the assignments above pull their own values, override state
                // and entered factors from the matching parent factor, then take this year's
                // observed counts. The parent factor may be null here.
                if (CMF1 != null)
                {
                    CMF1.InheritFromParent(cmfParent.CMF1);
                }

                if (CMF2 != null)
                {
                    CMF2.InheritFromParent(cmfParent.CMF2);
                }

                if (CMF3 != null)
                {
                    CMF3.InheritFromParent(cmfParent.CMF3);
                }
                // This runs after factor inheritance so that this site's counts win over whatever
                // the parent factors carried. The Where skips empty slots.
                foreach (var cmf in new[] { CMF1, CMF2, CMF3 }.Where(c => c != null))
                {
                    cmf.Observed_Total = _Observed_Total;
                    cmf.Observed_FI = _Observed_FI;
                    cmf.Observed_PDO = _Observed_PDO;
                }
                // Calc refreshes CombinedTotalCrashes from the inherited factors and counts.
                Calc();
            }
        }

        public override SiteBase Duplicate()
        {
            // MemberwiseClone is shallow, so until they are replaced below, the copy shares factor
            // references, event subscribers and all other references with this site.
            var copy = (CMFSite)MemberwiseClone();
            // The copy gets its own identity so that it can sit next to the original.
            copy.ID = Guid.NewGuid();
            // Child years keep their name. A top-level copy with no name becomes "Copy of Site".
            if (!IsChild)
            {
                // This uses the setter, so the copy raises SegmentName and SiteName changes.
                copy.SegmentName = "Copy of " + (!string.IsNullOrEmpty(_SegmentName) ? _SegmentName : "Site");
            }
            if (CMF1 != null)
            {
                // Each factor is duplicated so that later edits to the copy's factors leave this
                // site's factors unchanged.
                copy.CMF1 = CMF1.Duplicate();
            }
            if (CMF2 != null)
            {
                copy.CMF2 = CMF2.Duplicate();
            }
            if (CMF3 != null)
            {
                copy.CMF3 = CMF3.Duplicate();
            }
            // The cloned factors still carry this site's handler; they report to the copy instead.
            foreach (var cmf in new[] { copy.CMF1, copy.CMF2, copy.CMF3 })
            {
                // Both calls skip empty slots, because SetIsDirtyHandler ignores null.
                SetIsDirtyHandler(cmf, set: false);
                copy.SetIsDirtyHandler(cmf, set: true);
            }
            return copy;
        }

        public override string SiteName
        {
            get
            {
                // A top-level site shows its own name when it has one. A child shows "Additional
                // Year", with the analysis year added after a dash when it has a value. Any other
                // site shows its kind.
                if (!IsChild && !string.IsNullOrEmpty(_SegmentName))
                {
                    return _SegmentName;
                }
                if (IsChild)
                {
                    return "Additional Year" + (_AnalysisYear.HasValue() ? " - " + _AnalysisYear : string.Empty);
                }
                return IsSegment ? "Segment" : "Intersection";
            }
        }

        [XmlIgnore]
        public IDictionary CMFTypes
        {
            get
            {
                // The binding dictionary for every CMF_Types value is filtered down to the choices
                // that fit this site. Custom is offered in all four cases.
                IDictionary<object, string> CMFTypes = CommonBase.GetBindingDictionary<CMF_Types>() as IDictionary<object, string>;
                // Under Part C a segment may only choose shoulder rumble strips and an
                // intersection may only choose stop-to-signal, besides Custom.
                if (UsePartC)
                {
                    if (IsSegment)
                    {
                        return CMFTypes.Where(kv => (CMF_Types)kv.Key == CMF_Types.Shoulder_Rumble_Strips
                            || (CMF_Types)kv.Key == CMF_Types.Custom)
                            .ToDictionary(k => k.Key, k => k.Value);
                    }
                    else
                    {
                        return CMFTypes.Where(kv => (CMF_Types)kv.Key == CMF_Types.Stop_To_Signal
                            || (CMF_Types)kv.Key == CMF_Types.Custom)
                            .ToDictionary(k => k.Key, k => k.Value);
                    }
                }

                // Without Part C a segment gets nine roadway factors and an intersection gets
                // stop-to-signal and skew. Custom is added in both cases.
                if (IsSegment)
                {
                    return CMFTypes.Where(kv => (CMF_Types)kv.Key == CMF_Types.Lane_Width
                        || (CMF_Types)kv.Key == CMF_Types.Paved_Shoulder
                        || (CMF_Types)kv.Key == CMF_Types.Veritical_Grade
                        || (CMF_Types)kv.Key == CMF_Types.Centerline_Rumble_Strips
                        || (CMF_Types)kv.Key == CMF_Types.Shoulder_Rumble_Strips
                        || (CMF_Types)kv.Key == CMF_Types.Lighting
                        || (CMF_Types)kv.Key == CMF_Types.Superelevation
                        || (CMF_Types)kv.Key == CMF_Types.Horizontal_Curve
                        || (CMF_Types)kv.Key == CMF_Types.Roadside_Hazard_Rating
                        || (CMF_Types)kv.Key == CMF_Types.Custom)
                        .ToDictionary(k => k.Key, k => k.Value);
                }
                else
                {
                    return CMFTypes.Where(kv => (CMF_Types)kv.Key == CMF_Types.Stop_To_Signal
                        || (CMF_Types)kv.Key == CMF_Types.Intersection_Skew
                        || (CMF_Types)kv.Key == CMF_Types.Custom)
                        .ToDictionary(k => k.Key, k => k.Value);
                }

            }
        }

        /// <summary>
        /// Decides which factor types CMFTypes offers and whether SiteName falls back to "Segment"
        /// or "Intersection".
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public bool IsSegment { get; set; }

        [ProtoMember(2, IsRequired = true)]
        public string SegmentName
        {
            get { return _SegmentName; }
            set
            {
                if (_SegmentName != value)
                {
                    _SegmentName = value;
                    // SiteName is derived from this name, so both change notifications are raised.
                    OnPropertyChanged("SegmentName", true);
                    OnPropertyChanged("SiteName");
                }
            }
        }

        public long TempAADT { get; set; }

        /// <summary>
        /// The combined estimate is produced only when at least one factor has a CMF_Total and the
        /// observed total has a value. Empty slots count as 1 and other factors go through
        /// GetValueOrOne. With factor totals 0.8 and 0.9, an empty third slot and 10 observed
        /// crashes, the result is 0.8 × 0.9 × 1 × 10 = 7.2. Otherwise the result is -666.
        /// </summary>
        public override void Calc()
        {
            CombinedTotalCrashes = ((CMF1 != null && CMF1.CMF_Total.HasValue()) || (CMF2 != null && CMF2.CMF_Total.HasValue()) || (CMF3 != null && CMF3.CMF_Total.HasValue()))
                && Observed_Total.HasValue()
                ? (CMF1 != null ? CMF1.CMF_Total.GetValueOrOne() : 1d)
                    * (CMF2 != null ? CMF2.CMF_Total.GetValueOrOne() : 1d)
                    * (CMF3 != null ? CMF3.CMF_Total.GetValueOrOne() : 1d)
                    * Observed_Total
                : -666d;
            OnPropertyChanged("CombinedTotalCrashes");
        }

        /// <summary>
        /// Returns lower bound, upper bound and estimate, in that order, for factor 1, 2 or 3. Any
        /// other index, or an empty slot, gives -666 for all three.
        /// </summary>
        public Tuple<double, double, double> GetTotalCrashes(int cmfIndex)
        {
            if (cmfIndex == 1 && CMF1 != null)
            {
                return new Tuple<double, double, double>(CMF1.TotalCrashesLB, CMF1.TotalCrashesUB, CMF1.TotalCrashes);
            }

            if (cmfIndex == 2 && CMF2 != null)
            {
                return new Tuple<double, double, double>(CMF2.TotalCrashesLB, CMF2.TotalCrashesUB, CMF2.TotalCrashes);
            }

            if (cmfIndex == 3 && CMF3 != null)
            {
                return new Tuple<double, double, double>(CMF3.TotalCrashesLB, CMF3.TotalCrashesUB, CMF3.TotalCrashes);
            }

            return new Tuple<double, double, double>(-666d, -666d, -666d);
        }

        [ProtoMember(3, IsRequired = true)]
        public double Observed_FI
        {
            get { return _Observed_FI; }
            set
            {
                // Each existing factor gets the new count and recalculates. After that
                // Calc_Observed_Total may set Observed_Total, which pushes the total into the
                // factors and recalculates them a second time.
                if (_Observed_FI != value)
                {
                    _Observed_FI = value;
                    if (CMF1 != null)
                    {
                        CMF1.Observed_FI = value;
                        CMF1.Calc();
                    }
                    if (CMF2 != null)
                    {
                        CMF2.Observed_FI = value;
                        CMF2.Calc();
                    }
                    if (CMF3 != null)
                    {
                        CMF3.Observed_FI = value;
                        CMF3.Calc();
                    }
                    Calc_Observed_Total();
                    OnPropertyChanged("Observed_FI", true);
                }
            }
        }

        [ProtoMember(4, IsRequired = true)]
        public double Observed_PDO
        {
            get { return _Observed_PDO; }
            set
            {
                if (_Observed_PDO != value)
                {
                    _Observed_PDO = value;
                    if (CMF1 != null)
                    {
                        CMF1.Observed_PDO = value;
                        CMF1.Calc();
                    }
                    if (CMF2 != null)
                    {
                        CMF2.Observed_PDO = value;
                        CMF2.Calc();
                    }
                    if (CMF3 != null)
                    {
                        CMF3.Observed_PDO = value;
                        CMF3.Calc();
                    }
                    Calc_Observed_Total();
                    OnPropertyChanged("Observed_PDO", true);
                }
            }
        }

        [ProtoMember(5, IsRequired = true)]
        public double Observed_Total
        {
            get { return _Observed_Total; }
            set
            {
                if (_Observed_Total != value)
                {
                    // Setting the total directly does not check it against fatal-injury plus PDO
                    // counts. It only pushes the value into the factors and recalculates them.
                    _Observed_Total = value;
                    if (CMF1 != null)
                    {
                        CMF1.Observed_Total = value;
                        CMF1.Calc();
                    }
                    if (CMF2 != null)
                    {
                        CMF2.Observed_Total = value;
                        CMF2.Calc();
                    }
                    if (CMF3 != null)
                    {
                        CMF3.Observed_Total = value;
                        CMF3.Calc();
                    }
                    OnPropertyChanged("Observed_Total", true);
                }
            }
        }

        /// <summary>
        /// When both counts have values, the total becomes their sum: 3 fatal-injury plus 7 PDO
        /// gives 10. When only one has a value, the total becomes -666. When neither has a value,
        /// the total is left as it was.
        /// </summary>
        public void Calc_Observed_Total()
        {
            if (_Observed_FI.HasValue() && _Observed_PDO.HasValue())
            {
                Observed_Total = _Observed_FI + _Observed_PDO;
            }
            else if (_Observed_FI.HasValue() || _Observed_PDO.HasValue())
            {
                Observed_Total = -666d;
            }
        }

        /// <summary>
        /// Always false here. The virtual lets subclasses say otherwise.
        /// </summary>
        public virtual bool IsCMFPDOVisible
        {
            get
            {
                return false;
            }
        }

        [ProtoMember(6, IsRequired = true)]
        public CMF_Types? CMF1SelectedType
        {
            get { return _CMF1SelectedType; }
            set
            {
                // Setting the same type again does nothing, so the existing factor and its entered
                // values are kept.
                if (_CMF1SelectedType != value)
                {
                    _CMF1SelectedType = value;
                    if (_CMF1SelectedType != null)
                    {
                        // The handler is moved from the old factor to the new one. A factor built
                        // here is seeded with the site's current observed counts.
                        SetIsDirtyHandler(CMF1, set: false);
                        CMF1 = CreateAndAssignCMF(_CMF1SelectedType.Value);
                        SetIsDirtyHandler(CMF1, set: true);
                    }
                    else
                    {
                        CMF1 = null;
                        SetIsDirtyHandler(CMF1, set: false);
                    }
                    OnPropertyChanged("CMF1SelectedType", true);
                    OnPropertyChanged("CMF1");
                    // Custom has no built-in formula, so its override is forced on and its
                    // checkbox locked. Any other type turns the override off and unlocks it. This
                    // runs after CMF1 is replaced, so the override setter acts on the new factor.
                    if (_CMF1SelectedType != null && _CMF1SelectedType.Value == CMF_Types.Custom)
                    {
                        IsOverrideCMF1Enabled = false;
                        OverrideCMF1 = true;
                    }
                    else
                    {
                        IsOverrideCMF1Enabled = true;
                        OverrideCMF1 = false;
                    }
                }
            }
        }

        [ProtoMember(7, IsRequired = true)]
        public CMF_Types? CMF2SelectedType
        {
            get { return _CMF2SelectedType; }
            set
            {
                // Same rules as CMF1SelectedType, applied to the second slot.
                if (_CMF2SelectedType != value)
                {
                    _CMF2SelectedType = value;
                    if (_CMF2SelectedType != null)
                    {
                        SetIsDirtyHandler(CMF2, set: false);
                        CMF2 = CreateAndAssignCMF(_CMF2SelectedType.Value);
                        SetIsDirtyHandler(CMF2, set: true);
                    }
                    else
                    {
                        CMF2 = null;
                        SetIsDirtyHandler(CMF2, set: false);
                    }
                    OnPropertyChanged("CMF2SelectedType", true);
                    OnPropertyChanged("CMF2");
                    if (_CMF2SelectedType != null && _CMF2SelectedType.Value == CMF_Types.Custom)
                    {
                        IsOverrideCMF2Enabled = false;
                        OverrideCMF2 = true;
                    }
                    else
                    {
                        IsOverrideCMF2Enabled = true;
                        OverrideCMF2 = false;
                    }
                }
            }
        }

        [ProtoMember(8, IsRequired = true)]
        public CMF_Types? CMF3SelectedType
        {
            get { return _CMF3SelectedType; }
            set
            {
                // Same rules as CMF1SelectedType, applied to the third slot.
                if (_CMF3SelectedType != value)
                {
                    _CMF3SelectedType = value;
                    if (_CMF3SelectedType != null)
                    {
                        SetIsDirtyHandler(CMF3, set: false);
                        CMF3 = CreateAndAssignCMF(_CMF3SelectedType.Value);
                        SetIsDirtyHandler(CMF3, set: true);
                    }
                    else
                    {
                        CMF3 = null;
                        SetIsDirtyHandler(CMF3, set: false);
                    }
                    OnPropertyChanged("CMF3SelectedType", true);
                    OnPropertyChanged("CMF3");

                    if (_CMF3SelectedType != null && _CMF3SelectedType.Value == CMF_Types.Custom)
                    {
                        IsOverrideCMF3Enabled = false;
                        OverrideCMF3 = true;
                    }
                    else
                    {
                        IsOverrideCMF3Enabled = true;
                        OverrideCMF3 = false;
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes or unsubscribes this site's cmfSite_PropertyChanged on a factor, and does
        /// nothing for null.
        /// </summary>
        void SetIsDirtyHandler(CMFSiteBase cmfSite, bool set)
        {
            if (cmfSite != null)
            {
                if (set)
                {
                    cmfSite.PropertyChanged += cmfSite_PropertyChanged;
                }
                else
                {
                    cmfSite.PropertyChanged -= cmfSite_PropertyChanged;
                }
            }
        }

        private void cmfSite_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The IsDirty name is matched without regard to case and raised again on the site, so
            // a factor edit marks the whole site dirty.
            if (e.PropertyName.Equals("IsDirty", StringComparison.OrdinalIgnoreCase))
            {
                OnPropertyChanged("IsDirty", true);
            }

            // A change to a factor's TotalCrashes recomputes the combined estimate.
            if (e.PropertyName.Equals("TotalCrashes"))
            {
                Calc();
            }
        }

        /// <summary>
        /// Written only by Calc. It is not serialized, so it stays stale until Calc runs again.
        /// </summary>
        public double CombinedTotalCrashes { get; set; }

        [ProtoMember(9, IsRequired = true)]
        public bool OverrideCMF1
        {
            get { return _OverrideCMF1; }
            set
            {
                // The factor's IsCustom follows this flag, and the factor recalculates so that its
                // totals reflect the switch.
                if (_OverrideCMF1 != value)
                {
                    _OverrideCMF1 = value;
                    if (CMF1 != null)
                    {
                        CMF1.IsCustom = value;
                        CMF1.Calc();
                    }
                    OnPropertyChanged("OverrideCMF1", true);
                    // Raises IsOverrideCMF1Enabled as well, so bindings that read it refresh
                    // together with the flag.
                    OnPropertyChanged("IsOverrideCMF1Enabled");
                }
            }
        }

        [ProtoMember(10, IsRequired = true)]
        public bool OverrideCMF2
        {
            get { return _OverrideCMF2; }
            set
            {
                if (_OverrideCMF2 != value)
                {
                    _OverrideCMF2 = value;
                    if (CMF2 != null)
                    {
                        CMF2.IsCustom = value;
                        CMF2.Calc();
                    }
                    OnPropertyChanged("OverrideCMF2", true);
                    OnPropertyChanged("IsOverrideCMF2Enabled");
                }
            }
        }

        [ProtoMember(11, IsRequired = true)]
        public bool OverrideCMF3
        {
            get { return _OverrideCMF3; }
            set
            {
                if (_OverrideCMF3 != value)
                {
                    _OverrideCMF3 = value;
                    if (CMF3 != null)
                    {
                        CMF3.IsCustom = value;
                        CMF3.Calc();
                    }
                    OnPropertyChanged("OverrideCMF3", true);
                    OnPropertyChanged("IsOverrideCMF3Enabled");
                }
            }
        }

        /// <summary>
        /// Narrows the types CMFTypes offers. Changing it raises no notification and leaves
        /// existing factors as they are.
        /// </summary>
        [ProtoMember(12, IsRequired = true)]
        public bool UsePartC { get; set; }

        /// <summary>
        /// The setter is private. Only the constructors, InheritFromParent and the type setters
        /// change these flags.
        /// </summary>
        [XmlIgnore]
        public bool IsOverrideCMF1Enabled { get; private set; }
        [XmlIgnore]
        public bool IsOverrideCMF2Enabled { get; private set; }
        [XmlIgnore]
        public bool IsOverrideCMF3Enabled { get; private set; }

        /// <summary>
        /// Assigning these properties directly, as deserialization does, neither subscribes the
        /// site's handler nor changes the selected type. The type setters and Duplicate do the
        /// wiring.
        /// </summary>
        [ProtoMember(13, IsRequired = true)]
        public CMFSiteBase CMF1 { get; set; }
        [ProtoMember(14, IsRequired = true)]
        public CMFSiteBase CMF2 { get; set; }
        [ProtoMember(15, IsRequired = true)]
        public CMFSiteBase CMF3 { get; set; }

        private CMFSiteBase CreateAndAssignCMF(CMF_Types cmfType)
        {
            CMFSiteBase cmf = null;
            // Each listed type maps to its own factor subclass. Custom gets a plain CMFSiteBase
            // that is marked custom and shows its fatal-injury, PDO and SP inputs.
            switch (cmfType)
            {
                case CMF_Types.Centerline_Rumble_Strips:
                    cmf = new CMF_CenterlineRumbleStrips();
                    break;
                case CMF_Types.Horizontal_Curve:
                    cmf = new CMF_HorizontalCurve();
                    break;
                case CMF_Types.Intersection_Skew:
                    cmf = new CMF_IntersectionSkew();
                    break;
                case CMF_Types.Lane_Width:
                    cmf = new CMF_LaneWidth();
                    break;
                case CMF_Types.Lighting:
                    cmf = new CMF_Lighting();
                    break;
                case CMF_Types.Paved_Shoulder:
                    cmf = new CMF_PavedShoulder();
                    break;
                case CMF_Types.Roadside_Hazard_Rating:
                    cmf = new CMF_RoadsideHazardRating();
                    break;
                case CMF_Types.Shoulder_Rumble_Strips:
                    cmf = new CMF_ShoulderRumbleStrips();
                    break;
                case CMF_Types.Stop_To_Signal:
                    cmf = new CMF_StopToSignal();
                    break;
                case CMF_Types.Superelevation:
                    cmf = new CMF_Superelevation();
                    break;
                case CMF_Types.Veritical_Grade:
                    cmf = new CMF_VerticalGrade();
                    break;
                case CMF_Types.Custom:
                    cmf = new CMFSiteBase()
                    {
                        IsCustom = true,
                        IsCMFFIVisible = true,
                        IsCMFPDOVisible = true,
                        IsCMFSPVisible = true
                    };
                    break;
            }
            // Every new factor starts with the site's current observed counts, so its first Calc
            // works from real data.
            cmf.Observed_Total = _Observed_Total;
            cmf.Observed_FI = _Observed_FI;
            cmf.Observed_PDO = _Observed_PDO;
            return cmf;
        }
    }
}
