/*
 * Holds the entered data for one intersection site and derives predicted values from it: street
 * names, an intersection type, major and minor AADT, skew angle, turn-lane counts, lighting, Ci
 * and observed counts. Calc is the single driver. It looks up CMF factors and SPF coefficients by
 * intersection type and computes Nspfint from the two AADT values. It then forms Npredint for each
 * severity, derives PDO as Total minus FI, and splits every severity over six collision types
 * using table proportions. Derived getters return their fields through Round, and later steps read
 * those getters, so the call order inside Calc matters.
 */
namespace MelvoVan.Core.Ch11
{
    #region Namespaces

    #region .NET Framework Class Library

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq.Expressions;
    using System.Text.RegularExpressions;
    using System.Xml.Serialization;

    #endregion .NET Framework Class Library

    #region NuGet Packages

    using NLog;
    using ProtoBuf;

    #endregion NuGet Packages

    #endregion Namespaces

    /// <summary>
    /// Only the members tagged ProtoMember 1 to 15 are written by protobuf-net: the entered inputs,
    /// pni and the three observed counts. Every computed value has no tag, is also marked
    /// XmlIgnore, and holds only what the last Calc run wrote into it.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class Ch11Intersection : SiteBase
    {
        #region Fields

        private string _MajorStreet;
        private string _MinorStreet;
        private string _City;
        private Ch11IntersectionTypes? _IntersectionType;
        /// <summary>
        /// The AADT pair feeds Math.Log in every Nspfint formula, so both must be positive for a
        /// finite result. InheritFromParent replaces either one only when its HasValue() check
        /// fails.
        /// </summary>
        private long _AADTmajor;
        private long _AADTminor;
        private int _SkewAngle;
        private int _NLTLanes;
        private int _NRTLanes;
        private bool _LightingPresent;
        /// <summary>
        /// Ci multiplies each Npredint severity. The constructor starts it at 1.0, so a new site's
        /// predictions equal Nspfint times the combined CMF.
        /// </summary>
        private double _Ci;
        /// <summary>
        /// Consulted by the pni getter only when OverrideLocals is true and HasValue() accepts it.
        /// Otherwise pni comes from pniTable, whatever is stored here.
        /// </summary>
        private double _pni;
        /// <summary>
        /// CMF factors for the Total and FI severities. CMF4i has no severity suffix because both
        /// CMFcomb products share it.
        /// </summary>
        private double _CMF1i_Total;
        private double _CMF2i_Total;
        private double _CMF3i_Total;
        private double _CMF4i;
        private double _CMFcomb_Total;
        private double _CMF1i_FI;
        private double _CMF2i_FI;
        private double _CMF3i_FI;
        private double _CMFcomb_FI;
        /// <summary>
        /// SPF coefficients, Nspfint and k for Total, copied from SPF_TotalTable and used by
        /// Calc_Nspfint_Total and Get_k.
        /// </summary>
        private double _a_Total;
        private double _b_Total;
        private double _c_Total;
        private double _Nspfint_Total;
        private double _k_Total;
        private double _Npredint_Total;
        private double _a_FI;
        private double _b_FI;
        private double _c_FI;
        private double _Nspfint_FI;
        private double _k_FI;
        private double _Npredint_FI;
        /// <summary>
        /// The FIa set is the only one with a d coefficient. Calc_d_FIa fills it only for Type4SG,
        /// so for other types it keeps its earlier value, which is 0 on a new object.
        /// </summary>
        private double _a_FIa;
        private double _b_FIa;
        private double _c_FIa;
        private double _d_FIa;
        private double _Nspfint_FIa;
        private double _k_FIa;
        private double _Npredint_FIa;
        /// <summary>
        /// Filled by subtraction, Npredint_Total minus Npredint_FI, rather than from an SPF of its
        /// own.
        /// </summary>
        private double _Npredint_PDO;
        /// <summary>
        /// Forty-eight fields, a proportion and a predicted count for each of six collision types
        /// (HO, SS, RE, A, SVC, O) across the four severities Total, FI, FIa and PDO.
        /// </summary>
        private double _PropCollisionTotal_HO;
        private double _NpredintTotal_HO;
        private double _PropCollisionFI_HO;
        private double _NpredintFI_HO;
        private double _PropCollisionFIa_HO;
        private double _NpredintFIa_HO;
        private double _PropCollisionPDO_HO;
        private double _NpredintPDO_HO;
        private double _PropCollisionTotal_SS;
        private double _NpredintTotal_SS;
        private double _PropCollisionFI_SS;
        private double _NpredintFI_SS;
        private double _PropCollisionFIa_SS;
        private double _NpredintFIa_SS;
        private double _PropCollisionPDO_SS;
        private double _NpredintPDO_SS;
        private double _PropCollisionTotal_RE;
        private double _NpredintTotal_RE;
        private double _PropCollisionFI_RE;
        private double _NpredintFI_RE;
        private double _PropCollisionFIa_RE;
        private double _NpredintFIa_RE;
        private double _PropCollisionPDO_RE;
        private double _NpredintPDO_RE;
        private double _PropCollisionTotal_A;
        private double _NpredintTotal_A;
        private double _PropCollisionFI_A;
        private double _NpredintFI_A;
        private double _PropCollisionFIa_A;
        private double _NpredintFIa_A;
        private double _PropCollisionPDO_A;
        private double _NpredintPDO_A;
        private double _PropCollisionTotal_SVC;
        private double _NpredintTotal_SVC;
        private double _PropCollisionFI_SVC;
        private double _NpredintFI_SVC;
        private double _PropCollisionFIa_SVC;
        private double _NpredintFIa_SVC;
        private double _PropCollisionPDO_SVC;
        private double _NpredintPDO_SVC;
        private double _PropCollisionTotal_O;
        private double _NpredintTotal_O;
        private double _PropCollisionFI_O;
        private double _NpredintFI_O;
        private double _PropCollisionFIa_O;
        private double _NpredintFIa_O;
        private double _PropCollisionPDO_O;
        private double _NpredintPDO_O;
        /// <summary>
        /// Entered observed counts. Calc_Observed_Total overwrites _Observed_Total whenever either
        /// part passes HasValue(), so a typed-in total does not survive a Calc run in that case.
        /// </summary>
        private int _Observed_FI;
        private int _Observed_PDO;
        private int _Observed_Total;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Starts a blank site with zero skew and lane counts, the current year as analysis year
        /// and Ci at 1.0. Intersection type stays null, so every type-keyed Calc step does nothing
        /// until a type is set.
        /// </summary>
        public Ch11Intersection()
            : base()
        {
            // An int field is already 0 by default; these lines only make the start state
            // explicit. Whether a zero lane count reaches the 1.0 branch of the lane CMFs depends
            // on HasValue() accepting 0.
            _SkewAngle = 0;
            _NLTLanes = 0;
            _NRTLanes = 0;
            _AnalysisYear = DateTime.Today.Year; // analysis year
            // With Ci at 1.0, a site with Nspfint_Total 2.453 and CMFcomb_Total 1.00 predicts
            // 2.453 total.
            _Ci = 1.0; // Crash Adjustment Factor
        }

        /// <summary>
        /// Copies the entered site attributes from another instance. Observed counts, pni and
        /// OverrideLocals are not copied. this() runs first, so the analysis year becomes the
        /// current year before the fields below are written.
        /// </summary>
        public Ch11Intersection(Ch11Intersection intersection) : this()
        {
            // Writing the backing fields directly bypasses the setters, so no PropertyChanged or
            // OnNameChanged fires, and derived values stay zero until Calc runs.
            _MajorStreet = intersection.MajorStreet;
            _MinorStreet = intersection.MinorStreet;
            _City = intersection.City;
            _IntersectionType = intersection.IntersectionType;
            _AADTmajor = intersection.AADTmajor;
            _AADTminor = intersection.AADTminor;

            _SkewAngle = intersection.SkewAngle;
            _NLTLanes = intersection.NLTLanes;
            _NRTLanes = intersection.NRTLanes;
            _LightingPresent = intersection.LightingPresent;

            // Reads the Ci getter, which applies Round(2), so a source holding 1.234 gives this
            // copy 1.23.
            _Ci = intersection.Ci;
        }

        /// <summary>
        /// Pulls the shared attributes from a parent site into this child, then recomputes
        /// everything. The child's own AADT values survive when they pass HasValue(), and observed
        /// counts and analysis year are never touched.
        /// </summary>
        public override void InheritFromParent(SiteBase parent)
        {
            // A null parent leaves the site unchanged, and Calc is not called either.
            if (parent != null)
            {
                // A direct cast, so passing any SiteBase that is not a Ch11Intersection throws
                // InvalidCastException.
                var p = (Ch11Intersection) parent;

                // Fields are assigned directly, so these inputs raise no change events. Only the
                // derived properties that Calc changes notify listeners.
                _MajorStreet = p.MajorStreet;
                _MinorStreet = p.MinorStreet;
                _City = p.City;
                _IntersectionType = p.IntersectionType;

                _SkewAngle = p.SkewAngle;
                _NLTLanes = p.NLTLanes;
                _NRTLanes = p.NRTLanes;
                _LightingPresent = p.LightingPresent;

                _Ci = p.Ci;

                // Copied before Calc so that the child's pni getter follows the same override
                // choice as the parent.
                OverrideLocals = p.OverrideLocals;
                // Reads the parent's pni getter, not its field. A parent that does not override
                // stores its table value here, for example 0.276 for Type3ST, or -666 for Type4SG.
                // The child's getter uses this stored value only when OverrideLocals is true.
                _pni = p.pni;

                // Child AADT values take priority. The parent's volume is used only when this
                // site's HasValue() check fails, for example for a child created without its own
                // counts.
                if (!_AADTmajor.HasValue())
                {
                    _AADTmajor = p.AADTmajor;
                }

                if (!_AADTminor.HasValue())
                {
                    _AADTminor = p.AADTminor;
                }

                // These are base-class fields, copied so the child carries the parent's
                // expected-per-year results unchanged.
                _NexpectedPerYr_FI = p._NexpectedPerYr_FI;
                _NexpectedPerYr_PDO = p._NexpectedPerYr_PDO;
                _NexpectedPerYr_Total = p._NexpectedPerYr_Total;

                // Runs last so every derived value reflects the inherited inputs and this child's
                // own AADT and Ci.
                this.Calc();
            }
        }

        /// <summary>
        /// Makes a copy of this site with a fresh ID. A top-level copy also gets a renamed street
        /// so it does not show the same site name as the original.
        /// </summary>
        public override SiteBase Duplicate()
        {
            // shallow copy:
            var copy = (Ch11Intersection)this.MemberwiseClone();

            // MemberwiseClone copies every field, ID included, so without a new Guid both objects
            // would report the same identity. Reference fields such as the lookup tables stay
            // shared with the original.
            copy.ID = Guid.NewGuid(); // necessary because it points to the same id as the parent

            // so that the same site name is not used:
            if (!this.IsChild)
            {
                // With both streets present, Main and Oak becomes "Copy of Main", so the copy's
                // SiteName reads "Copy of Main/Oak". Going through the setter raises the change
                // events on the copy.
                if ((!string.IsNullOrEmpty(_MajorStreet)) && (!string.IsNullOrEmpty(_MinorStreet)))
                    copy.MajorStreet = "Copy of " + this.MajorStreet;
                else
                {
                    // When either street is empty, both are replaced, giving the copy the SiteName
                    // "Copy of /Intersection".
                    copy.MajorStreet = "Copy of ";
                    copy.MinorStreet = "Intersection";
                }
            }
            // Child copies keep their names unchanged, since a child's SiteName never uses the
            // street names.
            return copy;
        }

        #endregion Constructors

        /// <summary>
        /// Chooses one of three labels. A top-level site with both streets shows "Major/Minor". A
        /// child shows "Additional Year", followed by " - " and the analysis year when that passes
        /// HasValue(). Anything else shows "Intersection".
        /// </summary>
        public override string SiteName
        {
            get
            {
                if (!this.IsChild && (!string.IsNullOrEmpty(_MajorStreet)) && (!string.IsNullOrEmpty(_MinorStreet)))
                    return string.Format("{0}/{1}", _MajorStreet, _MinorStreet);

                // Street names play no part here, so every child is told apart by its analysis
                // year alone.
                if (this.IsChild)
                    return "Additional Year" + (_AnalysisYear.HasValue() ? " - " + _AnalysisYear : string.Empty);

                // Also reached by a top-level site with only one street entered.
                return "Intersection";
            }
        }

        #region Properties

        /// <summary>
        /// True only when a type is set and it equals Type4SG. The IntersectionType setter raises a
        /// change for it because it depends only on that value.
        /// </summary>
        public bool IsIsIntersectionTypeSignalized => ((IntersectionType.HasValue) && (IntersectionType.Value == Ch11IntersectionTypes.Type4SG));

        #region Initial User Entered Data

        /// <summary>
        /// Serialized as ProtoMember 1. The setter raises MajorStreet and SiteName, and raises
        /// OnNameChanged with the same "Major/Minor" text as SiteName only for a top-level site
        /// whose streets are both non-empty.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public string MajorStreet
        {
            get { return _MajorStreet; }
            set
            {
                if (_MajorStreet != value)
                {
                    _MajorStreet = value;
                    this.OnPropertyChanged("MajorStreet", true, false);
                    this.OnPropertyChanged("SiteName");
                    // Stays silent while the other street is still empty, so the name event first
                    // fires once both parts exist.
                    if (!this.IsChild && (!string.IsNullOrEmpty(_MajorStreet)) && (!string.IsNullOrEmpty(_MinorStreet)))
                        this.OnNameChanged(string.Format("{0}/{1}", _MajorStreet, _MinorStreet));
                }
            }
        }

        /// <summary>
        /// Mirrors MajorStreet. Either street can complete the pair and trigger OnNameChanged.
        /// </summary>
        [ProtoMember(2, IsRequired = true)]
        public string MinorStreet
        {
            get { return _MinorStreet; }
            set
            {
                if (_MinorStreet != value)
                {
                    _MinorStreet = value;
                    this.OnPropertyChanged("MinorStreet", true, false);
                    this.OnPropertyChanged("SiteName");
                    if (!this.IsChild && (!string.IsNullOrEmpty(_MajorStreet)) && (!string.IsNullOrEmpty(_MinorStreet)))
                        this.OnNameChanged(string.Format("{0}/{1}", _MajorStreet, _MinorStreet));
                }
            }
        }

        [ProtoMember(3, IsRequired = true)]
        public string City
        {
            get { return _City; }
            set
            {
                if (_City != value)
                {
                    _City = value;
                    this.OnPropertyChanged("City", true, false);
                }
            }
        }

        /// <summary>
        /// Key for every lookup table in this class. The setter also notifies pni and
        /// IsIsIntersectionTypeSignalized, whose values come from the type.
        /// </summary>
        [ProtoMember(4, IsRequired = true)]
        public Ch11IntersectionTypes? IntersectionType
        {
            get { return _IntersectionType; }
            set
            {
                if (_IntersectionType != value)
                {
                    _IntersectionType = value;
                    this.OnPropertyChanged("IntersectionType");
                    this.OnPropertyChanged("pni");
                    this.OnPropertyChanged("IsIsIntersectionTypeSignalized", true);
                }
            }
        }

        /// <summary>
        /// Stored as long. Calc_Nspfint_FIa adds it to AADTminor as a long before taking the log,
        /// so Type4SG uses the sum of both volumes.
        /// </summary>
        [ProtoMember(5, IsRequired = true)]
        public long AADTmajor
        {
            get { return _AADTmajor; }
            set
            {
                if (_AADTmajor != value)
                {
                    _AADTmajor = value;
                    this.OnPropertyChanged("AADTmajor", true);
                }
            }
        }

        [ProtoMember(6, IsRequired = true)]
        public long AADTminor
        {
            get { return _AADTminor; }
            set
            {
                if (_AADTminor != value)
                {
                    _AADTminor = value;
                    this.OnPropertyChanged("AADTminor", true);
                }
            }
        }

        /// <summary>
        /// Used only by the two CMF1i formulas. At 0, either formula gives exactly 1.0.
        /// </summary>
        [ProtoMember(7, IsRequired = true)]
        public int SkewAngle
        {
            get { return _SkewAngle; }
            set
            {
                if (_SkewAngle != value)
                {
                    _SkewAngle = value;
                    this.OnPropertyChanged("SkewAngle", true);
                }
            }
        }

        /// <summary>
        /// Row key into the CMF2i tables. The tables list only 1 and 2 lanes.
        /// </summary>
        [ProtoMember(8, IsRequired = true)]
        public int NLTLanes
        {
            get { return _NLTLanes; }
            set
            {
                if (_NLTLanes != value)
                {
                    _NLTLanes = value;
                    this.OnPropertyChanged("NLTLanes", true);
                }
            }
        }

        /// <summary>
        /// Row key into the CMF3i tables, following the same lane rules as NLTLanes.
        /// </summary>
        [ProtoMember(9, IsRequired = true)]
        public int NRTLanes
        {
            get { return _NRTLanes; }
            set
            {
                if (_NRTLanes != value)
                {
                    _NRTLanes = value;
                    this.OnPropertyChanged("NRTLanes", true);
                }
            }
        }

        /// <summary>
        /// Only affects CMF4i, and only for the two non-Type4SG types.
        /// </summary>
        [ProtoMember(10, IsRequired = true)]
        public bool LightingPresent
        {
            get { return _LightingPresent; }
            set
            {
                if (_LightingPresent != value)
                {
                    _LightingPresent = value;
                    this.OnPropertyChanged("LightingPresent", true);
                }
            }
        }

        /// <summary>
        /// The getter applies Round(2) while the setter compares against the raw field. Calc reads
        /// the rounded getter, so a Ci of 1.234 multiplies predictions by 1.23.
        /// </summary>
        [ProtoMember(11, IsRequired = true)]
        public double Ci
        {
            get { return _Ci.Round(2); }
            set
            {
                if (_Ci != value)
                {
                    _Ci = value;
                    this.OnPropertyChanged("Ci", true);
                }
            }
        }

        #endregion

        #region Locally Calibrated Values (No GUI)

        /// <summary>
        /// Table pni values for the two unsignalized types. The getter handles Type4SG separately
        /// and never looks it up here.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch11IntersectionTypes, double> pniTable = new TupleList<Ch11IntersectionTypes, double>()
        {
            { Ch11IntersectionTypes.Type3ST, 0.276 },
            { Ch11IntersectionTypes.Type4ST, 0.273 }
        };

        /// <summary>
        /// Serialized through this getter, so a site that is not overriding stores the table value,
        /// or -666, into _pni when it is read back.
        /// </summary>
        [ProtoMember(12, IsRequired = true)]
        public double pni
        {
            get
            {
                if ((!OverrideLocals) || (!_pni.HasValue()))
                {
                    // Type4SG, or no type at all, yields -666. Calc_CMF4i never uses pni for
                    // Type4SG, because that type takes the 1.0 branch.
                    if ((!IntersectionType.HasValue) || (IntersectionType.Value == Ch11IntersectionTypes.Type4SG)) return -666d;
                    return pniTable[IntersectionType.Value].Round(3);
                }

                // Override path: the locally entered value, passed through Round(3).
                return _pni.Round(3);
            }
            set { if (_pni != value) { _pni = value; this.OnPropertyChanged("pni", true); } }
        }

        #endregion

        #region INTERSECTIONS SPREADSHEET

        #region Fatal and Injury (Total)

        /// <summary>
        /// Read-only from outside. Calc_CMF1i_Total is its only writer, and the getter applies
        /// Round(2), which the CMFcomb product then multiplies.
        /// </summary>
        [XmlIgnore]
        public double CMF1i_Total
        {
            get { return _CMF1i_Total.Round(2); }
            private set { if (_CMF1i_Total != value) { _CMF1i_Total = value; this.OnPropertyChanged("CMF1i_Total"); } }
        }

        [XmlIgnore]
        public double CMF2i_Total
        {
            get { return _CMF2i_Total.Round(2); }
            private set { if (_CMF2i_Total != value) { _CMF2i_Total = value; this.OnPropertyChanged("CMF2i_Total"); } }
        }

        [XmlIgnore]
        public double CMF3i_Total
        {
            get { return _CMF3i_Total.Round(2); }
            private set { if (_CMF3i_Total != value) { _CMF3i_Total = value; this.OnPropertyChanged("CMF3i_Total"); } }
        }

        [XmlIgnore]
        public double CMF4i
        {
            get { return _CMF4i.Round(2); }
            private set { if (_CMF4i != value) { _CMF4i = value; this.OnPropertyChanged("CMF4i"); } }
        }

        /// <summary>
        /// Read by Calc_Npredint_Total. Since it multiplies four already-rounded factors, it is
        /// rounded twice before use.
        /// </summary>
        [XmlIgnore]
        public double CMFcomb_Total
        {
            get { return _CMFcomb_Total.Round(2); }
            private set { if (_CMFcomb_Total != value) { _CMFcomb_Total = value; this.OnPropertyChanged("CMFcomb_Total"); ; } }
        }

        [XmlIgnore]
        public double CMF1i_FI
        {
            get { return _CMF1i_FI.Round(2); }
            private set { if (_CMF1i_FI != value) { _CMF1i_FI = value; this.OnPropertyChanged("CMF1i_FI"); } }
        }

        [XmlIgnore]
        public double CMF2i_FI
        {
            get { return _CMF2i_FI.Round(2); }
            private set { if (_CMF2i_FI != value) { _CMF2i_FI = value; this.OnPropertyChanged("CMF2i_FI"); } }
        }

        [XmlIgnore]
        public double CMF3i_FI
        {
            get { return _CMF3i_FI.Round(2); }
            private set { if (_CMF3i_FI != value) { _CMF3i_FI = value; this.OnPropertyChanged("CMF3i_FI"); } }
        }

        [XmlIgnore]
        public double CMFcomb_FI
        {
            get { return _CMFcomb_FI.Round(2); }
            private set { if (_CMFcomb_FI != value) { _CMFcomb_FI = value; this.OnPropertyChanged("CMFcomb_FI"); ; } }
        }

        /// <summary>
        /// The SPF coefficient getters apply Round(3). The table values already have three
        /// decimals, so the round changes nothing for them, but -666 passes through unchanged.
        /// </summary>
        [XmlIgnore]
        public double a_Total
        {
            get { return _a_Total.Round(3); }
            private set { if (_a_Total != value) { _a_Total = value; this.OnPropertyChanged("a_Total"); } }
        }

        [XmlIgnore]
        public double b_Total
        {
            get { return _b_Total.Round(3); }
            private set { if (_b_Total != value) { _b_Total = value; this.OnPropertyChanged("b_Total"); } }
        }

        [XmlIgnore]
        public double c_Total
        {
            get { return _c_Total.Round(3); }
            private set { if (_c_Total != value) { _c_Total = value; this.OnPropertyChanged("c_Total"); } }
        }

        /// <summary>
        /// Read through Round(3) by Calc_Npredint_Total. For example, 2.4525 is used as 2.453.
        /// </summary>
        [XmlIgnore]
        public double Nspfint_Total
        {
            get { return _Nspfint_Total.Round(3); }
            private set { if (_Nspfint_Total != value) { _Nspfint_Total = value; this.OnPropertyChanged("Nspfint_Total"); ; } }
        }

        [XmlIgnore]
        public double k_Total
        {
            get { return _k_Total.Round(3); }
            private set { if (_k_Total != value) { _k_Total = value; this.OnPropertyChanged("k_Total"); } }
        }

        /// <summary>
        /// The base value for all six Total collision-type splits and the minuend of Npredint_PDO.
        /// </summary>
        [XmlIgnore]
        public double Npredint_Total
        {
            get { return _Npredint_Total.Round(3); }
            private set { if (_Npredint_Total != value) { _Npredint_Total = value; this.OnPropertyChanged("Npredint_Total"); ; } }
        }

        [XmlIgnore]
        public double a_FI
        {
            get { return _a_FI.Round(3); }
            private set { if (_a_FI != value) { _a_FI = value; this.OnPropertyChanged("a_FI"); } }
        }

        [XmlIgnore]
        public double b_FI
        {
            get { return _b_FI.Round(3); }
            private set { if (_b_FI != value) { _b_FI = value; this.OnPropertyChanged("b_FI"); } }
        }

        [XmlIgnore]
        public double c_FI
        {
            get { return _c_FI.Round(3); }
            private set { if (_c_FI != value) { _c_FI = value; this.OnPropertyChanged("c_FI"); } }
        }

        [XmlIgnore]
        public double Nspfint_FI
        {
            get { return _Nspfint_FI.Round(3); }
            private set { if (_Nspfint_FI != value) { _Nspfint_FI = value; this.OnPropertyChanged("Nspfint_FI"); ; } }
        }

        [XmlIgnore]
        public double k_FI
        {
            get { return _k_FI.Round(3); }
            private set { if (_k_FI != value) { _k_FI = value; this.OnPropertyChanged("k_FI"); } }
        }

        /// <summary>
        /// The subtrahend of Npredint_PDO and the base of the six FI splits.
        /// </summary>
        [XmlIgnore]
        public double Npredint_FI
        {
            get { return _Npredint_FI.Round(3); }
            private set { if (_Npredint_FI != value) { _Npredint_FI = value; this.OnPropertyChanged("Npredint_FI"); ; } }
        }

        #endregion

        #region Fatal and Injury (A)

        [XmlIgnore]
        public double a_FIa
        {
            get { return _a_FIa.Round(3); }
            private set { if (_a_FIa != value) { _a_FIa = value; this.OnPropertyChanged("a_FIa"); } }
        }

        [XmlIgnore]
        public double b_FIa
        {
            get { return _b_FIa.Round(3); }
            private set { if (_b_FIa != value) { _b_FIa = value; this.OnPropertyChanged("b_FIa"); } }
        }

        [XmlIgnore]
        public double c_FIa
        {
            get { return _c_FIa.Round(3); }
            private set { if (_c_FIa != value) { _c_FIa = value; this.OnPropertyChanged("c_FIa"); } }
        }

        /// <summary>
        /// Holds a value only after Calc_d_FIa has run for a Type4SG site. For other types it stays
        /// at its prior value.
        /// </summary>
        [XmlIgnore]
        public double d_FIa
        {
            get { return _d_FIa.Round(3); }
            private set { if (_d_FIa != value) { _d_FIa = value; this.OnPropertyChanged("d_FIa"); } }
        }

        [XmlIgnore]
        public double Nspfint_FIa
        {
            get { return _Nspfint_FIa.Round(3); }
            private set { if (_Nspfint_FIa != value) { _Nspfint_FIa = value; this.OnPropertyChanged("Nspfint_FIa"); ; } }
        }

        [XmlIgnore]
        public double k_FIa
        {
            get { return _k_FIa.Round(3); }
            private set { if (_k_FIa != value) { _k_FIa = value; this.OnPropertyChanged("k_FIa"); } }
        }

        [XmlIgnore]
        public double Npredint_FIa
        {
            // The base of the six FIa splits. It is not part of the PDO subtraction.
            get { return _Npredint_FIa.Round(3); }
            private set { if (_Npredint_FIa != value) { _Npredint_FIa = value; this.OnPropertyChanged("Npredint_FIa"); ; } }
        }

        #endregion

        #region Npredint_PDO
        // PDO = total - F&I
        [XmlIgnore]
        public double Npredint_PDO
        {
            // Total minus FI, read through Round(3). For example, 2.453 - 1.286 = 1.167.
            get { return _Npredint_PDO.Round(3); }
            private set { if (_Npredint_PDO != value) { _Npredint_PDO = value; this.OnPropertyChanged("Npredint_PDO"); ; } }
        }
        #endregion

        #region HO (Head-on)

        #region Total

        [XmlIgnore]
        public double PropCollisionTotal_HO
        {
            // Every proportion getter applies Round(3). The table entries already have three
            // decimals, so the values pass through as stored.
            get { return _PropCollisionTotal_HO.Round(3); }
            private set { if (_PropCollisionTotal_HO != value) { _PropCollisionTotal_HO = value; this.OnPropertyChanged("PropCollisionTotal_HO"); ; } }
        }

        [XmlIgnore]
        public double NpredintTotal_HO
        {
            get { return _NpredintTotal_HO.Round(3); }
            private set { if (_NpredintTotal_HO != value) { _NpredintTotal_HO = value; this.OnPropertyChanged("NpredintTotal_HO"); ; } }
        }
        #endregion

        #region FI

        [XmlIgnore]
        public double PropCollisionFI_HO
        {
            get { return _PropCollisionFI_HO.Round(3); }
            private set { if (_PropCollisionFI_HO != value) { _PropCollisionFI_HO = value; this.OnPropertyChanged("PropCollisionFI_HO"); ; } }
        }

        [XmlIgnore]
        public double NpredintFI_HO
        {
            get { return _NpredintFI_HO.Round(3); }
            private set { if (_NpredintFI_HO != value) { _NpredintFI_HO = value; this.OnPropertyChanged("NpredintFI_HO"); ; } }
        }
        #endregion
        #region A

        [XmlIgnore]
        public double PropCollisionFIa_HO
        {
            get { return _PropCollisionFIa_HO.Round(3); }
            private set { if (_PropCollisionFIa_HO != value) { _PropCollisionFIa_HO = value; this.OnPropertyChanged("PropCollisionFIa_HO"); ; } }
        }

        [XmlIgnore]
        public double NpredintFIa_HO
        {
            get { return _NpredintFIa_HO.Round(3); }
            private set { if (_NpredintFIa_HO != value) { _NpredintFIa_HO = value; this.OnPropertyChanged("NpredintFIa_HO"); ; } }
        }
        #endregion

        #region PDO

        [XmlIgnore]
        public double PropCollisionPDO_HO
        {
            get { return _PropCollisionPDO_HO.Round(3); }
            private set { if (_PropCollisionPDO_HO != value) { _PropCollisionPDO_HO = value; this.OnPropertyChanged("PropCollisionPDO_HO"); ; } }
        }

        [XmlIgnore]
        public double NpredintPDO_HO
        {
            get { return _NpredintPDO_HO.Round(3); }
            private set { if (_NpredintPDO_HO != value) { _NpredintPDO_HO = value; this.OnPropertyChanged("NpredintPDO_HO"); ; } }
        }
        #endregion
        #endregion

        #region SS (Same Direction Sideswipe)

        #region Total

        [XmlIgnore]
        public double PropCollisionTotal_SS
        {
            get { return _PropCollisionTotal_SS.Round(3); }
            private set { if (_PropCollisionTotal_SS != value) { _PropCollisionTotal_SS = value; this.OnPropertyChanged("PropCollisionTotal_SS"); ; } }
        }

        [XmlIgnore]
        public double NpredintTotal_SS
        {
            get { return _NpredintTotal_SS.Round(3); }
            private set { if (_NpredintTotal_SS != value) { _NpredintTotal_SS = value; this.OnPropertyChanged("NpredintTotal_SS"); ; } }
        }
        #endregion

        #region FI

        [XmlIgnore]
        public double PropCollisionFI_SS
        {
            get { return _PropCollisionFI_SS.Round(3); }
            private set { if (_PropCollisionFI_SS != value) { _PropCollisionFI_SS = value; this.OnPropertyChanged("PropCollisionFI_SS"); ; } }
        }

        [XmlIgnore]
        public double NpredintFI_SS
        {
            get { return _NpredintFI_SS.Round(3); }
            private set { if (_NpredintFI_SS != value) { _NpredintFI_SS = value; this.OnPropertyChanged("NpredintFI_SS"); ; } }
        }
        #endregion

        #region A

        [XmlIgnore]
        public double PropCollisionFIa_SS
        {
            get { return _PropCollisionFIa_SS.Round(3); }
            private set { if (_PropCollisionFIa_SS != value) { _PropCollisionFIa_SS = value; this.OnPropertyChanged("PropCollisionFIa_SS"); ; } }
        }

        [XmlIgnore]
        public double NpredintFIa_SS
        {
            get { return _NpredintFIa_SS.Round(3); }
            private set { if (_NpredintFIa_SS != value) { _NpredintFIa_SS = value; this.OnPropertyChanged("NpredintFIa_SS"); ; } }
        }
        #endregion

        #region PDO

        [XmlIgnore]
        public double PropCollisionPDO_SS
        {
            get { return _PropCollisionPDO_SS.Round(3); }
            private set { if (_PropCollisionPDO_SS != value) { _PropCollisionPDO_SS = value; this.OnPropertyChanged("PropCollisionPDO_SS"); ; } }
        }

        [XmlIgnore]
        public double NpredintPDO_SS
        {
            get { return _NpredintPDO_SS.Round(3); }
            private set { if (_NpredintPDO_SS != value) { _NpredintPDO_SS = value; this.OnPropertyChanged("NpredintPDO_SS"); ; } }
        }
        #endregion

        #endregion

        #region RE (Rear-end)

        #region Total

        [XmlIgnore]
        public double PropCollisionTotal_RE
        {
            get { return _PropCollisionTotal_RE.Round(3); }
            private set { if (_PropCollisionTotal_RE != value) { _PropCollisionTotal_RE = value; this.OnPropertyChanged("PropCollisionTotal_RE"); ; } }
        }

        [XmlIgnore]
        public double NpredintTotal_RE
        {
            get { return _NpredintTotal_RE.Round(3); }
            private set { if (_NpredintTotal_RE != value) { _NpredintTotal_RE = value; this.OnPropertyChanged("NpredintTotal_RE"); ; } }
        }
        #endregion

        #region FI

        [XmlIgnore]
        public double PropCollisionFI_RE
        {
            get { return _PropCollisionFI_RE.Round(3); }
            private set { if (_PropCollisionFI_RE != value) { _PropCollisionFI_RE = value; this.OnPropertyChanged("PropCollisionFI_RE"); ; } }
        }

        [XmlIgnore]
        public double NpredintFI_RE
        {
            get { return _NpredintFI_RE.Round(3); }
            private set { if (_NpredintFI_RE != value) { _NpredintFI_RE = value; this.OnPropertyChanged("NpredintFI_RE"); ; } }
        }
        #endregion

        #region A

        [XmlIgnore]
        public double PropCollisionFIa_RE
        {
            get { return _PropCollisionFIa_RE.Round(3); }
            private set { if (_PropCollisionFIa_RE != value) { _PropCollisionFIa_RE = value; this.OnPropertyChanged("PropCollisionFIa_RE"); ; } }
        }

        [XmlIgnore]
        public double NpredintFIa_RE
        {
            get { return _NpredintFIa_RE.Round(3); }
            private set { if (_NpredintFIa_RE != value) { _NpredintFIa_RE = value; this.OnPropertyChanged("NpredintFIa_RE"); ; } }
        }
        #endregion

        #region PDO

        [XmlIgnore]
        public double PropCollisionPDO_RE
        {
            get { return _PropCollisionPDO_RE.Round(3); }
            private set { if (_PropCollisionPDO_RE != value) { _PropCollisionPDO_RE = value; this.OnPropertyChanged("PropCollisionPDO_RE"); ; } }
        }

        [XmlIgnore]
        public double NpredintPDO_RE
        {
            get { return _NpredintPDO_RE.Round(3); }
            private set { if (_NpredintPDO_RE != value) { _NpredintPDO_RE = value; this.OnPropertyChanged("NpredintPDO_RE"); ; } }
        }
        #endregion

        #endregion

        #region A (Angle)
        #region Total

        [XmlIgnore]
        public double PropCollisionTotal_A
        {
            get { return _PropCollisionTotal_A.Round(3); }
            private set { if (_PropCollisionTotal_A != value) { _PropCollisionTotal_A = value; this.OnPropertyChanged("PropCollisionTotal_A"); ; } }
        }

        [XmlIgnore]
        public double NpredintTotal_A
        {
            get { return _NpredintTotal_A.Round(3); }
            private set { if (_NpredintTotal_A != value) { _NpredintTotal_A = value; this.OnPropertyChanged("NpredintTotal_A"); ; } }
        }
        #endregion

        #region FI

        [XmlIgnore]
        public double PropCollisionFI_A
        {
            get { return _PropCollisionFI_A.Round(3); }
            private set { if (_PropCollisionFI_A != value) { _PropCollisionFI_A = value; this.OnPropertyChanged("PropCollisionFI_A"); ; } }
        }

        [XmlIgnore]
        public double NpredintFI_A
        {
            get { return _NpredintFI_A.Round(3); }
            private set { if (_NpredintFI_A != value) { _NpredintFI_A = value; this.OnPropertyChanged("NpredintFI_A"); ; } }
        }
        #endregion
        #region A

        [XmlIgnore]
        public double PropCollisionFIa_A
        {
            get { return _PropCollisionFIa_A.Round(3); }
            private set { if (_PropCollisionFIa_A != value) { _PropCollisionFIa_A = value; this.OnPropertyChanged("PropCollisionFIa_A"); ; } }
        }

        [XmlIgnore]
        public double NpredintFIa_A
        {
            get { return _NpredintFIa_A.Round(3); }
            private set { if (_NpredintFIa_A != value) { _NpredintFIa_A = value; this.OnPropertyChanged("NpredintFIa_A"); ; } }
        }
        #endregion

        #region PDO

        [XmlIgnore]
        public double PropCollisionPDO_A
        {
            get { return _PropCollisionPDO_A.Round(3); }
            private set { if (_PropCollisionPDO_A != value) { _PropCollisionPDO_A = value; this.OnPropertyChanged("PropCollisionPDO_A"); ; } }
        }

        [XmlIgnore]
        public double NpredintPDO_A
        {
            get { return _NpredintPDO_A.Round(3); }
            private set { if (_NpredintPDO_A != value) { _NpredintPDO_A = value; this.OnPropertyChanged("NpredintPDO_A"); ; } }
        }
        #endregion
        #endregion

        #region SVC (Single Vehicle)

        #region Total

        [XmlIgnore]
        public double PropCollisionTotal_SVC
        {
            get { return _PropCollisionTotal_SVC.Round(3); }
            private set { if (_PropCollisionTotal_SVC != value) { _PropCollisionTotal_SVC = value; this.OnPropertyChanged("PropCollisionTotal_SVC"); ; } }
        }

        [XmlIgnore]
        public double NpredintTotal_SVC
        {
            get { return _NpredintTotal_SVC.Round(3); }
            private set { if (_NpredintTotal_SVC != value) { _NpredintTotal_SVC = value; this.OnPropertyChanged("NpredintTotal_SVC"); ; } }
        }
        #endregion

        #region FI

        [XmlIgnore]
        public double PropCollisionFI_SVC
        {
            get { return _PropCollisionFI_SVC.Round(3); }
            private set { if (_PropCollisionFI_SVC != value) { _PropCollisionFI_SVC = value; this.OnPropertyChanged("PropCollisionFI_SVC"); ; } }
        }

        [XmlIgnore]
        public double NpredintFI_SVC
        {
            get { return _NpredintFI_SVC.Round(3); }
            private set { if (_NpredintFI_SVC != value) { _NpredintFI_SVC = value; this.OnPropertyChanged("NpredintFI_SVC"); ; } }
        }
        #endregion
        #region A

        [XmlIgnore]
        public double PropCollisionFIa_SVC
        {
            get { return _PropCollisionFIa_SVC.Round(3); }
            private set { if (_PropCollisionFIa_SVC != value) { _PropCollisionFIa_SVC = value; this.OnPropertyChanged("PropCollisionFIa_SVC"); ; } }
        }

        [XmlIgnore]
        public double NpredintFIa_SVC
        {
            get { return _NpredintFIa_SVC.Round(3); }
            private set { if (_NpredintFIa_SVC != value) { _NpredintFIa_SVC = value; this.OnPropertyChanged("NpredintFIa_SVC"); ; } }
        }
        #endregion

        #region PDO

        [XmlIgnore]
        public double PropCollisionPDO_SVC
        {
            get { return _PropCollisionPDO_SVC.Round(3); }
            private set { if (_PropCollisionPDO_SVC != value) { _PropCollisionPDO_SVC = value; this.OnPropertyChanged("PropCollisionPDO_SVC"); ; } }
        }

        [XmlIgnore]
        public double NpredintPDO_SVC
        {
            get { return _NpredintPDO_SVC.Round(3); }
            private set { if (_NpredintPDO_SVC != value) { _NpredintPDO_SVC = value; this.OnPropertyChanged("NpredintPDO_SVC"); ; } }
        }
        #endregion
        #endregion

        #region O (Other, e.g. Parked C1a)

        #region Total
        [XmlIgnore]
        public double PropCollisionTotal_O
        {
            get { return _PropCollisionTotal_O.Round(3); }
            private set { if (_PropCollisionTotal_O != value) { _PropCollisionTotal_O = value; this.OnPropertyChanged("PropCollisionTotal_O"); ; } }
        }

        [XmlIgnore]
        public double NpredintTotal_O
        {
            get { return _NpredintTotal_O.Round(3); }
            private set { if (_NpredintTotal_O != value) { _NpredintTotal_O = value; this.OnPropertyChanged("NpredintTotal_O"); ; } }
        }
        #endregion

        #region FI

        [XmlIgnore]
        public double PropCollisionFI_O
        {
            get { return _PropCollisionFI_O.Round(3); }
            private set { if (_PropCollisionFI_O != value) { _PropCollisionFI_O = value; this.OnPropertyChanged("PropCollisionFI_O"); ; } }
        }

        [XmlIgnore]
        public double NpredintFI_O
        {
            get { return _NpredintFI_O.Round(3); }
            private set { if (_NpredintFI_O != value) { _NpredintFI_O = value; this.OnPropertyChanged("NpredintFI_O"); ; } }
        }
        #endregion

        #region A

        [XmlIgnore]
        public double PropCollisionFIa_O
        {
            get { return _PropCollisionFIa_O.Round(3); }
            private set { if (_PropCollisionFIa_O != value) { _PropCollisionFIa_O = value; this.OnPropertyChanged("PropCollisionFIa_O"); ; } }
        }

        [XmlIgnore]
        public double NpredintFIa_O
        {
            get { return _NpredintFIa_O.Round(3); }
            private set { if (_NpredintFIa_O != value) { _NpredintFIa_O = value; this.OnPropertyChanged("NpredintFIa_O"); ; } }
        }

        #endregion

        #region PDO
        [XmlIgnore]
        public double PropCollisionPDO_O
        {
            get { return _PropCollisionPDO_O.Round(3); }
            private set { if (_PropCollisionPDO_O != value) { _PropCollisionPDO_O = value; this.OnPropertyChanged("PropCollisionPDO_O"); ; } }
        }

        [XmlIgnore]
        public double NpredintPDO_O
        {
            get { return _NpredintPDO_O.Round(3); }
            private set { if (_NpredintPDO_O != value) { _NpredintPDO_O = value; this.OnPropertyChanged("NpredintPDO_O"); ; } }
        }
        #endregion

        #endregion

        #endregion

        #region Observed Values

        /// <summary>
        /// Serialized as ProtoMember 13. Calc_Observed_Total adds it to Observed_PDO to form the
        /// total.
        /// </summary>
        [ProtoMember(13, IsRequired = true)]
        public int Observed_FI
        {
            get { return _Observed_FI; }
            set
            {
                if (_Observed_FI != value)
                {
                    _Observed_FI = value;
                    this.OnPropertyChanged("Observed_FI", true);
                }
            }
        }

        [ProtoMember(14, IsRequired = true)]
        public int Observed_PDO
        {
            get { return _Observed_PDO; }
            set
            {
                if (_Observed_PDO != value)
                {
                    _Observed_PDO = value;
                    this.OnPropertyChanged("Observed_PDO", true);
                }
            }
        }

        /// <summary>
        /// Publicly settable, but Calc_Observed_Total rewrites it whenever either part passes
        /// HasValue().
        /// </summary>
        [ProtoMember(15, IsRequired = true)]
        public int Observed_Total
        {
            get { return _Observed_Total; }
            set
            {
                if (_Observed_Total != value)
                {
                    _Observed_Total = value;
                    this.OnPropertyChanged("Observed_Total", true);
                }
            }
        }

        #endregion

        #endregion

        #region Calculation Functions

        #region INTERSECTIONS SPREADSHEET

        #region CMF1i_Total

        /// <summary>
        /// Skew CMF for Total. Type3ST uses (0.016·s)/(0.98+0.16·s)+1 and Type4ST uses
        /// (0.053·s)/(1.43+0.53·s)+1. For s=10, Type3ST gives 0.16/2.58+1 ≈ 1.0620 and Type4ST
        /// gives 0.53/6.73+1 ≈ 1.0788, before Round(2).
        /// </summary>
        public void Calc_CMF1i_Total()
        {
            // When either check fails, nothing is assigned and the property keeps the value from
            // the previous Calc run.
            if (IntersectionType.HasValue && SkewAngle.HasValue())
            {
                if (IntersectionType == Ch11IntersectionTypes.Type3ST)
                {
                    CMF1i_Total = (0.016*SkewAngle)/(0.98 + 0.16*SkewAngle) + 1.0;
                }
                else if (IntersectionType == Ch11IntersectionTypes.Type4ST)
                {
                    CMF1i_Total = (0.053*SkewAngle)/(1.43 + 0.53*SkewAngle) + 1.0;
                }
                else
                {
                    // Every other type, which in these tables is Type4SG, gets a neutral factor.
                    CMF1i_Total = 1.0;
                }
            }
        }

        #endregion

        #region CMF2i_Total

        /// <summary>
        /// Left-turn-lane CMF for Total, keyed by type and lane count. Type3ST with 2 lanes is
        /// null, which Calc_CMF2i_Total turns into -666. There are no Type4SG rows, because that
        /// type is handled before the lookup.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch11IntersectionTypes, int, double?> CMF2iTable_Total = new TupleList<Ch11IntersectionTypes, int, double?>()
        {
            // Type3ST
            { Ch11IntersectionTypes.Type3ST, 1, 0.56 },
            { Ch11IntersectionTypes.Type3ST, 2, null },
            // Type4ST
            { Ch11IntersectionTypes.Type4ST, 1, 0.72 },
            { Ch11IntersectionTypes.Type4ST, 2, 0.52 }
        };

        /// <summary>
        /// Picks 1.0 for Type4SG or for a lane count of 0 or less, and otherwise takes the table
        /// entry. Type4ST with 1 lane gives 0.72, and with 2 lanes gives 0.52.
        /// </summary>
        public void Calc_CMF2i_Total()
        {
            if (IntersectionType.HasValue)
            {
                // Checked before the lane count, so Type4SG gets 1.0 whatever NLTLanes holds.
                if (IntersectionType == Ch11IntersectionTypes.Type4SG)
                {
                    CMF2i_Total = 1.0;
                }
                else if (NLTLanes.HasValue())
                {
                    if (NLTLanes > 0)
                    {
                        // A null table cell becomes -666, which then flows into the CMFcomb
                        // product if HasValue() accepts it.
                        CMF2i_Total = CMF2iTable_Total[IntersectionType.Value, NLTLanes] ?? -666d;
                    }
                    else
                    {
                        // A count of zero or less means no lanes, which gives the neutral factor
                        // 1.0.
                        CMF2i_Total = 1.0;
                    }
                }
            }
        }

        #endregion

        #region CMF3i_Total

        /// <summary>
        /// Right-turn-lane CMF for Total. Type3ST and Type4ST share 0.86 for one lane, and Type3ST
        /// with 2 lanes is null, as in the left-turn table.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch11IntersectionTypes, int, double?> CMF3iTable_Total = new TupleList<Ch11IntersectionTypes, int, double?>()
        {
            // Type3ST
            { Ch11IntersectionTypes.Type3ST, 1, 0.86 },
            { Ch11IntersectionTypes.Type3ST, 2, null },
            // Type4ST
            { Ch11IntersectionTypes.Type4ST, 1, 0.86 },
            { Ch11IntersectionTypes.Type4ST, 2, 0.74 }
        };

        /// <summary>
        /// Same branch structure as Calc_CMF2i_Total, keyed on NRTLanes. Type4ST with 2 right-turn
        /// lanes gives 0.74.
        /// </summary>
        public void Calc_CMF3i_Total()
        {
            if (IntersectionType.HasValue)
            {
                if (IntersectionType == Ch11IntersectionTypes.Type4SG)
                {
                    CMF3i_Total = 1.0;
                }
                else if (NRTLanes.HasValue())
                {
                    if (NRTLanes > 0)
                    {
                        CMF3i_Total = CMF3iTable_Total[IntersectionType.Value, NRTLanes] ?? -666d;
                    }
                    else
                    {
                        CMF3i_Total = 1.0;
                    }
                }
            }
        }

        #endregion

        #region CMF4i

        /// <summary>
        /// Lighting CMF shared by both severities: 1 - 0.38·pni when lighting is present on a
        /// non-Type4SG site, otherwise 1.0. For Type3ST, pni 0.276 gives 1 - 0.10488 = 0.89512,
        /// which is 0.90 after Round(2).
        /// </summary>
        public void Calc_CMF4i()
        {
            // With no type set, CMF4i is left untouched, so its prior value, 0 on a fresh object,
            // is what the CMFcomb checks see.
            if (IntersectionType.HasValue)
            {
                if (LightingPresent && (IntersectionType.Value != Ch11IntersectionTypes.Type4SG))
                    CMF4i = 1.0 - 0.38*pni;
                else
                    CMF4i = 1.0;
            }
        }

        #endregion

        #region CMFcomb_Total

        /// <summary>
        /// Product of the four factors, assigned only when all pass HasValue(). For Type3ST with
        /// skew 10, one left lane, no right lane and lighting: 1.06 × 0.56 × 1.0 × 0.90 ≈ 0.534,
        /// which is 0.53 after Round(2).
        /// </summary>
        public void Calc_CMFcomb_Total()
        {
            if (CMF1i_Total.HasValue() && CMF2i_Total.HasValue() && CMF3i_Total.HasValue() && CMF4i.HasValue())
                CMFcomb_Total = CMF1i_Total*CMF2i_Total*CMF3i_Total*CMF4i;
        }

        #endregion

        #region CMF1i_FI

        /// <summary>
        /// Skew CMF for FI, using its own constants. For s=10, Type3ST gives 0.17/2.22+1 ≈ 1.0766
        /// and Type4ST gives 0.48/5.52+1 ≈ 1.0870, before Round(2).
        /// </summary>
        public void Calc_CMF1i_FI()
        {
            if (IntersectionType.HasValue && SkewAngle.HasValue())
            {
                if (IntersectionType == Ch11IntersectionTypes.Type3ST)
                {
                    CMF1i_FI = (0.017*SkewAngle)/(0.52 + 0.17*SkewAngle) + 1.0;
                }
                else if (IntersectionType == Ch11IntersectionTypes.Type4ST)
                {
                    CMF1i_FI = (0.048*SkewAngle)/(0.72 + 0.48*SkewAngle) + 1.0;
                }
                else
                {
                    CMF1i_FI = 1.0;
                }
            }
        }
        #endregion

        #region CMF2i_FI

        /// <summary>
        /// FI counterpart of CMF2iTable_Total, with the same shape, including the null cell for
        /// Type3ST with 2 lanes.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch11IntersectionTypes, int, double?> CMF2iTable_FI = new TupleList<Ch11IntersectionTypes, int, double?>()
        {
            // Type3ST
            { Ch11IntersectionTypes.Type3ST, 1, 0.45 },
            { Ch11IntersectionTypes.Type3ST, 2, null },
            // Type4ST
            { Ch11IntersectionTypes.Type4ST, 1, 0.65 },
            { Ch11IntersectionTypes.Type4ST, 2, 0.42 }
        };

        /// <summary>
        /// Same selection rules as Calc_CMF2i_Total, reading CMF2iTable_FI. Type4ST with 1 lane
        /// gives 0.65.
        /// </summary>
        public void Calc_CMF2i_FI()
        {
            if (IntersectionType.HasValue)
            {
                if (IntersectionType == Ch11IntersectionTypes.Type4SG)
                {
                    CMF2i_FI = 1.0;
                }
                else if (NLTLanes.HasValue())
                {
                    if (NLTLanes > 0)
                    {
                        CMF2i_FI = CMF2iTable_FI[IntersectionType.Value, NLTLanes] ?? -666d;
                    }
                    else
                    {
                        CMF2i_FI = 1.0;
                    }
                }
            }
        }
        #endregion

        #region CMF3i_FI

        /// <summary>
        /// FI right-turn factors. Both unsignalized types share 0.77 for one lane.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch11IntersectionTypes, int, double?> CMF3iTable_FI = new TupleList<Ch11IntersectionTypes, int, double?>()
        {
            // Type3ST
            { Ch11IntersectionTypes.Type3ST, 1, 0.77 },
            { Ch11IntersectionTypes.Type3ST, 2, null },
            // Type4ST
            { Ch11IntersectionTypes.Type4ST, 1, 0.77 },
            { Ch11IntersectionTypes.Type4ST, 2, 0.59 }
        };

        /// <summary>
        /// Same selection rules as Calc_CMF3i_Total, reading CMF3iTable_FI.
        /// </summary>
        public void Calc_CMF3i_FI()
        {
            if (IntersectionType.HasValue)
            {
                if (IntersectionType == Ch11IntersectionTypes.Type4SG)
                {
                    CMF3i_FI = 1.0;
                }
                else if (NRTLanes.HasValue())
                {
                    if (NRTLanes > 0)
                    {
                        CMF3i_FI = CMF3iTable_FI[IntersectionType.Value, NRTLanes] ?? -666d;
                    }
                    else
                    {
                        CMF3i_FI = 1.0;
                    }
                }
            }
        }
        #endregion

        #region CMFcomb_FI

        /// <summary>
        /// Reuses CMF4i from the Total side, since lighting has only one factor. Calc_Npredint_FIa
        /// also reads this product.
        /// </summary>
        public void Calc_CMFcomb_FI()
        {
            if (CMF1i_FI.HasValue() && CMF2i_FI.HasValue() && CMF3i_FI.HasValue() && CMF4i.HasValue())
                CMFcomb_FI = CMF1i_FI*CMF2i_FI*CMF3i_FI*CMF4i;
        }

        #endregion

        #region a_Total

        /// <summary>
        /// SPF coefficients a, b, c and the k value for Total, per type. The 'd' row for Type4SG is
        /// null and is never read from this table; only SPF_FIaTable supplies d.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch11IntersectionTypes, char, double?> SPF_TotalTable = new TupleList<Ch11IntersectionTypes, char, double?>()
        {
            // Type3ST
            { Ch11IntersectionTypes.Type3ST, 'a', -12.526 },
            { Ch11IntersectionTypes.Type3ST, 'b', 1.204 },
            { Ch11IntersectionTypes.Type3ST, 'c', 0.236 },
            { Ch11IntersectionTypes.Type3ST, 'k', 0.46 },
            // Type4ST
            { Ch11IntersectionTypes.Type4ST, 'a', -10.008 },
            { Ch11IntersectionTypes.Type4ST, 'b', 0.848 },
            { Ch11IntersectionTypes.Type4ST, 'c', 0.448 },
            { Ch11IntersectionTypes.Type4ST, 'k', 0.494 },
            { Ch11IntersectionTypes.Type4SG, 'a', -7.182}, 
            { Ch11IntersectionTypes.Type4SG, 'b', 0.722},
            { Ch11IntersectionTypes.Type4SG, 'c', 0.337  },
            { Ch11IntersectionTypes.Type4SG, 'd', null },
            { Ch11IntersectionTypes.Type4SG, 'k', 0.277}
        };

        // Total Collisions:
        public void Calc_a_Total()
        {
            if (IntersectionType.HasValue)
            {
                // A null cell becomes -666. Every Type has all of a, b, c and k filled here, so
                // that fallback is not reached for the three listed types.
                a_Total = SPF_TotalTable[IntersectionType.Value, 'a'] ?? -666d;
            }
        }
        #endregion

        #region b_Total

        // Total Collisions:
        public void Calc_b_Total()
        {
            if (IntersectionType.HasValue)
            {
                // Supplies the exponent on AADTmajor in Calc_Nspfint_Total.
                b_Total = SPF_TotalTable[IntersectionType.Value, 'b'] ?? -666d;
            }
        }
        #endregion

        // Total Collisions:
        #region c_Total

        public void Calc_c_Total()
        {
            if (IntersectionType.HasValue)
            {
                // Supplies the exponent on AADTminor in Calc_Nspfint_Total.
                c_Total = SPF_TotalTable[IntersectionType.Value, 'c'] ?? -666d;
            }
        }
        #endregion

        #region Nspfint_Total

        /// <summary>
        /// Nspfint = exp(a + b·ln(AADTmajor) + c·ln(AADTminor)). For Type4ST with 10000 and 1000:
        /// -10.008 + 0.848·9.2103 + 0.448·6.9078 ≈ 0.8971, and exp gives ≈ 2.4525.
        /// </summary>
        public void Calc_Nspfint_Total()
        {
            if (a_Total.HasValue() && b_Total.HasValue() && AADTmajor.HasValue() && c_Total.HasValue() && AADTminor.HasValue())
                Nspfint_Total = Math.Exp(a_Total + b_Total*Math.Log(AADTmajor) + c_Total*Math.Log(AADTminor));
        }

        #endregion

        #region k_Total

        /// <summary>
        /// Only k_Total is handed out through Get_k.
        /// </summary>
        public void Calc_k_Total()
        {
            if (IntersectionType.HasValue)
            {
                k_Total = SPF_TotalTable[IntersectionType.Value, 'k'] ?? -666d;
            }
        }

        #endregion

        #region Npredint_Total

        /// <summary>
        /// For example, 2.453 × 1.00 × 1.00 = 2.453. Any input failing HasValue() leaves the
        /// previous prediction in place.
        /// </summary>
        public void Calc_Npredint_Total()
        {
            if (Nspfint_Total.HasValue() && CMFcomb_Total.HasValue() && Ci.HasValue())
            {
                Npredint_Total = Nspfint_Total*CMFcomb_Total*Ci;
            }
        }

        #endregion

        #region a_FI

        /// <summary>
        /// FI coefficients per type. The layout matches SPF_TotalTable, with the same unused null
        /// 'd' row for Type4SG.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch11IntersectionTypes, char, double?> SPF_FITable = new TupleList<Ch11IntersectionTypes, char, double?>()
        {
            // Type3ST
            { Ch11IntersectionTypes.Type3ST, 'a', -12.664 },
            { Ch11IntersectionTypes.Type3ST, 'b', 1.107 },
            { Ch11IntersectionTypes.Type3ST, 'c', 0.272 },
            { Ch11IntersectionTypes.Type3ST, 'k', 0.569 },
            // Type4ST
            { Ch11IntersectionTypes.Type4ST, 'a', -11.554 },
            { Ch11IntersectionTypes.Type4ST, 'b', 0.888 },
            { Ch11IntersectionTypes.Type4ST, 'c', 0.525 },
            { Ch11IntersectionTypes.Type4ST, 'k', 0.742 },
            { Ch11IntersectionTypes.Type4SG, 'a', -6.393}, 
            { Ch11IntersectionTypes.Type4SG, 'b', 0.638},
            { Ch11IntersectionTypes.Type4SG, 'c', 0.232},
            { Ch11IntersectionTypes.Type4SG, 'd', null },
            { Ch11IntersectionTypes.Type4SG, 'k', 0.218}
        };

        public void Calc_a_FI()
        {
            if (IntersectionType.HasValue)
            {
                // Only the 'a' intercept for FI.
                a_FI = SPF_FITable[IntersectionType.Value, 'a'] ?? -666d;
            }
        }
        #endregion

        #region b_FI

        public void Calc_b_FI()
        {
            if (IntersectionType.HasValue)
            {
                b_FI = SPF_FITable[IntersectionType.Value, 'b'] ?? -666d;
            }
        }
        #endregion

        #region c_FI

        public void Calc_c_FI()
        {
            if (IntersectionType.HasValue)
            {
                c_FI = SPF_FITable[IntersectionType.Value, 'c'] ?? -666d;
            }
        }
        #endregion

        #region Nspfint_FI

        /// <summary>
        /// Same formula as the Total side with FI coefficients. For Type4ST at 10000/1000: -11.554
        /// + 0.888·9.2103 + 0.525·6.9078 ≈ 0.2513, and exp gives ≈ 1.2857, which is 1.286 after
        /// Round(3).
        /// </summary>
        public void Calc_Nspfint_FI()
        {
            if (a_FI.HasValue() && b_FI.HasValue() && AADTmajor.HasValue() && c_FI.HasValue() && AADTminor.HasValue())
                Nspfint_FI = Math.Exp(a_FI + b_FI*Math.Log(AADTmajor) + c_FI*Math.Log(AADTminor));
        }
        #endregion

        #region k_FI

        public void Calc_k_FI()
        {
            if (IntersectionType.HasValue)
            {
                k_FI = SPF_FITable[IntersectionType.Value, 'k'] ?? -666d;
            }
        }
        #endregion

        #region Npredint_FI

        /// <summary>
        /// Uses CMFcomb_FI, so the FI skew and lane factors apply here, not the Total ones.
        /// </summary>
        public void Calc_Npredint_FI()
        {
            if (Nspfint_FI.HasValue() && CMFcomb_FI.HasValue() && Ci.HasValue())
            {
                Npredint_FI = Nspfint_FI*CMFcomb_FI*Ci;
            }
        }
        #endregion

        #region FILE: HSM Intersection SPF and CMF Calculations Tables (2012-01-24).xlsx, Worksheet: Intersections

        #region a_FIa

        /// <summary>
        /// FIa coefficients. Type4SG leaves b and c null and instead fills d (1.279), which
        /// Calc_Nspfint_FIa applies to the log of the combined AADT.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch11IntersectionTypes, char, double?> SPF_FIaTable = new TupleList<Ch11IntersectionTypes, char, double?>()
        {
            // Type3ST
            { Ch11IntersectionTypes.Type3ST, 'a', -11.989 },
            { Ch11IntersectionTypes.Type3ST, 'b', 1.013 },
            { Ch11IntersectionTypes.Type3ST, 'c', 0.228 },
            { Ch11IntersectionTypes.Type3ST, 'k', 0.566 },
            // Type4ST
            { Ch11IntersectionTypes.Type4ST, 'a', -10.734 },
            { Ch11IntersectionTypes.Type4ST, 'b', 0.828 },
            { Ch11IntersectionTypes.Type4ST, 'c', 0.412 },
            { Ch11IntersectionTypes.Type4ST, 'k', 0.655 },
            { Ch11IntersectionTypes.Type4SG, 'a', -12.011}, 
            { Ch11IntersectionTypes.Type4SG, 'b', null},
            { Ch11IntersectionTypes.Type4SG, 'c', null},
            { Ch11IntersectionTypes.Type4SG, 'd', 1.279 },
            { Ch11IntersectionTypes.Type4SG, 'k', 0.655}
        };

        public void Calc_a_FIa()
        {
            if (IntersectionType.HasValue)
            {
                a_FIa = SPF_FIaTable[IntersectionType.Value, 'a'] ?? -666d;
            }
        }
        #endregion

        #region b_FIa

        public void Calc_b_FIa()
        {
            if (IntersectionType.HasValue)
            {
                // For Type4SG this stores -666, which is never used there because that type takes
                // the d-based formula.
                b_FIa = SPF_FIaTable[IntersectionType.Value, 'b'] ?? -666d;
            }
        }
        #endregion

        #region c_FIa

        public void Calc_c_FIa()
        {
            if (IntersectionType.HasValue)
            {
                c_FIa = SPF_FIaTable[IntersectionType.Value, 'c'] ?? -666d;
            }
        }
        #endregion

        #region d_FIa

        /// <summary>
        /// Runs only for Type4SG. Other types never write d_FIa.
        /// </summary>
        public void Calc_d_FIa()
        {
            if (IntersectionType.HasValue && (IntersectionType.Value == Ch11IntersectionTypes.Type4SG))
            {
                d_FIa = SPF_FIaTable[IntersectionType.Value, 'd'] ?? -666d;
            }
        }

        #endregion

        #region Nspfint_FIa

        /// <summary>
        /// Type4SG uses exp(a + d·ln(major+minor)); for 10000 and 1000, -12.011 + 1.279·9.3057 ≈
        /// -0.1090, which gives ≈ 0.8967. Other types use the three-coefficient form. For Type4ST
        /// at 10000/1000, -10.734 + 0.828·9.2103 + 0.412·6.9078 ≈ -0.2619, which gives ≈ 0.7696.
        /// </summary>
        public void Calc_Nspfint_FIa()
        {
            if (IntersectionType.HasValue && (IntersectionType.Value == Ch11IntersectionTypes.Type4SG))
            {
                if (a_FIa.HasValue() && AADTmajor.HasValue() && d_FIa.HasValue() && AADTminor.HasValue())
                    Nspfint_FIa = Math.Exp(a_FIa + d_FIa*Math.Log(AADTmajor + AADTminor));
            }
            else if (a_FIa.HasValue() && b_FIa.HasValue() && AADTmajor.HasValue() && c_FIa.HasValue() && AADTminor.HasValue())
                Nspfint_FIa = Math.Exp(a_FIa + b_FIa*Math.Log(AADTmajor) + c_FIa*Math.Log(AADTminor));
        }
        #endregion

        #region k_FIa

        public void Calc_k_FIa()
        {
            if (IntersectionType.HasValue)
            {
                k_FIa = SPF_FIaTable[IntersectionType.Value, 'k'] ?? -666d;
            }
        }
        #endregion

        #region Npredint_FIa

        /// <summary>
        /// No FIa CMF exists, so this borrows CMFcomb_FI along with Ci.
        /// </summary>
        public void Calc_Npredint_FIa()
        {
            if (Nspfint_FIa.HasValue() && CMFcomb_FI.HasValue() && Ci.HasValue())
            {
                Npredint_FIa = Nspfint_FIa*CMFcomb_FI*Ci;
            }
        }
        #endregion

        #region Npredint_PDO

        /// <summary>
        /// Must run after both Npredint_Total and Npredint_FI. With 2.453 and 1.286 this gives
        /// 1.167. A negative result is possible if FI exceeds Total.
        /// </summary>
        public void Calc_Npredint_PDO()
        {
            if (Npredint_Total.HasValue() && Npredint_FI.HasValue())
            {
                Npredint_PDO = Npredint_Total - Npredint_FI;
            }
        }
        #endregion

        #endregion

        // HO (Head-on)
        #region PropCollisionTotal_HO

        [XmlIgnore]
        public TupleList<Ch11IntersectionTypes, string, double> TotalTable = new TupleList<Ch11IntersectionTypes, string, double>()
        {
            // Type3ST
            { Ch11IntersectionTypes.Type3ST, "HO", .029 },
            { Ch11IntersectionTypes.Type3ST, "SS", .133 },
            { Ch11IntersectionTypes.Type3ST, "RE", .289 },
            { Ch11IntersectionTypes.Type3ST, "A", .263 },
            { Ch11IntersectionTypes.Type3ST, "SVC", .234 },
            { Ch11IntersectionTypes.Type3ST, "O", .052 },
            // Type4ST
            { Ch11IntersectionTypes.Type4ST, "HO", .016 },
            { Ch11IntersectionTypes.Type4ST, "SS", .107 },
            { Ch11IntersectionTypes.Type4ST, "RE", .228 },
            { Ch11IntersectionTypes.Type4ST, "A", .395 },
            { Ch11IntersectionTypes.Type4ST, "SVC", .202 },
            { Ch11IntersectionTypes.Type4ST, "O", .051 },
            { Ch11IntersectionTypes.Type4SG, "HO", .054}, 
            { Ch11IntersectionTypes.Type4SG, "SS", .106},
            { Ch11IntersectionTypes.Type4SG, "RE", .492},
            { Ch11IntersectionTypes.Type4SG, "A", .256 },
            { Ch11IntersectionTypes.Type4SG, "SVC", .062},
            {Ch11IntersectionTypes.Type4SG, "O", .030}
        };

        // Total Collisions:
        public void Calc_PropCollisionTotal_HO()
        {
            // TotalTable holds one proportion per collision type and intersection type, for
            // example 0.016 of HO for Type4ST. Its values are non-nullable doubles, so no ??
            // fallback is needed.
            if (IntersectionType.HasValue)
            {
                PropCollisionTotal_HO = TotalTable[IntersectionType.Value, "HO"];
            }
        }
        #endregion

        #region NpredintTotal_HO

        // Total Collisions:
        public void Calc_NpredintTotal_HO()
        {
            // Type4ST at 10000/1000: 0.016 × 2.453 ≈ 0.039.
            if (PropCollisionTotal_HO.HasValue() && Npredint_Total.HasValue())
                NpredintTotal_HO = PropCollisionTotal_HO*Npredint_Total;
        }
        #endregion

        // FI
        #region PropCollisionFI_HO

        [XmlIgnore]
        public TupleList<Ch11IntersectionTypes, string, double> FITable = new TupleList<Ch11IntersectionTypes, string, double>()
        {
            // Type3ST
            { Ch11IntersectionTypes.Type3ST, "HO", 0.043 },
            { Ch11IntersectionTypes.Type3ST, "SS", 0.058 },
            { Ch11IntersectionTypes.Type3ST, "RE", 0.247 },
            { Ch11IntersectionTypes.Type3ST, "A", 0.369 },
            { Ch11IntersectionTypes.Type3ST, "SVC", 0.219 },
            { Ch11IntersectionTypes.Type3ST, "O", 0.064 },
            // Type4ST
            { Ch11IntersectionTypes.Type4ST, "HO", 0.018 },
            { Ch11IntersectionTypes.Type4ST, "SS", 0.042 },
            { Ch11IntersectionTypes.Type4ST, "RE", 0.213 },
            { Ch11IntersectionTypes.Type4ST, "A", 0.534 },
            { Ch11IntersectionTypes.Type4ST, "SVC", 0.148 },
            { Ch11IntersectionTypes.Type4ST, "O", 0.046 },
            { Ch11IntersectionTypes.Type4SG, "HO", 0.083},
            { Ch11IntersectionTypes.Type4SG, "SS", 0.047},
            { Ch11IntersectionTypes.Type4SG, "RE", 0.472},
            { Ch11IntersectionTypes.Type4SG, "A", 0.315},
            { Ch11IntersectionTypes.Type4SG, "SVC", 0.041},
            {Ch11IntersectionTypes.Type4SG, "O", 0.041}
        };

        /// <summary>
        /// FITable gives the FI share of each collision type, for example 0.018 of HO for Type4ST.
        /// </summary>
        public void Calc_PropCollisionFI_HO()
        {
            if (IntersectionType.HasValue)
            {
                PropCollisionFI_HO = FITable[IntersectionType.Value, "HO"];
            }
        }

        #endregion

        #region NpredintFI_HO

        public void Calc_NpredintFI_HO()
        {
            // Type4ST at 10000/1000: 0.018 × 1.286 ≈ 0.023.
            if (PropCollisionFI_HO.HasValue() && Npredint_FI.HasValue())
                NpredintFI_HO = PropCollisionFI_HO*Npredint_FI;
        }
        #endregion
        // A
        #region PropCollisionFIa_HO

        [XmlIgnore]
        public TupleList<Ch11IntersectionTypes, string, double> FIaTable = new TupleList<Ch11IntersectionTypes, string, double>()
        {
            // Type3ST
            { Ch11IntersectionTypes.Type3ST, "HO", 0.052 },
            { Ch11IntersectionTypes.Type3ST, "SS", 0.057 },
            { Ch11IntersectionTypes.Type3ST, "RE", 0.142 },
            { Ch11IntersectionTypes.Type3ST, "A", 0.381 },
            { Ch11IntersectionTypes.Type3ST, "SVC", 0.284 },
            { Ch11IntersectionTypes.Type3ST, "O", 0.084 },
            // Type4ST
            { Ch11IntersectionTypes.Type4ST, "HO", 0.023 },
            { Ch11IntersectionTypes.Type4ST, "SS", 0.040 },
            { Ch11IntersectionTypes.Type4ST, "RE", 0.108 },
            { Ch11IntersectionTypes.Type4ST, "A", 0.571 },
            { Ch11IntersectionTypes.Type4ST, "SVC", 0.199 },
            { Ch11IntersectionTypes.Type4ST, "O", 0.059 },
            { Ch11IntersectionTypes.Type4SG, "HO", 0.093},
            { Ch11IntersectionTypes.Type4SG, "SS", 0.039},
            { Ch11IntersectionTypes.Type4SG, "RE", 0.314},
            { Ch11IntersectionTypes.Type4SG, "A", 0.407},
            { Ch11IntersectionTypes.Type4SG, "SVC", 0.078},
            {Ch11IntersectionTypes.Type4SG, "O", 0.069}
        };

        /// <summary>
        /// FIaTable gives the FIa shares, for example 0.093 of HO for Type4SG.
        /// </summary>
        public void Calc_PropCollisionFIa_HO()
        {
            if (IntersectionType.HasValue)
            {
                PropCollisionFIa_HO = FIaTable[IntersectionType.Value, "HO"];
            }
        }
        #endregion

        #region NpredintFIa_HO

        public void Calc_NpredintFIa_HO()
        {
            // Type4SG at 10000/1000: 0.093 × about 0.897 ≈ 0.083 before Round(3).
            if (PropCollisionFIa_HO.HasValue() && Npredint_FIa.HasValue())
                NpredintFIa_HO = PropCollisionFIa_HO*Npredint_FIa;
        }
        #endregion
        // PDO
        #region PropCollisionPDO_HO

        [XmlIgnore]
        public TupleList<Ch11IntersectionTypes, string, double> PDOTable = new TupleList<Ch11IntersectionTypes, string, double>()
        {
            // Type3ST
            { Ch11IntersectionTypes.Type3ST, "HO", .020 },
            { Ch11IntersectionTypes.Type3ST, "SS", .179 },
            { Ch11IntersectionTypes.Type3ST, "RE", .315 },
            { Ch11IntersectionTypes.Type3ST, "A", .198 },
            { Ch11IntersectionTypes.Type3ST, "SVC", .244 },
            { Ch11IntersectionTypes.Type3ST, "O", .044 },
            // Type4ST
            { Ch11IntersectionTypes.Type4ST, "HO", .015 },
            { Ch11IntersectionTypes.Type4ST, "SS", .156 },
            { Ch11IntersectionTypes.Type4ST, "RE", .240 },
            { Ch11IntersectionTypes.Type4ST, "A", .292 },
            { Ch11IntersectionTypes.Type4ST, "SVC", .243 },
            { Ch11IntersectionTypes.Type4ST, "O", .055 },
            { Ch11IntersectionTypes.Type4SG, "HO", .034},
            { Ch11IntersectionTypes.Type4SG, "SS", .147},
            { Ch11IntersectionTypes.Type4SG, "RE", .505},
            { Ch11IntersectionTypes.Type4SG, "A", .215},
            { Ch11IntersectionTypes.Type4SG, "SVC", .077},
            {Ch11IntersectionTypes.Type4SG, "O", .023}
        };

        /// <summary>
        /// PDOTable gives the PDO shares. These multiply Npredint_PDO, the subtraction result, not
        /// an SPF value.
        /// </summary>
        public void Calc_PropCollisionPDO_HO()
        {
            if (IntersectionType.HasValue)
            {
                PropCollisionPDO_HO = PDOTable[IntersectionType.Value, "HO"];
            }
        }
        #endregion

        #region NpredintPDO_HO

        public void Calc_NpredintPDO_HO()
        {
            // Type4ST at 10000/1000: 0.015 × 1.167 ≈ 0.0175.
            if (PropCollisionPDO_HO.HasValue() && Npredint_PDO.HasValue())
                NpredintPDO_HO = PropCollisionPDO_HO*Npredint_PDO;
        }
        #endregion
        // SS (Same Direction Sideswipe)
        #region PropCollisionTotal_SS

        // Total Collisions:
        public void Calc_PropCollisionTotal_SS()
        {
            if (IntersectionType.HasValue)
            {
                // "SS" row of TotalTable, for example 0.133 for Type3ST.
                PropCollisionTotal_SS = TotalTable[IntersectionType.Value, "SS"];
            }
        }
        #endregion

        #region NpredintTotal_SS

        // Total Collisions:
        public void Calc_NpredintTotal_SS()
        {
            // Same product pattern as HO. Type4ST gives 0.107 × 2.453 ≈ 0.262.
            if (PropCollisionTotal_SS.HasValue() && Npredint_Total.HasValue())
                NpredintTotal_SS = PropCollisionTotal_SS*Npredint_Total;
        }
        #endregion
        // FI
        #region PropCollisionFI_SS

        public void Calc_PropCollisionFI_SS()
        {
            if (IntersectionType.HasValue)
            {
                PropCollisionFI_SS = FITable[IntersectionType.Value, "SS"];
            }
        }

        #endregion

        #region NpredintFI_SS

        public void Calc_NpredintFI_SS()
        {
            if (PropCollisionFI_SS.HasValue() && Npredint_FI.HasValue())
                NpredintFI_SS = PropCollisionFI_SS*Npredint_FI;
        }
        #endregion
        // A
        #region PropCollisionFIa_SS

        public void Calc_PropCollisionFIa_SS()
        {
            if (IntersectionType.HasValue)
            {
                PropCollisionFIa_SS = FIaTable[IntersectionType.Value, "SS"];
            }
        }
        #endregion

        #region NpredintFIa_SS

        public void Calc_NpredintFIa_SS()
        {
            if (PropCollisionFIa_SS.HasValue() && Npredint_FIa.HasValue())
                NpredintFIa_SS = PropCollisionFIa_SS*Npredint_FIa;
        }
        #endregion
        // PDO
        #region PropCollisionPDO_SS

        public void Calc_PropCollisionPDO_SS()
        {
            if (IntersectionType.HasValue)
            {
                PropCollisionPDO_SS = PDOTable[IntersectionType.Value, "SS"];
            }
        }
        #endregion

        #region NpredintPDO_SS

        public void Calc_NpredintPDO_SS()
        {
            if (PropCollisionPDO_SS.HasValue() && Npredint_PDO.HasValue())
                NpredintPDO_SS = PropCollisionPDO_SS*Npredint_PDO;
        }
        #endregion
        // RE (Rear-end)
        #region PropCollisionTotal_RE

        // Total Collisions:
        public void Calc_PropCollisionTotal_RE()
        {
            if (IntersectionType.HasValue)
            {
                // Rear-end row of TotalTable. It is the largest share for Type4SG, at 0.492.
                PropCollisionTotal_RE = TotalTable[IntersectionType.Value, "RE"];
            }
        }
        #endregion

        #region NpredintTotal_RE

        // Total Collisions:
        public void Calc_NpredintTotal_RE()
        {
            if (PropCollisionTotal_RE.HasValue() && Npredint_Total.HasValue())
                NpredintTotal_RE = PropCollisionTotal_RE*Npredint_Total;
        }
        #endregion
        // FI
        #region PropCollisionFI_RE

        public void Calc_PropCollisionFI_RE()
        {
            if (IntersectionType.HasValue)
            {
                PropCollisionFI_RE = FITable[IntersectionType.Value, "RE"];
            }
        }
        #endregion

        #region NpredintFI_RE

        public void Calc_NpredintFI_RE()
        {
            if (PropCollisionFI_RE.HasValue() && Npredint_FI.HasValue())
                NpredintFI_RE = PropCollisionFI_RE*Npredint_FI;
        }
        #endregion
        // A
        #region PropCollisionFIa_RE

        public void Calc_PropCollisionFIa_RE()
        {
            if (IntersectionType.HasValue)
            {
                PropCollisionFIa_RE = FIaTable[IntersectionType.Value, "RE"];
            }
        }
        #endregion

        #region NpredintFIa_RE

        public void Calc_NpredintFIa_RE()
        {
            if (PropCollisionFIa_RE.HasValue() && Npredint_FIa.HasValue())
                NpredintFIa_RE = PropCollisionFIa_RE*Npredint_FIa;
        }
        #endregion
        // PDO
        #region PropCollisionPDO_RE

        public void Calc_PropCollisionPDO_RE()
        {
            if (IntersectionType.HasValue)
            {
                PropCollisionPDO_RE = PDOTable[IntersectionType.Value, "RE"];
            }
        }
        #endregion

        #region NpredintPDO_RE

        public void Calc_NpredintPDO_RE()
        {
            if (PropCollisionPDO_RE.HasValue() && Npredint_PDO.HasValue())
                NpredintPDO_RE = PropCollisionPDO_RE*Npredint_PDO;
        }
        #endregion
        // A (Angle)
        #region PropCollisionTotal_A

        // Total Collisions:
        public void Calc_PropCollisionTotal_A()
        {
            if (IntersectionType.HasValue)
            {
                // Angle row of TotalTable. Type4ST has 0.395.
                PropCollisionTotal_A = TotalTable[IntersectionType.Value, "A"];
            }
        }
        #endregion

        #region NpredintTotal_A

        // Total Collisions:
        public void Calc_NpredintTotal_A()
        {
            // Type4ST at 10000/1000: 0.395 × 2.453 ≈ 0.969.
            if (PropCollisionTotal_A.HasValue() && Npredint_Total.HasValue())
                NpredintTotal_A = PropCollisionTotal_A*Npredint_Total;
        }
        #endregion
        // FI
        #region PropCollisionFI_A

        public void Calc_PropCollisionFI_A()
        {
            if (IntersectionType.HasValue)
            {
                PropCollisionFI_A = FITable[IntersectionType.Value, "A"];
            }
        }
        #endregion

        #region NpredintFI_A

        public void Calc_NpredintFI_A()
        {
            if (PropCollisionFI_A.HasValue() && Npredint_FI.HasValue())
                NpredintFI_A = PropCollisionFI_A*Npredint_FI;
        }
        #endregion
        // A
        #region PropCollisionFIa_A

        public void Calc_PropCollisionFIa_A()
        {
            if (IntersectionType.HasValue)
            {
                PropCollisionFIa_A = FIaTable[IntersectionType.Value, "A"];
            }
        }
        #endregion

        #region NpredintFIa_A

        public void Calc_NpredintFIa_A()
        {
            if (PropCollisionFIa_A.HasValue() && Npredint_FIa.HasValue())
                NpredintFIa_A = PropCollisionFIa_A*Npredint_FIa;
        }
        #endregion
        // PDO
        #region PropCollisionPDO_A

        public void Calc_PropCollisionPDO_A()
        {
            if (IntersectionType.HasValue)
            {
                PropCollisionPDO_A = PDOTable[IntersectionType.Value, "A"];
            }
        }
        #endregion

        #region NpredintPDO_A

        public void Calc_NpredintPDO_A()
        {
            if (PropCollisionPDO_A.HasValue() && Npredint_PDO.HasValue())
                NpredintPDO_A = PropCollisionPDO_A*Npredint_PDO;
        }
        #endregion
        // SVC (Single Vehicle Crashes)
        #region PropCollisionTotal_SVC

        // Total Collisions:
        public void Calc_PropCollisionTotal_SVC()
        {
            if (IntersectionType.HasValue)
            {
                // SVC row of TotalTable, for example 0.234 for Type3ST.
                PropCollisionTotal_SVC = TotalTable[IntersectionType.Value, "SVC"];
            }
        }
        #endregion

        #region NpredintTotal_SVC

        // Total Collisions:
        public void Calc_NpredintTotal_SVC()
        {
            if (PropCollisionTotal_SVC.HasValue() && Npredint_Total.HasValue())
                NpredintTotal_SVC = PropCollisionTotal_SVC*Npredint_Total;
        }
        #endregion
        // FI
        #region PropCollisionFI_SVC

        public void Calc_PropCollisionFI_SVC()
        {
            if (IntersectionType.HasValue)
            {
                PropCollisionFI_SVC = FITable[IntersectionType.Value, "SVC"];
            }
        }
        #endregion

        #region NpredintFI_SVC

        public void Calc_NpredintFI_SVC()
        {
            if (PropCollisionFI_SVC.HasValue() && Npredint_FI.HasValue())
                NpredintFI_SVC = PropCollisionFI_SVC*Npredint_FI;
        }
        #endregion
        // A
        #region PropCollisionFIa_SVC

        public void Calc_PropCollisionFIa_SVC()
        {
            if (IntersectionType.HasValue)
            {
                PropCollisionFIa_SVC = FIaTable[IntersectionType.Value, "SVC"];
            }
        }
        #endregion

        #region NpredintFIa_SVC

        public void Calc_NpredintFIa_SVC()
        {
            if (PropCollisionFIa_SVC.HasValue() && Npredint_FIa.HasValue())
                NpredintFIa_SVC = PropCollisionFIa_SVC*Npredint_FIa;
        }
        #endregion
        // PDO
        #region PropCollisionPDO_SVC

        public void Calc_PropCollisionPDO_SVC()
        {
            if (IntersectionType.HasValue)
            {
                PropCollisionPDO_SVC = PDOTable[IntersectionType.Value, "SVC"];
            }
        }
        #endregion

        #region NpredintPDO_SVC

        public void Calc_NpredintPDO_SVC()
        {
            if (PropCollisionPDO_SVC.HasValue() && Npredint_PDO.HasValue())
                NpredintPDO_SVC = PropCollisionPDO_SVC*Npredint_PDO;
        }
        #endregion
        // O (Other, e.g. Parked)
        #region PropCollisionTotal_O

        // Total Collisions:
        public void Calc_PropCollisionTotal_O()
        {
            if (IntersectionType.HasValue)
            {
                // "O" row of TotalTable, for example 0.052 for Type3ST.
                PropCollisionTotal_O = TotalTable[IntersectionType.Value, "O"];
            }
        }
        #endregion

        #region NpredintTotal_O

        // Total Collisions:
        public void Calc_NpredintTotal_O()
        {
            if (PropCollisionTotal_O.HasValue() && Npredint_Total.HasValue())
                NpredintTotal_O = PropCollisionTotal_O*Npredint_Total;
        }
        #endregion
        // FI
        #region PropCollisionFI_O

        public void Calc_PropCollisionFI_O()
        {
            if (IntersectionType.HasValue)
            {
                PropCollisionFI_O = FITable[IntersectionType.Value, "O"];
            }
        }

        #endregion

        #region NpredintFI_O

        public void Calc_NpredintFI_O()
        {
            if (PropCollisionFI_O.HasValue() && Npredint_FI.HasValue())
                NpredintFI_O = PropCollisionFI_O*Npredint_FI;
        }
        #endregion
        // A
        #region PropCollisionFIa_O

        public void Calc_PropCollisionFIa_O()
        {
            if (IntersectionType.HasValue)
            {
                PropCollisionFIa_O = FIaTable[IntersectionType.Value, "O"];
            }
        }
        #endregion

        #region NpredintFIa_O

        public void Calc_NpredintFIa_O()
        {
            if (PropCollisionFIa_O.HasValue() && Npredint_FIa.HasValue())
                NpredintFIa_O = PropCollisionFIa_O*Npredint_FIa;
        }
        #endregion
        // PDO
        #region PropCollisionPDO_O

        public void Calc_PropCollisionPDO_O()
        {
            if (IntersectionType.HasValue)
            {
                PropCollisionPDO_O = PDOTable[IntersectionType.Value, "O"];
            }
        }
        #endregion

        #region NpredintPDO_O

        public void Calc_NpredintPDO_O()
        {
            // Last of the twenty-four proportion products. It needs Npredint_PDO from this run,
            // which is why Calc places the PDO block after Calc_Npredint_PDO.
            if (PropCollisionPDO_O.HasValue() && Npredint_PDO.HasValue())
                NpredintPDO_O = PropCollisionPDO_O*Npredint_PDO;
        }
        #endregion

        // OBSERVED COLLISION DATA (INTERSECTION)
        #region Observed_Total

        public void Calc_Observed_Total()
        {
            // With 3 FI and 7 PDO this gives 10. If only one part passes HasValue(), the total
            // becomes -666. If neither passes, the stored total is left as it was.
            if (Observed_FI.HasValue() && Observed_PDO.HasValue())
                Observed_Total = Observed_FI + Observed_PDO;
            else if (Observed_FI.HasValue() || Observed_PDO.HasValue())
                Observed_Total = -666;
        }

        #endregion

        #endregion INTERSECTIONS SPREADSHEET

        #region Calculation Engines

        /// <summary>
        /// Recomputes every derived value in dependency order. Each step reads the rounded getters
        /// of earlier steps, so a reordered step would pick up values from the previous run.
        /// </summary>
        public override void Calc()
        {
            // Consecutive Methods Where Variables Are Inter-dependent

            // FIRST RUN

            ////////////////////////////////////////////////////////////////////////

            Calc_CMF1i_Total();
            // The lane CMFs only need the type and lane counts, so they can run in any order among
            // themselves.
            Calc_CMF2i_Total();
            Calc_CMF3i_Total();

            // The FI CMFs are independent of the Total ones except for CMF4i, which both share.
            Calc_CMF1i_FI();
            Calc_CMF2i_FI();
            Calc_CMF3i_FI();

            ///////////////////////////////

            Calc_CMF4i();

            ///////////////////////////////

            Calc_CMFcomb_Total();
            // Runs after CMF4i, because both products multiply it.
            Calc_CMFcomb_FI();

            ///////////////////////////////

            Calc_a_Total();
            // Coefficient lookups must finish before the Nspfint steps that read them.
            Calc_b_Total();
            Calc_c_Total();
            Calc_k_Total();

            ///////////////////////////////

            Calc_a_FI();
            Calc_b_FI();
            Calc_c_FI();
            Calc_k_FI();

            ///////////////////////////////

            Calc_a_FIa();
            // Calc_d_FIa sits among the FIa lookups so that Type4SG has d_FIa ready for
            // Calc_Nspfint_FIa.
            Calc_b_FIa();
            Calc_c_FIa();
            Calc_d_FIa();
            Calc_k_FIa();

            ///////////////////////////////

            Calc_Nspfint_Total();
            // Each Nspfint needs its coefficients and both AADT values from above.
            Calc_Nspfint_FI();
            Calc_Nspfint_FIa();

            ///////////////////////////////

            Calc_Npredint_Total();
            // Npredint_Total and Npredint_FI must precede Calc_Npredint_PDO, which subtracts them.
            // Calc_Npredint_FIa needs CMFcomb_FI from earlier.
            Calc_Npredint_FI();
            Calc_Npredint_FIa();
            Calc_Npredint_PDO();

            ////////////////////////////////////////////////////////////////////////

            Calc_PropCollisionTotal_HO();
            // Each collision type pairs a proportion lookup with the product that immediately
            // reads it.
            Calc_NpredintTotal_HO();
            Calc_PropCollisionTotal_SS();
            Calc_NpredintTotal_SS();
            Calc_PropCollisionTotal_RE();
            Calc_NpredintTotal_RE();
            Calc_PropCollisionTotal_A();
            Calc_NpredintTotal_A();
            Calc_PropCollisionTotal_SVC();
            Calc_NpredintTotal_SVC();
            Calc_PropCollisionTotal_O();
            Calc_NpredintTotal_O();

            // The FI and FIa splits follow the same pairing, using Npredint_FI and Npredint_FIa.
            Calc_PropCollisionFI_HO();
            Calc_NpredintFI_HO();
            Calc_PropCollisionFI_SS();
            Calc_NpredintFI_SS();
            Calc_PropCollisionFI_RE();
            Calc_NpredintFI_RE();
            Calc_PropCollisionFI_A();
            Calc_NpredintFI_A();
            Calc_PropCollisionFI_SVC();
            Calc_NpredintFI_SVC();
            Calc_PropCollisionFI_O();
            Calc_NpredintFI_O();
            Calc_PropCollisionFIa_HO();
            Calc_NpredintFIa_HO();
            Calc_PropCollisionFIa_SS();
            Calc_NpredintFIa_SS();
            Calc_PropCollisionFIa_RE();
            Calc_NpredintFIa_RE();
            Calc_PropCollisionFIa_A();
            Calc_NpredintFIa_A();
            Calc_PropCollisionFIa_SVC();
            Calc_NpredintFIa_SVC();
            Calc_PropCollisionFIa_O();
            Calc_NpredintFIa_O();

            // The PDO splits multiply the Npredint_PDO computed earlier in this run.
            Calc_PropCollisionPDO_HO();
            Calc_NpredintPDO_HO();
            Calc_PropCollisionPDO_SS();
            Calc_NpredintPDO_SS();
            Calc_PropCollisionPDO_RE();
            Calc_NpredintPDO_RE();
            Calc_PropCollisionPDO_A();
            Calc_NpredintPDO_A();
            Calc_PropCollisionPDO_SVC();
            Calc_NpredintPDO_SVC();
            Calc_PropCollisionPDO_O();
            Calc_NpredintPDO_O();

            // Independent of all predictions and placed last. It only combines the entered
            // observed counts.
            Calc_Observed_Total();
        }

        #endregion

        #region Predicted vs. Observed

        /// <summary>
        /// Order is FI, PDO, Total, all through Round(3). FIa and the collision-type splits are not
        /// part of this tuple.
        /// </summary>
        public override MelvoVan.Core.Tuple<double, double, double> GetPredictedCrashes()
        {
            return new MelvoVan.Core.Tuple<double, double, double>(Npredint_FI, Npredint_PDO, Npredint_Total);
        }

        /// <summary>
        /// Same FI, PDO, Total order as the predicted tuple, with the int counts widened to double.
        /// </summary>
        public override MelvoVan.Core.Tuple<double, double, double> GetObservedCrashes()
        {
            return new MelvoVan.Core.Tuple<double, double, double>(Observed_FI, Observed_PDO, Observed_Total);
        }

        #endregion

        #region Get_k

        /// <summary>
        /// Returns k_Total through Round(3), for example 0.494 for Type4ST. The FI and FIa k values
        /// are not returned here.
        /// </summary>
        public override double Get_k()
        {
            return k_Total;
        }

        #endregion

        #region Regular Expression

        /// <summary>
        /// Matches a parenthesized code made of a digit and two word characters, capturing it
        /// without the parentheses. On "Signalized four-leg intersection (4SG)", group 1 is "4SG".
        /// </summary>
        public static Regex RegType = new Regex(@"\((\d\w\w)\)");

        #endregion

        #region Readable Strings

        /// <summary>
        /// Display labels for the three intersection types. Each ends in a parenthesized code that
        /// RegType can extract.
        /// </summary>
        [XmlIgnore]
        public static string[] Ch11IntersectionTypesStr = new[] {"Unsignalized three-leg intersection (3ST)", "Unsignalized four-leg intersection (4ST)", "Signalized four-leg intersection (4SG)"};

        #endregion

        #endregion
    }
}
