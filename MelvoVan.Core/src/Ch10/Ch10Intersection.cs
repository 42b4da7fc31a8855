/*
 * Models one intersection site for a crash-prediction calculation. Inputs such as the intersection
 * type, two daily volumes, skew, turn-lane counts, lighting and the multiplier Ci come in through
 * setters that raise change notifications. Calc then runs a fixed chain. Four modification factors
 * are multiplied into a combined factor, and a log-linear formula on the two volumes gives a base
 * count. Static tables split that count into Total, FI and PDO parts, and each part is split again
 * by collision-type shares. Each step reads the rounded public getters of the step before it, so
 * the calls have to stay in Calc's order.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

namespace MelvoVan.Core.Ch10
{
    /// <summary>
    /// The class is marked for binary serialization and as a protobuf contract. Only members that
    /// carry ProtoMember tags 1 to 15, which are the inputs and the observed counts, take part in
    /// protobuf form. The computed outputs carry no tag and are rebuilt by Calc. All static tables
    /// are shared by every instance and are keyed by the non-null intersection type.
    /// </summary>
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class Ch10Intersection : SiteBase
    {

        /// <summary>
        /// Captures the code in parentheses that is made of one digit followed by two word
        /// characters. Against "Unsignalized three-leg intersection (3ST)", group 1 is "3ST". Each
        /// of the three type strings that follow ends in such a code, so each one matches. Text
        /// with no bracketed code of that shape does not match.
        /// </summary>
        public static Regex RegType = new Regex(@"\((\d\w\w)\)");

        /// <summary>
        /// Intersection Type Strings
        /// </summary>
        [XmlIgnore]
        public static string[]
             Ch10IntersectionTypesStr =
             new string[] { "Unsignalized three-leg intersection (3ST)",
            "Unsignalized four-leg intersection (4ST)",
            "Signalized four-leg intersection (4SG)"};

        /// <summary>
        /// CSD Table for Ch 10
        /// </summary>
        [XmlIgnore]
        public static TupleList<Ch10IntersectionTypes, String, double> CSDTable = new TupleList<Ch10IntersectionTypes, string, double>{
            {Ch10IntersectionTypes.Type3ST, "Total", 1.0 }, 
            {Ch10IntersectionTypes.Type3ST, "FI", 0.415 }, 
            {Ch10IntersectionTypes.Type3ST, "PDO", 0.585 },
            {Ch10IntersectionTypes.Type4ST, "Total", 1.0 }, 
            {Ch10IntersectionTypes.Type4ST, "FI", 0.431 }, 
            {Ch10IntersectionTypes.Type4ST, "PDO", 0.569 },
            {Ch10IntersectionTypes.Type4SG, "Total", 1.0 }, 
            {Ch10IntersectionTypes.Type4SG, "FI", 0.34 }, 
            {Ch10IntersectionTypes.Type4SG, "PDO", 0.66 }
        };

        /// <summary>
        /// CMF2i Table for Ch 10
        /// </summary>
        [XmlIgnore]
        public static TupleList<Ch10IntersectionTypes, int, double?> CMF2iTable = new TupleList<Ch10IntersectionTypes, int, double?>{
            { Ch10IntersectionTypes.Type3ST, 1, 0.56 }, 
            { Ch10IntersectionTypes.Type3ST, 2, 0.31 }, 
            { Ch10IntersectionTypes.Type3ST, 3, null }, 
            { Ch10IntersectionTypes.Type3ST, 4, null },
            { Ch10IntersectionTypes.Type4ST, 1, 0.72 }, 
            { Ch10IntersectionTypes.Type4ST, 2, 0.52 }, 
            { Ch10IntersectionTypes.Type4ST, 3, null }, 
            { Ch10IntersectionTypes.Type4ST, 4, null },
            { Ch10IntersectionTypes.Type4SG, 1, 0.82 }, 
            { Ch10IntersectionTypes.Type4SG, 2, 0.67 }, 
            { Ch10IntersectionTypes.Type4SG, 3, 0.55 }, 
            { Ch10IntersectionTypes.Type4SG, 4, 0.45 },
        };

        /// <summary>
        /// CMF3i Table for Ch 10
        /// </summary>
        [XmlIgnore]
        public static TupleList<Ch10IntersectionTypes, int, double?> CMF3iTable = new TupleList<Ch10IntersectionTypes, int, double?>{
            { Ch10IntersectionTypes.Type3ST, 1, 0.86 }, 
            { Ch10IntersectionTypes.Type3ST, 2, 0.74 }, 
            { Ch10IntersectionTypes.Type3ST, 3, null }, 
            { Ch10IntersectionTypes.Type3ST, 4, null },
            { Ch10IntersectionTypes.Type4ST, 1, 0.86 }, 
            { Ch10IntersectionTypes.Type4ST, 2, 0.74 }, 
            { Ch10IntersectionTypes.Type4ST, 3, null }, 
            { Ch10IntersectionTypes.Type4ST, 4, null },
            { Ch10IntersectionTypes.Type4SG, 1, 0.96 }, 
            { Ch10IntersectionTypes.Type4SG, 2, 0.92 }, 
            { Ch10IntersectionTypes.Type4SG, 3, 0.88 }, 
            { Ch10IntersectionTypes.Type4SG, 4, 0.85 },
        };

        /// <summary>
        /// pni Table for Ch 10
        /// </summary>
        [XmlIgnore]
        public static TupleList<Ch10IntersectionTypes, double> pniTable = new TupleList<Ch10IntersectionTypes, double>{
            { Ch10IntersectionTypes.Type3ST, 0.260 }, 
            { Ch10IntersectionTypes.Type4ST, 0.244 }, 
            { Ch10IntersectionTypes.Type4SG, 0.286 }, 
        };

        /// <summary>
        /// TotalTable for Ch 10
        /// </summary>
        [XmlIgnore]
        public static TupleList<Ch10IntersectionTypes, String, double> TotalTable = new TupleList<Ch10IntersectionTypes, string, double>{
            {Ch10IntersectionTypes.Type3ST, "An", 1.9 }, 
            {Ch10IntersectionTypes.Type3ST, "B", 0.1 }, 
            {Ch10IntersectionTypes.Type3ST, "Pe", 0.1 },
            {Ch10IntersectionTypes.Type3ST, "Ov", 1.3 }, 
            {Ch10IntersectionTypes.Type3ST, "RoR", 24.4 }, 
            {Ch10IntersectionTypes.Type3ST, "OSVC", 1.6 },
            {Ch10IntersectionTypes.Type3ST, "TSVC", 29.4 }, 
            {Ch10IntersectionTypes.Type3ST, "A", 23.7 }, 
            {Ch10IntersectionTypes.Type3ST, "HO", 5.2 },
            {Ch10IntersectionTypes.Type3ST, "RE", 27.8 }, 
            {Ch10IntersectionTypes.Type3ST, "SS", 9.7 }, 
            {Ch10IntersectionTypes.Type3ST, "OMVC", 4.2 },
            {Ch10IntersectionTypes.Type3ST, "TMVC", 70.6 }, 
            
            {Ch10IntersectionTypes.Type4ST, "An", 1.0 }, 
            {Ch10IntersectionTypes.Type4ST, "B", 0.1 }, 
            {Ch10IntersectionTypes.Type4ST, "Pe", 0.1 },
            {Ch10IntersectionTypes.Type4ST, "Ov", 0.5 }, 
            {Ch10IntersectionTypes.Type4ST, "RoR", 12.2 }, 
            {Ch10IntersectionTypes.Type4ST, "OSVC", 0.8 },
            {Ch10IntersectionTypes.Type4ST, "TSVC", 14.7 }, 
            {Ch10IntersectionTypes.Type4ST, "A", 43.1 }, 
            {Ch10IntersectionTypes.Type4ST, "HO", 4.0 },
            {Ch10IntersectionTypes.Type4ST, "RE", 24.2 }, 
            {Ch10IntersectionTypes.Type4ST, "SS", 10.1 }, 
            {Ch10IntersectionTypes.Type4ST, "OMVC", 3.9 },
            {Ch10IntersectionTypes.Type4ST, "TMVC", 85.3 }, 
            
            {Ch10IntersectionTypes.Type4SG, "An", 0.2 }, 
            {Ch10IntersectionTypes.Type4SG, "B", 0.1 }, 
            {Ch10IntersectionTypes.Type4SG, "Pe", 0.1 },
            {Ch10IntersectionTypes.Type4SG, "Ov", 0.3 }, 
            {Ch10IntersectionTypes.Type4SG, "RoR", 6.4 }, 
            {Ch10IntersectionTypes.Type4SG, "OSVC", 0.5 },
            {Ch10IntersectionTypes.Type4SG, "TSVC", 7.6 }, 
            {Ch10IntersectionTypes.Type4SG, "A", 27.4 }, 
            {Ch10IntersectionTypes.Type4SG, "HO", 5.4 },
            {Ch10IntersectionTypes.Type4SG, "RE", 42.6 }, 
            {Ch10IntersectionTypes.Type4SG, "SS", 11.8 }, 
            {Ch10IntersectionTypes.Type4SG, "OMVC", 5.2 },
            {Ch10IntersectionTypes.Type4SG, "TMVC", 92.4 }, 
        };

        /// <summary>
        /// FI Table for Ch 10
        /// </summary>
        [XmlIgnore]
        public static TupleList<Ch10IntersectionTypes, String, double> FITable = new TupleList<Ch10IntersectionTypes, string, double>{
            {Ch10IntersectionTypes.Type3ST, "An", 0.8 }, 
            {Ch10IntersectionTypes.Type3ST, "B", 0.1 }, 
            {Ch10IntersectionTypes.Type3ST, "Pe", 0.1 },
            {Ch10IntersectionTypes.Type3ST, "Ov", 2.2 }, 
            {Ch10IntersectionTypes.Type3ST, "RoR", 24.0 }, 
            {Ch10IntersectionTypes.Type3ST, "OSVC", 1.1 },
            {Ch10IntersectionTypes.Type3ST, "TSVC", 28.3 }, 
            {Ch10IntersectionTypes.Type3ST, "A", 27.5 }, 
            {Ch10IntersectionTypes.Type3ST, "HO", 8.1 },
            {Ch10IntersectionTypes.Type3ST, "RE", 26 }, 
            {Ch10IntersectionTypes.Type3ST, "SS", 5.1 }, 
            {Ch10IntersectionTypes.Type3ST, "OMVC", 5 },
            {Ch10IntersectionTypes.Type3ST, "TMVC", 71.7 }, 
            
            {Ch10IntersectionTypes.Type4ST, "An", 0.6 }, 
            {Ch10IntersectionTypes.Type4ST, "B", 0.1 }, 
            {Ch10IntersectionTypes.Type4ST, "Pe", 0.1 },
            {Ch10IntersectionTypes.Type4ST, "Ov", 0.6 }, 
            {Ch10IntersectionTypes.Type4ST, "RoR", 9.4 }, 
            {Ch10IntersectionTypes.Type4ST, "OSVC", 0.4 },
            {Ch10IntersectionTypes.Type4ST, "TSVC", 11.2 }, 
            {Ch10IntersectionTypes.Type4ST, "A", 53.2 }, 
            {Ch10IntersectionTypes.Type4ST, "HO", 6.0 },
            {Ch10IntersectionTypes.Type4ST, "RE", 21.0 }, 
            {Ch10IntersectionTypes.Type4ST, "SS", 4.4 }, 
            {Ch10IntersectionTypes.Type4ST, "OMVC", 4.2 },
            {Ch10IntersectionTypes.Type4ST, "TMVC", 88.8 }, 
            
            {Ch10IntersectionTypes.Type4SG, "An", 0 }, 
            {Ch10IntersectionTypes.Type4SG, "B", 0.1 }, 
            {Ch10IntersectionTypes.Type4SG, "Pe", 0.1 },
            {Ch10IntersectionTypes.Type4SG, "Ov", 0.3 }, 
            {Ch10IntersectionTypes.Type4SG, "RoR", 3.2 }, 
            {Ch10IntersectionTypes.Type4SG, "OSVC", 0.3 },
            {Ch10IntersectionTypes.Type4SG, "TSVC", 4 }, 
            {Ch10IntersectionTypes.Type4SG, "A", 33.6 }, 
            {Ch10IntersectionTypes.Type4SG, "HO", 8.0 },
            {Ch10IntersectionTypes.Type4SG, "RE", 40.3 }, 
            {Ch10IntersectionTypes.Type4SG, "SS", 5.1 }, 
            {Ch10IntersectionTypes.Type4SG, "OMVC", 9 },
            {Ch10IntersectionTypes.Type4SG, "TMVC", 96 }, 
        };

        /// <summary>
        /// PDO Table for Ch 10
        /// </summary>
        [XmlIgnore]
        public static TupleList<Ch10IntersectionTypes, String, double> PDOTable = new TupleList<Ch10IntersectionTypes, string, double>{
            {Ch10IntersectionTypes.Type3ST, "An", 2.6 }, 
            {Ch10IntersectionTypes.Type3ST, "B", 0.1 }, 
            {Ch10IntersectionTypes.Type3ST, "Pe", 0.1 },
            {Ch10IntersectionTypes.Type3ST, "Ov", 0.7 }, 
            {Ch10IntersectionTypes.Type3ST, "RoR", 24.7 }, 
            {Ch10IntersectionTypes.Type3ST, "OSVC", 2 },
            {Ch10IntersectionTypes.Type3ST, "TSVC", 30.2 }, 
            {Ch10IntersectionTypes.Type3ST, "A", 21.0 }, 
            {Ch10IntersectionTypes.Type3ST, "HO", 3.2 },
            {Ch10IntersectionTypes.Type3ST, "RE", 29.2 }, 
            {Ch10IntersectionTypes.Type3ST, "SS", 13.1 }, 
            {Ch10IntersectionTypes.Type3ST, "OMVC", 3.3 },
            {Ch10IntersectionTypes.Type3ST, "TMVC", 69.8 }, 
            
            {Ch10IntersectionTypes.Type4ST, "An", 1.4 }, 
            {Ch10IntersectionTypes.Type4ST, "B", 0.1 }, 
            {Ch10IntersectionTypes.Type4ST, "Pe", 0.1 },
            {Ch10IntersectionTypes.Type4ST, "Ov", 0.4 }, 
            {Ch10IntersectionTypes.Type4ST, "RoR", 14.4 }, 
            {Ch10IntersectionTypes.Type4ST, "OSVC", 1 },
            {Ch10IntersectionTypes.Type4ST, "TSVC", 17.4 }, 
            {Ch10IntersectionTypes.Type4ST, "A", 35.4 }, 
            {Ch10IntersectionTypes.Type4ST, "HO", 2.5 },
            {Ch10IntersectionTypes.Type4ST, "RE", 26.6 }, 
            {Ch10IntersectionTypes.Type4ST, "SS", 14.4 }, 
            {Ch10IntersectionTypes.Type4ST, "OMVC", 3.7 },
            {Ch10IntersectionTypes.Type4ST, "TMVC", 82.6 }, 
            
            {Ch10IntersectionTypes.Type4SG, "An", 0.3 }, 
            {Ch10IntersectionTypes.Type4SG, "B", 0.1 }, 
            {Ch10IntersectionTypes.Type4SG, "Pe", 0.1 },
            {Ch10IntersectionTypes.Type4SG, "Ov", 0.3 }, 
            {Ch10IntersectionTypes.Type4SG, "RoR", 8.1 }, 
            {Ch10IntersectionTypes.Type4SG, "OSVC", 1.8 },
            {Ch10IntersectionTypes.Type4SG, "TSVC", 10.7 }, 
            {Ch10IntersectionTypes.Type4SG, "A", 24.2 }, 
            {Ch10IntersectionTypes.Type4SG, "HO", 4.0 },
            {Ch10IntersectionTypes.Type4SG, "RE", 43.8 }, 
            {Ch10IntersectionTypes.Type4SG, "SS", 15.3 }, 
            {Ch10IntersectionTypes.Type4SG, "OMVC", 2.0 },
            {Ch10IntersectionTypes.Type4SG, "TMVC", 89.3 }, 
        };

        /// <summary>
        /// The two street names only label the site. SiteName joins them as Major/Minor when both
        /// are non-empty and the site is not a child, and Duplicate prefixes the major name on
        /// copies.
        /// </summary>
        private string _MajorStreet;
        private string _MinorStreet;
        /// <summary>
        /// None of the Calc steps read the city. It is carried along only by the copy constructor
        /// and by InheritFromParent.
        /// </summary>
        private string _City;
        /// <summary>
        /// Stays null until a type is chosen. Every table lookup and every type-specific formula
        /// checks it first and, while it is null, skips its write, so earlier outputs stay in
        /// place. A non-null value is the first key of every static table.
        /// </summary>
        private Ch10IntersectionTypes? _IntersectionType;
        /// <summary>
        /// The major and minor volumes feed the two logarithms in Calc_Nspfint_Total.
        /// InheritFromParent copies a parent's volume only when the child's own value fails
        /// HasValue(), whereas the copy constructor always copies both.
        /// </summary>
        private long _AADTmajor;
        private long _AADTminor;
        /// <summary>
        /// Starts at 0 from the constructor. Calc_CMF1i raises e to the power of a small multiple
        /// of this value for the two unsignalized types, so a skew of 0 would make that factor
        /// exactly 1.
        /// </summary>
        private int _SkewAngle;
        /// <summary>
        /// Used as the row key, 1 to 4, into CMF2iTable. Counts of zero or below skip the table and
        /// give CMF2i exactly 1.0.
        /// </summary>
        private int _NLTLanes;
        /// <summary>
        /// Used as the row key, 1 to 4, into CMF3iTable, with the same rule: a count that is not
        /// above zero gives CMF3i 1.0.
        /// </summary>
        private int _NRTLanes;
        /// <summary>
        /// When true, CMF4i becomes 1 − 0.38 × pni. When false, CMF4i is 1.0. Either way this
        /// happens only when a type is set.
        /// </summary>
        private bool _LightingPresent;
        /// <summary>
        /// Multiplier applied to all three Npredint results. The constructor starts it at 1.0, so
        /// by default the product passes through unchanged.
        /// </summary>
        private double _Ci;
        /// <summary>
        /// Holds only a user-entered override. The pni getter returns it only while OverrideLocals
        /// is on and this field passes HasValue(); otherwise the getter reads pniTable by type.
        /// </summary>
        private double _pni;
        // Crash modification factors (CMF)
        private double _CMF1i;
        private double _CMF2i;
        private double _CMF3i;
        private double _CMF4i;
        /// <summary>
        /// The product of the four rounded factors, stored raw. It is read back to two places by
        /// the CMFcomb getter.
        /// </summary>
        private double _CMFcomb;

        /// <summary>
        /// Base count from the volume formula, before the severity share, the combined factor and
        /// Ci are applied.
        /// </summary>
        private double _Nspfint_Total;
        /// <summary>
        /// Depends only on the type: 0.54, 0.24 or 0.11. Get_k is the only reader in this class.
        /// </summary>
        private double _k_Total;
        /// <summary>
        /// The severity share for the Total row, read from CSDTable. It is 1.0 for every type.
        /// </summary>
        private double _CSD_Total;
        /// <summary>
        /// Base count times the Total share. Because that share is 1.0, this equals Nspfint_Total.
        /// </summary>
        private double _NspfintBySD_Total;
        /// <summary>
        /// Final predicted Total count: NspfintBySD_Total × CMFcomb × Ci. Every Total-severity
        /// collision-type count is this value times a share.
        /// </summary>
        private double _Npredint_Total;

        /// <summary>
        /// The FI share, the base count times that share, and the final FI prediction. Calc fills
        /// them in that order.
        /// </summary>
        private double _CSD_FI;
        private double _NspfintBySD_FI;
        private double _Npredint_FI;

        /// <summary>
        /// The PDO equivalents of the FI trio. For each type the PDO share plus the FI share equals
        /// the Total share of 1.0.
        /// </summary>
        private double _CSD_PDO;
        private double _NspfintBySD_PDO;
        private double _Npredint_PDO;

        // An
        private double _PropCollisionTotal_An;
        /// <summary>
        /// Each collision-type group pairs a share field, which is the table percent divided by
        /// 100, with a count field that is the share times the matching severity prediction. There
        /// is one pair per severity (Total, FI and PDO), and thirteen groups starting with An.
        /// </summary>
        private double _NpredintTotal_An;

        private double _PropCollisionFI_An;
        private double _NpredintFI_An;

        private double _PropCollisionPDO_An;
        private double _NpredintPDO_An;

        // B
        private double _PropCollisionTotal_B;
        private double _NpredintTotal_B;

        private double _PropCollisionFI_B;
        private double _NpredintFI_B;

        private double _PropCollisionPDO_B;
        private double _NpredintPDO_B;

        // Pe
        private double _PropCollisionTotal_Pe;
        private double _NpredintTotal_Pe;

        private double _PropCollisionFI_Pe;
        private double _NpredintFI_Pe;

        private double _PropCollisionPDO_Pe;
        private double _NpredintPDO_Pe;

        // Ov
        private double _PropCollisionTotal_Ov;
        private double _NpredintTotal_Ov;

        private double _PropCollisionFI_Ov;
        private double _NpredintFI_Ov;

        private double _PropCollisionPDO_Ov;
        private double _NpredintPDO_Ov;

        // RoR
        private double _PropCollisionTotal_RoR;
        private double _NpredintTotal_RoR;

        private double _PropCollisionFI_RoR;
        private double _NpredintFI_RoR;

        private double _PropCollisionPDO_RoR;
        private double _NpredintPDO_RoR;

        // OSVC
        private double _PropCollisionTotal_OSVC;
        private double _NpredintTotal_OSVC;

        private double _PropCollisionFI_OSVC;
        private double _NpredintFI_OSVC;

        private double _PropCollisionPDO_OSVC;
        private double _NpredintPDO_OSVC;

        // TSVC
        private double _PropCollisionTotal_TotalSVC;
        /// <summary>
        /// Loaded from the TSVC table rows, not summed from the six single-vehicle groups above. In
        /// every table the six single-vehicle percents do add up to the TSVC row.
        /// </summary>
        private double _NpredintTotal_TotalSVC;

        private double _PropCollisionFI_TotalSVC;
        private double _NpredintFI_TotalSVC;

        private double _PropCollisionPDO_TotalSVC;
        private double _NpredintPDO_TotalSVC;

        // A
        private double _PropCollisionTotal_A;
        private double _NpredintTotal_A;

        private double _PropCollisionFI_A;
        private double _NpredintFI_A;

        private double _PropCollisionPDO_A;
        private double _NpredintPDO_A;

        // HO
        private double _PropCollisionTotal_HO;
        private double _NpredintTotal_HO;

        private double _PropCollisionFI_HO;
        private double _NpredintFI_HO;

        private double _PropCollisionPDO_HO;
        private double _NpredintPDO_HO;

        // RE
        private double _PropCollisionTotal_RE;
        private double _NpredintTotal_RE;

        private double _PropCollisionFI_RE;
        private double _NpredintFI_RE;

        private double _PropCollisionPDO_RE;
        private double _NpredintPDO_RE;

        // SS
        private double _PropCollisionTotal_SS;
        private double _NpredintTotal_SS;

        private double _PropCollisionFI_SS;
        private double _NpredintFI_SS;

        private double _PropCollisionPDO_SS;
        private double _NpredintPDO_SS;


        // OMVC
        private double _PropCollisionTotal_OMVC;
        private double _NpredintTotal_OMVC;

        private double _PropCollisionFI_OMVC;
        private double _NpredintFI_OMVC;

        private double _PropCollisionPDO_OMVC;
        private double _NpredintPDO_OMVC;

        // TMVC
        private double _PropCollisionTotal_TotalMVC;
        /// <summary>
        /// Loaded from the TMVC table rows. In every table the five multi-vehicle percents add up
        /// to TMVC, and TSVC plus TMVC equals 100.
        /// </summary>
        private double _NpredintTotal_TotalMVC;

        private double _PropCollisionFI_TotalMVC;
        private double _NpredintFI_TotalMVC;

        private double _PropCollisionPDO_TotalMVC;
        private double _NpredintPDO_TotalMVC;

        /// <summary>
        /// The only integer outputs. FI and PDO are entered by the user, and Calc_Observed_Total
        /// derives Total from them.
        /// </summary>
        private int _Observed_FI;
        private int _Observed_PDO;
        private int _Observed_Total;

        /// <summary>
        /// Instantiate a new Ch 10 Intersection
        /// </summary>
        public Ch10Intersection()
            : base()
        {
            // init values
            _SkewAngle = 0;
            // Lane counts start at 0, which Calc_CMF2i and Calc_CMF3i treat as not above zero,
            // giving a factor of 1.0.
            _NLTLanes = 0;
            _NRTLanes = 0;

            // _AnalysisYear comes from the base class. Defaulting it to the current year also
            // supplies the year appended to the "Additional Year" label that SiteName shows for
            // child sites.
            _AnalysisYear = DateTime.Today.Year;

            // Starting Ci at 1.0 lets the three Npredint products run unscaled until a different
            // multiplier is entered.
            _Ci = 1.0;

        }

        /// <summary>
        /// Create a new Ch 10 Intersection with an existing one being the starting point
        /// </summary>
        /// <param name="intersection"></param>
        public Ch10Intersection(Ch10Intersection intersection)
            : this()
        {
            // Chains to the parameterless constructor first, so anything not copied below keeps
            // that constructor's values. The pni override, OverrideLocals, observed counts and
            // computed outputs are not taken from the source, the analysis year is the current
            // one, and nothing is recalculated here.
            _MajorStreet = intersection.MajorStreet;
            _MinorStreet = intersection.MinorStreet;
            _City = intersection.City;

            // Copies the nullable type as-is, so a source with no type yields a copy with no type.
            _IntersectionType = intersection.IntersectionType;

            // Unlike InheritFromParent, both volumes are copied unconditionally and overwrite the
            // constructor's defaults.
            _AADTmajor = intersection.AADTmajor;
            _AADTminor = intersection.AADTminor;

            _SkewAngle = intersection.SkewAngle;
            _NLTLanes = intersection.NLTLanes;
            _NRTLanes = intersection.NRTLanes;

            _LightingPresent = intersection.LightingPresent;

            // Reads the public Ci getter, so the copy receives the source multiplier rounded to
            // two places. For example, a source holding 1.234 gives the copy 1.23.
            _Ci = intersection.Ci;
        }

        /// <summary>
        /// Rebuilds a child site from its parent and then recalculates. A null parent leaves this
        /// instance untouched and skips Calc. A parent of any other SiteBase type makes the cast
        /// throw InvalidCastException. Inputs are written to the fields directly, so they raise no
        /// change notifications of their own.
        /// </summary>
        public override void InheritFromParent(SiteBase parent)
        {
            if (parent != null)
            {
                // An explicit cast, so a mismatched parent type fails with InvalidCastException.
                var inter = (Ch10Intersection)parent;

                // inherit from intersection
                _MajorStreet = inter.MajorStreet;
                _MinorStreet = inter.MinorStreet;
                _City = inter.City;

                // The type always follows the parent, even when the child already had one, so the
                // table keys used by the final Calc are the parent's.
                _IntersectionType = inter.IntersectionType;

                // Skew, both lane counts and lighting are overwritten from the parent every time,
                // whatever values the child held.
                _SkewAngle = inter.SkewAngle;
                _NLTLanes = inter.NLTLanes;
                _NRTLanes = inter.NRTLanes;

                _LightingPresent = inter.LightingPresent;

                // Ci comes through the parent's rounded getter. The next steps copy OverrideLocals
                // and then set _pni from the parent's pni getter. That getter returns the override
                // rounded to three places when the parent overrides, otherwise the parent's table
                // value, or -666 when the parent has no type. The child therefore stores an
                // effective value, not the parent's raw override.
                _Ci = inter.Ci;

                // override locals
                OverrideLocals = inter.OverrideLocals;

                // pni (depends on override value)
                _pni = inter.pni;

                // AADT's
                if (_AADTmajor.HasValue() == false)
                {
                    // The child's volumes survive when they pass HasValue(). Only volumes that
                    // fail that check are taken from the parent, in contrast with the inputs
                    // above, which are always replaced.
                    _AADTmajor = inter.AADTmajor;
                }

                if (_AADTminor.HasValue() == false)
                {
                    _AADTminor = inter.AADTminor;
                }

                // Npred
                _NexpectedPerYr_FI = inter._NexpectedPerYr_FI;
                // These expected-per-year values are copied from the parent as they are, since no
                // Calc step here computes them. The Calc call that follows then rebuilds every
                // output from the merged inputs.
                _NexpectedPerYr_PDO = inter._NexpectedPerYr_PDO;
                _NexpectedPerYr_Total = inter._NexpectedPerYr_Total;

                // recalc all
                Calc();
            }
        }

        /// <summary>
        /// Makes a shallow copy with MemberwiseClone. Every field, computed outputs included,
        /// carries over, so the duplicate shows the same results without running Calc.
        /// Reference-type fields end up shared by both objects.
        /// </summary>
        public override SiteBase Duplicate()
        {
            // The clone shares the original's strings and any other references, but because it is
            // a separate object, its setters change only its own fields.
            Ch10Intersection inter = (Ch10Intersection)MemberwiseClone();

            // Modify the ID
            inter.ID = Guid.NewGuid();

            // Child duplicates keep their street names unchanged, since SiteName ignores those
            // names for children.
            if (IsChild == false)
            {
                // Renaming applies only when both names are present. For example, major "Main" and
                // minor "Oak" become "Copy of Main" and "Oak", so SiteName reads "Copy of
                // Main/Oak".
                if (String.IsNullOrEmpty(this._MajorStreet) == false && String.IsNullOrEmpty(this._MinorStreet) == false)
                {
                    inter.MajorStreet = "Copy of " + this.MajorStreet;
                }
                else
                {
                    // When either name is empty, both are replaced. The copy then has two
                    // non-empty names and SiteName reads "Copy of /Intersection".
                    inter.MajorStreet = "Copy of ";
                    inter.MinorStreet = "Intersection";
                }
            }

            return inter;
        }

        public override String SiteName
        {
            get
            {
                // A top-level site with both names shows them joined by a slash. A top-level site
                // missing either name falls through to the plain "Intersection" label.
                if (IsChild == false && String.IsNullOrEmpty(_MajorStreet) == false && String.IsNullOrEmpty(_MinorStreet) == false)
                {
                    return String.Format("{0}/{1}", _MajorStreet, _MinorStreet);
                }
                else if (IsChild == true)
                {
                    // A child ignores the street names. It shows "Additional Year", with " - " and
                    // the year appended only when _AnalysisYear passes HasValue().
                    return "Additional Year" + (_AnalysisYear.HasValue() ? " - " + _AnalysisYear : String.Empty);
                }

                // default
                return "Intersection";
            }
        }

        /// <summary>
        /// Protobuf tag numbers identify the stored fields. Renumbering them would make previously
        /// serialized data load into different properties. IsRequired makes the value be written
        /// even when it equals the default.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true)]
        public String MajorStreet
        {
            get { return _MajorStreet; }
            set
            {
                // Notifies only on a real change. Street-name changes also raise SiteName because
                // the label is built from them. Input setters pass true as the second argument to
                // OnPropertyChanged, and the computed outputs further down never do.
                if (_MajorStreet != value)
                {
                    _MajorStreet = value;
                    OnPropertyChanged("MajorStreet", true);
                    OnPropertyChanged("SiteName");
                }
            }
        }

        [ProtoBuf.ProtoMember(2, IsRequired = true)]
        public String MinorStreet
        {
            get { return _MinorStreet; }
            set
            {
                if (_MinorStreet != value)
                {
                    _MinorStreet = value;
                    OnPropertyChanged("MinorStreet", true);
                    OnPropertyChanged("SiteName");
                }
            }
        }

        /// <summary>
        /// The city plays no part in SiteName, so only its own change is raised.
        /// </summary>
        [ProtoBuf.ProtoMember(3, IsRequired = true)]
        public String City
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

        [ProtoBuf.ProtoMember(4, IsRequired = true)]
        public Ch10IntersectionTypes? IntersectionType
        {
            get { return _IntersectionType; }
            set
            {
                // Changing the type also raises pni, because without an override pni is read from
                // pniTable by type. The setter body itself calls no Calc_ method.
                if (this._IntersectionType != value)
                {
                    _IntersectionType = value;
                    OnPropertyChanged("IntersectionType", true);
                    OnPropertyChanged("pni", true);
                }
            }
        }

        [ProtoBuf.ProtoMember(5, IsRequired = true)]
        public long AADTmajor
        {
            get { return _AADTmajor; }
            set
            {
                // Only a changed value is stored and announced. The volume is read through
                // Math.Log in Calc_Nspfint_Total.
                if (_AADTmajor != value)
                {
                    _AADTmajor = value;
                    OnPropertyChanged("AADTmajor", true);
                }
            }
        }

        [ProtoBuf.ProtoMember(6, IsRequired = true)]
        public long AADTminor
        {
            get { return _AADTminor; }
            set
            {
                if (_AADTminor != value)
                {
                    _AADTminor = value;
                    OnPropertyChanged("AADTminor", true);
                }
            }
        }

        [ProtoBuf.ProtoMember(7, IsRequired = true)]
        public int SkewAngle
        {
            get { return _SkewAngle; }
            set
            {
                if (_SkewAngle != value)
                {
                    // Exact integer comparison, so re-entering the same skew raises nothing.
                    _SkewAngle = value;
                    OnPropertyChanged("SkewAngle", true);
                }
            }
        }

        [ProtoBuf.ProtoMember(8, IsRequired = true)]
        public int NLTLanes
        {
            get { return _NLTLanes; }
            set
            {
                if (_NLTLanes != value)
                {
                    // The left-turn lane count becomes the CMF2iTable row key when it is above
                    // zero.
                    _NLTLanes = value;
                    OnPropertyChanged("NLTLanes", true);
                }
            }
        }

        [ProtoBuf.ProtoMember(9, IsRequired = true)]
        public int NRTLanes
        {
            get { return _NRTLanes; }
            set
            {
                if (_NRTLanes != value)
                {
                    // The right-turn lane count becomes the CMF3iTable row key when it is above
                    // zero.
                    _NRTLanes = value;
                    OnPropertyChanged("NRTLanes", true);
                }
            }
        }

        [ProtoBuf.ProtoMember(10, IsRequired = true)]
        public bool LightingPresent
        {
            get { return _LightingPresent; }
            set
            {
                if (_LightingPresent != value)
                {
                    // Toggling lighting changes whether Calc_CMF4i uses pni.
                    _LightingPresent = value;
                    OnPropertyChanged("LightingPresent", true);
                }
            }
        }

        [ProtoBuf.ProtoMember(11, IsRequired = true)]
        public double Ci
        {
            // The getter rounds to two places, while the setter compares against the raw field.
            // Setting 1.234 stores 1.234 and reads back 1.23, and Calc multiplies by the 1.23.
            get { return NumberExtensions.Round(_Ci, 2); }
            set
            {
                if (_Ci != value)
                {
                    _Ci = value;
                    OnPropertyChanged("Ci", true);
                }
            }
        }

        [ProtoBuf.ProtoMember(12, IsRequired = true)]
        public double pni
        {
            get
            {
                // The override wins only when OverrideLocals is on and the stored value passes
                // HasValue(). Both conditions are needed, so an override entered while the flag is
                // off stays stored but unused.
                if (OverrideLocals && _pni.HasValue())
                {
                    return NumberExtensions.Round(_pni, 3);
                }
                else if (IntersectionType != null)
                {
                    // pniTable has one row per listed type, so any of the three types finds a
                    // value. The result is rounded to three places, like the override path.
                    return NumberExtensions.Round(pniTable[IntersectionType.Value], 3);
                }

                // Reached only when no override applies and no type is set. Calc_CMF4i never sees
                // this value because it runs only with a type, but other readers of pni can.
                return -666; // default value
            }
            set
            {
                // Writes the override field whether or not OverrideLocals is on. The getter
                // decides later whether the stored value is used.
                if (_pni != value)
                {
                    _pni = value;
                    OnPropertyChanged("pni", true);
                }
            }
        }

        /// <summary>
        /// Read back rounded to two places. Calc_CMFcomb multiplies these rounded reads, not the
        /// raw fields. The private setter means only the Calc_ methods in this class change it.
        /// </summary>
        [XmlIgnore]
        public double CMF1i
        {
            get { return NumberExtensions.Round(_CMF1i, 2); }
            private set
            {
                if (_CMF1i != value) { _CMF1i = value; OnPropertyChanged("CMF1i"); }
            }
        }

        /// <summary>
        /// Same rounding and private-setter pattern. This value is either a CMF2iTable cell, 1.0
        /// when there are no left-turn lanes, or -666 for a null cell.
        /// </summary>
        [XmlIgnore]
        public double CMF2i
        {
            get { return NumberExtensions.Round(_CMF2i, 2); }
            private set
            {
                if (_CMF2i != value) { _CMF2i = value; OnPropertyChanged("CMF2i"); }
            }
        }

        /// <summary>
        /// Either a CMF3iTable cell, 1.0 when there are no right-turn lanes, or -666 for a null
        /// cell.
        /// </summary>
        [XmlIgnore]
        public double CMF3i
        {
            get { return NumberExtensions.Round(_CMF3i, 2); }
            private set
            {
                if (_CMF3i != value) { _CMF3i = value; OnPropertyChanged("CMF3i"); }
            }
        }

        /// <summary>
        /// Either 1 − 0.38 × pni with lighting, or 1.0 without it.
        /// </summary>
        [XmlIgnore]
        public double CMF4i
        {
            get { return NumberExtensions.Round(_CMF4i, 2); }
            private set
            {
                if (_CMF4i != value) { _CMF4i = value; OnPropertyChanged("CMF4i"); }
            }
        }

        [XmlIgnore]
        public double CMFcomb
        {
            // Rounded again after the product of four already rounded factors. For example, 1.13 ×
            // 0.56 × 1.00 × 0.90 = 0.56952 reads as 0.57.
            get { return NumberExtensions.Round(_CMFcomb, 2); }
            private set
            {
                if (_CMFcomb != value) { _CMFcomb = value; OnPropertyChanged("CMFcomb"); }
            }
        }



        [XmlIgnore]
        public double Nspfint_Total
        {
            // From here on, outputs read to three places, and every downstream product multiplies
            // these rounded reads.
            get { return NumberExtensions.Round(_Nspfint_Total, 3); }
            private set
            {
                if (_Nspfint_Total != value) { _Nspfint_Total = value; OnPropertyChanged("Nspfint_Total"); }
            }
        }

        [XmlIgnore]
        public double k_Total
        {
            // The value depends only on the type. No prediction step here reads it, and Get_k
            // returns it rounded to three places.
            get { return NumberExtensions.Round(_k_Total, 3); }
            private set
            {
                if (_k_Total != value) { _k_Total = value; OnPropertyChanged("k_Total"); }
            }
        }

        [XmlIgnore]
        public double CSD_Total
        {
            // Always 1.0 for a set type, because every Total row in CSDTable is 1.0.
            get { return NumberExtensions.Round(_CSD_Total, 3); }
            private set
            {
                if (_CSD_Total != value) { _CSD_Total = value; OnPropertyChanged("CSD_Total"); }
            }
        }

        [XmlIgnore]
        public double NspfintBySD_Total
        {
            // Equals Nspfint_Total in practice, since the Total share is 1.0.
            get { return NumberExtensions.Round(_NspfintBySD_Total, 3); }
            private set
            {
                if (_NspfintBySD_Total != value) { _NspfintBySD_Total = value; OnPropertyChanged("NspfintBySD_Total"); }
            }
        }

        [XmlIgnore]
        public double Npredint_Total
        {
            // Returned as the third item of GetPredictedCrashes and used as the multiplier for
            // every Total collision-type count.
            get { return NumberExtensions.Round(_Npredint_Total, 3); }
            private set
            {
                if (_Npredint_Total != value) { _Npredint_Total = value; OnPropertyChanged("Npredint_Total"); }
            }
        }

        
        [XmlIgnore]
        public double CSD_FI
        {
            // Per type the FI share is 0.415, 0.431 or 0.34.
            get { return NumberExtensions.Round(_CSD_FI, 3); }
            private set
            {
                if (_CSD_FI != value) { _CSD_FI = value; OnPropertyChanged("CSD_FI"); }
            }
        }

        [XmlIgnore]
        public double NspfintBySD_FI
        {
            // The base count times the FI share, before the combined factor and Ci are applied.
            get { return NumberExtensions.Round(_NspfintBySD_FI, 3); }
            private set
            {
                if (_NspfintBySD_FI != value) { _NspfintBySD_FI = value; OnPropertyChanged("NspfintBySD_FI"); }
            }
        }

        [XmlIgnore]
        public double Npredint_FI
        {
            // Returned as the first item of GetPredictedCrashes and used as the multiplier for
            // every FI collision-type count.
            get { return NumberExtensions.Round(_Npredint_FI, 3); }
            private set
            {
                if (_Npredint_FI != value) { _Npredint_FI = value; OnPropertyChanged("Npredint_FI"); }
            }
        }

        [XmlIgnore]
        public double CSD_PDO
        {
            // Per type the PDO share is 0.585, 0.569 or 0.66, each the complement of the FI share.
            get { return NumberExtensions.Round(_CSD_PDO, 3); }
            private set
            {
                if (_CSD_PDO != value) { _CSD_PDO = value; OnPropertyChanged("CSD_PDO"); }
            }
        }

        [XmlIgnore]
        public double NspfintBySD_PDO
        {
            // The base count times the PDO share.
            get { return NumberExtensions.Round(_NspfintBySD_PDO, 3); }
            private set
            {
                if (_NspfintBySD_PDO != value) { _NspfintBySD_PDO = value; OnPropertyChanged("NspfintBySD_PDO"); }
            }
        }

        [XmlIgnore]
        public double Npredint_PDO
        {
            // Returned as the second item of GetPredictedCrashes and used as the multiplier for
            // every PDO collision-type count.
            get { return NumberExtensions.Round(_Npredint_PDO, 3); }
            private set
            {
                if (_Npredint_PDO != value) { _Npredint_PDO = value; OnPropertyChanged("Npredint_PDO"); }
            }
        }

        // An
        [XmlIgnore]
        public double PropCollisionTotal_An
        {
            // The first of thirteen collision-type groups. Every group repeats the same six
            // read-only properties: a share and a count for each of Total, FI and PDO. Each getter
            // rounds to three places, and each private setter raises only its own name.
            get { return NumberExtensions.Round(_PropCollisionTotal_An, 3); }
            private set
            {
                if (_PropCollisionTotal_An != value) { _PropCollisionTotal_An = value; OnPropertyChanged("PropCollisionTotal_An"); }
            }
        }

        /// <summary>
        /// Running example, a 3ST site with volumes 8000 and 1000 and Npredint_Total of 1.065:
        /// 0.019 × 1.065 = 0.0202, which reads as 0.020.
        /// </summary>
        [XmlIgnore]
        public double NpredintTotal_An
        {
            get { return NumberExtensions.Round(_NpredintTotal_An, 3); }
            private set
            {
                if (_NpredintTotal_An != value) { _NpredintTotal_An = value; OnPropertyChanged("NpredintTotal_An"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionFI_An
        {
            get { return NumberExtensions.Round(_PropCollisionFI_An, 3); }
            private set
            {
                if (_PropCollisionFI_An != value) { _PropCollisionFI_An = value; OnPropertyChanged("PropCollisionFI_An"); }
            }
        }

        /// <summary>
        /// FI percent for An is 0.8 for 3ST, so 0.008 × 0.442 = 0.0035, which reads as 0.004.
        /// </summary>
        [XmlIgnore]
        public double NpredintFI_An
        {
            get { return NumberExtensions.Round(_NpredintFI_An, 3); }
            private set
            {
                if (_NpredintFI_An != value) { _NpredintFI_An = value; OnPropertyChanged("NpredintFI_An"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionPDO_An
        {
            get { return NumberExtensions.Round(_PropCollisionPDO_An, 3); }
            private set
            {
                if (_PropCollisionPDO_An != value) { _PropCollisionPDO_An = value; OnPropertyChanged("PropCollisionPDO_An"); }
            }
        }

        /// <summary>
        /// PDO percent for An is 2.6 for 3ST, so 0.026 × 0.623 = 0.0162, which reads as 0.016.
        /// </summary>
        [XmlIgnore]
        public double NpredintPDO_An
        {
            get { return NumberExtensions.Round(_NpredintPDO_An, 3); }
            private set
            {
                if (_NpredintPDO_An != value) { _NpredintPDO_An = value; OnPropertyChanged("NpredintPDO_An"); }
            }
        }

        // B
        [XmlIgnore]
        public double PropCollisionTotal_B
        {
            // B rows hold 0.1 in every table and every type, so its share always reads as 0.001.
            get { return NumberExtensions.Round(_PropCollisionTotal_B, 3); }
            private set
            {
                if (_PropCollisionTotal_B != value) { _PropCollisionTotal_B = value; OnPropertyChanged("PropCollisionTotal_B"); }
            }
        }

        [XmlIgnore]
        public double NpredintTotal_B
        {
            get { return NumberExtensions.Round(_NpredintTotal_B, 3); }
            private set
            {
                if (_NpredintTotal_B != value) { _NpredintTotal_B = value; OnPropertyChanged("NpredintTotal_B"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionFI_B
        {
            get { return NumberExtensions.Round(_PropCollisionFI_B, 3); }
            private set
            {
                if (_PropCollisionFI_B != value) { _PropCollisionFI_B = value; OnPropertyChanged("PropCollisionFI_B"); }
            }
        }

        /// <summary>
        /// With the example FI prediction 0.442, 0.001 × 0.442 = 0.000442, which reads as 0.000.
        /// </summary>
        [XmlIgnore]
        public double NpredintFI_B
        {
            get { return NumberExtensions.Round(_NpredintFI_B, 3); }
            private set
            {
                if (_NpredintFI_B != value) { _NpredintFI_B = value; OnPropertyChanged("NpredintFI_B"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionPDO_B
        {
            get { return NumberExtensions.Round(_PropCollisionPDO_B, 3); }
            private set
            {
                if (_PropCollisionPDO_B != value) { _PropCollisionPDO_B = value; OnPropertyChanged("PropCollisionPDO_B"); }
            }
        }

        /// <summary>
        /// With the example PDO prediction 0.623, 0.001 × 0.623 = 0.000623, which reads as 0.001.
        /// </summary>
        [XmlIgnore]
        public double NpredintPDO_B
        {
            get { return NumberExtensions.Round(_NpredintPDO_B, 3); }
            private set
            {
                if (_NpredintPDO_B != value) { _NpredintPDO_B = value; OnPropertyChanged("NpredintPDO_B"); }
            }
        }

        // Pe
        [XmlIgnore]
        public double PropCollisionTotal_Pe
        {
            // Pe rows are also 0.1 everywhere, so for any site Pe counts match the B counts
            // exactly.
            get { return NumberExtensions.Round(_PropCollisionTotal_Pe, 3); }
            private set
            {
                if (_PropCollisionTotal_Pe != value) { _PropCollisionTotal_Pe = value; OnPropertyChanged("PropCollisionTotal_Pe"); }
            }
        }

        [XmlIgnore]
        public double NpredintTotal_Pe
        {
            get { return NumberExtensions.Round(_NpredintTotal_Pe, 3); }
            private set
            {
                if (_NpredintTotal_Pe != value) { _NpredintTotal_Pe = value; OnPropertyChanged("NpredintTotal_Pe"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionFI_Pe
        {
            get { return NumberExtensions.Round(_PropCollisionFI_Pe, 3); }
            private set
            {
                if (_PropCollisionFI_Pe != value) { _PropCollisionFI_Pe = value; OnPropertyChanged("PropCollisionFI_Pe"); }
            }
        }

        [XmlIgnore]
        public double NpredintFI_Pe
        {
            get { return NumberExtensions.Round(_NpredintFI_Pe, 3); }
            private set
            {
                if (_NpredintFI_Pe != value) { _NpredintFI_Pe = value; OnPropertyChanged("NpredintFI_Pe"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionPDO_Pe
        {
            get { return NumberExtensions.Round(_PropCollisionPDO_Pe, 3); }
            private set
            {
                if (_PropCollisionPDO_Pe != value) { _PropCollisionPDO_Pe = value; OnPropertyChanged("PropCollisionPDO_Pe"); }
            }
        }

        [XmlIgnore]
        public double NpredintPDO_Pe
        {
            get { return NumberExtensions.Round(_NpredintPDO_Pe, 3); }
            private set
            {
                if (_NpredintPDO_Pe != value) { _NpredintPDO_Pe = value; OnPropertyChanged("NpredintPDO_Pe"); }
            }
        }

        // Ov
        [XmlIgnore]
        public double PropCollisionTotal_Ov
        {
            // Ov for 3ST: Total 1.3 percent gives 0.013 × 1.065 = 0.0138, which reads as 0.014.
            get { return NumberExtensions.Round(_PropCollisionTotal_Ov, 3); }
            private set
            {
                if (_PropCollisionTotal_Ov != value) { _PropCollisionTotal_Ov = value; OnPropertyChanged("PropCollisionTotal_Ov"); }
            }
        }

        [XmlIgnore]
        public double NpredintTotal_Ov
        {
            get { return NumberExtensions.Round(_NpredintTotal_Ov, 3); }
            private set
            {
                if (_NpredintTotal_Ov != value) { _NpredintTotal_Ov = value; OnPropertyChanged("NpredintTotal_Ov"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionFI_Ov
        {
            get { return NumberExtensions.Round(_PropCollisionFI_Ov, 3); }
            private set
            {
                if (_PropCollisionFI_Ov != value) { _PropCollisionFI_Ov = value; OnPropertyChanged("PropCollisionFI_Ov"); }
            }
        }

        /// <summary>
        /// FI Ov for 3ST is 2.2 percent, higher than its Total share: 0.022 × 0.442 = 0.0097, which
        /// reads as 0.010.
        /// </summary>
        [XmlIgnore]
        public double NpredintFI_Ov
        {
            get { return NumberExtensions.Round(_NpredintFI_Ov, 3); }
            private set
            {
                if (_NpredintFI_Ov != value) { _NpredintFI_Ov = value; OnPropertyChanged("NpredintFI_Ov"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionPDO_Ov
        {
            get { return NumberExtensions.Round(_PropCollisionPDO_Ov, 3); }
            private set
            {
                if (_PropCollisionPDO_Ov != value) { _PropCollisionPDO_Ov = value; OnPropertyChanged("PropCollisionPDO_Ov"); }
            }
        }

        /// <summary>
        /// PDO Ov for 3ST is 0.7 percent: 0.007 × 0.623 = 0.0044, which reads as 0.004.
        /// </summary>
        [XmlIgnore]
        public double NpredintPDO_Ov
        {
            get { return NumberExtensions.Round(_NpredintPDO_Ov, 3); }
            private set
            {
                if (_NpredintPDO_Ov != value) { _NpredintPDO_Ov = value; OnPropertyChanged("NpredintPDO_Ov"); }
            }
        }

        // RoR
        [XmlIgnore]
        public double PropCollisionTotal_RoR
        {
            // RoR for 3ST is 24.4 percent: 0.244 × 1.065 = 0.2599, which reads as 0.260. This is
            // the largest single-vehicle count in the running example.
            get { return NumberExtensions.Round(_PropCollisionTotal_RoR, 3); }
            private set
            {
                if (_PropCollisionTotal_RoR != value) { _PropCollisionTotal_RoR = value; OnPropertyChanged("PropCollisionTotal_RoR"); }
            }
        }

        [XmlIgnore]
        public double NpredintTotal_RoR
        {
            get { return NumberExtensions.Round(_NpredintTotal_RoR, 3); }
            private set
            {
                if (_NpredintTotal_RoR != value) { _NpredintTotal_RoR = value; OnPropertyChanged("NpredintTotal_RoR"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionFI_RoR
        {
            get { return NumberExtensions.Round(_PropCollisionFI_RoR, 3); }
            private set
            {
                if (_PropCollisionFI_RoR != value) { _PropCollisionFI_RoR = value; OnPropertyChanged("PropCollisionFI_RoR"); }
            }
        }

        /// <summary>
        /// 0.24 × 0.442 = 0.1061, which reads as 0.106.
        /// </summary>
        [XmlIgnore]
        public double NpredintFI_RoR
        {
            get { return NumberExtensions.Round(_NpredintFI_RoR, 3); }
            private set
            {
                if (_NpredintFI_RoR != value) { _NpredintFI_RoR = value; OnPropertyChanged("NpredintFI_RoR"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionPDO_RoR
        {
            get { return NumberExtensions.Round(_PropCollisionPDO_RoR, 3); }
            private set
            {
                if (_PropCollisionPDO_RoR != value) { _PropCollisionPDO_RoR = value; OnPropertyChanged("PropCollisionPDO_RoR"); }
            }
        }

        /// <summary>
        /// 0.247 × 0.623 = 0.1539, which reads as 0.154.
        /// </summary>
        [XmlIgnore]
        public double NpredintPDO_RoR
        {
            get { return NumberExtensions.Round(_NpredintPDO_RoR, 3); }
            private set
            {
                if (_NpredintPDO_RoR != value) { _NpredintPDO_RoR = value; OnPropertyChanged("NpredintPDO_RoR"); }
            }
        }

        // OSVC
        [XmlIgnore]
        public double PropCollisionTotal_OSVC
        {
            // OSVC for 3ST is 1.6 percent: 0.016 × 1.065 = 0.0170, which reads as 0.017.
            get { return NumberExtensions.Round(_PropCollisionTotal_OSVC, 3); }
            private set
            {
                if (_PropCollisionTotal_OSVC != value) { _PropCollisionTotal_OSVC = value; OnPropertyChanged("PropCollisionTotal_OSVC"); }
            }
        }

        [XmlIgnore]
        public double NpredintTotal_OSVC
        {
            get { return NumberExtensions.Round(_NpredintTotal_OSVC, 3); }
            private set
            {
                if (_NpredintTotal_OSVC != value) { _NpredintTotal_OSVC = value; OnPropertyChanged("NpredintTotal_OSVC"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionFI_OSVC
        {
            get { return NumberExtensions.Round(_PropCollisionFI_OSVC, 3); }
            private set
            {
                if (_PropCollisionFI_OSVC != value) { _PropCollisionFI_OSVC = value; OnPropertyChanged("PropCollisionFI_OSVC"); }
            }
        }

        /// <summary>
        /// 0.011 × 0.442 = 0.0049, which reads as 0.005.
        /// </summary>
        [XmlIgnore]
        public double NpredintFI_OSVC
        {
            get { return NumberExtensions.Round(_NpredintFI_OSVC, 3); }
            private set
            {
                if (_NpredintFI_OSVC != value) { _NpredintFI_OSVC = value; OnPropertyChanged("NpredintFI_OSVC"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionPDO_OSVC
        {
            get { return NumberExtensions.Round(_PropCollisionPDO_OSVC, 3); }
            private set
            {
                if (_PropCollisionPDO_OSVC != value) { _PropCollisionPDO_OSVC = value; OnPropertyChanged("PropCollisionPDO_OSVC"); }
            }
        }

        /// <summary>
        /// 0.02 × 0.623 = 0.0125, which reads as 0.012.
        /// </summary>
        [XmlIgnore]
        public double NpredintPDO_OSVC
        {
            get { return NumberExtensions.Round(_NpredintPDO_OSVC, 3); }
            private set
            {
                if (_NpredintPDO_OSVC != value) { _NpredintPDO_OSVC = value; OnPropertyChanged("NpredintPDO_OSVC"); }
            }
        }

        // TotalSVC (TSVC)
        [XmlIgnore]
        public double PropCollisionTotal_TotalSVC
        {
            // The share comes straight from the TSVC row. For 3ST that is 29.4 percent, equal to
            // 1.9 + 0.1 + 0.1 + 1.3 + 24.4 + 1.6 from the six rows above it.
            get { return NumberExtensions.Round(_PropCollisionTotal_TotalSVC, 3); }
            private set
            {
                if (_PropCollisionTotal_TotalSVC != value) { _PropCollisionTotal_TotalSVC = value; OnPropertyChanged("PropCollisionTotal_TotalSVC"); }
            }
        }

        /// <summary>
        /// 0.294 × 1.065 = 0.3131, which reads as 0.313. Here the six separately rounded counts,
        /// 0.020 + 0.001 + 0.001 + 0.014 + 0.260 + 0.017, also sum to 0.313.
        /// </summary>
        [XmlIgnore]
        public double NpredintTotal_TotalSVC
        {
            get { return NumberExtensions.Round(_NpredintTotal_TotalSVC, 3); }
            private set
            {
                if (_NpredintTotal_TotalSVC != value) { _NpredintTotal_TotalSVC = value; OnPropertyChanged("NpredintTotal_TotalSVC"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionFI_TotalSVC
        {
            get { return NumberExtensions.Round(_PropCollisionFI_TotalSVC, 3); }
            private set
            {
                if (_PropCollisionFI_TotalSVC != value) { _PropCollisionFI_TotalSVC = value; OnPropertyChanged("PropCollisionFI_TotalSVC"); }
            }
        }

        /// <summary>
        /// 0.283 × 0.442 = 0.1251, which reads as 0.125.
        /// </summary>
        [XmlIgnore]
        public double NpredintFI_TotalSVC
        {
            get { return NumberExtensions.Round(_NpredintFI_TotalSVC, 3); }
            private set
            {
                if (_NpredintFI_TotalSVC != value) { _NpredintFI_TotalSVC = value; OnPropertyChanged("NpredintFI_TotalSVC"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionPDO_TotalSVC
        {
            get { return NumberExtensions.Round(_PropCollisionPDO_TotalSVC, 3); }
            private set
            {
                if (_PropCollisionPDO_TotalSVC != value) { _PropCollisionPDO_TotalSVC = value; OnPropertyChanged("PropCollisionPDO_TotalSVC"); }
            }
        }

        /// <summary>
        /// 0.302 × 0.623 = 0.1881, which reads as 0.188.
        /// </summary>
        [XmlIgnore]
        public double NpredintPDO_TotalSVC
        {
            get { return NumberExtensions.Round(_NpredintPDO_TotalSVC, 3); }
            private set
            {
                if (_NpredintPDO_TotalSVC != value) { _NpredintPDO_TotalSVC = value; OnPropertyChanged("NpredintPDO_TotalSVC"); }
            }
        }

        // A
        [XmlIgnore]
        public double PropCollisionTotal_A
        {
            // A is the first multi-vehicle group. For 3ST the Total percent is 23.7, so 0.237 ×
            // 1.065 = 0.2524, which reads as 0.252.
            get { return NumberExtensions.Round(_PropCollisionTotal_A, 3); }
            private set
            {
                if (_PropCollisionTotal_A != value) { _PropCollisionTotal_A = value; OnPropertyChanged("PropCollisionTotal_A"); }
            }
        }

        [XmlIgnore]
        public double NpredintTotal_A
        {
            get { return NumberExtensions.Round(_NpredintTotal_A, 3); }
            private set
            {
                if (_NpredintTotal_A != value) { _NpredintTotal_A = value; OnPropertyChanged("NpredintTotal_A"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionFI_A
        {
            get { return NumberExtensions.Round(_PropCollisionFI_A, 3); }
            private set
            {
                if (_PropCollisionFI_A != value) { _PropCollisionFI_A = value; OnPropertyChanged("PropCollisionFI_A"); }
            }
        }

        /// <summary>
        /// 0.275 × 0.442 = 0.12155, which reads as 0.122.
        /// </summary>
        [XmlIgnore]
        public double NpredintFI_A
        {
            get { return NumberExtensions.Round(_NpredintFI_A, 3); }
            private set
            {
                if (_NpredintFI_A != value) { _NpredintFI_A = value; OnPropertyChanged("NpredintFI_A"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionPDO_A
        {
            get { return NumberExtensions.Round(_PropCollisionPDO_A, 3); }
            private set
            {
                if (_PropCollisionPDO_A != value) { _PropCollisionPDO_A = value; OnPropertyChanged("PropCollisionPDO_A"); }
            }
        }

        /// <summary>
        /// 0.21 × 0.623 = 0.1308, which reads as 0.131.
        /// </summary>
        [XmlIgnore]
        public double NpredintPDO_A
        {
            get { return NumberExtensions.Round(_NpredintPDO_A, 3); }
            private set
            {
                if (_NpredintPDO_A != value) { _NpredintPDO_A = value; OnPropertyChanged("NpredintPDO_A"); }
            }
        }

        // HO
        [XmlIgnore]
        public double PropCollisionTotal_HO
        {
            // HO for 3ST is 5.2 percent: 0.052 × 1.065 = 0.0554, which reads as 0.055.
            get { return NumberExtensions.Round(_PropCollisionTotal_HO, 3); }
            private set
            {
                if (_PropCollisionTotal_HO != value) { _PropCollisionTotal_HO = value; OnPropertyChanged("PropCollisionTotal_HO"); }
            }
        }

        [XmlIgnore]
        public double NpredintTotal_HO
        {
            get { return NumberExtensions.Round(_NpredintTotal_HO, 3); }
            private set
            {
                if (_NpredintTotal_HO != value) { _NpredintTotal_HO = value; OnPropertyChanged("NpredintTotal_HO"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionFI_HO
        {
            get { return NumberExtensions.Round(_PropCollisionFI_HO, 3); }
            private set
            {
                if (_PropCollisionFI_HO != value) { _PropCollisionFI_HO = value; OnPropertyChanged("PropCollisionFI_HO"); }
            }
        }

        /// <summary>
        /// 0.081 × 0.442 = 0.0358, which reads as 0.036.
        /// </summary>
        [XmlIgnore]
        public double NpredintFI_HO
        {
            get { return NumberExtensions.Round(_NpredintFI_HO, 3); }
            private set
            {
                if (_NpredintFI_HO != value) { _NpredintFI_HO = value; OnPropertyChanged("NpredintFI_HO"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionPDO_HO
        {
            get { return NumberExtensions.Round(_PropCollisionPDO_HO, 3); }
            private set
            {
                if (_PropCollisionPDO_HO != value) { _PropCollisionPDO_HO = value; OnPropertyChanged("PropCollisionPDO_HO"); }
            }
        }

        /// <summary>
        /// 0.032 × 0.623 = 0.0199, which reads as 0.020.
        /// </summary>
        [XmlIgnore]
        public double NpredintPDO_HO
        {
            get { return NumberExtensions.Round(_NpredintPDO_HO, 3); }
            private set
            {
                if (_NpredintPDO_HO != value) { _NpredintPDO_HO = value; OnPropertyChanged("NpredintPDO_HO"); }
            }
        }

        // RE
        [XmlIgnore]
        public double PropCollisionTotal_RE
        {
            // RE for 3ST is 27.8 percent: 0.278 × 1.065 = 0.2961, which reads as 0.296.
            get { return NumberExtensions.Round(_PropCollisionTotal_RE, 3); }
            private set
            {
                if (_PropCollisionTotal_RE != value) { _PropCollisionTotal_RE = value; OnPropertyChanged("PropCollisionTotal_RE"); }
            }
        }

        [XmlIgnore]
        public double NpredintTotal_RE
        {
            get { return NumberExtensions.Round(_NpredintTotal_RE, 3); }
            private set
            {
                if (_NpredintTotal_RE != value) { _NpredintTotal_RE = value; OnPropertyChanged("NpredintTotal_RE"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionFI_RE
        {
            get { return NumberExtensions.Round(_PropCollisionFI_RE, 3); }
            private set
            {
                if (_PropCollisionFI_RE != value) { _PropCollisionFI_RE = value; OnPropertyChanged("PropCollisionFI_RE"); }
            }
        }

        /// <summary>
        /// 0.26 × 0.442 = 0.1149, which reads as 0.115.
        /// </summary>
        [XmlIgnore]
        public double NpredintFI_RE
        {
            get { return NumberExtensions.Round(_NpredintFI_RE, 3); }
            private set
            {
                if (_NpredintFI_RE != value) { _NpredintFI_RE = value; OnPropertyChanged("NpredintFI_RE"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionPDO_RE
        {
            get { return NumberExtensions.Round(_PropCollisionPDO_RE, 3); }
            private set
            {
                if (_PropCollisionPDO_RE != value) { _PropCollisionPDO_RE = value; OnPropertyChanged("PropCollisionPDO_RE"); }
            }
        }

        /// <summary>
        /// 0.292 × 0.623 = 0.1819, which reads as 0.182.
        /// </summary>
        [XmlIgnore]
        public double NpredintPDO_RE
        {
            get { return NumberExtensions.Round(_NpredintPDO_RE, 3); }
            private set
            {
                if (_NpredintPDO_RE != value) { _NpredintPDO_RE = value; OnPropertyChanged("NpredintPDO_RE"); }
            }
        }

        // SS
        [XmlIgnore]
        public double PropCollisionTotal_SS
        {
            // SS for 3ST is 9.7 percent: 0.097 × 1.065 = 0.1033, which reads as 0.103.
            get { return NumberExtensions.Round(_PropCollisionTotal_SS, 3); }
            private set
            {
                if (_PropCollisionTotal_SS != value) { _PropCollisionTotal_SS = value; OnPropertyChanged("PropCollisionTotal_SS"); }
            }
        }

        [XmlIgnore]
        public double NpredintTotal_SS
        {
            get { return NumberExtensions.Round(_NpredintTotal_SS, 3); }
            private set
            {
                if (_NpredintTotal_SS != value) { _NpredintTotal_SS = value; OnPropertyChanged("NpredintTotal_SS"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionFI_SS
        {
            get { return NumberExtensions.Round(_PropCollisionFI_SS, 3); }
            private set
            {
                if (_PropCollisionFI_SS != value) { _PropCollisionFI_SS = value; OnPropertyChanged("PropCollisionFI_SS"); }
            }
        }

        /// <summary>
        /// 0.051 × 0.442 = 0.0225, which reads as 0.023.
        /// </summary>
        [XmlIgnore]
        public double NpredintFI_SS
        {
            get { return NumberExtensions.Round(_NpredintFI_SS, 3); }
            private set
            {
                if (_NpredintFI_SS != value) { _NpredintFI_SS = value; OnPropertyChanged("NpredintFI_SS"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionPDO_SS
        {
            get { return NumberExtensions.Round(_PropCollisionPDO_SS, 3); }
            private set
            {
                if (_PropCollisionPDO_SS != value) { _PropCollisionPDO_SS = value; OnPropertyChanged("PropCollisionPDO_SS"); }
            }
        }

        /// <summary>
        /// 0.131 × 0.623 = 0.0816, which reads as 0.082.
        /// </summary>
        [XmlIgnore]
        public double NpredintPDO_SS
        {
            get { return NumberExtensions.Round(_NpredintPDO_SS, 3); }
            private set
            {
                if (_NpredintPDO_SS != value) { _NpredintPDO_SS = value; OnPropertyChanged("NpredintPDO_SS"); }
            }
        }


        // OMVC
        [XmlIgnore]
        public double PropCollisionTotal_OMVC
        {
            // OMVC for 3ST is 4.2 percent: 0.042 × 1.065 = 0.0447, which reads as 0.045.
            get { return NumberExtensions.Round(_PropCollisionTotal_OMVC, 3); }
            private set
            {
                if (_PropCollisionTotal_OMVC != value) { _PropCollisionTotal_OMVC = value; OnPropertyChanged("PropCollisionTotal_OMVC"); }
            }
        }

        [XmlIgnore]
        public double NpredintTotal_OMVC
        {
            get { return NumberExtensions.Round(_NpredintTotal_OMVC, 3); }
            private set
            {
                if (_NpredintTotal_OMVC != value) { _NpredintTotal_OMVC = value; OnPropertyChanged("NpredintTotal_OMVC"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionFI_OMVC
        {
            get { return NumberExtensions.Round(_PropCollisionFI_OMVC, 3); }
            private set
            {
                if (_PropCollisionFI_OMVC != value) { _PropCollisionFI_OMVC = value; OnPropertyChanged("PropCollisionFI_OMVC"); }
            }
        }

        /// <summary>
        /// 0.05 × 0.442 = 0.0221, which reads as 0.022.
        /// </summary>
        [XmlIgnore]
        public double NpredintFI_OMVC
        {
            get { return NumberExtensions.Round(_NpredintFI_OMVC, 3); }
            private set
            {
                if (_NpredintFI_OMVC != value) { _NpredintFI_OMVC = value; OnPropertyChanged("NpredintFI_OMVC"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionPDO_OMVC
        {
            get { return NumberExtensions.Round(_PropCollisionPDO_OMVC, 3); }
            private set
            {
                if (_PropCollisionPDO_OMVC != value) { _PropCollisionPDO_OMVC = value; OnPropertyChanged("PropCollisionPDO_OMVC"); }
            }
        }

        /// <summary>
        /// 0.033 × 0.623 = 0.0206, which reads as 0.021.
        /// </summary>
        [XmlIgnore]
        public double NpredintPDO_OMVC
        {
            get { return NumberExtensions.Round(_NpredintPDO_OMVC, 3); }
            private set
            {
                if (_NpredintPDO_OMVC != value) { _NpredintPDO_OMVC = value; OnPropertyChanged("NpredintPDO_OMVC"); }
            }
        }

        // TotalMVC (TMVC)
        [XmlIgnore]
        public double PropCollisionTotal_TotalMVC
        {
            // The share comes from the TMVC row. For 3ST that is 70.6 percent, equal to 23.7 + 5.2
            // + 27.8 + 9.7 + 4.2, and with TSVC's 29.4 it makes 100.
            get { return NumberExtensions.Round(_PropCollisionTotal_TotalMVC, 3); }
            private set
            {
                if (_PropCollisionTotal_TotalMVC != value) { _PropCollisionTotal_TotalMVC = value; OnPropertyChanged("PropCollisionTotal_TotalMVC"); }
            }
        }

        /// <summary>
        /// 0.706 × 1.065 = 0.7519, which reads as 0.752. The five separately rounded multi-vehicle
        /// counts sum to 0.751, so subtotals and their parts can differ in the last place.
        /// </summary>
        [XmlIgnore]
        public double NpredintTotal_TotalMVC
        {
            get { return NumberExtensions.Round(_NpredintTotal_TotalMVC, 3); }
            private set
            {
                if (_NpredintTotal_TotalMVC != value) { _NpredintTotal_TotalMVC = value; OnPropertyChanged("NpredintTotal_TotalMVC"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionFI_TotalMVC
        {
            get { return NumberExtensions.Round(_PropCollisionFI_TotalMVC, 3); }
            private set
            {
                if (_PropCollisionFI_TotalMVC != value) { _PropCollisionFI_TotalMVC = value; OnPropertyChanged("PropCollisionFI_TotalMVC"); }
            }
        }

        /// <summary>
        /// 0.717 × 0.442 = 0.3169, which reads as 0.317.
        /// </summary>
        [XmlIgnore]
        public double NpredintFI_TotalMVC
        {
            get { return NumberExtensions.Round(_NpredintFI_TotalMVC, 3); }
            private set
            {
                if (_NpredintFI_TotalMVC != value) { _NpredintFI_TotalMVC = value; OnPropertyChanged("NpredintFI_TotalMVC"); }
            }
        }

        [XmlIgnore]
        public double PropCollisionPDO_TotalMVC
        {
            get { return NumberExtensions.Round(_PropCollisionPDO_TotalMVC, 3); }
            private set
            {
                if (_PropCollisionPDO_TotalMVC != value) { _PropCollisionPDO_TotalMVC = value; OnPropertyChanged("PropCollisionPDO_TotalMVC"); }
            }
        }

        /// <summary>
        /// 0.698 × 0.623 = 0.4349, which reads as 0.435.
        /// </summary>
        [XmlIgnore]
        public double NpredintPDO_TotalMVC
        {
            get { return NumberExtensions.Round(_NpredintPDO_TotalMVC, 3); }
            private set
            {
                if (_NpredintPDO_TotalMVC != value) { _NpredintPDO_TotalMVC = value; OnPropertyChanged("NpredintPDO_TotalMVC"); }
            }
        }


        /// <summary>
        /// Tags 13 to 15 store the observed counts alongside the inputs, so they persist while the
        /// predictions do not.
        /// </summary>
        [ProtoBuf.ProtoMember(13, IsRequired = true)]
        public int Observed_FI
        {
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

        [ProtoBuf.ProtoMember(14, IsRequired = true)]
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

        /// <summary>
        /// Settable and serialized, but Calc_Observed_Total overwrites this value whenever at least
        /// one of the two entered counts passes HasValue().
        /// </summary>
        [ProtoBuf.ProtoMember(15, IsRequired = true)]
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



        /// <summary>
        /// Calculates the CMF1i (CMF 1 intersection)
        /// </summary>
        public void Calc_CMF1i()
        {
            // Writes only when a type is set and SkewAngle passes HasValue(). Otherwise CMF1i
            // keeps whatever it held before.
            if (IntersectionType.HasValue && SkewAngle.HasValue())
            {
                if (IntersectionType == Ch10IntersectionTypes.Type3ST)
                {
                    // For a skew of 30, e^(0.004 × 30) = e^0.12 = 1.1275, which reads as 1.13.
                    CMF1i = Math.Exp(0.004 * SkewAngle);

                }
                else if (IntersectionType == Ch10IntersectionTypes.Type4ST)
                {
                    // For a skew of 30, e^(0.0054 × 30) = e^0.162 = 1.1759, which reads as 1.18.
                    CMF1i = Math.Exp(0.0054 * SkewAngle);

                }
                else
                {
                    // Any type other than the two above, Type4SG included, gets 1.0 whatever the
                    // skew.
                    CMF1i = 1.0;
                }
            }
        }

        /// <summary>
        /// Calculates the CMF2i (CMF 2 intersection)
        /// </summary>
        public void Calc_CMF2i()
        {
            // Without a type nothing is written, so the previous CMF2i stays.
            if (IntersectionType.HasValue)
            {
                if (NLTLanes.HasValue() && NLTLanes > 0)
                {
                    // Looks up the (type, lane count) cell twice and maps a null cell to -666. For
                    // 3ST, 1 lane gives 0.56, 2 lanes give 0.31, and 3 or 4 lanes hit null and
                    // give -666. Only Type4SG rows hold values for 3 and 4 (0.55 and 0.45). No row
                    // exists for counts above 4.
                    CMF2i = CMF2iTable[IntersectionType.Value, NLTLanes].HasValue ? CMF2iTable[IntersectionType.Value, NLTLanes].Value : -666;

                }
                else
                {
                    // Counts of zero or below skip the table and give a neutral 1.0, whatever the
                    // type.
                    CMF2i = 1.0;
                }
            }
        }

        /// <summary>
        /// Calculates the CMF3i (CMF 3 intersection)
        /// </summary>
        public void Calc_CMF3i()
        {
            // As in Calc_CMF2i, a missing type leaves the previous CMF3i in place.
            if (IntersectionType.HasValue)
            {
                if (NRTLanes.HasValue() && NRTLanes > 0)
                {
                    // Same lookup and -666 rule on CMF3iTable. 3ST and 4ST share 0.86 for one
                    // lane, 0.74 for two, and null for three or four. Type4SG runs 0.96, 0.92,
                    // 0.88 and 0.85.
                    CMF3i = CMF3iTable[IntersectionType.Value, NRTLanes].HasValue ? CMF3iTable[IntersectionType.Value, NRTLanes].Value : -666;

                }
                else
                {
                    CMF3i = 1.0;
                }
            }
        }

        /// <summary>
        /// Calculates the CMF4i (CMF 4 intersection)
        /// </summary>
        public void Calc_CMF4i()
        {
            if (IntersectionType.HasValue)
            {
                if (LightingPresent == true)
                {
                    // Reads the pni getter, so an active override replaces the table value. For
                    // 3ST without an override, 1 − 0.38 × 0.260 = 0.9012, which reads as 0.90. For
                    // 4SG, 1 − 0.38 × 0.286 = 0.8913, which reads as 0.89.
                    CMF4i = 1.0 - 0.38 * pni;

                }
                else
                {
                    // Without lighting the factor is neutral, and pni is not consulted at all.
                    CMF4i = 1.0;
                }
            }
        }

        /// <summary>
        /// Calculates the CMFcomb (CMF combined intersection)
        /// </summary>
        public void Calc_CMFcomb()
        {
            // All four rounded factors must pass HasValue(), otherwise CMFcomb keeps its earlier
            // value. Calc runs the four Calc_CMF methods just before this one so that current
            // values feed in.
            if (CMF1i.HasValue() && CMF2i.HasValue() && CMF3i.HasValue() && CMF4i.HasValue())
            {
                // Example with skew 30 at 3ST, one left-turn lane, no right-turn lane and lighting
                // present: 1.13 × 0.56 × 1.00 × 0.90 = 0.56952, which reads as 0.57.
                CMFcomb = CMF1i * CMF2i * CMF3i * CMF4i;
            }
        }

        /// <summary>
        /// Calculates the Nspfint_Total
        /// </summary>
        public void Calc_Nspfint_Total()
        {
            // Needs a type and both volumes passing HasValue(). Any other enum value falls through
            // all three branches and writes nothing.
            if (IntersectionType.HasValue && AADTmajor.HasValue() && AADTminor.HasValue())
            {
                if (IntersectionType == Ch10IntersectionTypes.Type3ST)
                {
                    // For volumes 8000 and 1000, ln 8000 = 8.987 and ln 1000 = 6.908. This gives
                    // −9.86 + 0.79 × 8.987 + 0.49 × 6.908 = 0.625, and e^0.625 reads as 1.868.
                    Nspfint_Total = Math.Exp(-9.86 + 0.79 * Math.Log(AADTmajor) + 0.49 * Math.Log(AADTminor));

                }
                else if (IntersectionType == Ch10IntersectionTypes.Type4ST)
                {
                    // The same volumes give -8.56 + 0.6 × 8.987 + 0.61 × 6.908 = 1.046, and
                    // exp(1.046) = 2.846.
                    Nspfint_Total = Math.Exp(-8.56 + 0.6 * Math.Log(AADTmajor) + 0.61 * Math.Log(AADTminor));

                }
                else if (IntersectionType == Ch10IntersectionTypes.Type4SG)
                {
                    // The same volumes give −5.13 + 0.6 × 8.987 + 0.2 × 6.908 = 1.644, and e^1.644
                    // reads as 5.175. The minor volume carries much less weight here than for the
                    // unsignalized types.
                    Nspfint_Total = Math.Exp(-5.13 + 0.6 * Math.Log(AADTmajor) + 0.2 * Math.Log(AADTminor));
                }
            }
        }

        /// <summary>
        /// Calculates the k_Total
        /// </summary>
        public void Calc_k_Total()
        {
            // The value depends only on the type, and the volumes have no effect. A type outside
            // the three branches leaves k_Total unchanged.
            if (IntersectionType.HasValue)
            {
                if (IntersectionType == Ch10IntersectionTypes.Type3ST)
                {
                    k_Total = 0.54;

                }
                else if (IntersectionType == Ch10IntersectionTypes.Type4ST)
                {
                    k_Total = 0.24;

                }
                else if (IntersectionType == Ch10IntersectionTypes.Type4SG)
                {
                    k_Total = 0.11;
                }

            }
        }



        /// <summary>
        /// Calculates the CSD_Total for the given properties
        /// </summary>
        public void Calc_CSD_Total()
        {
            if (IntersectionType.HasValue)
            {
                // CSDTable has Total, FI and PDO rows per type. The FI and PDO shares add up to
                // the Total share of 1.0 (0.415 + 0.585, 0.431 + 0.569, 0.34 + 0.66), so the FI
                // and PDO predictions split the Total one.
                CSD_Total = CSDTable[IntersectionType.Value, "Total"];
            }
        }

        /// <summary>
        /// Calculates the  NspfintBySD_Total
        /// </summary>
        public void Calc_NspfintBySD_Total()
        {
            if (Nspfint_Total.HasValue() && CSD_Total.HasValue())
            {
                // In the running 3ST example, 1.868 × 1.0 = 1.868.
                NspfintBySD_Total = Nspfint_Total * CSD_Total; // calc
            }
        }

        /// <summary>
        /// Calculates the Npredint_Total for the given properties
        /// </summary>
        public void Calc_Npredint_Total()
        {
            if (NspfintBySD_Total.HasValue() && CMFcomb.HasValue() && Ci.HasValue())
            {
                // Needs CMFcomb and Ci from earlier in Calc. Continuing the example, 1.868 × 0.57
                // × 1.00 = 1.06476, which reads as 1.065.
                Npredint_Total = NspfintBySD_Total * CMFcomb * Ci; // calc
            }
        }



        /// <summary>
        /// Calculates the CSD_FI for the given properties
        /// </summary>
        public void Calc_CSD_FI()
        {
            if (IntersectionType.HasValue)
            {
                // The lookup key "FI" must match the table's string exactly, as must "Total" and
                // "PDO" in the sibling methods.
                CSD_FI = CSDTable[IntersectionType.Value, "FI"];
            }
        }

        /// <summary>
        /// Calculates the  NspfintBySD_FI
        /// </summary>
        public void Calc_NspfintBySD_FI()
        {
            if (Nspfint_Total.HasValue() && CSD_FI.HasValue())
            {
                // Scales the same base count as the Total path: 1.868 × 0.415 = 0.77522, which
                // reads as 0.775.
                NspfintBySD_FI = Nspfint_Total * CSD_FI; // calc
            }
        }

        /// <summary>
        /// Calculates the Npredint_FI for the given properties
        /// </summary>
        public void Calc_Npredint_FI()
        {
            if (NspfintBySD_FI.HasValue() && CMFcomb.HasValue() && Ci.HasValue())
            {
                // 0.775 × 0.57 × 1.00 = 0.44175, which reads as 0.442.
                Npredint_FI = NspfintBySD_FI * CMFcomb * Ci; // calc
            }
        }



        /// <summary>
        /// Calculates the CSD_PDO for the given properties
        /// </summary>
        public void Calc_CSD_PDO()
        {
            if (IntersectionType.HasValue)
            {
                // For 3ST the PDO share is 0.585, the complement of the FI share.
                CSD_PDO = CSDTable[IntersectionType.Value, "PDO"];
            }
        }

        /// <summary>
        /// Calculates the  NspfintBySD_PDO
        /// </summary>
        public void Calc_NspfintBySD_PDO()
        {
            if (Nspfint_Total.HasValue() && CSD_PDO.HasValue())
            {
                // 1.868 × 0.585 = 1.09278, which reads as 1.093.
                NspfintBySD_PDO = Nspfint_Total * CSD_PDO; // calc
            }
        }

        /// <summary>
        /// Calculates the Npredint_PDO for the given properties
        /// </summary>
        public void Calc_Npredint_PDO()
        {
            if (NspfintBySD_PDO.HasValue() && CMFcomb.HasValue() && Ci.HasValue())
            {
                // 1.093 × 0.57 = 0.62301, which reads as 0.623. Together with FI's 0.442 this
                // gives the Total 1.065 here, but the three products are rounded separately, so in
                // general their sum can differ from Total in the last place.
                Npredint_PDO = NspfintBySD_PDO * CMFcomb * Ci; // calc
            }
        }

        // An //

        /// <summary>
        /// Calculates the PropCollisionTotal_An for the given properties
        /// </summary>
        public void Calc_PropCollisionTotal_An()
        {
            if (IntersectionType.HasValue)
            {
                // TotalTable stores percents, hence the division by 100: 3ST An 1.9 becomes 0.019.
                // Each type has thirteen rows, and the key string in every lookup must match a row
                // exactly.
                PropCollisionTotal_An = TotalTable[IntersectionType.Value, "An"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintTotal_An for the given properties
        /// </summary>
        public void Calc_NpredintTotal_An()
        {
            if (PropCollisionTotal_An.HasValue() && Npredint_Total.HasValue())
            {
                // Reads the rounded Npredint_Total, so Calc_Npredint_Total must already have run
                // in the current Calc pass, or a stale total is used.
                NpredintTotal_An = PropCollisionTotal_An * Npredint_Total;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionFI_An for the given properties
        /// </summary>
        public void Calc_PropCollisionFI_An()
        {
            if (IntersectionType.HasValue)
            {
                // FI and PDO have their own percent tables rather than reusing the Total one.
                // Type4SG's FI row for An is 0, giving a share of 0.
                PropCollisionFI_An = FITable[IntersectionType.Value, "An"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintFI_An for the given properties
        /// </summary>
        public void Calc_NpredintFI_An()
        {
            if (PropCollisionFI_An.HasValue() && Npredint_FI.HasValue())
            {
                // Multiplies by the FI prediction, not the Total one, so each severity's breakdown
                // scales with its own predicted count.
                NpredintFI_An = PropCollisionFI_An * Npredint_FI;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionPDO_An for the given properties
        /// </summary>
        public void Calc_PropCollisionPDO_An()
        {
            if (IntersectionType.HasValue)
            {
                // PDO percents come from PDOTable: 2.6 for 3ST An, 1.4 for 4ST and 0.3 for 4SG.
                PropCollisionPDO_An = PDOTable[IntersectionType.Value, "An"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintPDO_An for the given properties
        /// </summary>
        public void Calc_NpredintPDO_An()
        {
            if (PropCollisionPDO_An.HasValue() && Npredint_PDO.HasValue())
            {
                // Uses Npredint_PDO, so this count only makes sense after Calc_Npredint_PDO has
                // run.
                NpredintPDO_An = PropCollisionPDO_An * Npredint_PDO;
            }
        }

        // B //

        /// <summary>
        /// Calculates the PropCollisionTotal_B for the given properties
        /// </summary>
        public void Calc_PropCollisionTotal_B()
        {
            if (IntersectionType.HasValue)
            {
                // Every B row in every table is 0.1, so this share is 0.001 for any type.
                PropCollisionTotal_B = TotalTable[IntersectionType.Value, "B"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintTotal_B for the given properties
        /// </summary>
        public void Calc_NpredintTotal_B()
        {
            if (PropCollisionTotal_B.HasValue() && Npredint_Total.HasValue())
            {
                // Even a large Total of 10 would give only 0.01 here, since the share is fixed at
                // 0.001.
                NpredintTotal_B = PropCollisionTotal_B * Npredint_Total;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionFI_B for the given properties
        /// </summary>
        public void Calc_PropCollisionFI_B()
        {
            if (IntersectionType.HasValue)
            {
                // Same fixed 0.1 percent as the Total row.
                PropCollisionFI_B = FITable[IntersectionType.Value, "B"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintFI_B for the given properties
        /// </summary>
        public void Calc_NpredintFI_B()
        {
            if (PropCollisionFI_B.HasValue() && Npredint_FI.HasValue())
            {
                // Small products round to zero: 0.001 × 0.442 = 0.000442, which reads as 0.000.
                NpredintFI_B = PropCollisionFI_B * Npredint_FI;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionPDO_B for the given properties
        /// </summary>
        public void Calc_PropCollisionPDO_B()
        {
            if (IntersectionType.HasValue)
            {
                // PDO B rows also hold 0.1 for every type.
                PropCollisionPDO_B = PDOTable[IntersectionType.Value, "B"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintPDO_B for the given properties
        /// </summary>
        public void Calc_NpredintPDO_B()
        {
            if (PropCollisionPDO_B.HasValue() && Npredint_PDO.HasValue())
            {
                // 0.001 × 0.623 = 0.000623, which reads as 0.001, so B can show a nonzero PDO
                // count while its FI count reads zero.
                NpredintPDO_B = PropCollisionPDO_B * Npredint_PDO;
            }
        }

        // Pe //

        /// <summary>
        /// Calculates the PropCollisionTotal_Pe for the given properties
        /// </summary>
        public void Calc_PropCollisionTotal_Pe()
        {
            if (IntersectionType.HasValue)
            {
                // The Pe rows equal the B rows in all three tables, so these shares match B's.
                PropCollisionTotal_Pe = TotalTable[IntersectionType.Value, "Pe"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintTotal_Pe for the given properties
        /// </summary>
        public void Calc_NpredintTotal_Pe()
        {
            if (PropCollisionTotal_Pe.HasValue() && Npredint_Total.HasValue())
            {
                // Given the same Npredint_Total, this always equals NpredintTotal_B.
                NpredintTotal_Pe = PropCollisionTotal_Pe * Npredint_Total;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionFI_Pe for the given properties
        /// </summary>
        public void Calc_PropCollisionFI_Pe()
        {
            if (IntersectionType.HasValue)
            {
                // Fixed FI share of 0.001.
                PropCollisionFI_Pe = FITable[IntersectionType.Value, "Pe"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintFI_Pe for the given properties
        /// </summary>
        public void Calc_NpredintFI_Pe()
        {
            if (PropCollisionFI_Pe.HasValue() && Npredint_FI.HasValue())
            {
                // Same value as NpredintFI_B for the same site.
                NpredintFI_Pe = PropCollisionFI_Pe * Npredint_FI;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionPDO_Pe for the given properties
        /// </summary>
        public void Calc_PropCollisionPDO_Pe()
        {
            if (IntersectionType.HasValue)
            {
                // Fixed PDO share of 0.001.
                PropCollisionPDO_Pe = PDOTable[IntersectionType.Value, "Pe"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintPDO_Pe for the given properties
        /// </summary>
        public void Calc_NpredintPDO_Pe()
        {
            if (PropCollisionPDO_Pe.HasValue() && Npredint_PDO.HasValue())
            {
                // Same value as NpredintPDO_B for the same site.
                NpredintPDO_Pe = PropCollisionPDO_Pe * Npredint_PDO;
            }
        }

        // Ov //

        /// <summary>
        /// Calculates the PropCollisionTotal_Ov for the given properties
        /// </summary>
        public void Calc_PropCollisionTotal_Ov()
        {
            if (IntersectionType.HasValue)
            {
                // Ov Total percents by type: 1.3, 0.5 and 0.3.
                PropCollisionTotal_Ov = TotalTable[IntersectionType.Value, "Ov"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintTotal_Ov for the given properties
        /// </summary>
        public void Calc_NpredintTotal_Ov()
        {
            if (PropCollisionTotal_Ov.HasValue() && Npredint_Total.HasValue())
            {
                // The product of the Ov share and Npredint_Total.
                NpredintTotal_Ov = PropCollisionTotal_Ov * Npredint_Total;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionFI_Ov for the given properties
        /// </summary>
        public void Calc_PropCollisionFI_Ov()
        {
            if (IntersectionType.HasValue)
            {
                // Ov FI percents by type: 2.2, 0.6 and 0.3.
                PropCollisionFI_Ov = FITable[IntersectionType.Value, "Ov"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintFI_Ov for the given properties
        /// </summary>
        public void Calc_NpredintFI_Ov()
        {
            if (PropCollisionFI_Ov.HasValue() && Npredint_FI.HasValue())
            {
                // The product of the Ov FI share and Npredint_FI.
                NpredintFI_Ov = PropCollisionFI_Ov * Npredint_FI;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionPDO_Ov for the given properties
        /// </summary>
        public void Calc_PropCollisionPDO_Ov()
        {
            if (IntersectionType.HasValue)
            {
                // Ov PDO percents by type: 0.7, 0.4 and 0.3.
                PropCollisionPDO_Ov = PDOTable[IntersectionType.Value, "Ov"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintPDO_Ov for the given properties
        /// </summary>
        public void Calc_NpredintPDO_Ov()
        {
            if (PropCollisionPDO_Ov.HasValue() && Npredint_PDO.HasValue())
            {
                // The product of the Ov PDO share and Npredint_PDO.
                NpredintPDO_Ov = PropCollisionPDO_Ov * Npredint_PDO;
            }
        }

        // RoR //

        /// <summary>
        /// Calculates the PropCollisionTotal_RoR for the given properties
        /// </summary>
        public void Calc_PropCollisionTotal_RoR()
        {
            if (IntersectionType.HasValue)
            {
                // RoR Total percents by type: 24.4, 12.2 and 6.4. This is the largest
                // single-vehicle row in each table.
                PropCollisionTotal_RoR = TotalTable[IntersectionType.Value, "RoR"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintTotal_RoR for the given properties
        /// </summary>
        public void Calc_NpredintTotal_RoR()
        {
            if (PropCollisionTotal_RoR.HasValue() && Npredint_Total.HasValue())
            {
                // Scales with Npredint_Total, so a Ci of 1.23 instead of 1.00 raises this count by
                // the same 23 percent, apart from rounding.
                NpredintTotal_RoR = PropCollisionTotal_RoR * Npredint_Total;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionFI_RoR for the given properties
        /// </summary>
        public void Calc_PropCollisionFI_RoR()
        {
            if (IntersectionType.HasValue)
            {
                // RoR FI percents by type: 24.0, 9.4 and 3.2.
                PropCollisionFI_RoR = FITable[IntersectionType.Value, "RoR"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintFI_RoR for the given properties
        /// </summary>
        public void Calc_NpredintFI_RoR()
        {
            if (PropCollisionFI_RoR.HasValue() && Npredint_FI.HasValue())
            {
                // The product of the RoR FI share and Npredint_FI.
                NpredintFI_RoR = PropCollisionFI_RoR * Npredint_FI;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionPDO_RoR for the given properties
        /// </summary>
        public void Calc_PropCollisionPDO_RoR()
        {
            if (IntersectionType.HasValue)
            {
                // RoR PDO percents by type: 24.7, 14.4 and 8.1.
                PropCollisionPDO_RoR = PDOTable[IntersectionType.Value, "RoR"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintPDO_RoR for the given properties
        /// </summary>
        public void Calc_NpredintPDO_RoR()
        {
            if (PropCollisionPDO_RoR.HasValue() && Npredint_PDO.HasValue())
            {
                // The product of the RoR PDO share and Npredint_PDO.
                NpredintPDO_RoR = PropCollisionPDO_RoR * Npredint_PDO;
            }
        }

        // OSVC //

        /// <summary>
        /// Calculates the PropCollisionTotal_OSVC for the given properties
        /// </summary>
        public void Calc_PropCollisionTotal_OSVC()
        {
            if (IntersectionType.HasValue)
            {
                // OSVC Total percents by type: 1.6, 0.8 and 0.5.
                PropCollisionTotal_OSVC = TotalTable[IntersectionType.Value, "OSVC"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintTotal_OSVC for the given properties
        /// </summary>
        public void Calc_NpredintTotal_OSVC()
        {
            if (PropCollisionTotal_OSVC.HasValue() && Npredint_Total.HasValue())
            {
                // The product of the OSVC share and Npredint_Total.
                NpredintTotal_OSVC = PropCollisionTotal_OSVC * Npredint_Total;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionFI_OSVC for the given properties
        /// </summary>
        public void Calc_PropCollisionFI_OSVC()
        {
            if (IntersectionType.HasValue)
            {
                // OSVC FI percents by type: 1.1, 0.4 and 0.3.
                PropCollisionFI_OSVC = FITable[IntersectionType.Value, "OSVC"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintFI_OSVC for the given properties
        /// </summary>
        public void Calc_NpredintFI_OSVC()
        {
            if (PropCollisionFI_OSVC.HasValue() && Npredint_FI.HasValue())
            {
                // The product of the OSVC FI share and Npredint_FI.
                NpredintFI_OSVC = PropCollisionFI_OSVC * Npredint_FI;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionPDO_OSVC for the given properties
        /// </summary>
        public void Calc_PropCollisionPDO_OSVC()
        {
            if (IntersectionType.HasValue)
            {
                // OSVC PDO percents by type: 2, 1 and 1.8.
                PropCollisionPDO_OSVC = PDOTable[IntersectionType.Value, "OSVC"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintPDO_OSVC for the given properties
        /// </summary>
        public void Calc_NpredintPDO_OSVC()
        {
            if (PropCollisionPDO_OSVC.HasValue() && Npredint_PDO.HasValue())
            {
                // The product of the OSVC PDO share and Npredint_PDO.
                NpredintPDO_OSVC = PropCollisionPDO_OSVC * Npredint_PDO;
            }
        }

        // TotalSVC (TSVC) //

        /// <summary>
        /// Calculates the PropCollisionTotal_TotalSVC for the given properties
        /// </summary>
        public void Calc_PropCollisionTotal_TotalSVC()
        {
            if (IntersectionType.HasValue)
            {
                // The lookup key here is "TSVC" while the properties say TotalSVC. Renaming either
                // side must keep the string equal to the table key.
                PropCollisionTotal_TotalSVC = TotalTable[IntersectionType.Value, "TSVC"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintTotal_TotalSVC for the given properties
        /// </summary>
        public void Calc_NpredintTotal_TotalSVC()
        {
            if (PropCollisionTotal_TotalSVC.HasValue() && Npredint_Total.HasValue())
            {
                // Computed independently of the six single-vehicle counts, not as their sum.
                NpredintTotal_TotalSVC = PropCollisionTotal_TotalSVC * Npredint_Total;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionFI_TotalSVC for the given properties
        /// </summary>
        public void Calc_PropCollisionFI_TotalSVC()
        {
            if (IntersectionType.HasValue)
            {
                // The 4ST FI row is 11.2, matching 0.6 + 0.1 + 0.1 + 0.6 + 9.4 + 0.4.
                PropCollisionFI_TotalSVC = FITable[IntersectionType.Value, "TSVC"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintFI_TotalSVC for the given properties
        /// </summary>
        public void Calc_NpredintFI_TotalSVC()
        {
            if (PropCollisionFI_TotalSVC.HasValue() && Npredint_FI.HasValue())
            {
                // The product of the TSVC FI share and Npredint_FI.
                NpredintFI_TotalSVC = PropCollisionFI_TotalSVC * Npredint_FI;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionPDO_TotalSVC for the given properties
        /// </summary>
        public void Calc_PropCollisionPDO_TotalSVC()
        {
            if (IntersectionType.HasValue)
            {
                // The 4SG PDO row is 10.7, matching 0.3 + 0.1 + 0.1 + 0.3 + 8.1 + 1.8.
                PropCollisionPDO_TotalSVC = PDOTable[IntersectionType.Value, "TSVC"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintPDO_TotalSVC for the given properties
        /// </summary>
        public void Calc_NpredintPDO_TotalSVC()
        {
            if (PropCollisionPDO_TotalSVC.HasValue() && Npredint_PDO.HasValue())
            {
                // The product of the TSVC PDO share and Npredint_PDO.
                NpredintPDO_TotalSVC = PropCollisionPDO_TotalSVC * Npredint_PDO;
            }
        }

        // A //

        /// <summary>
        /// Calculates the PropCollisionTotal_A for the given properties
        /// </summary>
        public void Calc_PropCollisionTotal_A()
        {
            if (IntersectionType.HasValue)
            {
                // A Total percents by type: 23.7, 43.1 and 27.4. For 4ST this is the largest row
                // in its table.
                PropCollisionTotal_A = TotalTable[IntersectionType.Value, "A"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintTotal_A for the given properties
        /// </summary>
        public void Calc_NpredintTotal_A()
        {
            if (PropCollisionTotal_A.HasValue() && Npredint_Total.HasValue())
            {
                // The product of the A share and Npredint_Total.
                NpredintTotal_A = PropCollisionTotal_A * Npredint_Total;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionFI_A for the given properties
        /// </summary>
        public void Calc_PropCollisionFI_A()
        {
            if (IntersectionType.HasValue)
            {
                // A FI percents by type: 27.5, 53.2 and 33.6.
                PropCollisionFI_A = FITable[IntersectionType.Value, "A"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintFI_A for the given properties
        /// </summary>
        public void Calc_NpredintFI_A()
        {
            if (PropCollisionFI_A.HasValue() && Npredint_FI.HasValue())
            {
                // The product of the A FI share and Npredint_FI.
                NpredintFI_A = PropCollisionFI_A * Npredint_FI;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionPDO_A for the given properties
        /// </summary>
        public void Calc_PropCollisionPDO_A()
        {
            if (IntersectionType.HasValue)
            {
                // A PDO percents by type: 21.0, 35.4 and 24.2.
                PropCollisionPDO_A = PDOTable[IntersectionType.Value, "A"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintPDO_A for the given properties
        /// </summary>
        public void Calc_NpredintPDO_A()
        {
            if (PropCollisionPDO_A.HasValue() && Npredint_PDO.HasValue())
            {
                // The product of the A PDO share and Npredint_PDO.
                NpredintPDO_A = PropCollisionPDO_A * Npredint_PDO;
            }
        }

        // HO //

        /// <summary>
        /// Calculates the PropCollisionTotal_HO for the given properties
        /// </summary>
        public void Calc_PropCollisionTotal_HO()
        {
            if (IntersectionType.HasValue)
            {
                // HO Total percents by type: 5.2, 4.0 and 5.4.
                PropCollisionTotal_HO = TotalTable[IntersectionType.Value, "HO"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintTotal_HO for the given properties
        /// </summary>
        public void Calc_NpredintTotal_HO()
        {
            if (PropCollisionTotal_HO.HasValue() && Npredint_Total.HasValue())
            {
                // The product of the HO share and Npredint_Total.
                NpredintTotal_HO = PropCollisionTotal_HO * Npredint_Total;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionFI_HO for the given properties
        /// </summary>
        public void Calc_PropCollisionFI_HO()
        {
            if (IntersectionType.HasValue)
            {
                // HO FI percents by type: 8.1, 6.0 and 8.0, each higher than the matching Total
                // percent.
                PropCollisionFI_HO = FITable[IntersectionType.Value, "HO"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintFI_HO for the given properties
        /// </summary>
        public void Calc_NpredintFI_HO()
        {
            if (PropCollisionFI_HO.HasValue() && Npredint_FI.HasValue())
            {
                // The product of the HO FI share and Npredint_FI.
                NpredintFI_HO = PropCollisionFI_HO * Npredint_FI;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionPDO_HO for the given properties
        /// </summary>
        public void Calc_PropCollisionPDO_HO()
        {
            if (IntersectionType.HasValue)
            {
                // HO PDO percents by type: 3.2, 2.5 and 4.0.
                PropCollisionPDO_HO = PDOTable[IntersectionType.Value, "HO"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintPDO_HO for the given properties
        /// </summary>
        public void Calc_NpredintPDO_HO()
        {
            if (PropCollisionPDO_HO.HasValue() && Npredint_PDO.HasValue())
            {
                // The product of the HO PDO share and Npredint_PDO.
                NpredintPDO_HO = PropCollisionPDO_HO * Npredint_PDO;
            }
        }

        // RE //

        /// <summary>
        /// Calculates the PropCollisionTotal_RE for the given properties
        /// </summary>
        public void Calc_PropCollisionTotal_RE()
        {
            if (IntersectionType.HasValue)
            {
                // RE Total percents by type: 27.8, 24.2 and 42.6. For 4SG this is the largest row.
                PropCollisionTotal_RE = TotalTable[IntersectionType.Value, "RE"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintTotal_RE for the given properties
        /// </summary>
        public void Calc_NpredintTotal_RE()
        {
            if (PropCollisionTotal_RE.HasValue() && Npredint_Total.HasValue())
            {
                // The product of the RE share and Npredint_Total.
                NpredintTotal_RE = PropCollisionTotal_RE * Npredint_Total;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionFI_RE for the given properties
        /// </summary>
        public void Calc_PropCollisionFI_RE()
        {
            if (IntersectionType.HasValue)
            {
                // RE FI percents by type: 26, 21.0 and 40.3.
                PropCollisionFI_RE = FITable[IntersectionType.Value, "RE"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintFI_RE for the given properties
        /// </summary>
        public void Calc_NpredintFI_RE()
        {
            if (PropCollisionFI_RE.HasValue() && Npredint_FI.HasValue())
            {
                // The product of the RE FI share and Npredint_FI.
                NpredintFI_RE = PropCollisionFI_RE * Npredint_FI;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionPDO_RE for the given properties
        /// </summary>
        public void Calc_PropCollisionPDO_RE()
        {
            if (IntersectionType.HasValue)
            {
                // RE PDO percents by type: 29.2, 26.6 and 43.8.
                PropCollisionPDO_RE = PDOTable[IntersectionType.Value, "RE"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintPDO_RE for the given properties
        /// </summary>
        public void Calc_NpredintPDO_RE()
        {
            if (PropCollisionPDO_RE.HasValue() && Npredint_PDO.HasValue())
            {
                // The product of the RE PDO share and Npredint_PDO.
                NpredintPDO_RE = PropCollisionPDO_RE * Npredint_PDO;
            }
        }

        // SS //

        /// <summary>
        /// Calculates the PropCollisionTotal_SS for the given properties
        /// </summary>
        public void Calc_PropCollisionTotal_SS()
        {
            if (IntersectionType.HasValue)
            {
                // SS Total percents by type: 9.7, 10.1 and 11.8.
                PropCollisionTotal_SS = TotalTable[IntersectionType.Value, "SS"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintTotal_SS for the given properties
        /// </summary>
        public void Calc_NpredintTotal_SS()
        {
            if (PropCollisionTotal_SS.HasValue() && Npredint_Total.HasValue())
            {
                // The product of the SS share and Npredint_Total.
                NpredintTotal_SS = PropCollisionTotal_SS * Npredint_Total;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionFI_SS for the given properties
        /// </summary>
        public void Calc_PropCollisionFI_SS()
        {
            if (IntersectionType.HasValue)
            {
                // SS FI percents by type: 5.1, 4.4 and 5.1.
                PropCollisionFI_SS = FITable[IntersectionType.Value, "SS"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintFI_SS for the given properties
        /// </summary>
        public void Calc_NpredintFI_SS()
        {
            if (PropCollisionFI_SS.HasValue() && Npredint_FI.HasValue())
            {
                // The product of the SS FI share and Npredint_FI.
                NpredintFI_SS = PropCollisionFI_SS * Npredint_FI;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionPDO_SS for the given properties
        /// </summary>
        public void Calc_PropCollisionPDO_SS()
        {
            if (IntersectionType.HasValue)
            {
                // SS PDO percents by type: 13.1, 14.4 and 15.3.
                PropCollisionPDO_SS = PDOTable[IntersectionType.Value, "SS"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintPDO_SS for the given properties
        /// </summary>
        public void Calc_NpredintPDO_SS()
        {
            if (PropCollisionPDO_SS.HasValue() && Npredint_PDO.HasValue())
            {
                // The product of the SS PDO share and Npredint_PDO.
                NpredintPDO_SS = PropCollisionPDO_SS * Npredint_PDO;
            }
        }

        // OMVC //

        /// <summary>
        /// Calculates the PropCollisionTotal_OMVC for the given properties
        /// </summary>
        public void Calc_PropCollisionTotal_OMVC()
        {
            if (IntersectionType.HasValue)
            {
                // OMVC Total percents by type: 4.2, 3.9 and 5.2.
                PropCollisionTotal_OMVC = TotalTable[IntersectionType.Value, "OMVC"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintTotal_OMVC for the given properties
        /// </summary>
        public void Calc_NpredintTotal_OMVC()
        {
            if (PropCollisionTotal_OMVC.HasValue() && Npredint_Total.HasValue())
            {
                // The product of the OMVC share and Npredint_Total.
                NpredintTotal_OMVC = PropCollisionTotal_OMVC * Npredint_Total;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionFI_OMVC for the given properties
        /// </summary>
        public void Calc_PropCollisionFI_OMVC()
        {
            if (IntersectionType.HasValue)
            {
                // OMVC FI percents by type: 5, 4.2 and 9.
                PropCollisionFI_OMVC = FITable[IntersectionType.Value, "OMVC"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintFI_OMVC for the given properties
        /// </summary>
        public void Calc_NpredintFI_OMVC()
        {
            if (PropCollisionFI_OMVC.HasValue() && Npredint_FI.HasValue())
            {
                // The product of the OMVC FI share and Npredint_FI.
                NpredintFI_OMVC = PropCollisionFI_OMVC * Npredint_FI;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionPDO_OMVC for the given properties
        /// </summary>
        public void Calc_PropCollisionPDO_OMVC()
        {
            if (IntersectionType.HasValue)
            {
                // OMVC PDO percents by type: 3.3, 3.7 and 2.0.
                PropCollisionPDO_OMVC = PDOTable[IntersectionType.Value, "OMVC"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintPDO_OMVC for the given properties
        /// </summary>
        public void Calc_NpredintPDO_OMVC()
        {
            if (PropCollisionPDO_OMVC.HasValue() && Npredint_PDO.HasValue())
            {
                // The product of the OMVC PDO share and Npredint_PDO.
                NpredintPDO_OMVC = PropCollisionPDO_OMVC * Npredint_PDO;
            }
        }

        // TotalMVC (TMVC) //

        /// <summary>
        /// Calculates the PropCollisionTotal_TotalMVC for the given properties
        /// </summary>
        public void Calc_PropCollisionTotal_TotalMVC()
        {
            if (IntersectionType.HasValue)
            {
                // The lookup key is "TMVC". The row equals the sum of the five multi-vehicle rows,
                // and with TSVC it makes 100 for every type and table.
                PropCollisionTotal_TotalMVC = TotalTable[IntersectionType.Value, "TMVC"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintTotal_TotalMVC for the given properties
        /// </summary>
        public void Calc_NpredintTotal_TotalMVC()
        {
            if (PropCollisionTotal_TotalMVC.HasValue() && Npredint_Total.HasValue())
            {
                // Computed from the table row, not by adding the five rounded multi-vehicle
                // counts.
                NpredintTotal_TotalMVC = PropCollisionTotal_TotalMVC * Npredint_Total;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionFI_TotalMVC for the given properties
        /// </summary>
        public void Calc_PropCollisionFI_TotalMVC()
        {
            if (IntersectionType.HasValue)
            {
                // The FI rows are 71.7, 88.8 and 96, each the complement to 100 of that type's FI
                // TSVC row.
                PropCollisionFI_TotalMVC = FITable[IntersectionType.Value, "TMVC"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintFI_TotalMVC for the given properties
        /// </summary>
        public void Calc_NpredintFI_TotalMVC()
        {
            if (PropCollisionFI_TotalMVC.HasValue() && Npredint_FI.HasValue())
            {
                // The product of the TMVC FI share and Npredint_FI.
                NpredintFI_TotalMVC = PropCollisionFI_TotalMVC * Npredint_FI;
            }
        }

        /// <summary>
        /// Calculates the PropCollisionPDO_TotalMVC for the given properties
        /// </summary>
        public void Calc_PropCollisionPDO_TotalMVC()
        {
            if (IntersectionType.HasValue)
            {
                // The PDO rows are 69.8, 82.6 and 89.3, each the complement to 100 of that type's
                // PDO TSVC row.
                PropCollisionPDO_TotalMVC = PDOTable[IntersectionType.Value, "TMVC"] / 100.0;
            }
        }

        /// <summary>
        /// Calculates the NpredintPDO_TotalMVC for the given properties
        /// </summary>
        public void Calc_NpredintPDO_TotalMVC()
        {
            if (PropCollisionPDO_TotalMVC.HasValue() && Npredint_PDO.HasValue())
            {
                // The product of the TMVC PDO share and Npredint_PDO.
                NpredintPDO_TotalMVC = PropCollisionPDO_TotalMVC * Npredint_PDO;
            }
        }


        /// <summary>
        /// Calculates the Observed_Total
        /// </summary>
        public void Calc_Observed_Total()
        {
            // Three outcomes. If both counts pass HasValue(), Total is their sum. If exactly one
            // passes, Total becomes -666. If neither passes, Total is left as it was.
            if (Observed_FI.HasValue() && Observed_PDO.HasValue())
            {
                // For example, 3 FI plus 5 PDO sets Total to 8 through the setter, which notifies
                // only if the value changed.
                Observed_Total = Observed_FI + Observed_PDO;
            }
            else if (Observed_FI.HasValue() || Observed_PDO.HasValue())
            {
                // Overwrites any earlier total. That includes a total entered directly, which is
                // lost whenever only one of the two counts is set.
                Observed_Total = -666; // error flag (one value missing)
            }
        }

        /// <summary>
        /// Run the entire set of calculations to fill the properties
        /// </summary>
        public override void Calc()
        {
            // The four factors come first because Calc_CMFcomb reads all of them, and Calc_CMF4i
            // reads the pni getter, which depends on the current type and override.
            Calc_CMF1i();
            Calc_CMF2i();
            Calc_CMF3i();
            Calc_CMF4i();
            // Must follow the four factor methods and come before the three Npredint steps, which
            // all multiply by CMFcomb.
            Calc_CMFcomb();

            // The base count depends only on the type and volumes. k is independent of everything
            // else and could sit anywhere in the chain.
            Calc_Nspfint_Total();
            Calc_k_Total();

            // The shares come before the products that use them, so that NspfintBySD_* reads this
            // pass's values.
            Calc_CSD_Total();
            Calc_CSD_FI();
            Calc_CSD_PDO();

            // Each of these multiplies Nspfint_Total by one share, so both previous groups must
            // already be done.
            Calc_NspfintBySD_Total();
            Calc_NspfintBySD_FI();
            Calc_NspfintBySD_PDO();

            // Each result here becomes the multiplier for its whole severity column of
            // collision-type counts below.
            Calc_Npredint_Total();
            Calc_Npredint_FI();
            Calc_Npredint_PDO();

            // An //
            Calc_PropCollisionTotal_An();
            // Within each group, every share is set immediately before the count that reads it.
            Calc_NpredintTotal_An();

            Calc_PropCollisionFI_An();
            Calc_NpredintFI_An();

            Calc_PropCollisionPDO_An();
            Calc_NpredintPDO_An();

            // B //
            Calc_PropCollisionTotal_B();
            Calc_NpredintTotal_B();

            Calc_PropCollisionFI_B();
            Calc_NpredintFI_B();

            Calc_PropCollisionPDO_B();
            Calc_NpredintPDO_B();

            // Pe //
            Calc_PropCollisionTotal_Pe();
            Calc_NpredintTotal_Pe();

            Calc_PropCollisionFI_Pe();
            Calc_NpredintFI_Pe();

            Calc_PropCollisionPDO_Pe();
            Calc_NpredintPDO_Pe();

            // Ov //
            Calc_PropCollisionTotal_Ov();
            Calc_NpredintTotal_Ov();

            Calc_PropCollisionFI_Ov();
            Calc_NpredintFI_Ov();

            Calc_PropCollisionPDO_Ov();
            Calc_NpredintPDO_Ov();

            // RoR //
            Calc_PropCollisionTotal_RoR();
            Calc_NpredintTotal_RoR();

            Calc_PropCollisionFI_RoR();
            Calc_NpredintFI_RoR();

            Calc_PropCollisionPDO_RoR();
            Calc_NpredintPDO_RoR();

            // OSVC //
            Calc_PropCollisionTotal_OSVC();
            Calc_NpredintTotal_OSVC();

            Calc_PropCollisionFI_OSVC();
            Calc_NpredintFI_OSVC();

            Calc_PropCollisionPDO_OSVC();
            Calc_NpredintPDO_OSVC();

            // TotalSVC (TSVC)
            Calc_PropCollisionTotal_TotalSVC();
            Calc_NpredintTotal_TotalSVC();

            Calc_PropCollisionFI_TotalSVC();
            Calc_NpredintFI_TotalSVC();

            Calc_PropCollisionPDO_TotalSVC();
            Calc_NpredintPDO_TotalSVC();

            // A //
            Calc_PropCollisionTotal_A();
            Calc_NpredintTotal_A();

            Calc_PropCollisionFI_A();
            Calc_NpredintFI_A();

            Calc_PropCollisionPDO_A();
            Calc_NpredintPDO_A();

            // HO //
            Calc_PropCollisionTotal_HO();
            Calc_NpredintTotal_HO();

            Calc_PropCollisionFI_HO();
            Calc_NpredintFI_HO();

            Calc_PropCollisionPDO_HO();
            Calc_NpredintPDO_HO();

            // RE //
            Calc_PropCollisionTotal_RE();
            Calc_NpredintTotal_RE();

            Calc_PropCollisionFI_RE();
            Calc_NpredintFI_RE();

            Calc_PropCollisionPDO_RE();
            Calc_NpredintPDO_RE();

            // SS //
            Calc_PropCollisionTotal_SS();
            Calc_NpredintTotal_SS();

            Calc_PropCollisionFI_SS();
            Calc_NpredintFI_SS();

            Calc_PropCollisionPDO_SS();
            Calc_NpredintPDO_SS();

            // OMVC //
            Calc_PropCollisionTotal_OMVC();
            Calc_NpredintTotal_OMVC();

            Calc_PropCollisionFI_OMVC();
            Calc_NpredintFI_OMVC();

            Calc_PropCollisionPDO_OMVC();
            Calc_NpredintPDO_OMVC();

            // TotalMVC (TMVC)
            Calc_PropCollisionTotal_TotalMVC();
            Calc_NpredintTotal_TotalMVC();

            Calc_PropCollisionFI_TotalMVC();
            Calc_NpredintFI_TotalMVC();

            Calc_PropCollisionPDO_TotalMVC();
            Calc_NpredintPDO_TotalMVC();

            // Last in the chain, because it depends only on the entered counts and no step here
            // reads its result.
            Calc_Observed_Total();
        }

        /// <summary>
        /// Get predicted crashes
        /// </summary>
        /// <returns>Tuple containing FI, PDO, and (PDO + FI)</returns>
        public override Tuple<double, double, double> GetPredictedCrashes()
        {
            // Returns the three predictions in FI, PDO, Total order, each already rounded to three
            // places by its getter.
            return new Tuple<double, double, double>(Npredint_FI, Npredint_PDO, Npredint_Total);
        }

        /// <summary>
        /// Get observed crashes
        /// </summary>
        /// <returns>Tuple containing FI, PDO, and (PDO + FI)</returns>
        public override Tuple<double, double, double> GetObservedCrashes()
        {
            // Widens the integer counts to double. A -666 total from Calc_Observed_Total is passed
            // through as-is.
            return new Tuple<double, double, double>(Observed_FI, Observed_PDO, Observed_Total);
        }

        /// <summary>
        /// Get the correct k value
        /// <returns>k value</returns>
        /// </summary>
        public override double Get_k()
        {
            // Returns k_Total rounded to three places. It stays 0 until Calc_k_Total has run with
            // a type set.
            return k_Total;
        }
    }
}
