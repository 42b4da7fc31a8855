/*
 * Predicts yearly crashes for one road segment and splits them by severity and crash type. Twelve
 * factors are computed from geometry, traffic and feature inputs and multiplied into CMFcomb. That
 * product, together with Cr, scales a base count built from AADT and length. Fixed percentage
 * tables then divide each severity's prediction into crash types, and dividing by length gives
 * rates. Inputs sit in backing fields behind change-notifying properties that carry protobuf
 * member numbers, while computed values have private setters and rounded getters, so results are
 * current only after Calc runs. A child site, labelled as an additional year, copies geometry and
 * proportions from its parent and keeps its own AADT and observed counts.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using NLog;
using ProtoBuf;

#endregion

namespace MelvoVan.Core.Ch10
{
	/// <summary>
	/// Serialization is declared here in two ways. [Serializable] marks the class for runtime
	/// serialization, and ProtoContract makes protobuf-net handle the members of this class that
	/// carry ProtoMember numbers. The computed properties carry XmlIgnore, so XML serialization of
	/// a segment leaves them out.
	/// </summary>
	[Serializable]
	[ProtoContract]
	public class Ch10Segment : SiteBase
	{
	    #region Backing Fields

        /// <summary>
        /// Each input field from here through _AutoSpeedEnf backs a public property with a
        /// ProtoMember number. Code inside the class, such as both constructors and
        /// InheritFromParent, writes these fields directly and so raises no change notifications.
        /// </summary>
        private string _SegmentName;
        private string _City;
        /// <summary>
        /// The length is stored at full precision. Only the L getter rounds, so the stored length
        /// and the length used in every formula can differ past the second decimal.
        /// </summary>
        private double _L;
        /// <summary>
        /// AADT is held as a long. In Calc_Nspfrs_Total, AADT times L converts to double
        /// arithmetic, so the base count is a double even though the volume is integral.
        /// </summary>
        private long _AADT;
        private double _LW;
        private int _SW;
        /// <summary>
        /// This is the only nullable input. The constructor sets Paved, and the type table holds
        /// Paved at 1 for every width, so by default the shoulder type leaves CMF2r equal to the
        /// width factor alone.
        /// </summary>
        private Ch10ShoulderTypes? _ST;
        private double _LHC;
        private int _RC;
        private bool _SpiralTCurve;
        private double _SEV;
        private int _Grade;
        private int _DD;
        private bool _CRS;
        private bool _PassLane;
        private bool _TWLT;
        private int _RHR;
        private bool _SegmentLighting;
        private bool _AutoSpeedEnf;
        /// <summary>
        /// Cr is multiplied into every Npredrs value. A Cr of 1.10 therefore raises each predicted
        /// count by ten percent, and with it every crash-type count and rate.
        /// </summary>
        private double _Cr;
        /// <summary>
        /// These are the stored local proportions. The public getters substitute fixed defaults
        /// unless OverrideLocals is on, so these fields only matter in that mode. They are still
        /// kept and serialized, so turning the flag on again brings the stored values back into
        /// use.
        /// </summary>
        private double _pra;
        private double _pLTD;
        private double _pinr;
        private double _ppnr;
        private double _pnr;
        /// <summary>
        /// These back the twelve factors and their product. Only the Calc_ methods write them,
        /// through private setters, and every later step reads them through getters that round to
        /// two decimals.
        /// </summary>
        private double _CMF1r;
        private double _CMF2r;
        private double _CMF3r;
        private double _CMF4r;
        private double _CMF5r;
        private double _CMF6r;
        private double _CMF7r;
        private double _CMF8r;
        private double _CMF9r;
        private double _CMF10r;
        private double _CMF11r;
        private double _CMF12r;
        private double _CMFcomb;
        /// <summary>
        /// This is the severity-level prediction chain for Total, FI and PDO: base count,
        /// dispersion, severity share, base count by severity and the final predicted count.
        /// </summary>
        private double _Nspfrs_Total;
        private double _k_Total;
        private double _CSD_Total;
        private double _NspfrsBySD_Total;
        private double _Npredrs_Total;
        private double _CSD_FI;
        private double _NspfrsBySD_FI;
        private double _Npredrs_FI;
        private double _CSD_PDO;
        private double _NspfrsBySD_PDO;
        private double _Npredrs_PDO;
        /// <summary>
        /// From here to _NpredrsPDO_TotalMVC the fields come in pairs for each crash type and
        /// severity. One holds a share taken from the percentage tables, and the other holds the
        /// count that share gives. The suffixes match the table keys, except that TotalSVC and
        /// TotalMVC stand for the TSVC and TMVC rows.
        /// </summary>
        private double _PropCollisionTotal_An;
        private double _NpredrsTotal_An;
        private double _PropCollisionFI_An;
        private double _NpredrsFI_An;
        private double _PropCollisionPDO_An;
        private double _NpredrsPDO_An;
        private double _PropCollisionTotal_B;
        private double _NpredrsTotal_B;
        private double _PropCollisionFI_B;
        private double _NpredrsFI_B;
        private double _PropCollisionPDO_B;
        private double _NpredrsPDO_B;
        private double _PropCollisionTotal_Pe;
        private double _NpredrsTotal_Pe;
        private double _PropCollisionFI_Pe;
        private double _NpredrsFI_Pe;
        private double _PropCollisionPDO_Pe;
        private double _NpredrsPDO_Pe;
        private double _PropCollisionTotal_Ov;
        private double _NpredrsTotal_Ov;
        private double _PropCollisionFI_Ov;
        private double _NpredrsFI_Ov;
        private double _PropCollisionPDO_Ov;
        private double _NpredrsPDO_Ov;
        private double _PropCollisionTotal_RoR;
        private double _NpredrsTotal_RoR;
        private double _PropCollisionFI_RoR;
        private double _NpredrsFI_RoR;
        private double _PropCollisionPDO_RoR;
        private double _NpredrsPDO_RoR;
        private double _PropCollisionTotal_OSVC;
        private double _NpredrsTotal_OSVC;
        private double _PropCollisionFI_OSVC;
        private double _NpredrsFI_OSVC;
        private double _PropCollisionPDO_OSVC;
        private double _NpredrsPDO_OSVC;
        private double _PropCollisionTotal_TotalSVC;
        private double _NpredrsTotal_TotalSVC;
        private double _PropCollisionFI_TotalSVC;
        private double _NpredrsFI_TotalSVC;
        private double _PropCollisionPDO_TotalSVC;
        private double _NpredrsPDO_TotalSVC;
        private double _PropCollisionTotal_A;
        private double _NpredrsTotal_A;
        private double _PropCollisionFI_A;
        private double _NpredrsFI_A;
        private double _PropCollisionPDO_A;
        private double _NpredrsPDO_A;
        private double _PropCollisionTotal_HO;
        private double _NpredrsTotal_HO;
        private double _PropCollisionFI_HO;
        private double _NpredrsFI_HO;
        private double _PropCollisionPDO_HO;
        private double _NpredrsPDO_HO;
        private double _PropCollisionTotal_RE;
        private double _NpredrsTotal_RE;
        private double _PropCollisionFI_RE;
        private double _NpredrsFI_RE;
        private double _PropCollisionPDO_RE;
        private double _NpredrsPDO_RE;
        private double _PropCollisionTotal_SS;
        private double _NpredrsTotal_SS;
        private double _PropCollisionFI_SS;
        private double _NpredrsFI_SS;
        private double _PropCollisionPDO_SS;
        private double _NpredrsPDO_SS;
        private double _PropCollisionTotal_OMVC;
        private double _NpredrsTotal_OMVC;
        private double _PropCollisionFI_OMVC;
        private double _NpredrsFI_OMVC;
        private double _PropCollisionPDO_OMVC;
        private double _NpredrsPDO_OMVC;
        private double _PropCollisionTotal_TotalMVC;
        private double _NpredrsTotal_TotalMVC;
        private double _PropCollisionFI_TotalMVC;
        private double _NpredrsFI_TotalMVC;
        private double _PropCollisionPDO_TotalMVC;
        private double _NpredrsPDO_TotalMVC;
        /// <summary>
        /// These hold the predicted crashes per unit length, one for each severity. Their getters
        /// round to one decimal.
        /// </summary>
        private double _CrashRateTotal;
        private double _CrashRateFI;
        private double _CrashRatePDO;
        /// <summary>
        /// The observed counts are whole numbers entered for each site. Neither the copy
        /// constructor nor InheritFromParent copies them.
        /// </summary>
        private int _Observed_FI;
        private int _Observed_PDO;
        private int _Observed_Total;

        #endregion

		/// <summary>
		/// Each default is the value at which its factor is neutral. LW 12 gives CMF1r 1 in every
		/// AADT branch, and SW 6 with Paved gives CMF2r 1 in every branch. Grade 0 gives CMF5r 1,
		/// DD 5 gives CMF6r exactly 1, and RHR 3 gives CMF10r exactly 1. The boolean inputs default
		/// to false, which also gives factors of 1.
		/// </summary>
		public Ch10Segment()
		{
			// Set defaults
			_LW = 12;
			_SW = 6;
			_ST = Ch10ShoulderTypes.Paved;
			_Grade = 0;
			_DD = 5;
			_RHR = 3;

            // The analysis year starts as the current calendar year. SiteName adds it to the label
            // of a child site.
            _AnalysisYear = DateTime.Today.Year;
		    _Cr = 1;
		}

		/// <summary>
		/// Only the user inputs are copied. The local proportions, the observed counts and the
		/// computed results start from the defaults of this(), and the analysis year is set to the
		/// current year. L and Cr are read through their getters, so they arrive rounded to two
		/// decimals.
		/// </summary>
		public Ch10Segment(Ch10Segment segment) : this()
		{
			// Shallow Copy
			_SegmentName = segment.SegmentName;
			// Because backing fields are assigned directly, building the copy raises no change
			// notifications, and no Calc runs. Every computed value stays at its type default
			// until the caller runs Calc. OverrideLocals, the stored local proportions and the
			// observed counts are not copied here.
			_City = segment.City;
			_L = segment.L;
			_AADT = segment.AADT;
			_LW = segment.LW;
			_SW = segment.SW;
			_ST = segment.ST;
			_LHC = segment.LHC;
			_RC = segment.RC;
			_SpiralTCurve = segment.SpiralTCurve;
			_SEV = segment.SEV;
			_Grade = segment.Grade;
			_DD = segment.DD;
			_CRS = segment.CRS;
			_PassLane = segment.PassLane;
			_TWLT = segment.TWLT;
			_RHR = segment.RHR;
			_SegmentLighting = segment.SegmentLighting;
			_AutoSpeedEnf = segment.AutoSpeedEnf;
			_Cr = segment.Cr;
		}

	    public override SiteBase Duplicate()
	    {
	        // MemberwiseClone carries over every field, including computed results and observed
	        // counts. Only ID is regenerated, so the copy is a separate site.
	        var seg = (Ch10Segment) MemberwiseClone();
	        // Without this step the clone would keep the original's ID, because MemberwiseClone
	        // copies that field along with all the others.
	        seg.ID = Guid.NewGuid();
	        if (!IsChild)
	        {
	            // The name is assigned through the property, so the copy raises SiteName and
	            // name-change notifications. Child copies keep the parent's name.
	            seg.SegmentName = "Copy of " + (!string.IsNullOrEmpty(_SegmentName) ? _SegmentName : "Segment");
            }
	        // The clone is returned without running Calc, so its results equal the original's as
	        // they stood when it was copied, even though its name may now differ.
	        return seg;
	    }

        /// <summary>
        /// A child site takes its geometry, local proportions and calibration from the parent. The
        /// parent must be a Ch10Segment, otherwise the cast throws. A null parent leaves the site
        /// unchanged.
        /// </summary>
        public override void InheritFromParent(SiteBase parent)
        {
            if (parent != null)
            {
                var parentSeg = (Ch10Segment)parent;
                _SegmentName = parentSeg.SegmentName;
                _City = parentSeg.City;
                // The parent's L getter has already rounded the length, so the child stores a
                // two-decimal value, and its own getter returns it unchanged.
                _L = parentSeg.L;
                _LW = parentSeg.LW;
                _SW = parentSeg.SW;
                _ST = parentSeg.ST;
                _LHC = parentSeg.LHC;
                _RC = parentSeg.RC;
                _SpiralTCurve = parentSeg.SpiralTCurve;
                _SEV = parentSeg.SEV;
                _Grade = parentSeg.Grade;
                _DD = parentSeg.DD;
                _CRS = parentSeg.CRS;
                _PassLane = parentSeg.PassLane;
                _TWLT = parentSeg.TWLT;
                _RHR = parentSeg.RHR;
                _SegmentLighting = parentSeg.SegmentLighting;
                _AutoSpeedEnf = parentSeg.AutoSpeedEnf;
                _Cr = parentSeg.Cr;
                // OverrideLocals is copied before the proportions are read. The parent's getters
                // decide what is copied, and the child's getters then apply the same flag. With
                // the flag off, both sites report the default constants.
                OverrideLocals = parentSeg.OverrideLocals;
                // These are read through the parent's getters. When the parent has OverrideLocals
                // off, the child stores the default constants rather than the parent's stored
                // values.
                _pra = parentSeg.pra;
                _pLTD = parentSeg.pLTD;
                _pinr = parentSeg.pinr;
                _ppnr = parentSeg.ppnr;
                _pnr = parentSeg.pnr;

                // Volume is per year, so a child keeps its own AADT and only takes the parent's
                // AADT when it has none.
                if (!_AADT.HasValue())
                {
                    // Example: a child with AADT 1500 keeps 1500 when the parent has 1200, while a
                    // child with no AADT takes 1200.
                    _AADT = parentSeg.AADT;
                }

                // The expected values are copied, but the observed counts are not, so each year
                // keeps its own crash history.
                _NexpectedPerYr_FI = parentSeg._NexpectedPerYr_FI;
                _NexpectedPerYr_PDO = parentSeg._NexpectedPerYr_PDO;
                _NexpectedPerYr_Total = parentSeg._NexpectedPerYr_Total;
                // Results are recomputed so that they match the inherited inputs. The backing
                // fields above were set directly, without change notifications.
                Calc();
            }
        }

        #region Properties

        /// <summary>
        /// SiteName has no setter and no field of its own. It is rebuilt from SegmentName, IsChild
        /// and the analysis year on every read.
        /// </summary>
        public override string SiteName 
        { 
            get 
            {
                // A child is always labelled as an additional year, with its analysis year
                // appended when one is set, whatever its SegmentName holds.
                if (!IsChild && !string.IsNullOrEmpty(_SegmentName))
                {
                    return _SegmentName;
                }
                // For example, a top-level segment with an empty name reads "Segment". A child
                // with an analysis year reads "Additional Year - " followed by that year.
                return IsChild ? "Additional Year" + (_AnalysisYear.HasValue() ? " - " + _AnalysisYear : string.Empty) : "Segment"; 
            }
        }

        /// <summary>
        /// The ProtoMember numbers identify each value in saved protobuf data. Renumbering or
        /// reusing a number changes how existing data is read.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public string SegmentName
        {
            get { return _SegmentName; }
            set
            {
                // Strings are compared by value, so setting the same text again raises neither the
                // property notifications nor the name-change event.
                if (_SegmentName != value)
                {
                    _SegmentName = value;
                    OnPropertyChanged("SegmentName", true);
                    // SiteName is derived from SegmentName, so listeners are told that it changed
                    // as well.
                    OnPropertyChanged("SiteName");
                    // The name-change event is raised only for a top-level site with a non-empty
                    // name, matching the cases where SiteName returns SegmentName.
                    if (!IsChild && !string.IsNullOrEmpty(_SegmentName))
                    {
                        OnNameChanged(_SegmentName);
                    } 
                }
            }
        }

        /// <summary>
        /// City takes no part in any calculation shown here. It is a descriptive input that is
        /// still serialized and passed on to children.
        /// </summary>
        [ProtoMember(2, IsRequired = true)]
        public string City
        {
            get { return _City; }
            set
            {
                if (_City != value)
                {
                    _City = value;
                    OnPropertyChanged("City", true);
                }
            }
        }

        [ProtoMember(3, IsRequired = true)]
        public double L
        {
            // Every calculation reads L through this getter, so lengths are used rounded to two
            // decimals. For example, 1.234 is used as 1.23.
            get { return _L.Round(2); }
            set
            {
                // The setter compares against the unrounded field. Changing 1.231 to 1.234
                // therefore raises a change notification, even though the getter reports 1.23 both
                // times.
                if (_L != value)
                {
                    _L = value;
                    OnPropertyChanged("L", true);
                }
            }
        }

        /// <summary>
        /// AADT feeds CMF1r, CMF2r, CMF6r and the base count. Outside 400 to 2000, only the base
        /// count and CMF6r keep changing with it, because CMF1r and CMF2r then use their end rows.
        /// </summary>
        [ProtoMember(4, IsRequired = true)]
        public long AADT
        {
            get { return _AADT; }
            set
            {
                if (_AADT != value)
                {
                    _AADT = value;
                    OnPropertyChanged("AADT", true);
                }
            }
        }

        /// <summary>
        /// LW is a double so that the half-foot widths 9.5, 10.5 and 11.5 can be stored alongside
        /// the whole-foot ones.
        /// </summary>
        [ProtoMember(5, IsRequired = true)]
        public double LW
        {
            get { return _LW; }
            set
            {
                if (_LW != value)
                {
                    _LW = value;
                    OnPropertyChanged("LW", true);
                }
            }
        }

        /// <summary>
        /// SW holds an integer bin, not a measured width. ShoulderWidthList maps each bin from 0 to
        /// 8 to the range of measured widths it covers.
        /// </summary>
        [ProtoMember(6, IsRequired = true)]
        public int SW
        {
            get { return _SW; }
            set
            {
                if (_SW != value)
                {
                    _SW = value;
                    OnPropertyChanged("SW", true);
                }
            }
        }

        [ProtoMember(7, IsRequired = true)]
        public Ch10ShoulderTypes? ST
        {
            get { return _ST; }
            set
            {
                // Comparing two nullable values with != treats null and a set type as different,
                // so clearing the type raises a notification.
                if (_ST != value)
                {
                    _ST = value;
                    OnPropertyChanged("ST", true);
                }
            }
        }

        /// <summary>
        /// LHC appears in both the numerator and the divisor of CMF3r, so a longer LHC with the
        /// same RC brings the factor closer to 1. Example: RC 1000 with LHC 1 gives (1.55 + 0.0802)
        /// / 1.55 = 1.05, against 1.10 at LHC 0.5.
        /// </summary>
        [ProtoMember(8, IsRequired = true)]
        public double LHC
        {
            get { return _LHC; }
            set
            {
                if (_LHC != value)
                {
                    _LHC = value;
                    OnPropertyChanged("LHC", true);
                }
            }
        }

        /// <summary>
        /// RC is an integer, and the curve term is 80.2 / RC, so halving RC doubles that term.
        /// Example: RC 500 with LHC 0.5 gives (0.775 + 0.1604) / 0.775 = 1.207, read as 1.21.
        /// </summary>
        [ProtoMember(9, IsRequired = true)]
        public int RC
        {
            get { return _RC; }
            set
            {
                if (_RC != value)
                {
                    _RC = value;
                    OnPropertyChanged("RC", true);
                }
            }
        }

        /// <summary>
        /// When set, this flag subtracts 0.012 in the CMF3r numerator. It has no effect when LHC or
        /// RC lacks a value, because the neutral branch then applies.
        /// </summary>
        [ProtoMember(10, IsRequired = true)]
        public bool SpiralTCurve
        {
            get { return _SpiralTCurve; }
            set
            {
                if (_SpiralTCurve != value)
                {
                    _SpiralTCurve = value;
                    OnPropertyChanged("SpiralTCurve", true);
                }
            }
        }

        /// <summary>
        /// Only Calc_CMF4r reads SEV. When SEV lacks a value, CMF4r is set to 1 rather than left at
        /// its old value.
        /// </summary>
        [ProtoMember(11, IsRequired = true)]
        public double SEV
        {
            get { return _SEV; }
            set
            {
                if (_SEV != value)
                {
                    _SEV = value;
                    OnPropertyChanged("SEV", true);
                }
            }
        }

        /// <summary>
        /// Grade is an integer, so only whole percentages can be stored. A grade of exactly 3 or 6
        /// falls into the lower of the two steps around it.
        /// </summary>
        [ProtoMember(12, IsRequired = true)]
        public int Grade
        {
            get { return _Grade; }
            set
            {
                if (_Grade != value)
                {
                    _Grade = value;
                    OnPropertyChanged("Grade", true);
                }
            }
        }

        /// <summary>
        /// DD feeds CMF6r and, when TWLT is set, CMF9r. The default of 5 leaves CMF6r at 1 but not
        /// CMF9r, which comes to 0.98 at DD 5 with the default pLTD.
        /// </summary>
        [ProtoMember(13, IsRequired = true)]
        public int DD
        {
            get { return _DD; }
            set
            {
                if (_DD != value)
                {
                    _DD = value;
                    OnPropertyChanged("DD", true);
                }
            }
        }

        /// <summary>
        /// Each of the boolean inputs from here on selects its factor, and false always gives a
        /// factor of 1.
        /// </summary>
        [ProtoMember(14, IsRequired = true)]
        public bool CRS
        {
            get { return _CRS; }
            set
            {
                if (_CRS != value)
                {
                    _CRS = value;
                    OnPropertyChanged("CRS", true);
                }
            }
        }

        /// <summary>
        /// A passing lane sets CMF8r to 0.75. That is the largest fixed reduction among the
        /// flag-driven factors, against 0.94 and 0.93 for the others.
        /// </summary>
        [ProtoMember(15, IsRequired = true)]
        public bool PassLane
        {
            get { return _PassLane; }
            set
            {
                if (_PassLane != value)
                {
                    _PassLane = value;
                    OnPropertyChanged("PassLane", true);
                }
            }
        }

        /// <summary>
        /// TWLT only takes effect when DD has a value, and the size of its reduction also depends
        /// on pLTD.
        /// </summary>
        [ProtoMember(16, IsRequired = true)]
        public bool TWLT
        {
            get { return _TWLT; }
            set
            {
                if (_TWLT != value)
                {
                    _TWLT = value;
                    OnPropertyChanged("TWLT", true);
                }
            }
        }

        /// <summary>
        /// RHR moves in whole steps, and each step multiplies CMF10r by the same ratio. RHR 1 gives
        /// 0.87 and RHR 7 gives 1.31.
        /// </summary>
        [ProtoMember(17, IsRequired = true)]
        public int RHR
        {
            get { return _RHR; }
            set
            {
                if (_RHR != value)
                {
                    _RHR = value;
                    OnPropertyChanged("RHR", true);
                }
            }
        }

        /// <summary>
        /// Lighting is the only factor that reads pinr, ppnr and pnr. None of the three affects any
        /// other factor.
        /// </summary>
        [ProtoMember(18, IsRequired = true)]
        public bool SegmentLighting
        {
            get { return _SegmentLighting; }
            set
            {
                if (_SegmentLighting != value)
                {
                    _SegmentLighting = value;
                    OnPropertyChanged("SegmentLighting", true);
                }
            }
        }

        [ProtoMember(19, IsRequired = true)]
        public bool AutoSpeedEnf
        {
            get { return _AutoSpeedEnf; }
            set
            {
                if (_AutoSpeedEnf != value)
                {
                    _AutoSpeedEnf = value;
                    OnPropertyChanged("AutoSpeedEnf", true);
                }
            }
        }

        [ProtoMember(20, IsRequired = true)]
        public double Cr
        {
            // The calibration factor is used rounded to two decimals. The constructor default of 1
            // leaves predictions unscaled.
            get { return _Cr.Round(2); }
            set
            {
                // As with L, the comparison uses the unrounded field. A change from 1.0 to 1.004
                // raises a notification, yet both values read as 1.00.
                if (_Cr != value)
                {
                    _Cr = value;
                    OnPropertyChanged("Cr", true);
                }
            }
        }

        /// <summary>
        /// The local value is ignored unless OverrideLocals is on, so setting pra alone does not
        /// change the results. The stored value is still serialized.
        /// </summary>
        [ProtoMember(21, IsRequired = true)]
        public double pra
        {
            // Set default if property is null
            get { return OverrideLocals && _pra.HasValue() ? _pra.Round(3) : 0.574; }
            // Writing pra always stores the value, even while OverrideLocals is off. With the flag
            // on, the getter rounds to three decimals, so 0.5744 is used as 0.574.
            set
            {
                if (_pra != value)
                {
                    _pra = value;
                    OnPropertyChanged("pra", true);
                }
            }
        }

        /// <summary>
        /// Only CMF9r reads pLTD, and the TWLT reduction grows in proportion to it. At DD 10, a
        /// pLTD of 1 gives 1 - 0.7 * 0.193 = 0.865, read as 0.86.
        /// </summary>
        [ProtoMember(22, IsRequired = true)]
        public double pLTD
        {
            // Set default if property is null
            get { return OverrideLocals && _pLTD.HasValue() ? _pLTD.Round(3) : 0.500; }
            set
            {
                if (_pLTD != value)
                {
                    _pLTD = value;
                    OnPropertyChanged("pLTD", true);
                }
            }
        }

        /// <summary>
        /// Inside CMF11r, pinr and ppnr weight two different fixed factors, 0.72 and 0.83.
        /// </summary>
        [ProtoMember(23, IsRequired = true)]
        public double pinr
        {
            // Set default if property is null
            get { return OverrideLocals && _pinr.HasValue() ? _pinr.Round(3) : 0.382; }
            set
            {
                if (_pinr != value)
                {
                    _pinr = value;
                    OnPropertyChanged("pinr", true);
                }
            }
        }

        /// <summary>
        /// The defaults 0.382 and 0.618 add up to 1. When overriding the local values, keep pinr
        /// and ppnr complementary for CMF11r to stay consistent.
        /// </summary>
        [ProtoMember(24, IsRequired = true)]
        public double ppnr
        {
            // Set default if property is null
            get { return OverrideLocals && _ppnr.HasValue() ? _ppnr.Round(3) : 0.618; }
            set
            {
                if (_ppnr != value)
                {
                    _ppnr = value;
                    OnPropertyChanged("ppnr", true);
                }
            }
        }

        /// <summary>
        /// pnr scales the whole lighting reduction. Doubling it from 0.370 to 0.740 doubles the cut
        /// from 0.078 to 0.157, which gives CMF11r 0.84.
        /// </summary>
        [ProtoMember(25, IsRequired = true)]
        public double pnr
        {
            // Set default if property is null
            get { return OverrideLocals && _pnr.HasValue() ? _pnr.Round(3) : 0.370; }
            set
            {
                if (_pnr != value)
                {
                    _pnr = value;
                    OnPropertyChanged("pnr", true);
                }
            }
        }

        #region Converted From "dumped_scripts"

        #region CMF calculations
        /// <summary>
        /// The computed values are excluded from XML and are only produced by the Calc methods. The
        /// getters report two decimals, and later steps read these rounded values.
        /// </summary>
        [XmlIgnore]
        public double CMF1r { get { return _CMF1r.Round(2); } private set { if (_CMF1r != value) { _CMF1r = value; OnPropertyChanged(); } } }

        /// <summary>
        /// Every private setter here compares against the unrounded field. A recalculation that
        /// produces the same raw value therefore raises no notification.
        /// </summary>
        [XmlIgnore]
        public double CMF2r { get { return _CMF2r.Round(2); } private set { if (_CMF2r != value) { _CMF2r = value; OnPropertyChanged(); } } }

        /// <summary>
        /// Calc_CMF3r reads its own result back through this getter for the clamp test, so the test
        /// sees the rounded value. A raw 0.997 reads as 1.00 and is kept, while a raw 0.994 reads
        /// as 0.99 and is replaced by 1.
        /// </summary>
        [XmlIgnore]
        public double CMF3r { get { return _CMF3r.Round(2); } private set { if (_CMF3r != value) { _CMF3r = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double CMF4r { get { return _CMF4r.Round(2); } private set { if (_CMF4r != value) { _CMF4r = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double CMF5r { get { return _CMF5r.Round(2); } private set { if (_CMF5r != value) { _CMF5r = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double CMF6r { get { return _CMF6r.Round(2); } private set { if (_CMF6r != value) { _CMF6r = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double CMF7r { get { return _CMF7r.Round(2); } private set { if (_CMF7r != value) { _CMF7r = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double CMF8r { get { return _CMF8r.Round(2); } private set { if (_CMF8r != value) { _CMF8r = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double CMF9r { get { return _CMF9r.Round(2); } private set { if (_CMF9r != value) { _CMF9r = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double CMF10r { get { return _CMF10r.Round(2); } private set { if (_CMF10r != value) { _CMF10r = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double CMF11r { get { return _CMF11r.Round(2); } private set { if (_CMF11r != value) { _CMF11r = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double CMF12r { get { return _CMF12r.Round(2); } private set { if (_CMF12r != value) { _CMF12r = value; OnPropertyChanged(); } } }

        /// <summary>
        /// The product is rounded again here. The value multiplied into Npredrs therefore has two
        /// decimals, although a product of twelve two-decimal factors can carry many more.
        /// </summary>
        [XmlIgnore]
        public double CMFcomb { get { return _CMFcomb.Round(2); } private set { if (_CMFcomb != value) { _CMFcomb = value; OnPropertyChanged(); } } }
        #endregion

        #region Crash Severity Distribution Calculations
        /// <summary>
        /// The base count keeps three decimals, while the factors keep two. A raw base count of
        /// 0.2673 enters the severity split as 0.267.
        /// </summary>
        [XmlIgnore]
        public double Nspfrs_Total { get { return _Nspfrs_Total.Round(3); } private set { if (_Nspfrs_Total != value) { _Nspfrs_Total = value; OnPropertyChanged(); } } }

        /// <summary>
        /// Unlike most computed values, k_Total has a public setter. The next Calc overwrites it
        /// whenever L has a value.
        /// </summary>
        [XmlIgnore]
        public double k_Total { get { return _k_Total.Round(2); } set { if (_k_Total != value) { _k_Total = value; OnPropertyChanged(); } } }

        /// <summary>
        /// The severity shares keep three decimals, which holds 0.321 and 0.679 exactly.
        /// </summary>
        [XmlIgnore]
        public double CSD_Total { get { return _CSD_Total.Round(3); } private set { if (_CSD_Total != value) { _CSD_Total = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NspfrsBySD_Total { get { return _NspfrsBySD_Total.Round(3); } private set { if (_NspfrsBySD_Total != value) { _NspfrsBySD_Total = value; OnPropertyChanged(); } } }

        /// <summary>
        /// An externally assigned prediction lasts only until Calc_Npredrs_Total runs with all
        /// three inputs present.
        /// </summary>
        [XmlIgnore]
        public double Npredrs_Total { get { return _Npredrs_Total.Round(3); } set { if (_Npredrs_Total != value) { _Npredrs_Total = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double CSD_FI { get { return _CSD_FI.Round(3); } private set { if (_CSD_FI != value) { _CSD_FI = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NspfrsBySD_FI { get { return _NspfrsBySD_FI.Round(3); } private set { if (_NspfrsBySD_FI != value) { _NspfrsBySD_FI = value; OnPropertyChanged(); } } }

        /// <summary>
        /// Npredrs_FI and Npredrs_PDO also have public setters. A value assigned to either one
        /// lasts until the next Calc in which that severity's inputs all have values.
        /// </summary>
        [XmlIgnore]
        public double Npredrs_FI { get { return _Npredrs_FI.Round(3); } set { if (_Npredrs_FI != value) { _Npredrs_FI = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double CSD_PDO { get { return _CSD_PDO.Round(3); } private set { if (_CSD_PDO != value) { _CSD_PDO = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NspfrsBySD_PDO { get { return _NspfrsBySD_PDO.Round(3); } private set { if (_NspfrsBySD_PDO != value) { _NspfrsBySD_PDO = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double Npredrs_PDO { get { return _Npredrs_PDO.Round(3); } set { if (_Npredrs_PDO != value) { _Npredrs_PDO = value; OnPropertyChanged(); } } }
        #endregion

        #region Predicted number of crashes by severity level
        /// <summary>
        /// The crash-type shares keep three decimals, which is enough for the tables' one-decimal
        /// percentages. For example, 12.1 percent becomes exactly 0.121.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionTotal_An { get { return _PropCollisionTotal_An.Round(3); } private set { if (_PropCollisionTotal_An != value) { _PropCollisionTotal_An = value; OnPropertyChanged(); } } }

        /// <summary>
        /// Each count reads back at three decimals, so a small share of a small prediction can show
        /// as 0.000 or 0.001.
        /// </summary>
        [XmlIgnore]
        public double NpredrsTotal_An { get { return _NpredrsTotal_An.Round(3); } private set { if (_NpredrsTotal_An != value) { _NpredrsTotal_An = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionFI_An { get { return _PropCollisionFI_An.Round(3); } private set { if (_PropCollisionFI_An != value) { _PropCollisionFI_An = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsFI_An { get { return _NpredrsFI_An.Round(3); } private set { if (_NpredrsFI_An != value) { _NpredrsFI_An = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionPDO_An { get { return _PropCollisionPDO_An.Round(3); } private set { if (_PropCollisionPDO_An != value) { _PropCollisionPDO_An = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsPDO_An { get { return _NpredrsPDO_An.Round(3); } private set { if (_NpredrsPDO_An != value) { _NpredrsPDO_An = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionTotal_B { get { return _PropCollisionTotal_B.Round(3); } private set { if (_PropCollisionTotal_B != value) { _PropCollisionTotal_B = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsTotal_B { get { return _NpredrsTotal_B.Round(3); } private set { if (_NpredrsTotal_B != value) { _NpredrsTotal_B = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionFI_B { get { return _PropCollisionFI_B.Round(3); } private set { if (_PropCollisionFI_B != value) { _PropCollisionFI_B = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsFI_B { get { return _NpredrsFI_B.Round(3); } private set { if (_NpredrsFI_B != value) { _NpredrsFI_B = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionPDO_B { get { return _PropCollisionPDO_B.Round(3); } private set { if (_PropCollisionPDO_B != value) { _PropCollisionPDO_B = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsPDO_B { get { return _NpredrsPDO_B.Round(3); } private set { if (_NpredrsPDO_B != value) { _NpredrsPDO_B = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionTotal_Pe { get { return _PropCollisionTotal_Pe.Round(3); } private set { if (_PropCollisionTotal_Pe != value) { _PropCollisionTotal_Pe = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsTotal_Pe { get { return _NpredrsTotal_Pe.Round(3); } private set { if (_NpredrsTotal_Pe != value) { _NpredrsTotal_Pe = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionFI_Pe { get { return _PropCollisionFI_Pe.Round(3); } private set { if (_PropCollisionFI_Pe != value) { _PropCollisionFI_Pe = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsFI_Pe { get { return _NpredrsFI_Pe.Round(3); } private set { if (_NpredrsFI_Pe != value) { _NpredrsFI_Pe = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionPDO_Pe { get { return _PropCollisionPDO_Pe.Round(3); } private set { if (_PropCollisionPDO_Pe != value) { _PropCollisionPDO_Pe = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsPDO_Pe { get { return _NpredrsPDO_Pe.Round(3); } private set { if (_NpredrsPDO_Pe != value) { _NpredrsPDO_Pe = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionTotal_Ov { get { return _PropCollisionTotal_Ov.Round(3); } private set { if (_PropCollisionTotal_Ov != value) { _PropCollisionTotal_Ov = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsTotal_Ov { get { return _NpredrsTotal_Ov.Round(3); } private set { if (_NpredrsTotal_Ov != value) { _NpredrsTotal_Ov = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionFI_Ov { get { return _PropCollisionFI_Ov.Round(3); } private set { if (_PropCollisionFI_Ov != value) { _PropCollisionFI_Ov = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsFI_Ov { get { return _NpredrsFI_Ov.Round(3); } private set { if (_NpredrsFI_Ov != value) { _NpredrsFI_Ov = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionPDO_Ov { get { return _PropCollisionPDO_Ov.Round(3); } private set { if (_PropCollisionPDO_Ov != value) { _PropCollisionPDO_Ov = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsPDO_Ov { get { return _NpredrsPDO_Ov.Round(3); } private set { if (_NpredrsPDO_Ov != value) { _NpredrsPDO_Ov = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionTotal_RoR { get { return _PropCollisionTotal_RoR.Round(3); } private set { if (_PropCollisionTotal_RoR != value) { _PropCollisionTotal_RoR = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsTotal_RoR { get { return _NpredrsTotal_RoR.Round(3); } private set { if (_NpredrsTotal_RoR != value) { _NpredrsTotal_RoR = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionFI_RoR { get { return _PropCollisionFI_RoR.Round(3); } private set { if (_PropCollisionFI_RoR != value) { _PropCollisionFI_RoR = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsFI_RoR { get { return _NpredrsFI_RoR.Round(3); } private set { if (_NpredrsFI_RoR != value) { _NpredrsFI_RoR = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionPDO_RoR { get { return _PropCollisionPDO_RoR.Round(3); } private set { if (_PropCollisionPDO_RoR != value) { _PropCollisionPDO_RoR = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsPDO_RoR { get { return _NpredrsPDO_RoR.Round(3); } private set { if (_NpredrsPDO_RoR != value) { _NpredrsPDO_RoR = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionTotal_OSVC { get { return _PropCollisionTotal_OSVC.Round(3); } private set { if (_PropCollisionTotal_OSVC != value) { _PropCollisionTotal_OSVC = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsTotal_OSVC { get { return _NpredrsTotal_OSVC.Round(3); } private set { if (_NpredrsTotal_OSVC != value) { _NpredrsTotal_OSVC = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionFI_OSVC { get { return _PropCollisionFI_OSVC.Round(3); } private set { if (_PropCollisionFI_OSVC != value) { _PropCollisionFI_OSVC = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsFI_OSVC { get { return _NpredrsFI_OSVC.Round(3); } private set { if (_NpredrsFI_OSVC != value) { _NpredrsFI_OSVC = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionPDO_OSVC { get { return _PropCollisionPDO_OSVC.Round(3); } private set { if (_PropCollisionPDO_OSVC != value) { _PropCollisionPDO_OSVC = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsPDO_OSVC { get { return _NpredrsPDO_OSVC.Round(3); } private set { if (_NpredrsPDO_OSVC != value) { _NpredrsPDO_OSVC = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionTotal_TotalSVC { get { return _PropCollisionTotal_TotalSVC.Round(3); } private set { if (_PropCollisionTotal_TotalSVC != value) { _PropCollisionTotal_TotalSVC = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsTotal_TotalSVC { get { return _NpredrsTotal_TotalSVC.Round(3); } private set { if (_NpredrsTotal_TotalSVC != value) { _NpredrsTotal_TotalSVC = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionFI_TotalSVC { get { return _PropCollisionFI_TotalSVC.Round(3); } private set { if (_PropCollisionFI_TotalSVC != value) { _PropCollisionFI_TotalSVC = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsFI_TotalSVC { get { return _NpredrsFI_TotalSVC.Round(3); } private set { if (_NpredrsFI_TotalSVC != value) { _NpredrsFI_TotalSVC = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionPDO_TotalSVC { get { return _PropCollisionPDO_TotalSVC.Round(3); } private set { if (_PropCollisionPDO_TotalSVC != value) { _PropCollisionPDO_TotalSVC = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsPDO_TotalSVC { get { return _NpredrsPDO_TotalSVC.Round(3); } private set { if (_NpredrsPDO_TotalSVC != value) { _NpredrsPDO_TotalSVC = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionTotal_A { get { return _PropCollisionTotal_A.Round(3); } private set { if (_PropCollisionTotal_A != value) { _PropCollisionTotal_A = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsTotal_A { get { return _NpredrsTotal_A.Round(3); } private set { if (_NpredrsTotal_A != value) { _NpredrsTotal_A = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionFI_A { get { return _PropCollisionFI_A.Round(3); } private set { if (_PropCollisionFI_A != value) { _PropCollisionFI_A = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsFI_A { get { return _NpredrsFI_A.Round(3); } private set { if (_NpredrsFI_A != value) { _NpredrsFI_A = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionPDO_A { get { return _PropCollisionPDO_A.Round(3); } private set { if (_PropCollisionPDO_A != value) { _PropCollisionPDO_A = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsPDO_A { get { return _NpredrsPDO_A.Round(3); } private set { if (_NpredrsPDO_A != value) { _NpredrsPDO_A = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionTotal_HO { get { return _PropCollisionTotal_HO.Round(3); } private set { if (_PropCollisionTotal_HO != value) { _PropCollisionTotal_HO = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsTotal_HO { get { return _NpredrsTotal_HO.Round(3); } private set { if (_NpredrsTotal_HO != value) { _NpredrsTotal_HO = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionFI_HO { get { return _PropCollisionFI_HO.Round(3); } private set { if (_PropCollisionFI_HO != value) { _PropCollisionFI_HO = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsFI_HO { get { return _NpredrsFI_HO.Round(3); } private set { if (_NpredrsFI_HO != value) { _NpredrsFI_HO = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionPDO_HO { get { return _PropCollisionPDO_HO.Round(3); } private set { if (_PropCollisionPDO_HO != value) { _PropCollisionPDO_HO = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsPDO_HO { get { return _NpredrsPDO_HO.Round(3); } private set { if (_NpredrsPDO_HO != value) { _NpredrsPDO_HO = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionTotal_RE { get { return _PropCollisionTotal_RE.Round(3); } private set { if (_PropCollisionTotal_RE != value) { _PropCollisionTotal_RE = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsTotal_RE { get { return _NpredrsTotal_RE.Round(3); } private set { if (_NpredrsTotal_RE != value) { _NpredrsTotal_RE = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionFI_RE { get { return _PropCollisionFI_RE.Round(3); } private set { if (_PropCollisionFI_RE != value) { _PropCollisionFI_RE = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsFI_RE { get { return _NpredrsFI_RE.Round(3); } private set { if (_NpredrsFI_RE != value) { _NpredrsFI_RE = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionPDO_RE { get { return _PropCollisionPDO_RE.Round(3); } private set { if (_PropCollisionPDO_RE != value) { _PropCollisionPDO_RE = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsPDO_RE { get { return _NpredrsPDO_RE.Round(3); } private set { if (_NpredrsPDO_RE != value) { _NpredrsPDO_RE = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionTotal_SS { get { return _PropCollisionTotal_SS.Round(3); } private set { if (_PropCollisionTotal_SS != value) { _PropCollisionTotal_SS = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsTotal_SS { get { return _NpredrsTotal_SS.Round(3); } private set { if (_NpredrsTotal_SS != value) { _NpredrsTotal_SS = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionFI_SS { get { return _PropCollisionFI_SS.Round(3); } private set { if (_PropCollisionFI_SS != value) { _PropCollisionFI_SS = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsFI_SS { get { return _NpredrsFI_SS.Round(3); } private set { if (_NpredrsFI_SS != value) { _NpredrsFI_SS = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionPDO_SS { get { return _PropCollisionPDO_SS.Round(3); } private set { if (_PropCollisionPDO_SS != value) { _PropCollisionPDO_SS = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsPDO_SS { get { return _NpredrsPDO_SS.Round(3); } private set { if (_NpredrsPDO_SS != value) { _NpredrsPDO_SS = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionTotal_OMVC { get { return _PropCollisionTotal_OMVC.Round(3); } private set { if (_PropCollisionTotal_OMVC != value) { _PropCollisionTotal_OMVC = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsTotal_OMVC { get { return _NpredrsTotal_OMVC.Round(3); } private set { if (_NpredrsTotal_OMVC != value) { _NpredrsTotal_OMVC = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionFI_OMVC { get { return _PropCollisionFI_OMVC.Round(3); } private set { if (_PropCollisionFI_OMVC != value) { _PropCollisionFI_OMVC = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsFI_OMVC { get { return _NpredrsFI_OMVC.Round(3); } private set { if (_NpredrsFI_OMVC != value) { _NpredrsFI_OMVC = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionPDO_OMVC { get { return _PropCollisionPDO_OMVC.Round(3); } private set { if (_PropCollisionPDO_OMVC != value) { _PropCollisionPDO_OMVC = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsPDO_OMVC { get { return _NpredrsPDO_OMVC.Round(3); } private set { if (_NpredrsPDO_OMVC != value) { _NpredrsPDO_OMVC = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionTotal_TotalMVC { get { return _PropCollisionTotal_TotalMVC.Round(3); } private set { if (_PropCollisionTotal_TotalMVC != value) { _PropCollisionTotal_TotalMVC = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsTotal_TotalMVC { get { return _NpredrsTotal_TotalMVC.Round(3); } private set { if (_NpredrsTotal_TotalMVC != value) { _NpredrsTotal_TotalMVC = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionFI_TotalMVC { get { return _PropCollisionFI_TotalMVC.Round(3); } private set { if (_PropCollisionFI_TotalMVC != value) { _PropCollisionFI_TotalMVC = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsFI_TotalMVC { get { return _NpredrsFI_TotalMVC.Round(3); } private set { if (_NpredrsFI_TotalMVC != value) { _NpredrsFI_TotalMVC = value; OnPropertyChanged(); } } }
        [XmlIgnore]
        public double PropCollisionPDO_TotalMVC { get { return _PropCollisionPDO_TotalMVC.Round(3); } private set { if (_PropCollisionPDO_TotalMVC != value) { _PropCollisionPDO_TotalMVC = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double NpredrsPDO_TotalMVC { get { return _NpredrsPDO_TotalMVC.Round(3); } private set { if (_NpredrsPDO_TotalMVC != value) { _NpredrsPDO_TotalMVC = value; OnPropertyChanged(); } } }
        #endregion

        #region Crash rates
        /// <summary>
        /// Rates keep one decimal only, so any predicted rate under 0.05 reads as 0.0.
        /// </summary>
        [XmlIgnore]
        public double CrashRateTotal { get { return _CrashRateTotal.Round(1); } private set { if (_CrashRateTotal != value) { _CrashRateTotal = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double CrashRateFI { get { return _CrashRateFI.Round(1); } private set { if (_CrashRateFI != value) { _CrashRateFI = value; OnPropertyChanged(); } } }

        [XmlIgnore]
        public double CrashRatePDO { get { return _CrashRatePDO.Round(1); } private set { if (_CrashRatePDO != value) { _CrashRatePDO = value; OnPropertyChanged(); } } }
        #endregion

        #endregion

        #region Observed Crashes

        /// <summary>
        /// Observed counts are stored and serialized, and the total is also derived from FI and PDO
        /// in Calc_Observed_Total.
        /// </summary>
        [ProtoMember(26, IsRequired = true)]
        public int Observed_FI
        {
            // The observed counts have no calculation of their own apart from the total. They are
            // inputs stored for each site, child years included.
            get { return _Observed_FI; }
            set
            {
                if (_Observed_FI != value)
                {
                    _Observed_FI = value;
                    OnPropertyChanged("Observed_FI", true);
                }
            }
        }

        [ProtoMember(27, IsRequired = true)]
        public int Observed_PDO
        {
            get { return _Observed_PDO; }
            set
            {
                if (_Observed_PDO != value)
                {
                    _Observed_PDO = value;
                    OnPropertyChanged("Observed_PDO", true);
                }
            }
        }

        [ProtoMember(28, IsRequired = true)]
        public int Observed_Total
        {
            get { return _Observed_Total; }
            set
            {
                if (_Observed_Total != value)
                {
                    _Observed_Total = value;
                    OnPropertyChanged("Observed_Total", true);
                }
            }
        }

        #endregion

        #endregion

        #region Calculation Functions

        /// <summary>
        /// CMF1r is assigned only when AADT, LW and pra all have values. Otherwise the previous
        /// result stays in place.
        /// </summary>
        public void Calc_CMF1r()
        {
            if (AADT.HasValue() && LW.HasValue() && pra.HasValue())
            {
                // interm holds the full lane width factor before pra scales it.
                var interm = 0.0;
                // When AADT is outside 400 to 2000, the table row at the nearer end is used
                // instead of extending the linear formulas. Volumes below 400 take the 400 row,
                // and volumes above 2000 take the 2000 row.
                if (AADT < 400)
                {
                    // Example: AADT 300 and LW 10 take 1.02 from the table, which gives 0.02 *
                    // 0.574 + 1 = 1.011, read as 1.01. AADT exactly 400 goes to the formulas
                    // instead.
                    interm = CMFRATable[400, LW];
                }

                else if (AADT > 2000)
                {
                    // Each formula meets its table row at AADT 2000, so there is no jump there.
                    // For LW 9, 1.05 + 0.000281 * 1600 = 1.4996, against the 1.50 row.
                    interm = CMFRATable[2000, LW];
                }

                else
                {
                    // Invariant culture makes 9.5 format as "9.5" whatever the machine's locale
                    // is. The case labels are exactly the keys of LaneWidthList, so LW has to hold
                    // one of those values to hit a case.
                    switch (LW.ToString(CultureInfo.InvariantCulture))
                    {
                        case "9":
                            // Every formula starts at its 400 row, because the (AADT - 400) term
                            // is zero there. So LW 9 gives 1.05 at AADT 400.
                            interm = 1.05 + 2.81 * Math.Pow(10, -4) * (AADT - 400);
                            break;
                        case "9.5":
                            // Both neighbouring values are computed from the formulas at the
                            // current AADT before they are blended. They are not read from the
                            // table.
                            var lower_9 = 1.05 + 2.81 * Math.Pow(10, -4) * (AADT - 400);
                            var upper_10 = 1.02 + 1.75 * Math.Pow(10, -4) * (AADT - 400);
                            // A half-foot width takes a value between the formulas of the two
                            // whole-foot widths next to it, computed at the same AADT.
                            interm = LW.Interpolate(lower_9, upper_10);
                            break;
                        case "10":
                            interm = 1.02 + 1.75 * Math.Pow(10, -4) * (AADT - 400);
                            break;
                        case "10.5":
                            var lower_10 = 1.02 + 1.75 * Math.Pow(10, -4) * (AADT - 400);
                            var upper_11 = 1.01 + 2.5 * Math.Pow(10, -5) * (AADT - 400);
                            interm = LW.Interpolate(lower_10, upper_11);
                            break;
                        case "11":
                            // Example: AADT 1000 gives 1.01 + 0.000025 * 600 = 1.025 for 11-ft
                            // lanes.
                            interm = 1.01 + 2.5 * Math.Pow(10, -5) * (AADT - 400);
                            break;
                        case "11.5":
                            var lower_11 = 1.01 + 2.5 * Math.Pow(10, -5) * (AADT - 400);
                            const double upper_12 = 1.00;
                            interm = LW.Interpolate(lower_11, upper_12);
                            break;
                        case "12":
                            // Twelve feet is the base lane width, so CMF1r is exactly 1 at every
                            // AADT for that case.
                            interm = 1;
                            break;
                    }
                }

                // The lane width factor only acts on the share pra of crashes, and the rest stay
                // at 1. Example: AADT 1000 and LW 10 give interm 1.02 + 0.000175 * 600 = 1.125.
                // With the default pra 0.574, that becomes 0.125 * 0.574 + 1 = 1.0718, read as
                // 1.07.
                CMF1r = ((interm - 1)*pra) + 1;
            }
        }

        /// <summary>
        /// CMF2r is assigned only when AADT, SW, a shoulder type and pra are all present. Otherwise
        /// it keeps its previous value.
        /// </summary>
        public void Calc_CMF2r()
        {
            if (AADT.HasValue() && SW.HasValue())
            {
                // No shoulder type means CMF2r is not assigned at all, because the type table
                // lookup needs ST.Value.
                if (ST.HasValue && pra.HasValue())
                {
                    var interm = 0.0;

                    if (AADT < 400)
                    {
                        // Example: AADT 300 with SW 2 and Turf gives 1.07 * 1.03 = 1.1021. Then
                        // 0.1021 * 0.574 + 1 = 1.059, read as 1.06.
                        interm = CMFWRATable[400, SW];
                    }
                    else if (AADT > 2000)
                    {
                        interm = CMFWRATable[2000, SW];
                    }
                    else
                    {
                        // SW is a whole-foot bin from 0 to 8, matching the keys of
                        // ShoulderWidthList. The 400 and 2000 table lookups above also index by
                        // these same bins.
                        switch (SW)
                        {
                            case 0:
                                // Example: AADT 1000 with no shoulder gives 1.10 + 0.00025 * 600 =
                                // 1.25. With Paved, that becomes 0.25 * 0.574 + 1 = 1.1435, read
                                // as 1.14. At AADT 2000 the same formula gives 1.50, which matches
                                // the table row.
                                interm =  1.10 + 2.50*Math.Pow(10, -4) * (AADT - 400);
                                break;
                            case 1:
                                var lower_0 = 1.10 + 2.50 * Math.Pow(10, -4) * (AADT - 400);
                                var upper_2 = 1.07 + 1.43 * Math.Pow(10, -4) * (AADT - 400);
                                // Odd shoulder widths take a value between the formulas of the
                                // even widths on either side, computed at the same AADT. Widths 5
                                // and 7 blend with the flat 1.00 of the 6-ft width.
                                interm = NumberExtensions.Interpolate(SW, lower_0, upper_2);
                                break;
                            case 2:
                                interm = 1.07 + 1.43 * Math.Pow(10, -4) * (AADT - 400);
                                break;
                            case 3:
                                var lower_2 = 1.07 + 1.43 * Math.Pow(10, -4) * (AADT - 400);
                                var upper_4 = 1.02 + 8.125 * Math.Pow(10, -5) * (AADT - 400);
                                interm = NumberExtensions.Interpolate(SW, lower_2, upper_4);
                                break;
                            case 4:
                                interm = 1.02 + 8.125 * Math.Pow(10, -5) * (AADT - 400);
                                break;
                            case 5:
                                var lower_4 = 1.02 + 8.125 * Math.Pow(10, -5) * (AADT - 400);
                                const double upper_6 = 1.00;
                                interm = NumberExtensions.Interpolate(SW, lower_4, upper_6);
                                break;
                            case 6:
                                // Six feet is the base shoulder width, so with Paved shoulders
                                // CMF2r is exactly 1 at any AADT.
                                interm = 1.00;
                                break;
                            case 7:
                                const double lower_6 = 1.00;
                                var upper_8 = 0.98 - 6.875 * Math.Pow(10, -5) * (AADT - 400);
                                interm = NumberExtensions.Interpolate(SW, lower_6, upper_8);
                                break;
                            case 8:
                                // The 8-ft factor falls as AADT rises. It goes from 0.98 at 400 to
                                // 0.98 - 0.00006875 * 1600 = 0.87 at 2000, matching both table
                                // rows.
                                interm = 0.98 - 6.875 * Math.Pow(10, -5) * (AADT - 400);
                                break;
                        }
                    }

                    // The shoulder width factor is multiplied by the shoulder type factor, and
                    // only the share pra is affected. Example: AADT 1000, SW 4 and Gravel give
                    // 1.06875 * 1.01 = 1.0794. Then 0.0794 * 0.574 + 1 = 1.0456, read as 1.05.
                    CMF2r = (((interm*CMFTRATable[ST.Value, SW]) - 1)*pra) + 1;
                }
            }
        }

        /// <summary>
        /// Calc_CMF3r assigns a value on every path, so unlike CMF5r it never keeps a result from
        /// an earlier run.
        /// </summary>
        public void Calc_CMF3r()
        {
            if (LHC.HasValue() && RC.HasValue())
            {
                // LHC is floored at 0.1 and RC at 100. This keeps the divisor 1.55 * LHC1 away
                // from zero and bounds the 80.2 / RC1 term for very short or very tight curves.
                // Example: LHC 0.5, RC 1000 and no spiral give (0.775 + 0.0802) / 0.775 = 1.103,
                // read as 1.10.
                var LHC1 = LHC < 0.1 ? 0.1 : LHC;
                var RC1 = RC < 100 ? 100 : RC;
                // lambda is either 1 or 0, so the spiral adjustment applies in full or not at all.
                // Example: LHC 0.5 and RC 1000 with a spiral give (0.775 + 0.0802 - 0.012) / 0.775
                // = 1.088, read as 1.09.
                var lambda = SpiralTCurve ? 1.0 : 0.0;
                // The factor is 1 plus the curve terms measured against 1.55 * LHC1. Example of
                // the clamp case: LHC 2 and RC 20000 with a spiral give (3.1 + 0.004 - 0.012) /
                // 3.1 = 0.997.
                CMF3r = ((1.55*LHC1) + (80.2/RC1) - (0.012*lambda))/(1.55*LHC1);
                // The spiral transition term subtracts 0.012, which can pull the ratio below 1 on
                // flat curves. The result is clamped so that a curve never lowers the prediction.
                if (CMF3r < 1)
                {
                    CMF3r = 1;
                }
            }
            else
            {
                // Without curve data the segment is treated as tangent, with a neutral factor.
                CMF3r = 1;
            }
        }

        /// <summary>
        /// Calc_CMF4r assigns a value on every path. Each band returns after setting its value, and
        /// a missing SEV gives 1.
        /// </summary>
        public void Calc_CMF4r()
        {
            if (SEV.HasValue())
            {
                // There are three bands, and they meet at 0.02. Below 0.01 the factor is 1. From
                // 0.01 to 0.02 it rises by 6 per unit, so 0.015 gives 1.03. From 0.02 upward it
                // continues from 1.06 at 3 per unit, so 0.03 gives 1.09.
                if (SEV < 0.01)
                {
                    CMF4r = 1;
                    return;
                }
                
                if (SEV >= 0.01 && SEV < 0.02)
                {
                    // At 0.02 this band would reach 1 + 6 * 0.01 = 1.06, which is where the next
                    // band starts, so there is no jump at the boundary.
                    CMF4r = 1 + 6*(SEV - 0.01);
                    return;
                }
                
                if (SEV >= 0.02)
                {
                    // Example: SEV 0.05 gives 1.06 + 3 * 0.03 = 1.15.
                    CMF4r = 1.06 + 3*(SEV - 0.02);
                    return;
                }
            }
            else
            {
                CMF4r = 1;
            }
        }

        public void Calc_CMF5r()
        {
            // Percent grade maps to three flat steps: up to 3 gives 1, above 3 up to 6 gives 1.10,
            // and above 6 gives 1.16. When Grade has no value, nothing is assigned and CMF5r keeps
            // its earlier value.
            if (Grade.HasValue())
            {
                if (Grade <= 3)
                {
                    CMF5r = 1;
                    return;
                }
                if (Grade > 3 && Grade <= 6)
                {
                    CMF5r = 1.10;
                    return;
                }
                if (Grade > 6)
                {
                    CMF5r = 1.16;
                }
            }
        }

        /// <summary>
        /// CMF6r needs AADT because the effect of each driveway shrinks as volume grows. The term
        /// 0.05 - 0.005 * ln AADT comes down to zero near AADT e^10, which is about 22026.
        /// </summary>
        public void Calc_CMF6r()
        {
            if (AADT.HasValue() && DD.HasValue())
            {
                // Driveway densities below 5 are treated as neutral, and so is 5 itself, where the
                // formula gives 1.
                if (DD < 5)
                {
                    // Densities below 5 return here, before any logarithm is taken.
                    CMF6r = 1;
                    return;
                }
                // Math.Log is the natural log. The denominator is the same expression evaluated at
                // 5 driveways, so DD 5 gives exactly 1. Example: DD 7 and AADT 1000 give ln 6.908,
                // and the shared term is 0.05 - 0.0345 = 0.0155. That makes (0.322 + 0.1082) /
                // (0.322 + 0.0773) = 1.077, read as 1.08.
                CMF6r = (0.322 + (DD) * (0.05 - 0.005 * Math.Log(AADT))) / (0.322 + (5) * (0.05 - 0.005 * Math.Log(AADT)));
            }
        }

        /// <summary>
        /// The flag-driven factors assign a value on every call, so turning a flag off resets its
        /// factor to 1 on the next Calc.
        /// </summary>
        public void Calc_CMF7r()
        {
            // Centerline rumble strips give a fixed 6 percent reduction.
            if (CRS)
            {
                CMF7r = 0.94;
                return;
            }
            CMF7r = 1;
        }

        public void Calc_CMF8r()
        {
            // A passing lane gives a fixed 25 percent reduction.
            if (PassLane)
            {
                CMF8r = 0.75;
                return;
            }
            CMF8r = 1;
        }

        public void Calc_CMF9r()
        {
            // The two-way left-turn lane factor applies only when the lane flag is set and DD has
            // a value. Fewer than 5 driveways gives no reduction.
            if (TWLT && DD.HasValue())
            {
                if (DD < 5)
                {
                    CMF9r = 1;
                    return;
                }

                // Example: DD 10 gives the term (0.047 + 0.24) / (1.199 + 0.287) = 0.193. With the
                // default pLTD 0.5, CMF9r is 1 - 0.7 * 0.193 * 0.5 = 0.932, read as 0.93.
                var term = (0.0047*DD + 0.0024*Math.Pow(DD, 2))/(1.199 + 0.0047*DD + 0.0024*Math.Pow(DD, 2));
                // The term stays below 1, so the reduction grows with DD but never reaches 0.7 *
                // pLTD. At the default DD 5 the term is (0.0235 + 0.06) / (1.199 + 0.0835) =
                // 0.065, which gives 1 - 0.7 * 0.065 * 0.5 = 0.977, read as 0.98.
                CMF9r = 1 - (0.7*term*pLTD);
                return;
            }

            // This line also covers the case where TWLT is off. CMF9r is reset to 1 whenever the
            // lane flag is off or DD lacks a value.
            CMF9r = 1;
        }

        /// <summary>
        /// When RHR lacks a value nothing is assigned, and CMF10r keeps its previous value.
        /// </summary>
        public void Calc_CMF10r()
        {
            if (RHR.HasValue())
            {
                // The divisor equals the numerator at RHR 3, because -0.6869 + 0.0668 * 3 =
                // -0.4865. So the constructor default of 3 gives exactly 1. Each step up
                // multiplies the factor by e^0.0668, so RHR 5 gives 1.14.
                CMF10r = Math.Exp(-0.6869 + 0.0668*RHR)/Math.Exp(-0.4865);
            }
        }

        public void Calc_CMF11r()
        {
            if (SegmentLighting)
            {
                // With the default proportions, CMF11r is 1 - (1 - 0.72 * 0.382 - 0.83 * 0.618) *
                // 0.370. That equals 1 - 0.212 * 0.370 = 0.922, read as 0.92.
                CMF11r = 1 - ((1 - 0.72*pinr - 0.83*ppnr)*pnr);
                return;
            }
            // Without lighting the three proportions are ignored, and CMF11r is 1.
            CMF11r = 1;
        }

        public void Calc_CMF12r()
        {
            // Automated speed enforcement gives a fixed 7 percent reduction.
            if (AutoSpeedEnf)
            {
                CMF12r = 0.93;
                return;
            }
            CMF12r = 1;
        }

        public void Calc_CMFcomb()
        {
            // The combined factor is only assigned when all twelve factors have values. Otherwise
            // CMFcomb keeps its previous value, and so does every count derived from it.
            if (CMF1r.HasValue() && CMF2r.HasValue() && CMF3r.HasValue() && CMF4r.HasValue() && CMF5r.HasValue() && CMF6r.HasValue() && CMF7r.HasValue() && CMF8r.HasValue() && CMF9r.HasValue() && CMF10r.HasValue() && CMF11r.HasValue() && CMF12r.HasValue())
            {
                // The factors multiplied here are the public getters, and each one is already
                // rounded to two decimals, so the product is built from rounded factors rather
                // than from the backing fields. For example, CMF1r 1.04 and CMF3r 1.10 with the
                // other ten at 1 give 1.144, which reads back through CMFcomb as 1.14.
                CMFcomb = CMF1r*CMF2r*CMF3r*CMF4r*CMF5r*CMF6r*CMF7r*CMF8r*CMF9r*CMF10r*CMF11r*CMF12r;
            }
        }

        /// <summary>
        /// The constant e^-0.312 is 0.732 for every segment. Example: AADT 2500 and L 0.75 give
        /// 2500 * 0.75 * 0.000365 * 0.732 = 0.501.
        /// </summary>
        public void Calc_Nspfrs_Total()
        {
            if (AADT.HasValue() && L.HasValue())
            {
                // This is the base prediction before CMFs. It scales with AADT and the rounded L.
                // Example: AADT 1000 and L 1.00 give 1000 * 1 * 365 * 0.000001 * e^-0.312 = 0.365
                // * 0.732 = 0.267.
                Nspfrs_Total = AADT*L*365.00*Math.Pow(10, -6)*Math.Exp(-0.312);
            }
        }

        /// <summary>
        /// k depends on L alone, so AADT, the factors and Cr have no effect on it.
        /// </summary>
        public void Calc_k_Total()
        {
            if (L.HasValue())
            {
                // The dispersion value k is inversely proportional to length, so shorter segments
                // get a larger k. Example: L 0.5 gives 0.472. Get_k returns this value rounded to
                // two decimals.
                k_Total = 0.236/L;
            }
        }

        public void Calc_CSD_Total()
        {
            // CSDTable holds the shares 1, 0.321 and 0.679, so the FI and PDO splits add up to the
            // Total prediction.
            CSD_Total = CSDTable["Total"];
        }

        public void Calc_NspfrsBySD_Total()
        {
            // CSD_Total is 1, so this step only re-rounds the base count, yet it still checks both
            // of its inputs.
            if (Nspfrs_Total.HasValue() && CSD_Total.HasValue())
            {
                // The Total share is 1, so this equals the base prediction, rounded to three
                // decimals.
                NspfrsBySD_Total = Nspfrs_Total*CSD_Total;
            }
        }

        public void Calc_Npredrs_Total()
        {
            if (NspfrsBySD_Total.HasValue() && CMFcomb.HasValue() && Cr.HasValue())
            {
                // The predicted count is the base count times the combined CMF times the
                // calibration factor Cr. All three are rounded getters. Example: 0.267 * 1.04 * 1
                // = 0.278.
                Npredrs_Total = NspfrsBySD_Total*CMFcomb*Cr;
            }
        }

        /// <summary>
        /// Like the other share lookups, this step has no input condition and sets its value on
        /// every Calc.
        /// </summary>
        public void Calc_CSD_FI()
        {
            CSD_FI = CSDTable["FI"];
        }

        public void Calc_NspfrsBySD_FI()
        {
            // Example: the 0.501 base from AADT 2500 and L 0.75 gives 0.501 * 0.321 = 0.161.
            if (Nspfrs_Total.HasValue() && CSD_FI.HasValue())
            {
                // For example, a base prediction of 0.267 gives 0.267 * 0.321 = 0.086 fatal and
                // injury crashes.
                NspfrsBySD_FI = Nspfrs_Total*CSD_FI;
            }
        }

        /// <summary>
        /// Example: 0.086 * 1.04 * 1 = 0.089.
        /// </summary>
        public void Calc_Npredrs_FI()
        {
            if (NspfrsBySD_FI.HasValue() && CMFcomb.HasValue() && Cr.HasValue())
            {
                Npredrs_FI = NspfrsBySD_FI*CMFcomb*Cr;
            }
        }

        public void Calc_CSD_PDO()
        {
            CSD_PDO = CSDTable["PDO"];
        }

        public void Calc_NspfrsBySD_PDO()
        {
            // Example: the same 0.501 base gives 0.501 * 0.679 = 0.340.
            if (Nspfrs_Total.HasValue() && CSD_PDO.HasValue())
            {
                // For example, a base prediction of 0.267 gives 0.267 * 0.679 = 0.181 property
                // damage only crashes.
                NspfrsBySD_PDO = Nspfrs_Total*CSD_PDO;
            }
        }

        /// <summary>
        /// Example: 0.181 * 1.04 * 1 = 0.188. Because each step rounds, FI plus PDO, 0.089 + 0.188
        /// = 0.277, can differ from the Total of 0.278 in the last digit.
        /// </summary>
        public void Calc_Npredrs_PDO()
        {
            if (NspfrsBySD_PDO.HasValue() && CMFcomb.HasValue() && Cr.HasValue())
            {
                Npredrs_PDO = NspfrsBySD_PDO*CMFcomb*Cr;
            }
        }

        public void Calc_PropCollisionTotal_An()
        {
            // The tables store percentages, and dividing by 100 turns them into fractions of the
            // severity's predicted count. Example: 12.1 percent of an Npredrs_Total of 0.278 is
            // 0.034.
            PropCollisionTotal_An = TotalTable["An"]/100;
        }

        /// <summary>
        /// Each severity's crash-type counts come from that severity's own prediction, not from the
        /// Total. So the FI and PDO counts for An use different shares, 3.8 percent and 18.4
        /// percent.
        /// </summary>
        public void Calc_NpredrsTotal_An()
        {
            if (PropCollisionTotal_An.HasValue() && Npredrs_Total.HasValue())
            {
                NpredrsTotal_An = PropCollisionTotal_An*Npredrs_Total;
            }
        }

        public void Calc_PropCollisionFI_An()
        {
            PropCollisionFI_An = FITable["An"]/100;
        }

        /// <summary>
        /// Example: 0.038 of an Npredrs_FI of 0.089 gives 0.003.
        /// </summary>
        public void Calc_NpredrsFI_An()
        {
            if (PropCollisionFI_An.HasValue() && Npredrs_FI.HasValue())
            {
                NpredrsFI_An = PropCollisionFI_An*Npredrs_FI;
            }
        }

        public void Calc_PropCollisionPDO_An()
        {
            PropCollisionPDO_An = PDOTable["An"]/100;
        }

        /// <summary>
        /// Example: 0.184 of an Npredrs_PDO of 0.188 gives 0.035.
        /// </summary>
        public void Calc_NpredrsPDO_An()
        {
            if (PropCollisionPDO_An.HasValue() && Npredrs_PDO.HasValue())
            {
                NpredrsPDO_An = PropCollisionPDO_An*Npredrs_PDO;
            }
        }

        public void Calc_PropCollisionTotal_B()
        {
            PropCollisionTotal_B = TotalTable["B"]/100;
        }

        public void Calc_NpredrsTotal_B()
        {
            if (PropCollisionTotal_B.HasValue() && Npredrs_Total.HasValue())
            {
                // Example: 0.002 of 0.278 is 0.000556, which reads as 0.001.
                NpredrsTotal_B = PropCollisionTotal_B*Npredrs_Total;
            }
        }

        public void Calc_PropCollisionFI_B()
        {
            PropCollisionFI_B = FITable["B"]/100;
        }

        public void Calc_NpredrsFI_B()
        {
            if (PropCollisionFI_B.HasValue() && Npredrs_FI.HasValue())
            {
                // Example: 0.004 of 0.089 is 0.000356, which reads as 0.000, so a very small share
                // can disappear from the displayed counts.
                NpredrsFI_B = PropCollisionFI_B*Npredrs_FI;
            }
        }

        public void Calc_PropCollisionPDO_B()
        {
            PropCollisionPDO_B = PDOTable["B"]/100;
        }

        public void Calc_NpredrsPDO_B()
        {
            if (PropCollisionPDO_B.HasValue() && Npredrs_PDO.HasValue())
            {
                NpredrsPDO_B = PropCollisionPDO_B*Npredrs_PDO;
            }
        }

        public void Calc_PropCollisionTotal_Pe()
        {
            PropCollisionTotal_Pe = TotalTable["Pe"]/100;
        }

        public void Calc_NpredrsTotal_Pe()
        {
            if (PropCollisionTotal_Pe.HasValue() && Npredrs_Total.HasValue())
            {
                // Every count follows the same pattern. Its share step must run first, because the
                // count reads the share back through the rounded getter.
                NpredrsTotal_Pe = PropCollisionTotal_Pe*Npredrs_Total;
            }
        }

        public void Calc_PropCollisionFI_Pe()
        {
            PropCollisionFI_Pe = FITable["Pe"]/100;
        }

        public void Calc_NpredrsFI_Pe()
        {
            if (PropCollisionFI_Pe.HasValue() && Npredrs_FI.HasValue())
            {
                NpredrsFI_Pe = PropCollisionFI_Pe*Npredrs_FI;
            }
        }

        public void Calc_PropCollisionPDO_Pe()
        {
            PropCollisionPDO_Pe = PDOTable["Pe"]/100;
        }

        public void Calc_NpredrsPDO_Pe()
        {
            if (PropCollisionPDO_Pe.HasValue() && Npredrs_PDO.HasValue())
            {
                NpredrsPDO_Pe = PropCollisionPDO_Pe*Npredrs_PDO;
            }
        }

        public void Calc_PropCollisionTotal_Ov()
        {
            PropCollisionTotal_Ov = TotalTable["Ov"]/100;
        }

        public void Calc_NpredrsTotal_Ov()
        {
            if (PropCollisionTotal_Ov.HasValue() && Npredrs_Total.HasValue())
            {
                // Example: 0.025 of 0.278 gives 0.007.
                NpredrsTotal_Ov = PropCollisionTotal_Ov*Npredrs_Total;
            }
        }

        public void Calc_PropCollisionFI_Ov()
        {
            PropCollisionFI_Ov = FITable["Ov"]/100;
        }

        public void Calc_NpredrsFI_Ov()
        {
            if (PropCollisionFI_Ov.HasValue() && Npredrs_FI.HasValue())
            {
                // Example: 0.037 of 0.089 gives 0.003.
                NpredrsFI_Ov = PropCollisionFI_Ov*Npredrs_FI;
            }
        }

        public void Calc_PropCollisionPDO_Ov()
        {
            PropCollisionPDO_Ov = PDOTable["Ov"]/100;
        }

        public void Calc_NpredrsPDO_Ov()
        {
            if (PropCollisionPDO_Ov.HasValue() && Npredrs_PDO.HasValue())
            {
                NpredrsPDO_Ov = PropCollisionPDO_Ov*Npredrs_PDO;
            }
        }

        public void Calc_PropCollisionTotal_RoR()
        {
            PropCollisionTotal_RoR = TotalTable["RoR"]/100;
        }

        public void Calc_NpredrsTotal_RoR()
        {
            if (PropCollisionTotal_RoR.HasValue() && Npredrs_Total.HasValue())
            {
                // RoR has the largest single crash-type share in all three tables. Example: 0.521
                // of 0.278 gives 0.145.
                NpredrsTotal_RoR = PropCollisionTotal_RoR*Npredrs_Total;
            }
        }

        public void Calc_PropCollisionFI_RoR()
        {
            PropCollisionFI_RoR = FITable["RoR"]/100;
        }

        public void Calc_NpredrsFI_RoR()
        {
            if (PropCollisionFI_RoR.HasValue() && Npredrs_FI.HasValue())
            {
                // Example: 0.545 of 0.089 gives 0.049.
                NpredrsFI_RoR = PropCollisionFI_RoR*Npredrs_FI;
            }
        }

        public void Calc_PropCollisionPDO_RoR()
        {
            PropCollisionPDO_RoR = PDOTable["RoR"]/100;
        }

        public void Calc_NpredrsPDO_RoR()
        {
            if (PropCollisionPDO_RoR.HasValue() && Npredrs_PDO.HasValue())
            {
                // Example: 0.505 of 0.188 gives 0.095.
                NpredrsPDO_RoR = PropCollisionPDO_RoR*Npredrs_PDO;
            }
        }

        public void Calc_PropCollisionTotal_OSVC()
        {
            PropCollisionTotal_OSVC = TotalTable["OSVC"]/100;
        }

        public void Calc_NpredrsTotal_OSVC()
        {
            if (PropCollisionTotal_OSVC.HasValue() && Npredrs_Total.HasValue())
            {
                NpredrsTotal_OSVC = PropCollisionTotal_OSVC*Npredrs_Total;
            }
        }

        public void Calc_PropCollisionFI_OSVC()
        {
            PropCollisionFI_OSVC = FITable["OSVC"]/100;
        }

        public void Calc_NpredrsFI_OSVC()
        {
            if (PropCollisionFI_OSVC.HasValue() && Npredrs_FI.HasValue())
            {
                // Example: 0.007 of 0.089 is 0.000623, which reads as 0.001.
                NpredrsFI_OSVC = PropCollisionFI_OSVC*Npredrs_FI;
            }
        }

        public void Calc_PropCollisionPDO_OSVC()
        {
            PropCollisionPDO_OSVC = PDOTable["OSVC"]/100;
        }

        public void Calc_NpredrsPDO_OSVC()
        {
            if (PropCollisionPDO_OSVC.HasValue() && Npredrs_PDO.HasValue())
            {
                NpredrsPDO_OSVC = PropCollisionPDO_OSVC*Npredrs_PDO;
            }
        }

        public void Calc_PropCollisionTotal_TotalSVC()
        {
            // TSVC is the subtotal row of the single-vehicle types, not a separate type. Its count
            // equals the sum of the An to OSVC counts, apart from rounding.
            PropCollisionTotal_TotalSVC = TotalTable["TSVC"]/100;
        }

        public void Calc_NpredrsTotal_TotalSVC()
        {
            if (PropCollisionTotal_TotalSVC.HasValue() && Npredrs_Total.HasValue())
            {
                // Example: 0.693 of 0.278 gives 0.193. The six single-vehicle counts read as
                // 0.034, 0.001, 0.001, 0.007, 0.145 and 0.006, which sum to 0.194 because each one
                // is rounded separately.
                NpredrsTotal_TotalSVC = PropCollisionTotal_TotalSVC*Npredrs_Total;
            }
        }

        public void Calc_PropCollisionFI_TotalSVC()
        {
            PropCollisionFI_TotalSVC = FITable["TSVC"]/100;
        }

        public void Calc_NpredrsFI_TotalSVC()
        {
            if (PropCollisionFI_TotalSVC.HasValue() && Npredrs_FI.HasValue())
            {
                // Example: 0.638 of 0.089 gives 0.057.
                NpredrsFI_TotalSVC = PropCollisionFI_TotalSVC*Npredrs_FI;
            }
        }

        public void Calc_PropCollisionPDO_TotalSVC()
        {
            PropCollisionPDO_TotalSVC = PDOTable["TSVC"]/100;
        }

        public void Calc_NpredrsPDO_TotalSVC()
        {
            if (PropCollisionPDO_TotalSVC.HasValue() && Npredrs_PDO.HasValue())
            {
                // Example: 0.735 of 0.188 gives 0.138.
                NpredrsPDO_TotalSVC = PropCollisionPDO_TotalSVC*Npredrs_PDO;
            }
        }

        public void Calc_PropCollisionTotal_A()
        {
            PropCollisionTotal_A = TotalTable["A"]/100;
        }

        public void Calc_NpredrsTotal_A()
        {
            if (PropCollisionTotal_A.HasValue() && Npredrs_Total.HasValue())
            {
                // Example: 0.085 of 0.278 gives 0.024.
                NpredrsTotal_A = PropCollisionTotal_A*Npredrs_Total;
            }
        }

        public void Calc_PropCollisionFI_A()
        {
            PropCollisionFI_A = FITable["A"]/100;
        }

        public void Calc_NpredrsFI_A()
        {
            if (PropCollisionFI_A.HasValue() && Npredrs_FI.HasValue())
            {
                NpredrsFI_A = PropCollisionFI_A*Npredrs_FI;
            }
        }

        public void Calc_PropCollisionPDO_A()
        {
            PropCollisionPDO_A = PDOTable["A"]/100;
        }

        public void Calc_NpredrsPDO_A()
        {
            if (PropCollisionPDO_A.HasValue() && Npredrs_PDO.HasValue())
            {
                NpredrsPDO_A = PropCollisionPDO_A*Npredrs_PDO;
            }
        }

        public void Calc_PropCollisionTotal_HO()
        {
            PropCollisionTotal_HO = TotalTable["HO"]/100;
        }

        public void Calc_NpredrsTotal_HO()
        {
            if (PropCollisionTotal_HO.HasValue() && Npredrs_Total.HasValue())
            {
                // Example: 0.016 of 0.278 gives 0.004.
                NpredrsTotal_HO = PropCollisionTotal_HO*Npredrs_Total;
            }
        }

        public void Calc_PropCollisionFI_HO()
        {
            PropCollisionFI_HO = FITable["HO"]/100;
        }

        public void Calc_NpredrsFI_HO()
        {
            if (PropCollisionFI_HO.HasValue() && Npredrs_FI.HasValue())
            {
                NpredrsFI_HO = PropCollisionFI_HO*Npredrs_FI;
            }
        }

        public void Calc_PropCollisionPDO_HO()
        {
            PropCollisionPDO_HO = PDOTable["HO"]/100;
        }

        public void Calc_NpredrsPDO_HO()
        {
            if (PropCollisionPDO_HO.HasValue() && Npredrs_PDO.HasValue())
            {
                NpredrsPDO_HO = PropCollisionPDO_HO*Npredrs_PDO;
            }
        }

        public void Calc_PropCollisionTotal_RE()
        {
            PropCollisionTotal_RE = TotalTable["RE"]/100;
        }

        public void Calc_NpredrsTotal_RE()
        {
            if (PropCollisionTotal_RE.HasValue() && Npredrs_Total.HasValue())
            {
                // RE has the largest multi-vehicle share in every table. Example: 0.142 of 0.278
                // gives 0.039.
                NpredrsTotal_RE = PropCollisionTotal_RE*Npredrs_Total;
            }
        }

        public void Calc_PropCollisionFI_RE()
        {
            PropCollisionFI_RE = FITable["RE"]/100;
        }

        public void Calc_NpredrsFI_RE()
        {
            if (PropCollisionFI_RE.HasValue() && Npredrs_FI.HasValue())
            {
                NpredrsFI_RE = PropCollisionFI_RE*Npredrs_FI;
            }
        }

        public void Calc_PropCollisionPDO_RE()
        {
            PropCollisionPDO_RE = PDOTable["RE"]/100;
        }

        public void Calc_NpredrsPDO_RE()
        {
            if (PropCollisionPDO_RE.HasValue() && Npredrs_PDO.HasValue())
            {
                NpredrsPDO_RE = PropCollisionPDO_RE*Npredrs_PDO;
            }
        }

        public void Calc_PropCollisionTotal_SS()
        {
            PropCollisionTotal_SS = TotalTable["SS"]/100;
        }

        public void Calc_NpredrsTotal_SS()
        {
            if (PropCollisionTotal_SS.HasValue() && Npredrs_Total.HasValue())
            {
                // Example: 0.037 of 0.278 gives 0.010.
                NpredrsTotal_SS = PropCollisionTotal_SS*Npredrs_Total;
            }
        }

        public void Calc_PropCollisionFI_SS()
        {
            PropCollisionFI_SS = FITable["SS"]/100;
        }

        public void Calc_NpredrsFI_SS()
        {
            if (PropCollisionFI_SS.HasValue() && Npredrs_FI.HasValue())
            {
                NpredrsFI_SS = PropCollisionFI_SS*Npredrs_FI;
            }
        }

        public void Calc_PropCollisionPDO_SS()
        {
            PropCollisionPDO_SS = PDOTable["SS"]/100;
        }

        public void Calc_NpredrsPDO_SS()
        {
            if (PropCollisionPDO_SS.HasValue() && Npredrs_PDO.HasValue())
            {
                NpredrsPDO_SS = PropCollisionPDO_SS*Npredrs_PDO;
            }
        }

        public void Calc_PropCollisionTotal_OMVC()
        {
            PropCollisionTotal_OMVC = TotalTable["OMVC"]/100;
        }

        public void Calc_NpredrsTotal_OMVC()
        {
            if (PropCollisionTotal_OMVC.HasValue() && Npredrs_Total.HasValue())
            {
                // Example: 0.027 of 0.278 gives 0.008.
                NpredrsTotal_OMVC = PropCollisionTotal_OMVC*Npredrs_Total;
            }
        }

        public void Calc_PropCollisionFI_OMVC()
        {
            PropCollisionFI_OMVC = FITable["OMVC"]/100;
        }

        public void Calc_NpredrsFI_OMVC()
        {
            if (PropCollisionFI_OMVC.HasValue() && Npredrs_FI.HasValue())
            {
                NpredrsFI_OMVC = PropCollisionFI_OMVC*Npredrs_FI;
            }
        }

        public void Calc_PropCollisionPDO_OMVC()
        {
            PropCollisionPDO_OMVC = PDOTable["OMVC"]/100;
        }

        public void Calc_NpredrsPDO_OMVC()
        {
            if (PropCollisionPDO_OMVC.HasValue() && Npredrs_PDO.HasValue())
            {
                NpredrsPDO_OMVC = PropCollisionPDO_OMVC*Npredrs_PDO;
            }
        }

        public void Calc_PropCollisionTotal_TotalMVC()
        {
            // TMVC is the subtotal row of the multi-vehicle types. TSVC and TMVC together cover
            // 100 percent of each severity.
            PropCollisionTotal_TotalMVC = TotalTable["TMVC"]/100;
        }

        public void Calc_NpredrsTotal_TotalMVC()
        {
            if (PropCollisionTotal_TotalMVC.HasValue() && Npredrs_Total.HasValue())
            {
                // Example: 0.307 of 0.278 gives 0.085, and together with the single-vehicle 0.193
                // that makes 0.278 again.
                NpredrsTotal_TotalMVC = PropCollisionTotal_TotalMVC*Npredrs_Total;
            }
        }

        public void Calc_PropCollisionFI_TotalMVC()
        {
            PropCollisionFI_TotalMVC = FITable["TMVC"]/100;
        }

        public void Calc_NpredrsFI_TotalMVC()
        {
            if (PropCollisionFI_TotalMVC.HasValue() && Npredrs_FI.HasValue())
            {
                // Example: 0.362 of 0.089 gives 0.032, and 0.057 + 0.032 = 0.089.
                NpredrsFI_TotalMVC = PropCollisionFI_TotalMVC*Npredrs_FI;
            }
        }

        public void Calc_PropCollisionPDO_TotalMVC()
        {
            PropCollisionPDO_TotalMVC = PDOTable["TMVC"]/100;
        }

        public void Calc_NpredrsPDO_TotalMVC()
        {
            if (PropCollisionPDO_TotalMVC.HasValue() && Npredrs_PDO.HasValue())
            {
                // Example: 0.265 of 0.188 gives 0.050, and 0.138 + 0.050 = 0.188.
                NpredrsPDO_TotalMVC = PropCollisionPDO_TotalMVC*Npredrs_PDO;
            }
        }

        /// <summary>
        /// A rate needs both a prediction and a length. When either one is missing, the old rate
        /// stays.
        /// </summary>
        public void Calc_CrashRateTotal()
        {
            if (Npredrs_Total.HasValue() && L.HasValue())
            {
                // The crash rate is predicted crashes per year divided by length, and the getter
                // shows one decimal. Example: 0.278 over L 0.5 gives 0.556, read as 0.6.
                CrashRateTotal = Npredrs_Total/L;
            }
        }

        public void Calc_CrashRateFI()
        {
            if (Npredrs_FI.HasValue() && L.HasValue())
            {
                // Example: 0.089 over L 0.5 gives 0.178, read as 0.2.
                CrashRateFI = Npredrs_FI/L;
            }
        }

        public void Calc_CrashRatePDO()
        {
            if (Npredrs_PDO.HasValue() && L.HasValue())
            {
                // Example: 0.188 over L 0.5 gives 0.376, read as 0.4. Each rate is rounded on its
                // own, so the FI and PDO rates need not add up to the Total rate.
                CrashRatePDO = Npredrs_PDO/L;
            }
        }
        public void Calc_Observed_Total()
        {
            // When both counts are present, the total is recomputed from them. This overwrites any
            // value set directly on Observed_Total.
            if (Observed_FI.HasValue() && Observed_PDO.HasValue())
            {
                // Example: 2 FI crashes and 5 PDO crashes give a total of 7.
                Observed_Total = Observed_FI + Observed_PDO;
            }
            else if (Observed_FI.HasValue() || Observed_PDO.HasValue())
            {
                // When only one of the two counts has a value, -666 is stored instead of a partial
                // sum. When neither has a value, Observed_Total is left as it was.
                Observed_Total = -666;
            }
        }

        /// <summary>
        /// The steps run in dependency order: the twelve CMFs, then CMFcomb, then the base
        /// prediction and severity split, then Npredrs, then the crash-type shares and counts, then
        /// rates, then the observed total. Each step reads earlier results through their getters,
        /// and most steps do nothing when an input lacks a value. A step moved ahead of its inputs
        /// would therefore use whatever the previous run left behind, and would raise no error.
        /// </summary>
        public override void Calc()
        {
            // Each step has its own ProfileRegion. The using block disposes the region when the
            // step finishes, including when the step throws.
            using (new ProfileRegion("CMF1r"))
            {
                Calc_CMF1r();
            }

            using (new ProfileRegion("CMF2r"))
            {
                Calc_CMF2r();
            }

            using (new ProfileRegion("CMF3r"))
            {
                Calc_CMF3r();
            }

            using (new ProfileRegion("CMF4r"))
            {
                Calc_CMF4r();
            }

            using (new ProfileRegion("CMF5r"))
            {
                Calc_CMF5r();
            }

            using (new ProfileRegion("CMF6r"))
            {
                Calc_CMF6r();
            }

            using (new ProfileRegion("CMF7r"))
            {
                Calc_CMF7r();
            }

            using (new ProfileRegion("CMF8r"))
            {
                Calc_CMF8r();
            }

            using (new ProfileRegion("CMF9r"))
            {
                Calc_CMF9r();
            }

            using (new ProfileRegion("CMF10r"))
            {
                Calc_CMF10r();
            }

            using (new ProfileRegion("CMF11r"))
            {
                Calc_CMF11r();
            }

            using (new ProfileRegion("CMF12r"))
            {
                Calc_CMF12r();
            }

            // CMFcomb comes after the twelve factor steps because it reads all of them.
            using (new ProfileRegion("CMFComb"))
            {
                Calc_CMFcomb();
            }

            using (new ProfileRegion("pra"))
            {
                // The base count needs only AADT and L, but it has to run before the three
                // NspfrsBySD steps below, which read it.
                Calc_Nspfrs_Total();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_k_Total();
            }
            using (new ProfileRegion("pra"))
            {
                // All three severity shares are set before any NspfrsBySD step reads them.
                Calc_CSD_Total();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_CSD_FI();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_CSD_PDO();
            }

            using (new ProfileRegion("pra"))
            {
                Calc_NspfrsBySD_Total();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NspfrsBySD_FI();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NspfrsBySD_PDO();
            }
            using (new ProfileRegion("pra"))
            {
                // The three Npredrs steps run after CMFcomb and after the severity split, because
                // each one multiplies the two.
                Calc_Npredrs_Total();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_Npredrs_FI();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_Npredrs_PDO();
            }

            using (new ProfileRegion("pra"))
            {
                // From here, each crash type runs as share then count, for Total, FI and PDO in
                // turn. Every count reads the share set just before it.
                Calc_PropCollisionTotal_An();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsTotal_An();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionFI_An();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsFI_An();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionPDO_An();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsPDO_An();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionTotal_B();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsTotal_B();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionFI_B();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsFI_B();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionPDO_B();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsPDO_B();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionTotal_Pe();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsTotal_Pe();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionFI_Pe();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsFI_Pe();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionPDO_Pe();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsPDO_Pe();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionTotal_Ov();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsTotal_Ov();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionFI_Ov();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsFI_Ov();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionPDO_Ov();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsPDO_Ov();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionTotal_RoR();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsTotal_RoR();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionFI_RoR();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsFI_RoR();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionPDO_RoR();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsPDO_RoR();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionTotal_OSVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsTotal_OSVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionFI_OSVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsFI_OSVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionPDO_OSVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsPDO_OSVC();
            }
            // The subtotal rows run in the same order as the other rows. No step adds up the
            // individual crash-type counts.
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionTotal_TotalSVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsTotal_TotalSVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionFI_TotalSVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsFI_TotalSVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionPDO_TotalSVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsPDO_TotalSVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionTotal_A();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsTotal_A();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionFI_A();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsFI_A();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionPDO_A();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsPDO_A();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionTotal_HO();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsTotal_HO();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionFI_HO();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsFI_HO();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionPDO_HO();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsPDO_HO();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionTotal_RE();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsTotal_RE();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionFI_RE();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsFI_RE();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionPDO_RE();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsPDO_RE();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionTotal_SS();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsTotal_SS();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionFI_SS();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsFI_SS();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionPDO_SS();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsPDO_SS();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionTotal_OMVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsTotal_OMVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionFI_OMVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsFI_OMVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionPDO_OMVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsPDO_OMVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionTotal_TotalMVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsTotal_TotalMVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionFI_TotalMVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsFI_TotalMVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_PropCollisionPDO_TotalMVC();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_NpredrsPDO_TotalMVC();
            }

            // Rates divide the final predictions, so they run after all three Npredrs steps.
            using (new ProfileRegion("pra"))
            {
                Calc_CrashRateTotal();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_CrashRateFI();
            }
            using (new ProfileRegion("pra"))
            {
                Calc_CrashRatePDO();
            }

            // The observed total reads no predicted value, so its position at the end does not
            // change any result. It is also the one step that runs without a ProfileRegion.
            Calc_Observed_Total();
            
        }

        #endregion

        /// <summary>
        /// The order FI, PDO, Total matches GetObservedCrashes, and callers rely on the positions.
        /// </summary>
        public override Tuple<double, double, double> GetPredictedCrashes()
        {
            // The values come from the rounded getters, so callers receive predictions with three
            // decimals.
            return new Tuple<double, double, double>(Npredrs_FI, Npredrs_PDO, Npredrs_Total);
        }

        /// <summary>
        /// Observed_Total can carry the -666 marker from Calc_Observed_Total.
        /// </summary>
        public override Tuple<double, double, double> GetObservedCrashes()
        {
            // The integer counts widen to double so they fit the shared tuple type.
            return new Tuple<double, double, double>(Observed_FI, Observed_PDO, Observed_Total);
        }

        /// <summary>
        /// This returns the dispersion value k computed from length in Calc_k_Total.
        /// </summary>
        public override double Get_k()
        {
            // The value is whatever the last Calc left, or a value assigned through the public
            // k_Total setter since that run.
            return k_Total;
        }

        /// <summary>
        /// Each key is the whole-foot bin stored in SW. Measured widths are rounded into these
        /// ranges, and 8 also covers anything wider.
        /// </summary>
        [XmlIgnore]
        public static IDictionary<int, string> ShoulderWidthList = new Dictionary<int, string>
        {
            {0, "0-ft (0.5-ft or less)"},
            {1, "1-ft (0.6-ft to 1.5-ft)"},
            {2, "2-ft (1.6-ft to 2.5-ft)"},
            {3, "3-ft (2.6-ft to 3.5-ft)"},
            {4, "4-ft (3.6-ft to 4.5-ft)"},
            {5, "5-ft (4.6-ft to 5.5-ft)"},
            {6, "6-ft (5.6-ft to 6.5-ft)"},
            {7, "7-ft (6.6-ft to 7.5-ft)"},
            {8, "8-ft or more (7.6-ft or more)"},
        };

        /// <summary>
        /// These keys are the only LW values the CMF1r switch recognises. 9 also covers narrower
        /// lanes, and 12 also covers wider ones.
        /// </summary>
        [XmlIgnore]
        public static IDictionary<double, string> LaneWidthList = new Dictionary<double, string>
        {
            {9d, "9-ft or less (9.2-ft or less)"},
            {9.5, "9.5-ft (9.3-ft to 9.7-ft)"},
            {10d, "10-ft (9.8-ft to 10.2-ft)"},
            {10.5, "10.5-ft (10.3-ft to 10.7-ft)"},
            {11d, "11-ft (10.8-ft to 11.2-ft)"},
            {11.5, "11.5-ft (11.3-ft to 11.7-ft)"},
            {12d, "12-ft or more (11.8-ft or more)"},
        };

        #region Tables / Constants

        /// <summary>
        /// The rows are keyed by AADT end point and lane width, and are used only outside 400 to
        /// 2000. The 12-ft row is 1 at both ends because it is the base width.
        /// </summary>
        [XmlIgnore]
        public static TupleList<int, double, double> CMFRATable = new TupleList<int, double, double>
        {
            {400, 9, 1.05},
            {400, 9.5, 1.04},
            {400, 10, 1.02},
            {400, 10.5, 1.02},
            {400, 11, 1.01},
            {400, 11.5, 1.01},
            {400, 12, 1},

            {2000, 9, 1.50},
            {2000, 9.5, 1.40},
            {2000, 10, 1.30},
            {2000, 10.5, 1.18},
            {2000, 11, 1.05},
            {2000, 11.5, 1.03},
            {2000, 12, 1},
        };

        /// <summary>
        /// The rows are keyed by AADT end point and shoulder width. 6 ft is the base, with a value
        /// of 1, and wider shoulders go below 1.
        /// </summary>
        [XmlIgnore]
        public static TupleList<int, int, double> CMFWRATable = new TupleList<int, int, double>
        {
            {400, 0, 1.10},
            {400, 1, 1.09},
            {400, 2, 1.07},
            {400, 3, 1.05},
            {400, 4, 1.02},
            {400, 5, 1.01},
            {400, 6, 1},
            {400, 7, 0.99},
            {400, 8, 0.98},

            {2000, 0, 1.50},
            {2000, 1, 1.40},
            {2000, 2, 1.30},
            {2000, 3, 1.23},
            {2000, 4, 1.15},
            {2000, 5, 1.08},
            {2000, 6, 1},
            {2000, 7, 0.94},
            {2000, 8, 0.87},
        };

        /// <summary>
        /// The rows are keyed by shoulder type, then width. Paved is 1 at every width, so only the
        /// other types adjust CMF2r.
        /// </summary>
        [XmlIgnore]
        public static TupleList<Ch10ShoulderTypes, int, double> CMFTRATable = new TupleList<Ch10ShoulderTypes, int, double>
        {
            {Ch10ShoulderTypes.Paved, 0, 1},
            {Ch10ShoulderTypes.Gravel, 0, 1},
            {Ch10ShoulderTypes.Composite, 0, 1},
            {Ch10ShoulderTypes.Turf, 0, 1},
            {Ch10ShoulderTypes.Paved, 1, 1},
            {Ch10ShoulderTypes.Gravel, 1, 1},
            {Ch10ShoulderTypes.Composite, 1, 1.01},
            {Ch10ShoulderTypes.Turf, 1, 1.01},
            {Ch10ShoulderTypes.Paved, 2, 1},
            {Ch10ShoulderTypes.Gravel, 2, 1.01},
            {Ch10ShoulderTypes.Composite, 2, 1.02},
            {Ch10ShoulderTypes.Turf, 2, 1.03},
            {Ch10ShoulderTypes.Paved, 3, 1},
            {Ch10ShoulderTypes.Gravel, 3, 1.01},
            {Ch10ShoulderTypes.Composite, 3, 1.02},
            {Ch10ShoulderTypes.Turf, 3, 1.04},
            {Ch10ShoulderTypes.Paved, 4, 1},
            {Ch10ShoulderTypes.Gravel, 4, 1.01},
            {Ch10ShoulderTypes.Composite, 4, 1.03},
            {Ch10ShoulderTypes.Turf, 4, 1.05},
            {Ch10ShoulderTypes.Paved, 5, 1},
            {Ch10ShoulderTypes.Gravel, 5, 1.02},
            {Ch10ShoulderTypes.Composite, 5, 1.04},
            {Ch10ShoulderTypes.Turf, 5, 1.07},
            {Ch10ShoulderTypes.Paved, 6, 1},
            {Ch10ShoulderTypes.Gravel, 6, 1.02},
            {Ch10ShoulderTypes.Composite, 6, 1.04},
            {Ch10ShoulderTypes.Turf, 6, 1.08},
            {Ch10ShoulderTypes.Paved, 7, 1},
            {Ch10ShoulderTypes.Gravel, 7, 1.02},
            {Ch10ShoulderTypes.Composite, 7, 1.05},
            {Ch10ShoulderTypes.Turf, 7, 1.10},
            {Ch10ShoulderTypes.Paved, 8, 1},
            {Ch10ShoulderTypes.Gravel, 8, 1.02},
            {Ch10ShoulderTypes.Composite, 8, 1.06},
            {Ch10ShoulderTypes.Turf, 8, 1.11},
        };

        /// <summary>
        /// FI and PDO add up to the Total share of 1. Changing one of them without the other breaks
        /// that split.
        /// </summary>
        [XmlIgnore]
        public static TupleList<string, double> CSDTable = new TupleList<string, double>
        {
            {"Total", 1},
            {"FI", 0.321},
            {"PDO", 0.679},
        };

        /// <summary>
        /// Each table is in percent. The first six rows add up to TSVC, the next five add up to
        /// TMVC, and TSVC plus TMVC is 100. For example, 12.1 + 0.2 + 0.3 + 2.5 + 52.1 + 2.1 =
        /// 69.3. Editing a row means updating its subtotal.
        /// </summary>
        [XmlIgnore]
        public static TupleList<string, double> TotalTable = new TupleList<string, double>
        {
            {"An", 12.1},
            {"B", 0.2},
            {"Pe", 0.3},
            {"Ov", 2.5},
            {"RoR", 52.1},
            {"OSVC", 2.1},
            {"TSVC", 69.3},
            {"A", 8.5},
            {"HO", 1.6},
            {"RE", 14.2},
            {"SS", 3.7},
            {"OMVC", 2.7},
            {"TMVC", 30.7},
        };

        /// <summary>
        /// The same structure applies here: 63.8 for single-vehicle plus 36.2 for multi-vehicle
        /// gives 100.
        /// </summary>
        [XmlIgnore]
        public static TupleList<string, double> FITable = new TupleList<string, double>
        {
            {"An", 3.8},
            {"B", 0.4},
            {"Pe", 0.7},
            {"Ov", 3.7},
            {"RoR", 54.5},
            {"OSVC", 0.7},
            {"TSVC", 63.8},
            {"A", 10},
            {"HO", 3.4},
            {"RE", 16.4},
            {"SS", 3.8},
            {"OMVC", 2.6},
            {"TMVC", 36.2},
        };

        /// <summary>
        /// The same structure applies here: 73.5 for single-vehicle plus 26.5 for multi-vehicle
        /// gives 100.
        /// </summary>
        [XmlIgnore]
        public static TupleList<string, double> PDOTable = new TupleList<string, double>
        {
            {"An", 18.4},
            {"B", 0.1},
            {"Pe", 0.1},
            {"Ov", 1.5},
            {"RoR", 50.5},
            {"OSVC", 2.9},
            {"TSVC", 73.5},
            {"A", 7.2},
            {"HO", 0.3},
            {"RE", 12.2},
            {"SS", 3.8},
            {"OMVC", 3},
            {"TMVC", 26.5},
        };

        #endregion
	}
}
