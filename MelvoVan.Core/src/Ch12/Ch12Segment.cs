/*
 * Predicts yearly crash counts for one road segment of one of five road types, working from user
 * inputs such as length, AADT, parking, roadside objects, median width, lighting, speed
 * enforcement, driveway counts and speed category. Each instance holds its own lookup tables. Calc
 * runs a fixed chain of steps: five adjustment factors are multiplied into CMFcomb, then three
 * base models (multi-vehicle non-driveway, single-vehicle, and driveway) produce total, FI and PDO
 * counts. These counts are scaled by CMFcomb and Cr and split by collision type, and pedestrian
 * and bicycle counts are derived from their sum. Subtotals, grand totals and rates per length
 * follow. Every output setter raises a change notice only when the value differs, and the SiteBase
 * overrides hand totals, dispersions and observed counts to callers as tuples.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using ProtoBuf;
using System.Xml.Serialization;

namespace MelvoVan.Core.Ch12
{
    /// <summary>
    /// Serialization is split two ways. ProtoBuf reads the ProtoMember numbers 1 to 34, which sit
    /// on the inputs and the observed counts. XmlIgnore keeps the lookup tables and the computed
    /// outputs out of XML serialization.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class Ch12Segment : SiteBase
    {
        #region Private Members
        /// <summary>
        /// These are the backing fields for the user inputs. Calc reads them through their property
        /// getters, so the rounding done in the L and Cr getters applies at every use.
        /// </summary>
        private string _SegmentName;
        private string _City;
        /// <summary>
        /// This is null until a road type is chosen. Every table lookup in the Calc steps sits
        /// behind a RoadType null check, so while it is null those steps leave their outputs as
        /// they were.
        /// </summary>
        private Ch12RoadTypes? _RoadType;
        /// <summary>
        /// This is the segment length. Calc reads it through the rounding getter and uses it in
        /// three places: inside Math.Log in every base model, in the CurbL/L ratio for parking, and
        /// as the divisor of the crash rates.
        /// </summary>
        private double _L;
        /// <summary>
        /// This is the traffic volume, stored as a long. The base models take its natural log, and
        /// the driveway steps divide it by 15000, so an AADT of 15000 makes the driveway volume
        /// term exactly 1 whatever the exponent.
        /// </summary>
        private long _AADT;
        /// <summary>
        /// The constructor sets this to None. While it is null, both branches of Calc_CMF1r are
        /// skipped and CMF1r keeps its old value.
        /// </summary>
        private ParkingTypes? _TypeParking;
        /// <summary>
        /// This is the second key of both parking factor tables. While it is null and parking is
        /// not None, CMF1r is left unchanged.
        /// </summary>
        private LandUseTypes? _LandUse;
        /// <summary>
        /// This is the curb length that has parking. CMF1r uses it only in the ratio CurbL/L, so it
        /// must be in the same unit as L.
        /// </summary>
        private double _CurbL;
        /// <summary>
        /// This is the median width key into CMF3rTable. It is read only for road types whose enum
        /// name ends in neither U nor T.
        /// </summary>
        private int _MW;
        /// <summary>
        /// This flag chooses between the two CMF4r branches: the night-crash formula when true, and
        /// 1 when false.
        /// </summary>
        private bool _LightingPresent;
        /// <summary>
        /// This flag alone decides CMF5r: .95 when true, 1 when false.
        /// </summary>
        private bool _AutoSpeedEnf;
        /// <summary>
        /// These are the driveway counts for the kinds MajCom, MinCom, MajInd, MinInd, MajRes,
        /// MinRes and other. Each count multiplies its own rate from MVC_NjTable in the matching
        /// driveway step.
        /// </summary>
        private int _MajComDr;
        private int _MinComDr;
        private int _MajIndDr;
        private int _MinIndDr;
        private int _MajResDr;
        private int _MinResDr;
        private int _OtherDr;
        /// <summary>
        /// The choices offered in SpeedCategoryTypes are 30 and 31. Any value above 30 is sent to
        /// the int.MaxValue rows of the pedestrian and bicycle tables.
        /// </summary>
        private int _SpeedCategory;
        /// <summary>
        /// This is the roadside object density, used as a direct multiplier in CMF2r alongside the
        /// offset factor and pfo.
        /// </summary>
        private int _RFODensity;
        /// <summary>
        /// This is the roadside offset, an int key into foffsetTable. Values between keys are
        /// interpolated, and values below 2 or above 30 are held at the edge value.
        /// </summary>
        private int _Offset;
        /// <summary>
        /// This is the calibration factor, 1 by default. It multiplies every final count through
        /// the Cr getter, which rounds to two places.
        /// </summary>
        private double _Cr;
        /// <summary>
        /// These are the stored night-crash proportions. The pinr, ppnr and pnr getters return them
        /// only when OverrideLocals is on and the field has a value; otherwise they return the
        /// road-type table value.
        /// </summary>
        private double _pinr;
        private double _ppnr;
        private double _pnr;
        /// <summary>
        /// These are the raw adjustment factors. Their getters round to two places, and CMFcomb is
        /// built from those rounded values, not from these fields.
        /// </summary>
        private double _CMF1r;
        private double _CMF2r;
        private double _CMF3r;
        private double _CMF4r;
        private double _CMF5r;
        private double _CMFcomb;
        /// <summary>
        /// This is the multi-vehicle non-driveway model state for all severities: coefficients a, b
        /// and k, the initial count, the share (1 once set), the adjusted count, and the final
        /// count after CMFcomb and Cr.
        /// </summary>
        private double _MVCND_a_Total;
        private double _MVCND_b_Total;
        private double _MVCND_k_Total;
        private double _MVCND_IniNbrmv_Total;
        private double _MVCND_TotalCrashes_Total;
        private double _MVCND_AdjNbrmv_Total;
        private double _MVCND_Nbrmv_Total;
        /// <summary>
        /// This is the same chain for FI. Here the share is FI/(FI+PDO) of the two initial counts
        /// rather than a table value.
        /// </summary>
        private double _MVCND_a_FI;
        private double _MVCND_b_FI;
        private double _MVCND_k_FI;
        private double _MVCND_IniNbrmv_FI;
        private double _MVCND_TotalCrashes_FI;
        private double _MVCND_AdjNbrmv_FI;
        private double _MVCND_Nbrmv_FI;
        /// <summary>
        /// This is the same chain for PDO. Its share is 1 minus the FI share, so the FI and PDO
        /// adjusted counts add back to the total.
        /// </summary>
        private double _MVCND_a_PDO;
        private double _MVCND_b_PDO;
        private double _MVCND_k_PDO;
        private double _MVCND_IniNbrmv_PDO;
        private double _MVCND_TotalCrashes_PDO;
        private double _MVCND_AdjNbrmv_PDO;
        private double _MVCND_Nbrmv_PDO;
        /// <summary>
        /// For each collision type (RE, HO, A, SSD, SOD and O) there is an FI proportion, an FI
        /// count, a PDO proportion, a PDO count and the sum of the two counts. Together they split
        /// the final non-driveway counts.
        /// </summary>
        private double _PropCollisionFI_RE;
        private double _NbrmvFI_RE;
        private double _PropCollisionPDO_RE;
        private double _NbrmvPDO_RE;
        private double _NbrmvTotal_RE;
        private double _PropCollisionFI_HO;
        private double _NbrmvFI_HO;
        private double _PropCollisionPDO_HO;
        private double _NbrmvPDO_HO;
        private double _NbrmvTotal_HO;
        private double _PropCollisionFI_A;
        private double _NbrmvFI_A;
        private double _PropCollisionPDO_A;
        private double _NbrmvPDO_A;
        private double _NbrmvTotal_A;
        private double _PropCollisionFI_SSD;
        private double _NbrmvFI_SSD;
        private double _PropCollisionPDO_SSD;
        private double _NbrmvPDO_SSD;
        private double _NbrmvTotal_SSD;
        private double _PropCollisionFI_SOD;
        private double _NbrmvFI_SOD;
        private double _PropCollisionPDO_SOD;
        private double _NbrmvPDO_SOD;
        private double _NbrmvTotal_SOD;
        private double _PropCollisionFI_O;
        private double _NbrmvFI_O;
        private double _PropCollisionPDO_O;
        private double _NbrmvPDO_O;
        private double _NbrmvTotal_O;
        /// <summary>
        /// This is the single-vehicle model state for all severities, laid out like the
        /// non-driveway multi-vehicle fields above.
        /// </summary>
        private double _SVC_a_Total;
        private double _SVC_b_Total;
        private double _SVC_k_Total;
        private double _SVC_IniNbrsv_Total;
        private double _SVC_TotalCrashes_Total;
        private double _SVC_AdjNbrsv_Total;
        private double _SVC_Nbrsv_Total;
        /// <summary>
        /// This is the single-vehicle FI chain. Its share is built from the FI and PDO initial
        /// counts.
        /// </summary>
        private double _SVC_a_FI;
        private double _SVC_b_FI;
        private double _SVC_k_FI;
        private double _SVC_IniNbrsv_FI;
        private double _SVC_TotalCrashes_FI;
        private double _SVC_AdjNbrsv_FI;
        private double _SVC_Nbrsv_FI;
        /// <summary>
        /// This is the single-vehicle PDO chain. Its share is 1 minus the single-vehicle FI share.
        /// </summary>
        private double _SVC_a_PDO;
        private double _SVC_b_PDO;
        private double _SVC_k_PDO;
        private double _SVC_IniNbrsv_PDO;
        private double _SVC_TotalCrashes_PDO;
        private double _SVC_AdjNbrsv_PDO;
        private double _SVC_Nbrsv_PDO;
        /// <summary>
        /// This is the single-vehicle split into An, FO, OO and OSVC. Each type has FI and PDO
        /// proportions, FI and PDO counts, and their sum.
        /// </summary>
        private double _PropCollisionFI_An;
        private double _NbrsvFI_An;
        private double _PropCollisionPDO_An;
        private double _NbrsvPDO_An;
        private double _NbrsvTotal_An;
        private double _PropCollisionFI_FO;
        private double _NbrsvFI_FO;
        private double _PropCollisionPDO_FO;
        private double _NbrsvPDO_FO;
        private double _NbrsvTotal_FO;
        private double _PropCollisionFI_OO;
        private double _NbrsvFI_OO;
        private double _PropCollisionPDO_OO;
        private double _NbrsvPDO_OO;
        private double _NbrsvTotal_OO;
        private double _PropCollisionFI_OSVC;
        private double _NbrsvFI_OSVC;
        private double _PropCollisionPDO_OSVC;
        private double _NbrsvPDO_OSVC;
        private double _NbrsvTotal_OSVC;
        /// <summary>
        /// For each driveway kind there is the rate from MVC_NjTable, the AADT exponent from
        /// MVC_tTable, and the count built from the driveway number, the rate and the exponent.
        /// </summary>
        private double _MVCD_Nj_MajCom;
        private double _MVCD_t_MajCom;
        private double _MVCD_Nbrdwy_MajCom;
        private double _MVCD_Nj_MinCom;
        private double _MVCD_t_MinCom;
        private double _MVCD_Nbrdwy_MinCom;
        private double _MVCD_Nj_MajInd;
        private double _MVCD_t_MajInd;
        private double _MVCD_Nbrdwy_MajInd;
        private double _MVCD_Nj_MinInd;
        private double _MVCD_t_MinInd;
        private double _MVCD_Nbrdwy_MinInd;
        private double _MVCD_Nj_MajRes;
        private double _MVCD_t_MajRes;
        private double _MVCD_Nbrdwy_MajRes;
        private double _MVCD_Nj_MinRes;
        private double _MVCD_t_MinRes;
        private double _MVCD_Nbrdwy_MinRes;
        private double _MVCD_Nj_Other;
        private double _MVCD_t_Other;
        private double _MVCD_Nbrdwy_Other;
        /// <summary>
        /// These are the driveway totals: the sum over the seven kinds, one dispersion shared by
        /// all severities, the fixed FI and PDO shares from tables, the adjusted counts and the
        /// final counts.
        /// </summary>
        private double _MVCD_Nbrdwy_IniTotal;
        private double _MVCD_k_Total;
        private double _MVCD_TotalCrashes_Total;
        private double _MVCD_AdjNbrdwy_Total;
        private double _MVCD_Nbrdwy_Total;
        private double _MVCD_TotalCrashes_FI;
        private double _MVCD_AdjNbrdwy_FI;
        private double _MVCD_Nbrdwy_FI;
        private double _MVCD_TotalCrashes_PDO;
        private double _MVCD_AdjNbrdwy_PDO;
        private double _MVCD_Nbrdwy_PDO;
        /// <summary>
        /// This is the sum of the three final all-severity counts. The pedestrian and bicycle
        /// counts are taken as fractions of it.
        /// </summary>
        private double _Nbr;
        /// <summary>
        /// The pedestrian factor comes from fpedrTable, and the pedestrian count is Nbr times that
        /// factor.
        /// </summary>
        private double _fpedr;
        private double _Npedr;
        /// <summary>
        /// The bicycle factor comes from fbikerTable, and the bicycle count is Nbr times that
        /// factor.
        /// </summary>
        private double _fbiker;
        private double _Nbiker;
        /// <summary>
        /// The multi-vehicle subtotals add the six collision types and the driveway count. The
        /// single-vehicle subtotals add their four types, plus the pedestrian and bicycle counts
        /// for FI and total only.
        /// </summary>
        private double _MVC_Subtotal_FI;
        private double _MVC_Subtotal_PDO;
        private double _MVC_Subtotal_Total;
        private double _SVC_Subtotal_FI;
        private double _SVC_Subtotal_PDO;
        private double _SVC_Subtotal_Total;
        /// <summary>
        /// These are the grand totals for each severity, each being the multi-vehicle subtotal plus
        /// the single-vehicle subtotal.
        /// </summary>
        private double _Total_FI;
        private double _Total_PDO;
        private double _Total_Total;
        /// <summary>
        /// These are the grand totals divided by L. Their getters round to one decimal place.
        /// </summary>
        private double _CrashRateFI;
        private double _CrashRatePDO;
        private double _CrashRateTotal;
        /// <summary>
        /// These are the observed counts entered by the user, stored as int and serialized. The
        /// three totals are rewritten by the Calc_Observed steps whenever an FI or PDO count has a
        /// value.
        /// </summary>
        private int _Observed_MVCND_FI;
        private int _Observed_MVCD_FI;
        private int _Observed_SVC_FI;
        private int _Observed_MVCND_PDO;
        private int _Observed_MVCD_PDO;
        private int _Observed_SVC_PDO;
        private int _Observed_MVCND_Total;
        private int _Observed_MVCD_Total;
        private int _Observed_SVC_Total;
        #endregion

        #region Enum Types
        /// <summary>
        /// Captures the two-character code inside parentheses, such as 2U from the display strings.
        /// </summary>
        public static Regex RegType = new Regex(@"\((\d\w)\)");

        /// <summary>
        /// These are the labels for the five road types. Each ends in a code in parentheses that
        /// RegType captures as group 1; for example, the last label yields 5T.
        /// </summary>
        [XmlIgnore]
        public static string[] Ch12RoadTypesStr = new string[] { "Two-lane undivided arterials (2U)", "Three-lane arterials (3T)",
            "Four-lane undivided arterials (4U)", "Four-lane divided arterials (4D)", "Five-lane arterials (5T)" };

        /// <summary>
        /// These are the display choices for MW, keyed by the stored width: 10 through 100 in steps
        /// of 10, and each key is also a key of CMF3rTable. The label gives the range a key stands
        /// for, so a measured 27-ft median is entered as 30.
        /// </summary>
        [XmlIgnore]
        public static IDictionary<int, string> MedianWidthTypes = new Dictionary<int, string>()
                    {
                        {10, "10-ft (1-ft to 14-ft)"},
                        {20, "20-ft (15-ft to 24-ft)"},
                        {30, "30-ft (25-ft to 34-ft)"},
                        {40, "40-ft (35-ft to 44-ft)"},
                        {50, "50-ft (45-ft to 54-ft)"},
                        {60, "60-ft (55-ft to 64-ft)"},
                        {70, "70-ft (65-ft to 74-ft)"},
                        {80, "80-ft (75-ft to 84-ft)"},
                        {90, "90-ft (85-ft to 94-ft)"},
                        {100, "100-ft or more (95-ft or more)"}
                    };

        /// <summary>
        /// These are the two display choices for SpeedCategory. The key 30 is itself a key of the
        /// pedestrian and bicycle tables, and 31 is above 30, so those steps map it to
        /// int.MaxValue.
        /// </summary>
        [XmlIgnore]
        public static IDictionary<int, string> SpeedCategoryTypes = new Dictionary<int, string>()
                    {
                        {30, "<=30mph"},
                        {31, ">30mph"}
                    };

        #endregion

        #region Tables

        /// <summary>
        /// This is the parallel-parking factor by road type and land use. Calc_CMF1r uses fpk - 1,
        /// so a 2U residential segment contributes .465 times the curb share before halving. It is
        /// an instance field, so each segment builds its own list.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, LandUseTypes, double> fpk_ParallelTable = new TupleList<Ch12RoadTypes, LandUseTypes, double>
        {
                {Ch12RoadTypes.Type2U, LandUseTypes.Residential_Other, 1.465},
                {Ch12RoadTypes.Type3T, LandUseTypes.Residential_Other, 1.465},
                {Ch12RoadTypes.Type4U, LandUseTypes.Residential_Other, 1.100},
                {Ch12RoadTypes.Type4D, LandUseTypes.Residential_Other, 1.100},
                {Ch12RoadTypes.Type5T, LandUseTypes.Residential_Other, 1.100},
                {Ch12RoadTypes.Type2U, LandUseTypes.Commercial_Industrial_Institutional, 2.074},
                {Ch12RoadTypes.Type3T, LandUseTypes.Commercial_Industrial_Institutional, 2.074},
                {Ch12RoadTypes.Type4U, LandUseTypes.Commercial_Industrial_Institutional, 1.709},
                {Ch12RoadTypes.Type4D, LandUseTypes.Commercial_Industrial_Institutional, 1.709},
                {Ch12RoadTypes.Type5T, LandUseTypes.Commercial_Industrial_Institutional, 1.709}
        };

        /// <summary>
        /// This is the angle-parking factor, larger than the parallel factor for every road type
        /// and land use pair. A 2U commercial segment has 4.853, giving 1 + .5 * (CurbL/L) * 3.853.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, LandUseTypes, double> fpk_AngleTable = new TupleList<Ch12RoadTypes, LandUseTypes, double>
        {
                {Ch12RoadTypes.Type2U, LandUseTypes.Residential_Other, 3.428},
                {Ch12RoadTypes.Type3T, LandUseTypes.Residential_Other, 3.428},
                {Ch12RoadTypes.Type4U, LandUseTypes.Residential_Other, 2.574},
                {Ch12RoadTypes.Type4D, LandUseTypes.Residential_Other, 2.574},
                {Ch12RoadTypes.Type5T, LandUseTypes.Residential_Other, 2.574},
                {Ch12RoadTypes.Type2U, LandUseTypes.Commercial_Industrial_Institutional, 4.853},
                {Ch12RoadTypes.Type3T, LandUseTypes.Commercial_Industrial_Institutional, 4.853},
                {Ch12RoadTypes.Type4U, LandUseTypes.Commercial_Industrial_Institutional, 3.999},
                {Ch12RoadTypes.Type4D, LandUseTypes.Commercial_Industrial_Institutional, 3.999},
                {Ch12RoadTypes.Type5T, LandUseTypes.Commercial_Industrial_Institutional, 3.999}
        };

        /// <summary>
        /// The keys must stay sorted ascending for the interpolation between neighbours.
        /// </summary>
        [XmlIgnore]
        public TupleList<int, double> foffsetTable = new TupleList<int, double>
        {
                {2, .232},
                {5, .133},
                {10, .087},
                {15, .068},
                {20, .057},
                {25, .049},
                {30, .044}
        };

        /// <summary>
        /// This is the share of crashes that the roadside factor scales in CMF2r; the remaining 1 -
        /// pfo passes through unscaled. 5T has the smallest share, at .016.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, double> pfoTable = new TupleList<Ch12RoadTypes, double>
        {
                {Ch12RoadTypes.Type2U, .059},
                {Ch12RoadTypes.Type3T, .034},
                {Ch12RoadTypes.Type4U, .037},
                {Ch12RoadTypes.Type4D, .036},
                {Ch12RoadTypes.Type5T, .016}
        };

        /// <summary>
        /// This is the median factor by width key, falling from 1.01 at 10 to .92 at 100. The key
        /// 15 is present here even though MedianWidthTypes does not offer it.
        /// </summary>
        [XmlIgnore]
        public TupleList<int, double> CMF3rTable = new TupleList<int, double>
        {
                {10, 1.01},
                {15, 1.00},
                {20, .99},
                {30, .98},
                {40, .97},
                {50, .96},
                {60, .95},
                {70, .94},
                {80, .93},
                {90, .93},
                {100, .92}
        };

        /// <summary>
        /// This is the default FI share of night crashes for each road type, returned by pinr when
        /// no override applies. Each entry plus the matching ppnrPDOTable entry is 1; for 2U, .424
        /// + .576.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, double> pinrFITable = new TupleList<Ch12RoadTypes, double>
        {
                {Ch12RoadTypes.Type2U, .424},
                {Ch12RoadTypes.Type3T, .429},
                {Ch12RoadTypes.Type4U, .517},
                {Ch12RoadTypes.Type4D, .364},
                {Ch12RoadTypes.Type5T, .432}
        };

        /// <summary>
        /// This is the default PDO share of night crashes, returned by ppnr when no override
        /// applies. It is weighted by .83 in CMF4r, where pinr is weighted by .72.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, double> ppnrPDOTable = new TupleList<Ch12RoadTypes, double>
        {
                {Ch12RoadTypes.Type2U, .576},
                {Ch12RoadTypes.Type3T, .571},
                {Ch12RoadTypes.Type4U, .483},
                {Ch12RoadTypes.Type4D, .636},
                {Ch12RoadTypes.Type5T, .568}
        };

        /// <summary>
        /// This is the default night share of crashes, returned by pnr when no override applies. It
        /// scales the whole lighting reduction in CMF4r, so 4D, at .410, gets the largest
        /// reduction.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, double> pnrTable = new TupleList<Ch12RoadTypes, double>
        {
                {Ch12RoadTypes.Type2U, .316},
                {Ch12RoadTypes.Type3T, .304},
                {Ch12RoadTypes.Type4U, .365},
                {Ch12RoadTypes.Type4D, .410},
                {Ch12RoadTypes.Type5T, .274}
        };

        /// <summary>
        /// These are the non-driveway multi-vehicle model coefficients for all severities, keyed by
        /// road type and a char: 'a' is the intercept, 'b' the exponent on AADT, and 'k' the
        /// dispersion.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, char, double> MVNC_SPF_TotalTable = new TupleList<Ch12RoadTypes, char, double>
        {
                {Ch12RoadTypes.Type2U, 'a', -15.22},
                {Ch12RoadTypes.Type2U, 'b', 1.68},
                {Ch12RoadTypes.Type2U, 'k', 0.84},
                {Ch12RoadTypes.Type3T, 'a', -12.40},
                {Ch12RoadTypes.Type3T, 'b', 1.41},
                {Ch12RoadTypes.Type3T, 'k', 0.66},
                {Ch12RoadTypes.Type4U, 'a', -11.63},
                {Ch12RoadTypes.Type4U, 'b', 1.33},
                {Ch12RoadTypes.Type4U, 'k', 1.01},
                {Ch12RoadTypes.Type4D, 'a', -12.34},
                {Ch12RoadTypes.Type4D, 'b', 1.36},
                {Ch12RoadTypes.Type4D, 'k', 1.32},
                {Ch12RoadTypes.Type5T, 'a', -9.70},
                {Ch12RoadTypes.Type5T, 'b', 1.17},
                {Ch12RoadTypes.Type5T, 'k', 0.81}
        };

        /// <summary>
        /// These are the FI coefficients of the same form. In Calc, their initial count is used
        /// only to form the FI share, and 'k' is what Get_k returns for FI.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, char, double> MVNC_SPF_FITable = new TupleList<Ch12RoadTypes, char, double>
        {
                {Ch12RoadTypes.Type2U, 'a', -16.22},
                {Ch12RoadTypes.Type2U, 'b', 1.66},
                {Ch12RoadTypes.Type2U, 'k', 0.65},
                {Ch12RoadTypes.Type3T, 'a', -16.45},
                {Ch12RoadTypes.Type3T, 'b', 1.69},
                {Ch12RoadTypes.Type3T, 'k', 0.59},
                {Ch12RoadTypes.Type4U, 'a', -12.08},
                {Ch12RoadTypes.Type4U, 'b', 1.25},
                {Ch12RoadTypes.Type4U, 'k', 0.99},
                {Ch12RoadTypes.Type4D, 'a', -12.76},
                {Ch12RoadTypes.Type4D, 'b', 1.28},
                {Ch12RoadTypes.Type4D, 'k', 1.31},
                {Ch12RoadTypes.Type5T, 'a', -10.47},
                {Ch12RoadTypes.Type5T, 'b', 1.12},
                {Ch12RoadTypes.Type5T, 'k', 0.62}
        };

        /// <summary>
        /// These are the PDO coefficients. Their initial count appears in the denominator of the FI
        /// share, and 'k' is what Get_k returns for PDO.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, char, double> MVNC_SPF_PDOTable = new TupleList<Ch12RoadTypes, char, double>
        {
                {Ch12RoadTypes.Type2U, 'a', -15.62},
                {Ch12RoadTypes.Type2U, 'b', 1.69},
                {Ch12RoadTypes.Type2U, 'k', 0.87},
                {Ch12RoadTypes.Type3T, 'a', -11.95},
                {Ch12RoadTypes.Type3T, 'b', 1.33},
                {Ch12RoadTypes.Type3T, 'k', 0.59},
                {Ch12RoadTypes.Type4U, 'a', -12.53},
                {Ch12RoadTypes.Type4U, 'b', 1.38},
                {Ch12RoadTypes.Type4U, 'k', 1.08},
                {Ch12RoadTypes.Type4D, 'a', -12.81},
                {Ch12RoadTypes.Type4D, 'b', 1.38},
                {Ch12RoadTypes.Type4D, 'k', 1.34},
                {Ch12RoadTypes.Type5T, 'a', -9.97},
                {Ch12RoadTypes.Type5T, 'b', 1.17},
                {Ch12RoadTypes.Type5T, 'k', 0.88}
        };

        /// <summary>
        /// This is the FI split of the final non-driveway count across RE, HO, A, SSD, SOD and O
        /// for each road type. RE takes the largest part for every road type.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, string, double> MVNC_FITable = new TupleList<Ch12RoadTypes, string, double>
        {
                {Ch12RoadTypes.Type2U, "RE", .730},
                {Ch12RoadTypes.Type2U, "HO", .068},
                {Ch12RoadTypes.Type2U, "A", .085},
                {Ch12RoadTypes.Type2U, "SSD", .015},
                {Ch12RoadTypes.Type2U, "SOD", .073},
                {Ch12RoadTypes.Type2U, "O", .029},
                {Ch12RoadTypes.Type3T, "RE", .845},
                {Ch12RoadTypes.Type3T, "HO", .034},
                {Ch12RoadTypes.Type3T, "A", .069},
                {Ch12RoadTypes.Type3T, "SSD", .001},
                {Ch12RoadTypes.Type3T, "SOD", .017},
                {Ch12RoadTypes.Type3T, "O", .034},
                {Ch12RoadTypes.Type4U, "RE", .511},
                {Ch12RoadTypes.Type4U, "HO", .077},
                {Ch12RoadTypes.Type4U, "A", .181},
                {Ch12RoadTypes.Type4U, "SSD", .093},
                {Ch12RoadTypes.Type4U, "SOD", .082},
                {Ch12RoadTypes.Type4U, "O", .056},
                {Ch12RoadTypes.Type4D, "RE", .832},
                {Ch12RoadTypes.Type4D, "HO", .020},
                {Ch12RoadTypes.Type4D, "A", .040},
                {Ch12RoadTypes.Type4D, "SSD", .050},
                {Ch12RoadTypes.Type4D, "SOD", .010},
                {Ch12RoadTypes.Type4D, "O", .048},
                {Ch12RoadTypes.Type5T, "RE", .846},
                {Ch12RoadTypes.Type5T, "HO", .021},
                {Ch12RoadTypes.Type5T, "A", .050},
                {Ch12RoadTypes.Type5T, "SSD", .061},
                {Ch12RoadTypes.Type5T, "SOD", .004},
                {Ch12RoadTypes.Type5T, "O", .018}
        };

        /// <summary>
        /// This is the PDO split across the same six types. For 4U, 4D and 5T, SSD takes close to a
        /// quarter, compared with .031 for 2U.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, string, double> MVNC_PDOTable = new TupleList<Ch12RoadTypes, string, double>
        {
                {Ch12RoadTypes.Type2U, "RE", .778},
                {Ch12RoadTypes.Type2U, "HO", .004},
                {Ch12RoadTypes.Type2U, "A", .079},
                {Ch12RoadTypes.Type2U, "SSD", .031},
                {Ch12RoadTypes.Type2U, "SOD", .055},
                {Ch12RoadTypes.Type2U, "O", .053},
                {Ch12RoadTypes.Type3T, "RE", .842},
                {Ch12RoadTypes.Type3T, "HO", .020},
                {Ch12RoadTypes.Type3T, "A", .020},
                {Ch12RoadTypes.Type3T, "SSD", .078},
                {Ch12RoadTypes.Type3T, "SOD", .020},
                {Ch12RoadTypes.Type3T, "O", .020},
                {Ch12RoadTypes.Type4U, "RE", .506},
                {Ch12RoadTypes.Type4U, "HO", .004},
                {Ch12RoadTypes.Type4U, "A", .130},
                {Ch12RoadTypes.Type4U, "SSD", .249},
                {Ch12RoadTypes.Type4U, "SOD", .031},
                {Ch12RoadTypes.Type4U, "O", .080},
                {Ch12RoadTypes.Type4D, "RE", .662},
                {Ch12RoadTypes.Type4D, "HO", .007},
                {Ch12RoadTypes.Type4D, "A", .036},
                {Ch12RoadTypes.Type4D, "SSD", .223},
                {Ch12RoadTypes.Type4D, "SOD", .001},
                {Ch12RoadTypes.Type4D, "O", .071},
                {Ch12RoadTypes.Type5T, "RE", .651},
                {Ch12RoadTypes.Type5T, "HO", .004},
                {Ch12RoadTypes.Type5T, "A", .059},
                {Ch12RoadTypes.Type5T, "SSD", .248},
                {Ch12RoadTypes.Type5T, "SOD", .009},
                {Ch12RoadTypes.Type5T, "O", .029}
        };

        /// <summary>
        /// These are the single-vehicle model coefficients for all severities, read by the SVC a, b
        /// and k steps and keyed the same way as the multi-vehicle tables.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, char, double> SVC_SPF_TotalTable = new TupleList<Ch12RoadTypes, char, double>
        {
                {Ch12RoadTypes.Type2U, 'a', -5.47},
                {Ch12RoadTypes.Type2U, 'b', 0.56},
                {Ch12RoadTypes.Type2U, 'k', 0.81},
                {Ch12RoadTypes.Type3T, 'a', -5.74},
                {Ch12RoadTypes.Type3T, 'b', 0.54},
                {Ch12RoadTypes.Type3T, 'k', 1.37},
                {Ch12RoadTypes.Type4U, 'a', -7.99},
                {Ch12RoadTypes.Type4U, 'b', 0.81},
                {Ch12RoadTypes.Type4U, 'k', 0.91},
                {Ch12RoadTypes.Type4D, 'a', -5.05},
                {Ch12RoadTypes.Type4D, 'b', 0.47},
                {Ch12RoadTypes.Type4D, 'k', 0.86},
                {Ch12RoadTypes.Type5T, 'a', -4.82},
                {Ch12RoadTypes.Type5T, 'b', 0.54},
                {Ch12RoadTypes.Type5T, 'k', 0.52}
        };

        /// <summary>
        /// These are the single-vehicle FI coefficients. For 2U the AADT exponent is only .23, so
        /// FI single-vehicle crashes grow slowly with volume.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, char, double> SVC_SPF_FITable = new TupleList<Ch12RoadTypes, char, double>
        {
                {Ch12RoadTypes.Type2U, 'a', -3.96},
                {Ch12RoadTypes.Type2U, 'b', .23},
                {Ch12RoadTypes.Type2U, 'k', .50},
                {Ch12RoadTypes.Type3T, 'a', -6.37},
                {Ch12RoadTypes.Type3T, 'b', .47},
                {Ch12RoadTypes.Type3T, 'k', 1.06},
                {Ch12RoadTypes.Type4U, 'a', -7.37},
                {Ch12RoadTypes.Type4U, 'b', .61},
                {Ch12RoadTypes.Type4U, 'k', .54},
                {Ch12RoadTypes.Type4D, 'a', -8.71},
                {Ch12RoadTypes.Type4D, 'b', .66},
                {Ch12RoadTypes.Type4D, 'k', .28},
                {Ch12RoadTypes.Type5T, 'a', -4.43},
                {Ch12RoadTypes.Type5T, 'b', .35},
                {Ch12RoadTypes.Type5T, 'k', .36}
        };

        /// <summary>
        /// These are the single-vehicle PDO coefficients. 'k' is what Get_k returns for
        /// single-vehicle PDO.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, char, double> SVC_SPF_PDOTable = new TupleList<Ch12RoadTypes, char, double>
        {
                {Ch12RoadTypes.Type2U, 'a', -6.51},
                {Ch12RoadTypes.Type2U, 'b', .64},
                {Ch12RoadTypes.Type2U, 'k', .87},
                {Ch12RoadTypes.Type3T, 'a', -6.29},
                {Ch12RoadTypes.Type3T, 'b', .56},
                {Ch12RoadTypes.Type3T, 'k', 1.93},
                {Ch12RoadTypes.Type4U, 'a', -8.50},
                {Ch12RoadTypes.Type4U, 'b', .84},
                {Ch12RoadTypes.Type4U, 'k', .97},
                {Ch12RoadTypes.Type4D, 'a', -5.04},
                {Ch12RoadTypes.Type4D, 'b', .45},
                {Ch12RoadTypes.Type4D, 'k', 1.06},
                {Ch12RoadTypes.Type5T, 'a', -5.83},
                {Ch12RoadTypes.Type5T, 'b', .61},
                {Ch12RoadTypes.Type5T, 'k', .55}
        };

        /// <summary>
        /// This is the FI split of single-vehicle counts into An, FO, OO and OSVC. FO is the
        /// largest FI share for 2U, 3T, 4U and 4D; for 5T, OSVC is larger.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, string, double> SVC_FITable = new TupleList<Ch12RoadTypes, string, double>
        {
                {Ch12RoadTypes.Type2U, "An", 0.026},
                {Ch12RoadTypes.Type2U, "FO", 0.723},
                {Ch12RoadTypes.Type2U, "OO", 0.010},
                {Ch12RoadTypes.Type2U, "OSVC", 0.241},
                {Ch12RoadTypes.Type3T, "An", 0.001},
                {Ch12RoadTypes.Type3T, "FO", 0.688},
                {Ch12RoadTypes.Type3T, "OO", 0.001},
                {Ch12RoadTypes.Type3T, "OSVC", 0.310},
                {Ch12RoadTypes.Type4U, "An", 0.001},
                {Ch12RoadTypes.Type4U, "FO", 0.612},
                {Ch12RoadTypes.Type4U, "OO", 0.020},
                {Ch12RoadTypes.Type4U, "OSVC", 0.367},
                {Ch12RoadTypes.Type4D, "An", 0.001},
                {Ch12RoadTypes.Type4D, "FO", 0.500},
                {Ch12RoadTypes.Type4D, "OO", 0.028},
                {Ch12RoadTypes.Type4D, "OSVC", 0.471},
                {Ch12RoadTypes.Type5T, "An", 0.016},
                {Ch12RoadTypes.Type5T, "FO", 0.398},
                {Ch12RoadTypes.Type5T, "OO", 0.005},
                {Ch12RoadTypes.Type5T, "OSVC", 0.581}
        };

        /// <summary>
        /// This is the PDO split into the same four types. FO has the largest PDO share for every
        /// road type, reaching .963 for 3T.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, string, double> SVC_PDOTable = new TupleList<Ch12RoadTypes, string, double>
        {
                {Ch12RoadTypes.Type2U, "An", 0.066},
                {Ch12RoadTypes.Type2U, "FO", 0.759},
                {Ch12RoadTypes.Type2U, "OO", 0.013},
                {Ch12RoadTypes.Type2U, "OSVC", 0.162},
                {Ch12RoadTypes.Type3T, "An", 0.001},
                {Ch12RoadTypes.Type3T, "FO", 0.963},
                {Ch12RoadTypes.Type3T, "OO", 0.001},
                {Ch12RoadTypes.Type3T, "OSVC", 0.035},
                {Ch12RoadTypes.Type4U, "An", 0.001},
                {Ch12RoadTypes.Type4U, "FO", 0.809},
                {Ch12RoadTypes.Type4U, "OO", 0.029},
                {Ch12RoadTypes.Type4U, "OSVC", 0.161},
                {Ch12RoadTypes.Type4D, "An", 0.063},
                {Ch12RoadTypes.Type4D, "FO", 0.813},
                {Ch12RoadTypes.Type4D, "OO", 0.016},
                {Ch12RoadTypes.Type4D, "OSVC", 0.108},
                {Ch12RoadTypes.Type5T, "An", 0.049},
                {Ch12RoadTypes.Type5T, "FO", 0.768},
                {Ch12RoadTypes.Type5T, "OO", 0.061},
                {Ch12RoadTypes.Type5T, "OSVC", 0.122}
        };

        /// <summary>
        /// These are the crashes per driveway at the reference AADT of 15000, keyed by road type
        /// and driveway kind. The other kind uses the key O.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, string, double> MVC_NjTable = new TupleList<Ch12RoadTypes, string, double>
        {
                {Ch12RoadTypes.Type2U, "MajCom", 0.158},
                {Ch12RoadTypes.Type2U, "MinCom", 0.050},
                {Ch12RoadTypes.Type2U, "MajInd", 0.172},
                {Ch12RoadTypes.Type2U, "MinInd", 0.023},
                {Ch12RoadTypes.Type2U, "MajRes", 0.083},
                {Ch12RoadTypes.Type2U, "MinRes", 0.016},
                {Ch12RoadTypes.Type2U, "O", 0.025},
                {Ch12RoadTypes.Type3T, "MajCom", 0.102},
                {Ch12RoadTypes.Type3T, "MinCom", 0.032},
                {Ch12RoadTypes.Type3T, "MajInd", 0.110},
                {Ch12RoadTypes.Type3T, "MinInd", 0.015},
                {Ch12RoadTypes.Type3T, "MajRes", 0.053},
                {Ch12RoadTypes.Type3T, "MinRes", 0.010},
                {Ch12RoadTypes.Type3T, "O", 0.016},
                {Ch12RoadTypes.Type4U, "MajCom", 0.182},
                {Ch12RoadTypes.Type4U, "MinCom", 0.058},
                {Ch12RoadTypes.Type4U, "MajInd", 0.198},
                {Ch12RoadTypes.Type4U, "MinInd", 0.026},
                {Ch12RoadTypes.Type4U, "MajRes", 0.096},
                {Ch12RoadTypes.Type4U, "MinRes", 0.018},
                {Ch12RoadTypes.Type4U, "O", 0.029},
                {Ch12RoadTypes.Type4D, "MajCom", 0.033},
                {Ch12RoadTypes.Type4D, "MinCom", 0.011},
                {Ch12RoadTypes.Type4D, "MajInd", 0.036},
                {Ch12RoadTypes.Type4D, "MinInd", 0.005},
                {Ch12RoadTypes.Type4D, "MajRes", 0.018},
                {Ch12RoadTypes.Type4D, "MinRes", 0.003},
                {Ch12RoadTypes.Type4D, "O", 0.005},
                {Ch12RoadTypes.Type5T, "MajCom", 0.165},
                {Ch12RoadTypes.Type5T, "MinCom", 0.053},
                {Ch12RoadTypes.Type5T, "MajInd", 0.181},
                {Ch12RoadTypes.Type5T, "MinInd", 0.024},
                {Ch12RoadTypes.Type5T, "MajRes", 0.087},
                {Ch12RoadTypes.Type5T, "MinRes", 0.016},
                {Ch12RoadTypes.Type5T, "O", 0.027}
        };

        /// <summary>
        /// The AADT exponent for driveway crashes, the same for all driveway kinds.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, double> MVC_tTable = new TupleList<Ch12RoadTypes, double>
        {
                {Ch12RoadTypes.Type2U, 1.000},
                {Ch12RoadTypes.Type3T, 1.000},
                {Ch12RoadTypes.Type4U, 1.172},
                {Ch12RoadTypes.Type4D, 1.106},
                {Ch12RoadTypes.Type5T, 1.172}
        };

        /// <summary>
        /// The single driveway dispersion per road type, used for all severities.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, double> MVC_kTable = new TupleList<Ch12RoadTypes, double>
        {
                {Ch12RoadTypes.Type2U, 0.81},
                {Ch12RoadTypes.Type3T, 1.10},
                {Ch12RoadTypes.Type4U, 0.81},
                {Ch12RoadTypes.Type4D, 1.39},
                {Ch12RoadTypes.Type5T, 0.10}
        };

        /// <summary>
        /// This is the fixed FI share of driveway crashes for each road type. It replaces the
        /// model-ratio shares used for the non-driveway and single-vehicle parts.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, double> MVC_fdwyFITable = new TupleList<Ch12RoadTypes, double>
        {
                {Ch12RoadTypes.Type2U, 0.323},
                {Ch12RoadTypes.Type3T, 0.243},
                {Ch12RoadTypes.Type4U, 0.342},
                {Ch12RoadTypes.Type4D, 0.284},
                {Ch12RoadTypes.Type5T, 0.269}
        };

        /// <summary>
        /// This is the fixed PDO share of driveway crashes for each road type, read by
        /// Calc_MVCD_TotalCrashes_PDO.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, double> MVC_fdwyPDOTable = new TupleList<Ch12RoadTypes, double>
        {
                {Ch12RoadTypes.Type2U, 0.677},
                {Ch12RoadTypes.Type3T, 0.757},
                {Ch12RoadTypes.Type4U, 0.658},
                {Ch12RoadTypes.Type4D, 0.716},
                {Ch12RoadTypes.Type5T, 0.731}
        };

        /// <summary>
        /// The int.MaxValue key stands for speeds above 30.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, int, double> fpedrTable = new TupleList<Ch12RoadTypes, int, double>
        {
                {Ch12RoadTypes.Type2U, 30, 0.036},
                {Ch12RoadTypes.Type3T, 30, 0.041},
                {Ch12RoadTypes.Type4U, 30, 0.022},
                {Ch12RoadTypes.Type4D, 30, 0.067},
                {Ch12RoadTypes.Type5T, 30, 0.030},
                {Ch12RoadTypes.Type2U, int.MaxValue, 0.005},
                {Ch12RoadTypes.Type3T, int.MaxValue, 0.013},
                {Ch12RoadTypes.Type4U, int.MaxValue, 0.009},
                {Ch12RoadTypes.Type4D, int.MaxValue, 0.019},
                {Ch12RoadTypes.Type5T, int.MaxValue, 0.023}
        };

        /// <summary>
        /// This is the bicycle factor, keyed like fpedrTable. For 5T at 30 or below it is .050, the
        /// largest entry.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12RoadTypes, int, double> fbikerTable = new TupleList<Ch12RoadTypes, int, double>
        {
                {Ch12RoadTypes.Type2U, 30, 0.018},
                {Ch12RoadTypes.Type3T, 30, 0.027},
                {Ch12RoadTypes.Type4U, 30, 0.011},
                {Ch12RoadTypes.Type4D, 30, 0.013},
                {Ch12RoadTypes.Type5T, 30, 0.050},
                {Ch12RoadTypes.Type2U, int.MaxValue, 0.004},
                {Ch12RoadTypes.Type3T, int.MaxValue, 0.007},
                {Ch12RoadTypes.Type4U, int.MaxValue, 0.002},
                {Ch12RoadTypes.Type4D, int.MaxValue, 0.005},
                {Ch12RoadTypes.Type5T, int.MaxValue, 0.012}
        };

        #endregion
        #region c'tor
        /// <summary>
        /// Default parking None gives CMF1r 1, and the default median width 20 is a key in the
        /// median table.
        /// </summary>
        public Ch12Segment()
        {
            _TypeParking = ParkingTypes.None;
            _MW = 20;
            // _AnalysisYear belongs to the base class. Setting it to the current year gives child
            // segments a year to show in SiteName.
            _AnalysisYear = DateTime.Today.Year;
            // With Cr at 1, each final count equals its adjusted count times CMFcomb.
            _Cr = 1;
        }

        /// <summary>
        /// Copies only user inputs. Overrides, observed counts and outputs start from the defaults
        /// until Calc runs.
        /// </summary>
        public Ch12Segment(Ch12Segment segment)
            : this()
        {
            // Fields are assigned directly, so no setter runs. No change notices are raised, and
            // the negative checks in L and AADT are skipped.
            _SegmentName = segment.SegmentName;
            _City = segment.City;
            _RoadType = segment.RoadType;
            // L and Cr are read through their getters, so the copy holds them rounded to three and
            // two places.
            _L = segment.L;
            _AADT = segment.AADT;
            _TypeParking = segment.TypeParking;
            _LandUse = segment.LandUse;
            _CurbL = segment.CurbL;
            _MW = segment.MW;
            _LightingPresent = segment.LightingPresent;
            _AutoSpeedEnf = segment.AutoSpeedEnf;
            _MajComDr = segment.MajComDr;
            _MinComDr = segment.MinComDr;
            _MajIndDr = segment.MajIndDr;
            _MinIndDr = segment.MinIndDr;
            _MajResDr = segment.MajResDr;
            _MinResDr = segment.MinResDr;
            _OtherDr = segment.OtherDr;
            _SpeedCategory = segment.SpeedCategory;
            _RFODensity = segment.RFODensity;
            _Offset = segment.Offset;
            _Cr = segment.Cr;
        }
        #endregion
        #region "Abstract Properties"
        /// <summary>
        /// This builds the name from the segment's role. A top-level segment shows its own name
        /// when it has one, a child shows the analysis year, and anything else falls back to
        /// Segment.
        /// </summary>
        public override string SiteName
        {
            get
            {
                if (!IsChild && !string.IsNullOrEmpty(_SegmentName))
                    return _SegmentName;

                // A child is named by its analysis year rather than by the segment name.
                if (IsChild)
                    return "Additional Year" + ((_AnalysisYear.HasValue()) ? " - " + _AnalysisYear : string.Empty);

                // This is reached only by a top-level segment whose name is null or empty.
                return "Segment";
            }
        }

        /// <summary>
        /// This is true only for Angle or Parallel; it is false for None, for any other type and
        /// for null. The TypeParking setter raises its notice.
        /// </summary>
        public bool IsParkingSpecific
        {
            get
            {
                if (TypeParking.HasValue)
                {
                    return TypeParking == ParkingTypes.Angle || TypeParking == ParkingTypes.Parallel;
                }
                return false;
            }
        }

        #endregion
        #region Inherit/Duplicate
        /// <summary>
        /// Inherit the user input varaibles from the parent
        /// </summary>
        /// <param name="parent"></param>
        public override void InheritFromParent(SiteBase parent)
        {
            // A null parent leaves the segment and its outputs untouched, and Calc does not run. A
            // parent that is not a Ch12Segment makes the cast below throw an InvalidCastException.
            if (parent != null)
            {
                //Always inherit, these attributes
                Ch12Segment p = (Ch12Segment)parent;
                // Fields are written directly, bypassing the setters and their notices, and L and
                // Cr come through the parent's rounding getters. AADT is not in this group, so
                // each child keeps its own volume unless it has none.
                _SegmentName = p.SegmentName;
                _City = p.City;
                _RoadType = p.RoadType;
                _L = p.L;
                _TypeParking = p.TypeParking;
                _LandUse = p.LandUse;
                _CurbL = p.CurbL;
                _MW = p.MW;
                _LightingPresent = p.LightingPresent;
                _AutoSpeedEnf = p.AutoSpeedEnf;
                _MajComDr = p.MajComDr;
                _MinComDr = p.MinComDr;
                _MajIndDr = p.MajIndDr;
                _MinIndDr = p.MinIndDr;
                _MajResDr = p.MajResDr;
                _MinResDr = p.MinResDr;
                _OtherDr = p.OtherDr;
                _SpeedCategory = p.SpeedCategory;
                _RFODensity = p.RFODensity;
                _Offset = p.Offset;
                _Cr = p.Cr;
                // The override flag is copied together with the three proportions, so parent and
                // child choose between stored and table values the same way.
                OverrideLocals = p.OverrideLocals;
                // p.pinr is the parent's effective value. When the parent has no override, the
                // child stores the table value, or -666 when there is no road type, in its own
                // field.
                _pinr = p.pinr;
                _ppnr = p.ppnr;
                _pnr = p.pnr;

                //Inherit these attributes only if there is no value
                if (!_AADT.HasValue())
                    _AADT = p.AADT;

                // These base-class expected values are copied as they stand; the Calc call below
                // does not assign them.
                _NexpectedPerYr_FI = p._NexpectedPerYr_FI;
                _NexpectedPerYr_PDO = p._NexpectedPerYr_PDO;
                _NexpectedPerYr_Total = p._NexpectedPerYr_Total;

                // Recomputes after inheriting so the outputs reflect the parent's inputs.
                Calc();
            }
        }

        public override SiteBase Duplicate()
        {
            // MemberwiseClone is a shallow copy, so the copy shares table objects and references
            // with the original and keeps its computed outputs. Only the ID is new.
            Ch12Segment s = (Ch12Segment)this.MemberwiseClone();
            s.ID = Guid.NewGuid();
            // A child keeps the cloned name. A top-level copy is renamed through the property, so
            // its change notices and OnNameChanged run; an empty name becomes Copy of Segment.
            if (!IsChild)
                s.SegmentName = "Copy of " + ((!string.IsNullOrEmpty(_SegmentName)) ? _SegmentName : "Segment");

            return s;
        }
        #endregion
        #region Input Properties
        /// <summary>
        /// ProtoBuf member 1. The name reaches SiteName only for a top-level segment with a
        /// non-empty name.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public string SegmentName
        {
            get
            {
                return _SegmentName;
            }
            set
            {
                // Assigning an equal value returns without any notice, as every setter in this
                // class does.
                if (_SegmentName != value)
                {
                    _SegmentName = value;
                    OnPropertyChanged("SegmentName", true, false);
                    OnPropertyChanged("SiteName");

                    // A name change is announced only for the top-level segment with a non-empty
                    // name.
                    if (!IsChild && !string.IsNullOrEmpty(_SegmentName))
                        OnNameChanged(_SegmentName);
                }
            }
        }

        /// <summary>
        /// ProtoBuf member 2. It is carried over by both the copy constructor and
        /// InheritFromParent.
        /// </summary>
        [ProtoMember(2, IsRequired = true)]
        public string City
        {
            get
            {
                return _City;
            }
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
        /// ProtoBuf member 3. This is the key for almost every lookup table, and the pinr, ppnr and
        /// pnr defaults follow it.
        /// </summary>
        [ProtoMember(3, IsRequired = true)]
        public Ch12RoadTypes? RoadType
        {
            get
            {
                return _RoadType;
            }
            set
            {
                if (_RoadType != value)
                {
                    _RoadType = value;
                    // Changing the road type changes the default night proportions, so their
                    // change notices are also raised.
                    OnPropertyChanged("RoadType");
                    OnPropertyChanged("pinr");
                    OnPropertyChanged("ppnr");
                    OnPropertyChanged("pnr", true);
                }
            }
        }

        /// <summary>
        /// ProtoBuf member 4. The copy constructor and InheritFromParent read it through this
        /// rounding getter.
        /// </summary>
        [ProtoMember(4, IsRequired = true)]
        public double L
        {
            get
            {
                // Returned rounded to 3 places, and Calc uses this rounded value.
                return _L.Round(3);
            }
            set
            {
                // The raw field is compared, so a value that differs only beyond the third decimal
                // still counts as a change, even though the getter shows the same number.
                if (_L != value)
                {
                    // Only negative lengths are rejected, and only when AADT is 2000. The error is
                    // filed under AADT.
                    if (value < 0 && this.AADT == 2000)
                    {
                        _Errors.Add("AADT", "Please enter a value greater than 0.");
                        OnPropertyChanged("AADT");
                        return;
                    }

                    _L = value;
                    OnPropertyChanged("L", true);
                }
            }
        }

        /// <summary>
        /// ProtoBuf member 5. The long is widened to double for Math.Log and for the driveway
        /// ratio.
        /// </summary>
        [ProtoMember(5, IsRequired = true)]
        public long AADT
        {
            get
            {
                return _AADT;
            }
            set
            {
                // Zero passes the negative check below and is stored.
                if (_AADT != value)
                {
                    // A negative AADT adds an error and leaves the stored value unchanged.
                    if (value < 0)
                    {
                        _Errors.Add("AADT", "Please enter a value greater than 0.");
                        return;
                    }

                    _AADT = value;
                    OnPropertyChanged("AADT", true);
                }
            }
        }

        /// <summary>
        /// ProtoBuf member 6. None gives CMF1r a value of 1; Angle and Parallel make
        /// IsParkingSpecific true.
        /// </summary>
        [ProtoMember(6, IsRequired = true)]
        public ParkingTypes? TypeParking
        {
            get
            {
                return _TypeParking;
            }
            set
            {
                // Only a real change raises the two notices, so reassigning the same parking type
                // leaves IsParkingSpecific watchers quiet.
                if (_TypeParking != value)
                {
                    _TypeParking = value;
                    OnPropertyChanged("TypeParking");
                    // Whether parking inputs apply depends on the parking type.
                    OnPropertyChanged("IsParkingSpecific", true);
                }
            }
        }

        /// <summary>
        /// ProtoBuf member 7. It is read only by Calc_CMF1r, as the second key of the parking
        /// tables.
        /// </summary>
        [ProtoMember(7, IsRequired = true)]
        public LandUseTypes? LandUse
        {
            get
            {
                return _LandUse;
            }
            set
            {
                if (_LandUse != value)
                {
                    _LandUse = value;
                    OnPropertyChanged("LandUse", true);
                }
            }
        }

        /// <summary>
        /// ProtoBuf member 8. There is no range check, and the getter returns the raw value without
        /// rounding.
        /// </summary>
        [ProtoMember(8, IsRequired = true)]
        public double CurbL
        {
            get
            {
                return _CurbL;
            }
            set
            {
                if (_CurbL != value)
                {
                    _CurbL = value;
                    OnPropertyChanged("CurbL", true);
                }
            }
        }

        /// <summary>
        /// ProtoBuf member 9. The constructor starts it at 20, which is one of the CMF3rTable keys.
        /// </summary>
        [ProtoMember(9, IsRequired = true)]
        public int MW
        {
            get
            {
                return _MW;
            }
            set
            {
                if (_MW != value)
                {
                    _MW = value;
                    OnPropertyChanged("MW", true);
                }
            }
        }

        /// <summary>
        /// ProtoBuf member 10. It switches CMF4r between 1 and the night-crash formula.
        /// </summary>
        [ProtoMember(10, IsRequired = true)]
        public bool LightingPresent
        {
            get
            {
                return _LightingPresent;
            }
            set
            {
                if (_LightingPresent != value)
                {
                    _LightingPresent = value;
                    OnPropertyChanged("LightingPresent", true);
                }
            }
        }

        /// <summary>
        /// ProtoBuf member 11. It switches CMF5r between 1 and .95.
        /// </summary>
        [ProtoMember(11, IsRequired = true)]
        public bool AutoSpeedEnf
        {
            get
            {
                return _AutoSpeedEnf;
            }
            set
            {
                if (_AutoSpeedEnf != value)
                {
                    _AutoSpeedEnf = value;
                    OnPropertyChanged("AutoSpeedEnf", true);
                }
            }
        }

        /// <summary>
        /// ProtoBuf member 12. It multiplies the MajCom rate; with 0, or with no value, the MajCom
        /// driveway count ends up 0.
        /// </summary>
        [ProtoMember(12, IsRequired = true)]
        public int MajComDr
        {
            get
            {
                return _MajComDr;
            }
            set
            {
                if (_MajComDr != value)
                {
                    _MajComDr = value;
                    OnPropertyChanged("MajComDr", true);
                }
            }
        }

        /// <summary>
        /// ProtoBuf member 13. It multiplies the MinCom rate in Calc_MVCD_Nbrdwy_MinCom.
        /// </summary>
        [ProtoMember(13, IsRequired = true)]
        public int MinComDr
        {
            get
            {
                return _MinComDr;
            }
            set
            {
                if (_MinComDr != value)
                {
                    _MinComDr = value;
                    OnPropertyChanged("MinComDr", true);
                }
            }
        }

        /// <summary>
        /// ProtoBuf member 14. It multiplies the MajInd rate in Calc_MVCD_Nbrdwy_MajInd.
        /// </summary>
        [ProtoMember(14, IsRequired = true)]
        public int MajIndDr
        {
            get
            {
                return _MajIndDr;
            }
            set
            {
                if (_MajIndDr != value)
                {
                    _MajIndDr = value;
                    OnPropertyChanged("MajIndDr", true);
                }
            }
        }

        /// <summary>
        /// ProtoBuf member 15. It multiplies the MinInd rate in Calc_MVCD_Nbrdwy_MinInd.
        /// </summary>
        [ProtoMember(15, IsRequired = true)]
        public int MinIndDr
        {
            get
            {
                return _MinIndDr;
            }
            set
            {
                if (_MinIndDr != value)
                {
                    _MinIndDr = value;
                    OnPropertyChanged("MinIndDr", true);
                }
            }
        }

        /// <summary>
        /// ProtoBuf member 16. It multiplies the MajRes rate in Calc_MVCD_Nbrdwy_MajRes.
        /// </summary>
        [ProtoMember(16, IsRequired = true)]
        public int MajResDr
        {
            get
            {
                return _MajResDr;
            }
            set
            {
                if (_MajResDr != value)
                {
                    _MajResDr = value;
                    OnPropertyChanged("MajResDr", true);
                }
            }
        }

        /// <summary>
        /// ProtoBuf member 17. It multiplies the MinRes rate in Calc_MVCD_Nbrdwy_MinRes.
        /// </summary>
        [ProtoMember(17, IsRequired = true)]
        public int MinResDr
        {
            get
            {
                return _MinResDr;
            }
            set
            {
                if (_MinResDr != value)
                {
                    _MinResDr = value;
                    OnPropertyChanged("MinResDr", true);
                }
            }
        }

        /// <summary>
        /// ProtoBuf member 18. It multiplies the rate stored under key O in MVC_NjTable.
        /// </summary>
        [ProtoMember(18, IsRequired = true)]
        public int OtherDr
        {
            get
            {
                return _OtherDr;
            }
            set
            {
                if (_OtherDr != value)
                {
                    _OtherDr = value;
                    OnPropertyChanged("OtherDr", true);
                }
            }
        }

        /// <summary>
        /// ProtoBuf member 19. It keys fpedrTable and fbikerTable; a value of 30 or below is looked
        /// up as given, and anything above 30 as int.MaxValue.
        /// </summary>
        [ProtoMember(19, IsRequired = true)]
        public int SpeedCategory
        {
            get
            {
                return _SpeedCategory;
            }
            set
            {
                if (_SpeedCategory != value)
                {
                    _SpeedCategory = value;
                    OnPropertyChanged("SpeedCategory", true);
                }
            }

        }

        /// <summary>
        /// ProtoBuf member 20. It is an int density used as a plain multiplier in CMF2r.
        /// </summary>
        [ProtoMember(20, IsRequired = true)]
        public int RFODensity
        {
            get
            {
                return _RFODensity;
            }
            set
            {
                if (_RFODensity != value)
                {
                    _RFODensity = value;
                    OnPropertyChanged("RFODensity", true);
                }
            }

        }

        /// <summary>
        /// ProtoBuf member 21. Because it is an int, interpolation in CMF2r only ever happens at
        /// whole offsets.
        /// </summary>
        [ProtoMember(21, IsRequired = true)]
        public int Offset
        {
            get
            {
                return _Offset;
            }
            set
            {
                if (_Offset != value)
                {
                    _Offset = value;
                    OnPropertyChanged("Offset", true);
                }
            }

        }

        /// <summary>
        /// ProtoBuf member 22. The copy constructor and InheritFromParent both carry it over
        /// already rounded.
        /// </summary>
        [ProtoMember(22, IsRequired = true)]
        public double Cr
        {
            get
            {
                // Returned rounded to 2 places, and every count uses this rounded value.
                return _Cr.Round(2);
            }
            set
            {
                if (_Cr != value)
                {
                    _Cr = value;
                    OnPropertyChanged("Cr", true);
                }
            }
        }

        /// <summary>
        /// ProtoBuf member 23. CMF4r reads it with weight .72.
        /// </summary>
        [ProtoMember(23, IsRequired = true)]
        public double pinr
        {
            get
            {
                // Uses the road-type table unless local overrides are on and a value is stored.
                // Returns -666 when no road type is set.
                if (!OverrideLocals || !_pinr.HasValue())
                {
                    if (!RoadType.HasValue)
                        return -666;
                    return pinrFITable[RoadType.Value];
                }

                return _pinr.Round(3);
            }
            // The value is stored even while OverrideLocals is off; the getter ignores it until
            // overrides are on.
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
        /// ProtoBuf member 24. It follows the same override rules as pinr, falls back to
        /// ppnrPDOTable, and returns -666 with no road type.
        /// </summary>
        [ProtoMember(24, IsRequired = true)]
        public double ppnr
        {
            get
            {
                if (!OverrideLocals || !_ppnr.HasValue())
                {
                    if (!RoadType.HasValue)
                        return -666;
                    // For example, 4D without an override returns .636.
                    return ppnrPDOTable[RoadType.Value];
                }

                return _ppnr.Round(3);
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

        /// <summary>
        /// ProtoBuf member 25. It follows the same override rules, falls back to pnrTable, and
        /// returns -666 with no road type.
        /// </summary>
        [ProtoMember(25, IsRequired = true)]
        public double pnr
        {
            get
            {
                if (!OverrideLocals || !_pnr.HasValue())
                {
                    if (!RoadType.HasValue)
                        return -666;
                    // For example, 5T without an override returns .274.
                    return pnrTable[RoadType.Value];
                }

                return _pnr.Round(3);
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

        #endregion
        #region Outputs
        /// <summary>
        /// Calc_CMF1r sets this parking factor, and it is shown to two places. Calc_CMFcomb
        /// multiplies the rounded value, so 1.11625 enters as 1.12.
        /// </summary>
        [XmlIgnore]
        public double CMF1r
        {
            get
            {
                return _CMF1r.Round(2);
            }
            private set
            {
                if (_CMF1r != value)
                {
                    _CMF1r = value;
                    OnPropertyChanged("CMF1r");
                }
            }
        }
        /// <summary>
        /// Calc_CMF2r sets this roadside factor, which is at least 1 after its clamp and is shown
        /// to two places.
        /// </summary>
        [XmlIgnore]
        public double CMF2r
        {
            get
            {
                return _CMF2r.Round(2);
            }
            private set
            {
                if (_CMF2r != value)
                {
                    _CMF2r = value;
                    OnPropertyChanged("CMF2r");
                }
            }
        }
        /// <summary>
        /// Calc_CMF3r sets this median factor: 1 for road types ending in U or T, otherwise the
        /// CMF3rTable value for MW.
        /// </summary>
        [XmlIgnore]
        public double CMF3r
        {
            get
            {
                return _CMF3r.Round(2);
            }
            private set
            {
                if (_CMF3r != value)
                {
                    _CMF3r = value;
                    OnPropertyChanged("CMF3r");
                }
            }
        }
        /// <summary>
        /// Calc_CMF4r sets this lighting factor. It is 1 without lighting and below 1 with it, for
        /// example .93 for 2U.
        /// </summary>
        [XmlIgnore]
        public double CMF4r
        {
            get
            {
                return _CMF4r.Round(2);
            }
            private set
            {
                if (_CMF4r != value)
                {
                    _CMF4r = value;
                    OnPropertyChanged("CMF4r");
                }
            }
        }
        /// <summary>
        /// This is the enforcement factor, .95 or 1, and Calc sets it on every run.
        /// </summary>
        [XmlIgnore]
        public double CMF5r
        {
            get
            {
                return _CMF5r.Round(2);
            }
            private set
            {
                if (_CMF5r != value)
                {
                    _CMF5r = value;
                    OnPropertyChanged("CMF5r");
                }
            }
        }
        /// <summary>
        /// This is the product of the five rounded factors, rounded again to two places before it
        /// scales every final count.
        /// </summary>
        [XmlIgnore]
        public double CMFcomb
        {
            get
            {
                return _CMFcomb.Round(2);
            }
            private set
            {
                if (_CMFcomb != value)
                {
                    _CMFcomb = value;
                    OnPropertyChanged("CMFcomb");
                }
            }
        }
        /// <summary>
        /// This is the intercept a from MVNC_SPF_TotalTable, read by Calc_MVCND_IniNbrmv_Total; for
        /// 2U it is -15.22.
        /// </summary>
        [XmlIgnore]
        public double MVCND_a_Total
        {
            get
            {
                return _MVCND_a_Total.Round(3);
            }
            private set
            {
                if (_MVCND_a_Total != value)
                {
                    _MVCND_a_Total = value;
                    OnPropertyChanged("MVCND_a_Total");
                }
            }
        }
        /// <summary>
        /// This is the exponent on AADT in the all-severity non-driveway model; for 2U it is 1.68.
        /// </summary>
        [XmlIgnore]
        public double MVCND_b_Total
        {
            get
            {
                return _MVCND_b_Total.Round(3);
            }
            private set
            {
                if (_MVCND_b_Total != value)
                {
                    _MVCND_b_Total = value;
                    OnPropertyChanged("MVCND_b_Total");
                }
            }
        }
        /// <summary>
        /// This is the dispersion returned by Get_k for the total crash type. The setter is public;
        /// the next Calc with a road type writes the table value back.
        /// </summary>
        [XmlIgnore]
        public double MVCND_k_Total
        {
            get
            {
                return _MVCND_k_Total.Round(3);
            }
            set
            {
                if (_MVCND_k_Total != value)
                {
                    _MVCND_k_Total = value;
                    OnPropertyChanged("MVCND_k_Total");
                }
            }
        }
        /// <summary>
        /// This is the initial all-severity count, e^a * AADT^b * L, rounded to three places. Both
        /// the FI and PDO adjusted counts are shares of this value.
        /// </summary>
        [XmlIgnore]
        public double MVCND_IniNbrmv_Total
        {
            get
            {
                return _MVCND_IniNbrmv_Total.Round(3);
            }
            private set
            {
                if (_MVCND_IniNbrmv_Total != value)
                {
                    _MVCND_IniNbrmv_Total = value;
                    OnPropertyChanged("MVCND_IniNbrmv_Total");
                }
            }
        }
        /// <summary>
        /// This is the share for all severities, 1 once a road type has been set.
        /// </summary>
        [XmlIgnore]
        public double MVCND_TotalCrashes_Total
        {
            get
            {
                return _MVCND_TotalCrashes_Total.Round(3);
            }
            private set
            {
                if (_MVCND_TotalCrashes_Total != value)
                {
                    _MVCND_TotalCrashes_Total = value;
                    OnPropertyChanged("MVCND_TotalCrashes_Total");
                }
            }
        }
        /// <summary>
        /// This is the initial total times a share of 1, so it equals the initial total.
        /// </summary>
        [XmlIgnore]
        public double MVCND_AdjNbrmv_Total
        {
            get
            {
                return _MVCND_AdjNbrmv_Total.Round(3);
            }
            private set
            {
                if (_MVCND_AdjNbrmv_Total != value)
                {
                    _MVCND_AdjNbrmv_Total = value;
                    OnPropertyChanged("MVCND_AdjNbrmv_Total");
                }
            }
        }
        /// <summary>
        /// This is the final all-severity non-driveway count, part of Nbr and of the
        /// predicted-crash tuples. The setter is public; Calc overwrites it whenever its inputs are
        /// present.
        /// </summary>
        [XmlIgnore]
        public double MVCND_Nbrmv_Total
        {
            get
            {
                return _MVCND_Nbrmv_Total.Round(3);
            }
            set
            {
                if (_MVCND_Nbrmv_Total != value)
                {
                    _MVCND_Nbrmv_Total = value;
                    OnPropertyChanged("MVCND_Nbrmv_Total");
                }
            }
        }
        /// <summary>
        /// This is the FI intercept from MVNC_SPF_FITable; for 2U it is -16.22.
        /// </summary>
        [XmlIgnore]
        public double MVCND_a_FI
        {
            get
            {
                return _MVCND_a_FI.Round(3);
            }
            private set
            {
                if (_MVCND_a_FI != value)
                {
                    _MVCND_a_FI = value;
                    OnPropertyChanged("MVCND_a_FI");
                }
            }
        }
        /// <summary>
        /// This is the FI exponent on AADT; for 2U it is 1.66, slightly below the total model's
        /// 1.68.
        /// </summary>
        [XmlIgnore]
        public double MVCND_b_FI
        {
            get
            {
                return _MVCND_b_FI.Round(3);
            }
            private set
            {
                if (_MVCND_b_FI != value)
                {
                    _MVCND_b_FI = value;
                    OnPropertyChanged("MVCND_b_FI");
                }
            }
        }
        /// <summary>
        /// This is the FI dispersion, returned by Get_k for FI in the first tuple slot.
        /// </summary>
        [XmlIgnore]
        public double MVCND_k_FI
        {
            get
            {
                return _MVCND_k_FI.Round(3);
            }
            private set
            {
                if (_MVCND_k_FI != value)
                {
                    _MVCND_k_FI = value;
                    OnPropertyChanged("MVCND_k_FI");
                }
            }
        }
        /// <summary>
        /// This is the initial FI count from the FI model, used only in the FI share. For 2U with
        /// AADT 10000 and L 1 it is about .394.
        /// </summary>
        [XmlIgnore]
        public double MVCND_IniNbrmv_FI
        {
            get
            {
                return _MVCND_IniNbrmv_FI.Round(3);
            }
            private set
            {
                if (_MVCND_IniNbrmv_FI != value)
                {
                    _MVCND_IniNbrmv_FI = value;
                    OnPropertyChanged("MVCND_IniNbrmv_FI");
                }
            }
        }
        /// <summary>
        /// This is the FI share of the initial total. It lies between 0 and 1 when both initial
        /// counts are positive; for example, .394 and .947 give .294.
        /// </summary>
        [XmlIgnore]
        public double MVCND_TotalCrashes_FI
        {
            get
            {
                return _MVCND_TotalCrashes_FI.Round(3);
            }
            private set
            {
                if (_MVCND_TotalCrashes_FI != value)
                {
                    _MVCND_TotalCrashes_FI = value;
                    OnPropertyChanged("MVCND_TotalCrashes_FI");
                }
            }
        }
        /// <summary>
        /// This is the initial total times the FI share; for example, 1.288 * .294 = .379.
        /// </summary>
        [XmlIgnore]
        public double MVCND_AdjNbrmv_FI
        {
            get
            {
                return _MVCND_AdjNbrmv_FI.Round(3);
            }
            private set
            {
                if (_MVCND_AdjNbrmv_FI != value)
                {
                    _MVCND_AdjNbrmv_FI = value;
                    OnPropertyChanged("MVCND_AdjNbrmv_FI");
                }
            }
        }
        /// <summary>
        /// This is the final FI non-driveway count, split by the six FI proportions. The setter is
        /// public, and Calc overwrites it when its inputs exist.
        /// </summary>
        [XmlIgnore]
        public double MVCND_Nbrmv_FI
        {
            get
            {
                return _MVCND_Nbrmv_FI.Round(3);
            }
            set
            {
                if (_MVCND_Nbrmv_FI != value)
                {
                    _MVCND_Nbrmv_FI = value;
                    OnPropertyChanged("MVCND_Nbrmv_FI");
                }
            }
        }
        /// <summary>
        /// This is the PDO intercept from MVNC_SPF_PDOTable; for 2U it is -15.62.
        /// </summary>
        [XmlIgnore]
        public double MVCND_a_PDO
        {
            get
            {
                return _MVCND_a_PDO.Round(3);
            }
            private set
            {
                if (_MVCND_a_PDO != value)
                {
                    _MVCND_a_PDO = value;
                    OnPropertyChanged("MVCND_a_PDO");
                }
            }
        }
        /// <summary>
        /// This is the PDO exponent on AADT; for 2U it is 1.69.
        /// </summary>
        [XmlIgnore]
        public double MVCND_b_PDO
        {
            get
            {
                return _MVCND_b_PDO.Round(3);
            }
            private set
            {
                if (_MVCND_b_PDO != value)
                {
                    _MVCND_b_PDO = value;
                    OnPropertyChanged("MVCND_b_PDO");
                }
            }
        }
        /// <summary>
        /// This is the PDO dispersion, returned by Get_k for PDO in the first tuple slot.
        /// </summary>
        [XmlIgnore]
        public double MVCND_k_PDO
        {
            get
            {
                return _MVCND_k_PDO.Round(3);
            }
            private set
            {
                if (_MVCND_k_PDO != value)
                {
                    _MVCND_k_PDO = value;
                    OnPropertyChanged("MVCND_k_PDO");
                }
            }
        }
        /// <summary>
        /// This is the initial PDO count, about .947 for 2U with AADT 10000 and L 1. It appears
        /// only in the denominator of the FI share.
        /// </summary>
        [XmlIgnore]
        public double MVCND_IniNbrmv_PDO
        {
            get
            {
                return _MVCND_IniNbrmv_PDO.Round(3);
            }
            private set
            {
                if (_MVCND_IniNbrmv_PDO != value)
                {
                    _MVCND_IniNbrmv_PDO = value;
                    OnPropertyChanged("MVCND_IniNbrmv_PDO");
                }
            }
        }
        /// <summary>
        /// This is 1 minus the FI share; for example, .706 when the FI share is .294.
        /// </summary>
        [XmlIgnore]
        public double MVCND_TotalCrashes_PDO
        {
            get
            {
                return _MVCND_TotalCrashes_PDO.Round(3);
            }
            private set
            {
                if (_MVCND_TotalCrashes_PDO != value)
                {
                    _MVCND_TotalCrashes_PDO = value;
                    OnPropertyChanged("MVCND_TotalCrashes_PDO");
                }
            }
        }
        /// <summary>
        /// This is the initial total times the PDO share; for example, 1.288 * .706 = .909, and
        /// .379 + .909 gives back 1.288.
        /// </summary>
        [XmlIgnore]
        public double MVCND_AdjNbrmv_PDO
        {
            get
            {
                return _MVCND_AdjNbrmv_PDO.Round(3);
            }
            private set
            {
                if (_MVCND_AdjNbrmv_PDO != value)
                {
                    _MVCND_AdjNbrmv_PDO = value;
                    OnPropertyChanged("MVCND_AdjNbrmv_PDO");
                }
            }
        }
        /// <summary>
        /// This is the final PDO non-driveway count, split by the six PDO proportions. The setter
        /// is public.
        /// </summary>
        [XmlIgnore]
        public double MVCND_Nbrmv_PDO
        {
            get
            {
                return _MVCND_Nbrmv_PDO.Round(3);
            }
            set
            {
                if (_MVCND_Nbrmv_PDO != value)
                {
                    _MVCND_Nbrmv_PDO = value;
                    OnPropertyChanged("MVCND_Nbrmv_PDO");
                }
            }
        }
        /// <summary>
        /// This is the FI proportion for RE, from MVNC_FITable; for 2U it is .730.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionFI_RE
        {
            get
            {
                return _PropCollisionFI_RE.Round(3);
            }
            private set
            {
                if (_PropCollisionFI_RE != value)
                {
                    _PropCollisionFI_RE = value;
                    OnPropertyChanged("PropCollisionFI_RE");
                }
            }
        }
        /// <summary>
        /// This is the RE part of the final FI count; for 2U with an FI count of .424, .730 * .424
        /// = .310.
        /// </summary>
        [XmlIgnore]
        public double NbrmvFI_RE
        {
            get
            {
                return _NbrmvFI_RE.Round(3);
            }
            private set
            {
                if (_NbrmvFI_RE != value)
                {
                    _NbrmvFI_RE = value;
                    OnPropertyChanged("NbrmvFI_RE");
                }
            }
        }
        /// <summary>
        /// This is the PDO proportion for RE, from MVNC_PDOTable; for 2U it is .778.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionPDO_RE
        {
            get
            {
                return _PropCollisionPDO_RE.Round(3);
            }
            private set
            {
                if (_PropCollisionPDO_RE != value)
                {
                    _PropCollisionPDO_RE = value;
                    OnPropertyChanged("PropCollisionPDO_RE");
                }
            }
        }
        /// <summary>
        /// This is the RE part of the final PDO count; with a PDO count of 1.018, .778 * 1.018 =
        /// .792.
        /// </summary>
        [XmlIgnore]
        public double NbrmvPDO_RE
        {
            get
            {
                return _NbrmvPDO_RE.Round(3);
            }
            private set
            {
                if (_NbrmvPDO_RE != value)
                {
                    _NbrmvPDO_RE = value;
                    OnPropertyChanged("NbrmvPDO_RE");
                }
            }
        }
        /// <summary>
        /// This is the RE FI count plus the RE PDO count, for example .310 + .792 = 1.102, and it
        /// is added into MVC_Subtotal_Total.
        /// </summary>
        [XmlIgnore]
        public double NbrmvTotal_RE
        {
            get
            {
                return _NbrmvTotal_RE.Round(3);
            }
            private set
            {
                if (_NbrmvTotal_RE != value)
                {
                    _NbrmvTotal_RE = value;
                    OnPropertyChanged("NbrmvTotal_RE");
                }
            }
        }
        /// <summary>
        /// This is the FI proportion for HO; for 4U it is .077.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionFI_HO
        {
            get
            {
                return _PropCollisionFI_HO.Round(3);
            }
            private set
            {
                if (_PropCollisionFI_HO != value)
                {
                    _PropCollisionFI_HO = value;
                    OnPropertyChanged("PropCollisionFI_HO");
                }
            }
        }
        /// <summary>
        /// This is the HO part of the final FI count, added into MVC_Subtotal_FI.
        /// </summary>
        [XmlIgnore]
        public double NbrmvFI_HO
        {
            get
            {
                return _NbrmvFI_HO.Round(3);
            }
            private set
            {
                if (_NbrmvFI_HO != value)
                {
                    _NbrmvFI_HO = value;
                    OnPropertyChanged("NbrmvFI_HO");
                }
            }
        }
        /// <summary>
        /// This is the PDO proportion for HO, small for every road type, for example .004 for 2U.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionPDO_HO
        {
            get
            {
                return _PropCollisionPDO_HO.Round(3);
            }
            private set
            {
                if (_PropCollisionPDO_HO != value)
                {
                    _PropCollisionPDO_HO = value;
                    OnPropertyChanged("PropCollisionPDO_HO");
                }
            }
        }
        /// <summary>
        /// This is the HO part of the final PDO count, added into MVC_Subtotal_PDO.
        /// </summary>
        [XmlIgnore]
        public double NbrmvPDO_HO
        {
            get
            {
                return _NbrmvPDO_HO.Round(3);
            }
            private set
            {
                if (_NbrmvPDO_HO != value)
                {
                    _NbrmvPDO_HO = value;
                    OnPropertyChanged("NbrmvPDO_HO");
                }
            }
        }
        /// <summary>
        /// This is the HO FI count plus the HO PDO count.
        /// </summary>
        [XmlIgnore]
        public double NbrmvTotal_HO
        {
            get
            {
                return _NbrmvTotal_HO.Round(3);
            }
            private set
            {
                if (_NbrmvTotal_HO != value)
                {
                    _NbrmvTotal_HO = value;
                    OnPropertyChanged("NbrmvTotal_HO");
                }
            }
        }
        /// <summary>
        /// This is the FI proportion for A; for 4U it is .181.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionFI_A
        {
            get
            {
                return _PropCollisionFI_A.Round(3);
            }
            private set
            {
                if (_PropCollisionFI_A != value)
                {
                    _PropCollisionFI_A = value;
                    OnPropertyChanged("PropCollisionFI_A");
                }
            }
        }
        /// <summary>
        /// This is the A part of the final FI count.
        /// </summary>
        [XmlIgnore]
        public double NbrmvFI_A
        {
            get
            {
                return _NbrmvFI_A.Round(3);
            }
            private set
            {
                if (_NbrmvFI_A != value)
                {
                    _NbrmvFI_A = value;
                    OnPropertyChanged("NbrmvFI_A");
                }
            }
        }
        /// <summary>
        /// This is the PDO proportion for A; for 4U it is .130.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionPDO_A
        {
            get
            {
                return _PropCollisionPDO_A.Round(3);
            }
            private set
            {
                if (_PropCollisionPDO_A != value)
                {
                    _PropCollisionPDO_A = value;
                    OnPropertyChanged("PropCollisionPDO_A");
                }
            }
        }
        /// <summary>
        /// This is the A part of the final PDO count.
        /// </summary>
        [XmlIgnore]
        public double NbrmvPDO_A
        {
            get
            {
                return _NbrmvPDO_A.Round(3);
            }
            private set
            {
                if (_NbrmvPDO_A != value)
                {
                    _NbrmvPDO_A = value;
                    OnPropertyChanged("NbrmvPDO_A");
                }
            }
        }
        /// <summary>
        /// This is the A FI count plus the A PDO count, added into MVC_Subtotal_Total.
        /// </summary>
        [XmlIgnore]
        public double NbrmvTotal_A
        {
            get
            {
                return _NbrmvTotal_A.Round(3);
            }
            private set
            {
                if (_NbrmvTotal_A != value)
                {
                    _NbrmvTotal_A = value;
                    OnPropertyChanged("NbrmvTotal_A");
                }
            }
        }
        /// <summary>
        /// This is the FI proportion for SSD; for 3T it is .001.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionFI_SSD
        {
            get
            {
                return _PropCollisionFI_SSD.Round(3);
            }
            private set
            {
                if (_PropCollisionFI_SSD != value)
                {
                    _PropCollisionFI_SSD = value;
                    OnPropertyChanged("PropCollisionFI_SSD");
                }
            }
        }
        /// <summary>
        /// This is the SSD part of the final FI count.
        /// </summary>
        [XmlIgnore]
        public double NbrmvFI_SSD
        {
            get
            {
                return _NbrmvFI_SSD.Round(3);
            }
            private set
            {
                if (_NbrmvFI_SSD != value)
                {
                    _NbrmvFI_SSD = value;
                    OnPropertyChanged("NbrmvFI_SSD");
                }
            }
        }
        /// <summary>
        /// This is the PDO proportion for SSD; for 4U it is .249.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionPDO_SSD
        {
            get
            {
                return _PropCollisionPDO_SSD.Round(3);
            }
            private set
            {
                if (_PropCollisionPDO_SSD != value)
                {
                    _PropCollisionPDO_SSD = value;
                    OnPropertyChanged("PropCollisionPDO_SSD");
                }
            }
        }
        /// <summary>
        /// This is the SSD part of the final PDO count.
        /// </summary>
        [XmlIgnore]
        public double NbrmvPDO_SSD
        {
            get
            {
                return _NbrmvPDO_SSD.Round(3);
            }
            private set
            {
                if (_NbrmvPDO_SSD != value)
                {
                    _NbrmvPDO_SSD = value;
                    OnPropertyChanged("NbrmvPDO_SSD");
                }
            }
        }
        /// <summary>
        /// This is the SSD FI count plus the SSD PDO count.
        /// </summary>
        [XmlIgnore]
        public double NbrmvTotal_SSD
        {
            get
            {
                return _NbrmvTotal_SSD.Round(3);
            }
            private set
            {
                if (_NbrmvTotal_SSD != value)
                {
                    _NbrmvTotal_SSD = value;
                    OnPropertyChanged("NbrmvTotal_SSD");
                }
            }
        }
        /// <summary>
        /// This is the FI proportion for SOD; for 2U it is .073.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionFI_SOD
        {
            get
            {
                return _PropCollisionFI_SOD.Round(3);
            }
            private set
            {
                if (_PropCollisionFI_SOD != value)
                {
                    _PropCollisionFI_SOD = value;
                    OnPropertyChanged("PropCollisionFI_SOD");
                }
            }
        }
        /// <summary>
        /// This is the SOD part of the final FI count.
        /// </summary>
        [XmlIgnore]
        public double NbrmvFI_SOD
        {
            get
            {
                return _NbrmvFI_SOD.Round(3);
            }
            private set
            {
                if (_NbrmvFI_SOD != value)
                {
                    _NbrmvFI_SOD = value;
                    OnPropertyChanged("NbrmvFI_SOD");
                }
            }
        }
        /// <summary>
        /// This is the PDO proportion for SOD; for 4D it is .001.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionPDO_SOD
        {
            get
            {
                return _PropCollisionPDO_SOD.Round(3);
            }
            private set
            {
                if (_PropCollisionPDO_SOD != value)
                {
                    _PropCollisionPDO_SOD = value;
                    OnPropertyChanged("PropCollisionPDO_SOD");
                }
            }
        }
          /// <summary>
          /// This is the SOD part of the final PDO count.
          /// </summary>
          [XmlIgnore]
        public double NbrmvPDO_SOD
        {
            get
            {
                return _NbrmvPDO_SOD.Round(3);
            }
            private set
            {
                if (_NbrmvPDO_SOD != value)
                {
                    _NbrmvPDO_SOD = value;
                    OnPropertyChanged("NbrmvPDO_SOD");
                }
            }
        }
        /// <summary>
        /// This is the SOD FI count plus the SOD PDO count.
        /// </summary>
        [XmlIgnore]
        public double NbrmvTotal_SOD
        {
            get
            {
                return _NbrmvTotal_SOD.Round(3);
            }
            private set
            {
                if (_NbrmvTotal_SOD != value)
                {
                    _NbrmvTotal_SOD = value;
                    OnPropertyChanged("NbrmvTotal_SOD");
                }
            }
        }
        /// <summary>
        /// This is the FI proportion for O; for 4D it is .048.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionFI_O
        {
            get
            {
                return _PropCollisionFI_O.Round(3);
            }
            private set
            {
                if (_PropCollisionFI_O != value)
                {
                    _PropCollisionFI_O = value;
                    OnPropertyChanged("PropCollisionFI_O");
                }
            }
        }
        /// <summary>
        /// This is the O part of the final FI count, the last of the six FI terms in
        /// MVC_Subtotal_FI.
        /// </summary>
        [XmlIgnore]
        public double NbrmvFI_O
        {
            get
            {
                return _NbrmvFI_O.Round(3);
            }
            private set
            {
                if (_NbrmvFI_O != value)
                {
                    _NbrmvFI_O = value;
                    OnPropertyChanged("NbrmvFI_O");
                }
            }
        }
        /// <summary>
        /// This is the PDO proportion for O; for 4D it is .071.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionPDO_O
        {
            get
            {
                return _PropCollisionPDO_O.Round(3);
            }
            private set
            {
                if (_PropCollisionPDO_O != value)
                {
                    _PropCollisionPDO_O = value;
                    OnPropertyChanged("PropCollisionPDO_O");
                }
            }
        }
        /// <summary>
        /// This is the O part of the final PDO count.
        /// </summary>
        [XmlIgnore]
        public double NbrmvPDO_O
        {
            get
            {
                return _NbrmvPDO_O.Round(3);
            }
            private set
            {
                if (_NbrmvPDO_O != value)
                {
                    _NbrmvPDO_O = value;
                    OnPropertyChanged("NbrmvPDO_O");
                }
            }
        }
        /// <summary>
        /// This is the O FI count plus the O PDO count.
        /// </summary>
        [XmlIgnore]
        public double NbrmvTotal_O
        {
            get
            {
                return _NbrmvTotal_O.Round(3);
            }
            private set
            {
                if (_NbrmvTotal_O != value)
                {
                    _NbrmvTotal_O = value;
                    OnPropertyChanged("NbrmvTotal_O");
                }
            }
        }
        /// <summary>
        /// This is the single-vehicle intercept for all severities; for 2U it is -5.47.
        /// </summary>
        [XmlIgnore]
        public double SVC_a_Total
        {
            get
            {
                return _SVC_a_Total.Round(3);
            }
            private set
            {
                if (_SVC_a_Total != value)
                {
                    _SVC_a_Total = value;
                    OnPropertyChanged("SVC_a_Total");
                }
            }
        }
        /// <summary>
        /// This is the single-vehicle exponent on AADT for all severities; for 2U it is .56.
        /// </summary>
        [XmlIgnore]
        public double SVC_b_Total
        {
            get
            {
                return _SVC_b_Total.Round(3);
            }
            private set
            {
                if (_SVC_b_Total != value)
                {
                    _SVC_b_Total = value;
                    OnPropertyChanged("SVC_b_Total");
                }
            }
        }
        /// <summary>
        /// This is the single-vehicle dispersion, returned by Get_k for the total crash type in the
        /// second slot. The setter is public.
        /// </summary>
        [XmlIgnore]
        public double SVC_k_Total
        {
            get
            {
                return _SVC_k_Total.Round(3);
            }
            set
            {
                if (_SVC_k_Total != value)
                {
                    _SVC_k_Total = value;
                    OnPropertyChanged("SVC_k_Total");
                }
            }
        }
        /// <summary>
        /// This is the initial single-vehicle count. For 2U with AADT 10000 and L 1: .56 * 9.210 -
        /// 5.47 = -.312, and e^-.312 = .732.
        /// </summary>
        [XmlIgnore]
        public double SVC_IniNbrsv_Total
        {
            get
            {
                return _SVC_IniNbrsv_Total.Round(3);
            }
            private set
            {
                if (_SVC_IniNbrsv_Total != value)
                {
                    _SVC_IniNbrsv_Total = value;
                    OnPropertyChanged("SVC_IniNbrsv_Total");
                }
            }
        }
        /// <summary>
        /// This is the single-vehicle share for all severities, 1 whenever a road type is set.
        /// </summary>
        [XmlIgnore]
        public double SVC_TotalCrashes_Total
        {
            get
            {
                return _SVC_TotalCrashes_Total.Round(3);
            }
            private set
            {
                if (_SVC_TotalCrashes_Total != value)
                {
                    _SVC_TotalCrashes_Total = value;
                    OnPropertyChanged("SVC_TotalCrashes_Total");
                }
            }
        }
        /// <summary>
        /// This is the initial single-vehicle total times 1, so it equals that total.
        /// </summary>
        [XmlIgnore]
        public double SVC_AdjNbrsv_Total
        {
            get
            {
                return _SVC_AdjNbrsv_Total.Round(3);
            }
            private set
            {
                if (_SVC_AdjNbrsv_Total != value)
                {
                    _SVC_AdjNbrsv_Total = value;
                    OnPropertyChanged("SVC_AdjNbrsv_Total");
                }
            }
        }
        /// <summary>
        /// This is the final single-vehicle count, part of Nbr and of the predicted tuples. The
        /// setter is public.
        /// </summary>
        [XmlIgnore]
        public double SVC_Nbrsv_Total
        {
            get
            {
                return _SVC_Nbrsv_Total.Round(3);
            }
            set
            {
                if (_SVC_Nbrsv_Total != value)
                {
                    _SVC_Nbrsv_Total = value;
                    OnPropertyChanged("SVC_Nbrsv_Total");
                }
            }
        }
        /// <summary>
        /// This is the single-vehicle FI intercept; for 2U it is -3.96.
        /// </summary>
        [XmlIgnore]
        public double SVC_a_FI
        {
            get
            {
                return _SVC_a_FI.Round(3);
            }
            private set
            {
                if (_SVC_a_FI != value)
                {
                    _SVC_a_FI = value;
                    OnPropertyChanged("SVC_a_FI");
                }
            }
        }
        /// <summary>
        /// This is the single-vehicle FI exponent; for 2U it is .23.
        /// </summary>
        [XmlIgnore]
        public double SVC_b_FI
        {
            get
            {
                return _SVC_b_FI.Round(3);
            }
            private set
            {
                if (_SVC_b_FI != value)
                {
                    _SVC_b_FI = value;
                    OnPropertyChanged("SVC_b_FI");
                }
            }
        }
        /// <summary>
        /// This is the single-vehicle FI dispersion, returned by Get_k for FI.
        /// </summary>
        [XmlIgnore]
        public double SVC_k_FI
        {
            get
            {
                return _SVC_k_FI.Round(3);
            }
            private set
            {
                if (_SVC_k_FI != value)
                {
                    _SVC_k_FI = value;
                    OnPropertyChanged("SVC_k_FI");
                }
            }
        }
        /// <summary>
        /// This is the initial single-vehicle FI count, about .159 for 2U with AADT 10000 and L 1.
        /// It is used only in the FI share.
        /// </summary>
        [XmlIgnore]
        public double SVC_IniNbrsv_FI
        {
            get
            {
                return _SVC_IniNbrsv_FI.Round(3);
            }
            private set
            {
                if (_SVC_IniNbrsv_FI != value)
                {
                    _SVC_IniNbrsv_FI = value;
                    OnPropertyChanged("SVC_IniNbrsv_FI");
                }
            }
        }
        /// <summary>
        /// This is the single-vehicle FI share; for example, .159 / (.159 + .540) = .227.
        /// </summary>
        [XmlIgnore]
        public double SVC_TotalCrashes_FI
        {
            get
            {
                return _SVC_TotalCrashes_FI.Round(3);
            }
            private set
            {
                if (_SVC_TotalCrashes_FI != value)
                {
                    _SVC_TotalCrashes_FI = value;
                    OnPropertyChanged("SVC_TotalCrashes_FI");
                }
            }
        }
        /// <summary>
        /// This is the initial single-vehicle total times the FI share; for example, .732 * .227 =
        /// .166.
        /// </summary>
        [XmlIgnore]
        public double SVC_AdjNbrsv_FI
        {
            get
            {
                return _SVC_AdjNbrsv_FI.Round(3);
            }
            private set
            {
                if (_SVC_AdjNbrsv_FI != value)
                {
                    _SVC_AdjNbrsv_FI = value;
                    OnPropertyChanged("SVC_AdjNbrsv_FI");
                }
            }
        }
        /// <summary>
        /// This is the final single-vehicle FI count, split by the four FI proportions. The setter
        /// is public.
        /// </summary>
        [XmlIgnore]
        public double SVC_Nbrsv_FI
        {
            get
            {
                return _SVC_Nbrsv_FI.Round(3);
            }
            set
            {
                if (_SVC_Nbrsv_FI != value)
                {
                    _SVC_Nbrsv_FI = value;
                    OnPropertyChanged("SVC_Nbrsv_FI");
                }
            }
        }
        /// <summary>
        /// This is the single-vehicle PDO intercept; for 2U it is -6.51.
        /// </summary>
        [XmlIgnore]
        public double SVC_a_PDO
        {
            get
            {
                return _SVC_a_PDO.Round(3);
            }
            private set
            {
                if (_SVC_a_PDO != value)
                {
                    _SVC_a_PDO = value;
                    OnPropertyChanged("SVC_a_PDO");
                }
            }
        }
        /// <summary>
        /// This is the single-vehicle PDO exponent; for 2U it is .64.
        /// </summary>
        [XmlIgnore]
        public double SVC_b_PDO
        {
            get
            {
                return _SVC_b_PDO.Round(3);
            }
            private set
            {
                if (_SVC_b_PDO != value)
                {
                    _SVC_b_PDO = value;
                    OnPropertyChanged("SVC_b_PDO");
                }
            }
        }
        /// <summary>
        /// This is the single-vehicle PDO dispersion, returned by Get_k for PDO.
        /// </summary>
        [XmlIgnore]
        public double SVC_k_PDO
        {
            get
            {
                return _SVC_k_PDO.Round(3);
            }
            private set
            {
                if (_SVC_k_PDO != value)
                {
                    _SVC_k_PDO = value;
                    OnPropertyChanged("SVC_k_PDO");
                }
            }
        }
        /// <summary>
        /// This is the initial single-vehicle PDO count, about .540 for 2U with AADT 10000 and L 1.
        /// </summary>
        [XmlIgnore]
        public double SVC_IniNbrsv_PDO
        {
            get
            {
                return _SVC_IniNbrsv_PDO.Round(3);
            }
            private set
            {
                if (_SVC_IniNbrsv_PDO != value)
                {
                    _SVC_IniNbrsv_PDO = value;
                    OnPropertyChanged("SVC_IniNbrsv_PDO");
                }
            }
        }
        /// <summary>
        /// This is 1 minus the single-vehicle FI share, for example .773.
        /// </summary>
        [XmlIgnore]
        public double SVC_TotalCrashes_PDO
        {
            get
            {
                return _SVC_TotalCrashes_PDO.Round(3);
            }
            private set
            {
                if (_SVC_TotalCrashes_PDO != value)
                {
                    _SVC_TotalCrashes_PDO = value;
                    OnPropertyChanged("SVC_TotalCrashes_PDO");
                }
            }
        }
        /// <summary>
        /// This is the initial single-vehicle total times the PDO share; for example, .732 * .773 =
        /// .566.
        /// </summary>
        [XmlIgnore]
        public double SVC_AdjNbrsv_PDO
        {
            get
            {
                return _SVC_AdjNbrsv_PDO.Round(3);
            }
            private set
            {
                if (_SVC_AdjNbrsv_PDO != value)
                {
                    _SVC_AdjNbrsv_PDO = value;
                    OnPropertyChanged("SVC_AdjNbrsv_PDO");
                }
            }
        }
        /// <summary>
        /// This is the final single-vehicle PDO count, split by the four PDO proportions. The
        /// setter is public.
        /// </summary>
        [XmlIgnore]
        public double SVC_Nbrsv_PDO
        {
            get
            {
                return _SVC_Nbrsv_PDO.Round(3);
            }
            set
            {
                if (_SVC_Nbrsv_PDO != value)
                {
                    _SVC_Nbrsv_PDO = value;
                    OnPropertyChanged("SVC_Nbrsv_PDO");
                }
            }
        }
        /// <summary>
        /// This is the FI proportion for An, from SVC_FITable; for 2U it is .026.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionFI_An
        {
            get
            {
                return _PropCollisionFI_An.Round(3);
            }
            private set
            {
                if (_PropCollisionFI_An != value)
                {
                    _PropCollisionFI_An = value;
                    OnPropertyChanged("PropCollisionFI_An");
                }
            }
        }
        /// <summary>
        /// This is the An part of the final single-vehicle FI count.
        /// </summary>
        [XmlIgnore]
        public double NbrsvFI_An
        {
            get
            {
                return _NbrsvFI_An.Round(3);
            }
            private set
            {
                if (_NbrsvFI_An != value)
                {
                    _NbrsvFI_An = value;
                    OnPropertyChanged("NbrsvFI_An");
                }
            }
        }
        /// <summary>
        /// This is the PDO proportion for An; for 2U it is .066.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionPDO_An
        {
            get
            {
                return _PropCollisionPDO_An.Round(3);
            }
            private set
            {
                if (_PropCollisionPDO_An != value)
                {
                    _PropCollisionPDO_An = value;
                    OnPropertyChanged("PropCollisionPDO_An");
                }
            }
        }
        /// <summary>
        /// This is the An part of the final single-vehicle PDO count.
        /// </summary>
        [XmlIgnore]
        public double NbrsvPDO_An
        {
            get
            {
                return _NbrsvPDO_An.Round(3);
            }
            private set
            {
                if (_NbrsvPDO_An != value)
                {
                    _NbrsvPDO_An = value;
                    OnPropertyChanged("NbrsvPDO_An");
                }
            }
        }
        /// <summary>
        /// This is the An FI count plus the An PDO count.
        /// </summary>
        [XmlIgnore]
        public double NbrsvTotal_An
        {
            get
            {
                return _NbrsvTotal_An.Round(3);
            }
            private set
            {
                if (_NbrsvTotal_An != value)
                {
                    _NbrsvTotal_An = value;
                    OnPropertyChanged("NbrsvTotal_An");
                }
            }
        }

        /// <summary>
        /// This is the FI proportion for FO; for 2U it is .723.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionFI_FO
        {
            get
            {
                return _PropCollisionFI_FO.Round(3);
            }
            private set
            {
                if (_PropCollisionFI_FO != value)
                {
                    _PropCollisionFI_FO = value;
                    OnPropertyChanged("PropCollisionFI_FO");
                }
            }
        }
        /// <summary>
        /// This is the FO part of the final single-vehicle FI count.
        /// </summary>
        [XmlIgnore]
        public double NbrsvFI_FO
        {
            get
            {
                return _NbrsvFI_FO.Round(3);
            }
            private set
            {
                if (_NbrsvFI_FO != value)
                {
                    _NbrsvFI_FO = value;
                    OnPropertyChanged("NbrsvFI_FO");
                }
            }
        }
        /// <summary>
        /// This is the PDO proportion for FO; for 3T it is .963.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionPDO_FO
        {
            get
            {
                return _PropCollisionPDO_FO.Round(3);
            }
            private set
            {
                if (_PropCollisionPDO_FO != value)
                {
                    _PropCollisionPDO_FO = value;
                    OnPropertyChanged("PropCollisionPDO_FO");
                }
            }
        }
        /// <summary>
        /// This is the FO part of the final single-vehicle PDO count.
        /// </summary>
        [XmlIgnore]
        public double NbrsvPDO_FO
        {
            get
            {
                return _NbrsvPDO_FO.Round(3);
            }
            private set
            {
                if (_NbrsvPDO_FO != value)
                {
                    _NbrsvPDO_FO = value;
                    OnPropertyChanged("NbrsvPDO_FO");
                }
            }
        }
        /// <summary>
        /// This is the FO FI count plus the FO PDO count.
        /// </summary>
        [XmlIgnore]
        public double NbrsvTotal_FO
        {
            get
            {
                return _NbrsvTotal_FO.Round(3);
            }
            private set
            {
                if (_NbrsvTotal_FO != value)
                {
                    _NbrsvTotal_FO = value;
                    OnPropertyChanged("NbrsvTotal_FO");
                }
            }
        }
        /// <summary>
        /// This is the FI proportion for OO; for 4D it is .028.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionFI_OO
        {
            get
            {
                return _PropCollisionFI_OO.Round(3);
            }
            private set
            {
                if (_PropCollisionFI_OO != value)
                {
                    _PropCollisionFI_OO = value;
                    OnPropertyChanged("PropCollisionFI_OO");
                }
            }
        }
        /// <summary>
        /// This is the OO part of the final single-vehicle FI count.
        /// </summary>
        [XmlIgnore]
        public double NbrsvFI_OO
        {
            get
            {
                return _NbrsvFI_OO.Round(3);
            }
            private set
            {
                if (_NbrsvFI_OO != value)
                {
                    _NbrsvFI_OO = value;
                    OnPropertyChanged("NbrsvFI_OO");
                }
            }
        }
        /// <summary>
        /// This is the PDO proportion for OO; for 5T it is .061.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionPDO_OO
        {
            get
            {
                return _PropCollisionPDO_OO.Round(3);
            }
            private set
            {
                if (_PropCollisionPDO_OO != value)
                {
                    _PropCollisionPDO_OO = value;
                    OnPropertyChanged("PropCollisionPDO_OO");
                }
            }
        }
        /// <summary>
        /// This is the OO part of the final single-vehicle PDO count.
        /// </summary>
        [XmlIgnore]
        public double NbrsvPDO_OO
        {
            get
            {
                return _NbrsvPDO_OO.Round(3);
            }
            private set
            {
                if (_NbrsvPDO_OO != value)
                {
                    _NbrsvPDO_OO = value;
                    OnPropertyChanged("NbrsvPDO_OO");
                }
            }
        }
        /// <summary>
        /// This is the OO FI count plus the OO PDO count.
        /// </summary>
        [XmlIgnore]
        public double NbrsvTotal_OO
        {
            get
            {
                return _NbrsvTotal_OO.Round(3);
            }
            private set
            {
                if (_NbrsvTotal_OO != value)
                {
                    _NbrsvTotal_OO = value;
                    OnPropertyChanged("NbrsvTotal_OO");
                }
            }
        }
        /// <summary>
        /// This is the FI proportion for OSVC; for 5T it is .581.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionFI_OSVC
        {
            get
            {
                return _PropCollisionFI_OSVC.Round(3);
            }
            private set
            {
                if (_PropCollisionFI_OSVC != value)
                {
                    _PropCollisionFI_OSVC = value;
                    OnPropertyChanged("PropCollisionFI_OSVC");
                }
            }
        }
        /// <summary>
        /// This is the OSVC part of the final single-vehicle FI count.
        /// </summary>
        [XmlIgnore]
        public double NbrsvFI_OSVC
        {
            get
            {
                return _NbrsvFI_OSVC.Round(3);
            }
            private set
            {
                if (_NbrsvFI_OSVC != value)
                {
                    _NbrsvFI_OSVC = value;
                    OnPropertyChanged("NbrsvFI_OSVC");
                }
            }
        }
        /// <summary>
        /// This is the PDO proportion for OSVC; for 2U it is .162.
        /// </summary>
        [XmlIgnore]
        public double PropCollisionPDO_OSVC
        {
            get
            {
                return _PropCollisionPDO_OSVC.Round(3);
            }
            private set
            {
                if (_PropCollisionPDO_OSVC != value)
                {
                    _PropCollisionPDO_OSVC = value;
                    OnPropertyChanged("PropCollisionPDO_OSVC");
                }
            }
        }
        /// <summary>
        /// This is the OSVC part of the final single-vehicle PDO count.
        /// </summary>
        [XmlIgnore]
        public double NbrsvPDO_OSVC
        {
            get
            {
                return _NbrsvPDO_OSVC.Round(3);
            }
            private set
            {
                if (_NbrsvPDO_OSVC != value)
                {
                    _NbrsvPDO_OSVC = value;
                    OnPropertyChanged("NbrsvPDO_OSVC");
                }
            }
        }
        /// <summary>
        /// This is the OSVC FI count plus the OSVC PDO count, the last term before the pedestrian
        /// and bicycle counts in SVC_Subtotal_Total.
        /// </summary>
        [XmlIgnore]
        public double NbrsvTotal_OSVC
        {
            get
            {
                return _NbrsvTotal_OSVC.Round(3);
            }
            private set
            {
                if (_NbrsvTotal_OSVC != value)
                {
                    _NbrsvTotal_OSVC = value;
                    OnPropertyChanged("NbrsvTotal_OSVC");
                }
            }
        }
        /// <summary>
        /// This is the rate per MajCom driveway at AADT 15000; for 2U it is .158.
        /// </summary>
        [XmlIgnore]
        public double MVCD_Nj_MajCom
        {
            get
            {
                return _MVCD_Nj_MajCom.Round(3);
            }
            private set
            {
                if (_MVCD_Nj_MajCom != value)
                {
                    _MVCD_Nj_MajCom = value;
                    OnPropertyChanged("MVCD_Nj_MajCom");
                }
            }
        }
        /// <summary>
        /// This is the AADT exponent for MajCom, taken from MVC_tTable like every other kind.
        /// </summary>
        [XmlIgnore]
        public double MVCD_t_MajCom
        {
            get
            {
                return _MVCD_t_MajCom.Round(3);
            }
            private set
            {
                if (_MVCD_t_MajCom != value)
                {
                    _MVCD_t_MajCom = value;
                    OnPropertyChanged("MVCD_t_MajCom");
                }
            }
        }
        /// <summary>
        /// This is the MajCom driveway count; for example, 3 driveways on 2U at AADT 30000 give
        /// .948. It is 0 when MajComDr has no value.
        /// </summary>
        [XmlIgnore]
        public double MVCD_Nbrdwy_MajCom
        {
            get
            {
                return _MVCD_Nbrdwy_MajCom.Round(3);
            }
            private set
            {
                if (_MVCD_Nbrdwy_MajCom != value)
                {
                    _MVCD_Nbrdwy_MajCom = value;
                    OnPropertyChanged("MVCD_Nbrdwy_MajCom");
                }
            }
        }
        /// <summary>
        /// This is the rate per MinCom driveway; for 4U it is .058.
        /// </summary>
        [XmlIgnore]
        public double MVCD_Nj_MinCom
        {
            get
            {
                return _MVCD_Nj_MinCom.Round(3);
            }
            private set
            {
                if (_MVCD_Nj_MinCom != value)
                {
                    _MVCD_Nj_MinCom = value;
                    OnPropertyChanged("MVCD_Nj_MinCom");
                }
            }
        }
        /// <summary>
        /// This is the AADT exponent for MinCom; for 4U it is 1.172.
        /// </summary>
        [XmlIgnore]
        public double MVCD_t_MinCom
        {
            get
            {
                return _MVCD_t_MinCom.Round(3);
            }
            private set
            {
                if (_MVCD_t_MinCom != value)
                {
                    _MVCD_t_MinCom = value;
                    OnPropertyChanged("MVCD_t_MinCom");
                }
            }
        }
        /// <summary>
        /// This is the MinCom driveway count; for example, 2 driveways on 4U at AADT 20000 give
        /// .163.
        /// </summary>
        [XmlIgnore]
        public double MVCD_Nbrdwy_MinCom
        {
            get
            {
                return _MVCD_Nbrdwy_MinCom.Round(3);
            }
            private set
            {
                if (_MVCD_Nbrdwy_MinCom != value)
                {
                    _MVCD_Nbrdwy_MinCom = value;
                    OnPropertyChanged("MVCD_Nbrdwy_MinCom");
                }
            }
        }
        /// <summary>
        /// This is the rate per MajInd driveway; for 2U it is .172, the largest rate of the 2U
        /// kinds.
        /// </summary>
        [XmlIgnore]
        public double MVCD_Nj_MajInd
        {
            get
            {
                return _MVCD_Nj_MajInd.Round(3);
            }
            private set
            {
                if (_MVCD_Nj_MajInd != value)
                {
                    _MVCD_Nj_MajInd = value;
                    OnPropertyChanged("MVCD_Nj_MajInd");
                }
            }
        }
        /// <summary>
        /// This is the AADT exponent for MajInd.
        /// </summary>
        [XmlIgnore]
        public double MVCD_t_MajInd
        {
            get
            {
                return _MVCD_t_MajInd.Round(3);
            }
            private set
            {
                if (_MVCD_t_MajInd != value)
                {
                    _MVCD_t_MajInd = value;
                    OnPropertyChanged("MVCD_t_MajInd");
                }
            }
        }
        /// <summary>
        /// This is the MajInd driveway count, or 0 when MajIndDr has no value.
        /// </summary>
        [XmlIgnore]
        public double MVCD_Nbrdwy_MajInd
        {
            get
            {
                return _MVCD_Nbrdwy_MajInd.Round(3);
            }
            private set
            {
                if (_MVCD_Nbrdwy_MajInd != value)
                {
                    _MVCD_Nbrdwy_MajInd = value;
                    OnPropertyChanged("MVCD_Nbrdwy_MajInd");
                }
            }
        }
        /// <summary>
        /// This is the rate per MinInd driveway; for 4D it is .005.
        /// </summary>
        [XmlIgnore]
        public double MVCD_Nj_MinInd
        {
            get
            {
                return _MVCD_Nj_MinInd.Round(3);
            }
            private set
            {
                if (_MVCD_Nj_MinInd != value)
                {
                    _MVCD_Nj_MinInd = value;
                    OnPropertyChanged("MVCD_Nj_MinInd");
                }
            }
        }
        /// <summary>
        /// This is the AADT exponent for MinInd.
        /// </summary>
        [XmlIgnore]
        public double MVCD_t_MinInd
        {
            get
            {
                return _MVCD_t_MinInd.Round(3);
            }
            private set
            {
                if (_MVCD_t_MinInd != value)
                {
                    _MVCD_t_MinInd = value;
                    OnPropertyChanged("MVCD_t_MinInd");
                }
            }
        }
        /// <summary>
        /// This is the MinInd driveway count, or 0 when MinIndDr has no value.
        /// </summary>
        [XmlIgnore]
        public double MVCD_Nbrdwy_MinInd
        {
            get
            {
                return _MVCD_Nbrdwy_MinInd.Round(3);
            }
            private set
            {
                if (_MVCD_Nbrdwy_MinInd != value)
                {
                    _MVCD_Nbrdwy_MinInd = value;
                    OnPropertyChanged("MVCD_Nbrdwy_MinInd");
                }
            }
        }
        /// <summary>
        /// This is the rate per MajRes driveway; for 5T it is .087.
        /// </summary>
        [XmlIgnore]
        public double MVCD_Nj_MajRes
        {
            get
            {
                return _MVCD_Nj_MajRes.Round(3);
            }
            private set
            {
                if (_MVCD_Nj_MajRes != value)
                {
                    _MVCD_Nj_MajRes = value;
                    OnPropertyChanged("MVCD_Nj_MajRes");
                }
            }
        }
        /// <summary>
        /// This is the AADT exponent for MajRes.
        /// </summary>
        [XmlIgnore]
        public double MVCD_t_MajRes
        {
            get
            {
                return _MVCD_t_MajRes.Round(3);
            }
            private set
            {
                if (_MVCD_t_MajRes != value)
                {
                    _MVCD_t_MajRes = value;
                    OnPropertyChanged("MVCD_t_MajRes");
                }
            }
        }
        /// <summary>
        /// This is the MajRes driveway count, or 0 when MajResDr has no value.
        /// </summary>
        [XmlIgnore]
        public double MVCD_Nbrdwy_MajRes
        {
            get
            {
                return _MVCD_Nbrdwy_MajRes.Round(3);
            }
            private set
            {
                if (_MVCD_Nbrdwy_MajRes != value)
                {
                    _MVCD_Nbrdwy_MajRes = value;
                    OnPropertyChanged("MVCD_Nbrdwy_MajRes");
                }
            }
        }
        /// <summary>
        /// This is the rate per MinRes driveway; for 4D it is .003.
        /// </summary>
        [XmlIgnore]
        public double MVCD_Nj_MinRes
        {
            get
            {
                return _MVCD_Nj_MinRes.Round(3);
            }
            private set
            {
                if (_MVCD_Nj_MinRes != value)
                {
                    _MVCD_Nj_MinRes = value;
                    OnPropertyChanged("MVCD_Nj_MinRes");
                }
            }
        }
        /// <summary>
        /// This is the AADT exponent for MinRes.
        /// </summary>
        [XmlIgnore]
        public double MVCD_t_MinRes
        {
            get
            {
                return _MVCD_t_MinRes.Round(3);
            }
            private set
            {
                if (_MVCD_t_MinRes != value)
                {
                    _MVCD_t_MinRes = value;
                    OnPropertyChanged("MVCD_t_MinRes");
                }
            }
        }
        /// <summary>
        /// This is the MinRes driveway count, or 0 when MinResDr has no value.
        /// </summary>
        [XmlIgnore]
        public double MVCD_Nbrdwy_MinRes
        {
            get
            {
                return _MVCD_Nbrdwy_MinRes.Round(3);
            }
            private set
            {
                if (_MVCD_Nbrdwy_MinRes != value)
                {
                    _MVCD_Nbrdwy_MinRes = value;
                    OnPropertyChanged("MVCD_Nbrdwy_MinRes");
                }
            }
        }
        /// <summary>
        /// This is the rate per driveway of the other kind, stored under key O; for 2U it is .025.
        /// </summary>
        [XmlIgnore]
        public double MVCD_Nj_Other
        {
            get
            {
                return _MVCD_Nj_Other.Round(3);
            }
            private set
            {
                if (_MVCD_Nj_Other != value)
                {
                    _MVCD_Nj_Other = value;
                    OnPropertyChanged("MVCD_Nj_Other");
                }
            }
        }
        /// <summary>
        /// This is the AADT exponent for the other kind.
        /// </summary>
        [XmlIgnore]
        public double MVCD_t_Other
        {
            get
            {
                return _MVCD_t_Other.Round(3);
            }
            private set
            {
                if (_MVCD_t_Other != value)
                {
                    _MVCD_t_Other = value;
                    OnPropertyChanged("MVCD_t_Other");
                }
            }
        }
        /// <summary>
        /// This is the other-kind driveway count, or 0 when OtherDr has no value.
        /// </summary>
        [XmlIgnore]
        public double MVCD_Nbrdwy_Other
        {
            get
            {
                return _MVCD_Nbrdwy_Other.Round(3);
            }
            private set
            {
                if (_MVCD_Nbrdwy_Other != value)
                {
                    _MVCD_Nbrdwy_Other = value;
                    OnPropertyChanged("MVCD_Nbrdwy_Other");
                }
            }
        }
        /// <summary>
        /// This is the sum of the seven driveway counts before CMFcomb and Cr; with only the MajCom
        /// example it is .948.
        /// </summary>
        [XmlIgnore]
        public double MVCD_Nbrdwy_IniTotal
        {
            get
            {
                return _MVCD_Nbrdwy_IniTotal.Round(3);
            }
            private set
            {
                if (_MVCD_Nbrdwy_IniTotal != value)
                {
                    _MVCD_Nbrdwy_IniTotal = value;
                    OnPropertyChanged("MVCD_Nbrdwy_IniTotal");
                }
            }
        }
        /// <summary>
        /// This is the driveway dispersion from MVC_kTable. It is the only getter here that rounds
        /// to two places. The setter is public, and Get_k returns this value for every severity.
        /// </summary>
        [XmlIgnore]
        public double MVCD_k_Total
        {
            get
            {
                return _MVCD_k_Total.Round(2);
            }
            set
            {
                if (_MVCD_k_Total != value)
                {
                    _MVCD_k_Total = value;
                    OnPropertyChanged("MVCD_k_Total");
                }
            }
        }
        /// <summary>
        /// This is the driveway share for all severities, set to 1 on every Calc without checking
        /// the road type.
        /// </summary>
        [XmlIgnore]
        public double MVCD_TotalCrashes_Total
        {
            get
            {
                return _MVCD_TotalCrashes_Total.Round(3);
            }
            private set
            {
                if (_MVCD_TotalCrashes_Total != value)
                {
                    _MVCD_TotalCrashes_Total = value;
                    OnPropertyChanged("MVCD_TotalCrashes_Total");
                }
            }
        }
        /// <summary>
        /// This is the initial driveway sum times 1.
        /// </summary>
        [XmlIgnore]
        public double MVCD_AdjNbrdwy_Total
        {
            get
            {
                return _MVCD_AdjNbrdwy_Total.Round(3);
            }
            private set
            {
                if (_MVCD_AdjNbrdwy_Total != value)
                {
                    _MVCD_AdjNbrdwy_Total = value;
                    OnPropertyChanged("MVCD_AdjNbrdwy_Total");
                }
            }
        }
        /// <summary>
        /// This is the final driveway count for all severities, added into Nbr and
        /// MVC_Subtotal_Total. The setter is public.
        /// </summary>
        [XmlIgnore]
        public double MVCD_Nbrdwy_Total
        {
            get
            {
                return _MVCD_Nbrdwy_Total.Round(3);
            }
            set
            {
                if (_MVCD_Nbrdwy_Total != value)
                {
                    _MVCD_Nbrdwy_Total = value;
                    OnPropertyChanged("MVCD_Nbrdwy_Total");
                }
            }
        }
        /// <summary>
        /// This is the fixed FI share of driveway crashes; for 2U it is .323.
        /// </summary>
        [XmlIgnore]
        public double MVCD_TotalCrashes_FI
        {
            get
            {
                return _MVCD_TotalCrashes_FI.Round(3);
            }
            private set
            {
                if (_MVCD_TotalCrashes_FI != value)
                {
                    _MVCD_TotalCrashes_FI = value;
                    OnPropertyChanged("MVCD_TotalCrashes_FI");
                }
            }
        }
        /// <summary>
        /// This is the initial driveway sum times the FI share; for example, .948 * .323 = .306.
        /// </summary>
        [XmlIgnore]
        public double MVCD_AdjNbrdwy_FI
        {
            get
            {
                return _MVCD_AdjNbrdwy_FI.Round(3);
            }
            private set
            {
                if (_MVCD_AdjNbrdwy_FI != value)
                {
                    _MVCD_AdjNbrdwy_FI = value;
                    OnPropertyChanged("MVCD_AdjNbrdwy_FI");
                }
            }
        }
        /// <summary>
        /// This is the final driveway FI count, added into MVC_Subtotal_FI. The setter is public.
        /// </summary>
        [XmlIgnore]
        public double MVCD_Nbrdwy_FI
        {
            get
            {
                return _MVCD_Nbrdwy_FI.Round(3);
            }
            set
            {
                if (_MVCD_Nbrdwy_FI != value)
                {
                    _MVCD_Nbrdwy_FI = value;
                    OnPropertyChanged("MVCD_Nbrdwy_FI");
                }
            }
        }
        /// <summary>
        /// This is the fixed PDO share of driveway crashes; for 2U it is .677.
        /// </summary>
        [XmlIgnore]
        public double MVCD_TotalCrashes_PDO
        {
            get
            {
                return _MVCD_TotalCrashes_PDO.Round(3);
            }
            private set
            {
                if (_MVCD_TotalCrashes_PDO != value)
                {
                    _MVCD_TotalCrashes_PDO = value;
                    OnPropertyChanged("MVCD_TotalCrashes_PDO");
                }
            }
        }
        /// <summary>
        /// This is the initial driveway sum times the PDO share; for example, .948 * .677 = .642.
        /// </summary>
        [XmlIgnore]
        public double MVCD_AdjNbrdwy_PDO
        {
            get
            {
                return _MVCD_AdjNbrdwy_PDO.Round(3);
            }
            private set
            {
                if (_MVCD_AdjNbrdwy_PDO != value)
                {
                    _MVCD_AdjNbrdwy_PDO = value;
                    OnPropertyChanged("MVCD_AdjNbrdwy_PDO");
                }
            }
        }
        /// <summary>
        /// This is the final driveway PDO count, added into MVC_Subtotal_PDO. The setter is public.
        /// </summary>
        [XmlIgnore]
        public double MVCD_Nbrdwy_PDO
        {
            get
            {
                return _MVCD_Nbrdwy_PDO.Round(3);
            }
            set
            {
                if (_MVCD_Nbrdwy_PDO != value)
                {
                    _MVCD_Nbrdwy_PDO = value;
                    OnPropertyChanged("MVCD_Nbrdwy_PDO");
                }
            }
        }
        /// <summary>
        /// This is the sum of the three final all-severity counts, already scaled by CMFcomb and
        /// Cr.
        /// </summary>
        [XmlIgnore]
        public double Nbr
        {
            get
            {
                return _Nbr.Round(3);
            }
            private set
            {
                if (_Nbr != value)
                {
                    _Nbr = value;
                    OnPropertyChanged("Nbr");
                }
            }
        }
        /// <summary>
        /// This is the pedestrian factor by road type and speed; for 4D it is .067 at 30 or below
        /// and .019 above 30.
        /// </summary>
        [XmlIgnore]
        public double fpedr
        {
            get
            {
                return _fpedr.Round(3);
            }
            private set
            {
                if (_fpedr != value)
                {
                    _fpedr = value;
                    OnPropertyChanged("fpedr");
                }
            }
        }
        /// <summary>
        /// This is the pedestrian count, Nbr times fpedr, added into the FI and total
        /// single-vehicle subtotals. The setter is public.
        /// </summary>
        [XmlIgnore]
        public double Npedr
        {
            get
            {
                return _Npedr.Round(3);
            }
            set
            {
                if (_Npedr != value)
                {
                    _Npedr = value;
                    OnPropertyChanged("Npedr");
                }
            }
        }
        /// <summary>
        /// This is the bicycle factor by road type and speed; for 2U it is .018 at 30 or below and
        /// .004 above 30.
        /// </summary>
        [XmlIgnore]
        public double fbiker
        {
            get
            {
                return _fbiker.Round(3);
            }
            private set
            {
                if (_fbiker != value)
                {
                    _fbiker = value;
                    OnPropertyChanged("fbiker");
                }
            }
        }
        /// <summary>
        /// This is the bicycle count, Nbr times fbiker, added into the FI and total single-vehicle
        /// subtotals. The setter is public.
        /// </summary>
        [XmlIgnore]
        public double Nbiker
        {
            get
            {
                return _Nbiker.Round(3);
            }
            set
            {
                if (_Nbiker != value)
                {
                    _Nbiker = value;
                    OnPropertyChanged("Nbiker");
                }
            }
        }
        /// <summary>
        /// This is the six FI collision counts plus the driveway FI count.
        /// </summary>
        [XmlIgnore]
        public double MVC_Subtotal_FI
        {
            get
            {
                return _MVC_Subtotal_FI.Round(3);
            }
            private set
            {
                if (_MVC_Subtotal_FI != value)
                {
                    _MVC_Subtotal_FI = value;
                    OnPropertyChanged("MVC_Subtotal_FI");
                }
            }
        }
        /// <summary>
        /// This is the six PDO collision counts plus the driveway PDO count.
        /// </summary>
        [XmlIgnore]
        public double MVC_Subtotal_PDO
        {
            get
            {
                return _MVC_Subtotal_PDO.Round(3);
            }
            private set
            {
                if (_MVC_Subtotal_PDO != value)
                {
                    _MVC_Subtotal_PDO = value;
                    OnPropertyChanged("MVC_Subtotal_PDO");
                }
            }
        }
        /// <summary>
        /// This is the six per-type totals plus the driveway total.
        /// </summary>
        [XmlIgnore]
        public double MVC_Subtotal_Total
        {
            get
            {
                return _MVC_Subtotal_Total.Round(3);
            }
            private set
            {
                if (_MVC_Subtotal_Total != value)
                {
                    _MVC_Subtotal_Total = value;
                    OnPropertyChanged("MVC_Subtotal_Total");
                }
            }
        }
        /// <summary>
        /// This is the four single-vehicle FI counts plus the pedestrian and bicycle counts.
        /// </summary>
        [XmlIgnore]
        public double SVC_Subtotal_FI
        {
            get
            {
                return _SVC_Subtotal_FI.Round(3);
            }
            private set
            {
                if (_SVC_Subtotal_FI != value)
                {
                    _SVC_Subtotal_FI = value;
                    OnPropertyChanged("SVC_Subtotal_FI");
                }
            }
        }
        /// <summary>
        /// This is the four single-vehicle PDO counts, with no pedestrian or bicycle term.
        /// </summary>
        [XmlIgnore]
        public double SVC_Subtotal_PDO
        {
            get
            {
                return _SVC_Subtotal_PDO.Round(3);
            }
            private set
            {
                if (_SVC_Subtotal_PDO != value)
                {
                    _SVC_Subtotal_PDO = value;
                    OnPropertyChanged("SVC_Subtotal_PDO");
                }
            }
        }
        /// <summary>
        /// This is the four single-vehicle totals plus the pedestrian and bicycle counts.
        /// </summary>
        [XmlIgnore]
        public double SVC_Subtotal_Total
        {
            get
            {
                return _SVC_Subtotal_Total.Round(3);
            }
            private set
            {
                if (_SVC_Subtotal_Total != value)
                {
                    _SVC_Subtotal_Total = value;
                    OnPropertyChanged("SVC_Subtotal_Total");
                }
            }
        }
        /// <summary>
        /// This is the FI grand total returned first by GetPredictedCrashes() and divided by L for
        /// CrashRateFI.
        /// </summary>
        [XmlIgnore]
        public double Total_FI
        {
            get
            {
                return _Total_FI.Round(3);
            }
            private set
            {
                if (_Total_FI != value)
                {
                    _Total_FI = value;
                    OnPropertyChanged("Total_FI");
                }
            }
        }
        /// <summary>
        /// This is the PDO grand total returned second by GetPredictedCrashes().
        /// </summary>
        [XmlIgnore]
        public double Total_PDO
        {
            get
            {
                return _Total_PDO.Round(3);
            }
            private set
            {
                if (_Total_PDO != value)
                {
                    _Total_PDO = value;
                    OnPropertyChanged("Total_PDO");
                }
            }
        }
        /// <summary>
        /// This is the all-severity grand total returned third by GetPredictedCrashes().
        /// </summary>
        [XmlIgnore]
        public double Total_Total
        {
            get
            {
                return _Total_Total.Round(3);
            }
            private set
            {
                if (_Total_Total != value)
                {
                    _Total_Total = value;
                    OnPropertyChanged("Total_Total");
                }
            }
        }
        /// <summary>
        /// This is the FI total per unit length, shown to one place; a total of 3.2 over L .5 reads
        /// 6.4.
        /// </summary>
        [XmlIgnore]
        public double CrashRateFI
        {
            get
            {
                return _CrashRateFI.Round(1);
            }
            private set
            {
                if (_CrashRateFI != value)
                {
                    _CrashRateFI = value;
                    OnPropertyChanged("CrashRateFI");
                }
            }
        }
        /// <summary>
        /// This is the PDO total per unit length, shown to one place.
        /// </summary>
        [XmlIgnore]
        public double CrashRatePDO
        {
            get
            {
                return _CrashRatePDO.Round(1);
            }
            private set
            {
                if (_CrashRatePDO != value)
                {
                    _CrashRatePDO = value;
                    OnPropertyChanged("CrashRatePDO");
                }
            }
        }
        /// <summary>
        /// This is the all-severity total per unit length, shown to one place.
        /// </summary>
        [XmlIgnore]
        public double CrashRateTotal
        {
            get
            {
                return _CrashRateTotal.Round(1);
            }
            private set
            {
                if (_CrashRateTotal != value)
                {
                    _CrashRateTotal = value;
                    OnPropertyChanged("CrashRateTotal");
                }
            }
        }
        /// <summary>
        /// ProtoBuf member 26. This entered count is read by Calc_Observed_MVCND_Total and by both
        /// observed-crash methods.
        /// </summary>
        [ProtoMember(26, IsRequired = true)]
        public int Observed_MVCND_FI
        {
            get { return _Observed_MVCND_FI; }
            set
            {
                if (_Observed_MVCND_FI != value)
                {
                    _Observed_MVCND_FI = value;
                    OnPropertyChanged("Observed_MVCND_FI", true);
                }
            }
        }
        /// <summary>
        /// ProtoBuf member 27. It is paired with Observed_MVCD_PDO to form the driveway observed
        /// total.
        /// </summary>
        [ProtoMember(27, IsRequired = true)]
        public int Observed_MVCD_FI
        {
            get { return _Observed_MVCD_FI; }
            set
            {
                if (_Observed_MVCD_FI != value)
                {
                    _Observed_MVCD_FI = value;
                    OnPropertyChanged("Observed_MVCD_FI", true);
                }
            }
        }
        /// <summary>
        /// ProtoBuf member 28. It is paired with Observed_SVC_PDO to form the single-vehicle
        /// observed total.
        /// </summary>
        [ProtoMember(28, IsRequired = true)]
        public int Observed_SVC_FI
        {
            get { return _Observed_SVC_FI; }
            set
            {
                if (_Observed_SVC_FI != value)
                {
                    _Observed_SVC_FI = value;
                    OnPropertyChanged("Observed_SVC_FI", true);
                }
            }
        }
        /// <summary>
        /// ProtoBuf member 29. It is the PDO half of the non-driveway observed total.
        /// </summary>
        [ProtoMember(29, IsRequired = true)]
        public int Observed_MVCND_PDO
        {
            get { return _Observed_MVCND_PDO; }
            set
            {
                if (_Observed_MVCND_PDO != value)
                {
                    _Observed_MVCND_PDO = value;
                    OnPropertyChanged("Observed_MVCND_PDO", true);
                }
            }
        }
        /// <summary>
        /// ProtoBuf member 30. It is the PDO half of the driveway observed total.
        /// </summary>
        [ProtoMember(30, IsRequired = true)]
        public int Observed_MVCD_PDO
        {
            get { return _Observed_MVCD_PDO; }
            set
            {
                if (_Observed_MVCD_PDO != value)
                {
                    _Observed_MVCD_PDO = value;
                    OnPropertyChanged("Observed_MVCD_PDO", true);
                }
            }
        }
        /// <summary>
        /// ProtoBuf member 31. It is the PDO half of the single-vehicle observed total.
        /// </summary>
        [ProtoMember(31, IsRequired = true)]
        public int Observed_SVC_PDO
        {
            get { return _Observed_SVC_PDO; }
            set
            {
                if (_Observed_SVC_PDO != value)
                {
                    _Observed_SVC_PDO = value;
                    OnPropertyChanged("Observed_SVC_PDO", true);
                }
            }
        }

        /// <summary>
        /// ProtoBuf member 32. It is public, but Calc replaces it with FI + PDO, or with -666,
        /// whenever either part has a value.
        /// </summary>
        [ProtoMember(32, IsRequired = true)]
        public int Observed_MVCND_Total
        {
            get { return _Observed_MVCND_Total; }
            set
            {
                if (_Observed_MVCND_Total != value)
                {
                    _Observed_MVCND_Total = value;
                    OnPropertyChanged("Observed_MVCND_Total", true);
                }
            }
        }
        /// <summary>
        /// ProtoBuf member 33. It is rewritten the same way by Calc_Observed_MVCD_Total.
        /// </summary>
        [ProtoMember(33, IsRequired = true)]
        public int Observed_MVCD_Total
        {
            get { return _Observed_MVCD_Total; }
            set
            {
                if (_Observed_MVCD_Total != value)
                {
                    _Observed_MVCD_Total = value;
                    OnPropertyChanged("Observed_MVCD_Total", true);
                }
            }
        }
        /// <summary>
        /// ProtoBuf member 34. It is rewritten the same way by Calc_Observed_SVC_Total.
        /// </summary>
        [ProtoMember(34, IsRequired = true)]
        public int Observed_SVC_Total
        {
            get { return _Observed_SVC_Total; }
            set
            {
                if (_Observed_SVC_Total != value)
                {
                    _Observed_SVC_Total = value;
                    OnPropertyChanged("Observed_SVC_Total", true);
                }
            }
        }
        #endregion

        #region Calculations Input Properties
        
        #region Calc_CMF1r

        /// <summary>
        /// This computes the parking factor from the parking type, road type, land use and curb
        /// share. With parking not None and an input missing, it assigns nothing.
        /// </summary>
        public void Calc_CMF1r()
        {
            double fpk;
            // No parking means no adjustment. When the parking type is not None, every other input
            // must be present or CMF1r keeps its previous value.
            if (TypeParking != null && TypeParking == ParkingTypes.None)
            {
                // This is set without looking at the road type, land use or lengths, so None
                // yields 1 even on an otherwise empty segment.
                CMF1r = 1.0;
            }
            else if (TypeParking != null && RoadType != null && LandUse != null && CurbL.HasValue() && L.HasValue())
            {
                // Angle parking reads fpk_AngleTable. Every other non-None type, Parallel
                // included, reads fpk_ParallelTable, and both tables are keyed by road type and
                // land use.
                fpk = (TypeParking == ParkingTypes.Angle) ? fpk_AngleTable[RoadType.Value,LandUse.Value] : fpk_ParallelTable[RoadType.Value,LandUse.Value];
                
                // Half the curb fraction times the excess of the parking factor over 1. For
                // example, parallel parking on 2U residential with CurbL .5 and L 1 gives 1 +
                // .5*(.5*.465) = 1.116.
                CMF1r = 1 + (0.5 * (CurbL / L * (fpk - 1)));
            }
        }
        #endregion
        #region Calc_CMF2r
        
        /// <summary>
        /// This builds the roadside factor from an offset factor, the object density and the road
        /// type's pfo share. The offset factor is taken by exact key, by edge value, or by
        /// interpolation.
        /// </summary>
        public void Calc_CMF2r()
        {
            double foffset, foffset1, foffset2;
            int offset1, offset2;

            // Offset and RFODensity must both have a value, and a road type must be set; otherwise
            // CMF2r keeps its previous value.
            if (RoadType != null && Offset.HasValue() && RFODensity.HasValue())
            {
                // This is a starting value only; every branch below assigns the offset factor.
                foffset = 0;

                // Exact keys 2, 5, 10, 15, 20, 25 and 30 are read directly; Offset 10 gives .087.
                if (foffsetTable.Any(t => t.Item1 == Offset))
                    foffset = foffsetTable[Offset];
                // Offsets outside the table take the value at its nearer edge, 2 or 30.
                else if (Offset < 2)
                    foffset = foffsetTable[2];
                else if (Offset > 30)
                    foffset = foffsetTable[30];
                else
                {
                    // These are the nearest key below and the nearest key above. Both exist
                    // because the offset lies strictly between 2 and 30 and is not itself a key.
                    offset1 = foffsetTable.Select(t => t.Item1).Last(t => t < Offset);
                    offset2 = foffsetTable.Select(t => t.Item1).First(t => t > Offset);

                    foffset1 = foffsetTable[offset1];
                    foffset2 = foffsetTable[offset2];

                    // Linear interpolation between the two neighbouring table offsets. For Offset
                    // 7 the neighbours are 5 (.133) and 10 (.087), giving (3/5)*.133 +
                    // (-2/-5)*.087 = .0798 + .0348 = .1146.
                    foffset = ((offset2 - Offset) / (double)(offset2 - offset1)) * foffset1 + 
                        ((offset1-Offset)/(double)(offset1-offset2)) * foffset2;
                }
                
                // Only the share of crashes given by pfo is scaled by the roadside factor. For
                // example, 2U with factor .1146 and density 20 gives .1146*20*.059 + .941 = 1.076.
                CMF2r = foffset * RFODensity * pfoTable[RoadType.Value] + (1 - pfoTable[RoadType.Value]);

                // The roadside factor is never allowed to reduce crashes, so any value below 1 is
                // raised to 1.
                if (CMF2r < 1)
                    CMF2r = 1;
            }
        }
        #endregion
        #region Calc_CMF3r
        /// <summary>
        /// Of the five road types in the tables, only Type4D ends in neither U nor T, so it alone
        /// reads CMF3rTable; MW 40 gives .97.
        /// </summary>
        public void Calc_CMF3r()
        {
            // The road type is classed by the suffix of its enum name. Names ending in U or T get
            // a median factor of 1, and the rest use the median width table.
            if (RoadType != null && (!RoadType.ToString().EndsWith("U") && !RoadType.ToString().EndsWith("T")) &&
                MW.HasValue())
            {
                // MW must be one of the table keys (10, 15, 20 ... 100). The width choices offered
                // in MedianWidthTypes are all keys here.
                CMF3r = CMF3rTable[MW];
            }
            else if (RoadType != null && (RoadType.ToString().EndsWith("U") || RoadType.ToString().EndsWith("T")))
            {
                // A null road type matches neither branch and leaves CMF3r as it was.
                CMF3r = 1;
            }
        }
        #endregion
        #region Calc_CMF4r
        /// <summary>
        /// This is the lighting factor, with proportions from the pinr, ppnr and pnr getters. For
        /// 2U with lighting: 1 - .316 * (1 - .72 * .424 - .83 * .576) = 1 - .316 * .2166 = .9315.
        /// </summary>
        public void Calc_CMF4r()
        {
            // Both branches need a road type, so without one CMF4r stays unchanged even when there
            // is no lighting.
            if (RoadType != null)
            {
                if (LightingPresent)
                    CMF4r = 1 - pnr * (1 - 0.72 * pinr - 0.83 * ppnr);
                else
                    CMF4r = 1;
            }
        }
        #endregion
        #region Calc_CMF5r
        /// <summary>
        /// This has no preconditions, so it is the only factor set on every run of Calc.
        /// </summary>
        public void Calc_CMF5r()
        {
            if (AutoSpeedEnf)
                CMF5r = .95;
            else
                CMF5r = 1;
        }
        #endregion
        #region Calc_CMFcomb
        /// <summary>
        /// For example, 1.12 * 1.08 * 1 * .93 * 1 = 1.1249, stored raw and read back as 1.12.
        /// </summary>
        public void Calc_CMFcomb()
        {
            // The combined factor is the product of all five. If any factor is still unset,
            // CMFcomb keeps its previous value.
            if (CMF1r.HasValue() && CMF2r.HasValue() && CMF3r.HasValue() && 
                CMF4r.HasValue() && CMF5r.HasValue())
                CMFcomb = CMF1r * CMF2r * CMF3r * CMF4r * CMF5r;
        }
        #endregion
        #region Calc_MVCND_a_Total
        /// <summary>
        /// This copies the non-driveway intercept for the road type; the three coefficient steps
        /// differ only in the char key.
        /// </summary>
        public void Calc_MVCND_a_Total()
        {
            if (RoadType != null)
            {
                MVCND_a_Total = MVNC_SPF_TotalTable[RoadType.Value, 'a'];
            }
        }
        #endregion
        #region Calc_MVCND_b_Total
        /// <summary>
        /// This copies the non-driveway exponent on AADT for the road type.
        /// </summary>
        public void Calc_MVCND_b_Total()
        {
            if (RoadType != null)
            {
                MVCND_b_Total = MVNC_SPF_TotalTable[RoadType.Value, 'b'];
            }
        }
        #endregion
        #region Calc_MVCND_k_Total
        /// <summary>
        /// This copies the non-driveway dispersion, which no count uses; only Get_k returns it.
        /// </summary>
        public void Calc_MVCND_k_Total()
        {
            if (RoadType != null)
            {
                MVCND_k_Total = MVNC_SPF_TotalTable[RoadType.Value, 'k'];
            }
        }
        #endregion
        #region Calc_MVCND_IniNbrmv_Total
        /// <summary>
        /// This runs after the coefficient steps in Calc and reads a and b through their rounding
        /// getters.
        /// </summary>
        public void Calc_MVCND_IniNbrmv_Total()
        {
            if (MVCND_a_Total.HasValue() && MVCND_b_Total.HasValue() && AADT.HasValue() && L.HasValue())
            {
                // exp(a + b ln AADT + ln L) equals e^a * AADT^b * L. For 2U totals with AADT 10000
                // and L 1: 1.68*9.210 - 15.22 = .253, and e^.253 = 1.29 crashes per year. AADT and
                // L must be positive for the logs.
                MVCND_IniNbrmv_Total = Math.Exp(MVCND_a_Total + MVCND_b_Total * Math.Log(AADT) + Math.Log(L));
            }
        }
        #endregion
        #region Calc_MVCND_TotalCrashes_Total
        public void Calc_MVCND_TotalCrashes_Total()
        {
            if (RoadType != null)
            {
                // The total share is always 1. The condition repeats the outer check, so -666 is
                // never assigned here.
                MVCND_TotalCrashes_Total = (RoadType != null) ? 1 : -666;
            }
        }
        #endregion
        #region Calc_MVCND_AdjNbrmv_Total
        /// <summary>
        /// This multiplies by a share of 1, so the adjusted total equals the initial total.
        /// </summary>
        public void Calc_MVCND_AdjNbrmv_Total()
        {
            if (MVCND_IniNbrmv_Total.HasValue() && MVCND_TotalCrashes_Total.HasValue())
            {
                MVCND_AdjNbrmv_Total = MVCND_IniNbrmv_Total * MVCND_TotalCrashes_Total;
            }
        }
        #endregion
        #region Calc_MVCND_Nbrmv_Total
        public void Calc_MVCND_Nbrmv_Total()
        {
            if (MVCND_AdjNbrmv_Total.HasValue() && CMFcomb.HasValue() && Cr.HasValue())
            {
                // Every final count is the base count times the combined factors and the
                // calibration Cr. Cr defaults to 1.
                MVCND_Nbrmv_Total = MVCND_AdjNbrmv_Total * CMFcomb * Cr;
            }
        }
        #endregion
        #region Calc_MVCND_a_FI
        /// <summary>
        /// This copies the FI intercept for the road type from MVNC_SPF_FITable.
        /// </summary>
        public void Calc_MVCND_a_FI()
        {
            if (RoadType != null)
            {
                MVCND_a_FI = MVNC_SPF_FITable[RoadType.Value, 'a'];
            }
        }
        #endregion
        #region Calc_MVCND_b_FI
        /// <summary>
        /// This copies the FI exponent on AADT for the road type.
        /// </summary>
        public void Calc_MVCND_b_FI()
        {
            if (RoadType != null)
            {
                MVCND_b_FI = MVNC_SPF_FITable[RoadType.Value, 'b'];
            }
        }
        #endregion
        #region Calc_MVCND_k_FI
        /// <summary>
        /// This copies the FI dispersion for the road type, returned later by Get_k.
        /// </summary>
        public void Calc_MVCND_k_FI()
        {
            if (RoadType != null)
            {
                MVCND_k_FI = MVNC_SPF_FITable[RoadType.Value, 'k'];
            }
        }
        #endregion
        #region Calc_MVCND_IniNbrmv_FI
        /// <summary>
        /// This has the same form as the total model with the FI coefficients. For 2U with AADT
        /// 10000 and L 1: 1.66 * 9.210 - 16.22 = -.931, and e^-.931 = .394.
        /// </summary>
        public void Calc_MVCND_IniNbrmv_FI()
        {
            if (MVCND_a_FI.HasValue() && MVCND_b_FI.HasValue() && AADT.HasValue() && L.HasValue())
            {
                MVCND_IniNbrmv_FI = Math.Exp(MVCND_a_FI + MVCND_b_FI * Math.Log(AADT) + Math.Log(L));
            }
        }
        #endregion
        #region Calc_MVCND_TotalCrashes_FI
        /// <summary>
        /// For example, 2U with AADT 10000 and L 1 gives .394 / (.394 + .947) = .294.
        /// </summary>
        public void Calc_MVCND_TotalCrashes_FI()
        {
            if (MVCND_IniNbrmv_FI.HasValue() && MVCND_IniNbrmv_PDO.HasValue())
            {
                // The FI share comes from the ratio of the separate FI and PDO model results, not
                // from the FI result alone. Both initial counts must be computed before this step.
                MVCND_TotalCrashes_FI = MVCND_IniNbrmv_FI / (MVCND_IniNbrmv_FI + MVCND_IniNbrmv_PDO);
            }
        }
        #endregion
        #region Calc_MVCND_AdjNbrmv_FI
        /// <summary>
        /// For example, the share .294 and the initial total 1.288 give an FI part of .379.
        /// </summary>
        public void Calc_MVCND_AdjNbrmv_FI()
        {
            if (MVCND_IniNbrmv_Total.HasValue() && MVCND_TotalCrashes_FI.HasValue())
            {
                // The FI part is the total model result times the FI share, so FI plus PDO always
                // adds back to the total.
                MVCND_AdjNbrmv_FI = MVCND_IniNbrmv_Total * MVCND_TotalCrashes_FI;
            }
        }
        #endregion
        #region Calc_MVCND_Nbrmv_FI
        /// <summary>
        /// For example, .379 with CMFcomb 1.12 and Cr 1 gives .424.
        /// </summary>
        public void Calc_MVCND_Nbrmv_FI()
        {
            if (MVCND_AdjNbrmv_FI.HasValue() && CMFcomb.HasValue() && Cr.HasValue())
            {
                MVCND_Nbrmv_FI = MVCND_AdjNbrmv_FI * CMFcomb * Cr;
            }
        }
        #endregion
        #region Calc_MVCND_a_PDO
        /// <summary>
        /// This copies the PDO intercept for the road type from MVNC_SPF_PDOTable.
        /// </summary>
        public void Calc_MVCND_a_PDO()
        {
            if (RoadType != null)
            {
                MVCND_a_PDO = MVNC_SPF_PDOTable[RoadType.Value, 'a'];
            }
        }
        #endregion
        #region Calc_MVCND_b_PDO
        /// <summary>
        /// This copies the PDO exponent on AADT for the road type.
        /// </summary>
        public void Calc_MVCND_b_PDO()
        {
            if (RoadType != null)
            {
                MVCND_b_PDO = MVNC_SPF_PDOTable[RoadType.Value, 'b'];
            }
        }
        #endregion
        #region Calc_MVCND_k_PDO
        /// <summary>
        /// This copies the PDO dispersion for the road type, returned later by Get_k.
        /// </summary>
        public void Calc_MVCND_k_PDO()
        {
            if (RoadType != null)
            {
                MVCND_k_PDO = MVNC_SPF_PDOTable[RoadType.Value, 'k'];
            }
        }
        #endregion
        #region Calc_MVCND_IniNbrmv_PDO
        /// <summary>
        /// For 2U with AADT 10000 and L 1: 1.69 * 9.210 - 15.62 = -.055, and e^-.055 = .947.
        /// </summary>
        public void Calc_MVCND_IniNbrmv_PDO()
        {
            if (MVCND_a_PDO.HasValue() && MVCND_b_PDO.HasValue() && AADT.HasValue() && L.HasValue())
            {
                MVCND_IniNbrmv_PDO = Math.Exp(MVCND_a_PDO + MVCND_b_PDO * Math.Log(AADT) + Math.Log(L));
            }
        }
        #endregion
        #region Calc_MVCND_TotalCrashes_PDO
        /// <summary>
        /// For example, 1 - .294 = .706.
        /// </summary>
        public void Calc_MVCND_TotalCrashes_PDO()
        {
            if (MVCND_TotalCrashes_Total.HasValue() && MVCND_TotalCrashes_FI.HasValue())
            {
                // PDO share = 1 - FI share. This step must run after the FI share.
                MVCND_TotalCrashes_PDO = MVCND_TotalCrashes_Total - MVCND_TotalCrashes_FI;
            }
        }
        #endregion
        #region Calc_MVCND_AdjNbrmv_PDO
        /// <summary>
        /// For example, 1.288 * .706 = .909, and .379 + .909 = 1.288.
        /// </summary>
        public void Calc_MVCND_AdjNbrmv_PDO()
        {
            if (MVCND_IniNbrmv_Total.HasValue() && MVCND_TotalCrashes_PDO.HasValue())
            {
                MVCND_AdjNbrmv_PDO = MVCND_IniNbrmv_Total * MVCND_TotalCrashes_PDO;
            }
        }
        #endregion
        #region Calc_MVCND_Nbrmv_PDO
        /// <summary>
        /// For example, .909 * 1.12 * 1 = 1.018.
        /// </summary>
        public void Calc_MVCND_Nbrmv_PDO()
        {
            if (MVCND_AdjNbrmv_PDO.HasValue() && CMFcomb.HasValue() && Cr.HasValue())
            {
                MVCND_Nbrmv_PDO = MVCND_AdjNbrmv_PDO * CMFcomb * Cr;
            }
        }
        #endregion
        #region Calc_PropCollisionFI_RE
        /// <summary>
        /// This copies the RE FI proportion. Each proportion step runs right before the count step
        /// that reads it.
        /// </summary>
        public void Calc_PropCollisionFI_RE()
        {
            if (RoadType != null)
            {
                PropCollisionFI_RE = MVNC_FITable[RoadType.Value, "RE"];
            }
        }
        #endregion
        #region Calc_NbrmvFI_RE
        /// <summary>
        /// This needs both the proportion and the final FI count; without them NbrmvFI_RE keeps its
        /// previous value.
        /// </summary>
        public void Calc_NbrmvFI_RE()
        {
            if (PropCollisionFI_RE.HasValue() && MVCND_Nbrmv_FI.HasValue())
            {
                // The collision type proportions split the adjusted multi-vehicle non-driveway FI
                // count. Each table's proportions for a road type add to 1.
                NbrmvFI_RE = PropCollisionFI_RE * MVCND_Nbrmv_FI;
            }
        }
        #endregion
        #region Calc_PropCollisionPDO_RE
        /// <summary>
        /// This copies the RE PDO proportion from MVNC_PDOTable.
        /// </summary>
        public void Calc_PropCollisionPDO_RE()
        {
            if (RoadType != null)
            {
                PropCollisionPDO_RE = MVNC_PDOTable[RoadType.Value, "RE"];
            }
        }
        #endregion
        #region Calc_NbrmvPDO_RE
        /// <summary>
        /// For example, .778 * 1.018 = .792 for 2U.
        /// </summary>
        public void Calc_NbrmvPDO_RE()
        {
            if (PropCollisionPDO_RE.HasValue() && MVCND_Nbrmv_PDO.HasValue())
            {
                NbrmvPDO_RE = PropCollisionPDO_RE * MVCND_Nbrmv_PDO;
            }
        }
        #endregion
        #region Calc_NbrmvTotal_RE
        /// <summary>
        /// For example, .310 + .792 = 1.102 for 2U.
        /// </summary>
        public void Calc_NbrmvTotal_RE()
        {
            if (NbrmvFI_RE.HasValue() && NbrmvPDO_RE.HasValue())
            {
                // The total for a collision type is the sum of its FI and PDO parts rather than a
                // share of the total count.
                NbrmvTotal_RE = NbrmvFI_RE + NbrmvPDO_RE;
            }
        }
        #endregion
        #region Calc_PropCollisionFI_HO
        /// <summary>
        /// This copies the HO FI proportion; for 2U it is .068.
        /// </summary>
        public void Calc_PropCollisionFI_HO()
        {
            if (RoadType != null)
            {
                PropCollisionFI_HO = MVNC_FITable[RoadType.Value, "HO"];
            }
        }
        #endregion
        #region Calc_NbrmvFI_HO
        /// <summary>
        /// For example, .068 * .424 = .029 for 2U.
        /// </summary>
        public void Calc_NbrmvFI_HO()
        {
            if (PropCollisionFI_HO.HasValue() && MVCND_Nbrmv_FI.HasValue())
            {
                NbrmvFI_HO = PropCollisionFI_HO * MVCND_Nbrmv_FI;
            }
        }
        #endregion
        #region Calc_PropCollisionPDO_HO
        /// <summary>
        /// This copies the HO PDO proportion; for 2U it is .004.
        /// </summary>
        public void Calc_PropCollisionPDO_HO()
        {
            if (RoadType != null)
            {
                PropCollisionPDO_HO = MVNC_PDOTable[RoadType.Value, "HO"];
            }
        }
        #endregion
        #region Calc_NbrmvPDO_HO
        /// <summary>
        /// For example, .004 * 1.018 = .004 for 2U.
        /// </summary>
        public void Calc_NbrmvPDO_HO()
        {
            if (PropCollisionPDO_HO.HasValue() && MVCND_Nbrmv_PDO.HasValue())
            {
                NbrmvPDO_HO = PropCollisionPDO_HO * MVCND_Nbrmv_PDO;
            }
        }
        #endregion
        #region Calc_NbrmvTotal_HO
        /// <summary>
        /// This needs both HO counts; if either is missing the old total stays.
        /// </summary>
        public void Calc_NbrmvTotal_HO()
        {
            if (NbrmvFI_HO.HasValue() && NbrmvPDO_HO.HasValue())
            {
                NbrmvTotal_HO = NbrmvFI_HO + NbrmvPDO_HO;
            }
        }
        #endregion
        #region Calc_PropCollisionFI_A
        /// <summary>
        /// This copies the A FI proportion; for 2U it is .085.
        /// </summary>
        public void Calc_PropCollisionFI_A()
        {
            if (RoadType != null)
            {
                PropCollisionFI_A = MVNC_FITable[RoadType.Value, "A"];
            }
        }
        #endregion
        #region Calc_NbrmvFI_A
        /// <summary>
        /// This scales the final FI count by the A proportion.
        /// </summary>
        public void Calc_NbrmvFI_A()
        {
            if (PropCollisionFI_A.HasValue() && MVCND_Nbrmv_FI.HasValue())
            {
                NbrmvFI_A = PropCollisionFI_A * MVCND_Nbrmv_FI;
            }
        }
        #endregion
        #region Calc_PropCollisionPDO_A
        /// <summary>
        /// This copies the A PDO proportion; for 2U it is .079.
        /// </summary>
        public void Calc_PropCollisionPDO_A()
        {
            if (RoadType != null)
            {
                PropCollisionPDO_A = MVNC_PDOTable[RoadType.Value, "A"];
            }
        }
        #endregion
        #region Calc_NbrmvPDO_A
        /// <summary>
        /// This scales the final PDO count by the A proportion.
        /// </summary>
        public void Calc_NbrmvPDO_A()
        {
            if (PropCollisionPDO_A.HasValue() && MVCND_Nbrmv_PDO.HasValue())
            {
                NbrmvPDO_A = PropCollisionPDO_A * MVCND_Nbrmv_PDO;
            }
        }
        #endregion
        #region Calc_NbrmvTotal_A
        /// <summary>
        /// This adds the A FI and PDO counts.
        /// </summary>
        public void Calc_NbrmvTotal_A()
        {
            if (NbrmvFI_A.HasValue() && NbrmvPDO_A.HasValue())
            {
                NbrmvTotal_A = NbrmvFI_A + NbrmvPDO_A;
            }
        }
        #endregion
        #region Calc_PropCollisionFI_SSD
        /// <summary>
        /// This copies the SSD FI proportion; for 2U it is .015.
        /// </summary>
        public void Calc_PropCollisionFI_SSD()
        {
            if (RoadType != null)
            {
                PropCollisionFI_SSD = MVNC_FITable[RoadType.Value, "SSD"];
            }
        }
        #endregion
        #region Calc_NbrmvFI_SSD
        /// <summary>
        /// This scales the final FI count by the SSD proportion.
        /// </summary>
        public void Calc_NbrmvFI_SSD()
        {
            if (PropCollisionFI_SSD.HasValue() && MVCND_Nbrmv_FI.HasValue())
            {
                NbrmvFI_SSD = PropCollisionFI_SSD * MVCND_Nbrmv_FI;
            }
        }
        #endregion
        #region Calc_PropCollisionPDO_SSD
        /// <summary>
        /// This copies the SSD PDO proportion; for 2U it is .031.
        /// </summary>
        public void Calc_PropCollisionPDO_SSD()
        {
            if (RoadType != null)
            {
                PropCollisionPDO_SSD = MVNC_PDOTable[RoadType.Value, "SSD"];
            }
        }
        #endregion
        #region Calc_NbrmvPDO_SSD
        /// <summary>
        /// This scales the final PDO count by the SSD proportion.
        /// </summary>
        public void Calc_NbrmvPDO_SSD()
        {
            if (PropCollisionPDO_SSD.HasValue() && MVCND_Nbrmv_PDO.HasValue())
            {
                NbrmvPDO_SSD = PropCollisionPDO_SSD * MVCND_Nbrmv_PDO;
            }
        }
        #endregion
        #region Calc_NbrmvTotal_SSD
        /// <summary>
        /// This adds the SSD FI and PDO counts.
        /// </summary>
        public void Calc_NbrmvTotal_SSD()
        {
            if (NbrmvFI_SSD.HasValue() && NbrmvPDO_SSD.HasValue())
            {
                NbrmvTotal_SSD = NbrmvFI_SSD + NbrmvPDO_SSD;
            }
        }
        #endregion
        #region Calc_PropCollisionFI_SOD
        /// <summary>
        /// This copies the SOD FI proportion; for 3T it is .017.
        /// </summary>
        public void Calc_PropCollisionFI_SOD()
        {
            if (RoadType != null)
            {
                PropCollisionFI_SOD = MVNC_FITable[RoadType.Value, "SOD"];
            }
        }
        #endregion
        #region Calc_NbrmvFI_SOD
        /// <summary>
        /// This scales the final FI count by the SOD proportion.
        /// </summary>
        public void Calc_NbrmvFI_SOD()
        {
            if (PropCollisionFI_SOD.HasValue() && MVCND_Nbrmv_FI.HasValue())
            {
                NbrmvFI_SOD = PropCollisionFI_SOD * MVCND_Nbrmv_FI;
            }
        }
        #endregion
        #region Calc_PropCollisionPDO_SOD
        /// <summary>
        /// This copies the SOD PDO proportion; for 3T it is .020.
        /// </summary>
        public void Calc_PropCollisionPDO_SOD()
        {
            if (RoadType != null)
            {
                PropCollisionPDO_SOD = MVNC_PDOTable[RoadType.Value, "SOD"];
            }
        }
        #endregion
        #region Calc_NbrmvPDO_SOD
        /// <summary>
        /// This scales the final PDO count by the SOD proportion.
        /// </summary>
        public void Calc_NbrmvPDO_SOD()
        {
            if (PropCollisionPDO_SOD.HasValue() && MVCND_Nbrmv_PDO.HasValue())
            {
                NbrmvPDO_SOD = PropCollisionPDO_SOD * MVCND_Nbrmv_PDO;
            }
        }
        #endregion
        #region Calc_NbrmvTotal_SOD
        /// <summary>
        /// This adds the SOD FI and PDO counts.
        /// </summary>
        public void Calc_NbrmvTotal_SOD()
        {
            if (NbrmvFI_SOD.HasValue() && NbrmvPDO_SOD.HasValue())
            {
                NbrmvTotal_SOD = NbrmvFI_SOD + NbrmvPDO_SOD;
            }
        }
        #endregion
        #region Calc_PropCollisionFI_O
        /// <summary>
        /// This copies the O FI proportion; for 3T it is .034.
        /// </summary>
        public void Calc_PropCollisionFI_O()
        {
            if (RoadType != null)
            {
                PropCollisionFI_O = MVNC_FITable[RoadType.Value, "O"];
            }
        }
        #endregion
        #region Calc_NbrmvFI_O
        /// <summary>
        /// This scales the final FI count by the O proportion.
        /// </summary>
        public void Calc_NbrmvFI_O()
        {
            if (PropCollisionFI_O.HasValue() && MVCND_Nbrmv_FI.HasValue())
            {
                NbrmvFI_O = PropCollisionFI_O * MVCND_Nbrmv_FI;
            }
        }
        #endregion
        #region Calc_PropCollisionPDO_O
        /// <summary>
        /// This copies the O PDO proportion; for 3T it is .020.
        /// </summary>
        public void Calc_PropCollisionPDO_O()
        {
            if (RoadType != null)
            {
                PropCollisionPDO_O = MVNC_PDOTable[RoadType.Value, "O"];
            }
        }
        #endregion
        #region Calc_NbrmvPDO_O
        /// <summary>
        /// This scales the final PDO count by the O proportion.
        /// </summary>
        public void Calc_NbrmvPDO_O()
        {
            if (PropCollisionPDO_O.HasValue() && MVCND_Nbrmv_PDO.HasValue())
            {
                NbrmvPDO_O = PropCollisionPDO_O * MVCND_Nbrmv_PDO;
            }
        }
        #endregion
        #region Calc_NbrmvTotal_O
        /// <summary>
        /// This adds the O FI and PDO counts, the last collision-type total the subtotal needs.
        /// </summary>
        public void Calc_NbrmvTotal_O()
        {
            if (NbrmvFI_O.HasValue() && NbrmvPDO_O.HasValue())
            {
                NbrmvTotal_O = NbrmvFI_O + NbrmvPDO_O;
            }
        }
        #endregion
        // SVC COLLISION
        #region Calc_SVC_a_Total
        public void Calc_SVC_a_Total()
        {
            // This copies the single-vehicle intercept for all severities; for 2U it is -5.47.
            if (RoadType != null)
            {
                SVC_a_Total = SVC_SPF_TotalTable[RoadType.Value, 'a'];
            }
        }
        #endregion
        #region Calc_SVC_b_Total
        public void Calc_SVC_b_Total()
        {
            // This copies the single-vehicle exponent on AADT for all severities.
            if (RoadType != null)
            {
                SVC_b_Total = SVC_SPF_TotalTable[RoadType.Value, 'b'];
            }
        }
        #endregion
        #region Calc_SVC_k_Total
        public void Calc_SVC_k_Total()
        {
            // This copies the single-vehicle dispersion for all severities, returned by Get_k.
            if (RoadType != null)
            {
                SVC_k_Total = SVC_SPF_TotalTable[RoadType.Value, 'k'];
            }
        }
        #endregion
        #region Calc_SVC_IniNbrsv_Total
        /// <summary>
        /// This has the same exponential form as the non-driveway model. For 2U with AADT 10000 and
        /// L 1: .56 * 9.210 - 5.47 = -.312, and e^-.312 = .732.
        /// </summary>
        public void Calc_SVC_IniNbrsv_Total()
        {
            if (SVC_a_Total.HasValue() && SVC_b_Total.HasValue() && AADT.HasValue() && L.HasValue())
            {
                SVC_IniNbrsv_Total = Math.Exp(SVC_a_Total + SVC_b_Total * Math.Log(AADT) + Math.Log(L));
            }
        }
        #endregion
        #region Calc_SVC_TotalCrashes_Total
        public void Calc_SVC_TotalCrashes_Total()
        {
            if (RoadType != null)
            {
                // The total share is 1 whenever a road type is set.
                SVC_TotalCrashes_Total = 1.0;
            }
        }
        #endregion
        #region Calc_SVC_AdjNbrsv_Total
        /// <summary>
        /// This multiplies by a share of 1, so the adjusted total equals the initial total.
        /// </summary>
        public void Calc_SVC_AdjNbrsv_Total()
        {
            if (SVC_IniNbrsv_Total.HasValue() && SVC_TotalCrashes_Total.HasValue())
            {
                SVC_AdjNbrsv_Total = SVC_IniNbrsv_Total * SVC_TotalCrashes_Total;
            }
        }
        #endregion
        #region Calc_SVC_Nbrsv_Total
        /// <summary>
        /// For example, .732 * 1.12 * 1 = .820.
        /// </summary>
        public void Calc_SVC_Nbrsv_Total()
        {
            if (SVC_AdjNbrsv_Total.HasValue() && CMFcomb.HasValue() && Cr.HasValue())
            {
                SVC_Nbrsv_Total = SVC_AdjNbrsv_Total * CMFcomb * Cr;
            }
        }
        #endregion
        #region Calc_SVC_a_FI
        public void Calc_SVC_a_FI()
        {
            // This copies the single-vehicle FI intercept.
            if (RoadType != null)
            {
                SVC_a_FI = SVC_SPF_FITable[RoadType.Value, 'a'];
            }
        }
        #endregion
        #region Calc_SVC_b_FI
        public void Calc_SVC_b_FI()
        {
            // This copies the single-vehicle FI exponent.
            if (RoadType != null)
            {
                SVC_b_FI = SVC_SPF_FITable[RoadType.Value, 'b'];
            }
        }
        #endregion
        #region Calc_SVC_k_FI
        public void Calc_SVC_k_FI()
        {
            // This copies the single-vehicle FI dispersion.
            if (RoadType != null)
            {
                SVC_k_FI = SVC_SPF_FITable[RoadType.Value, 'k'];
            }
        }
        #endregion
        #region Calc_SVC_IniNbrsv_FI
        /// <summary>
        /// For 2U with AADT 10000 and L 1: .23 * 9.210 - 3.96 = -1.842, and e^-1.842 = .159.
        /// </summary>
        public void Calc_SVC_IniNbrsv_FI()
        {
            if (SVC_a_FI.HasValue() && SVC_b_FI.HasValue() && AADT.HasValue() && L.HasValue())
            {
                SVC_IniNbrsv_FI = Math.Exp(SVC_a_FI + SVC_b_FI * Math.Log(AADT) + Math.Log(L));
            }
        }
        #endregion
        #region Calc_SVC_TotalCrashes_FI
        /// <summary>
        /// For example, .159 / (.159 + .540) = .227; it needs the PDO initial count, which Calc
        /// computes earlier.
        /// </summary>
        public void Calc_SVC_TotalCrashes_FI()
        {
            // The FI share of single-vehicle crashes is FI/(FI+PDO), as for multi-vehicle crashes.
            if (SVC_IniNbrsv_FI.HasValue() && SVC_IniNbrsv_FI.HasValue() && SVC_IniNbrsv_PDO.HasValue())
            {
                SVC_TotalCrashes_FI = SVC_IniNbrsv_FI / (SVC_IniNbrsv_FI + SVC_IniNbrsv_PDO);
            }
        }
        #endregion
        #region Calc_SVC_AdjNbrsv_FI
        /// <summary>
        /// For example, .732 * .227 = .166.
        /// </summary>
        public void Calc_SVC_AdjNbrsv_FI()
        {
            if (SVC_IniNbrsv_Total.HasValue() && SVC_TotalCrashes_FI.HasValue())
            {
                SVC_AdjNbrsv_FI = SVC_IniNbrsv_Total * SVC_TotalCrashes_FI;
            }
        }
        #endregion
        #region Calc_SVC_Nbrsv_FI
        /// <summary>
        /// For example, .166 * 1.12 = .186.
        /// </summary>
        public void Calc_SVC_Nbrsv_FI()
        {
            if (SVC_AdjNbrsv_FI.HasValue() && CMFcomb.HasValue() && Cr.HasValue())
            {
                SVC_Nbrsv_FI = SVC_AdjNbrsv_FI * CMFcomb * Cr;
            }
        }
        #endregion
        #region Calc_SVC_a_PDO
        public void Calc_SVC_a_PDO()
        {
            // This copies the single-vehicle PDO intercept.
            if (RoadType != null)
            {
                SVC_a_PDO = SVC_SPF_PDOTable[RoadType.Value, 'a'];
            }
        }
        #endregion
        #region Calc_SVC_b_PDO
        public void Calc_SVC_b_PDO()
        {
            // This copies the single-vehicle PDO exponent.
            if (RoadType != null)
            {
                SVC_b_PDO = SVC_SPF_PDOTable[RoadType.Value, 'b'];
            }
        }
        #endregion
        #region Calc_SVC_k_PDO
        public void Calc_SVC_k_PDO()
        {
            // This copies the single-vehicle PDO dispersion.
            if (RoadType != null)
            {
                SVC_k_PDO = SVC_SPF_PDOTable[RoadType.Value, 'k'];
            }
        }
        #endregion
        #region Calc_SVC_IniNbrsv_PDO
        /// <summary>
        /// For 2U with AADT 10000 and L 1: .64 * 9.210 - 6.51 = -.615, and e^-.615 = .540.
        /// </summary>
        public void Calc_SVC_IniNbrsv_PDO()
        {
            if (SVC_a_PDO.HasValue() && SVC_b_PDO.HasValue() && AADT.HasValue() && L.HasValue())
            {
                SVC_IniNbrsv_PDO = Math.Exp(SVC_a_PDO + SVC_b_PDO * Math.Log(AADT) + Math.Log(L));
            }
        }
        #endregion
        #region Calc_SVC_TotalCrashes_PDO
        /// <summary>
        /// This gives the PDO share as 1 minus the FI share, .773 in the example.
        /// </summary>
        public void Calc_SVC_TotalCrashes_PDO()
        {
            if (SVC_TotalCrashes_Total.HasValue() && SVC_TotalCrashes_FI.HasValue())
            {
                SVC_TotalCrashes_PDO = SVC_TotalCrashes_Total - SVC_TotalCrashes_FI;
            }
        }
        #endregion
        #region Calc_SVC_AdjNbrsv_PDO
        /// <summary>
        /// For example, .732 * .773 = .566, so the FI and PDO parts add back to .732.
        /// </summary>
        public void Calc_SVC_AdjNbrsv_PDO()
        {
            if (SVC_IniNbrsv_Total.HasValue() && SVC_TotalCrashes_PDO.HasValue())
            {
                SVC_AdjNbrsv_PDO = SVC_IniNbrsv_Total * SVC_TotalCrashes_PDO;
            }
        }
        #endregion
        #region Calc_SVC_Nbrsv_PDO
        /// <summary>
        /// For example, .566 * 1.12 = .634.
        /// </summary>
        public void Calc_SVC_Nbrsv_PDO()
        {
            if (SVC_AdjNbrsv_PDO.HasValue() && CMFcomb.HasValue() && Cr.HasValue())
            {
                SVC_Nbrsv_PDO = SVC_AdjNbrsv_PDO * CMFcomb * Cr;
            }
        }
        #endregion
        #region Calc_PropCollisionFI_An
        public void Calc_PropCollisionFI_An()
        {
            // This copies the An FI proportion.
            if (RoadType != null)
            {
                PropCollisionFI_An = SVC_FITable[RoadType.Value, "An"];
            }
        }
        #endregion
        #region Calc_NbrsvFI_An
        public void Calc_NbrsvFI_An()
        {
            // This scales the single-vehicle FI count by the An proportion.
            if (PropCollisionFI_An.HasValue() && SVC_Nbrsv_FI.HasValue())
            {
                NbrsvFI_An = PropCollisionFI_An * SVC_Nbrsv_FI;
            }
        }
        #endregion
        #region Calc_PropCollisionPDO_An
        public void Calc_PropCollisionPDO_An()
        {
            // This copies the An PDO proportion.
            if (RoadType != null)
            {
                PropCollisionPDO_An = SVC_PDOTable[RoadType.Value, "An"];
            }
        }
        #endregion
        #region Calc_NbrsvPDO_An
        public void Calc_NbrsvPDO_An()
        {
            // This scales the single-vehicle PDO count by the An proportion.
            if (PropCollisionPDO_An.HasValue() && SVC_Nbrsv_PDO.HasValue())
            {
                NbrsvPDO_An = PropCollisionPDO_An * SVC_Nbrsv_PDO;
            }
        }
        #endregion
        #region Calc_NbrsvTotal_An
        public void Calc_NbrsvTotal_An()
        {
            // This adds the An FI and PDO counts.
            if (NbrsvFI_An.HasValue() && NbrsvPDO_An.HasValue())
            {
                NbrsvTotal_An = NbrsvFI_An + NbrsvPDO_An;
            }
        }
        #endregion
        #region Calc_PropCollisionFI_FO
        public void Calc_PropCollisionFI_FO()
        {
            // This copies the FO FI proportion.
            if (RoadType != null)
            {
                PropCollisionFI_FO = SVC_FITable[RoadType.Value, "FO"];
            }
        }
        #endregion
        #region Calc_NbrsvFI_FO
        public void Calc_NbrsvFI_FO()
        {
            // For example, .723 * .186 = .134 for 2U.
            if (PropCollisionFI_FO.HasValue() && SVC_Nbrsv_FI.HasValue())
            {
                NbrsvFI_FO = PropCollisionFI_FO * SVC_Nbrsv_FI;
            }
        }
        #endregion
        #region Calc_PropCollisionPDO_FO
        public void Calc_PropCollisionPDO_FO()
        {
            // This copies the FO PDO proportion.
            if (RoadType != null)
            {
                PropCollisionPDO_FO = SVC_PDOTable[RoadType.Value, "FO"];
            }
        }
        #endregion
        #region Calc_NbrsvPDO_FO
        public void Calc_NbrsvPDO_FO()
        {
            // For example, .759 * .634 = .481 for 2U.
            if (PropCollisionPDO_FO.HasValue() && SVC_Nbrsv_PDO.HasValue())
            {
                NbrsvPDO_FO = PropCollisionPDO_FO * SVC_Nbrsv_PDO;
            }
        }
        #endregion
        #region Calc_NbrsvTotal_FO
        public void Calc_NbrsvTotal_FO()
        {
            // This adds the FO FI and PDO counts.
            if (NbrsvFI_FO.HasValue() && NbrsvPDO_FO.HasValue())
            {
                NbrsvTotal_FO = NbrsvFI_FO + NbrsvPDO_FO;
            }
        }
        #endregion
        #region Calc_PropCollisionFI_OO
        public void Calc_PropCollisionFI_OO()
        {
            // This copies the OO FI proportion.
            if (RoadType != null)
            {
                PropCollisionFI_OO = SVC_FITable[RoadType.Value, "OO"];
            }
        }
        #endregion
        #region Calc_NbrsvFI_OO
        public void Calc_NbrsvFI_OO()
        {
            // This scales the single-vehicle FI count by the OO proportion.
            if (PropCollisionFI_OO.HasValue() && SVC_Nbrsv_FI.HasValue())
            {
                NbrsvFI_OO = PropCollisionFI_OO * SVC_Nbrsv_FI;
            }
        }
        #endregion
        #region Calc_PropCollisionPDO_OO
        public void Calc_PropCollisionPDO_OO()
        {
            // This copies the OO PDO proportion.
            if (RoadType != null)
            {
                PropCollisionPDO_OO = SVC_PDOTable[RoadType.Value, "OO"];
            }
        }
        #endregion
        #region Calc_NbrsvPDO_OO
        public void Calc_NbrsvPDO_OO()
        {
            // This scales the single-vehicle PDO count by the OO proportion.
            if (PropCollisionPDO_OO.HasValue() && SVC_Nbrsv_PDO.HasValue())
            {
                NbrsvPDO_OO = PropCollisionPDO_OO * SVC_Nbrsv_PDO;
            }
        }
        #endregion
        #region Calc_NbrsvTotal_OO
        public void Calc_NbrsvTotal_OO()
        {
            // This adds the OO FI and PDO counts.
            if (NbrsvFI_OO.HasValue() && NbrsvPDO_OO.HasValue())
            {
                NbrsvTotal_OO = NbrsvFI_OO + NbrsvPDO_OO;
            }
        }
        #endregion
        #region Calc_PropCollisionFI_OSVC
        public void Calc_PropCollisionFI_OSVC()
        {
            // This copies the OSVC FI proportion.
            if (RoadType != null)
            {
                PropCollisionFI_OSVC = SVC_FITable[RoadType.Value, "OSVC"];
            }
        }
        #endregion
        #region Calc_NbrsvFI_OSVC
        public void Calc_NbrsvFI_OSVC()
        {
            // This scales the single-vehicle FI count by the OSVC proportion.
            if (PropCollisionFI_OSVC.HasValue() && SVC_Nbrsv_FI.HasValue())
            {
                NbrsvFI_OSVC = PropCollisionFI_OSVC * SVC_Nbrsv_FI;
            }
        }
        #endregion
        #region Calc_PropCollisionPDO_OSVC
        public void Calc_PropCollisionPDO_OSVC()
        {
            // This copies the OSVC PDO proportion.
            if (RoadType != null)
            {
                PropCollisionPDO_OSVC = SVC_PDOTable[RoadType.Value, "OSVC"];
            }
        }
        #endregion
        #region Calc_NbrsvPDO_OSVC
        public void Calc_NbrsvPDO_OSVC()
        {
            // This scales the single-vehicle PDO count by the OSVC proportion.
            if (PropCollisionPDO_OSVC.HasValue() && SVC_Nbrsv_PDO.HasValue())
            {
                NbrsvPDO_OSVC = PropCollisionPDO_OSVC * SVC_Nbrsv_PDO;
            }
        }
        #endregion
        #region Calc_NbrsvTotal_OSVC
        public void Calc_NbrsvTotal_OSVC()
        {
            // This adds the OSVC FI and PDO counts.
            if (NbrsvFI_OSVC.HasValue() && NbrsvPDO_OSVC.HasValue())
            {
                NbrsvTotal_OSVC = NbrsvFI_OSVC + NbrsvPDO_OSVC;
            }
        }
        #endregion
        // MVC COLLISION
        #region Calc_MVCD_Nj_MajCom
        public void Calc_MVCD_Nj_MajCom()
        {
            // This is the rate per MajCom driveway for the road type; for 2U it is .158.
            if (RoadType != null)
            {
                MVCD_Nj_MajCom = MVC_NjTable[RoadType.Value, "MajCom"];
            }
        }
        #endregion
        #region Calc_MVCD_t_MajCom
        public void Calc_MVCD_t_MajCom()
        {
            // All seven exponent steps read the same MVC_tTable entry, so the exponent never
            // differs between driveway kinds.
            if (RoadType != null)
            {
                MVCD_t_MajCom = MVC_tTable[RoadType.Value];
            }
        }
        #endregion
        #region Calc_MVCD_Nbrdwy_MajCom
        public void Calc_MVCD_Nbrdwy_MajCom()
        {
            if (MajComDr.HasValue() && MVCD_Nj_MajCom.HasValue() && AADT.HasValue() && MVCD_t_MajCom.HasValue())
            {
                // Driveway crashes scale with the number of driveways and with AADT relative to
                // 15000, raised to t. For example, 2U with 3 major commercial driveways and AADT
                // 30000 (t=1) gives 3*.158*2 = .948.
                MVCD_Nbrdwy_MajCom = MajComDr * MVCD_Nj_MajCom * Math.Pow(AADT / 15000d, MVCD_t_MajCom);
            }
            else if (!MajComDr.HasValue() && MVCD_Nj_MajCom.HasValue() && AADT.HasValue() && MVCD_t_MajCom.HasValue())
            {
                // When the count has no value but the rate, AADT and exponent do, the count
                // becomes 0 so the sum can still form. If any of those three is missing, the old
                // value stays.
                MVCD_Nbrdwy_MajCom = 0;
            }
           
     
        }
        #endregion
        #region Calc_MVCD_Nj_MinCom
        public void Calc_MVCD_Nj_MinCom()
        {
            if (RoadType != null)
            {
                // This is the rate per MinCom driveway for the road type.
                MVCD_Nj_MinCom = MVC_NjTable[RoadType.Value, "MinCom"];
            }
        }
        #endregion
        #region Calc_MVCD_t_MinCom
        public void Calc_MVCD_t_MinCom()
        {
            if (RoadType != null)
            {
                // This is the shared driveway exponent for the road type.
                MVCD_t_MinCom = MVC_tTable[RoadType.Value];
            }
        }
        #endregion
        #region Calc_MVCD_Nbrdwy_MinCom
        public void Calc_MVCD_Nbrdwy_MinCom()
        {
            if (MinComDr.HasValue() && MVCD_Nj_MinCom.HasValue() && AADT.HasValue() && MVCD_t_MinCom.HasValue())
            {
                // For example, 2 driveways on 4U at AADT 20000 give 2 * .058 * 1.333^1.172 = .116
                // * 1.401 = .163.
                MVCD_Nbrdwy_MinCom = MinComDr * MVCD_Nj_MinCom * Math.Pow(AADT / 15000d, MVCD_t_MinCom);
            }
            else if (!MinComDr.HasValue() && MVCD_Nj_MinCom.HasValue() && AADT.HasValue() && MVCD_t_MinCom.HasValue())
            {
                // A missing count gives 0 under the same conditions as MajCom.
                MVCD_Nbrdwy_MinCom = 0;
            } 
        }
        #endregion
        #region Calc_MVCD_Nj_MajInd
        public void Calc_MVCD_Nj_MajInd()
        {
            if (RoadType != null)
            {
                // This is the rate per MajInd driveway for the road type.
                MVCD_Nj_MajInd = MVC_NjTable[RoadType.Value, "MajInd"];
            }
        }
        #endregion
        #region Calc_MVCD_t_MajInd
        public void Calc_MVCD_t_MajInd()
        {
            if (RoadType != null)
            {
                // This is the shared driveway exponent for the road type.
                MVCD_t_MajInd = MVC_tTable[RoadType.Value];
            }
        }
        #endregion
        #region Calc_MVCD_Nbrdwy_MajInd
        public void Calc_MVCD_Nbrdwy_MajInd()
        {
            if (MajIndDr.HasValue() && MVCD_Nj_MajInd.HasValue() && AADT.HasValue() && MVCD_t_MajInd.HasValue())
            {
                // This is the driveway number times the rate times (AADT/15000)^t; at AADT 15000
                // it is simply the number times the rate.
                MVCD_Nbrdwy_MajInd = MajIndDr * MVCD_Nj_MajInd * Math.Pow(AADT / 15000d, MVCD_t_MajInd);
            }
            else if (!MajIndDr.HasValue() && MVCD_Nj_MajInd.HasValue() && AADT.HasValue() && MVCD_t_MajInd.HasValue())
            {
                // A missing count gives 0 when the other factors are present.
                MVCD_Nbrdwy_MajInd = 0;
            }
        }
        #endregion
        #region Calc_MVCD_Nj_MinInd
        public void Calc_MVCD_Nj_MinInd()
        {
            if (RoadType != null)
            {
                // This is the rate per MinInd driveway for the road type.
                MVCD_Nj_MinInd = MVC_NjTable[RoadType.Value, "MinInd"];
            }
        }
        #endregion
        #region Calc_MVCD_t_MinInd
        public void Calc_MVCD_t_MinInd()
        {
            if (RoadType != null)
            {
                // This is the shared driveway exponent for the road type.
                MVCD_t_MinInd = MVC_tTable[RoadType.Value];
            }
        }
        #endregion
        #region Calc_MVCD_Nbrdwy_MinInd
        public void Calc_MVCD_Nbrdwy_MinInd()
        {
            if (MinIndDr.HasValue() && MVCD_Nj_MinInd.HasValue() && AADT.HasValue() && MVCD_t_MinInd.HasValue())
            {
                // This has the same form as the other kinds; halving AADT on 2U, where t is 1,
                // halves the count.
                MVCD_Nbrdwy_MinInd = MinIndDr * MVCD_Nj_MinInd * Math.Pow(AADT / 15000d, MVCD_t_MinInd);
            }
            else if (!MinIndDr.HasValue() && MVCD_Nj_MinInd.HasValue() && AADT.HasValue() && MVCD_t_MinInd.HasValue())
            {
                // A missing count gives 0 when the other factors are present.
                MVCD_Nbrdwy_MinInd = 0;
            }
        }
        #endregion
        #region Calc_MVCD_Nj_MajRes
        public void Calc_MVCD_Nj_MajRes()
        {
            if (RoadType != null)
            {
                // This is the rate per MajRes driveway for the road type.
                MVCD_Nj_MajRes = MVC_NjTable[RoadType.Value, "MajRes"];
            }
        }
        #endregion
        #region Calc_MVCD_t_MajRes
        public void Calc_MVCD_t_MajRes()
        {
            if (RoadType != null)
            {
                // This is the shared driveway exponent for the road type.
                MVCD_t_MajRes = MVC_tTable[RoadType.Value];
            }
        }
        #endregion
        #region Calc_MVCD_Nbrdwy_MajRes
        public void Calc_MVCD_Nbrdwy_MajRes()
        {
            if (MajResDr.HasValue() && MVCD_Nj_MajRes.HasValue() && AADT.HasValue() && MVCD_t_MajRes.HasValue())
            {
                // This has the same form as the other kinds.
                MVCD_Nbrdwy_MajRes = MajResDr * MVCD_Nj_MajRes * Math.Pow(AADT / 15000d, MVCD_t_MajRes);
            }
            else if (!MajResDr.HasValue() && MVCD_Nj_MajRes.HasValue() && AADT.HasValue() && MVCD_t_MajRes.HasValue())
            {
                // A missing count gives 0 when the other factors are present.
                MVCD_Nbrdwy_MajRes = 0;
            }
        }
        #endregion
        #region Calc_MVCD_Nj_MinRes
        public void Calc_MVCD_Nj_MinRes()
        {
            if (RoadType != null)
            {
                // This is the rate per MinRes driveway for the road type.
                MVCD_Nj_MinRes = MVC_NjTable[RoadType.Value, "MinRes"];
            }
        }
        #endregion
        #region Calc_MVCD_t_MinRes
        public void Calc_MVCD_t_MinRes()
        {
            if (RoadType != null)
            {
                // This is the shared driveway exponent for the road type.
                MVCD_t_MinRes = MVC_tTable[RoadType.Value];
            }
        }
        #endregion
        #region Calc_MVCD_Nbrdwy_MinRes
        public void Calc_MVCD_Nbrdwy_MinRes()
        {
            if (MinResDr.HasValue() && MVCD_Nj_MinRes.HasValue() && AADT.HasValue() && MVCD_t_MinRes.HasValue())
            {
                // This has the same form as the other kinds.
                MVCD_Nbrdwy_MinRes = MinResDr * MVCD_Nj_MinRes * Math.Pow(AADT / 15000d, MVCD_t_MinRes);
            }
            else if (!MinResDr.HasValue() && MVCD_Nj_MinRes.HasValue() && AADT.HasValue() && MVCD_t_MinRes.HasValue())
            {
                // A missing count gives 0 when the other factors are present.
                MVCD_Nbrdwy_MinRes = 0;
            }
        }
        #endregion
        #region Calc_MVCD_Nj_Other
        public void Calc_MVCD_Nj_Other()
        {
            if (RoadType != null)
            {
                // The other kind is stored under key O in MVC_NjTable.
                MVCD_Nj_Other = MVC_NjTable[RoadType.Value, "O"];
            }
        }
        #endregion
        #region Calc_MVCD_t_Other
        public void Calc_MVCD_t_Other()
        {
            if (RoadType != null)
            {
                // This is the shared driveway exponent for the road type.
                MVCD_t_Other = MVC_tTable[RoadType.Value];
            }
        }
        #endregion
        #region Calc_MVCD_Nbrdwy_Other
        public void Calc_MVCD_Nbrdwy_Other()
        {
            if (OtherDr.HasValue() && MVCD_Nj_Other.HasValue() && AADT.HasValue() && MVCD_t_Other.HasValue())
            {
                // This has the same form as the other kinds.
                MVCD_Nbrdwy_Other = OtherDr * MVCD_Nj_Other * Math.Pow(AADT / 15000d, MVCD_t_Other);
            }
            else if (!OtherDr.HasValue() && MVCD_Nj_Other.HasValue() && AADT.HasValue() && MVCD_t_Other.HasValue())
            {
                // A missing count gives 0 when the other factors are present.
                MVCD_Nbrdwy_Other = 0;
            }
        }
        #endregion
        #region Calc_MVCD_Nbrdwy_IniTotal
        public void Calc_MVCD_Nbrdwy_IniTotal()
        {
            if (MVCD_Nbrdwy_MajCom.HasValue() && MVCD_Nbrdwy_MinCom.HasValue() && MVCD_Nbrdwy_MajInd.HasValue() &&
                MVCD_Nbrdwy_MinInd.HasValue() && MVCD_Nbrdwy_MajRes.HasValue() && MVCD_Nbrdwy_MinRes.HasValue() &&
                MVCD_Nbrdwy_Other.HasValue())
            {
                // All seven driveway kinds must be set before the initial total exists.
                MVCD_Nbrdwy_IniTotal = MVCD_Nbrdwy_MajCom + MVCD_Nbrdwy_MinCom + MVCD_Nbrdwy_MajInd + MVCD_Nbrdwy_MinInd +
                    MVCD_Nbrdwy_MajRes + MVCD_Nbrdwy_MinRes + MVCD_Nbrdwy_Other;
            }
        }

        #endregion
        #region Calc_MVCD_k_Total
        /// <summary>
        /// This copies the driveway dispersion for the road type; for 5T it is .10.
        /// </summary>
        public void Calc_MVCD_k_Total()
        {
            if (RoadType != null)
            {
                MVCD_k_Total = MVC_kTable[RoadType.Value];
            }
        }
        #endregion
        #region Calc_MVCD_TotalCrashes_Total
        public void Calc_MVCD_TotalCrashes_Total()
        {
            // Always 1, with no road type needed.
            MVCD_TotalCrashes_Total = 1;
        }
        #endregion
        #region Calc_MVCD_AdjNbrdwy_Total
        /// <summary>
        /// This multiplies by 1, so it equals the initial driveway sum.
        /// </summary>
        public void Calc_MVCD_AdjNbrdwy_Total()
        {
            if (MVCD_Nbrdwy_IniTotal.HasValue() && MVCD_TotalCrashes_Total.HasValue())
            {
                MVCD_AdjNbrdwy_Total = MVCD_Nbrdwy_IniTotal * MVCD_TotalCrashes_Total;
            }
        }
        #endregion
        #region Calc_MVCD_Nbrdwy_Total
        /// <summary>
        /// For example, .948 * 1.12 * 1 = 1.062.
        /// </summary>
        public void Calc_MVCD_Nbrdwy_Total()
        {
            if (MVCD_AdjNbrdwy_Total.HasValue() && CMFcomb.HasValue() && Cr.HasValue())
            {
                MVCD_Nbrdwy_Total = MVCD_AdjNbrdwy_Total * CMFcomb * Cr;
            }
        }
        #endregion
        #region Calc_MVCD_TotalCrashes_FI
        public void Calc_MVCD_TotalCrashes_FI()
        {
            if (RoadType != null)
            {
                // The driveway FI and PDO shares are fixed per road type, not derived from
                // separate models. For each road type they add to 1.
                MVCD_TotalCrashes_FI = MVC_fdwyFITable[RoadType.Value];
            }
        }
        #endregion
        #region Calc_MVCD_AdjNbrdwy_FI
        /// <summary>
        /// For example, .948 * .323 = .306 for the 2U MajCom case.
        /// </summary>
        public void Calc_MVCD_AdjNbrdwy_FI()
        {
            if (MVCD_Nbrdwy_IniTotal.HasValue() && MVCD_TotalCrashes_FI.HasValue())
            {
                MVCD_AdjNbrdwy_FI = MVCD_Nbrdwy_IniTotal * MVCD_TotalCrashes_FI;
            }
        }
        #endregion
        #region Calc_MVCD_Nbrdwy_FI
        /// <summary>
        /// This applies CMFcomb and Cr to the driveway FI part.
        /// </summary>
        public void Calc_MVCD_Nbrdwy_FI()
        {
            if (MVCD_AdjNbrdwy_FI.HasValue() && CMFcomb.HasValue() && Cr.HasValue())
            {
                MVCD_Nbrdwy_FI = MVCD_AdjNbrdwy_FI * CMFcomb * Cr;
            }
        }
        #endregion
        #region Calc_MVCD_TotalCrashes_PDO
        /// <summary>
        /// This copies the PDO share, which is 1 minus the FI share for each road type; for 2U it
        /// is .677.
        /// </summary>
        public void Calc_MVCD_TotalCrashes_PDO()
        {
            if (RoadType != null)
            {
                MVCD_TotalCrashes_PDO = MVC_fdwyPDOTable[RoadType.Value];
            }
        }
        #endregion
        #region Calc_MVCD_AdjNbrdwy_PDO
        /// <summary>
        /// For example, .948 * .677 = .642.
        /// </summary>
        public void Calc_MVCD_AdjNbrdwy_PDO()
        {
            if (MVCD_Nbrdwy_IniTotal.HasValue() && MVCD_TotalCrashes_PDO.HasValue())
            {
                MVCD_AdjNbrdwy_PDO = MVCD_Nbrdwy_IniTotal * MVCD_TotalCrashes_PDO;
            }
        }
        #endregion
        #region Calc_MVCD_Nbrdwy_PDO
        /// <summary>
        /// This applies CMFcomb and Cr to the driveway PDO part.
        /// </summary>
        public void Calc_MVCD_Nbrdwy_PDO()
        {
            if (MVCD_AdjNbrdwy_PDO.HasValue() && CMFcomb.HasValue() && Cr.HasValue())
            {
                MVCD_Nbrdwy_PDO = MVCD_AdjNbrdwy_PDO * CMFcomb * Cr;
            }
        }
        #endregion
        #region Calc_Nbr
        public void Calc_Nbr()
        {
            if (MVCND_Nbrmv_Total.HasValue() && SVC_Nbrsv_Total.HasValue() && MVCD_Nbrdwy_Total.HasValue())
            {
                // The base count for the segment, used only to derive the pedestrian and bicycle
                // counts.
                Nbr = MVCND_Nbrmv_Total + SVC_Nbrsv_Total + MVCD_Nbrdwy_Total;
            }
        }
        #endregion
        #region Calc_fpedr
        public void Calc_fpedr()
        {
            if (RoadType != null && SpeedCategory.HasValue())
            {
                // Any speed above 30 maps to the int.MaxValue rows. A category of exactly 30 uses
                // the 30 row, so categories must be 30 or above 30 to match a key.
                fpedr = fpedrTable[RoadType.Value, (SpeedCategory > 30) ? int.MaxValue : SpeedCategory];
            }
        }
        #endregion
        #region Calc_Npedr
        /// <summary>
        /// For example, Nbr 2.5 with fpedr .036 gives .09.
        /// </summary>
        public void Calc_Npedr()
        {
            if (Nbr.HasValue() && fpedr.HasValue() && Cr.HasValue())
            {
                // Nbr already includes Cr, so Cr is not applied again.
                Npedr = Nbr * fpedr;
            }
        }
        #endregion
        #region Calc_fbiker
        /// <summary>
        /// This uses the same keying as fpedr; 2U gives .018 at 30 or below and .004 above 30.
        /// </summary>
        public void Calc_fbiker()
        {
            if (RoadType != null && SpeedCategory.HasValue())
            {
                fbiker = fbikerTable[RoadType.Value, (SpeedCategory > 30) ? int.MaxValue : SpeedCategory];
            }
        }
        #endregion
        #region Calc_Nbiker
        /// <summary>
        /// Cr must have a value here but is not multiplied in; for example, Nbr 2.5 * .018 = .045.
        /// </summary>
        public void Calc_Nbiker()
        {
            if (Nbr.HasValue() && fbiker.HasValue() && Cr.HasValue())
            {
                Nbiker = Nbr * fbiker;
            }
        }
        #endregion
        // Totals
        #region Calc_MVC_Subtotal_FI
        public void Calc_MVC_Subtotal_FI()
        {
            // All six FI collision counts and the driveway FI count must be present; if one is
            // missing, the old subtotal stays.
            if (NbrmvFI_RE.HasValue() && NbrmvFI_HO.HasValue() && NbrmvFI_A.HasValue() &&
                NbrmvFI_SSD.HasValue() && NbrmvFI_SOD.HasValue() && NbrmvFI_O.HasValue() &&
                MVCD_Nbrdwy_FI.HasValue())
            {
                MVC_Subtotal_FI = NbrmvFI_RE + NbrmvFI_HO + NbrmvFI_A +
                        NbrmvFI_SSD + NbrmvFI_SOD + NbrmvFI_O + MVCD_Nbrdwy_FI;
            }
        }
        #endregion
        #region Calc_MVC_Subtotal_PDO
        /// <summary>
        /// This adds the six PDO collision counts and the driveway PDO count.
        /// </summary>
        public void Calc_MVC_Subtotal_PDO()
        {
            if (NbrmvPDO_RE.HasValue() && NbrmvPDO_HO.HasValue() && NbrmvPDO_A.HasValue() &&
                NbrmvPDO_SSD.HasValue() && NbrmvPDO_SOD.HasValue() && NbrmvPDO_O.HasValue() &&
                MVCD_Nbrdwy_PDO.HasValue())
            {
                MVC_Subtotal_PDO = NbrmvPDO_RE + NbrmvPDO_HO + NbrmvPDO_A +
                        NbrmvPDO_SSD + NbrmvPDO_SOD + NbrmvPDO_O + MVCD_Nbrdwy_PDO;
            }
        }
        #endregion
        #region Calc_MVC_Subtotal_Total
        /// <summary>
        /// This adds the per-type FI + PDO sums, not MVCND_Nbrmv_Total, so it can differ from
        /// Nbrmv_Total plus the driveway count by rounding.
        /// </summary>
        public void Calc_MVC_Subtotal_Total()
        {
            if (NbrmvTotal_RE.HasValue() && NbrmvTotal_HO.HasValue() && NbrmvTotal_A.HasValue() &&
                NbrmvTotal_SSD.HasValue() && NbrmvTotal_SOD.HasValue() && NbrmvTotal_O.HasValue() &&
                MVCD_Nbrdwy_Total.HasValue())
            {
                MVC_Subtotal_Total = NbrmvTotal_RE + NbrmvTotal_HO + NbrmvTotal_A +
                        NbrmvTotal_SSD + NbrmvTotal_SOD + NbrmvTotal_O + MVCD_Nbrdwy_Total;
            }
        }
        #endregion
        #region Calc_SVC_Subtotal_FI
        /// <summary>
        /// For example, type counts summing to .2, Npedr .09 and Nbiker .045 give .335.
        /// </summary>
        public void Calc_SVC_Subtotal_FI()
        {
            if (NbrsvFI_An.HasValue() && NbrsvFI_FO.HasValue() && NbrsvFI_OO.HasValue() &&
                NbrsvFI_OSVC.HasValue() && Npedr.HasValue() && Nbiker.HasValue())
            {
                // Pedestrian and bicycle crashes are counted in FI and in the total but not in
                // PDO.
                SVC_Subtotal_FI = NbrsvFI_An + NbrsvFI_FO + NbrsvFI_OO +
                        NbrsvFI_OSVC + Npedr + Nbiker;
            }
        }
        #endregion
        #region Calc_SVC_Subtotal_PDO
        /// <summary>
        /// This adds only the four single-vehicle PDO counts.
        /// </summary>
        public void Calc_SVC_Subtotal_PDO()
        {
            if (NbrsvPDO_An.HasValue() && NbrsvPDO_FO.HasValue() && NbrsvPDO_OO.HasValue() &&
                NbrsvPDO_OSVC.HasValue())
            {
                SVC_Subtotal_PDO = NbrsvPDO_An + NbrsvPDO_FO + NbrsvPDO_OO +
                        NbrsvPDO_OSVC;
            }
        }
        #endregion
        #region Calc_SVC_Subtotal_Total
        /// <summary>
        /// This adds the four single-vehicle totals and the pedestrian and bicycle counts.
        /// </summary>
        public void Calc_SVC_Subtotal_Total()
        {
            if (NbrsvTotal_An.HasValue() && NbrsvTotal_FO.HasValue() && NbrsvTotal_OO.HasValue() &&
                NbrsvTotal_OSVC.HasValue() && Npedr.HasValue() && Nbiker.HasValue())
            {
                SVC_Subtotal_Total = NbrsvTotal_An + NbrsvTotal_FO + NbrsvTotal_OO +
                        NbrsvTotal_OSVC + Npedr + Nbiker;
            }
        }
        #endregion
        #region Calc_Total_FI
        /// <summary>
        /// For example, a multi-vehicle FI subtotal of .7 plus a single-vehicle FI subtotal of .335
        /// gives 1.035.
        /// </summary>
        public void Calc_Total_FI()
        {
            if (MVC_Subtotal_FI.HasValue() && SVC_Subtotal_FI.HasValue())
            {
                Total_FI = MVC_Subtotal_FI + SVC_Subtotal_FI;
            }
        }
        #endregion
        #region Calc_Total_PDO
        /// <summary>
        /// This adds the multi-vehicle and single-vehicle PDO subtotals.
        /// </summary>
        public void Calc_Total_PDO()
        {
            if (MVC_Subtotal_PDO.HasValue() && SVC_Subtotal_PDO.HasValue())
            {
                Total_PDO = MVC_Subtotal_PDO + SVC_Subtotal_PDO;
            }
        }
        #endregion
        #region Calc_Total_Total
        /// <summary>
        /// This adds the multi-vehicle and single-vehicle all-severity subtotals.
        /// </summary>
        public void Calc_Total_Total()
        {
            if (MVC_Subtotal_Total.HasValue() && SVC_Subtotal_Total.HasValue())
            {
                Total_Total = MVC_Subtotal_Total + SVC_Subtotal_Total;
            }
        }
        #endregion
        #region Calc_CrashRateFI
        public void Calc_CrashRateFI()
        {
            if (Total_FI.HasValue() && L.HasValue())
            {
                // Crashes per mile per year. L must be nonzero.
                CrashRateFI = Total_FI / L;
            }
        }
        #endregion
        #region Calc_CrashRatePDO
        /// <summary>
        /// For example, a PDO total of 2.1 on L .5 gives 4.2.
        /// </summary>
        public void Calc_CrashRatePDO()
        {
            if (Total_PDO.HasValue() && L.HasValue())
            {
                CrashRatePDO = Total_PDO / L;
            }
        }
        #endregion
        #region Calc_CrashRateTotal
        /// <summary>
        /// This divides the all-severity total by the rounded length.
        /// </summary>
        public void Calc_CrashRateTotal()
        {
            if (Total_Total.HasValue() && L.HasValue())
            {
                CrashRateTotal = Total_Total / L;
            }
        }
        #endregion
        #region Calc_Observed_MVCND_Total
        public void Calc_Observed_MVCND_Total()
        {
            // When only one of FI or PDO is given, the total is set to -666.
            if (Observed_MVCND_FI.HasValue() && Observed_MVCND_PDO.HasValue())
                Observed_MVCND_Total = Observed_MVCND_FI + Observed_MVCND_PDO;
            else if (Observed_MVCND_FI.HasValue() || Observed_MVCND_PDO.HasValue())
                Observed_MVCND_Total = -666;
        }
        #endregion
        #region Calc_Observed_MVCD_Total
        /// <summary>
        /// For example, FI 2 and PDO 5 give 7, FI 2 alone gives -666, and neither leaves the
        /// previous total.
        /// </summary>
        public void Calc_Observed_MVCD_Total()
        {
            if (Observed_MVCD_FI.HasValue() && Observed_MVCD_PDO.HasValue())
                Observed_MVCD_Total = Observed_MVCD_FI + Observed_MVCD_PDO;
            else if (Observed_MVCD_FI.HasValue() || Observed_MVCD_PDO.HasValue())
                Observed_MVCD_Total = -666;
        }
        #endregion
        #region Calc_Observed_SVC_Total
        /// <summary>
        /// This follows the same rules for the single-vehicle observed counts.
        /// </summary>
        public void Calc_Observed_SVC_Total()
        {
            if (Observed_SVC_FI.HasValue() && Observed_SVC_PDO.HasValue())
                Observed_SVC_Total = Observed_SVC_FI + Observed_SVC_PDO;
            else if (Observed_SVC_FI.HasValue() || Observed_SVC_PDO.HasValue())
                Observed_SVC_Total = -666;
        }
        #endregion
        /// <summary>
        /// Runs every step in dependency order. Each step reads outputs of earlier steps through
        /// their rounded getters, so moving a step above its inputs makes it use the previous run's
        /// values. For example, the FI share needs both initial FI and PDO counts, the PDO share
        /// needs the FI share, and the subtotals need the pedestrian and bicycle counts. Steps
        /// whose inputs are missing leave their output unchanged rather than clearing it.
        /// </summary>
        public override void Calc()
        {
            // The five factors and CMFcomb come first because every final count multiplies
            // CMFcomb.
            Calc_CMF1r();
            Calc_CMF2r();
            Calc_CMF3r();
            Calc_CMF4r();
            Calc_CMF5r();
            Calc_CMFcomb();
            // These are the coefficient lookups for all nine model and severity pairs, which the
            // initial counts below read.
            Calc_MVCND_a_Total();
            Calc_MVCND_b_Total();
            Calc_MVCND_k_Total();
            Calc_MVCND_a_FI();
            Calc_MVCND_b_FI();
            Calc_MVCND_k_FI();
            Calc_MVCND_a_PDO();
            Calc_MVCND_b_PDO();
            Calc_MVCND_k_PDO();
            Calc_SVC_a_Total();
            Calc_SVC_b_Total();
            Calc_SVC_k_Total();
            Calc_SVC_a_FI();
            Calc_SVC_b_FI();
            Calc_SVC_k_FI();
            Calc_SVC_a_PDO();
            Calc_SVC_b_PDO();
            Calc_SVC_k_PDO();
            // The initial counts need the coefficients above plus AADT and L.
            Calc_MVCND_IniNbrmv_Total();
            Calc_MVCND_IniNbrmv_FI();
            Calc_MVCND_IniNbrmv_PDO();
            Calc_SVC_IniNbrsv_Total();
            Calc_SVC_IniNbrsv_FI();
            Calc_SVC_IniNbrsv_PDO();
            // The shares run in the order total, FI, PDO within each model.
            Calc_MVCND_TotalCrashes_Total();
            Calc_MVCND_TotalCrashes_FI();
            Calc_MVCND_TotalCrashes_PDO();
            Calc_SVC_TotalCrashes_Total();
            Calc_SVC_TotalCrashes_FI();
            Calc_SVC_TotalCrashes_PDO();
            // Each adjusted count is the initial total times one of the shares.
            Calc_MVCND_AdjNbrmv_Total();
            Calc_MVCND_AdjNbrmv_FI();
            Calc_MVCND_AdjNbrmv_PDO();
            Calc_SVC_AdjNbrsv_Total();
            Calc_SVC_AdjNbrsv_FI();
            Calc_SVC_AdjNbrsv_PDO();
            // The final counts apply CMFcomb and Cr.
            Calc_MVCND_Nbrmv_Total();
            Calc_MVCND_Nbrmv_FI();
            Calc_MVCND_Nbrmv_PDO();
            Calc_SVC_Nbrsv_Total();
            Calc_SVC_Nbrsv_FI();
            Calc_SVC_Nbrsv_PDO();
            // These are the collision-type splits. Each proportion step precedes the count that
            // reads it, and each total follows its FI and PDO counts.
            Calc_PropCollisionFI_RE();
            Calc_NbrmvFI_RE();
            Calc_PropCollisionPDO_RE();
            Calc_NbrmvPDO_RE();
            Calc_NbrmvTotal_RE();
            Calc_PropCollisionFI_HO();
            Calc_NbrmvFI_HO();
            Calc_PropCollisionPDO_HO();
            Calc_NbrmvPDO_HO();
            Calc_NbrmvTotal_HO();
            Calc_PropCollisionFI_A();
            Calc_NbrmvFI_A();
            Calc_PropCollisionPDO_A();
            Calc_NbrmvPDO_A();
            Calc_NbrmvTotal_A();
            Calc_PropCollisionFI_SSD();
            Calc_NbrmvFI_SSD();
            Calc_PropCollisionPDO_SSD();
            Calc_NbrmvPDO_SSD();
            Calc_NbrmvTotal_SSD();
            Calc_PropCollisionFI_SOD();
            Calc_NbrmvFI_SOD();
            Calc_PropCollisionPDO_SOD();
            Calc_NbrmvPDO_SOD();
            Calc_NbrmvTotal_SOD();
            Calc_PropCollisionFI_O();
            Calc_NbrmvFI_O();
            Calc_PropCollisionPDO_O();
            Calc_NbrmvPDO_O();
            Calc_NbrmvTotal_O();
            // The single-vehicle splits read the final single-vehicle FI and PDO counts set above.
            Calc_PropCollisionFI_An();
            Calc_NbrsvFI_An();
            Calc_PropCollisionPDO_An();
            Calc_NbrsvPDO_An();
            Calc_NbrsvTotal_An();
            Calc_PropCollisionFI_FO();
            Calc_NbrsvFI_FO();
            Calc_PropCollisionPDO_FO();
            Calc_NbrsvPDO_FO();
            Calc_NbrsvTotal_FO();
            Calc_PropCollisionFI_OO();
            Calc_NbrsvFI_OO();
            Calc_PropCollisionPDO_OO();
            Calc_NbrsvPDO_OO();
            Calc_NbrsvTotal_OO();
            Calc_PropCollisionFI_OSVC();
            Calc_NbrsvFI_OSVC();
            Calc_PropCollisionPDO_OSVC();
            Calc_NbrsvPDO_OSVC();
            Calc_NbrsvTotal_OSVC();
            // For each of the seven driveway kinds, the rate, exponent and count steps run in that
            // order.
            Calc_MVCD_Nj_MajCom();
            Calc_MVCD_t_MajCom();
            Calc_MVCD_Nbrdwy_MajCom();
            Calc_MVCD_Nj_MinCom();
            Calc_MVCD_t_MinCom();
            Calc_MVCD_Nbrdwy_MinCom();
            Calc_MVCD_Nj_MajInd();
            Calc_MVCD_t_MajInd();
            Calc_MVCD_Nbrdwy_MajInd();
            Calc_MVCD_Nj_MinInd();
            Calc_MVCD_t_MinInd();
            Calc_MVCD_Nbrdwy_MinInd();
            Calc_MVCD_Nj_MajRes();
            Calc_MVCD_t_MajRes();
            Calc_MVCD_Nbrdwy_MajRes();
            Calc_MVCD_Nj_MinRes();
            Calc_MVCD_t_MinRes();
            Calc_MVCD_Nbrdwy_MinRes();
            Calc_MVCD_Nj_Other();
            Calc_MVCD_t_Other();
            Calc_MVCD_Nbrdwy_Other();
            // The driveway sum comes before the totals and the severity parts, all of which read
            // it.
            Calc_MVCD_Nbrdwy_IniTotal();
            Calc_MVCD_k_Total();
            Calc_MVCD_TotalCrashes_Total();
            Calc_MVCD_AdjNbrdwy_Total();
            Calc_MVCD_Nbrdwy_Total();
            Calc_MVCD_TotalCrashes_FI();
            Calc_MVCD_AdjNbrdwy_FI();
            Calc_MVCD_Nbrdwy_FI();
            Calc_MVCD_TotalCrashes_PDO();
            Calc_MVCD_AdjNbrdwy_PDO();
            Calc_MVCD_Nbrdwy_PDO();
            // Nbr needs all three final totals, and the pedestrian and bicycle counts need Nbr.
            Calc_Nbr();
            Calc_fpedr();
            Calc_Npedr();
            Calc_fbiker();
            Calc_Nbiker();
            // The subtotals, totals and rates each read the group computed just before them.
            Calc_MVC_Subtotal_FI();
            Calc_MVC_Subtotal_PDO();
            Calc_MVC_Subtotal_Total();
            Calc_SVC_Subtotal_FI();
            Calc_SVC_Subtotal_PDO();
            Calc_SVC_Subtotal_Total();
            Calc_Total_FI();
            Calc_Total_PDO();
            Calc_Total_Total();
            Calc_CrashRateFI();
            Calc_CrashRatePDO();
            Calc_CrashRateTotal();
            // The observed totals depend only on the entered counts, so running them last changes
            // no result above.
            Calc_Observed_MVCND_Total();
            Calc_Observed_MVCD_Total();
            Calc_Observed_SVC_Total();
        }

        #region SiteBase methods
        /// <summary>
        /// This returns the grand totals as (FI, PDO, total); FI and total include the pedestrian
        /// and bicycle counts.
        /// </summary>
        public override Tuple<double, double, double> GetPredictedCrashes()
        {
            return new Tuple<double, double, double>(Total_FI, Total_PDO, Total_Total);
        }
        /// <summary>
        /// The tuple order is non-driveway, single-vehicle, then driveway final counts. Any crash
        /// type other than FI and PDO gets the all-severity counts.
        /// </summary>
        public override Tuple<double, double, double> GetPredictedCrashes(CrashType crashType)
        {
            if (crashType == CrashType.FI)
                return new Tuple<double, double, double>(MVCND_Nbrmv_FI, SVC_Nbrsv_FI, MVCD_Nbrdwy_FI);

            if (crashType == CrashType.PDO)
                return new Tuple<double, double, double>(MVCND_Nbrmv_PDO, SVC_Nbrsv_PDO, MVCD_Nbrdwy_PDO);

            return new Tuple<double, double, double>(MVCND_Nbrmv_Total, SVC_Nbrsv_Total, MVCD_Nbrdwy_Total);
        }

        /// <summary>
        /// This sums the three final model counts and leaves out the pedestrian and bicycle counts,
        /// unlike GetPredictedCrashes().
        /// </summary>
        public override double GetTotalPredictedCrashes(CrashType crashType)
        {
            if (crashType == CrashType.FI)
                return (MVCND_Nbrmv_FI + SVC_Nbrsv_FI + MVCD_Nbrdwy_FI);

            if (crashType == CrashType.PDO)
                return (MVCND_Nbrmv_PDO + SVC_Nbrsv_PDO + MVCD_Nbrdwy_PDO);

            return (MVCND_Nbrmv_Total + SVC_Nbrsv_Total + MVCD_Nbrdwy_Total);
        }

        /// <summary>
        /// Adds the observed counts, including any -666 totals set by the observed-total steps.
        /// </summary>
        public override Tuple<double, double, double> GetObservedCrashes()
        {
            // The tuple is (FI, PDO, total), each summed over the three crash groups.
            return new Tuple<double, double, double>(
                Observed_MVCND_FI + Observed_MVCD_FI + Observed_SVC_FI,
                Observed_MVCND_PDO + Observed_MVCD_PDO + Observed_SVC_PDO,
                Observed_MVCND_Total + Observed_MVCD_Total + Observed_SVC_Total);
        }
        public override Tuple<double, double, double> GetObservedCrashes(CrashType crashType)
        {
            // The tuple order is non-driveway, single-vehicle, then driveway, matching the
            // predicted tuple.
            if (crashType == CrashType.FI)
                return new Tuple<double, double, double>(Observed_MVCND_FI, Observed_SVC_FI, Observed_MVCD_FI);

            if (crashType == CrashType.PDO)
                return new Tuple<double, double, double>(Observed_MVCND_PDO, Observed_SVC_PDO, Observed_MVCD_PDO);

            return new Tuple<double, double, double>(Observed_MVCND_Total, Observed_SVC_Total, Observed_MVCD_Total);
        }
        /// <summary>
        /// The driveway dispersion comes from one table, so the same value is returned for every
        /// severity.
        /// </summary>
        public override Tuple<double, double, double> Get_k(CrashType kType)
        {
            // For FI and PDO, the first two slots hold the severity-specific dispersions; the last
            // slot is always the driveway value.
            if (kType == CrashType.FI)
                return new Tuple<double, double, double>(MVCND_k_FI, SVC_k_FI, MVCD_k_Total);

            if (kType == CrashType.PDO)
                return new Tuple<double, double, double>(MVCND_k_PDO, SVC_k_PDO, MVCD_k_Total);

            return new Tuple<double, double, double>(MVCND_k_Total, SVC_k_Total, MVCD_k_Total);
        }

        public override double GetNpedNbike()
        {
            // Summed as stored, with rounding applied by the getters.
            return Npedr + Nbiker;
        }
        #endregion

        #endregion
    }
}
