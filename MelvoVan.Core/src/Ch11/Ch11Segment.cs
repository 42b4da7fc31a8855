/*
 * Models one rural four-lane segment, undivided (4U) or divided (4D), and turns its geometry,
 * traffic and site features into predicted crashes per year. Inputs arrive through setters that
 * raise change notifications. Calc then runs the chain: type-specific CMFs from lookup tables or
 * linear-in-AADT formulas, their product CMFcomb, SPF coefficients, the base prediction Nspfrs and
 * the overdispersion k, the adjusted Npredrs for Total, FI and FIa with PDO as Total minus FI,
 * then collision-type splits and per-mile rates. Each result sits in a private field behind a
 * rounding getter, and each later step reads those getters, so every step works on rounded values.
 * InheritFromParent and Duplicate build additional-year children and copies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using ProtoBuf;

using MelvoVan.Core;
using MelvoVan.Core.Ch11;

namespace MelvoVan.Core.Ch11
{
    /// <summary>
    /// Data model for one four-lane rural segment. Inputs are persisted through protobuf
    /// ProtoMember numbers 1 to 16, so those numbers must not be reused or renumbered. Every
    /// derived value is recomputed by Calc.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class Ch11Segment : SiteBase
    {
        #region predefined data
        /// <summary>
        /// Captures a digit followed by a word character inside parentheses, such as the "(4U)"
        /// suffix in Ch11SegmentTypesStr.
        /// </summary>
        public static System.Text.RegularExpressions.Regex RegType = new System.Text.RegularExpressions.Regex(@"\((\d\w)\)");

        /// <summary>
        /// Display labels for the two segment types. The order and the parenthesised code must stay
        /// in step with RegType.
        /// </summary>
        [XmlIgnore]
        public static string[] Ch11SegmentTypesStr = { "Rural four-lane undivided segments (4U)", "Rural four-lane divided segments (4D)" };

        /// <summary>
        /// Keys are the median widths used as lookup keys in CMF3rdTable, so every key here needs a
        /// matching table row.
        /// </summary>
        [XmlIgnore]
        public static IDictionary<int, string> MedianWidthTypes = new Dictionary<int, string>() { { 10, "10-ft (1-ft to 14-ft)" }, { 20, "20-ft (15-ft to 24-ft)" }, { 30, "30-ft (25-ft to 34-ft)" }, { 40, "40-ft (35-ft to 44-ft)" }, { 50, "50-ft (45-ft to 54-ft)" }, { 60, "60-ft (55-ft to 64-ft)" }, { 70, "70-ft (65-ft to 74-ft)" }, { 80, "80-ft (75-ft to 84-ft)" }, { 90, "90-ft (85-ft to 94-ft)" }, { 100, "100-ft or more (95-ft or more)" } };

        /// <summary>
        /// Keys are the shoulder widths that CMF2rdTable and CMFWRATable are indexed by. Values are
        /// display text only.
        /// </summary>
        [XmlIgnore]
        public static IDictionary<int, string> ShoulderWidthList = new Dictionary<int, string>() { { 0, "0-ft (0.5-ft or less)" }, { 1, "1-ft (0.6-ft to 1.5-ft)" }, { 2, "2-ft (1.6-ft to 2.5-ft)" }, { 3, "3-ft (2.6-ft to 3.5-ft)" }, { 4, "4-ft (3.6-ft to 4.5-ft)" }, { 5, "5-ft (4.6-ft to 5.5-ft)" }, { 6, "6-ft (5.6-ft to 6.5-ft)" }, { 7, "7-ft (6.6-ft to 7.5-ft)" }, { 8, "8-ft or more (7.6-ft or more)" } };

        /// <summary>
        /// Keys are the lane widths matched by the switch statements in Calc_CMF1rd and
        /// Calc_CMF1ru. Those switches compare against LW.ToString(), so a key such as 9.5 must
        /// format as "9.5".
        /// </summary>
        [XmlIgnore]
        public static IDictionary<double, string> LaneWidthList = new Dictionary<double, string>() { { 9, "9-ft or less (9.2-ft or less)" }, { 9.5, "9.5-ft (9.3-ft to 9.7-ft)" }, { 10, "10-ft (9.8-ft to 10.2-ft)" }, { 10.5, "10.5-ft (10.3-ft to 10.7-ft)" }, { 11, "11-ft (10.8-ft to 11.2-ft)" }, { 11.5, "11.5-ft (11.3-ft to 11.7-ft)" }, { 12, "12-ft or more (11.8-ft or more)" } };

        /// <summary>
        /// Keys must match the CMF3ruTable keys exactly. The string is the lookup key, not a parsed
        /// ratio.
        /// </summary>
        [XmlIgnore]
        public static IDictionary<string, string> SideSlopesList = new Dictionary<string, string>() { { "1:2", "1:2 or Steeper" }, { "1:4", "1:4" }, { "1:5", "1:5" }, { "1:6", "1:6" }, { "1:7", "1:7 or Flatter" } };

        /// <summary>
        /// Undivided lane-width factors keyed by (AADT bound, lane width). Only the 400 and 2000
        /// rows exist; AADT between them is interpolated in Calc_CMF1ru rather than read from here.
        /// </summary>
        [XmlIgnore]
        public TupleList<int, double, double> CMFRAruTable = new TupleList<int, double, double> { { 400, 9, 1.04 }, { 400, 9.5, 1.03 }, { 400, 10, 1.02 }, { 400, 10.5, 1.02 }, { 400, 11, 1.01 }, { 400, 11.5, 1.01 }, { 400, 12, 1.0 }, { 2000, 9, 1.38 }, { 2000, 9.5, 1.31 }, { 2000, 10, 1.23 }, { 2000, 10.5, 1.14 }, { 2000, 11, 1.04 }, { 2000, 11.5, 1.02 }, { 2000, 12, 1.0 } };

        /// <summary>
        /// Divided counterpart of CMFRAruTable. It is used outside the 400 to 2000 AADT band, and
        /// Calc_CMF1rd interpolates inside it.
        /// </summary>
        [XmlIgnore]
        public TupleList<int, double, double> CMFRArdTable = new TupleList<int, double, double> { { 400, 9, 1.03 }, { 400, 9.5, 1.02 }, { 400, 10, 1.01 }, { 400, 10.5, 1.01 }, { 400, 11, 1.01 }, { 400, 11.5, 1.01 }, { 400, 12, 1.0 }, { 2000, 9, 1.25 }, { 2000, 9.5, 1.2 }, { 2000, 10, 1.15 }, { 2000, 10.5, 1.09 }, { 2000, 11, 1.03 }, { 2000, 11.5, 1.02 }, { 2000, 12, 1.0 } };

        /// <summary>
        /// Shoulder-width factor for divided segments, keyed by whole feet from 0 to 8. A width
        /// outside this range has no row.
        /// </summary>
        [XmlIgnore]
        public TupleList<int, double> CMF2rdTable = new TupleList<int, double> { { 0, 1.18 }, { 1, 1.15 }, { 2, 1.13 }, { 3, 1.11 }, { 4, 1.09 }, { 5, 1.06 }, { 6, 1.04 }, { 7, 1.02 }, { 8, 1.00 } };

        /// <summary>
        /// Median-width factor keyed by 10-ft steps. MW must be one of these keys for the lookup in
        /// Calc_CMF3rd.
        /// </summary>
        [XmlIgnore]
        public TupleList<int, double> CMF3rdTable = new TupleList<int, double> { { 10, 1.04 }, { 20, 1.02 }, { 30, 1.00 }, { 40, 0.99 }, { 50, 0.97 }, { 60, 0.96 }, { 70, 0.96 }, { 80, 0.95 }, { 90, 0.94 }, { 100, 0.94 } };

        /// <summary>
        /// Shoulder-width factors for undivided segments at even widths only. Calc_CMF2ru averages
        /// the neighbouring even widths when SW is odd.
        /// </summary>
        [XmlIgnore]
        public TupleList<int, int, double> CMFWRATable = new TupleList<int, int, double> { { 400, 0, 1.10 }, { 400, 2, 1.07 }, { 400, 4, 1.02 }, { 400, 6, 1.00 }, { 400, 8, 0.98 }, { 2000, 0, 1.50 }, { 2000, 2, 1.30 }, { 2000, 4, 1.15 }, { 2000, 6, 1.00 }, { 2000, 8, 0.87 } };

        /// <summary>
        /// Shoulder-type factor keyed by (type, width), for widths 0 to 8 and 10.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch11ShoulderTypes, int, double> CMFTRATable = new TupleList<Ch11ShoulderTypes, int, double> { { Ch11ShoulderTypes.Paved, 0, 1.00 }, { Ch11ShoulderTypes.Gravel, 0, 1.00 }, { Ch11ShoulderTypes.Composite, 0, 1.00 }, { Ch11ShoulderTypes.Turf, 0, 1.00 }, { Ch11ShoulderTypes.Paved, 1, 1.00 }, { Ch11ShoulderTypes.Gravel, 1, 1.00 }, { Ch11ShoulderTypes.Composite, 1, 1.01 }, { Ch11ShoulderTypes.Turf, 1, 1.01 }, { Ch11ShoulderTypes.Paved, 2, 1.00 }, { Ch11ShoulderTypes.Gravel, 2, 1.01 }, { Ch11ShoulderTypes.Composite, 2, 1.02 }, { Ch11ShoulderTypes.Turf, 2, 1.03 }, { Ch11ShoulderTypes.Paved, 3, 1.00 }, { Ch11ShoulderTypes.Gravel, 3, 1.01 }, { Ch11ShoulderTypes.Composite, 3, 1.02 }, { Ch11ShoulderTypes.Turf, 3, 1.04 }, { Ch11ShoulderTypes.Paved, 4, 1.00 }, { Ch11ShoulderTypes.Gravel, 4, 1.01 }, { Ch11ShoulderTypes.Composite, 4, 1.03 }, { Ch11ShoulderTypes.Turf, 4, 1.05 }, { Ch11ShoulderTypes.Paved, 5, 1.00 }, { Ch11ShoulderTypes.Gravel, 5, 1.02 }, { Ch11ShoulderTypes.Composite, 5, 1.04 }, { Ch11ShoulderTypes.Turf, 5, 1.07 }, { Ch11ShoulderTypes.Paved, 6, 1.00 }, { Ch11ShoulderTypes.Gravel, 6, 1.02 }, { Ch11ShoulderTypes.Composite, 6, 1.04 }, { Ch11ShoulderTypes.Turf, 6, 1.08 }, { Ch11ShoulderTypes.Paved, 7, 1.00 }, { Ch11ShoulderTypes.Gravel, 7, 1.02 }, { Ch11ShoulderTypes.Composite, 7, 1.05 }, { Ch11ShoulderTypes.Turf, 7, 1.10 }, { Ch11ShoulderTypes.Paved, 8, 1.00 }, { Ch11ShoulderTypes.Gravel, 8, 1.02 }, { Ch11ShoulderTypes.Composite, 8, 1.06 }, { Ch11ShoulderTypes.Turf, 8, 1.11 }, { Ch11ShoulderTypes.Paved, 10, 1.00 }, { Ch11ShoulderTypes.Gravel, 10, 1.03 }, { Ch11ShoulderTypes.Composite, 10, 1.07 }, { Ch11ShoulderTypes.Turf, 10, 1.14 } };

        /// <summary>
        /// Side-slope factor for undivided segments, keyed by the same strings as SideSlopesList.
        /// </summary>
        [XmlIgnore]
        public TupleList<string, double> CMF3ruTable = new TupleList<string, double> { { "1:2", 1.18 }, { "1:4", 1.12 }, { "1:5", 1.09 }, { "1:6", 1.05 }, { "1:7", 1.00 } };

        /// <summary>
        /// Coefficients a, b and c for the total-crash SPF, stored per segment type and selected by
        /// the char key.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch11SegmentTypes, char, double> SPF_TotalTable = new TupleList<Ch11SegmentTypes, char, double> { { Ch11SegmentTypes.Type4U, 'a', -9.653 }, { Ch11SegmentTypes.Type4U, 'b', 1.176 }, { Ch11SegmentTypes.Type4U, 'c', 1.675 }, { Ch11SegmentTypes.Type4D, 'a', -9.025 }, { Ch11SegmentTypes.Type4D, 'b', 1.049 }, { Ch11SegmentTypes.Type4D, 'c', 1.549 } };

        /// <summary>
        /// Coefficients for the FI crash SPF, laid out like SPF_TotalTable.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch11SegmentTypes, char, double> SPF_FITable = new TupleList<Ch11SegmentTypes, char, double> { { Ch11SegmentTypes.Type4U, 'a', -9.410 }, { Ch11SegmentTypes.Type4U, 'b', 1.094 }, { Ch11SegmentTypes.Type4U, 'c', 1.796 }, { Ch11SegmentTypes.Type4D, 'a', -8.837 }, { Ch11SegmentTypes.Type4D, 'b', 0.958 }, { Ch11SegmentTypes.Type4D, 'c', 1.687 } };

        /// <summary>
        /// Coefficients for the FIa crash SPF, laid out like SPF_TotalTable.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch11SegmentTypes, char, double> SPF_FIaTable = new TupleList<Ch11SegmentTypes, char, double> { { Ch11SegmentTypes.Type4U, 'a', -8.577 }, { Ch11SegmentTypes.Type4U, 'b', 0.938 }, { Ch11SegmentTypes.Type4U, 'c', 2.003 }, { Ch11SegmentTypes.Type4D, 'a', -8.505 }, { Ch11SegmentTypes.Type4D, 'b', 0.874 }, { Ch11SegmentTypes.Type4D, 'c', 1.740 } };

        /// <summary>
        /// Share of total crashes by collision type (HO, SS, RE, A, SVC, O) for each segment type.
        /// For 4U the shares sum to 1.000.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch11SegmentTypes, string, double> TotalTable = new TupleList<Ch11SegmentTypes, string, double> { { Ch11SegmentTypes.Type4U, "HO", 0.009 }, { Ch11SegmentTypes.Type4U, "SS", 0.098 }, { Ch11SegmentTypes.Type4U, "RE", 0.246 }, { Ch11SegmentTypes.Type4U, "A", 0.356 }, { Ch11SegmentTypes.Type4U, "SVC", 0.238 }, { Ch11SegmentTypes.Type4U, "O", 0.053 }, { Ch11SegmentTypes.Type4D, "HO", 0.006 }, { Ch11SegmentTypes.Type4D, "SS", 0.043 }, { Ch11SegmentTypes.Type4D, "RE", 0.116 }, { Ch11SegmentTypes.Type4D, "A", 0.043 }, { Ch11SegmentTypes.Type4D, "SVC", 0.768 }, { Ch11SegmentTypes.Type4D, "O", 0.024 } };

        /// <summary>
        /// Collision-type shares applied to Npredrs_FI.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch11SegmentTypes, string, double> FITable = new TupleList<Ch11SegmentTypes, string, double> { { Ch11SegmentTypes.Type4U, "HO", 0.029 }, { Ch11SegmentTypes.Type4U, "SS", 0.048 }, { Ch11SegmentTypes.Type4U, "RE", 0.305 }, { Ch11SegmentTypes.Type4U, "A", 0.352 }, { Ch11SegmentTypes.Type4U, "SVC", 0.238 }, { Ch11SegmentTypes.Type4U, "O", 0.028 }, { Ch11SegmentTypes.Type4D, "HO", 0.013 }, { Ch11SegmentTypes.Type4D, "SS", 0.027 }, { Ch11SegmentTypes.Type4D, "RE", 0.163 }, { Ch11SegmentTypes.Type4D, "A", 0.048 }, { Ch11SegmentTypes.Type4D, "SVC", 0.727 }, { Ch11SegmentTypes.Type4D, "O", 0.022 } };

        /// <summary>
        /// Collision-type shares applied to Npredrs_FIa.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch11SegmentTypes, string, double> FIaTable = new TupleList<Ch11SegmentTypes, string, double> { { Ch11SegmentTypes.Type4U, "HO", 0.043 }, { Ch11SegmentTypes.Type4U, "SS", 0.044 }, { Ch11SegmentTypes.Type4U, "RE", 0.217 }, { Ch11SegmentTypes.Type4U, "A", 0.348 }, { Ch11SegmentTypes.Type4U, "SVC", 0.304 }, { Ch11SegmentTypes.Type4U, "O", 0.044 }, { Ch11SegmentTypes.Type4D, "HO", 0.018 }, { Ch11SegmentTypes.Type4D, "SS", 0.022 }, { Ch11SegmentTypes.Type4D, "RE", 0.114 }, { Ch11SegmentTypes.Type4D, "A", 0.045 }, { Ch11SegmentTypes.Type4D, "SVC", 0.778 }, { Ch11SegmentTypes.Type4D, "O", 0.023 } };

        /// <summary>
        /// Collision-type shares applied to Npredrs_PDO.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch11SegmentTypes, string, double> PDOTable = new TupleList<Ch11SegmentTypes, string, double> { { Ch11SegmentTypes.Type4U, "HO", 0.001 }, { Ch11SegmentTypes.Type4U, "SS", 0.120 }, { Ch11SegmentTypes.Type4U, "RE", 0.220 }, { Ch11SegmentTypes.Type4U, "A", 0.358 }, { Ch11SegmentTypes.Type4U, "SVC", 0.237 }, { Ch11SegmentTypes.Type4U, "O", 0.064 }, { Ch11SegmentTypes.Type4D, "HO", 0.002 }, { Ch11SegmentTypes.Type4D, "SS", 0.053 }, { Ch11SegmentTypes.Type4D, "RE", 0.088 }, { Ch11SegmentTypes.Type4D, "A", 0.041 }, { Ch11SegmentTypes.Type4D, "SVC", 0.792 }, { Ch11SegmentTypes.Type4D, "O", 0.024 } };
        #endregion

        #region member attributes
        /// <summary>
        /// Display name. Besides its own notification, the setter raises a SiteName change, because
        /// SiteName is derived from this field.
        /// </summary>
        private string _SegmentName;
        private string _City;
        /// <summary>
        /// Nullable, and null until a type is chosen. While it is null, no CMF, SPF coefficient or
        /// collision share is calculated, and the p-proportion and CMF1r to CMF5r getters return
        /// -666.
        /// </summary>
        private Ch11SegmentTypes? _SegmentType;
        /// <summary>
        /// Segment length. It scales Nspfrs linearly through the Log term, shrinks k as it grows,
        /// and is the divisor of each crash rate.
        /// </summary>
        private double _L;
        /// <summary>
        /// Traffic volume, held as a long. It is the SPF exposure term, and it also chooses between
        /// the 400 row, the 2000 row and the in-band formulas in the lane-width and shoulder CMFs.
        /// </summary>
        private long _AADT;
        /// <summary>
        /// Defaults are 12-ft lanes, 8-ft paved shoulders, a 30-ft median and a 1:7 slope. These
        /// are the rows whose factor is 1.00 or close to it.
        /// </summary>
        private double _LW;
        /// <summary>
        /// Whole-foot shoulder width. For 4D it is the only key into CMF2rdTable. For 4U it picks
        /// the width factor, where odd values are averaged, and it is also the width key of the
        /// type factor.
        /// </summary>
        private int _SW;
        /// <summary>
        /// Starts as Paved, whose CMFTRATable factor is 1.00 at every width, so a segment with no
        /// type chosen gets a neutral type factor.
        /// </summary>
        private Ch11ShoulderTypes? _ST = Ch11ShoulderTypes.Paved;
        /// <summary>
        /// Median width. Only 4D reads it, as an exact CMF3rdTable key.
        /// </summary>
        private int _MW;
        /// <summary>
        /// Starts at 1:7, the CMF3ruTable row with factor 1.00. Only 4U reads this value.
        /// </summary>
        private string _SideSlope = "1:7";
        /// <summary>
        /// Chooses, for both CMF4rd and CMF4ru, between the proportion-based lighting formula and
        /// 1.0.
        /// </summary>
        private bool _LightingPresent;
        /// <summary>
        /// Chooses, for both CMF5rd and CMF5ru, between 0.95 and 1.0.
        /// </summary>
        private bool _AutoSpeedEnf;
        /// <summary>
        /// Calibration factor. It multiplies every Npredrs, so 1.0 leaves the SPF prediction
        /// unchanged.
        /// </summary>
        private double _Cr = 1.0;

        /// <summary>
        /// Raw divided-segment factors as last computed. The public getters round them to 2
        /// decimals. These fields are left untouched while the segment is 4U.
        /// </summary>
        private double _CMF1rd;
        private double _CMF2rd;
        private double _CMF3rd;
        private double _CMF4rd;
        private double _CMF5rd;

        /// <summary>
        /// Raw local overrides for the p-proportions. They are only read when OverrideLocals is
        /// set; see the pra getter.
        /// </summary>
        private double _pra;
        /// <summary>
        /// Raw local overrides for pinr, ppnr and pnr. They follow the same OverrideLocals rule as
        /// _pra.
        /// </summary>
        private double _pinr;
        private double _ppnr;
        private double _pnr;

        /// <summary>
        /// Raw undivided-segment factors. They are kept apart from the divided set, so computing
        /// one type never overwrites the other type's values.
        /// </summary>
        private double _CMF1ru;
        private double _CMF2ru;
        private double _CMF3ru;
        private double _CMF4ru;
        private double _CMF5ru;

        /// <summary>
        /// Product of the five factors for the current type, stored unrounded. The CMFcomb getter
        /// rounds it on read.
        /// </summary>
        private double _CMFcomb;

        /// <summary>
        /// Total-crash SPF coefficients copied from SPF_TotalTable. Nspfrs and k are then computed
        /// from them together with AADT and L.
        /// </summary>
        private double _a_Total;
        private double _b_Total;
        private double _c_Total;
        private double _Nspfrs_Total;
        /// <summary>
        /// Overdispersion factor for total crashes. It is the only k that leaves this class.
        /// </summary>
        private double _k_Total;

        /// <summary>
        /// Total prediction after CMFcomb and Cr have been applied. Npredrs_PDO, the Total
        /// collision-type split and CrashRateTotal all read it.
        /// </summary>
        private double _Npredrs_Total;

        /// <summary>
        /// Same roles as the Total fields, filled from SPF_FITable.
        /// </summary>
        private double _a_FI;
        private double _b_FI;
        private double _c_FI;
        private double _Nspfrs_FI;
        private double _k_FI;

        /// <summary>
        /// FI prediction. It is subtracted from the total to give PDO, and it is the base for the
        /// FI collision-type split.
        /// </summary>
        private double _Npredrs_FI;

        /// <summary>
        /// Same roles again, filled from SPF_FIaTable. The FIa prediction feeds only its own split
        /// and CrashRateFIa; nothing is subtracted from it.
        /// </summary>
        private double _a_FIa;
        private double _b_FIa;
        private double _c_FIa;
        private double _Nspfrs_FIa;
        private double _k_FIa;

        private double _Npredrs_FIa;

        /// <summary>
        /// Obtained only by subtraction, so PDO has no SPF coefficients or k of its own.
        /// </summary>
        private double _Npredrs_PDO;

        /// <summary>
        /// Each collision type has four pairs, one for each of Total, FI, FIa and PDO: a share read
        /// from TotalTable, FITable, FIaTable or PDOTable, and the count that share yields from the
        /// matching prediction.
        /// </summary>
        private double _PropCollisionTotal_HO;
        private double _NpredrsTotal_HO;
        private double _PropCollisionFI_HO;
        private double _NpredrsFI_HO;
        private double _PropCollisionFIa_HO;
        private double _NpredrsFIa_HO;
        private double _PropCollisionPDO_HO;
        private double _NpredrsPDO_HO;

        private double _PropCollisionTotal_SS;
        private double _NpredrsTotal_SS;
        private double _PropCollisionFI_SS;
        private double _NpredrsFI_SS;
        private double _PropCollisionFIa_SS;
        private double _NpredrsFIa_SS;
        private double _PropCollisionPDO_SS;
        private double _NpredrsPDO_SS;

        private double _PropCollisionTotal_RE;
        private double _NpredrsTotal_RE;
        private double _PropCollisionFI_RE;
        private double _NpredrsFI_RE;
        private double _PropCollisionFIa_RE;
        private double _NpredrsFIa_RE;
        private double _PropCollisionPDO_RE;
        private double _NpredrsPDO_RE;

        private double _PropCollisionTotal_A;
        private double _NpredrsTotal_A;
        private double _PropCollisionFI_A;
        private double _NpredrsFI_A;
        private double _PropCollisionFIa_A;
        private double _NpredrsFIa_A;
        private double _PropCollisionPDO_A;
        private double _NpredrsPDO_A;

        private double _PropCollisionTotal_SVC;
        private double _NpredrsTotal_SVC;
        private double _PropCollisionFI_SVC;
        private double _NpredrsFI_SVC;
        private double _PropCollisionFIa_SVC;
        private double _NpredrsFIa_SVC;
        private double _PropCollisionPDO_SVC;
        private double _NpredrsPDO_SVC;

        private double _PropCollisionTotal_O;
        private double _NpredrsTotal_O;
        private double _PropCollisionFI_O;
        private double _NpredrsFI_O;
        private double _PropCollisionFIa_O;
        private double _NpredrsFIa_O;
        private double _PropCollisionPDO_O;
        private double _NpredrsPDO_O;

        /// <summary>
        /// Predictions divided by L. The getters round them to 1 decimal on read.
        /// </summary>
        private double _CrashRateTotal;
        private double _CrashRateFI;
        private double _CrashRateFIa;
        private double _CrashRatePDO;

        /// <summary>
        /// Observed counts are whole numbers. GetObservedCrashes widens them to double.
        /// </summary>
        private int _Observed_FI;
        private int _Observed_PDO;
        private int _Observed_Total;
        #endregion

        #region constructors
        /// <summary>
        /// The analysis year starts as the current calendar year.
        /// </summary>
        public Ch11Segment()
            : base()
        {

            // _AnalysisYear belongs to SiteBase and is assigned on the field here, so no property
            // setter runs for it during construction.
            this._AnalysisYear = DateTime.Today.Year;
            // The constructor assigns fields rather than properties, so none of the change
            // notifications in the setters fire while the object is built.
            this._Cr = 1.0;
            // A width of 12 hits the "12" case inside the AADT band and the 1.0 rows outside it,
            // so a new segment starts with a neutral lane-width factor for either type.
            this._LW = 12;
            this._SW = 8;
            // A median of 30 reads the 1.00 row of CMF3rdTable.
            this._MW = 30;
        }

        /// <summary>
        /// Copy constructor that copies inputs only. Derived values and observed counts stay at
        /// their defaults until Calc runs.
        /// </summary>
        public Ch11Segment(Ch11Segment segment)
            : this()
        {
            // Values are read through the source's public getters, so L and Cr arrive rounded to 2
            // decimals rather than as the raw fields. The local p-proportion overrides are not
            // copied, and the analysis year stays the current year set by this().
            this._SegmentName = segment.SegmentName;
            this._City = segment.City;
            this._SegmentType = segment.SegmentType;
            this._L = segment.L;
            this._AADT = segment.AADT;
            this._LW = segment.LW;
            this._SW = segment.SW;
            this._ST = segment.ST;
            this._MW = segment.MW;
            this._SideSlope = segment.SideSlope;
            this._LightingPresent = segment.LightingPresent;
            this._AutoSpeedEnf = segment.AutoSpeedEnf;
            this._Cr = segment.Cr;
        }
        #endregion

        #region Operations
        /// <summary>
        /// Used for an additional-year child. It takes geometry, local proportions and expected
        /// values from the parent, then recalculates. AADT is inherited only when the child has
        /// none of its own. A null parent leaves the child untouched.
        /// </summary>
        public override void InheritFromParent(SiteBase parent)
        {
            if (parent != null)
            {
                // A direct cast, so a parent of any other SiteBase type throws
                // InvalidCastException.
                Ch11Segment parentSegment = (Ch11Segment)parent;
                // These are field assignments, so the copies raise no change notifications of
                // their own. Views see updated derived values through the setters that Calc calls.
                this._SegmentName = parentSegment.SegmentName;
                this._City = parentSegment.City;
                this._SegmentType = parentSegment.SegmentType;
                // Reading parentSegment.L and parentSegment.Cr goes through the rounding getters,
                // so the child stores the 2-decimal values.
                this._L = parentSegment.L;
                this._LW = parentSegment.LW;
                this._SW = parentSegment.SW;
                this._ST = parentSegment.ST;
                this._MW = parentSegment.MW;
                this._SideSlope = parentSegment.SideSlope;
                this._LightingPresent = parentSegment.LightingPresent;
                this._AutoSpeedEnf = parentSegment.AutoSpeedEnf;
                this._Cr = parentSegment.Cr;

                // OverrideLocals is copied before the proportions, so the child's getters resolve
                // them under the same flag as the parent's.
                this.OverrideLocals = parentSegment.OverrideLocals;
                // pra through pnr are read through the parent's getters, which resolve to either
                // the override or the type default. The child therefore stores a concrete
                // proportion even when the parent had no local override.
                this._pra = parentSegment.pra;
                this._pinr = parentSegment.pinr;
                this._ppnr = parentSegment.ppnr;
                this._pnr = parentSegment.pnr;

                if (!this._AADT.HasValue()) // if AADT is not defined in the child, inherit parent AADT. 
                    this._AADT = parentSegment.AADT;

                // Expected values are base-class fields copied as they stand. Calc in this class
                // does not write them, so the child keeps the parent's numbers.
                this._NexpectedPerYr_FI = parentSegment._NexpectedPerYr_FI;
                this._NexpectedPerYr_PDO = parentSegment._NexpectedPerYr_PDO;
                this._NexpectedPerYr_Total = parentSegment._NexpectedPerYr_Total;

                // Recalculates so derived values reflect the inherited inputs and the child's own
                // AADT.
                this.Calc();
            }
        }

        /// <summary>
        /// MemberwiseClone is a shallow copy. The copy shares the lookup-table instances and any
        /// other reference fields with this segment, and gets a fresh ID.
        /// </summary>
        public override SiteBase Duplicate()
        {
            // The clone carries every field, including the computed results, so the copy shows the
            // same predictions before any new Calc.
            Ch11Segment segment = (Ch11Segment)this.MemberwiseClone();
            // A new Guid means the copy does not carry this segment's identifier.
            segment.ID = Guid.NewGuid();
            // A child keeps its name unchanged. A top-level copy gets the "Copy of" prefix,
            // falling back to "Segment" when unnamed.
            if (!this.IsChild)
                segment.SegmentName = "Copy of " + (!string.IsNullOrEmpty(this._SegmentName) ? this._SegmentName : "Segment");

            return segment;
        }
        #endregion

        /// <summary>
        /// Computed on every read and never stored. The SegmentName setter raises the change
        /// notification for it.
        /// </summary>
        public override string SiteName
        {
            get
            {
                // A top-level segment shows its name, or "Segment" when it has none. A child
                // always shows "Additional Year", followed by the year when one is set.
                return (!IsChild && !string.IsNullOrEmpty(this._SegmentName)) ? this._SegmentName : (IsChild ? "Additional Year" + (_AnalysisYear.HasValue() ? " - " + this._AnalysisYear : string.Empty) : "Segment");
            }
        }

        #region HSM segment input
        /// <summary>
        /// Protobuf field 1. With IsRequired the value is written even when it equals the default.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public string SegmentName
        {
            get { return _SegmentName; }
            set
            {
                // Every setter below raises change notifications only when the value actually
                // differs, so assigning the same value triggers nothing.
                if (_SegmentName != value)
                {
                    _SegmentName = value;
                    OnPropertyChanged("SegmentName", true, false);
                    OnPropertyChanged("SiteName");

                    // OnNameChanged fires only for a top-level segment with a non-empty name.
                    if (!IsChild && !string.IsNullOrEmpty(this._SegmentName))
                    {
                        this.OnNameChanged(this._SegmentName);
                    }
                }
            }
        }

        /// <summary>
        /// Protobuf field 2. No calculation in this class reads it.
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
                    OnPropertyChanged("City", true, false);
                }
            }
        }

        /// <summary>
        /// Protobuf field 3. This value decides which CMF set Calc refreshes and which rows the SPF
        /// and collision-share lookups read.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public Ch11SegmentTypes? SegmentType
        {
            get { return _SegmentType; }
            set
            {
                if (_SegmentType != value)
                {
                    _SegmentType = value;
                    OnPropertyChanged("SegmentType");
                    // The p-proportion getters fall back to per-type defaults, so a type change
                    // must notify their bound views as well.
                    this.OnPropertyChanged("pra");
                    this.OnPropertyChanged("pinr");
                    this.OnPropertyChanged("ppnr");
                    OnPropertyChanged("pnr", true);
                }
            }
        }

        [ProtoMember(4, IsRequired = true)]
        public double L
        {
            // The getter rounds to 2 decimals. Calc reads this rounded length, not the raw field.
            get { return _L.Round(2); }
            set
            {
                // The comparison uses the raw field while the getter rounds. Setting 1.004 over a
                // stored 1.0 therefore counts as a change, even though L reads 1.0 both times.
                if (_L != value)
                {
                    _L = value;
                    OnPropertyChanged("L", true);
                }
            }
        }

        /// <summary>
        /// A long, so a fractional volume cannot be held, and the interpolation formulas always
        /// receive whole numbers.
        /// </summary>
        [ProtoMember(5, IsRequired = true)]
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

        [ProtoMember(6, IsRequired = true)]
        public double LW
        {
            get { return _LW; }
            set
            {
                // Any double is accepted. Nothing here snaps the value to a LaneWidthList key, so
                // 10.2 stays 10.2 for both the switch and the table lookups.
                if (_LW != value)
                {
                    _LW = value;
                    OnPropertyChanged("LW", true);
                }
            }
        }

        [ProtoMember(7, IsRequired = true)]
        public int SW
        {
            get { return _SW; }
            set
            {
                // Stored as given. The even/odd branch in Calc_CMF2ru and the exact-key lookups
                // both rely on it being one of the ShoulderWidthList keys.
                if (_SW != value)
                {
                    _SW = value;
                    OnPropertyChanged("SW", true);
                }
            }
        }

        [ProtoMember(8, IsRequired = true)]
        public Ch11ShoulderTypes? ST
        {
            get { return _ST; }
            set
            {
                // Nullable. While it is null Calc_CMF2ru does nothing, and CMF2ru keeps its last
                // value.
                if (_ST != value)
                {
                    _ST = value;
                    OnPropertyChanged("ST", true);
                }
            }
        }

        [ProtoMember(9, IsRequired = true)]
        public int MW
        {
            get { return _MW; }
            set
            {
                // Expected to be one of the ten MedianWidthTypes keys, 10 to 100 in steps of 10,
                // because Calc_CMF3rd looks it up exactly.
                if (_MW != value)
                {
                    _MW = value;
                    OnPropertyChanged("MW", true);
                }
            }
        }

        [ProtoMember(10, IsRequired = true)]
        public string SideSlope
        {
            get { return _SideSlope; }
            set
            {
                // Should equal one of the five SideSlopesList keys. Calc_CMF3ru skips only a null
                // or empty string.
                if (_SideSlope != value)
                {
                    _SideSlope = value;
                    OnPropertyChanged("SideSlope", true);
                }
            }
        }

        [ProtoMember(11, IsRequired = true)]
        public bool LightingPresent
        {
            get { return _LightingPresent; }
            set
            {
                // Affects only CMF4rd or CMF4ru. The proportions pinr, ppnr and pnr matter only
                // while this is true.
                if (_LightingPresent != value)
                {
                    _LightingPresent = value;
                    OnPropertyChanged("LightingPresent", true);
                }
            }
        }

        [ProtoMember(12, IsRequired = true)]
        public bool AutoSpeedEnf
        {
            get { return _AutoSpeedEnf; }
            set
            {
                // When true, CMF5 becomes 0.95, which lowers every prediction by 5 percent before
                // Cr is applied.
                if (_AutoSpeedEnf != value)
                {
                    _AutoSpeedEnf = value;
                    OnPropertyChanged("AutoSpeedEnf", true);
                }
            }
        }

        [ProtoMember(13, IsRequired = true)]
        public double Cr
        {
            // Rounded to 2 decimals on read, and the calculations multiply by the rounded value.
            get { return _Cr.Round(2); }
            set
            {
                // The comparison is unrounded, so a change below the second decimal still notifies
                // even though Cr reads the same.
                if (_Cr != value)
                {
                    _Cr = value;
                    OnPropertyChanged("Cr", true);
                }
            }
        }
        #endregion

        #region Calcs towards Npredrs
        #region CMF1r (Lane width) =>CMF1rd & CMF1ru
        /// <summary>
        /// The setter is private, so only the Calc_ methods of this class assign it. They do so
        /// only when their inputs pass their checks; a skipped calculation leaves the previous
        /// value visible.
        /// </summary>
        [XmlIgnore]
        public double CMF1rd
        {
            // CMF getters round to 2 decimals. Calc_CMFcomb multiplies these rounded values, so
            // the stored CMFcomb is a product of rounded factors.
            get { return _CMF1rd.Round(2); }
            private set
            {
                if (_CMF1rd != value)
                {
                    _CMF1rd = value;
                    OnPropertyChanged("CMF1rd");
                }
            }
        }

        [XmlIgnore]
        public double CMF2rd
        {
            // Shoulder-width factor for 4D. Example: SW 4 reads 1.09.
            get { return _CMF2rd.Round(2); }
            private set
            {
                if (_CMF2rd != value)
                {
                    _CMF2rd = value;
                    OnPropertyChanged("CMF2rd");
                }
            }
        }

        [XmlIgnore]
        public double CMF3rd
        {
            // Median factor for 4D. It falls from 1.04 at a 10-ft median to 0.94 at 90 and 100.
            get { return _CMF3rd.Round(2); }
            private set
            {
                if (_CMF3rd != value)
                {
                    _CMF3rd = value;
                    OnPropertyChanged("CMF3rd");
                }
            }
        }

        [XmlIgnore]
        public double CMF4rd
        {
            // Lighting factor for 4D.
            get { return _CMF4rd.Round(2); }
            private set
            {
                if (_CMF4rd != value)
                {
                    _CMF4rd = value;
                    OnPropertyChanged("CMF4rd");
                }
            }
        }

        [XmlIgnore]
        public double CMF5rd
        {
            // Enforcement factor for 4D, either 0.95 or 1.0.
            get { return _CMF5rd.Round(2); }
            private set
            {
                if (_CMF5rd != value)
                {
                    _CMF5rd = value;
                    OnPropertyChanged("CMF5rd");
                }
            }
        }

        /// <summary>
        /// Proportion used to scale the lane-width and shoulder factors. It uses the local value
        /// when OverrideLocals is set and one is stored; otherwise it uses the default for the
        /// type, 0.5 for 4D or 0.27 for 4U. With no type set it returns -666.
        /// </summary>
        [ProtoMember(17, IsRequired = true)]
        [XmlIgnore]
        public double pra
        {
            // Serialization reads through this getter, so the persisted number is the resolved
            // proportion, type default included. On load the setter stores that number as the
            // local value.
            get
            {
                // With the override flag on, a stored value that passes HasValue is used, rounded
                // to 3 decimals; 0.2744 reads as 0.274.
                return (OverrideLocals && _pra.HasValue()) ? _pra.Round(3) :
                    (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4D) ? 0.5 :
                    (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4U) ? 0.27 :
                    -666;
            }
            set
            {
                if (_pra != value)
                {
                    // The raw field is written even when OverrideLocals is off. The stored value
                    // then stays unused until the flag is set.
                    _pra = value;
                    OnPropertyChanged("pra", true);
                }
            }
        }

        /// <summary>
        /// Proportion used in the lighting factor. The lookup order is the override first, then the
        /// type default, then -666.
        /// </summary>
        [ProtoMember(18, IsRequired = true)]
        [XmlIgnore]
        public double pinr
        {
            get
            {
                return (OverrideLocals && _pinr.HasValue()) ? _pinr.Round(3) :
                    (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4D) ? 0.323 :
                    (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4U) ? 0.361 :
                    -666;
            }
            set
            {
                if (_pinr != value)
                {
                    _pinr = value;
                    OnPropertyChanged("pinr", true);
                }
            }
        }

        [ProtoMember(19, IsRequired = true)]
        [XmlIgnore]
        public double ppnr
        {
            get
            {
                // Same resolution order as pinr. The defaults 0.677 for 4D and 0.639 for 4U make
                // pinr plus ppnr equal 1.0 for each type.
                return (OverrideLocals && _ppnr.HasValue()) ? _ppnr.Round(3) :
                    (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4D) ? 0.677 :
                    (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4U) ? 0.639 :
                    -666;
            }
            set
            {
                if (_ppnr != value)
                {
                    _ppnr = value;
                    OnPropertyChanged("ppnr", true);
                }
            }
        }

        [ProtoMember(20, IsRequired = true)]
        [XmlIgnore]
        public double pnr
        {
            get
            {
                // Same resolution order as pra. The 4D default is 0.426 and the 4U default is
                // 0.255.
                return (OverrideLocals && _pnr.HasValue()) ? _pnr.Round(3) :
                    (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4D) ? 0.426 :
                    (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4U) ? 0.255 :
                    -666;
            }
            set
            {
                if (_pnr != value)
                {
                    _pnr = value;
                    OnPropertyChanged("pnr", true);
                }
            }
        }

        [XmlIgnore]
        public double CMF1ru
        {
            // Read by CMF1r and by Calc_CMFcomb when the type is 4U.
            get { return this._CMF1ru.Round(2); }
            private set
            {
                if (_CMF1ru != value)
                {
                    _CMF1ru = value;
                    OnPropertyChanged("CMF1ru");
                }
            }
        }

        [XmlIgnore]
        public double CMF2ru
        {
            // Shoulder factor for 4U, combining width and type.
            get { return this._CMF2ru.Round(2); }
            private set
            {
                if (_CMF2ru != value)
                {
                    _CMF2ru = value;
                    OnPropertyChanged("CMF2ru");
                }
            }
        }

        [XmlIgnore]
        public double CMF3ru
        {
            // Side-slope factor for 4U.
            get { return this._CMF3ru.Round(2); }
            private set
            {
                if (_CMF3ru != value)
                {
                    _CMF3ru = value;
                    OnPropertyChanged("CMF3ru");
                }
            }
        }

        [XmlIgnore]
        public double CMF4ru
        {
            // Uses the same lighting formula as CMF4rd, fed with the 4U proportions.
            get { return this._CMF4ru.Round(2); }
            private set
            {
                if (_CMF4ru != value)
                {
                    _CMF4ru = value;
                    OnPropertyChanged("CMF4ru");
                }
            }
        }

        [XmlIgnore]
        public double CMF5ru
        {
            // Enforcement factor for 4U, either 0.95 or 1.0.
            get { return this._CMF5ru.Round(2); }
            private set
            {
                if (_CMF5ru != value)
                {
                    _CMF5ru = value;
                    OnPropertyChanged("CMF5ru");
                }
            }
        }

        /// <summary>
        /// Returns the divided or undivided factor according to SegmentType, or -666 when the type
        /// is unset. The same rule applies to CMF2r through CMF5r.
        /// </summary>
        [XmlIgnore]
        public double CMF1r
        {
            get
            {
                // Reads the raw field and rounds it here, which gives the same number as the
                // CMF1rd or CMF1ru getter.
                return (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4D) ? this._CMF1rd.Round(2) :
                    (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4U) ? this._CMF1ru.Round(2) :
                    -666;
            }
        }

        [XmlIgnore]
        public double CMF2r
        {
            get
            {
                return (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4D) ? this._CMF2rd.Round(2) :
                    (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4U) ? this._CMF2ru.Round(2) :
                    -666;
            }
        }

        [XmlIgnore]
        public double CMF3r
        {
            get
            {
                return (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4D) ? this._CMF3rd.Round(2) :
                    (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4U) ? this._CMF3ru.Round(2) :
                    -666;
            }
        }

        [XmlIgnore]
        public double CMF4r
        {
            get
            {
                return (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4D) ? this._CMF4rd.Round(2) :
                    (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4U) ? this._CMF4ru.Round(2) :
                    -666;
            }
        }

        [XmlIgnore]
        public double CMF5r
        {
            get
            {
                return (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4D) ? this._CMF5rd.Round(2) :
                    (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4U) ? this._CMF5ru.Round(2) :
                    -666;
            }
        }
        #endregion

        [XmlIgnore]
        public double CMFcomb
        {
            // Rounded to 2 decimals on read, so a product of rounded factors is rounded again.
            // Example: 1.06*1.13*0.97 = 1.1619, which reads as 1.16.
            get { return _CMFcomb.Round(2); }
            private set
            {
                if (_CMFcomb != value)
                {
                    _CMFcomb = value;
                    OnPropertyChanged("CMFcomb");
                }
            }
        }

        #region Expected Total
        [XmlIgnore]
        public double a_Total
        {
            // Coefficients round to 3 decimals on read, which keeps table values such as -9.025
            // exact.
            get { return _a_Total.Round(3); }
            private set
            {
                if (_a_Total != value)
                {
                    _a_Total = value;
                    OnPropertyChanged("a_Total");
                }
            }
        }

        [XmlIgnore]
        public double b_Total
        {
            get { return _b_Total.Round(3); }
            private set
            {
                if (_b_Total != value)
                {
                    _b_Total = value;
                    OnPropertyChanged("b_Total");
                }
            }
        }

        [XmlIgnore]
        public double c_Total
        {
            get { return _c_Total.Round(3); }
            private set
            {
                if (_c_Total != value)
                {
                    _c_Total = value;
                    OnPropertyChanged("c_Total");
                }
            }
        }

        [XmlIgnore]
        public double Nspfrs_Total
        {
            // Rounded to 3 decimals on read. Calc_Npredrs_Total multiplies this rounded value.
            get { return _Nspfrs_Total.Round(3); }
            private set
            {
                if (_Nspfrs_Total != value)
                {
                    _Nspfrs_Total = value;
                    OnPropertyChanged("Nspfrs_Total");
                }
            }
        }

        [XmlIgnore]
        public double k_Total
        {
            // Handed to the base class through Get_k.
            get { return _k_Total.Round(3); }
            private set
            {
                if (_k_Total != value)
                {
                    _k_Total = value;
                    OnPropertyChanged("k_Total");
                }
            }
        }

        [XmlIgnore]
        public double Npredrs_Total
        {
            // Read at 3 decimals by Calc_Npredrs_PDO, the Total split, CrashRateTotal and
            // GetPredictedCrashes.
            get { return _Npredrs_Total.Round(3); }
            private set
            {
                if (_Npredrs_Total != value)
                {
                    _Npredrs_Total = value;
                    OnPropertyChanged("Npredrs_Total");
                }
            }
        }
        #endregion

        #region Expected FI
        [XmlIgnore]
        public double a_FI
        {
            get { return _a_FI.Round(3); }
            private set
            {
                if (_a_FI != value)
                {
                    _a_FI = value;
                    OnPropertyChanged("a_FI");
                }
            }
        }

        [XmlIgnore]
        public double b_FI
        {
            get { return _b_FI.Round(3); }
            private set
            {
                if (_b_FI != value)
                {
                    _b_FI = value;
                    OnPropertyChanged("b_FI");
                }
            }
        }

        [XmlIgnore]
        public double c_FI
        {
            get { return _c_FI.Round(3); }
            private set
            {
                if (_c_FI != value)
                {
                    _c_FI = value;
                    OnPropertyChanged("c_FI");
                }
            }
        }

        [XmlIgnore]
        public double Nspfrs_FI
        {
            // FI counterpart of Nspfrs_Total, also rounded to 3 decimals.
            get { return _Nspfrs_FI.Round(3); }
            private set
            {
                if (_Nspfrs_FI != value)
                {
                    _Nspfrs_FI = value;
                    OnPropertyChanged("Nspfrs_FI");
                }
            }
        }

        [XmlIgnore]
        public double k_FI
        {
            get { return _k_FI.Round(3); }
            private set
            {
                if (_k_FI != value)
                {
                    _k_FI = value;
                    OnPropertyChanged("k_FI");
                }
            }
        }

        [XmlIgnore]
        public double Npredrs_FI
        {
            // FI prediction. PDO is obtained by subtracting it from the total.
            get { return _Npredrs_FI.Round(3); }
            private set
            {
                if (_Npredrs_FI != value)
                {
                    _Npredrs_FI = value;
                    OnPropertyChanged("Npredrs_FI");
                }
            }
        }
        #endregion

        #region Expected FIa
        [XmlIgnore]
        public double a_FIa
        {
            get { return _a_FIa.Round(3); }
            private set
            {
                if (_a_FIa != value)
                {
                    _a_FIa = value;
                    OnPropertyChanged("a_FIa");
                }
            }
        }

        [XmlIgnore]
        public double b_FIa
        {
            get { return _b_FIa.Round(3); }
            private set
            {
                if (_b_FIa != value)
                {
                    _b_FIa = value;
                    OnPropertyChanged("b_FIa");
                }
            }
        }

        [XmlIgnore]
        public double c_FIa
        {
            get { return _c_FIa.Round(3); }
            private set
            {
                if (_c_FIa != value)
                {
                    _c_FIa = value;
                    OnPropertyChanged("c_FIa");
                }
            }
        }

        [XmlIgnore]
        public double Nspfrs_FIa
        {
            // FIa counterpart of Nspfrs_Total. Nothing is subtracted from the FIa prediction.
            get { return _Nspfrs_FIa.Round(3); }
            private set
            {
                if (_Nspfrs_FIa != value)
                {
                    _Nspfrs_FIa = value;
                    OnPropertyChanged("Nspfrs_FIa");
                }
            }
        }

        [XmlIgnore]
        public double k_FIa
        {
            get { return _k_FIa.Round(3); }
            private set
            {
                if (_k_FIa != value)
                {
                    _k_FIa = value;
                    OnPropertyChanged("k_FIa");
                }
            }
        }

        [XmlIgnore]
        public double Npredrs_FIa
        {
            get { return _Npredrs_FIa.Round(3); }
            private set
            {
                if (_Npredrs_FIa != value)
                {
                    _Npredrs_FIa = value;
                    OnPropertyChanged("Npredrs_FIa");
                }
            }
        }
        #endregion

        #region Expected PDO
        [XmlIgnore]
        public double Npredrs_PDO
        {
            // Set only by Calc_Npredrs_PDO, so it shows its previous value until both of its
            // inputs pass their checks.
            get { return _Npredrs_PDO.Round(3); }
            private set
            {
                if (_Npredrs_PDO != value)
                {
                    _Npredrs_PDO = value;
                    OnPropertyChanged("Npredrs_PDO");
                }
            }
        }
        #endregion
        #endregion

        #region Calcs related to Collision Type
        #region Total - All collisions
        [XmlIgnore]
        public double PropCollisionTotal_HO
        {
            // Shares and counts round to 3 decimals. A share of 0.009 stays exact, while a small
            // count such as 0.009*2.155 = 0.0194 reads as 0.019.
            get { return _PropCollisionTotal_HO.Round(3); }
            private set
            {
                if (_PropCollisionTotal_HO != value)
                {
                    _PropCollisionTotal_HO = value;
                    OnPropertyChanged("PropCollisionTotal_HO");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsTotal_HO
        {
            get { return _NpredrsTotal_HO.Round(3); }
            private set
            {
                if (_NpredrsTotal_HO != value)
                {
                    _NpredrsTotal_HO = value;
                    OnPropertyChanged("NpredrsTotal_HO");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionFI_HO
        {
            get { return _PropCollisionFI_HO.Round(3); }
            private set
            {
                if (_PropCollisionFI_HO != value)
                {
                    _PropCollisionFI_HO = value;
                    OnPropertyChanged("PropCollisionFI_HO");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsFI_HO
        {
            get { return _NpredrsFI_HO.Round(3); }
            private set
            {
                if (_NpredrsFI_HO != value)
                {
                    _NpredrsFI_HO = value;
                    OnPropertyChanged("NpredrsFI_HO");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionFIa_HO
        {
            get { return _PropCollisionFIa_HO.Round(3); }
            private set
            {
                if (_PropCollisionFIa_HO != value)
                {
                    _PropCollisionFIa_HO = value;
                    OnPropertyChanged("PropCollisionFIa_HO");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsFIa_HO
        {
            get { return _NpredrsFIa_HO.Round(3); }
            private set
            {
                if (_NpredrsFIa_HO != value)
                {
                    _NpredrsFIa_HO = value;
                    OnPropertyChanged("NpredrsFIa_HO");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionPDO_HO
        {
            get { return _PropCollisionPDO_HO.Round(3); }
            private set
            {
                if (_PropCollisionPDO_HO != value)
                {
                    _PropCollisionPDO_HO = value;
                    OnPropertyChanged("PropCollisionPDO_HO");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsPDO_HO
        {
            get { return _NpredrsPDO_HO.Round(3); }
            private set
            {
                if (_NpredrsPDO_HO != value)
                {
                    _NpredrsPDO_HO = value;
                    OnPropertyChanged("NpredrsPDO_HO");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionTotal_SS
        {
            get { return _PropCollisionTotal_SS.Round(3); }
            private set
            {
                if (_PropCollisionTotal_SS != value)
                {
                    _PropCollisionTotal_SS = value;
                    OnPropertyChanged("PropCollisionTotal_SS");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsTotal_SS
        {
            get { return _NpredrsTotal_SS.Round(3); }
            private set
            {
                if (_NpredrsTotal_SS != value)
                {
                    _NpredrsTotal_SS = value;
                    OnPropertyChanged("NpredrsTotal_SS");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionFI_SS
        {
            get { return _PropCollisionFI_SS.Round(3); }
            private set
            {
                if (_PropCollisionFI_SS != value)
                {
                    _PropCollisionFI_SS = value;
                    OnPropertyChanged("PropCollisionFI_SS");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsFI_SS
        {
            get { return _NpredrsFI_SS.Round(3); }
            private set
            {
                if (_NpredrsFI_SS != value)
                {
                    _NpredrsFI_SS = value;
                    OnPropertyChanged("NpredrsFI_SS");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionFIa_SS
        {
            get { return _PropCollisionFIa_SS.Round(3); }
            private set
            {
                if (_PropCollisionFIa_SS != value)
                {
                    _PropCollisionFIa_SS = value;
                    OnPropertyChanged("PropCollisionFIa_SS");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsFIa_SS
        {
            get { return _NpredrsFIa_SS.Round(3); }
            private set
            {
                if (_NpredrsFIa_SS != value)
                {
                    _NpredrsFIa_SS = value;
                    OnPropertyChanged("NpredrsFIa_SS");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionPDO_SS
        {
            get { return _PropCollisionPDO_SS.Round(3); }
            private set
            {
                if (_PropCollisionPDO_SS != value)
                {
                    _PropCollisionPDO_SS = value;
                    OnPropertyChanged("PropCollisionPDO_SS");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsPDO_SS
        {
            get { return _NpredrsPDO_SS.Round(3); }
            private set
            {
                if (_NpredrsPDO_SS != value)
                {
                    _NpredrsPDO_SS = value;
                    OnPropertyChanged("NpredrsPDO_SS");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionTotal_RE
        {
            get { return _PropCollisionTotal_RE.Round(3); }
            private set
            {
                if (_PropCollisionTotal_RE != value)
                {
                    _PropCollisionTotal_RE = value;
                    OnPropertyChanged("PropCollisionTotal_RE");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsTotal_RE
        {
            get { return _NpredrsTotal_RE.Round(3); }
            private set
            {
                if (_NpredrsTotal_RE != value)
                {
                    _NpredrsTotal_RE = value;
                    OnPropertyChanged("NpredrsTotal_RE");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionFI_RE
        {
            get { return _PropCollisionFI_RE.Round(3); }
            private set
            {
                if (_PropCollisionFI_RE != value)
                {
                    _PropCollisionFI_RE = value;
                    OnPropertyChanged("PropCollisionFI_RE");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsFI_RE
        {
            get { return _NpredrsFI_RE.Round(3); }
            private set
            {
                if (_NpredrsFI_RE != value)
                {
                    _NpredrsFI_RE = value;
                    OnPropertyChanged("NpredrsFI_RE");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionFIa_RE
        {
            get { return _PropCollisionFIa_RE.Round(3); }
            private set
            {
                if (_PropCollisionFIa_RE != value)
                {
                    _PropCollisionFIa_RE = value;
                    OnPropertyChanged("PropCollisionFIa_RE");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsFIa_RE
        {
            get { return _NpredrsFIa_RE.Round(3); }
            private set
            {
                if (_NpredrsFIa_RE != value)
                {
                    _NpredrsFIa_RE = value;
                    OnPropertyChanged("NpredrsFIa_RE");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionPDO_RE
        {
            get { return _PropCollisionPDO_RE.Round(3); }
            private set
            {
                if (_PropCollisionPDO_RE != value)
                {
                    _PropCollisionPDO_RE = value;
                    OnPropertyChanged("PropCollisionPDO_RE");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsPDO_RE
        {
            get { return _NpredrsPDO_RE.Round(3); }
            private set
            {
                if (_NpredrsPDO_RE != value)
                {
                    _NpredrsPDO_RE = value;
                    OnPropertyChanged("NpredrsPDO_RE");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionTotal_A
        {
            // For 4U, the A share of 0.356 is the largest entry in TotalTable.
            get { return _PropCollisionTotal_A.Round(3); }
            private set
            {
                if (_PropCollisionTotal_A != value)
                {
                    _PropCollisionTotal_A = value;
                    OnPropertyChanged("PropCollisionTotal_A");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsTotal_A
        {
            get { return _NpredrsTotal_A.Round(3); }
            private set
            {
                if (_NpredrsTotal_A != value)
                {
                    _NpredrsTotal_A = value;
                    OnPropertyChanged("NpredrsTotal_A");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionFI_A
        {
            get { return _PropCollisionFI_A.Round(3); }
            private set
            {
                if (_PropCollisionFI_A != value)
                {
                    _PropCollisionFI_A = value;
                    OnPropertyChanged("PropCollisionFI_A");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsFI_A
        {
            get { return _NpredrsFI_A.Round(3); }
            private set
            {
                if (_NpredrsFI_A != value)
                {
                    _NpredrsFI_A = value;
                    OnPropertyChanged("NpredrsFI_A");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionFIa_A
        {
            get { return _PropCollisionFIa_A.Round(3); }
            private set
            {
                if (_PropCollisionFIa_A != value)
                {
                    _PropCollisionFIa_A = value;
                    OnPropertyChanged("PropCollisionFIa_A");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsFIa_A
        {
            get { return _NpredrsFIa_A.Round(3); }
            private set
            {
                if (_NpredrsFIa_A != value)
                {
                    _NpredrsFIa_A = value;
                    OnPropertyChanged("NpredrsFIa_A");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionPDO_A
        {
            get { return _PropCollisionPDO_A.Round(3); }
            private set
            {
                if (_PropCollisionPDO_A != value)
                {
                    _PropCollisionPDO_A = value;
                    OnPropertyChanged("PropCollisionPDO_A");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsPDO_A
        {
            get { return _NpredrsPDO_A.Round(3); }
            private set
            {
                if (_NpredrsPDO_A != value)
                {
                    _NpredrsPDO_A = value;
                    OnPropertyChanged("NpredrsPDO_A");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionTotal_SVC
        {
            // For 4D, the SVC share of 0.768 is by far the largest entry in TotalTable.
            get { return _PropCollisionTotal_SVC.Round(3); }
            private set
            {
                if (_PropCollisionTotal_SVC != value)
                {
                    _PropCollisionTotal_SVC = value;
                    OnPropertyChanged("PropCollisionTotal_SVC");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsTotal_SVC
        {
            get { return _NpredrsTotal_SVC.Round(3); }
            private set
            {
                if (_NpredrsTotal_SVC != value)
                {
                    _NpredrsTotal_SVC = value;
                    OnPropertyChanged("NpredrsTotal_SVC");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionFI_SVC
        {
            get { return _PropCollisionFI_SVC.Round(3); }
            private set
            {
                if (_PropCollisionFI_SVC != value)
                {
                    _PropCollisionFI_SVC = value;
                    OnPropertyChanged("PropCollisionFI_SVC");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsFI_SVC
        {
            get { return _NpredrsFI_SVC.Round(3); }
            private set
            {
                if (_NpredrsFI_SVC != value)
                {
                    _NpredrsFI_SVC = value;
                    OnPropertyChanged("NpredrsFI_SVC");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionFIa_SVC
        {
            get { return _PropCollisionFIa_SVC.Round(3); }
            private set
            {
                if (_PropCollisionFIa_SVC != value)
                {
                    _PropCollisionFIa_SVC = value;
                    OnPropertyChanged("PropCollisionFIa_SVC");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsFIa_SVC
        {
            get { return _NpredrsFIa_SVC.Round(3); }
            private set
            {
                if (_NpredrsFIa_SVC != value)
                {
                    _NpredrsFIa_SVC = value;
                    OnPropertyChanged("NpredrsFIa_SVC");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionPDO_SVC
        {
            get { return _PropCollisionPDO_SVC.Round(3); }
            private set
            {
                if (_PropCollisionPDO_SVC != value)
                {
                    _PropCollisionPDO_SVC = value;
                    OnPropertyChanged("PropCollisionPDO_SVC");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsPDO_SVC
        {
            get { return _NpredrsPDO_SVC.Round(3); }
            private set
            {
                if (_NpredrsPDO_SVC != value)
                {
                    _NpredrsPDO_SVC = value;
                    OnPropertyChanged("NpredrsPDO_SVC");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionTotal_O
        {
            // The last of the six collision types. Each table's six shares for one type sum to
            // 1.000.
            get { return _PropCollisionTotal_O.Round(3); }
            private set
            {
                if (_PropCollisionTotal_O != value)
                {
                    _PropCollisionTotal_O = value;
                    OnPropertyChanged("PropCollisionTotal_O");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsTotal_O
        {
            get { return _NpredrsTotal_O.Round(3); }
            private set
            {
                if (_NpredrsTotal_O != value)
                {
                    _NpredrsTotal_O = value;
                    OnPropertyChanged("NpredrsTotal_O");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionFI_O
        {
            get { return _PropCollisionFI_O.Round(3); }
            private set
            {
                if (_PropCollisionFI_O != value)
                {
                    _PropCollisionFI_O = value;
                    OnPropertyChanged("PropCollisionFI_O");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsFI_O
        {
            get { return _NpredrsFI_O.Round(3); }
            private set
            {
                if (_NpredrsFI_O != value)
                {
                    _NpredrsFI_O = value;
                    OnPropertyChanged("NpredrsFI_O");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionFIa_O
        {
            get { return _PropCollisionFIa_O.Round(3); }
            private set
            {
                if (_PropCollisionFIa_O != value)
                {
                    _PropCollisionFIa_O = value;
                    OnPropertyChanged("PropCollisionFIa_O");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsFIa_O
        {
            get { return _NpredrsFIa_O.Round(3); }
            private set
            {
                if (_NpredrsFIa_O != value)
                {
                    _NpredrsFIa_O = value;
                    OnPropertyChanged("NpredrsFIa_O");
                }
            }
        }

        [XmlIgnore]
        public double PropCollisionPDO_O
        {
            get { return _PropCollisionPDO_O.Round(3); }
            private set
            {
                if (_PropCollisionPDO_O != value)
                {
                    _PropCollisionPDO_O = value;
                    OnPropertyChanged("PropCollisionPDO_O");
                }
            }
        }

        [XmlIgnore]
        public double NpredrsPDO_O
        {
            get { return _NpredrsPDO_O.Round(3); }
            private set
            {
                if (_NpredrsPDO_O != value)
                {
                    _NpredrsPDO_O = value;
                    OnPropertyChanged("NpredrsPDO_O");
                }
            }
        }

        [XmlIgnore]
        public double CrashRateTotal
        {
            // Crash rates are rounded to 1 decimal on read.
            get { return _CrashRateTotal.Round(1); }
            private set
            {
                if (_CrashRateTotal != value)
                {
                    _CrashRateTotal = value;
                    OnPropertyChanged("CrashRateTotal");
                }
            }
        }

        [XmlIgnore]
        public double CrashRateFI
        {
            // FI rate, rounded like the total rate.
            get { return _CrashRateFI.Round(1); }
            private set
            {
                if (_CrashRateFI != value)
                {
                    _CrashRateFI = value;
                    OnPropertyChanged("CrashRateFI");
                }
            }
        }

        [XmlIgnore]
        public double CrashRateFIa
        {
            get { return _CrashRateFIa.Round(1); }
            private set
            {
                if (_CrashRateFIa != value)
                {
                    _CrashRateFIa = value;
                    OnPropertyChanged("CrashRateFIa");
                }
            }
        }

        [XmlIgnore]
        public double CrashRatePDO
        {
            get { return _CrashRatePDO.Round(1); }
            private set
            {
                if (_CrashRatePDO != value)
                {
                    _CrashRatePDO = value;
                    OnPropertyChanged("CrashRatePDO");
                }
            }
        }


        #endregion

        [ProtoMember(14, IsRequired = true)]
        public int Observed_FI
        {
            // Protobuf field 14. Calc_Observed_Total adds it to Observed_PDO.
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

        [ProtoMember(15, IsRequired = true)]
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

        [ProtoMember(16, IsRequired = true)]
        public int Observed_Total
        {
            // The setter is public, but Calc_Observed_Total overwrites this value whenever either
            // part passes HasValue, even if a total was entered directly.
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

        #region Calcs

        /// <summary>
        /// Lane-width CMF for divided segments. Below 400 or above 2000 AADT it reads the table
        /// edge row; between them it uses linear formulas in AADT. Half-foot widths average the two
        /// neighbouring whole-foot formulas through Interpolate. Example: AADT 1000, LW 9, pra 0.5
        /// gives CMFRA = 1.03 + 0.000138*600 = 1.1128, so CMF1rd = 0.1128*0.5 + 1 = 1.056.
        /// </summary>
        public void Calc_CMF1rd()
        {
            // Within Calc this runs only for 4D, so pra is the 0.5 default or a local override.
            // AADT, LW and pra must all pass HasValue; otherwise CMF1rd keeps its last value.
            if (AADT.HasValue() && LW.HasValue() && pra.HasValue())
            {
                double resultCMFRA = 0;

                #region Table 11-30 -> CMFRAtb values selection
                // AADT of exactly 400 or 2000 goes to the formulas, which meet the table rows at
                // those ends. Example: LW 10 at 2000 gives 1.01 + 0.0000875*1600 = 1.15, the 2000
                // row.
                if (AADT < 400)
                    resultCMFRA = this.CMFRArdTable[400, LW];
                else if (AADT > 2000)
                    resultCMFRA = this.CMFRArdTable[2000, LW];
                else // Interpolation (Equation 11-8)
                {
                    // The match is on the string form of LW, so only these exact widths are
                    // recognised. Any other width leaves resultCMFRA at 0, giving a CMF of 1 -
                    // pra.
                    switch (LW.ToString())
                    {
                        case "9":
                            // At 400 this is 1.03, the 400 row. At 2000 it is 1.03 + 0.2208 =
                            // 1.2508, where the table holds 1.25.
                            resultCMFRA = 1.03 + 0.000138 * (AADT - 400);
                            break;
                        case "9.5":
                            double cmf_9 = 1.03 + 0.000138 * (AADT - 400);
                            double cmf_10 = 1.01 + 0.0000875 * (AADT - 400);
                            resultCMFRA = NumberExtensions.Interpolate(LW, cmf_9, cmf_10);
                            break;
                        case "10":
                            resultCMFRA = 1.01 + 0.0000875 * (AADT - 400);
                            break;
                        case "10.5":
                            double cmf_10_ = 1.01 + 0.0000875 * (AADT - 400);
                            double cmf_11 = 1.01 + 0.0000125 * (AADT - 400);
                            resultCMFRA = NumberExtensions.Interpolate(LW, cmf_10_, cmf_11);
                            break;
                        case "11":
                            // At 2000 this gives 1.01 + 0.02 = 1.03, which matches the table.
                            resultCMFRA = 1.01 + 0.0000125 * (AADT - 400);
                            break;
                        case "11.5":
                            double cmf_11_ = 1.01 + 0.0000125 * (AADT - 400);
                            // A 12-ft lane is neutral, so the 11.5 case blends the 11-ft formula
                            // with a constant 1.
                            double cmf_12 = 1;
                            resultCMFRA = NumberExtensions.Interpolate(LW, cmf_11_, cmf_12);
                            break;
                        case "12":
                            // 12-ft lanes give exactly 1 at every AADT inside the band, which
                            // matches both table rows.
                            resultCMFRA = 1;
                            break;
                        default: break;
                    }
                }

                #endregion

                // Only the pra share of crashes is affected, so the excess over 1 is scaled by
                // pra.
                CMF1rd = (resultCMFRA - 1) * pra + 1;
            }
        }

        /// <summary>
        /// Divided segments use only the shoulder width, with no AADT term, no shoulder type and no
        /// pra scaling. Example: SW 4 gives 1.09.
        /// </summary>
        public void Calc_CMF2rd()
        {
            if (SW.HasValue())
            {
                // Exact-key lookup, so SW must be a whole foot with a table row.
                CMF2rd = this.CMF2rdTable[SW];
            }
        }

        /// <summary>
        /// Example: MW 50 gives 0.97. Wider medians lower the factor to 0.94 at 100.
        /// </summary>
        public void Calc_CMF3rd()
        {
            if (MW.HasValue())
            {
                CMF3rd = this.CMF3rdTable[MW];
            }
        }

        public void Calc_CMF4rd()
        {
            // pinr, ppnr and pnr are read through their getters, so OverrideLocals decides whether
            // local or default proportions apply.
            if (this.LightingPresent)
            {
                // Lighting factor. Example with the 4D defaults: 0.72*0.323 + 0.83*0.677 = 0.7945,
                // and (1 - 0.7945)*0.426 = 0.0876, so CMF4rd is about 0.912.
                CMF4rd = 1 - (1 - 0.72 * pinr - 0.83 * ppnr) * pnr;
            }
            else
            {
                // Without lighting or enforcement the factor is exactly 1.0, a neutral multiplier.
                CMF4rd = 1.0;
            }
        }

        /// <summary>
        /// A fixed 0.95 when enforcement is present. No proportion scales it.
        /// </summary>
        public void Calc_CMF5rd()
        {
            if (this.AutoSpeedEnf)
            {
                CMF5rd = 0.95;
            }
            else
            {
                CMF5rd = 1.0;
            }
        }

        /// <summary>
        /// Undivided version of Calc_CMF1rd. The structure is the same, with the coefficients from
        /// the 4U table.
        /// </summary>
        public void Calc_CMF1ru()
        {
            // Within Calc this runs only for 4U, so pra is the 0.27 default unless overridden.
            // Example: AADT 1000 and LW 10 give 1.02 + 0.000131*600 = 1.0986, then 0.0986*0.27 + 1
            // = 1.0266, which reads as 1.03.
            if (AADT.HasValue() && LW.HasValue() && pra.HasValue())
            {
                double resultCMFRA = 0;

                #region Table 11-32 -> CMFRAtb values selection
                // Outside the band the 4U rows apply. Example: AADT 300 with LW 9 reads 1.04,
                // giving 0.04*0.27 + 1 = 1.0108.
                if (AADT < 400)
                    resultCMFRA = this.CMFRAruTable[400, LW];
                else if (AADT > 2000)
                    resultCMFRA = this.CMFRAruTable[2000, LW];
                else // Interpolation (Equation 11-8)
                {
                    switch (LW.ToString())
                    {
                        case "9":
                            // Each 4U formula meets the 2000 row. Example: 1.04 + 0.000213*1600 =
                            // 1.3808, where the table holds 1.38.
                            resultCMFRA = 1.04 + 0.000213 * (AADT - 400);
                            break;
                        case "9.5":
                            double cmf_9 = 1.04 + 0.000213 * (AADT - 400);
                            double cmf_10 = 1.02 + 0.000131 * (AADT - 400);
                            resultCMFRA = NumberExtensions.Interpolate(LW, cmf_9, cmf_10);
                            break;
                        case "10":
                            resultCMFRA = 1.02 + 0.000131 * (AADT - 400);
                            break;
                        case "10.5":
                            double cmf_10_ = 1.02 + 0.000131 * (AADT - 400);
                            double cmf_11 = 1.01 + 0.0000188 * (AADT - 400);
                            resultCMFRA = NumberExtensions.Interpolate(LW, cmf_10_, cmf_11);
                            break;
                        case "11":
                            // At 2000 the slope 0.0000188 gives 1.01 + 0.03008 = 1.04008, where
                            // the table holds 1.04.
                            resultCMFRA = 1.01 + 0.0000188 * (AADT - 400);
                            break;
                        case "11.5":
                            double cmf_11_ = 1.01 + 0.0000188 * (AADT - 400);
                            double cmf_12 = 1;
                            resultCMFRA = NumberExtensions.Interpolate(LW, cmf_11_, cmf_12);
                            break;
                        case "12":
                            resultCMFRA = 1;
                            break;
                        default: break;
                    }
                }

                #endregion

                // The same pra scaling as the divided case. With the 4U default of 0.27, only
                // about a quarter of the excess over 1 remains.
                CMF1ru = (resultCMFRA - 1) * pra + 1;
            }
        }

        /// <summary>
        /// Shoulder factor for undivided segments: the shoulder-width factor times the
        /// shoulder-type factor, with the excess scaled by pra. It needs both a shoulder type and a
        /// width.
        /// </summary>
        public void Calc_CMF2ru()
        {
            // Both ST and SW must be set; otherwise CMF2ru keeps its previous value.
            if (ST.HasValue && SW.HasValue())
            {
                var cmfwra = 0.0;
                // Even widths read the table or the formula directly. Example: SW 4 at AADT 1000
                // gives 1.02 + 0.00008125*600 = 1.06875.
                if (SW % 2 == 0)
                {
                    if (AADT < 400)
                        cmfwra = this.CMFWRATable[400, SW];
                    else if (AADT > 2000)
                        cmfwra = this.CMFWRATable[2000, SW];
                    else
                        cmfwra = Calc_CMFWRA_Interpolated(SW);
                }
                else
                {
                    // Odd widths average the two neighbouring even widths, each taken as an even
                    // width is (the table outside AADT 400 to 2000). Example: SW 3 weights width
                    // 2 and width 4 by 0.5 each.
                    var smallerSW = SW - 1;
                    var largerSW = SW + 1;

                    // Continuing SW 3 at AADT 1000: width 2 gives 1.07 + 0.000143*600 = 1.1558,
                    // and width 4 gives 1.06875.
                    var cmf_smallerSW = Calc_CMFWRA_Interpolated( smallerSW);
                    var cmf_largerSW = Calc_CMFWRA_Interpolated(largerSW);

                    // With the neighbours one foot either side, both weights are 1/2: (SW+1-SW)/2
                    // and (SW-1-SW)/(-2). For SW 3 the result is (1.1558 + 1.06875)/2 = 1.112275.
                    cmfwra = ((double)(largerSW - SW) / (double)(largerSW - smallerSW)) * cmf_smallerSW + ((double)(smallerSW - SW) / (double)(smallerSW - largerSW)) * cmf_largerSW;
                }
                double cmftra = 0;
                // The type factor is read at the actual SW, including odd widths, so that (type,
                // SW) pair must exist in CMFTRATable.
                cmftra = this.CMFTRATable[ST.Value, SW];
                // Width and type factors multiply before pra scales the excess. Example: SW 4,
                // Gravel, AADT 1000 gives 1.06875*1.01 = 1.0794, then 0.0794*0.27 + 1 = 1.0214,
                // which reads as 1.02.
                CMF2ru = (cmfwra * cmftra - 1) * pra + 1;
            }
        }

        /// <summary>
        /// Linear-in-AADT shoulder-width factor for even widths 0 to 8, the table value outside AADT
        /// 400 to 2000. Any other width returns 0.
        /// </summary>
        private double Calc_CMFWRA_Interpolated(int sw)
        {
            // Callers pass only even widths: the even branch passes SW, and the odd branch passes
            // SW-1 and SW+1.
            if (AADT < 400 || AADT > 2000)
                return this.CMFWRATable[AADT < 400 ? 400 : 2000, sw];
            var resultCMFWRA = 0.0;

            switch (sw)
            {
                case 0:
                    // At 2000 this gives 1.10 + 0.4 = 1.50, the table value. The width-2 formula
                    // reaches 1.2988 at 2000, where the table holds 1.30.
                    resultCMFWRA = 1.10 + 0.00025 * (AADT - 400);
                    break;
                case 2:
                    resultCMFWRA = 1.07 + 0.000143 * (AADT - 400);
                    break;
                case 4:
                    resultCMFWRA = 1.02 + 0.00008125 * (AADT - 400);
                    break;
                case 6:
                    // Width 6 stays 1 across the band, matching both table rows.
                    resultCMFWRA = 1;
                    break;
                case 8:
                    // Here the factor falls as AADT rises: 0.98 - 0.00006875*1600 = 0.87 at 2000,
                    // the table value.
                    resultCMFWRA = 0.98 - 0.00006875 * (AADT - 400);
                    break;
            }
            return resultCMFWRA;
        }

        /// <summary>
        /// Example: SideSlope "1:4" reads 1.12. Unlike the 4U lane and shoulder factors, this
        /// factor is not scaled by pra.
        /// </summary>
        public void Calc_CMF3ru()
        {
            if (!string.IsNullOrEmpty(SideSlope))
            {
                CMF3ru = this.CMF3ruTable[SideSlope];
            }
        }

        /// <summary>
        /// With the 4U defaults: 0.72*0.361 + 0.83*0.639 = 0.7903, and (1 - 0.7903)*0.255 = 0.0535,
        /// so CMF4ru is about 0.9465 and reads as 0.95.
        /// </summary>
        public void Calc_CMF4ru()
        {
            if (this.LightingPresent)
            {
                CMF4ru = 1 - (1 - 0.72 * pinr - 0.83 * ppnr) * pnr;
            }
            else
            {
                CMF4ru = 1.0;
            }
        }

        /// <summary>
        /// Same as Calc_CMF5rd. The 0.95 does not depend on the segment type.
        /// </summary>
        public void Calc_CMF5ru()
        {
            if (this.AutoSpeedEnf)
            {
                CMF5ru = 0.95;
            }
            else
            {
                CMF5ru = 1.0;
            }
        }

        public void Calc_CMFcomb()
        {
            // Only the set of five factors matching the segment type is multiplied. With no type,
            // or a missing factor, CMFcomb keeps its previous value.
            if (SegmentType.HasValue && (SegmentType == Ch11SegmentTypes.Type4D && CMF1rd.HasValue() && CMF2rd.HasValue() && CMF3rd.HasValue() && CMF4rd.HasValue() && CMF5rd.HasValue()))
            {
                // With default inputs, no lighting and no enforcement, every 4D factor is 1, so
                // CMFcomb is 1. Adding enforcement makes it 0.95.
                CMFcomb = CMF1rd * CMF2rd * CMF3rd * CMF4rd * CMF5rd;
            }
            else if (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4U && CMF1ru.HasValue() && CMF2ru.HasValue() && CMF3ru.HasValue() && CMF4ru.HasValue() && CMF5ru.HasValue())
            {
                // Example for 4U: 1.03*1.02*1.12*0.95*0.95 = 1.0619, which reads as 1.06.
                CMFcomb = CMF1ru * CMF2ru * CMF3ru * CMF4ru * CMF5ru;
            }
        }

        #region Expected Total
        /// <summary>
        /// Coefficients are looked up by segment type and letter. With no type, they keep their
        /// last values.
        /// </summary>
        public void Calc_a_Total()
        {
            if (SegmentType.HasValue)
            {
                a_Total = this.SPF_TotalTable[SegmentType.Value, 'a'];
            }
        }

        public void Calc_b_Total()
        {
            if (SegmentType.HasValue)
            {
                b_Total = this.SPF_TotalTable[SegmentType.Value, 'b'];
            }
        }

        public void Calc_c_Total()
        {
            if (SegmentType.HasValue)
            {
                c_Total = this.SPF_TotalTable[SegmentType.Value, 'c'];
            }
        }

        /// <summary>
        /// Calc runs this after a_Total and b_Total are refreshed. Running it earlier would use the
        /// coefficients left by the previous run.
        /// </summary>
        public void Calc_Nspfrs_Total()
        {
            if (a_Total.HasValue() && b_Total.HasValue() && AADT.HasValue() && L.HasValue())
            {
                // Equivalent to exp(a) * AADT^b * L. Example for 4D with AADT 10000 and L 1:
                // exp(-9.025 + 1.049*9.2103) = exp(0.6366), which is about 1.89 crashes per year.
                // AADT and L must be positive for Log.
                Nspfrs_Total = Math.Exp(a_Total + b_Total * Math.Log(AADT) + Math.Log(L));
            }
        }

        /// <summary>
        /// Uses the rounded c_Total and L. Example for 4U with L 1: 1/exp(1.675) = 1/5.338, about
        /// 0.187.
        /// </summary>
        public void Calc_k_Total()
        {
            if (c_Total.HasValue() && L.HasValue())
            {
                // Overdispersion factor 1/(exp(c)*L). Example for 4D with L 2: 1/(4.707*2), which
                // is about 0.106. It shrinks as the segment gets longer.
                k_Total = 1 / Math.Exp(c_Total + Math.Log(L));
            }
        }

        /// <summary>
        /// Multiplies three rounded values. Example: Nspfrs_Total 1.890, CMFcomb 0.95 and Cr 1.2
        /// give 2.1546, which reads as 2.155.
        /// </summary>
        public void Calc_Npredrs_Total()
        {
            if (Nspfrs_Total.HasValue() && CMFcomb.HasValue() && Cr.HasValue())
            {
                Npredrs_Total = Nspfrs_Total * CMFcomb * Cr;
            }
        }
        #endregion

        #region Expected FI
        public void Calc_a_FI()
        {
            if (SegmentType.HasValue)
            {
                a_FI = this.SPF_FITable[SegmentType.Value, 'a'];
            }
        }

        public void Calc_b_FI()
        {
            if (SegmentType.HasValue)
            {
                b_FI = this.SPF_FITable[SegmentType.Value, 'b'];
            }
        }

        public void Calc_c_FI()
        {
            if (SegmentType.HasValue)
            {
                c_FI = this.SPF_FITable[SegmentType.Value, 'c'];
            }
        }

        /// <summary>
        /// Example for 4D with AADT 10000 and L 1: exp(-8.837 + 0.958*9.2103) = exp(-0.0135), about
        /// 0.987.
        /// </summary>
        public void Calc_Nspfrs_FI()
        {
            if (a_FI.HasValue() && b_FI.HasValue() && AADT.HasValue() && L.HasValue())
            {
                Nspfrs_FI = Math.Exp(a_FI + b_FI * Math.Log(AADT) + Math.Log(L));
            }
        }

        /// <summary>
        /// Example for 4U with L 1: 1/exp(1.796) = 1/6.025, about 0.166.
        /// </summary>
        public void Calc_k_FI()
        {
            if (c_FI.HasValue() && L.HasValue())
            {
                k_FI = 1 / Math.Exp(c_FI + Math.Log(L));
            }
        }

        /// <summary>
        /// Same multipliers as the total. Continuing the example: 0.987*0.95*1.2 = 1.125.
        /// </summary>
        public void Calc_Npredrs_FI()
        {
            if (Nspfrs_FI.HasValue() && CMFcomb.HasValue() && Cr.HasValue())
            {
                Npredrs_FI = Nspfrs_FI * CMFcomb * Cr;
            }
        }
        #endregion

        #region Expected FIa
        public void Calc_a_FIa()
        {
            if (SegmentType.HasValue)
            {
                a_FIa = this.SPF_FIaTable[SegmentType.Value, 'a'];
            }
        }

        public void Calc_b_FIa()
        {
            if (SegmentType.HasValue)
            {
                b_FIa = this.SPF_FIaTable[SegmentType.Value, 'b'];
            }
        }

        public void Calc_c_FIa()
        {
            if (SegmentType.HasValue)
            {
                c_FIa = this.SPF_FIaTable[SegmentType.Value, 'c'];
            }
        }

        /// <summary>
        /// Example for 4D with AADT 10000 and L 1: exp(-8.505 + 0.874*9.2103) = exp(-0.455), about
        /// 0.634.
        /// </summary>
        public void Calc_Nspfrs_FIa()
        {
            if (a_FIa.HasValue() && b_FIa.HasValue() && AADT.HasValue() && L.HasValue())
            {
                Nspfrs_FIa = Math.Exp(a_FIa + b_FIa * Math.Log(AADT) + Math.Log(L));
            }
        }

        /// <summary>
        /// Example for 4D with L 1: 1/exp(1.740) = 1/5.697, about 0.176.
        /// </summary>
        public void Calc_k_FIa()
        {
            if (c_FIa.HasValue() && L.HasValue())
            {
                k_FIa = 1 / Math.Exp(c_FIa + Math.Log(L));
            }
        }

        /// <summary>
        /// FIa uses the same CMFcomb and Cr as the Total and FI predictions.
        /// </summary>
        public void Calc_Npredrs_FIa()
        {
            if (Nspfrs_FIa.HasValue() && CMFcomb.HasValue() && Cr.HasValue())
            {
                Npredrs_FIa = Nspfrs_FIa * CMFcomb * Cr;
            }
        }
        #endregion

        #region Expected PDO
        /// <summary>
        /// Continuing the example, Npredrs_Total 2.155 and Npredrs_FI 1.125 give 1.030.
        /// </summary>
        public void Calc_Npredrs_PDO()
        {
            if (Npredrs_Total.HasValue() && Npredrs_FI.HasValue())
            {
                // PDO is the remainder of total minus FI, computed from rounded values.
                // Npredrs_Total and Npredrs_FI must be computed before this runs.
                Npredrs_PDO = Npredrs_Total - Npredrs_FI;
            }
        }
        #endregion

        #region Calcs related to Collision Type
        #region Total - All collisions

        /// <summary>
        /// The share lookups need only the type, so they can run before any prediction exists. The
        /// counts need both a share and a prediction.
        /// </summary>
        public void Calc_PropCollisionTotal_HO()
        {
            if (this.SegmentType.HasValue)
            {
                this.PropCollisionTotal_HO = this.TotalTable[SegmentType.Value, "HO"];
            }
        }
        public void Calc_NpredrsTotal_HO()
        {
            if (this.PropCollisionTotal_HO.HasValue() && Npredrs_Total.HasValue())
            {
                // Collision-type counts split each severity's prediction by the table share.
                // Example for 4U: 0.356 of a total of 2.0 gives 0.712 angle crashes.
                this.NpredrsTotal_HO = this.PropCollisionTotal_HO * Npredrs_Total;
            }
        }

        public void Calc_PropCollisionFI_HO()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionFI_HO = FITable[SegmentType.Value, "HO"];
            }
        }

        /// <summary>
        /// Example for 4D: 0.013 of an FI prediction of 1.125 is 0.0146, which reads as 0.015.
        /// </summary>
        public void Calc_NpredrsFI_HO()
        {
            if (PropCollisionFI_HO.HasValue() && Npredrs_FI.HasValue())
            {
                NpredrsFI_HO = PropCollisionFI_HO * Npredrs_FI;
            }
        }

        public void Calc_PropCollisionFIa_HO()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionFIa_HO = FIaTable[SegmentType.Value, "HO"];
            }
        }

        public void Calc_NpredrsFIa_HO()
        {
            if (PropCollisionFIa_HO.HasValue() && Npredrs_FIa.HasValue())
            {
                NpredrsFIa_HO = PropCollisionFIa_HO * Npredrs_FIa;
            }
        }

        public void Calc_PropCollisionPDO_HO()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionPDO_HO = PDOTable[SegmentType.Value, "HO"];
            }
        }

        /// <summary>
        /// PDO splits multiply the PDO remainder, so they carry the rounding of Total minus FI.
        /// </summary>
        public void Calc_NpredrsPDO_HO()
        {
            if (PropCollisionPDO_HO.HasValue() && Npredrs_PDO.HasValue())
            {
                NpredrsPDO_HO = PropCollisionPDO_HO * Npredrs_PDO;
            }
        }

        /// <summary>
        /// For 4U the SS share of all crashes is 0.098. The methods that follow read the same key
        /// from FITable, FIaTable and PDOTable.
        /// </summary>
        public void Calc_PropCollisionTotal_SS()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionTotal_SS = TotalTable[SegmentType.Value, "SS"];
            }
        }

        public void Calc_NpredrsTotal_SS()
        {
            if (PropCollisionTotal_SS.HasValue() && Npredrs_Total.HasValue())
            {
                NpredrsTotal_SS = PropCollisionTotal_SS * Npredrs_Total;
            }
        }

        public void Calc_PropCollisionFI_SS()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionFI_SS = FITable[SegmentType.Value, "SS"];
            }
        }

        public void Calc_NpredrsFI_SS()
        {
            if (PropCollisionFI_SS.HasValue() && Npredrs_FI.HasValue())
            {
                NpredrsFI_SS = PropCollisionFI_SS * Npredrs_FI;
            }
        }

        public void Calc_PropCollisionFIa_SS()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionFIa_SS = FIaTable[SegmentType.Value, "SS"];
            }
        }

        public void Calc_NpredrsFIa_SS()
        {
            if (PropCollisionFIa_SS.HasValue() && Npredrs_FIa.HasValue())
            {
                NpredrsFIa_SS = PropCollisionFIa_SS * Npredrs_FIa;
            }
        }

        public void Calc_PropCollisionPDO_SS()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionPDO_SS = PDOTable[SegmentType.Value, "SS"];
            }
        }

        public void Calc_NpredrsPDO_SS()
        {
            if (PropCollisionPDO_SS.HasValue() && Npredrs_PDO.HasValue())
            {
                NpredrsPDO_SS = PropCollisionPDO_SS * Npredrs_PDO;
            }
        }

        public void Calc_PropCollisionTotal_RE()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionTotal_RE = TotalTable[SegmentType.Value, "RE"];
            }
        }

        /// <summary>
        /// Example for 4U: 0.246 of a total of 2.0 gives 0.492.
        /// </summary>
        public void Calc_NpredrsTotal_RE()
        {
            if (PropCollisionTotal_RE.HasValue() && Npredrs_Total.HasValue())
            {
                NpredrsTotal_RE = PropCollisionTotal_RE * Npredrs_Total;
            }
        }

        public void Calc_PropCollisionFI_RE()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionFI_RE = FITable[SegmentType.Value, "RE"];
            }
        }

        public void Calc_NpredrsFI_RE()
        {
            if (PropCollisionFI_RE.HasValue() && Npredrs_FI.HasValue())
            {
                NpredrsFI_RE = PropCollisionFI_RE * Npredrs_FI;
            }
        }

        public void Calc_PropCollisionFIa_RE()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionFIa_RE = FIaTable[SegmentType.Value, "RE"];
            }
        }

        public void Calc_NpredrsFIa_RE()
        {
            if (PropCollisionFIa_RE.HasValue() && Npredrs_FIa.HasValue())
            {
                NpredrsFIa_RE = PropCollisionFIa_RE * Npredrs_FIa;
            }
        }

        public void Calc_PropCollisionPDO_RE()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionPDO_RE = PDOTable[SegmentType.Value, "RE"];
            }
        }

        /// <summary>
        /// Example for 4D: 0.088 of a PDO prediction of 1.030 is 0.0906, which reads as 0.091.
        /// </summary>
        public void Calc_NpredrsPDO_RE()
        {
            if (PropCollisionPDO_RE.HasValue() && Npredrs_PDO.HasValue())
            {
                NpredrsPDO_RE = PropCollisionPDO_RE * Npredrs_PDO;
            }
        }

        public void Calc_PropCollisionTotal_A()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionTotal_A = TotalTable[SegmentType.Value, "A"];
            }
        }

        /// <summary>
        /// The six shares for one type sum to 1.000, so the six counts of a severity add back to
        /// its prediction, apart from rounding.
        /// </summary>
        public void Calc_NpredrsTotal_A()
        {
            if (PropCollisionTotal_A.HasValue() && Npredrs_Total.HasValue())
            {
                NpredrsTotal_A = PropCollisionTotal_A * Npredrs_Total;
            }
        }

        public void Calc_PropCollisionFI_A()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionFI_A = FITable[SegmentType.Value, "A"];
            }
        }

        public void Calc_NpredrsFI_A()
        {
            if (PropCollisionFI_A.HasValue() && Npredrs_FI.HasValue())
            {
                NpredrsFI_A = PropCollisionFI_A * Npredrs_FI;
            }
        }

        public void Calc_PropCollisionFIa_A()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionFIa_A = FIaTable[SegmentType.Value, "A"];
            }
        }

        public void Calc_NpredrsFIa_A()
        {
            if (PropCollisionFIa_A.HasValue() && Npredrs_FIa.HasValue())
            {
                NpredrsFIa_A = PropCollisionFIa_A * Npredrs_FIa;
            }
        }

        public void Calc_PropCollisionPDO_A()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionPDO_A = PDOTable[SegmentType.Value, "A"];
            }
        }

        public void Calc_NpredrsPDO_A()
        {
            if (PropCollisionPDO_A.HasValue() && Npredrs_PDO.HasValue())
            {
                NpredrsPDO_A = PropCollisionPDO_A * Npredrs_PDO;
            }
        }

        public void Calc_PropCollisionTotal_SVC()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionTotal_SVC = TotalTable[SegmentType.Value, "SVC"];
            }
        }

        /// <summary>
        /// Example for 4D: 0.768 of a total of 2.155 is 1.655.
        /// </summary>
        public void Calc_NpredrsTotal_SVC()
        {
            if (PropCollisionTotal_SVC.HasValue() && Npredrs_Total.HasValue())
            {
                NpredrsTotal_SVC = PropCollisionTotal_SVC * Npredrs_Total;
            }
        }

        public void Calc_PropCollisionFI_SVC()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionFI_SVC = FITable[SegmentType.Value, "SVC"];
            }
        }

        /// <summary>
        /// Example for 4D: the FI SVC share 0.727 times 1.125 is 0.818.
        /// </summary>
        public void Calc_NpredrsFI_SVC()
        {
            if (PropCollisionFI_SVC.HasValue() && Npredrs_FI.HasValue())
            {
                NpredrsFI_SVC = PropCollisionFI_SVC * Npredrs_FI;
            }
        }

        public void Calc_PropCollisionFIa_SVC()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionFIa_SVC = FIaTable[SegmentType.Value, "SVC"];
            }
        }

        public void Calc_NpredrsFIa_SVC()
        {
            if (PropCollisionFIa_SVC.HasValue() && Npredrs_FIa.HasValue())
            {
                NpredrsFIa_SVC = PropCollisionFIa_SVC * Npredrs_FIa;
            }
        }

        public void Calc_PropCollisionPDO_SVC()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionPDO_SVC = PDOTable[SegmentType.Value, "SVC"];
            }
        }

        /// <summary>
        /// Example for 4D: the PDO SVC share 0.792 times 1.030 is 0.816.
        /// </summary>
        public void Calc_NpredrsPDO_SVC()
        {
            if (PropCollisionPDO_SVC.HasValue() && Npredrs_PDO.HasValue())
            {
                NpredrsPDO_SVC = PropCollisionPDO_SVC * Npredrs_PDO;
            }
        }

        public void Calc_PropCollisionTotal_O()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionTotal_O = TotalTable[SegmentType.Value, "O"];
            }
        }

        public void Calc_NpredrsTotal_O()
        {
            if (PropCollisionTotal_O.HasValue() && Npredrs_Total.HasValue())
            {
                NpredrsTotal_O = PropCollisionTotal_O * Npredrs_Total;
            }
        }

        public void Calc_PropCollisionFI_O()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionFI_O = FITable[SegmentType.Value, "O"];
            }
        }

        public void Calc_NpredrsFI_O()
        {
            if (PropCollisionFI_O.HasValue() && Npredrs_FI.HasValue())
            {
                NpredrsFI_O = PropCollisionFI_O * Npredrs_FI;
            }
        }

        public void Calc_PropCollisionFIa_O()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionFIa_O = FIaTable[SegmentType.Value, "O"];
            }
        }

        public void Calc_NpredrsFIa_O()
        {
            if (PropCollisionFIa_O.HasValue() && Npredrs_FIa.HasValue())
            {
                NpredrsFIa_O = PropCollisionFIa_O * Npredrs_FIa;
            }
        }

        public void Calc_PropCollisionPDO_O()
        {
            if (SegmentType.HasValue)
            {
                PropCollisionPDO_O = PDOTable[SegmentType.Value, "O"];
            }
        }
        /// <summary>
        /// This is the last split in Calc. The rate methods that follow divide the severity
        /// predictions themselves.
        /// </summary>
        public void Calc_NpredrsPDO_O()
        {
            if (PropCollisionPDO_O.HasValue() && Npredrs_PDO.HasValue())
            {
                NpredrsPDO_O = PropCollisionPDO_O * Npredrs_PDO;
            }
        }
        #endregion
        #endregion

        #region Crash Rates
        public void Calc_CrashRateTotal()
        {
            if (Npredrs_Total.HasValue() && L.HasValue())
            {
                // Predicted crashes per mile per year.
                CrashRateTotal = Npredrs_Total / L;
            }
        }

        /// <summary>
        /// Example: an FI prediction of 1.125 over L 2 is 0.5625, which reads as 0.6.
        /// </summary>
        public void Calc_CrashRateFI()
        {
            if (Npredrs_FI.HasValue() && L.HasValue())
            {
                CrashRateFI = Npredrs_FI / L;
            }
        }

        /// <summary>
        /// The same division, applied to the FIa prediction.
        /// </summary>
        public void Calc_CrashRateFIa()
        {
            if (Npredrs_FIa.HasValue() && L.HasValue())
            {
                CrashRateFIa = Npredrs_FIa / L;
            }
        }

        /// <summary>
        /// Example: 1.030 over L 2 is 0.515, which reads as 0.5.
        /// </summary>
        public void Calc_CrashRatePDO()
        {
            if (Npredrs_PDO.HasValue() && L.HasValue())
            {
                CrashRatePDO = Npredrs_PDO / L;
            }
        }
        #endregion

        #region Observed
        public void Calc_Observed_Total()
        {
            // The total is summed only when both observed counts have values. If only one has a
            // value the total becomes -666; if neither does, the total is left unchanged.
            if (Observed_FI.HasValue() && Observed_PDO.HasValue())
            {
                // Example: 3 observed FI crashes and 5 observed PDO crashes give a total of 8.
                Observed_Total = Observed_FI + Observed_PDO;
            }
            else if (Observed_FI.HasValue() || Observed_PDO.HasValue())
            {
                Observed_Total = -666;
            }
        }
        #endregion

        /// <summary>
        /// Runs the whole chain in dependency order. CMFs come first, then CMFcomb. The SPF
        /// coefficients must precede Nspfrs, and Nspfrs precedes Npredrs. Total and FI precede PDO.
        /// Each severity prediction precedes its collision-type split, and the split precedes the
        /// crash rates. Reordering reads values left over from the previous run.
        /// </summary>
        public override void Calc()
        {
            // Only the factors for the current type are refreshed. The other type's factors keep
            // their last values.
            if (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4D)
            {
                // 4D path: lane width, shoulder width, median width, lighting and enforcement.
                // None of these factors reads another, so their order among themselves does not
                // matter.
                Calc_CMF1rd();
                Calc_CMF2rd();
                Calc_CMF3rd();
                Calc_CMF4rd();
                Calc_CMF5rd();
            }
            else if (SegmentType.HasValue && SegmentType == Ch11SegmentTypes.Type4U)
            {
                // 4U path: lane width, shoulder width with type, side slope, lighting and
                // enforcement.
                Calc_CMF1ru();
                Calc_CMF2ru();
                Calc_CMF3ru();
                Calc_CMF4ru();
                Calc_CMF5ru();
            }

            // Must follow the CMF block, because it multiplies those rounded results.
            Calc_CMFcomb();
            // Total coefficients. The FI and FIa groups below follow the same a, b, c, k pattern
            // with their own tables.
            Calc_a_Total();
            Calc_b_Total();
            Calc_c_Total();

            // k depends only on c and L, so it can run before Nspfrs.
            Calc_k_Total();

            Calc_a_FI();
            Calc_b_FI();
            Calc_c_FI();

            Calc_k_FI();

            Calc_a_FIa();
            Calc_b_FIa();
            Calc_c_FIa();

            Calc_k_FIa();

            // Each Nspfrs needs its a and b coefficients from the groups above.
            Calc_Nspfrs_Total();
            Calc_Nspfrs_FI();
            Calc_Nspfrs_FIa();
            // Each Npredrs needs its Nspfrs from just above and CMFcomb from earlier.
            Calc_Npredrs_Total();
            Calc_Npredrs_FI();
            Calc_Npredrs_FIa();
            // This must follow Npredrs_Total and Npredrs_FI; the PDO split below depends on it.
            Calc_Npredrs_PDO();

            // Total split. Each share lookup comes directly before its count, so the count uses
            // the share just read.
            Calc_PropCollisionTotal_HO();
            Calc_NpredrsTotal_HO();
            Calc_PropCollisionTotal_SS();
            Calc_NpredrsTotal_SS();
            Calc_PropCollisionTotal_RE();
            Calc_NpredrsTotal_RE();
            Calc_PropCollisionTotal_A();
            Calc_NpredrsTotal_A();
            Calc_PropCollisionTotal_SVC();
            Calc_NpredrsTotal_SVC();
            Calc_PropCollisionTotal_O();
            Calc_NpredrsTotal_O();

            Calc_PropCollisionFI_HO();
            Calc_NpredrsFI_HO();
            Calc_PropCollisionFI_SS();
            Calc_NpredrsFI_SS();
            Calc_PropCollisionFI_RE();
            Calc_NpredrsFI_RE();
            Calc_PropCollisionFI_A();
            Calc_NpredrsFI_A();
            Calc_PropCollisionFI_SVC();
            Calc_NpredrsFI_SVC();
            Calc_PropCollisionFI_O();
            Calc_NpredrsFI_O();

            Calc_PropCollisionFIa_HO();
            Calc_NpredrsFIa_HO();
            Calc_PropCollisionFIa_SS();
            Calc_NpredrsFIa_SS();
            Calc_PropCollisionFIa_RE();
            Calc_NpredrsFIa_RE();
            Calc_PropCollisionFIa_A();
            Calc_NpredrsFIa_A();
            Calc_PropCollisionFIa_SVC();
            Calc_NpredrsFIa_SVC();
            Calc_PropCollisionFIa_O();
            Calc_NpredrsFIa_O();

            // The PDO split reads Npredrs_PDO, which is computed above.
            Calc_PropCollisionPDO_HO();
            Calc_NpredrsPDO_HO();
            Calc_PropCollisionPDO_SS();
            Calc_NpredrsPDO_SS();
            Calc_PropCollisionPDO_RE();
            Calc_NpredrsPDO_RE();
            Calc_PropCollisionPDO_A();
            Calc_NpredrsPDO_A();
            Calc_PropCollisionPDO_SVC();
            Calc_NpredrsPDO_SVC();
            Calc_PropCollisionPDO_O();
            Calc_NpredrsPDO_O();

            // Each rate divides a severity prediction by L.
            Calc_CrashRateTotal();
            Calc_CrashRateFI();
            Calc_CrashRateFIa();
            Calc_CrashRatePDO();

            // The observed total depends on no predicted value, and this is the last step.
            Calc_Observed_Total();
            
        }
        #endregion

        #region Additional Requirements
        public override Tuple<double, double, double> GetPredictedCrashes()
        {
            // Tuple order is FI, PDO, Total, each as the rounded getter returns it.
            return new Tuple<double, double, double>(this.Npredrs_FI, this.Npredrs_PDO, this.Npredrs_Total);
        }

        public override Tuple<double, double, double> GetObservedCrashes()
        {
            // Same order as GetPredictedCrashes, with the int counts widened to double.
            return new Tuple<double, double, double>(this.Observed_FI, this.Observed_PDO, this.Observed_Total);
        }

        /// <summary>
        /// k is taken from the total-crash SPF only.
        /// </summary>
        public override double Get_k()
        {
            return this.k_Total;
        }
        #endregion
    }
}
