/*
 * Computes a crash modification factor (CMF_SP) for a site from four lane-width categories, a
 * facility type and AADT, and applies it to the observed crash count. Setters for PropLW and AADT
 * record range errors in the shared _Errors map and raise change notifications, and Calc does
 * nothing while that map has any entry. Calc resets results to -666, then either looks CMF_SP up
 * in the static tables chosen by facility type and AADT band (non-custom) or defers to base.Calc
 * (custom), and then derives SPCrashes and TotalCrashes. InheritFromParent copies inputs from
 * another site of this type and recalculates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;

namespace MelvoVan.Core.CMFs
{
    /// <summary>
    /// Instances hold only the inputs and the results inherited from CMFSiteBase; the lookup tables
    /// below are static, so every instance shares them. The ProtoMember numbers 1 to 7 identify
    /// stored fields, so changing them breaks reading data that was already serialized.
    /// </summary>
    [global::ProtoBuf.ProtoContract]
    public class CMF_LaneWidth : CMFSiteBase
    {
        /// <summary>
        /// Starts the standard errors and CMFs at -666 and the bound fields (_CMFLB, _CMFUB,
        /// _CMF_SPLB, _CMF_SPUB) at -6666; Calc and Calc_CMF_SP later write these same two values
        /// back when they reset results.
        /// </summary>
        public CMF_LaneWidth()
            : base()
        {
            _StandardError_Total = -666;
            _StandardError_FI = -666;
            _StandardError_PDO = -666;
            _CMF_FI = -666;
            _CMF_PDO = -666;
            _CMFLB = -6666;
            _CMFUB = -6666;
            _CMF_SPLB = -6666;
            _CMF_SPUB = -6666;
        }

        public CMF_LaneWidth(CMF_LaneWidth other)
            : this()
        {
        }

        /// <summary>
        /// A null site leaves this object untouched. Otherwise the base copy runs first, then this
        /// type's inputs are taken from the parent and everything is recalculated.
        /// </summary>
        public override void InheritFromParent(CMFSiteBase site)
        {
            if (site != null)
            {
                base.InheritFromParent(site);
                // The parent must be a CMF_LaneWidth, because the result of this cast is
                // dereferenced on the next line without a null check.
                CMF_LaneWidth source = site as CMF_LaneWidth;

                // These writes go to the backing fields, not the setters, so no range check
                // updates _Errors, no change notification is raised, and setting FacilityType here
                // does not reapply its default PropLW.
                this._FacilityType = source.FacilityType;
                this._PropLW = source.PropLW;
                this._ERLW = source.ERLW;
                this._PRLW = source.PRLW;
                this._ELLW = source.ELLW;
                this._PLLW = source.PLLW;

                // This site keeps its own AADT when HasValue() reports one; only otherwise is the
                // parent's value taken.
                if (!_AADT.HasValue())
                    this._AADT = source.AADT;

                this._Observed_FI = source.Observed_FI;
                this._Observed_PDO = source.Observed_PDO;
                this._Observed_Total = source.Observed_Total;

                // Calc runs once after all inputs are copied, so the results reflect the complete
                // inherited state and not a partly copied one.
                this.Calc();
            }
        }


        /// <summary>
        /// Nullable so that a new site has no facility type until one is chosen, which keeps
        /// Calc_CMF_SP from running.
        /// </summary>
        private CMF_LaneShoulderWidth_FacilityType? _FacilityType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true)]
        public CMF_LaneShoulderWidth_FacilityType? FacilityType
        {
            get { return _FacilityType; }
            set
            {
                // Assigning null, or the value already held, is ignored, so once a facility type
                // is set it can only be replaced and never cleared.
                if (_FacilityType != value && value.HasValue)
                {
                    _FacilityType = value;

                    //"Default" property is set here
                    if (_FacilityType == CMF_LaneShoulderWidth_FacilityType.RuralTwoLaneRoadways)
                    {
                        // Goes through the PropLW setter, so the default is range-checked and
                        // raises its own notification before FacilityType's. Any facility type
                        // other than these three leaves PropLW as it was.
                        PropLW = 0.574;
                    }
                    else if(_FacilityType == CMF_LaneShoulderWidth_FacilityType.UndividedRuralMultilaneHighways)
                    {
                        PropLW = 0.345;
                    }
                    else if (_FacilityType == CMF_LaneShoulderWidth_FacilityType.DividedRuralMultilaneHighways)
                    {
                        PropLW = 0.817;
                    }

                    // Raised only after PropLW has been updated, so listeners that react to
                    // FacilityType already see the matching proportion.
                    OnPropertyChanged("FacilityType", true);
                }
            }
        }


        /// <summary>
        /// Proportion applied in Calc_SPCrashes and Calc_TotalCrashes; it must lie in 0.0 to 1.0
        /// for Calc to run.
        /// </summary>
        private double _PropLW;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true)]
        public double PropLW
        {
            get { return _PropLW; }
            set
            {
                if (_PropLW != value)
                {
                    // Both ends are inclusive: 0 and 1 pass, while -0.01 or 1.2 record an error.
                    if (value < 0 || value > 1)
                    {
                        _Errors.Add("PropLW", "Please enter a numerical value between 0.0 and 1.0");
                    }
                    else
                    {
                        _Errors.Remove("PropLW");
                    }

                    // The value is stored even when it is out of range; the entry left in _Errors
                    // is what stops Calc from using it.
                    _PropLW = value;
                    OnPropertyChanged("PropLW", true);
                }
            }
        }


        /// <summary>
        /// ERLW, PRLW, ELLW and PLLW share one setter pattern: a null or unchanged value is
        /// ignored, otherwise the category is stored and a notification is raised. Calc_CMF_SP uses
        /// ERLW with PRLW as one key pair and ELLW with PLLW as the other.
        /// </summary>
        private CMF_LaneWidths? _ERLW;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true)]
        public CMF_LaneWidths? ERLW
        {
            get { return _ERLW; }
            set
            {
                if (_ERLW != value && value.HasValue)
                {
                    _ERLW = value;
                    OnPropertyChanged("ERLW", true);
                }
            }
        }


        private CMF_LaneWidths? _PRLW;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true)]
        public CMF_LaneWidths? PRLW
        {
            get { return _PRLW; }
            set
            {
                if (_PRLW != value && value.HasValue)
                {
                    _PRLW = value;
                    OnPropertyChanged("PRLW", true);
                }
            }
        }


        private CMF_LaneWidths? _ELLW;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true)]
        public CMF_LaneWidths? ELLW
        {
            get { return _ELLW; }
            set
            {
                if (_ELLW != value && value.HasValue)
                {
                    _ELLW = value;
                    OnPropertyChanged("ELLW", true);
                }
            }
        }


        private CMF_LaneWidths? _PLLW;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true)]
        public CMF_LaneWidths? PLLW
        {
            get { return this._PLLW; }
            set
            {
                if (_PLLW != value && value.HasValue)
                {
                    this._PLLW = value;
                    OnPropertyChanged("PLLW", true);
                }
            }
        }


        /// <summary>
        /// Selects the AADT band in Calc_CMF_SP and is the argument passed to the mid-band
        /// formulas.
        /// </summary>
        private long _AADT;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true)]
        public long AADT
        {
            get { return this._AADT; }
            set
            {
                if (_AADT != value)
                {
                    // The range is checked only when HasValue() reports a value, so a value it
                    // treats as empty never records an error. 0 and 99,999 pass, while 100,000
                    // adds an error.
                    if (value.HasValue() && (value < 0 || value > 99999))
                        _Errors.Add("AADT", "Please enter a numerical value between 0 and 99,999");
                    else
                        _Errors.Remove("AADT");

                    _AADT = value;
                    OnPropertyChanged("AADT", true);
                }
            }
        }

        /// <summary>
        /// Static binding sources built from the enums by GetBindingDictionary; the string
        /// properties below index into the same kind of dictionaries to get display text.
        /// </summary>
        public static IDictionary FacilityTypeList
        {
            get { return GetBindingDictionary<CMF_LaneShoulderWidth_FacilityType>(); }
        }


        public static IDictionary LaneWidthList
        {
            get { return GetBindingDictionary<CMF_LaneWidths>(); }
        }


        public string FacilityTypeStr
        {
            // A missing facility type shows "N/A", while missing lane widths further down show an
            // empty string. This one indexes with the nullable field itself, where the others use
            // .Value.
            get { return _FacilityType.HasValue ? GetBindingDictionary<CMF_LaneShoulderWidth_FacilityType>()[_FacilityType].ToString() : "N/A"; }
        }


        public string ERLWStr
        {
            get { return _ERLW.HasValue ? GetBindingDictionary<CMF_LaneWidths>()[_ERLW.Value].ToString() : string.Empty; }
        }


        public string PRLWStr
        {
            get { return _PRLW.HasValue ? GetBindingDictionary<CMF_LaneWidths>()[_PRLW.Value].ToString() : string.Empty; }
        }


        public string ELLWStr
        {
            get { return _ELLW.HasValue ? GetBindingDictionary<CMF_LaneWidths>()[_ELLW.Value].ToString() : string.Empty; }
        }


        public string PLLWStr
        {
            get { return _PLLW.HasValue ? GetBindingDictionary<CMF_LaneWidths>()[_PLLW.Value].ToString() : string.Empty; }
        }




        /// <summary>
        /// Overridden to true, so this CMF type always reports its CMF_SP as visible, whatever the
        /// input state.
        /// </summary>
        public override bool IsCMFSPVisible
        {
            get
            {
                return true;
            }
        }



        /// <summary>
        /// Each row is (first key, second key, factor), looked up as table[ERLW, PRLW] or
        /// table[ELLW, PLLW]. Equal keys give 1, and swapping the keys gives roughly the
        /// reciprocal, for example 1.01 and 0.99.
        /// </summary>
        public static TupleList<CMF_LaneWidths, CMF_LaneWidths, double> CMF_RuralTwoLaneRoadways_LT400 = new TupleList<CMF_LaneWidths, CMF_LaneWidths, double>()
        {
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.GTE12, 1},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.EQ11, 1.01},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.EQ10, 1.02},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.LTE9, 1.05},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.GTE12, 0.99},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.EQ11, 1},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.EQ10, 1.01},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.LTE9, 1.04},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.GTE12, 0.98},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.EQ11, 0.99},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.EQ10, 1},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.LTE9, 1.03},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.GTE12, 0.95},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.EQ11, 0.96},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.EQ10, 0.97},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.LTE9, 1.0}
        };

        /// <summary>
        /// Used for AADT 400 to 2000 inclusive. Each entry is f(second key) / f(first key), where
        /// f(GTE12) = 1 and the other f values rise linearly from their AADT 400 value. Example:
        /// f(EQ10) = 1.02 + 1.75e-4 × (a - 400) gives 1.02 at 400, matching the low table, and 1.02
        /// + 0.28 = 1.30 at 2000, matching the high table.
        /// </summary>
        public static TupleList<CMF_LaneWidths, CMF_LaneWidths, Func<long, double>> CMF_RuralTwoLaneRoadways_GT400LT2000 = new TupleList<CMF_LaneWidths, CMF_LaneWidths, Func<long, double>>()
        {
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.GTE12, (a) => { return 1; }},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.EQ11, (a) => { return 1.01 + ((2.5 * Math.Pow(10, -5)) * (a - 400)); }},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.EQ10, (a) => { return 1.02 + ((1.75 * Math.Pow(10, -4)) * (a - 400)); }},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.LTE9, (a) => { return 1.05 + ((2.81 * Math.Pow(10, -4)) * (a - 400)); }},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.GTE12, (a) => { return 1.0 / (1.01 + ((2.5 * Math.Pow(10, -5)) * (a - 400))); }},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.EQ11, (a) => { return 1; }},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.EQ10, (a) => { return (1.02 + ((1.75 * Math.Pow(10, -4)) * (a - 400))) / (1.01 + ((2.5 * Math.Pow(10, -5)) * (a - 400))); }},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.LTE9, (a) => { return (1.05 + ((2.81 * Math.Pow(10, -4)) * (a - 400))) / (1.01 + ((2.5 * Math.Pow(10, -5)) * (a - 400))); }},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.GTE12, (a) => { return 1.0 / (1.02 + ((1.75 * Math.Pow(10, -4)) * (a - 400))); }},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.EQ11, (a) => { return (1.01 + ((2.5 * Math.Pow(10, -5)) * (a - 400))) / (1.02 + ((1.75 * Math.Pow(10, -4)) * (a - 400))); }},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.EQ10, (a) => { return 1; }},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.LTE9, (a) => { return (1.05 + ((2.81 * Math.Pow(10, -4)) * (a - 400))) / (1.02 + ((1.75 * Math.Pow(10, -4)) * (a - 400))); }},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.GTE12, (a) => { return 1.0 / (1.05 + ((2.81 * Math.Pow(10, -4)) * (a - 400))); }},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.EQ11, (a) => { return (1.01 + ((2.5 * Math.Pow(10, -5)) * (a - 400))) / (1.05 + ((2.81 * Math.Pow(10, -4)) * (a - 400))); }},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.EQ10, (a) => { return (1.02 + ((1.75 * Math.Pow(10, -4)) * (a - 400))) / (1.05 + ((2.81 * Math.Pow(10, -4)) * (a - 400))); }},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.LTE9, (a) => { return 1; }}
        };

        /// <summary>
        /// Used when AADT is above 2000. Its GTE12-row values 1.05, 1.3 and 1.50 equal the mid-band
        /// formulas at AADT 2000 (1.01 + 0.04, 1.02 + 0.28, 1.05 + 0.4496).
        /// </summary>
        public static TupleList<CMF_LaneWidths, CMF_LaneWidths, double> CMF_RuralTwoLaneRoadways_GT2000 = new TupleList<CMF_LaneWidths, CMF_LaneWidths, double>()
        {
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.GTE12, 1},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.EQ11, 1.05},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.EQ10, 1.3},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.LTE9, 1.50},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.GTE12, 0.95},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.EQ11, 1},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.EQ10, 1.24},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.LTE9, 1.43},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.GTE12, 0.77},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.EQ11, 0.81},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.EQ10, 1},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.LTE9, 1.15},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.GTE12, 0.67},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.EQ11, 0.7},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.EQ10, 0.87},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.LTE9, 1.0}
        };

        /// <summary>
        /// Used when the facility type is UndividedRuralMultilaneHighways and AADT is below 400;
        /// the same key order and diagonal of 1 apply.
        /// </summary>
        public static TupleList<CMF_LaneWidths, CMF_LaneWidths, double> CMF_UndividedMultilaneRoadways_LT400 = new TupleList<CMF_LaneWidths, CMF_LaneWidths, double>()
        {
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.GTE12, 1},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.EQ11, 1.01},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.EQ10, 1.02},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.LTE9, 1.04},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.GTE12, 0.99},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.EQ11, 1},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.EQ10, 1.01},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.LTE9, 1.03},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.GTE12, 0.98},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.EQ11, 0.99},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.EQ10, 1},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.LTE9, 1.02},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.GTE12, 0.96},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.EQ11, 0.97},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.EQ10, 0.98},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.LTE9, 1.0}
        };

        /// <summary>
        /// Interpolates the undivided case between its low and high tables. For example, 1.04 +
        /// 2.13e-4 × 1600 = 1.3808 at AADT 2000, which rounds to the 1.38 in the table above 2000.
        /// </summary>
        public static TupleList<CMF_LaneWidths, CMF_LaneWidths, Func<long, double>> CMF_UndividedMultilaneRoadways_GT400LT2000 = new TupleList<CMF_LaneWidths, CMF_LaneWidths, Func<long, double>>()
        {
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.GTE12, (a) => { return 1.0; }},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.EQ11, (a) => { return 1.01 + ((1.88 * Math.Pow(10, -5)) * (a - 400)); }},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.EQ10, (a) => { return 1.02 + ((1.31 * Math.Pow(10, -4)) * (a - 400)); }},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.LTE9, (a) => { return 1.04 + ((2.13 * Math.Pow(10, -4)) * (a - 400)); }},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.GTE12, (a) => { return 1.0 / (1.01 + ((1.88 * Math.Pow(10, -5)) * (a - 400))); }},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.EQ11, (a) => { return 1.0; }},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.EQ10, (a) => { return (1.02 + ((1.31 * Math.Pow(10, -4)) * (a - 400))) / (1.01 + ((1.88 * Math.Pow(10, -5)) * (a - 400))); }},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.LTE9, (a) => { return (1.04 + ((2.13 * Math.Pow(10, -4)) * (a - 400))) / (1.01 + ((1.88 * Math.Pow(10, -5)) * (a - 400))); }},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.GTE12, (a) => { return 1.0 / (1.02 + ((1.31 * Math.Pow(10, -4)) * (a - 400))); }},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.EQ11, (a) => { return (1.01 + ((1.88 * Math.Pow(10, -5)) * (a - 400))) / (1.02 + ((1.31 * Math.Pow(10, -4)) * (a - 400))); }},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.EQ10, (a) => { return 1.0; }},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.LTE9, (a) => { return (1.04 + ((2.13 * Math.Pow(10, -4)) * (a - 400))) / (1.02 + ((1.31 * Math.Pow(10, -4)) * (a - 400))); }},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.GTE12, (a) => { return 1.0 / (1.04 + ((2.13 * Math.Pow(10, -4)) * (a - 400))); }},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.EQ11, (a) => { return (1.01 + ((1.88 * Math.Pow(10, -5)) * (a - 400))) / (1.04 + ((2.13 * Math.Pow(10, -4)) * (a - 400))); }},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.EQ10, (a) => { return (1.02 + ((1.31 * Math.Pow(10, -4)) * (a - 400))) / (1.04 + ((2.13 * Math.Pow(10, -4)) * (a - 400))); }},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.LTE9, (a) => { return 1.0; }}
        };

        /// <summary>
        /// Used when the facility type is UndividedRuralMultilaneHighways and AADT is above 2000.
        /// </summary>
        public static TupleList<CMF_LaneWidths, CMF_LaneWidths, double> CMF_UndividedMultilaneRoadways_GT2000 = new TupleList<CMF_LaneWidths, CMF_LaneWidths, double>()
        {
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.GTE12, 1},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.EQ11, 1.04},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.EQ10, 1.23},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.LTE9, 1.38},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.GTE12, 0.96},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.EQ11, 1},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.EQ10, 1.18},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.LTE9, 1.33},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.GTE12, 0.81},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.EQ11, 0.85},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.EQ10, 1},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.LTE9, 1.12},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.GTE12, 0.72},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.EQ11, 0.75},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.EQ10, 0.89},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.LTE9, 1.0}
        };

        /// <summary>
        /// Used when the facility type is DividedRuralMultilaneHighways and AADT is below 400.
        /// </summary>
        public static TupleList<CMF_LaneWidths, CMF_LaneWidths, double> CMF_DividedMultilaneRoadways_LT400 = new TupleList<CMF_LaneWidths, CMF_LaneWidths, double>()
        {
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.GTE12, 1},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.EQ11, 1.01},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.EQ10, 1.01},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.LTE9, 1.03},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.GTE12, 0.99},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.EQ11, 1},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.EQ10, 1.00},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.LTE9, 1.02},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.GTE12, 0.99},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.EQ11, 1},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.EQ10, 1},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.LTE9, 1.02},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.GTE12, 0.97},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.EQ11, 0.98},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.EQ10, 0.98},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.LTE9, 1.0}
        };

        /// <summary>
        /// Divided-case mid-band formulas. For example, 1.01 + 8.75e-5 × 1600 = 1.15 at AADT 2000,
        /// matching the GTE12 to EQ10 value in the table above 2000.
        /// </summary>
        public static TupleList<CMF_LaneWidths, CMF_LaneWidths, Func<long, double>> CMF_DividedMultilaneRoadways_GT400LT2000 = new TupleList<CMF_LaneWidths, CMF_LaneWidths, Func<long, double>>()
        {
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.GTE12, (a) => { return 1; }},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.EQ11, (a) => { return (1.01 + (1.25 * Math.Pow(10, -5)) * (a - 400)); }},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.EQ10, (a) => { return (1.01 + (8.75 * Math.Pow(10, -5)) * (a - 400)); }},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.LTE9, (a) => { return (1.03 + (1.38 * Math.Pow(10, -4)) * (a - 400)); }},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.GTE12, (a) => { return 1.0 / (1.01 + (1.25 * Math.Pow(10, -5)) * (a - 400)); }},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.EQ11, (a) => { return 1.0; }},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.EQ10, (a) => { return (1.01 + (8.75 * Math.Pow(10, -5)) * (a - 400)) / (1.01 + (1.25 * Math.Pow(10, -5)) * (a - 400)); }},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.LTE9, (a) => { return (1.03 + (1.38 * Math.Pow(10, -4)) * (a - 400)) / (1.01 + (1.25 * Math.Pow(10, -5)) * (a - 400)); }},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.GTE12, (a) => { return 1.0 / (1.01 + (8.75 * Math.Pow(10, -5)) * (a - 400)); }},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.EQ11, (a) => { return (1.01 + (1.25 * Math.Pow(10, -5)) * (a - 400)) / (1.01 + (8.75 * Math.Pow(10, -5)) * (a - 400)); }},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.EQ10, (a) => { return 1.0; }},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.LTE9, (a) => { return (1.03 + (1.38 * Math.Pow(10, -4)) * (a - 400)) / (1.01 + (8.75 * Math.Pow(10, -5)) * (a - 400)); }},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.GTE12, (a) => { return 1.0 / (1.03 + (1.38 * Math.Pow(10, -4)) * (a - 400)); }},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.EQ11, (a) => { return (1.01 + (1.25 * Math.Pow(10, -5)) * (a - 400)) / (1.03 + (1.38 * Math.Pow(10, -4)) * (a - 400)); }},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.EQ10, (a) => { return (1.01 + (8.75 * Math.Pow(10, -5)) * (a - 400)) / (1.03 + (1.38 * Math.Pow(10, -4)) * (a - 400)); }},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.LTE9, (a) => { return 1.0; }}
        };

        /// <summary>
        /// Used when the facility type is DividedRuralMultilaneHighways and AADT is above 2000.
        /// </summary>
        public static TupleList<CMF_LaneWidths, CMF_LaneWidths, double> CMF_DividedMultilaneRoadways_GT2000 = new TupleList<CMF_LaneWidths, CMF_LaneWidths, double>()
        {
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.GTE12, 1},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.EQ11, 1.03},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.EQ10, 1.15},
            {CMF_LaneWidths.GTE12, CMF_LaneWidths.LTE9, 1.25},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.GTE12, 0.97},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.EQ11, 1},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.EQ10, 1.12},
            {CMF_LaneWidths.EQ11, CMF_LaneWidths.LTE9, 1.21},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.GTE12, 0.87},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.EQ11, 0.90},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.EQ10, 1},
            {CMF_LaneWidths.EQ10, CMF_LaneWidths.LTE9, 1.09},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.GTE12, 0.80},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.EQ11, 0.82},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.EQ10, 0.92},
            {CMF_LaneWidths.LTE9, CMF_LaneWidths.LTE9, 1.0}
        };


        /// <summary>
        /// Runs only when the facility type, all four lane widths and AADT are present. Otherwise
        /// CMF_SP keeps the -666 that Calc gave it, and the crash calculations then see that value.
        /// </summary>
        protected void Calc_CMF_SP()
        {
            if (FacilityType.HasValue && ERLW.HasValue && PRLW.HasValue && ELLW.HasValue && PLLW.HasValue && AADT.HasValue())
            {
                // These totals and the SP standard error are set to -6666, while Calc resets to
                // -666, so the two values mark different states.
                CMF_Total = -6666;
                StandardError_Total = -6666;

                StandardError_SP = -6666;

                // A facility type outside these three branches leaves CMF_SP at -666.
                if (FacilityType == CMF_LaneShoulderWidth_FacilityType.RuralTwoLaneRoadways)
                {
                    // The bands are AADT < 400, AADT > 2000, and otherwise 400 to 2000 inclusive.
                    // At exactly 400 the formulas reduce to the low-table values.
                    if (AADT < 400)
                    {

                        // The result is the plain mean of the two key-pair factors. Example: 1.05
                        // for (GTE12, LTE9) and 1 for (EQ11, EQ11) give 1.025.
                        CMF_SP = (CMF_RuralTwoLaneRoadways_LT400[ERLW.Value, PRLW.Value] + CMF_RuralTwoLaneRoadways_LT400[ELLW.Value, PLLW.Value]) / 2;
                    }
                    else if (AADT > 2000)
                    {
                        CMF_SP = (CMF_RuralTwoLaneRoadways_GT2000[ERLW.Value, PRLW.Value] + CMF_RuralTwoLaneRoadways_GT2000[ELLW.Value, PLLW.Value]) / 2;
                    }
                    else
                    {
                        // The mid-band entries are functions, so each is called with AADT.
                        // Example: ERLW GTE12, PRLW EQ10, ELLW and PLLW both GTE12, AADT 1200:
                        // 1.02 + 1.75e-4 × 800 = 1.16, and (1.16 + 1) / 2 = 1.08.
                        CMF_SP = (CMF_RuralTwoLaneRoadways_GT400LT2000[ERLW.Value, PRLW.Value](AADT) + CMF_RuralTwoLaneRoadways_GT400LT2000[ELLW.Value, PLLW.Value](AADT)) / 2;

                    }
                }
                else if (FacilityType == CMF_LaneShoulderWidth_FacilityType.UndividedRuralMultilaneHighways)
                {
                    if (AADT < 400)
                    {
                        CMF_SP = (CMF_UndividedMultilaneRoadways_LT400[ERLW.Value, PRLW.Value] + CMF_UndividedMultilaneRoadways_LT400[ELLW.Value, PLLW.Value]) / 2;
                    }
                    else if (AADT > 2000)
                    {
                        CMF_SP = (CMF_UndividedMultilaneRoadways_GT2000[ERLW.Value, PRLW.Value] + CMF_UndividedMultilaneRoadways_GT2000[ELLW.Value, PLLW.Value]) / 2;
                    }
                    else
                    {
                        CMF_SP = (CMF_UndividedMultilaneRoadways_GT400LT2000[ERLW.Value, PRLW.Value](AADT) + CMF_UndividedMultilaneRoadways_GT400LT2000[ELLW.Value, PLLW.Value](AADT)) / 2;
                    }
                }
                else if (FacilityType == CMF_LaneShoulderWidth_FacilityType.DividedRuralMultilaneHighways)
                {
                    if (AADT < 400)
                    {
                        CMF_SP = (CMF_DividedMultilaneRoadways_LT400[ERLW.Value, PRLW.Value] + CMF_DividedMultilaneRoadways_LT400[ELLW.Value, PLLW.Value]) / 2;
                    }
                    else if (AADT > 2000)
                    {
                        CMF_SP = (CMF_DividedMultilaneRoadways_GT2000[ERLW.Value, PRLW.Value] + CMF_DividedMultilaneRoadways_GT2000[ELLW.Value, PLLW.Value]) / 2;
                    }
                    else
                    {
                        CMF_SP = (CMF_DividedMultilaneRoadways_GT400LT2000[ERLW.Value, PRLW.Value](AADT) + CMF_DividedMultilaneRoadways_GT400LT2000[ELLW.Value, PLLW.Value](AADT)) / 2;
                    }
                }
            }
        }


        /// <summary>
        /// Scales only the PropLW share of the observed crashes. If any input lacks a value,
        /// SPCrashes keeps the -666 set by Calc.
        /// </summary>
        protected void Calc_SPCrashes()
        {
            if (PropLW.HasValue() && CMF_SP.HasValue() && Observed_Total.HasValue())
            {
                // Example: Observed_Total 10, PropLW 0.574, CMF_SP 1.08 gives 10 × 0.574 × 1.08 =
                // 6.1992.
                SPCrashes = Observed_Total * PropLW * CMF_SP;
            }
        }
        protected void Calc_TotalCrashes()
        {
            if (PropLW.HasValue() && CMF_SP.HasValue() && Observed_Total.HasValue())
            {
                // The adjusted share plus the unadjusted remainder. With the numbers above: 6.1992
                // + (10 - 5.74) = 10.4592. With PropLW 1 this equals SPCrashes; with PropLW 0 it
                // equals Observed_Total.
                TotalCrashes = Observed_Total * PropLW * CMF_SP + (Observed_Total - (Observed_Total * PropLW));
            }
        }


        public override void Calc()
        {
            // Any recorded input error, such as PropLW 1.2 or AADT 100,000, leaves every earlier
            // result untouched.
            if (_Errors.Count > 0)
                return;

            // A custom site keeps its CMF and standard-error values, because base.Calc produces
            // them instead of the tables.
            if (!this.IsCustom)
            {
                CMF_Total = -666;
                StandardError_Total = -666;

                CMF_SP = -666;
                StandardError_SP = -666;
            }

            // The crash results are reset in both modes, so a failed guard below leaves -666 and
            // not a stale figure.
            SPCrashes = -666;
            TotalCrashes = -666;

            // CMF_SP must be settled here before the two crash calculations, since both read it.
            if (!this.IsCustom)
            {
                Calc_CMF_SP();
            }
            else
            {
                base.Calc();
            }

            // SPCrashes and TotalCrashes have the same guard and read the same inputs, so they
            // either both update or both stay -666.
            Calc_SPCrashes();
            Calc_TotalCrashes();
        }
    }
}
