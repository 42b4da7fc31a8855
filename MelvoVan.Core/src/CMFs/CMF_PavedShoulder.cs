/*
 * Computes a shoulder-width crash modification factor for one site and the crashes it predicts
 * from the observed total. Inputs arrive through property setters that record range errors in
 * _Errors and raise change notifications. Calc is the entry point. It stops if any error is
 * recorded, otherwise it fills CMF_SP from one of four static lookup tables, or from the base
 * class for custom sites. It then derives SPCrashes and TotalCrashes from CMF_SP, PropSW and
 * Observed_Total. InheritFromParent copies a parent site's inputs straight into the fields and
 * recalculates.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;
using System.Collections;

namespace MelvoVan.Core.CMFs
{
    /// <summary>
    /// Protobuf field numbers 1 to 7 are fixed per property, so renumbering them breaks data that
    /// was already serialized.
    /// </summary>
    [ProtoContract]
    public class CMF_PavedShoulder : CMFSiteBase
    {
        /// <summary>
        /// Null is ignored, so the setter cannot clear a facility type once one is set. Picking a
        /// type also resets PropSW through its setter (two-lane 0.574, undivided multilane 0.345,
        /// divided multilane 0.817), which validates it and raises its own change notification. Any
        /// other type leaves PropSW unchanged.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public CMF_LaneShoulderWidth_FacilityType? FacilityType { get { return _FacilityType; } set { if (_FacilityType != value && value != null) { _FacilityType = value; if (_FacilityType == CMF_LaneShoulderWidth_FacilityType.RuralTwoLaneRoadways) { PropSW = 0.574; } else if (_FacilityType == CMF_LaneShoulderWidth_FacilityType.UndividedRuralMultilaneHighways) { PropSW = 0.345; } else if (_FacilityType == CMF_LaneShoulderWidth_FacilityType.DividedRuralMultilaneHighways) { PropSW = 0.817; } OnPropertyChanged("FacilityType", true); } } }
        private CMF_LaneShoulderWidth_FacilityType? _FacilityType;
        /// <summary>
        /// The value is stored even when it is outside 0 to 1. The recorded error is what keeps
        /// Calc from running until a valid value clears it.
        /// </summary>
        [ProtoMember(2, IsRequired = true)]
        public double PropSW { get { return _PropSW; } set { if (_PropSW != value) { if (value < 0 || value > 1) { _Errors.Add("PropSW", "Please enter a numerical value between 0.0 and 1.0"); } else { _Errors.Remove("PropSW"); } _PropSW = value; OnPropertyChanged("PropSW", true); } } }
        private double _PropSW;

        /// <summary>
        /// Calc_CMF_SP looks up ERSW with PRSW, and ELSW with PLSW, each time as the row and column
        /// keys of the same table. As with FacilityType, null is ignored, so a width can be changed
        /// but not cleared.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public CMF_ShoulderWidths? ERSW { get { return _ERSW; } set { if (_ERSW != value && value != null) { _ERSW = value; OnPropertyChanged("ERSW", true); } } }
        private CMF_ShoulderWidths? _ERSW;
        [ProtoMember(4, IsRequired = true)]
        public CMF_ShoulderWidths? PRSW { get { return _PRSW; } set { if (_PRSW != value && value != null) { _PRSW = value; OnPropertyChanged("PRSW", true); } } }
        private CMF_ShoulderWidths? _PRSW;

        [ProtoMember(5, IsRequired = true)]
        public CMF_ShoulderWidths? ELSW { get { return _ELSW; } set { if (_ELSW != value && value != null) { _ELSW = value; OnPropertyChanged("ELSW", true); } } }
        private CMF_ShoulderWidths? _ELSW;
        [ProtoMember(6, IsRequired = true)]
        public CMF_ShoulderWidths? PLSW { get { return _PLSW; } set { if (_PLSW != value && value != null) { _PLSW = value; OnPropertyChanged("PLSW", true); } } }
        private CMF_ShoulderWidths? _PLSW;

        /// <summary>
        /// The range check only applies when HasValue() reports a value. Otherwise any earlier AADT
        /// error is removed. In both cases the value is stored.
        /// </summary>
        [ProtoMember(7, IsRequired = true)]
        public long AADT { get { return _AADT; } set { if (_AADT != value) { if (value.HasValue()) { if (value < 0 || value > 99999) { _Errors.Add("AADT", "Please enter a numerical value between 0 and 99,999"); } else { _Errors.Remove("AADT"); } } else { _Errors.Remove("AADT"); } _AADT = value; OnPropertyChanged("AADT", true); } } }
        private long _AADT;

        /// <summary>
        /// Static dictionaries built from the enums, used as the choice lists for the facility type
        /// and the four widths.
        /// </summary>
        public static IDictionary FacilityTypeList { get { return GetBindingDictionary<CMF_LaneShoulderWidth_FacilityType>(); } }
        public static IDictionary ShoulderWidthList { get { return GetBindingDictionary<CMF_ShoulderWidths>(); } }
        /// <summary>
        /// These display strings use the same dictionaries to turn the stored enum into its label.
        /// A missing facility type shows "N/A", while a missing width shows an empty string.
        /// </summary>
        public string FacilityTypeStr { get { if (_FacilityType == null) return "N/A"; return GetBindingDictionary<CMF_LaneShoulderWidth_FacilityType>()[_FacilityType.Value].ToString(); } }
        public string ERSWStr { get { if (_ERSW == null) return string.Empty; return GetBindingDictionary<CMF_ShoulderWidths>()[_ERSW.Value].ToString(); } }
        public string PRSWStr { get { if (_PRSW == null) return string.Empty; return GetBindingDictionary<CMF_ShoulderWidths>()[_PRSW.Value].ToString(); } }
        public string ELSWStr { get { if (_ELSW == null) return string.Empty; return GetBindingDictionary<CMF_ShoulderWidths>()[_ELSW.Value].ToString(); } }
        public string PLSWStr { get { if (_PLSW == null) return string.Empty; return GetBindingDictionary<CMF_ShoulderWidths>()[_PLSW.Value].ToString(); } }

        public override bool IsCMFSPVisible { get { return true; } }

        /// <summary>
        /// Standard errors and per-severity CMFs start at -666 and the bounds at -6666. Calc and
        /// Calc_CMF_SP write these same markers before recomputing.
        /// </summary>
        public CMF_PavedShoulder()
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
        public CMF_PavedShoulder(CMF_PavedShoulder other) : this() { }

        /// <summary>
        /// Copies go to the backing fields, not the setters, so no validation runs and no change
        /// notification is raised. AADT is only taken from the parent when this site has none. Calc
        /// runs at the end so the results match the inherited inputs. A null site leaves everything
        /// unchanged.
        /// </summary>
        public override void InheritFromParent(CMFSiteBase site) { if (site != null) { base.InheritFromParent(site); CMF_PavedShoulder csite = site as CMF_PavedShoulder; _FacilityType = csite.FacilityType; _PropSW = csite.PropSW; _ERSW = csite.ERSW; _PRSW = csite.PRSW; _ELSW = csite.ELSW; _PLSW = csite.PLSW; if (!_AADT.HasValue()) _AADT = csite.AADT; _Observed_FI = csite.Observed_FI; _Observed_PDO = csite.Observed_PDO; _Observed_Total = csite.Observed_Total; Calc(); } }

        /// <summary>
        /// Runs only when the facility type, all four widths and AADT are present. Otherwise CMF_SP
        /// keeps the -666 that Calc just wrote. The result is the average of two table lookups, one
        /// per width pair.
        /// </summary>
        protected void Calc_CMF_SP()
        {
            if (FacilityType != null && ERSW != null && PRSW != null && ELSW != null && PLSW != null && AADT.HasValue())
            {
                // Marks total and standard-error results at -6666 because this path computes only
                // CMF_SP.
                CMF_Total = -6666;
                StandardError_Total = -6666;
                StandardError_SP = -6666;

                // Two-lane and undivided multilane facilities share the AADT-dependent tables.
                // Below 400 and above 2000 they use constants. From 400 to 2000 inclusive they use
                // functions of AADT. Example: AADT 300, ERSW GTE8/PRSW EQ6 gives 1.02 and ELSW
                // EQ6/PLSW EQ6 gives 1.0, so CMF_SP = (1.02 + 1.0) / 2 = 1.01.
                if (FacilityType == CMF_LaneShoulderWidth_FacilityType.RuralTwoLaneRoadways || FacilityType == CMF_LaneShoulderWidth_FacilityType.UndividedRuralMultilaneHighways)
                {
                    // The casts unwrap nullable widths that the guard above has already checked.
                    if (AADT < 400) CMF_SP = (CMF_RuralTwoLaneRoadways_LT400[(CMF_ShoulderWidths)ERSW, (CMF_ShoulderWidths)PRSW] + CMF_RuralTwoLaneRoadways_LT400[(CMF_ShoulderWidths)ELSW, (CMF_ShoulderWidths)PLSW]) / 2.0;
                    else if (AADT > 2000) CMF_SP = (CMF_RuralTwoLaneRoadways_GT2000[(CMF_ShoulderWidths)ERSW, (CMF_ShoulderWidths)PRSW] + CMF_RuralTwoLaneRoadways_GT2000[(CMF_ShoulderWidths)ELSW, (CMF_ShoulderWidths)PLSW]) / 2.0;
                    else CMF_SP = (CMF_RuralTwoLaneRoadways_GT400LT2000[(CMF_ShoulderWidths)ERSW, (CMF_ShoulderWidths)PRSW](AADT) + CMF_RuralTwoLaneRoadways_GT400LT2000[(CMF_ShoulderWidths)ELSW, (CMF_ShoulderWidths)PLSW](AADT)) / 2.0;
                }
                else if (FacilityType == CMF_LaneShoulderWidth_FacilityType.DividedRuralMultilaneHighways)
                {
                    // Divided multilane highways use a single table that does not depend on AADT.
                    CMF_SP = (CMF_RuralMultilaneDividedHighways_Any[(CMF_ShoulderWidths)ERSW, (CMF_ShoulderWidths)PRSW] + CMF_RuralMultilaneDividedHighways_Any[(CMF_ShoulderWidths)ELSW, (CMF_ShoulderWidths)PLSW]) / 2.0;
                }
            }
        }

        /// <summary>
        /// Only the share PropSW of the observed crashes is scaled by CMF_SP. Example: 10 observed,
        /// PropSW 0.574, CMF_SP 1.01 gives 10 * 0.574 * 1.01 = 5.797.
        /// </summary>
        protected void Calc_SPCrashes() { if (PropSW.HasValue() && CMF_SP.HasValue() && Observed_Total.HasValue()) SPCrashes = Observed_Total * PropSW * CMF_SP; }
        /// <summary>
        /// Adds the part of the observed crashes outside PropSW back unchanged. With the same
        /// numbers: 5.797 + (10 - 5.74) = 10.057.
        /// </summary>
        protected void Calc_TotalCrashes() { if (PropSW.HasValue() && CMF_SP.HasValue() && Observed_Total.HasValue()) TotalCrashes = (Observed_Total * PropSW * CMF_SP) + (Observed_Total - (Observed_Total * PropSW)); }

        /// <summary>
        /// Steps run in this order because both crash figures read the CMF_SP produced in the
        /// middle step.
        /// </summary>
        public override void Calc()
        {
            // With any recorded input error, every earlier result is left exactly as it was.
            if (_Errors.Count > 0) return;

            // Custom sites keep their CMF and standard-error fields, so base.Calc can work from
            // them. Only the crash outputs are reset for every site.
            if (!IsCustom) { CMF_Total = -666; StandardError_Total = -666; CMF_SP = -666; StandardError_SP = -666; }
            SPCrashes = -666;
            TotalCrashes = -666;
            if (!IsCustom) Calc_CMF_SP();
            else base.Calc();
            // If a required input is missing, these leave SPCrashes and TotalCrashes at -666.
            Calc_SPCrashes();
            Calc_TotalCrashes();
        }
        /// <summary>
        /// Used for AADT below 400. Each entry is (first width, second width, factor), following
        /// the row and column layout in the comments. Equal widths give 1.0, and entries across the
        /// diagonal are close to reciprocals.
        /// </summary>
        public static TupleList<CMF_ShoulderWidths, CMF_ShoulderWidths, double> CMF_RuralTwoLaneRoadways_LT400 = new TupleList<CMF_ShoulderWidths, CMF_ShoulderWidths, double>()
        {
            //<8	≥8	1.00	1.02	1.04	1.09	1.12
            {CMF_ShoulderWidths.GTE8, CMF_ShoulderWidths.GTE8, 1.0},
            {CMF_ShoulderWidths.GTE8, CMF_ShoulderWidths.EQ6, 1.02},
            {CMF_ShoulderWidths.GTE8, CMF_ShoulderWidths.EQ4, 1.04},
            {CMF_ShoulderWidths.GTE8, CMF_ShoulderWidths.EQ2, 1.09},
            {CMF_ShoulderWidths.GTE8, CMF_ShoulderWidths.EQ0, 1.12},
            //6	0.98	1.00	1.02	1.07	1.10
            {CMF_ShoulderWidths.EQ6, CMF_ShoulderWidths.GTE8, 0.98},
            {CMF_ShoulderWidths.EQ6, CMF_ShoulderWidths.EQ6, 1.0},
            {CMF_ShoulderWidths.EQ6, CMF_ShoulderWidths.EQ4, 1.02},
            {CMF_ShoulderWidths.EQ6, CMF_ShoulderWidths.EQ2, 1.07},
            {CMF_ShoulderWidths.EQ6, CMF_ShoulderWidths.EQ0, 1.10},
            //4	0.96	0.98	1.00	1.05	1.08
            {CMF_ShoulderWidths.EQ4, CMF_ShoulderWidths.GTE8, 0.96},
            {CMF_ShoulderWidths.EQ4, CMF_ShoulderWidths.EQ6, 0.98},
            {CMF_ShoulderWidths.EQ4, CMF_ShoulderWidths.EQ4, 1.0},
            {CMF_ShoulderWidths.EQ4, CMF_ShoulderWidths.EQ2, 1.05},
            {CMF_ShoulderWidths.EQ4, CMF_ShoulderWidths.EQ0, 1.08},
            //2	0.92	0.93	0.95	1.00	1.03
            {CMF_ShoulderWidths.EQ2, CMF_ShoulderWidths.GTE8, 0.92},
            {CMF_ShoulderWidths.EQ2, CMF_ShoulderWidths.EQ6, 0.93},
            {CMF_ShoulderWidths.EQ2, CMF_ShoulderWidths.EQ4, 0.95},
            {CMF_ShoulderWidths.EQ2, CMF_ShoulderWidths.EQ2, 1.00},
            {CMF_ShoulderWidths.EQ2, CMF_ShoulderWidths.EQ0, 1.03},
            //0	0.89	0.91	0.93	0.97	1.00
            {CMF_ShoulderWidths.EQ0, CMF_ShoulderWidths.GTE8, 0.89},
            {CMF_ShoulderWidths.EQ0, CMF_ShoulderWidths.EQ6, 0.91},
            {CMF_ShoulderWidths.EQ0, CMF_ShoulderWidths.EQ4, 0.93},
            {CMF_ShoulderWidths.EQ0, CMF_ShoulderWidths.EQ2, 0.97},
            {CMF_ShoulderWidths.EQ0, CMF_ShoulderWidths.EQ0, 1.00},
        };

        /// <summary>
        /// Used for AADT from 400 to 2000. Each factor is linear in (a - 400), or a ratio of such
        /// lines. At a = 400 they reduce to the constants of the table above, e.g. 1 / 0.98 ≈ 1.02
        /// for GTE8/EQ6. At a = 2000 they reach the table below, e.g. 0.98 - 6.875E-5 * 1600 = 0.87
        /// for EQ6/GTE8.
        /// </summary>
        public static TupleList<CMF_ShoulderWidths, CMF_ShoulderWidths, Func<long, double>> CMF_RuralTwoLaneRoadways_GT400LT2000 = new TupleList<CMF_ShoulderWidths, CMF_ShoulderWidths, Func<long, double>>()
        {
            //<8	≥8	1.00	1/(0.98-6.875x1[0-5](x-400))	(1.02+8.125x1[0-5](x-400))/(0.98-6.875x1[0-5](x-400))	(1.07+1.43x1[0-4](x-400))/(0.98-6.875x1[0-5](x-400))	(1.10+2.50x1[0-4](x-400))/(0.98-6.875x1[0-5](x-400))
            {CMF_ShoulderWidths.GTE8, CMF_ShoulderWidths.GTE8, (a) => 1.0},
            {CMF_ShoulderWidths.GTE8, CMF_ShoulderWidths.EQ6, (a) => 1.0/(0.98 - 6.875E-5*(a-400))},
            {CMF_ShoulderWidths.GTE8, CMF_ShoulderWidths.EQ4, (a) => (1.02 + 8.125E-5*(a-400))/(0.98 - 6.875E-5*(a-400))},
            {CMF_ShoulderWidths.GTE8, CMF_ShoulderWidths.EQ2, (a) => (1.07 + 1.43E-4*(a-400))/(0.98 - 6.875E-5*(a-400))},
            {CMF_ShoulderWidths.GTE8, CMF_ShoulderWidths.EQ0, (a) => (1.10+2.50E-4*(a-400))/(0.98 - 6.875E-5*(a-400))},
            //6	0.98-6.875x1[0-5](x-400)	1.00	1.02+8.125x1[0-5](x-400)	1.07+1.43x1[0-4](x-400)	1.10+2.50x1[0-4](x-400)
            {CMF_ShoulderWidths.EQ6, CMF_ShoulderWidths.GTE8, (a) => 0.98 - 6.875E-5*(a-400)},
            {CMF_ShoulderWidths.EQ6, CMF_ShoulderWidths.EQ6, (a) => 1.0},
            {CMF_ShoulderWidths.EQ6, CMF_ShoulderWidths.EQ4, (a) => 1.02 + 8.125E-5*(a-400)},
            {CMF_ShoulderWidths.EQ6, CMF_ShoulderWidths.EQ2, (a) => 1.07 + 1.43E-4*(a-400)},
            {CMF_ShoulderWidths.EQ6, CMF_ShoulderWidths.EQ0, (a) => 1.10+2.50E-4*(a-400)},
            //4	(0.98-6.875x1[0-5](x-400))/(1.02+8.125x1[0-5](x-400))	1/(1.02+8.125x1[0-5](x-400))	1.00	(1.07+1.43x1[0-4](x-400))/(1.02+8.125x1[0-5](x-400))	(1.10+2.50x1[0-4](x-400))/(1.02+8.125x1[0-5](x-400))
            {CMF_ShoulderWidths.EQ4, CMF_ShoulderWidths.GTE8, (a) => (0.98 - 6.875E-5*(a-400))/(1.02 + 8.125E-5*(a-400))},
            {CMF_ShoulderWidths.EQ4, CMF_ShoulderWidths.EQ6, (a) => 1.0/(1.02 + 8.125E-5*(a-400))},
            {CMF_ShoulderWidths.EQ4, CMF_ShoulderWidths.EQ4, (a) => 1.0},
            {CMF_ShoulderWidths.EQ4, CMF_ShoulderWidths.EQ2, (a) => (1.07 + 1.43E-4*(a-400))/(1.02 + 8.125E-5*(a-400))},
            {CMF_ShoulderWidths.EQ4, CMF_ShoulderWidths.EQ0, (a) => (1.10+2.50E-4*(a-400))/(1.02 + 8.125E-5*(a-400))},
            //2	(0.98-6.875x1[0-5](x-400))/(1.07+1.43x1[0-4](x-400))	1/(1.07+1.43x1[0-4](x-400))	(1.02+8.125x1[0-5](x-400))/(1.07+1.43x1[0-4](x-400))	1.00	(1.10+2.50x1[0-4](x-400))/(1.07+1.43x1[0-4](x-400))
            {CMF_ShoulderWidths.EQ2, CMF_ShoulderWidths.GTE8, (a) => (0.98 - 6.875E-5*(a-400))/(1.07 + 1.43E-4*(a-400))},
            {CMF_ShoulderWidths.EQ2, CMF_ShoulderWidths.EQ6, (a) => 1.0/(1.07 + 1.43E-4*(a-400))},
            {CMF_ShoulderWidths.EQ2, CMF_ShoulderWidths.EQ4, (a) => (1.02 + 8.125E-5*(a-400))/(1.07 + 1.43E-4*(a-400))},
            {CMF_ShoulderWidths.EQ2, CMF_ShoulderWidths.EQ2, (a) => 1.0},
            {CMF_ShoulderWidths.EQ2, CMF_ShoulderWidths.EQ0, (a) => (1.10+2.50E-4*(a-400))/(1.07 + 1.43E-4*(a-400))},
            //0	(0.98-6.875x1[0-5](x-400))/(1.10+2.50x1[0-4](x-400))	1/(1.10+2.50x1[0-4](x-400))	(1.02+8.125x1[0-5](x-400))/(1.10+2.50x1[0-4](x-400))	(1.07+1.43x1[0-4](x-400))/(1.10+2.50x1[0-4](x-400))	1.00
            {CMF_ShoulderWidths.EQ0, CMF_ShoulderWidths.GTE8, (a) => (0.98 - 6.875E-5*(a-400))/(1.10+2.50E-4*(a-400))},
            {CMF_ShoulderWidths.EQ0, CMF_ShoulderWidths.EQ6, (a) => 1.0/(1.10+2.50E-4*(a-400))},
            {CMF_ShoulderWidths.EQ0, CMF_ShoulderWidths.EQ4, (a) => (1.02 + 8.125E-5*(a-400))/(1.10+2.50E-4*(a-400))},
            {CMF_ShoulderWidths.EQ0, CMF_ShoulderWidths.EQ2, (a) => (1.07 + 1.43E-4*(a-400))/(1.10+2.50E-4*(a-400))},
            {CMF_ShoulderWidths.EQ0, CMF_ShoulderWidths.EQ0, (a) => 1.0},
        };

        /// <summary>
        /// Used for AADT above 2000. Same key layout as the table for AADT below 400, with factors
        /// that move further from 1.0.
        /// </summary>
        public static TupleList<CMF_ShoulderWidths, CMF_ShoulderWidths, double> CMF_RuralTwoLaneRoadways_GT2000 = new TupleList<CMF_ShoulderWidths, CMF_ShoulderWidths, double>()
        {
            //<8	≥8	1.00	1.15	1.32	1.49	1.72
            {CMF_ShoulderWidths.GTE8, CMF_ShoulderWidths.GTE8, 1.0},
            {CMF_ShoulderWidths.GTE8, CMF_ShoulderWidths.EQ6, 1.15},
            {CMF_ShoulderWidths.GTE8, CMF_ShoulderWidths.EQ4, 1.32},
            {CMF_ShoulderWidths.GTE8, CMF_ShoulderWidths.EQ2, 1.49},
            {CMF_ShoulderWidths.GTE8, CMF_ShoulderWidths.EQ0, 1.72},
            //6	0.87	1.00	1.15	1.30	1.50
            {CMF_ShoulderWidths.EQ6, CMF_ShoulderWidths.GTE8, 0.87},
            {CMF_ShoulderWidths.EQ6, CMF_ShoulderWidths.EQ6, 1.0},
            {CMF_ShoulderWidths.EQ6, CMF_ShoulderWidths.EQ4, 1.15},
            {CMF_ShoulderWidths.EQ6, CMF_ShoulderWidths.EQ2, 1.30},
            {CMF_ShoulderWidths.EQ6, CMF_ShoulderWidths.EQ0, 1.50},
            //4	0.76	0.87	1.00	1.13	1.30
            {CMF_ShoulderWidths.EQ4, CMF_ShoulderWidths.GTE8, 0.76},
            {CMF_ShoulderWidths.EQ4, CMF_ShoulderWidths.EQ6, 0.87},
            {CMF_ShoulderWidths.EQ4, CMF_ShoulderWidths.EQ4, 1.0},
            {CMF_ShoulderWidths.EQ4, CMF_ShoulderWidths.EQ2, 1.13},
            {CMF_ShoulderWidths.EQ4, CMF_ShoulderWidths.EQ0, 1.30},
            //2	0.67	0.77	0.88	1.00	1.15
            {CMF_ShoulderWidths.EQ2, CMF_ShoulderWidths.GTE8, 0.67},
            {CMF_ShoulderWidths.EQ2, CMF_ShoulderWidths.EQ6, 0.77},
            {CMF_ShoulderWidths.EQ2, CMF_ShoulderWidths.EQ4, 0.88},
            {CMF_ShoulderWidths.EQ2, CMF_ShoulderWidths.EQ2, 1.00},
            {CMF_ShoulderWidths.EQ2, CMF_ShoulderWidths.EQ0, 1.15},
            //0	0.58	0.67	0.77	0.87	1.00
            {CMF_ShoulderWidths.EQ0, CMF_ShoulderWidths.GTE8, 0.58},
            {CMF_ShoulderWidths.EQ0, CMF_ShoulderWidths.EQ6, 0.67},
            {CMF_ShoulderWidths.EQ0, CMF_ShoulderWidths.EQ4, 0.77},
            {CMF_ShoulderWidths.EQ0, CMF_ShoulderWidths.EQ2, 0.87},
            {CMF_ShoulderWidths.EQ0, CMF_ShoulderWidths.EQ0, 1.00},
        };

        /// <summary>
        /// Used for divided multilane highways at any AADT. Same key layout, with 1.0 on the
        /// diagonal.
        /// </summary>
        public static TupleList<CMF_ShoulderWidths, CMF_ShoulderWidths, double> CMF_RuralMultilaneDividedHighways_Any = new TupleList<CMF_ShoulderWidths, CMF_ShoulderWidths, double>()
        {
            //≥8	≥8	1.00	1.04	1.09	1.13	1.18
            {CMF_ShoulderWidths.GTE8, CMF_ShoulderWidths.GTE8, 1.0},
            {CMF_ShoulderWidths.GTE8, CMF_ShoulderWidths.EQ6, 1.04},
            {CMF_ShoulderWidths.GTE8, CMF_ShoulderWidths.EQ4, 1.09},
            {CMF_ShoulderWidths.GTE8, CMF_ShoulderWidths.EQ2, 1.13},
            {CMF_ShoulderWidths.GTE8, CMF_ShoulderWidths.EQ0, 1.18},
            //6	0.96	1.00	1.05	1.09	1.13
            {CMF_ShoulderWidths.EQ6, CMF_ShoulderWidths.GTE8, 0.96},
            {CMF_ShoulderWidths.EQ6, CMF_ShoulderWidths.EQ6, 1.0},
            {CMF_ShoulderWidths.EQ6, CMF_ShoulderWidths.EQ4, 1.05},
            {CMF_ShoulderWidths.EQ6, CMF_ShoulderWidths.EQ2, 1.09},
            {CMF_ShoulderWidths.EQ6, CMF_ShoulderWidths.EQ0, 1.13},
            //4	0.92	0.95	1.00	1.04	1.08
            {CMF_ShoulderWidths.EQ4, CMF_ShoulderWidths.GTE8, 0.92},
            {CMF_ShoulderWidths.EQ4, CMF_ShoulderWidths.EQ6, 0.95},
            {CMF_ShoulderWidths.EQ4, CMF_ShoulderWidths.EQ4, 1.0},
            {CMF_ShoulderWidths.EQ4, CMF_ShoulderWidths.EQ2, 1.04},
            {CMF_ShoulderWidths.EQ4, CMF_ShoulderWidths.EQ0, 1.08},
            //2	0.88	0.92	0.96	1.00	1.04
            {CMF_ShoulderWidths.EQ2, CMF_ShoulderWidths.GTE8, 0.88},
            {CMF_ShoulderWidths.EQ2, CMF_ShoulderWidths.EQ6, 0.92},
            {CMF_ShoulderWidths.EQ2, CMF_ShoulderWidths.EQ4, 0.96},
            {CMF_ShoulderWidths.EQ2, CMF_ShoulderWidths.EQ2, 1.00},
            {CMF_ShoulderWidths.EQ2, CMF_ShoulderWidths.EQ0, 1.04},
            //0	0.85	0.88	0.92	0.96	1.00
            {CMF_ShoulderWidths.EQ0, CMF_ShoulderWidths.GTE8, 0.85},
            {CMF_ShoulderWidths.EQ0, CMF_ShoulderWidths.EQ6, 0.88},
            {CMF_ShoulderWidths.EQ0, CMF_ShoulderWidths.EQ4, 0.92},
            {CMF_ShoulderWidths.EQ0, CMF_ShoulderWidths.EQ2, 0.96},
            {CMF_ShoulderWidths.EQ0, CMF_ShoulderWidths.EQ0, 1.00},
        };
    }
}
