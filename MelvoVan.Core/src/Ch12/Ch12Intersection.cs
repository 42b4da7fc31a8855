/*
 * Computes predicted and observed crash counts for one intersection of the four types listed in
 * Ch12IntersectionTypesStr. Inputs are bindable properties that raise change events, and the
 * coefficient tables are per-instance fields. Calc runs a fixed chain of small Calc_ methods, and
 * each one assigns a single result property whose getter rounds it. The chain goes from the CMFs,
 * through the MVC and SVC SPFs with their FI/PDO shares, the collision-type shares and the Npedi
 * and Nbikei counts, to the subtotals and totals. Most steps write only when their inputs pass
 * HasValue, so a skipped step keeps its last value. Children copy inputs through
 * InheritFromParent, and the Get methods report the results to SiteBase callers.
 */
using System;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using ProtoBuf;

namespace MelvoVan.Core.Ch12
{
	/// <summary> Intersection class </summary>
	[Serializable]
    [ProtoContract]
    public class Ch12Intersection : SiteBase
    {
        /// <summary>
        /// This captures a code in parentheses made of a digit and two word characters, as found in
        /// Ch12IntersectionTypesStr.
        /// </summary>
        public static Regex RegType = new Regex(@"\((\d\w\w)\)");
        /// <summary>
        /// Each label ends in a code in parentheses that RegType captures. For example, "Signalized
        /// four-leg intersection (4SG)" gives group 1 = "4SG", which is also how the enum name
        /// Type4SG ends. No code in this class reads the array; the four labels serve only as text
        /// that RegType can match.
        /// </summary>
        [XmlIgnore]
        public static string[] Ch12IntersectionTypesStr = new string[] { "Unsignalized three-leg intersection (3ST)", "Signalized three-leg intersections (3SG)", "Unsignalized four-leg intersection (4ST)", "Signalized four-leg intersection (4SG)" };
        /// <summary>
        /// The keys match values of NBusStops, and each key lands on a row of CMF1pTable. Key 0
        /// gives 1, and key 1 gives 2.78, the same factor as 2, which is why its label reads "1-2".
        /// Key 3 gives 4.15, which Calc_CMF1p also uses for any count above 3.
        /// </summary>
        [XmlIgnore]
        public static IDictionary<int, string> NBusStopsList = new Dictionary<int, string> 
        { 
            { 0, "0" },
            { 1, "1-2" },
            { 3, "3+" }
        };
        /// <summary>
        /// The keys line up with CMF3pTable. Key 0 gives 1, and key 1 gives 1.12, the factor shared
        /// by every count from 1 to 8. Key 9 gives 1.56, which Calc_CMF3p also uses above 9, so
        /// choosing key 1 or key 9 yields the same factor as any count in its labeled band.
        /// </summary>
        [XmlIgnore]
        public static IDictionary<int, string> NAlchEstbList = new Dictionary<int, string> 
        { 
            { 0, "0" },
            { 1, "1-8" },
            { 9, "9+" }
        };
        /// <summary>
        /// The key is the type and then the lane or approach count. A null marks a combination with
        /// no factor, and Calc_CMF1i turns it into -666.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12IntersectionTypes, int, double?> CMF1iTable = new TupleList<Ch12IntersectionTypes, int, double?>()
            .Add(Ch12IntersectionTypes.Type3ST, 1, 0.67)
            .Add(Ch12IntersectionTypes.Type3ST, 2, 0.45)
            .Add(Ch12IntersectionTypes.Type3ST, 3, null)
            .Add(Ch12IntersectionTypes.Type3ST, 4, null)
            .Add(Ch12IntersectionTypes.Type3SG, 1, 0.93)
            .Add(Ch12IntersectionTypes.Type3SG, 2, 0.86)
            .Add(Ch12IntersectionTypes.Type3SG, 3, 0.8)
            .Add(Ch12IntersectionTypes.Type3SG, 4, null)
            .Add(Ch12IntersectionTypes.Type4ST, 1, 0.73)
            .Add(Ch12IntersectionTypes.Type4ST, 2, 0.53)
            .Add(Ch12IntersectionTypes.Type4ST, 3, null)
            .Add(Ch12IntersectionTypes.Type4ST, 4, null)
            .Add(Ch12IntersectionTypes.Type4SG, 1, 0.9)
            .Add(Ch12IntersectionTypes.Type4SG, 2, 0.81)
            .Add(Ch12IntersectionTypes.Type4SG, 3, 0.73)
            .Add(Ch12IntersectionTypes.Type4SG, 4, 0.66);
        /// <summary>
        /// Calc_CMF2i raises the entry to the power NLTSigPh. Permissive's factor of 1 therefore
        /// stays 1 for any count, while Permissive_Protected on 3 approaches gives 0.99^3 ≈ 0.970.
        /// The two mixed phasings share 0.99, so switching from one to the other leaves every
        /// result the same.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12SignalPhasingTypes, double> CMF2iTable = new TupleList<Ch12SignalPhasingTypes, double>()
            .Add(Ch12SignalPhasingTypes.Permissive, 1)
            .Add(Ch12SignalPhasingTypes.Permissive_Protected, 0.99)
            .Add(Ch12SignalPhasingTypes.Protected_Permissive, 0.99)
            .Add(Ch12SignalPhasingTypes.Protected, 0.94);
        /// <summary>
        /// This is keyed the same way as CMF1iTable. Nulls mark combinations with no factor.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12IntersectionTypes, int, double?> CMF3iTable = new TupleList<Ch12IntersectionTypes, int, double?>()
            .Add(Ch12IntersectionTypes.Type3ST, 1, 0.86)
            .Add(Ch12IntersectionTypes.Type3ST, 2, 0.74)
            .Add(Ch12IntersectionTypes.Type3ST, 3, null)
            .Add(Ch12IntersectionTypes.Type3ST, 4, null)
            .Add(Ch12IntersectionTypes.Type3SG, 1, 0.96)
            .Add(Ch12IntersectionTypes.Type3SG, 2, 0.92)
            .Add(Ch12IntersectionTypes.Type3SG, 3, null)
            .Add(Ch12IntersectionTypes.Type3SG, 4, null)
            .Add(Ch12IntersectionTypes.Type4ST, 1, 0.86)
            .Add(Ch12IntersectionTypes.Type4ST, 2, 0.74)
            .Add(Ch12IntersectionTypes.Type4ST, 3, null)
            .Add(Ch12IntersectionTypes.Type4ST, 4, null)
            .Add(Ch12IntersectionTypes.Type4SG, 1, 0.96)
            .Add(Ch12IntersectionTypes.Type4SG, 2, 0.92)
            .Add(Ch12IntersectionTypes.Type4SG, 3, 0.88)
            .Add(Ch12IntersectionTypes.Type4SG, 4, 0.85);
        /// <summary>
        /// The pni getter reads this table when no override is active. Calc_CMF5i turns the value
        /// into 1 - 0.38 * pni, so 3ST gives 1 - 0.0904 = 0.9096, which CMF5i reports as 0.91 after
        /// its two-place rounding.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12IntersectionTypes, double> CMF5ipniTable = new TupleList<Ch12IntersectionTypes, double>()
            .Add(Ch12IntersectionTypes.Type3ST, 0.238)
            .Add(Ch12IntersectionTypes.Type4ST, 0.229)
            .Add(Ch12IntersectionTypes.Type3SG, 0.235)
            .Add(Ch12IntersectionTypes.Type4SG, 0.235);
        /// <summary>
        /// Keyed by bus-stop count from 0 to 3. Calc_CMF1p sends any count above 3 to row 3, so 5
        /// stops give 4.15. The rows for 1 and 2 are equal, so both counts give 2.78.
        /// </summary>
        [XmlIgnore]
        public TupleList<int, double> CMF1pTable = new TupleList<int, double>()
            .Add(0, 1)
            .Add(1, 2.78)
            .Add(2, 2.78)
            .Add(3, 4.15);
        /// <summary>
        /// The key type is bool?, and the plain bool SchoolPresent converts to it implicitly. A
        /// school makes CMF2p 1.35, so if the other two factors are 1, a VPC_Npedbase of 0.1
        /// becomes 0.135 in Npedi.
        /// </summary>
        [XmlIgnore]
        public TupleList<bool?, double> CMF2pTable = new TupleList<bool?, double>()
            .Add(false, 1)
            .Add(true, 1.35);
        /// <summary>
        /// Rows 0 to 9 are keyed by NAlchEstb. Counts 1 through 8 all give 1.12 and row 9 gives
        /// 1.56. Calc_CMF3p sends counts above 9 to row 9, so 15 also gives 1.56.
        /// </summary>
        [XmlIgnore]
        public TupleList<int, double> CMF3pTable = new TupleList<int, double>()
            .Add(0, 1)
            .Add(1, 1.12)
            .Add(2, 1.12)
            .Add(3, 1.12)
            .Add(4, 1.12)
            .Add(5, 1.12)
            .Add(6, 1.12)
            .Add(7, 1.12)
            .Add(8, 1.12)
            .Add(9, 1.56);

        #region MVC SPF

        /// <summary>
        /// Each type holds a, b and c for exp(a + b ln AADTmajor + c ln AADTminor), plus k, which
        /// only Get_k returns. For 3ST with AADTmajor 10000 and AADTminor 1000, -13.36 +
        /// 1.11*9.2103 + 0.41*6.9078 = -0.304, and exp gives 0.738 as MVC_IniNbimv_Total.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12IntersectionTypes, char, double> MVC_SPF_TotalTable = new TupleList<Ch12IntersectionTypes, char, double>()
            .Add(Ch12IntersectionTypes.Type3ST, 'a', -13.36)
            .Add(Ch12IntersectionTypes.Type3ST, 'b', 1.11)
            .Add(Ch12IntersectionTypes.Type3ST, 'c', 0.41)
            .Add(Ch12IntersectionTypes.Type3ST, 'k', 0.8)
            .Add(Ch12IntersectionTypes.Type3SG, 'a', -12.13)
            .Add(Ch12IntersectionTypes.Type3SG, 'b', 1.11)
            .Add(Ch12IntersectionTypes.Type3SG, 'c', 0.26)
            .Add(Ch12IntersectionTypes.Type3SG, 'k', 0.33)
            .Add(Ch12IntersectionTypes.Type4ST, 'a', -8.9)
            .Add(Ch12IntersectionTypes.Type4ST, 'b', 0.82)
            .Add(Ch12IntersectionTypes.Type4ST, 'c', 0.25)
            .Add(Ch12IntersectionTypes.Type4ST, 'k', 0.4)
            .Add(Ch12IntersectionTypes.Type4SG, 'a', -10.99)
            .Add(Ch12IntersectionTypes.Type4SG, 'b', 1.07)
            .Add(Ch12IntersectionTypes.Type4SG, 'c', 0.23)
            .Add(Ch12IntersectionTypes.Type4SG, 'k', 0.39);
        /// <summary>
        /// The FI SPF is never used as a count on its own, because Calc_MVC_TotalCrashes_FI only
        /// takes its ratio against the PDO SPF. For 3ST at 10000 and 1000 it gives exp(-14.01 +
        /// 1.16*9.2103 + 0.30*6.9078) = exp(-1.254) ≈ 0.285.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12IntersectionTypes, char, double> MVC_SPF_FITable = new TupleList<Ch12IntersectionTypes, char, double>()
            .Add(Ch12IntersectionTypes.Type3ST, 'a', -14.01)
            .Add(Ch12IntersectionTypes.Type3ST, 'b', 1.16)
            .Add(Ch12IntersectionTypes.Type3ST, 'c', 0.3)
            .Add(Ch12IntersectionTypes.Type3ST, 'k', 0.69)
            .Add(Ch12IntersectionTypes.Type3SG, 'a', -11.58)
            .Add(Ch12IntersectionTypes.Type3SG, 'b', 1.02)
            .Add(Ch12IntersectionTypes.Type3SG, 'c', 0.17)
            .Add(Ch12IntersectionTypes.Type3SG, 'k', 0.3)
            .Add(Ch12IntersectionTypes.Type4ST, 'a', -11.13)
            .Add(Ch12IntersectionTypes.Type4ST, 'b', 0.93)
            .Add(Ch12IntersectionTypes.Type4ST, 'c', 0.28)
            .Add(Ch12IntersectionTypes.Type4ST, 'k', 0.48)
            .Add(Ch12IntersectionTypes.Type4SG, 'a', -13.14)
            .Add(Ch12IntersectionTypes.Type4SG, 'b', 1.18)
            .Add(Ch12IntersectionTypes.Type4SG, 'c', 0.22)
            .Add(Ch12IntersectionTypes.Type4SG, 'k', 0.33);
        /// <summary>
        /// This is paired with the FI table to form the FI share. For 3ST at 10000 and 1000 it
        /// gives exp(-15.38 + 1.2*9.2103 + 0.51*6.9078) = exp(-0.805) ≈ 0.447, so the FI share is
        /// 0.285 / (0.285 + 0.447) ≈ 0.389.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12IntersectionTypes, char, double> MVC_SPF_PDOTable = new TupleList<Ch12IntersectionTypes, char, double>()
            .Add(Ch12IntersectionTypes.Type3ST, 'a', -15.38)
            .Add(Ch12IntersectionTypes.Type3ST, 'b', 1.2)
            .Add(Ch12IntersectionTypes.Type3ST, 'c', 0.51)
            .Add(Ch12IntersectionTypes.Type3ST, 'k', 0.77)
            .Add(Ch12IntersectionTypes.Type3SG, 'a', -13.24)
            .Add(Ch12IntersectionTypes.Type3SG, 'b', 1.14)
            .Add(Ch12IntersectionTypes.Type3SG, 'c', 0.3)
            .Add(Ch12IntersectionTypes.Type3SG, 'k', 0.36)
            .Add(Ch12IntersectionTypes.Type4ST, 'a', -8.74)
            .Add(Ch12IntersectionTypes.Type4ST, 'b', 0.77)
            .Add(Ch12IntersectionTypes.Type4ST, 'c', 0.23)
            .Add(Ch12IntersectionTypes.Type4ST, 'k', 0.4)
            .Add(Ch12IntersectionTypes.Type4SG, 'a', -11.02)
            .Add(Ch12IntersectionTypes.Type4SG, 'b', 1.02)
            .Add(Ch12IntersectionTypes.Type4SG, 'c', 0.24)
            .Add(Ch12IntersectionTypes.Type4SG, 'k', 0.44);

        /// <summary>
        /// Each type has five MVC FI collision-type shares that add to exactly 1.000; for 3ST,
        /// 0.421 + 0.045 + 0.343 + 0.126 + 0.065 = 1. MVC_Subtotal_FI therefore reproduces
        /// MVC_Nbimv_FI except for rounding. The "A" and "RE" entries also serve as the defaults of
        /// pramvFI and premvFI.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12IntersectionTypes, string, double> MVC_FITable = new TupleList<Ch12IntersectionTypes, string, double>()
            .Add(Ch12IntersectionTypes.Type3ST, "RE", 0.421)
            .Add(Ch12IntersectionTypes.Type3ST, "HO", 0.045)
            .Add(Ch12IntersectionTypes.Type3ST, "A", 0.343)
            .Add(Ch12IntersectionTypes.Type3ST, "SS", 0.126)
            .Add(Ch12IntersectionTypes.Type3ST, "OMVC", 0.065)
            .Add(Ch12IntersectionTypes.Type3SG, "RE", 0.549)
            .Add(Ch12IntersectionTypes.Type3SG, "HO", 0.038)
            .Add(Ch12IntersectionTypes.Type3SG, "A", 0.280)
            .Add(Ch12IntersectionTypes.Type3SG, "SS", 0.076)
            .Add(Ch12IntersectionTypes.Type3SG, "OMVC", 0.057)
            .Add(Ch12IntersectionTypes.Type4ST, "RE", 0.338)
            .Add(Ch12IntersectionTypes.Type4ST, "HO", 0.041)
            .Add(Ch12IntersectionTypes.Type4ST, "A", 0.440)
            .Add(Ch12IntersectionTypes.Type4ST, "SS", 0.121)
            .Add(Ch12IntersectionTypes.Type4ST, "OMVC", 0.060)
            .Add(Ch12IntersectionTypes.Type4SG, "RE", 0.450)
            .Add(Ch12IntersectionTypes.Type4SG, "HO", 0.049)
            .Add(Ch12IntersectionTypes.Type4SG, "A", 0.347)
            .Add(Ch12IntersectionTypes.Type4SG, "SS", 0.099)
            .Add(Ch12IntersectionTypes.Type4SG, "OMVC", 0.055);
        /// <summary>
        /// This is the PDO counterpart of MVC_FITable, and each type's five shares again add to
        /// 1.000; for 4SG, 0.483 + 0.030 + 0.244 + 0.032 + 0.211 = 1. Its "A" and "RE" entries are
        /// the defaults of pramvPDO and premvPDO, which feed pra and pre.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12IntersectionTypes, string, double> MVC_PDOTable = new TupleList<Ch12IntersectionTypes, string, double>()
            .Add(Ch12IntersectionTypes.Type3ST, "RE", 0.440)
            .Add(Ch12IntersectionTypes.Type3ST, "HO", 0.023)
            .Add(Ch12IntersectionTypes.Type3ST, "A", 0.262)
            .Add(Ch12IntersectionTypes.Type3ST, "SS", 0.040)
            .Add(Ch12IntersectionTypes.Type3ST, "OMVC", 0.235)
            .Add(Ch12IntersectionTypes.Type3SG, "RE", 0.546)
            .Add(Ch12IntersectionTypes.Type3SG, "HO", 0.020)
            .Add(Ch12IntersectionTypes.Type3SG, "A", 0.204)
            .Add(Ch12IntersectionTypes.Type3SG, "SS", 0.032)
            .Add(Ch12IntersectionTypes.Type3SG, "OMVC", 0.198)
            .Add(Ch12IntersectionTypes.Type4ST, "RE", 0.374)
            .Add(Ch12IntersectionTypes.Type4ST, "HO", 0.030)
            .Add(Ch12IntersectionTypes.Type4ST, "A", 0.335)
            .Add(Ch12IntersectionTypes.Type4ST, "SS", 0.044)
            .Add(Ch12IntersectionTypes.Type4ST, "OMVC", 0.217)
            .Add(Ch12IntersectionTypes.Type4SG, "RE", 0.483)
            .Add(Ch12IntersectionTypes.Type4SG, "HO", 0.030)
            .Add(Ch12IntersectionTypes.Type4SG, "A", 0.244)
            .Add(Ch12IntersectionTypes.Type4SG, "SS", 0.032)
            .Add(Ch12IntersectionTypes.Type4SG, "OMVC", 0.211);
        #endregion

        #region SVC SPF

        /// <summary>
        /// This is the SVC total SPF, in the same a, b, c form as the MVC one. For 3ST at 10000 and
        /// 1000, -6.81 + 0.16*9.2103 + 0.51*6.9078 = -1.813, and exp gives about 0.163 as
        /// SVC_IniNbisv_Total.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12IntersectionTypes, char, double> SVC_SPF_TotalTable = new TupleList<Ch12IntersectionTypes, char, double>()
            .Add(Ch12IntersectionTypes.Type3ST, 'a', -6.81)
            .Add(Ch12IntersectionTypes.Type3ST, 'b', 0.16)
            .Add(Ch12IntersectionTypes.Type3ST, 'c', 0.51)
            .Add(Ch12IntersectionTypes.Type3ST, 'k', 1.14)
            .Add(Ch12IntersectionTypes.Type3SG, 'a', -9.02)
            .Add(Ch12IntersectionTypes.Type3SG, 'b', 0.42)
            .Add(Ch12IntersectionTypes.Type3SG, 'c', 0.40)
            .Add(Ch12IntersectionTypes.Type3SG, 'k', 0.36)
            .Add(Ch12IntersectionTypes.Type4ST, 'a', -5.33)
            .Add(Ch12IntersectionTypes.Type4ST, 'b', 0.33)
            .Add(Ch12IntersectionTypes.Type4ST, 'c', 0.12)
            .Add(Ch12IntersectionTypes.Type4ST, 'k', 0.65)
            .Add(Ch12IntersectionTypes.Type4SG, 'a', -10.21)
            .Add(Ch12IntersectionTypes.Type4SG, 'b', 0.68)
            .Add(Ch12IntersectionTypes.Type4SG, 'c', 0.27)
            .Add(Ch12IntersectionTypes.Type4SG, 'k', 0.36);
        /// <summary>
        /// For 4SG at 10000 and 1000, the FI SPF is exp(-9.25 + 0.43*9.2103 + 0.29*6.9078) =
        /// exp(-3.286) ≈ 0.037. Calc_SVC_TotalCrashes_FI divides that value by itself plus the PDO
        /// SPF, so this table never yields a count directly.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12IntersectionTypes, char, double?> SVC_SPF_FITable = new TupleList<Ch12IntersectionTypes, char, double?>()
            .Add(Ch12IntersectionTypes.Type3ST, 'a', null)
            .Add(Ch12IntersectionTypes.Type3ST, 'b', null)
            .Add(Ch12IntersectionTypes.Type3ST, 'c', null)
            .Add(Ch12IntersectionTypes.Type3ST, 'k', null)
            .Add(Ch12IntersectionTypes.Type3SG, 'a', -9.75)
            .Add(Ch12IntersectionTypes.Type3SG, 'b', 0.27)
            .Add(Ch12IntersectionTypes.Type3SG, 'c', 0.51)
            .Add(Ch12IntersectionTypes.Type3SG, 'k', 0.24)
            .Add(Ch12IntersectionTypes.Type4ST, 'a', null)
            .Add(Ch12IntersectionTypes.Type4ST, 'b', null)
            .Add(Ch12IntersectionTypes.Type4ST, 'c', null)
            .Add(Ch12IntersectionTypes.Type4ST, 'k', null)
            .Add(Ch12IntersectionTypes.Type4SG, 'a', -9.25)
            .Add(Ch12IntersectionTypes.Type4SG, 'b', 0.43)
            .Add(Ch12IntersectionTypes.Type4SG, 'c', 0.29)
            .Add(Ch12IntersectionTypes.Type4SG, 'k', 0.09);
        /// <summary>
        /// Calc evaluates this table for every type. For 3ST and 4ST the result is only shown in
        /// SVC_IniNbisv_PDO, because their FI share comes from fbisvTable. For 4SG at 10000 and
        /// 1000 it gives exp(-11.34 + 0.78*9.2103 + 0.25*6.9078) = exp(-2.429) ≈ 0.088, so the FI
        /// share is 0.037 / 0.125 ≈ 0.296.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12IntersectionTypes, char, double> SVC_SPF_PDOTable = new TupleList<Ch12IntersectionTypes, char, double>()
            .Add(Ch12IntersectionTypes.Type3ST, 'a', -8.36)
            .Add(Ch12IntersectionTypes.Type3ST, 'b', 0.25)
            .Add(Ch12IntersectionTypes.Type3ST, 'c', 0.55)
            .Add(Ch12IntersectionTypes.Type3ST, 'k', 1.29)
            .Add(Ch12IntersectionTypes.Type3SG, 'a', -9.08)
            .Add(Ch12IntersectionTypes.Type3SG, 'b', 0.45)
            .Add(Ch12IntersectionTypes.Type3SG, 'c', 0.33)
            .Add(Ch12IntersectionTypes.Type3SG, 'k', 0.53)
            .Add(Ch12IntersectionTypes.Type4ST, 'a', -7.04)
            .Add(Ch12IntersectionTypes.Type4ST, 'b', 0.36)
            .Add(Ch12IntersectionTypes.Type4ST, 'c', 0.25)
            .Add(Ch12IntersectionTypes.Type4ST, 'k', 0.54)
            .Add(Ch12IntersectionTypes.Type4SG, 'a', -11.34)
            .Add(Ch12IntersectionTypes.Type4SG, 'b', 0.78)
            .Add(Ch12IntersectionTypes.Type4SG, 'c', 0.25)
            .Add(Ch12IntersectionTypes.Type4SG, 'k', 0.44);

        /// <summary>
        /// Each type has six SVC FI collision-type shares that add to 1.000; for 3ST, 0.001 + 0.003
        /// + 0.762 + 0.090 + 0.039 + 0.105 = 1. The six NbisvFI_ counts therefore sum to
        /// SVC_Nbisv_FI except for rounding, before Npedi and Nbikei are added in the subtotal.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12IntersectionTypes, string, double> SVC_FITable = new TupleList<Ch12IntersectionTypes, string, double>()
            .Add(Ch12IntersectionTypes.Type3ST, "PV", 0.001)
            .Add(Ch12IntersectionTypes.Type3ST, "An", 0.003)
            .Add(Ch12IntersectionTypes.Type3ST, "FO", 0.762)
            .Add(Ch12IntersectionTypes.Type3ST, "OO", 0.090)
            .Add(Ch12IntersectionTypes.Type3ST, "OSVC", 0.039)
            .Add(Ch12IntersectionTypes.Type3ST, "SVNC", 0.105)
            .Add(Ch12IntersectionTypes.Type3SG, "PV", 0.001)
            .Add(Ch12IntersectionTypes.Type3SG, "An", 0.001)
            .Add(Ch12IntersectionTypes.Type3SG, "FO", 0.653)
            .Add(Ch12IntersectionTypes.Type3SG, "OO", 0.091)
            .Add(Ch12IntersectionTypes.Type3SG, "OSVC", 0.045)
            .Add(Ch12IntersectionTypes.Type3SG, "SVNC", 0.209)
            .Add(Ch12IntersectionTypes.Type4ST, "PV", 0.001)
            .Add(Ch12IntersectionTypes.Type4ST, "An", 0.001)
            .Add(Ch12IntersectionTypes.Type4ST, "FO", 0.679)
            .Add(Ch12IntersectionTypes.Type4ST, "OO", 0.089)
            .Add(Ch12IntersectionTypes.Type4ST, "OSVC", 0.051)
            .Add(Ch12IntersectionTypes.Type4ST, "SVNC", 0.179)
            .Add(Ch12IntersectionTypes.Type4SG, "PV", 0.001)
            .Add(Ch12IntersectionTypes.Type4SG, "An", 0.002)
            .Add(Ch12IntersectionTypes.Type4SG, "FO", 0.744)
            .Add(Ch12IntersectionTypes.Type4SG, "OO", 0.072)
            .Add(Ch12IntersectionTypes.Type4SG, "OSVC", 0.040)
            .Add(Ch12IntersectionTypes.Type4SG, "SVNC", 0.141);
        /// <summary>
        /// This is the PDO counterpart, and each type's six shares again add to 1.000; for 4ST,
        /// 0.001 + 0.026 + 0.847 + 0.070 + 0.007 + 0.049 = 1. SVC_Subtotal_PDO therefore tracks
        /// SVC_Nbisv_PDO up to rounding.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12IntersectionTypes, string, double> SVC_PDOTable = new TupleList<Ch12IntersectionTypes, string, double>()
            .Add(Ch12IntersectionTypes.Type3ST, "PV", 0.003)
            .Add(Ch12IntersectionTypes.Type3ST, "An", 0.018)
            .Add(Ch12IntersectionTypes.Type3ST, "FO", 0.834)
            .Add(Ch12IntersectionTypes.Type3ST, "OO", 0.092)
            .Add(Ch12IntersectionTypes.Type3ST, "OSVC", 0.023)
            .Add(Ch12IntersectionTypes.Type3ST, "SVNC", 0.030)
            .Add(Ch12IntersectionTypes.Type3SG, "PV", 0.001)
            .Add(Ch12IntersectionTypes.Type3SG, "An", 0.003)
            .Add(Ch12IntersectionTypes.Type3SG, "FO", 0.895)
            .Add(Ch12IntersectionTypes.Type3SG, "OO", 0.069)
            .Add(Ch12IntersectionTypes.Type3SG, "OSVC", 0.018)
            .Add(Ch12IntersectionTypes.Type3SG, "SVNC", 0.014)
            .Add(Ch12IntersectionTypes.Type4ST, "PV", 0.001)
            .Add(Ch12IntersectionTypes.Type4ST, "An", 0.026)
            .Add(Ch12IntersectionTypes.Type4ST, "FO", 0.847)
            .Add(Ch12IntersectionTypes.Type4ST, "OO", 0.070)
            .Add(Ch12IntersectionTypes.Type4ST, "OSVC", 0.007)
            .Add(Ch12IntersectionTypes.Type4ST, "SVNC", 0.049)
            .Add(Ch12IntersectionTypes.Type4SG, "PV", 0.001)
            .Add(Ch12IntersectionTypes.Type4SG, "An", 0.002)
            .Add(Ch12IntersectionTypes.Type4SG, "FO", 0.870)
            .Add(Ch12IntersectionTypes.Type4SG, "OO", 0.070)
            .Add(Ch12IntersectionTypes.Type4SG, "OSVC", 0.023)
            .Add(Ch12IntersectionTypes.Type4SG, "SVNC", 0.034);
        #endregion

        #region VPC SPT
        /// <summary>
        /// Only 3SG and 4SG have rows, so Calc runs the VPC lookups only for type names ending in
        /// G. Coefficients a to e feed Calc_VPC_Npedbase, while k is copied into VPC_k_Total and
        /// used by no calculation or Get method.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12IntersectionTypes, char, double> VPC_SPFTable = new TupleList<Ch12IntersectionTypes, char, double>()
            .Add(Ch12IntersectionTypes.Type3SG, 'a', -6.6)
            .Add(Ch12IntersectionTypes.Type3SG, 'b', 0.05)
            .Add(Ch12IntersectionTypes.Type3SG, 'c', 0.24)
            .Add(Ch12IntersectionTypes.Type3SG, 'd', 0.41)
            .Add(Ch12IntersectionTypes.Type3SG, 'e', 0.09)
            .Add(Ch12IntersectionTypes.Type3SG, 'k', 0.52)
            .Add(Ch12IntersectionTypes.Type4SG, 'a', -9.53)
            .Add(Ch12IntersectionTypes.Type4SG, 'b', 0.4)
            .Add(Ch12IntersectionTypes.Type4SG, 'c', 0.26)
            .Add(Ch12IntersectionTypes.Type4SG, 'd', 0.45)
            .Add(Ch12IntersectionTypes.Type4SG, 'e', 0.04)
            .Add(Ch12IntersectionTypes.Type4SG, 'k', 0.24);
        #endregion

        //fbisv table
        #region fbisv
        [XmlIgnore]
        public TupleList<Ch12IntersectionTypes, double> fbisvTable = new TupleList<Ch12IntersectionTypes, double>()
            .Add(Ch12IntersectionTypes.Type3ST, 0.31)
            .Add(Ch12IntersectionTypes.Type4ST, 0.28);
        #endregion
        /// <summary>
        /// Only 3ST and 4ST have rows, which matches Calc calling Calc_fpedi only for names ending
        /// in T. For 4ST, an Nbi of 1.5 gives Npedi = 1.5 * 0.022 = 0.033.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12IntersectionTypes, double> fpediTable = new TupleList<Ch12IntersectionTypes, double>()
            .Add(Ch12IntersectionTypes.Type3ST, 0.021)
            .Add(Ch12IntersectionTypes.Type4ST, 0.022);
        /// <summary>
        /// All four types have a row, so Calc_fbikei needs no signal-type guard. For 3SG, an Nbi of
        /// 2.4 gives Nbikei = 2.4 * 0.011 = 0.0264, reported as 0.026.
        /// </summary>
        [XmlIgnore]
        public TupleList<Ch12IntersectionTypes, double> fbikeiTable = new TupleList<Ch12IntersectionTypes, double>()
            .Add(Ch12IntersectionTypes.Type3ST, 0.016)
            .Add(Ch12IntersectionTypes.Type3SG, 0.011)
            .Add(Ch12IntersectionTypes.Type4ST, 0.018)
            .Add(Ch12IntersectionTypes.Type4SG, 0.015);

        #region bindables
        #region intersection properties
        /// <summary>
        /// The setter compares against this field before raising anything, so assigning the same
        /// text twice fires no event. The constructors, InheritFromParent and MemberwiseClone write
        /// the field directly, so they skip the change and rename events.
        /// </summary>
        private string _MajorStreet;
        /// <summary>
        /// Protobuf identifies every persisted member by its ProtoMember number, and this class
        /// uses 1 to 32. A number has to stay with its member, or stored data would load into the
        /// wrong property.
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
                    OnPropertyChanged("MajorStreet", true, false);
                    // SiteName has no backing field, because its getter rebuilds the name from the
                    // streets. This notification is what makes bound views read the combined name
                    // again.
                    OnPropertyChanged("SiteName");
                    // The site is renamed only for a parent site with both streets filled, because
                    // SiteName builds "Major/Minor" from them.
                    if (!IsChild && String.IsNullOrEmpty(_MajorStreet) == false && String.IsNullOrEmpty(_MinorStreet) == false)
                        OnNameChanged(String.Format("{0}/{1}", _MajorStreet, _MinorStreet));
                }
            }
        }
        private string _MinorStreet;
        [ProtoMember(2, IsRequired = true)]
        public string MinorStreet
        {
            get { return _MinorStreet; }
            set
            {
                if (_MinorStreet != value)
                {
                    _MinorStreet = value;
                    OnPropertyChanged("MinorStreet", true, false);
                    OnPropertyChanged("SiteName");
                    // For a parent site with MajorStreet "Main", setting MinorStreet to "Oak"
                    // fires OnNameChanged("Main/Oak"). If MajorStreet is still empty, no rename
                    // fires and SiteName keeps returning "Intersection".
                    if (!IsChild && String.IsNullOrEmpty(_MajorStreet) == false && String.IsNullOrEmpty(_MinorStreet) == false)
                        OnNameChanged(String.Format("{0}/{1}", _MajorStreet, _MinorStreet));
                }
            }
        }
        /// <summary>
        /// City is persisted and raises its own change event, but it plays no part in SiteName or
        /// in any Calc step.
        /// </summary>
        private string _City;
        [ProtoMember(3, IsRequired = true)]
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
        /// While this is null, most Calc_ steps return without writing, so their results keep the
        /// values from the last Calc that had a type. The five override-capable getters, pni,
        /// pramvFI, pramvPDO, premvFI and premvPDO, return -666 in that case.
        /// </summary>
        private Ch12IntersectionTypes? _IntersectionType;
        [ProtoMember(4, IsRequired = true)]
        public Ch12IntersectionTypes? IntersectionType
        {
            get { return _IntersectionType; }
            set
            {
                if (_IntersectionType != value)
                {
                    // Every value that depends on the type has its change raised, so bound views
                    // refresh the type-based defaults.
                    _IntersectionType = value;
                    OnPropertyChanged("IntersectionType");
                    OnPropertyChanged("pni");
                    OnPropertyChanged("pramvFI");
                    OnPropertyChanged("pramvPDO");
                    OnPropertyChanged("premvFI");
                    OnPropertyChanged("premvPDO");
                    OnPropertyChanged("IsIntersectionTypeSignalized");
                    OnPropertyChanged("IsIntersectionTypeUnsignalized", true);
                }
            }
        }
        /// <summary>
        /// This is true only for 3SG and 4SG, and false for null as well as for the two
        /// unsignalized types. Calc does not read it but tests the last letter of the enum name
        /// instead, and for the four types in the tables both tests give the same split.
        /// </summary>
        public bool IsIntersectionTypeSignalized
        {
            get
            {
                if (IntersectionType != null && (IntersectionType == Ch12IntersectionTypes.Type3SG || IntersectionType == Ch12IntersectionTypes.Type4SG))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// This is true only for 3ST and 4ST. With no type set, both this flag and
        /// IsIntersectionTypeSignalized are false, and the IntersectionType setter raises a change
        /// for each of them.
        /// </summary>
        public bool IsIntersectionTypeUnsignalized
        {
            get
            {
                if (IntersectionType != null && (IntersectionType == Ch12IntersectionTypes.Type3ST || IntersectionType == Ch12IntersectionTypes.Type4ST))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The name is computed on every read from the street fields, IsChild and _AnalysisYear,
        /// and this override never stores it.
        /// </summary>
        public override string SiteName
        {
            get
            {
                // A parent with both streets set gets "Major/Minor", and any child gets
                // "Additional Year", with " - " and the year added when _AnalysisYear passes
                // HasValue. A parent missing either street falls through to "Intersection".
                if (!IsChild && String.IsNullOrEmpty(_MajorStreet) == false && String.IsNullOrEmpty(_MinorStreet) == false)
                    return String.Format("{0}/{1}", _MajorStreet, _MinorStreet);
                else if (IsChild)
                    return "Additional Year" + (_AnalysisYear.HasValue() ? " - " + _AnalysisYear : String.Empty);
                return "Intersection";
            }
        }

        /// <summary>
        /// Each SPF takes the natural log of AADTmajor. The VPC SPF also uses it in AADTmajor +
        /// AADTminor and as the denominator of its ratio. InheritFromParent keeps a child's own
        /// value when that value passes HasValue.
        /// </summary>
        private long _AADTmajor;
        [ProtoMember(5, IsRequired = true)]
        public long AADTmajor
        {
            get { return _AADTmajor; }
            set
            {
                if (_AADTmajor != value)
                {
                    _AADTmajor = value;
                    OnPropertyChanged("AADTmajor", true);
                }
            }
        }
        /// <summary>
        /// AADTminor enters each SPF as c * ln(AADTminor). With c = 0.41, raising it from 1000 to
        /// 2000 multiplies the 3ST MVC count by 2^0.41 ≈ 1.33.
        /// </summary>
        private long _AADTminor;
        [ProtoMember(6, IsRequired = true)]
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
        /// <summary>
        /// This switches CMF5i between 1 and 1 - 0.38 * pni. At a 4ST, turning it on gives 1 - 0.38
        /// * 0.229 = 0.913, which is read back as 0.91.
        /// </summary>
        private bool _LightingPresent;
        [ProtoMember(7, IsRequired = true)]
        public bool LightingPresent
        {
            get { return _LightingPresent; }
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
        /// This multiplies every Nbimv and Nbisv result and the signalized Npedi, and the
        /// constructor starts it at 1. The unsignalized Npedi and every Nbikei get Ci through Nbi,
        /// which already contains it, so they do not multiply by it again.
        /// </summary>
        private double _Ci;
        [ProtoMember(8, IsRequired = true)]
        public double Ci
        {
            // The getter returns the value rounded to 2 places, so Calc multiplies by the rounded
            // value and not by the stored one.
            get { return _Ci.Round(2); }
            set
            {
                if (_Ci != value)
                {
                    _Ci = value;
                    OnPropertyChanged("Ci", true);
                }
            }
        }
        /// <summary>
        /// NMajApp is the CMF1iTable count key only when NLTLanes is not above zero. At a 4ST with
        /// NLTLanes 0 and NMajApp 2, the factor is 0.53.
        /// </summary>
        private int _NMajApp;
        [ProtoMember(9, IsRequired = true)]
        public int NMajApp
        {
            get { return _NMajApp; }
            set
            {
                if (_NMajApp != value)
                {
                    _NMajApp = value;
                    OnPropertyChanged("NMajApp", true);
                }
            }
        }
        /// <summary>
        /// NMinApp is the fallback count key for CMF3i, used when NRTLanes is not above zero. At a
        /// 3SG with NMinApp 1, the factor is 0.96.
        /// </summary>
        private int _NMinApp;
        [ProtoMember(10, IsRequired = true)]
        public int NMinApp
        {
            get { return _NMinApp; }
            set
            {
                if (_NMinApp != value)
                {
                    _NMinApp = value;
                    OnPropertyChanged("NMinApp", true);
                }
            }
        }
        /// <summary>
        /// This is the first-choice count key for CMF1i: 1 at 3SG gives 0.93. A count above 4 has
        /// no table row.
        /// </summary>
        private int _NLTLanes;
        [ProtoMember(11, IsRequired = true)]
        public int NLTLanes
        {
            get { return _NLTLanes; }
            set
            {
                if (_NLTLanes != value)
                {
                    _NLTLanes = value;
                    OnPropertyChanged("NLTLanes", true);
                }
            }
        }
        /// <summary>
        /// This is the first-choice count key for CMF3i: 4 at 4SG gives 0.85. At 4ST, 3 lands on a
        /// null entry, so CMF3i becomes -666.
        /// </summary>
        private int _NRTLanes;
        [ProtoMember(12, IsRequired = true)]
        public int NRTLanes
        {
            get { return _NRTLanes; }
            set
            {
                if (_NRTLanes != value)
                {
                    _NRTLanes = value;
                    OnPropertyChanged("NRTLanes", true);
                }
            }
        }

        /// <summary>
        /// This is the exponent on the phasing factor in CMF2i. Protected phasing with this set to
        /// 4 gives 0.94^4 ≈ 0.781, which CMF2i reports as 0.78.
        /// </summary>
        private int _NLTSigPh;
        [ProtoMember(13, IsRequired = true)]
        public int NLTSigPh
        {
            get { return _NLTSigPh; }
            set
            {
                if (_NLTSigPh != value)
                {
                    _NLTSigPh = value;
                    OnPropertyChanged("NLTSigPh", true);
                }
            }
        }
        /// <summary>
        /// This is nullable, and the constructor sets Permissive, whose factor of 1 keeps CMF2i
        /// neutral. Once it is set to null, Calc_CMF2i leaves CMF2i at its previous value for
        /// signalized types.
        /// </summary>
        private Ch12SignalPhasingTypes? _SignalPhasing;
        [ProtoMember(14, IsRequired = true)]
        public Ch12SignalPhasingTypes? SignalPhasing
        {
            get { return _SignalPhasing; }
            set
            {
                if (_SignalPhasing != value)
                {
                    _SignalPhasing = value;
                    OnPropertyChanged("SignalPhasing", true);
                }
            }
        }
        /// <summary>
        /// This gates three steps. With no cameras, CMF6i is 1 and pra and pre keep their earlier
        /// values; with cameras, pra and pre are computed again and CMF6i is built from them.
        /// </summary>
        private bool _CamerasPresent;
        [ProtoMember(15, IsRequired = true)]
        public bool CamerasPresent
        {
            get { return _CamerasPresent; }
            set
            {
                if (_CamerasPresent != value)
                {
                    _CamerasPresent = value;
                    OnPropertyChanged("CamerasPresent", true);
                }
            }
        }

        #endregion
        #region vpc properties
        /// <summary>
        /// This is used only in the VPC SPF, as d * ln(PedVol). At 4SG d is 0.45, so doubling
        /// PedVol multiplies VPC_Npedbase by 2^0.45 ≈ 1.37.
        /// </summary>
        private int _PedVol;
        [ProtoMember(16, IsRequired = true)]
        public int PedVol
        {
            get { return _PedVol; }
            set
            {
                if (_PedVol != value)
                {
                    _PedVol = value;
                    OnPropertyChanged("PedVol", true);
                }
            }
        }
        /// <summary>
        /// This enters the VPC SPF linearly, as e * Nlanesx. At 3SG each extra unit multiplies
        /// VPC_Npedbase by exp(0.09) ≈ 1.094.
        /// </summary>
        private int _Nlanesx;
        [ProtoMember(17, IsRequired = true)]
        public int Nlanesx
        {
            get { return _Nlanesx; }
            set
            {
                if (_Nlanesx != value)
                {
                    _Nlanesx = value;
                    OnPropertyChanged("Nlanesx", true);
                }
            }
        }

        #endregion
        #region vpc zonal land use/adjacent land uses
        /// <summary>
        /// Only Calc_CMF1p reads this, and Calc reaches that step only for type names ending in G,
        /// so at 3ST or 4ST the value has no effect on any result.
        /// </summary>
        private int _NBusStops;
        [ProtoMember(18, IsRequired = true)]
        public int NBusStops
        {
            get { return _NBusStops; }
            set
            {
                if (_NBusStops != value)
                {
                    _NBusStops = value;
                    OnPropertyChanged("NBusStops", true);
                }
            }
        }
        /// <summary>
        /// Only Calc_CMF2p reads this, and Calc reaches that step only for type names ending in G.
        /// </summary>
        private bool _SchoolPresent;
        [ProtoMember(19, IsRequired = true)]
        public bool SchoolPresent
        {
            get { return _SchoolPresent; }
            set
            {
                if (_SchoolPresent != value)
                {
                    _SchoolPresent = value;
                    OnPropertyChanged("SchoolPresent", true);
                }
            }
        }
        /// <summary>
        /// Calc_CMF3p reads this only for signalized types. Values 4 and 8 give the same 1.12,
        /// while 9 and anything above give 1.56.
        /// </summary>
        private int _NAlchEstb;
        [ProtoMember(20, IsRequired = true)]
        public int NAlchEstb
        {
            get { return _NAlchEstb; }
            set
            {
                if (_NAlchEstb != value)
                {
                    _NAlchEstb = value;
                    OnPropertyChanged("NAlchEstb", true);
                }
            }
        }
        #endregion

        /// <summary>
        /// This affects only signalized types, through CMF4i = 0.98^NNoRTOR. A value of 2 gives
        /// 0.9604, which CMF4i reports as 0.96.
        /// </summary>
        private int _NNoRTOR;
        [ProtoMember(21, IsRequired = true)]
        public int NNoRTOR
        {
            get { return _NNoRTOR; }
            set
            {
                if (_NNoRTOR != value)
                {
                    _NNoRTOR = value;
                    OnPropertyChanged("NNoRTOR", true);
                }
            }
        }
        /// <summary>
        /// This holds the override for pni. The getter returns it unrounded, while the four
        /// proportion getters below pass their overrides through Round(2). Unlike those four, pni
        /// is not excluded from XML.
        /// </summary>
        private double _pni;
        [ProtoMember(22, IsRequired = true)]
        public double pni
        {
            get
            {
                // The table value is used unless an override is switched on and set. With no type,
                // -666 is returned.
                if (!OverrideLocals || !_pni.HasValue())
                {
                    if (IntersectionType == null)
                    {
                        return -666;
                    }
                    return CMF5ipniTable[(Ch12IntersectionTypes)IntersectionType];
                }
                return _pni;
            }
            set
            {
                if (_pni != value)
                {
                    _pni = value;
                    OnPropertyChanged("pni", true);
                }
            }
        }
        /// <summary>
        /// This is the FI "A" proportion read by Calc_pra. Protobuf persists it, but XML leaves it
        /// out. With no active override it reads MVC_FITable's "A" entry unrounded, for example
        /// 0.347 for 4SG, while an override of 0.347 comes back as 0.35.
        /// </summary>
        private double _pramvFI;
        [ProtoMember(29, IsRequired = true)]
        [XmlIgnore]
        public double pramvFI
        {
            get
            {
                if (!OverrideLocals || !_pramvFI.HasValue())
                {
                    if (IntersectionType == null)
                    {
                        return -666;
                    }
                    return MVC_FITable[(Ch12IntersectionTypes)IntersectionType, "A"];
                }
                return _pramvFI.Round(2);
            }
            set
            {
                if (_pramvFI != value)
                {
                    _pramvFI = value;
                    OnPropertyChanged("pramvFI", true);
                }
            }
        }
        /// <summary>
        /// This is the PDO "A" proportion for Calc_pra. By default it is the MVC_PDOTable "A"
        /// entry, for example 0.262 for 3ST.
        /// </summary>
        private double _pramvPDO;
        [ProtoMember(30, IsRequired = true)]
        [XmlIgnore]
        public double pramvPDO
        {
            get
            {
                if (!OverrideLocals || !_pramvPDO.HasValue())
                {
                    if (IntersectionType == null)
                    {
                        return -666;
                    }
                    return MVC_PDOTable[(Ch12IntersectionTypes)IntersectionType, "A"];
                }
                return _pramvPDO.Round(2);
            }
            set
            {
                if (_pramvPDO != value)
                {
                    _pramvPDO = value;
                    OnPropertyChanged("pramvPDO", true);
                }
            }
        }
        /// <summary>
        /// This is the FI "RE" proportion for Calc_pre. By default it is the MVC_FITable "RE"
        /// entry, for example 0.549 for 3SG.
        /// </summary>
        private double _premvFI;
        [ProtoMember(31, IsRequired = true)]
        [XmlIgnore]
        public double premvFI
        {
            get
            {
                if (!OverrideLocals || !_premvFI.HasValue())
                {
                    if (IntersectionType == null)
                    {
                        return -666;
                    }
                    return MVC_FITable[(Ch12IntersectionTypes)IntersectionType, "RE"];
                }
                return _premvFI.Round(2);
            }
            set
            {
                if (_premvFI != value)
                {
                    _premvFI = value;
                    OnPropertyChanged("premvFI", true);
                }
            }
        }

        /// <summary>
        /// This is the PDO "RE" proportion for Calc_pre. By default it is the MVC_PDOTable "RE"
        /// entry, for example 0.374 for 4ST.
        /// </summary>
        private double _premvPDO;
        [ProtoMember(32, IsRequired = true)]
        [XmlIgnore]
        public double premvPDO
        {
            get
            {
                if (!OverrideLocals || !_premvPDO.HasValue())
                {
                    if (IntersectionType == null)
                    {
                        return -666;
                    }
                    return MVC_PDOTable[(Ch12IntersectionTypes)IntersectionType, "RE"];
                }
                return _premvPDO.Round(2);
            }
            set
            {
                if (_premvPDO != value)
                {
                    _premvPDO = value;
                    OnPropertyChanged("premvPDO", true);
                }
            }
        }

        /// <summary>
        /// Only Calc_pra writes this, through the private setter. It has no ProtoMember and is
        /// excluded from XML, so Calc rebuilds it each run instead of loading it. CMF6i multiplies
        /// the two-place value that the getter returns.
        /// </summary>
        private double _pra;
        [XmlIgnore]
        public double pra
        {
            get { return _pra.Round(2); }
            private set
            {
                if (_pra != value)
                {
                    _pra = value;
                    OnPropertyChanged("pra");
                }
            }
        }
        /// <summary>
        /// Only Calc_pre writes this. As with pra, it is not persisted, and CMF6i reads its value
        /// rounded to two places.
        /// </summary>
        private double _pre;
        [XmlIgnore]
        public double pre
        {
            get { return _pre.Round(2); }
            private set
            {
                if (_pre != value)
                {
                    _pre = value;
                    OnPropertyChanged("pre");
                }
            }
        }
        /// <summary>
        /// This holds a CMF1iTable value, 1, or -666 for a null entry. The table values have at
        /// most two places, so the two-place getter returns them unchanged.
        /// </summary>
        private double _CMF1i;
        [XmlIgnore]
        public double CMF1i
        {
            get { return _CMF1i.Round(2); }
            private set
            {
                if (_CMF1i != value)
                {
                    _CMF1i = value;
                    OnPropertyChanged("CMF1i");
                }
            }
        }
        /// <summary>
        /// The rounding matters here: 0.94^2 = 0.8836 is stored, but CMFcomb multiplies the 0.88
        /// that the getter returns.
        /// </summary>
        private double _CMF2i;
        [XmlIgnore]
        public double CMF2i
        {
            get { return _CMF2i.Round(2); }
            private set
            {
                if (_CMF2i != value)
                {
                    _CMF2i = value;
                    OnPropertyChanged("CMF2i");
                }
            }
        }
        /// <summary>
        /// This holds a CMF3iTable value, 1, or -666, and it is written only when a type is set.
        /// </summary>
        private double _CMF3i;
        [XmlIgnore]
        public double CMF3i
        {
            get { return _CMF3i.Round(2); }
            private set
            {
                if (_CMF3i != value)
                {
                    _CMF3i = value;
                    OnPropertyChanged("CMF3i");
                }
            }
        }
        /// <summary>
        /// This holds 0.98 raised to NNoRTOR, or 1. For example, 0.98^5 = 0.9039 is read back as
        /// 0.90 before it enters CMFcomb.
        /// </summary>
        private double _CMF4i;
        [XmlIgnore]
        public double CMF4i
        {
            get { return _CMF4i.Round(2); }
            private set
            {
                if (_CMF4i != value)
                {
                    _CMF4i = value;
                    OnPropertyChanged("CMF4i");
                }
            }
        }
        /// <summary>
        /// This holds 1 or 1 - 0.38 * pni. For 3SG, a pni of 0.235 gives 0.9107, which is read back
        /// as 0.91.
        /// </summary>
        private double _CMF5i;
        [XmlIgnore]
        public double CMF5i
        {
            get { return _CMF5i.Round(2); }
            private set
            {
                if (_CMF5i != value)
                {
                    _CMF5i = value;
                    OnPropertyChanged("CMF5i");
                }
            }
        }
        /// <summary>
        /// Without cameras this is 1; otherwise it is built from pra and pre. Those two use the
        /// adjusted counts from before the CMFs, so CMF6i does not depend on CMFcomb and no loop
        /// arises.
        /// </summary>
        private double _CMF6i;
        [XmlIgnore]
        public double CMF6i
        {
            get { return _CMF6i.Round(2); }
            private set
            {

                if (_CMF6i != value)
                {
                    _CMF6i = value;
                    OnPropertyChanged("CMF6i");
                }
            }
        }
        /// <summary>
        /// This is the product of the six rounded factors, and it is read back at two places too.
        /// Factors 0.67, 0.88, 1, 1, 0.91 and 1 give a raw 0.536536, and every Nbimv and Nbisv
        /// value is then scaled by 0.54.
        /// </summary>
        private double _CMFcomb;
        [XmlIgnore]
        public double CMFcomb
        {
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

        /// <summary>
        /// The SPF coefficients are copied into properties, and the Ini steps read these properties
        /// rather than the tables. Round(3) leaves the two-place table values unchanged.
        /// </summary>
        double _MVC_a_Total;
        [XmlIgnore]
        public double MVC_a_Total
        {
            get { return _MVC_a_Total.Round(3); }
            private set
            {
                if (_MVC_a_Total != value)
                {
                    _MVC_a_Total = value;
                    OnPropertyChanged("MVC_a_Total");
                }
            }
        }
        double _MVC_b_Total;
        [XmlIgnore]
        public double MVC_b_Total
        {
            get { return _MVC_b_Total.Round(3); }
            private set
            {
                if (_MVC_b_Total != value)
                {
                    _MVC_b_Total = value;
                    OnPropertyChanged("MVC_b_Total");
                }
            }
        }
        double _MVC_c_Total;
        [XmlIgnore]
        public double MVC_c_Total
        {
            get { return _MVC_c_Total.Round(3); }
            private set
            {
                if (_MVC_c_Total != value)
                {
                    _MVC_c_Total = value;
                    OnPropertyChanged("MVC_c_Total");
                }
            }
        }
        /// <summary>
        /// This setter is public, unlike those of a, b and c, so outside code can write it.
        /// Calc_MVC_k_Total replaces the value on the next Calc whenever a type is set. Get_k
        /// returns it as the first item for the Total crash type.
        /// </summary>
        double _MVC_k_Total;
        [XmlIgnore]
        public double MVC_k_Total
        {
            get { return _MVC_k_Total.Round(3); }
            set
            {
                if (_MVC_k_Total != value)
                {
                    _MVC_k_Total = value;
                    OnPropertyChanged("MVC_k_Total");
                }
            }
        }
        /// <summary>
        /// This is the MVC total before CMFs. Every adjusted FI and PDO count is this value times a
        /// share, so its three-place rounding (0.7376 stored, 0.738 read) carries into all of them.
        /// </summary>
        double _MVC_IniNbimv_Total;
        [XmlIgnore]
        public double MVC_IniNbimv_Total
        {
            get { return _MVC_IniNbimv_Total.Round(3); }
            private set
            {
                if (_MVC_IniNbimv_Total != value)
                {
                    _MVC_IniNbimv_Total = value;
                    OnPropertyChanged("MVC_IniNbimv_Total");
                }
            }
        }
        /// <summary>
        /// Calc sets this to 1 whenever a type is set. The PDO share is computed as this value
        /// minus the FI share.
        /// </summary>
        double _MVC_TotalCrashes_Total;
        [XmlIgnore]
        public double MVC_TotalCrashes_Total
        {
            get { return _MVC_TotalCrashes_Total.Round(3); }
            private set
            {
                if (_MVC_TotalCrashes_Total != value)
                {
                    _MVC_TotalCrashes_Total = value;
                    OnPropertyChanged("MVC_TotalCrashes_Total");
                }
            }
        }
        /// <summary>
        /// This equals MVC_IniNbimv_Total because the share is 1. pra and pre do not read it; they
        /// sum the FI and PDO adjusted counts instead.
        /// </summary>
        double _MVC_AdjNbimv_Total;
        [XmlIgnore]
        public double MVC_AdjNbimv_Total
        {
            get { return _MVC_AdjNbimv_Total.Round(3); }
            private set
            {
                if (_MVC_AdjNbimv_Total != value)
                {
                    _MVC_AdjNbimv_Total = value;
                    OnPropertyChanged("MVC_AdjNbimv_Total");
                }
            }
        }
        /// <summary>
        /// This is the final MVC total after CMFcomb and Ci, and one of the two addends of Nbi. Its
        /// setter is public, but Calc overwrites it on every run whose guard passes.
        /// </summary>
        double _MVC_Nbimv_Total;
        [XmlIgnore]
        public double MVC_Nbimv_Total
        {
            get { return _MVC_Nbimv_Total.Round(3); }
            set
            {
                if (_MVC_Nbimv_Total != value)
                {
                    _MVC_Nbimv_Total = value;
                    OnPropertyChanged("MVC_Nbimv_Total");
                }
            }
        }

        /// <summary>
        /// These are the FI SPF coefficients. Only Calc_MVC_IniNbimv_FI reads a, b and c.
        /// </summary>
        double _MVC_a_FI;
        [XmlIgnore]
        public double MVC_a_FI
        {
            get { return _MVC_a_FI.Round(3); }
            private set
            {
                if (_MVC_a_FI != value)
                {
                    _MVC_a_FI = value;
                    OnPropertyChanged("MVC_a_FI");
                }
            }
        }
        double _MVC_b_FI;
        [XmlIgnore]
        public double MVC_b_FI
        {
            get { return _MVC_b_FI.Round(3); }
            private set
            {
                if (_MVC_b_FI != value)
                {
                    _MVC_b_FI = value;
                    OnPropertyChanged("MVC_b_FI");
                }
            }
        }
        double _MVC_c_FI;
        [XmlIgnore]
        public double MVC_c_FI
        {
            get { return _MVC_c_FI.Round(3); }
            private set
            {
                if (_MVC_c_FI != value)
                {
                    _MVC_c_FI = value;
                    OnPropertyChanged("MVC_c_FI");
                }
            }
        }
        /// <summary>
        /// Get_k returns this as the first item for the FI crash type, and no prediction step reads
        /// it.
        /// </summary>
        double _MVC_k_FI;
        [XmlIgnore]
        public double MVC_k_FI
        {
            get { return _MVC_k_FI.Round(3); }
            private set
            {
                if (_MVC_k_FI != value)
                {
                    _MVC_k_FI = value;
                    OnPropertyChanged("MVC_k_FI");
                }
            }
        }
        /// <summary>
        /// This is used only inside MVC_TotalCrashes_FI, as the numerator and as part of the
        /// denominator; it is never treated as a count.
        /// </summary>
        double _MVC_IniNbimv_FI;
        [XmlIgnore]
        public double MVC_IniNbimv_FI
        {
            get { return _MVC_IniNbimv_FI.Round(3); }
            private set
            {
                if (_MVC_IniNbimv_FI != value)
                {
                    _MVC_IniNbimv_FI = value;
                    OnPropertyChanged("MVC_IniNbimv_FI");
                }
            }
        }
        /// <summary>
        /// In the 3ST trace at 10000 and 1000, this is 0.285 / (0.285 + 0.447) = 0.389.
        /// </summary>
        double _MVC_TotalCrashes_FI;
        [XmlIgnore]
        public double MVC_TotalCrashes_FI
        {
            get { return _MVC_TotalCrashes_FI.Round(3); }
            private set
            {
                if (_MVC_TotalCrashes_FI != value)
                {
                    _MVC_TotalCrashes_FI = value;
                    OnPropertyChanged("MVC_TotalCrashes_FI");
                }
            }
        }
        /// <summary>
        /// In the 3ST trace this is 0.738 * 0.389 = 0.287, taken from the total SPF and not from
        /// the FI SPF's 0.285.
        /// </summary>
        double _MVC_AdjNbimv_FI;
        [XmlIgnore]
        public double MVC_AdjNbimv_FI
        {
            get { return _MVC_AdjNbimv_FI.Round(3); }
            private set
            {
                if (_MVC_AdjNbimv_FI != value)
                {
                    _MVC_AdjNbimv_FI = value;
                    OnPropertyChanged("MVC_AdjNbimv_FI");
                }
            }
        }
        /// <summary>
        /// This is the final MVC FI count. GetPredictedCrashes(FI) returns it as the first item,
        /// and every NbimvFI_ collision-type count is a share of it.
        /// </summary>
        double _MVC_Nbimv_FI;
        [XmlIgnore]
        public double MVC_Nbimv_FI
        {
            get { return _MVC_Nbimv_FI.Round(3); }
            set
            {
                if (_MVC_Nbimv_FI != value)
                {
                    _MVC_Nbimv_FI = value;
                    OnPropertyChanged("MVC_Nbimv_FI");
                }
            }
        }

        /// <summary>
        /// These are the PDO SPF coefficients. As with FI, the PDO SPF result only serves to split
        /// the total.
        /// </summary>
        double _MVC_a_PDO;
        [XmlIgnore]
        public double MVC_a_PDO
        {
            get { return _MVC_a_PDO.Round(3); }
            private set
            {
                if (_MVC_a_PDO != value)
                {
                    _MVC_a_PDO = value;
                    OnPropertyChanged("MVC_a_PDO");
                }
            }
        }
        double _MVC_b_PDO;
        [XmlIgnore]
        public double MVC_b_PDO
        {
            get { return _MVC_b_PDO.Round(3); }
            private set
            {
                if (_MVC_b_PDO != value)
                {
                    _MVC_b_PDO = value;
                    OnPropertyChanged("MVC_b_PDO");
                }
            }
        }
        double _MVC_c_PDO;
        [XmlIgnore]
        public double MVC_c_PDO
        {
            get { return _MVC_c_PDO.Round(3); }
            private set
            {
                if (_MVC_c_PDO != value)
                {
                    _MVC_c_PDO = value;
                    OnPropertyChanged("MVC_c_PDO");
                }
            }
        }
        double _MVC_k_PDO;
        [XmlIgnore]
        public double MVC_k_PDO
        {
            get { return _MVC_k_PDO.Round(3); }
            private set
            {
                if (_MVC_k_PDO != value)
                {
                    _MVC_k_PDO = value;
                    OnPropertyChanged("MVC_k_PDO");
                }
            }
        }
        /// <summary>
        /// This is 0.447 in the 3ST trace. Within Calc it is read only as part of the denominator
        /// of the FI share.
        /// </summary>
        double _MVC_IniNbimv_PDO;
        [XmlIgnore]
        public double MVC_IniNbimv_PDO
        {
            get { return _MVC_IniNbimv_PDO.Round(3); }
            private set
            {
                if (_MVC_IniNbimv_PDO != value)
                {
                    _MVC_IniNbimv_PDO = value;
                    OnPropertyChanged("MVC_IniNbimv_PDO");
                }
            }
        }
        /// <summary>
        /// This is 1 - 0.389 = 0.611 in the 3ST trace.
        /// </summary>
        double _MVC_TotalCrashes_PDO;
        [XmlIgnore]
        public double MVC_TotalCrashes_PDO
        {
            get { return _MVC_TotalCrashes_PDO.Round(3); }
            private set
            {
                if (_MVC_TotalCrashes_PDO != value)
                {
                    _MVC_TotalCrashes_PDO = value;
                    OnPropertyChanged("MVC_TotalCrashes_PDO");
                }
            }
        }
        /// <summary>
        /// This is 0.738 * 0.611 = 0.451, so the FI 0.287 plus the PDO 0.451 rebuild the 0.738
        /// total.
        /// </summary>
        double _MVC_AdjNbimv_PDO;
        [XmlIgnore]
        public double MVC_AdjNbimv_PDO
        {
            get { return _MVC_AdjNbimv_PDO.Round(3); }
            private set
            {
                if (_MVC_AdjNbimv_PDO != value)
                {
                    _MVC_AdjNbimv_PDO = value;
                    OnPropertyChanged("MVC_AdjNbimv_PDO");
                }
            }
        }
        /// <summary>
        /// This is the final MVC PDO count after CMFcomb and Ci. Like the other final counts, its
        /// setter is public.
        /// </summary>
        double _MVC_Nbimv_PDO;
        [XmlIgnore]
        public double MVC_Nbimv_PDO
        {
            get { return _MVC_Nbimv_PDO.Round(3); }
            set
            {
                if (_MVC_Nbimv_PDO != value)
                {
                    _MVC_Nbimv_PDO = value;
                    OnPropertyChanged("MVC_Nbimv_PDO");
                }
            }
        }

        /// <summary>
        /// Each MVC collision type has five properties: the FI and PDO shares copied from the two
        /// tables, the FI and PDO counts (share times final count), and their sum. The same pattern
        /// repeats for RE, HO, A, SS and OMVC.
        /// </summary>
        double _PropCollisionFI_RE;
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
        double _NbimvFI_RE;
        [XmlIgnore]
        public double NbimvFI_RE
        {
            get { return _NbimvFI_RE.Round(3); }
            private set
            {
                if (_NbimvFI_RE != value)
                {
                    _NbimvFI_RE = value;
                    OnPropertyChanged("NbimvFI_RE");
                }
            }
        }

        /// <summary>
        /// The PDO share for RE differs from the FI share (0.440 against 0.421 at 3ST), so RE's
        /// part of the total is a blend that depends on the FI/PDO split.
        /// </summary>
        double _PropCollisionPDO_RE;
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
        double _NbimvPDO_RE;
        [XmlIgnore]
        public double NbimvPDO_RE
        {
            get { return _NbimvPDO_RE.Round(3); }
            private set
            {
                if (_NbimvPDO_RE != value)
                {
                    _NbimvPDO_RE = value;
                    OnPropertyChanged("NbimvPDO_RE");
                }
            }
        }

        /// <summary>
        /// The five NbimvTotal_ values add up to MVC_Subtotal_Total. In the 3ST trace with CMFcomb
        /// and Ci of 1 they are 0.319, 0.023, 0.216, 0.054 and 0.125, which sum to 0.737.
        /// </summary>
        double _NbimvTotal_RE;
        [XmlIgnore]
        public double NbimvTotal_RE
        {
            get { return _NbimvTotal_RE.Round(3); }
            private set
            {
                if (_NbimvTotal_RE != value)
                {
                    _NbimvTotal_RE = value;
                    OnPropertyChanged("NbimvTotal_RE");
                }
            }
        }

        double _PropCollisionFI_HO;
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
        double _NbimvFI_HO;
        [XmlIgnore]
        public double NbimvFI_HO
        {
            get { return _NbimvFI_HO.Round(3); }
            private set
            {
                if (_NbimvFI_HO != value)
                {
                    _NbimvFI_HO = value;
                    OnPropertyChanged("NbimvFI_HO");
                }
            }
        }

        double _PropCollisionPDO_HO;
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
        double _NbimvPDO_HO;
        [XmlIgnore]
        public double NbimvPDO_HO
        {
            get { return _NbimvPDO_HO.Round(3); }
            private set
            {
                if (_NbimvPDO_HO != value)
                {
                    _NbimvPDO_HO = value;
                    OnPropertyChanged("NbimvPDO_HO");
                }
            }
        }

        double _NbimvTotal_HO;
        [XmlIgnore]
        public double NbimvTotal_HO
        {
            get { return _NbimvTotal_HO.Round(3); }
            private set
            {
                if (_NbimvTotal_HO != value)
                {
                    _NbimvTotal_HO = value;
                    OnPropertyChanged("NbimvTotal_HO");
                }
            }
        }

        double _PropCollisionFI_A;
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
        double _NbimvFI_A;
        [XmlIgnore]
        public double NbimvFI_A
        {
            get { return _NbimvFI_A.Round(3); }
            private set
            {
                if (_NbimvFI_A != value)
                {
                    _NbimvFI_A = value;
                    OnPropertyChanged("NbimvFI_A");
                }
            }
        }

        double _PropCollisionPDO_A;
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
        double _NbimvPDO_A;
        [XmlIgnore]
        public double NbimvPDO_A
        {
            get { return _NbimvPDO_A.Round(3); }
            private set
            {
                if (_NbimvPDO_A != value)
                {
                    _NbimvPDO_A = value;
                    OnPropertyChanged("NbimvPDO_A");
                }
            }
        }

        double _NbimvTotal_A;
        [XmlIgnore]
        public double NbimvTotal_A
        {
            get { return _NbimvTotal_A.Round(3); }
            private set
            {
                if (_NbimvTotal_A != value)
                {
                    _NbimvTotal_A = value;
                    OnPropertyChanged("NbimvTotal_A");
                }
            }
        }

        double _PropCollisionFI_SS;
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
        double _NbimvFI_SS;
        [XmlIgnore]
        public double NbimvFI_SS
        {
            get { return _NbimvFI_SS.Round(3); }
            private set
            {
                if (_NbimvFI_SS != value)
                {
                    _NbimvFI_SS = value;
                    OnPropertyChanged("NbimvFI_SS");
                }
            }
        }

        double _PropCollisionPDO_SS;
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
        double _NbimvPDO_SS;

        [XmlIgnore]
        public double NbimvPDO_SS
        {
            get { return _NbimvPDO_SS.Round(3); }
            private set
            {
                if (_NbimvPDO_SS != value)
                {
                    _NbimvPDO_SS = value;
                    OnPropertyChanged("NbimvPDO_SS");
                }
            }
        }

        double _NbimvTotal_SS;

        [XmlIgnore]
        public double NbimvTotal_SS
        {
            get { return _NbimvTotal_SS.Round(3); }
            private set
            {
                if (_NbimvTotal_SS != value)
                {
                    _NbimvTotal_SS = value;
                    OnPropertyChanged("NbimvTotal_SS");
                }
            }
        }

        double _PropCollisionFI_OMVC;

        [XmlIgnore]
        public double PropCollisionFI_OMVC
        {
            get { return _PropCollisionFI_OMVC.Round(3); }
            private set
            {
                if (_PropCollisionFI_OMVC != value)
                {
                    _PropCollisionFI_OMVC = value;
                    OnPropertyChanged("PropCollisionFI_OMVC");
                }
            }
        }
        double _NbimvFI_OMVC;

        [XmlIgnore]
        public double NbimvFI_OMVC
        {
            get { return _NbimvFI_OMVC.Round(3); }
            private set
            {
                if (_NbimvFI_OMVC != value)
                {
                    _NbimvFI_OMVC = value;
                    OnPropertyChanged("NbimvFI_OMVC");
                }
            }
        }

        double _PropCollisionPDO_OMVC;

        [XmlIgnore]
        public double PropCollisionPDO_OMVC
        {
            get { return _PropCollisionPDO_OMVC.Round(3); }
            private set
            {
                if (_PropCollisionPDO_OMVC != value)
                {
                    _PropCollisionPDO_OMVC = value;
                    OnPropertyChanged("PropCollisionPDO_OMVC");
                }
            }
        }
        double _NbimvPDO_OMVC;

        [XmlIgnore]
        public double NbimvPDO_OMVC
        {
            get { return _NbimvPDO_OMVC.Round(3); }
            private set
            {
                if (_NbimvPDO_OMVC != value)
                {
                    _NbimvPDO_OMVC = value;
                    OnPropertyChanged("NbimvPDO_OMVC");
                }
            }
        }

        double _NbimvTotal_OMVC;

        [XmlIgnore]
        public double NbimvTotal_OMVC
        {
            get { return _NbimvTotal_OMVC.Round(3); }
            private set
            {
                if (_NbimvTotal_OMVC != value)
                {
                    _NbimvTotal_OMVC = value;
                    OnPropertyChanged("NbimvTotal_OMVC");
                }
            }
        }

        /// <summary>
        /// These are the SVC total SPF coefficients, in the same pattern as the MVC ones.
        /// </summary>
        double _SVC_a_Total;

        [XmlIgnore]
        public double SVC_a_Total
        {
            get { return _SVC_a_Total.Round(3); }
            private set
            {
                if (_SVC_a_Total != value)
                {
                    _SVC_a_Total = value;
                    OnPropertyChanged("SVC_a_Total");
                }
            }
        }
        double _SVC_b_Total;

        [XmlIgnore]
        public double SVC_b_Total
        {
            get { return _SVC_b_Total.Round(3); }
            private set
            {
                if (_SVC_b_Total != value)
                {
                    _SVC_b_Total = value;
                    OnPropertyChanged("SVC_b_Total");
                }
            }
        }
        double _SVC_c_Total;

        [XmlIgnore]
        public double SVC_c_Total
        {
            get { return _SVC_c_Total.Round(3); }
            private set
            {
                if (_SVC_c_Total != value)
                {
                    _SVC_c_Total = value;
                    OnPropertyChanged("SVC_c_Total");
                }
            }
        }
        /// <summary>
        /// This setter is public like MVC_k_Total's. Get_k returns the value as the second item for
        /// the Total crash type.
        /// </summary>
        double _SVC_k_Total;

        [XmlIgnore]
        public double SVC_k_Total
        {
            get { return _SVC_k_Total.Round(3); }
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
        /// This is the SVC total before CMFs. For 3ST and 4ST it is also the base that
        /// Calc_SVC_IniNbisv_FI multiplies by the fbisvTable share.
        /// </summary>
        double _SVC_IniNbisv_Total;

        [XmlIgnore]
        public double SVC_IniNbisv_Total
        {
            get { return _SVC_IniNbisv_Total.Round(3); }
            private set
            {
                if (_SVC_IniNbisv_Total != value)
                {
                    _SVC_IniNbisv_Total = value;
                    OnPropertyChanged("SVC_IniNbisv_Total");
                }
            }
        }
        /// <summary>
        /// Calc sets this to 1 whenever a type is set, and SVC_TotalCrashes_PDO subtracts the FI
        /// share from it.
        /// </summary>
        double _SVC_TotalCrashes_Total;

        [XmlIgnore]
        public double SVC_TotalCrashes_Total
        {
            get { return _SVC_TotalCrashes_Total.Round(3); }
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
        /// This equals SVC_IniNbisv_Total. It also sits in the denominators of pra and pre, so with
        /// cameras those proportions depend on the SVC count as well.
        /// </summary>
        double _SVC_AdjNbisv_Total;

        [XmlIgnore]
        public double SVC_AdjNbisv_Total
        {
            get { return _SVC_AdjNbisv_Total.Round(3); }
            private set
            {
                if (_SVC_AdjNbisv_Total != value)
                {
                    _SVC_AdjNbisv_Total = value;
                    OnPropertyChanged("SVC_AdjNbisv_Total");
                }
            }
        }
        /// <summary>
        /// This is the final SVC total, and the other addend of Nbi.
        /// </summary>
        double _SVC_Nbisv_Total;

        [XmlIgnore]
        public double SVC_Nbisv_Total
        {
            get { return _SVC_Nbisv_Total.Round(3); }
            set
            {
                if (_SVC_Nbisv_Total != value)
                {
                    _SVC_Nbisv_Total = value;
                    OnPropertyChanged("SVC_Nbisv_Total");
                }
            }
        }


        /// <summary>
        /// These are the SVC FI coefficients. For 3ST and 4ST they hold -666 after Calc, because
        /// those table rows are null.
        /// </summary>
        double _SVC_a_FI;

        [XmlIgnore]
        public double SVC_a_FI
        {
            get { return _SVC_a_FI.Round(3); }
            private set
            {
                if (_SVC_a_FI != value)
                {
                    _SVC_a_FI = value;
                    OnPropertyChanged("SVC_a_FI");
                }
            }
        }
        double _SVC_b_FI;

        [XmlIgnore]
        public double SVC_b_FI
        {
            get { return _SVC_b_FI.Round(3); }
            private set
            {
                if (_SVC_b_FI != value)
                {
                    _SVC_b_FI = value;
                    OnPropertyChanged("SVC_b_FI");
                }
            }
        }
        double _SVC_c_FI;

        [XmlIgnore]
        public double SVC_c_FI
        {
            get { return _SVC_c_FI.Round(3); }
            private set
            {
                if (_SVC_c_FI != value)
                {
                    _SVC_c_FI = value;
                    OnPropertyChanged("SVC_c_FI");
                }
            }
        }
        /// <summary>
        /// For 3ST and 4ST this is -666, and Get_k(FI) returns it as the second item.
        /// </summary>
        double _SVC_k_FI;

        [XmlIgnore]
        public double SVC_k_FI
        {
            get { return _SVC_k_FI.Round(3); }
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
        /// For 3ST in the trace this is 0.163 * 0.31 = 0.051. For 4SG it is the FI SPF, about
        /// 0.037. For unsignalized types nothing later in Calc reads it.
        /// </summary>
        double _SVC_IniNbisv_FI;

        [XmlIgnore]
        public double SVC_IniNbisv_FI
        {
            get { return _SVC_IniNbisv_FI.Round(3); }
            private set
            {
                if (_SVC_IniNbisv_FI != value)
                {
                    _SVC_IniNbisv_FI = value;
                    OnPropertyChanged("SVC_IniNbisv_FI");
                }
            }
        }
        /// <summary>
        /// This is 0.31 for 3ST and 0.28 for 4ST, or the SPF ratio for signalized types, 0.296 for
        /// 4SG in the trace.
        /// </summary>
        double _SVC_TotalCrashes_FI;

        [XmlIgnore]
        public double SVC_TotalCrashes_FI
        {
            get { return _SVC_TotalCrashes_FI.Round(3); }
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
        /// For 3ST this is 0.163 * 0.31 = 0.051.
        /// </summary>
        double _SVC_AdjNbisv_FI;

        [XmlIgnore]
        public double SVC_AdjNbisv_FI
        {
            get { return _SVC_AdjNbisv_FI.Round(3); }
            private set
            {
                if (_SVC_AdjNbisv_FI != value)
                {
                    _SVC_AdjNbisv_FI = value;
                    OnPropertyChanged("SVC_AdjNbisv_FI");
                }
            }
        }
        /// <summary>
        /// This is the final SVC FI count. GetPredictedCrashes(FI) returns it as the second item,
        /// and the six NbisvFI_ counts are shares of it.
        /// </summary>
        double _SVC_Nbisv_FI;

        [XmlIgnore]
        public double SVC_Nbisv_FI
        {
            get { return _SVC_Nbisv_FI.Round(3); }
            set
            {
                if (_SVC_Nbisv_FI != value)
                {
                    _SVC_Nbisv_FI = value;
                    OnPropertyChanged("SVC_Nbisv_FI");
                }
            }
        }

        /// <summary>
        /// These are the SVC PDO coefficients. All four types have rows here.
        /// </summary>
        double _SVC_a_PDO;

        [XmlIgnore]
        public double SVC_a_PDO
        {
            get { return _SVC_a_PDO.Round(3); }
            private set
            {
                if (_SVC_a_PDO != value)
                {
                    _SVC_a_PDO = value;
                    OnPropertyChanged("SVC_a_PDO");
                }
            }
        }
        double _SVC_b_PDO;

        [XmlIgnore]
        public double SVC_b_PDO
        {
            get { return _SVC_b_PDO.Round(3); }
            private set
            {
                if (_SVC_b_PDO != value)
                {
                    _SVC_b_PDO = value;
                    OnPropertyChanged("SVC_b_PDO");
                }
            }
        }
        double _SVC_c_PDO;

        [XmlIgnore]
        public double SVC_c_PDO
        {
            get { return _SVC_c_PDO.Round(3); }
            private set
            {
                if (_SVC_c_PDO != value)
                {
                    _SVC_c_PDO = value;
                    OnPropertyChanged("SVC_c_PDO");
                }
            }
        }
        double _SVC_k_PDO;

        [XmlIgnore]
        public double SVC_k_PDO
        {
            get { return _SVC_k_PDO.Round(3); }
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
        /// Calc computes this for every type, but only the signalized branch of
        /// Calc_SVC_TotalCrashes_FI reads it later.
        /// </summary>
        double _SVC_IniNbisv_PDO;

        [XmlIgnore]
        public double SVC_IniNbisv_PDO
        {
            get { return _SVC_IniNbisv_PDO.Round(3); }
            private set
            {
                if (_SVC_IniNbisv_PDO != value)
                {
                    _SVC_IniNbisv_PDO = value;
                    OnPropertyChanged("SVC_IniNbisv_PDO");
                }
            }
        }
        /// <summary>
        /// For 3ST this is 1 - 0.31 = 0.69; for 4SG in the trace it is 1 - 0.296 = 0.704.
        /// </summary>
        double _SVC_TotalCrashes_PDO;

        [XmlIgnore]
        public double SVC_TotalCrashes_PDO
        {
            get { return _SVC_TotalCrashes_PDO.Round(3); }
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
        /// For 3ST this is 0.163 * 0.69 = 0.112, which with the FI 0.051 rebuilds the 0.163 total.
        /// </summary>
        double _SVC_AdjNbisv_PDO;

        [XmlIgnore]
        public double SVC_AdjNbisv_PDO
        {
            get { return _SVC_AdjNbisv_PDO.Round(3); }
            private set
            {
                if (_SVC_AdjNbisv_PDO != value)
                {
                    _SVC_AdjNbisv_PDO = value;
                    OnPropertyChanged("SVC_AdjNbisv_PDO");
                }
            }
        }
        /// <summary>
        /// This is the final SVC PDO count, and the base of the six NbisvPDO_ collision-type
        /// counts.
        /// </summary>
        double _SVC_Nbisv_PDO;

        [XmlIgnore]
        public double SVC_Nbisv_PDO
        {
            get { return _SVC_Nbisv_PDO.Round(3); }
            set
            {
                if (_SVC_Nbisv_PDO != value)
                {
                    _SVC_Nbisv_PDO = value;
                    OnPropertyChanged("SVC_Nbisv_PDO");
                }
            }
        }

        /// <summary>
        /// The SVC collision types use the same five-property pattern as the MVC ones, built from
        /// SVC_FITable, SVC_PDOTable and the final SVC counts. Small shares can round to zero:
        /// 0.001 * 0.051 = 0.000051 reads back as 0.000.
        /// </summary>
        double _PropCollisionFI_PV;

        [XmlIgnore]
        public double PropCollisionFI_PV
        {
            get { return _PropCollisionFI_PV.Round(3); }
            private set
            {
                if (_PropCollisionFI_PV != value)
                {
                    _PropCollisionFI_PV = value;
                    OnPropertyChanged("PropCollisionFI_PV");
                }
            }
        }
        double _NbisvFI_PV;

        [XmlIgnore]
        public double NbisvFI_PV
        {
            get { return _NbisvFI_PV.Round(3); }
            private set
            {
                if (_NbisvFI_PV != value)
                {
                    _NbisvFI_PV = value;
                    OnPropertyChanged("NbisvFI_PV");
                }
            }
        }

        double _PropCollisionPDO_PV;

        [XmlIgnore]
        public double PropCollisionPDO_PV
        {
            get { return _PropCollisionPDO_PV.Round(3); }
            private set
            {
                if (_PropCollisionPDO_PV != value)
                {
                    _PropCollisionPDO_PV = value;
                    OnPropertyChanged("PropCollisionPDO_PV");
                }
            }
        }
        double _NbisvPDO_PV;

        [XmlIgnore]
        public double NbisvPDO_PV
        {
            get { return _NbisvPDO_PV.Round(3); }
            private set
            {
                if (_NbisvPDO_PV != value)
                {
                    _NbisvPDO_PV = value;
                    OnPropertyChanged("NbisvPDO_PV");
                }
            }
        }

        /// <summary>
        /// The six NbisvTotal_ values feed SVC_Subtotal_Total together with Npedi and Nbikei.
        /// </summary>
        double _NbisvTotal_PV;

        [XmlIgnore]
        public double NbisvTotal_PV
        {
            get { return _NbisvTotal_PV.Round(3); }
            private set
            {
                if (_NbisvTotal_PV != value)
                {
                    _NbisvTotal_PV = value;
                    OnPropertyChanged("NbisvTotal_PV");
                }
            }
        }

        double _PropCollisionFI_An;

        [XmlIgnore]
        public double PropCollisionFI_An
        {
            get { return _PropCollisionFI_An.Round(3); }
            private set
            {
                if (_PropCollisionFI_An != value)
                {
                    _PropCollisionFI_An = value;
                    OnPropertyChanged("PropCollisionFI_An");
                }
            }
        }
        double _NbisvFI_An;

        [XmlIgnore]
        public double NbisvFI_An
        {
            get { return _NbisvFI_An.Round(3); }
            private set
            {
                if (_NbisvFI_An != value)
                {
                    _NbisvFI_An = value;
                    OnPropertyChanged("NbisvFI_An");
                }
            }
        }

        double _PropCollisionPDO_An;

        [XmlIgnore]
        public double PropCollisionPDO_An
        {
            get { return _PropCollisionPDO_An.Round(3); }
            private set
            {
                if (_PropCollisionPDO_An != value)
                {
                    _PropCollisionPDO_An = value;
                    OnPropertyChanged("PropCollisionPDO_An");
                }
            }
        }
        double _NbisvPDO_An;

        [XmlIgnore]
        public double NbisvPDO_An
        {
            get { return _NbisvPDO_An.Round(3); }
            private set
            {
                if (_NbisvPDO_An != value)
                {
                    _NbisvPDO_An = value;
                    OnPropertyChanged("NbisvPDO_An");
                }
            }
        }

        double _NbisvTotal_An;

        [XmlIgnore]
        public double NbisvTotal_An
        {
            get { return _NbisvTotal_An.Round(3); }
            private set
            {
                if (_NbisvTotal_An != value)
                {
                    _NbisvTotal_An = value;
                    OnPropertyChanged("NbisvTotal_An");
                }
            }
        }

        double _PropCollisionFI_FO;

        [XmlIgnore]
        public double PropCollisionFI_FO
        {
            get { return _PropCollisionFI_FO.Round(3); }
            private set
            {
                if (_PropCollisionFI_FO != value)
                {
                    _PropCollisionFI_FO = value;
                    OnPropertyChanged("PropCollisionFI_FO");
                }
            }
        }
        double _NbisvFI_FO;

        [XmlIgnore]
        public double NbisvFI_FO
        {
            get { return _NbisvFI_FO.Round(3); }
            private set
            {
                if (_NbisvFI_FO != value)
                {
                    _NbisvFI_FO = value;
                    OnPropertyChanged("NbisvFI_FO");
                }
            }
        }

        double _PropCollisionPDO_FO;

        [XmlIgnore]
        public double PropCollisionPDO_FO
        {
            get { return _PropCollisionPDO_FO.Round(3); }
            private set
            {
                if (_PropCollisionPDO_FO != value)
                {
                    _PropCollisionPDO_FO = value;
                    OnPropertyChanged("PropCollisionPDO_FO");
                }
            }
        }
        double _NbisvPDO_FO;

        [XmlIgnore]
        public double NbisvPDO_FO
        {
            get { return _NbisvPDO_FO.Round(3); }
            private set
            {
                if (_NbisvPDO_FO != value)
                {
                    _NbisvPDO_FO = value;
                    OnPropertyChanged("NbisvPDO_FO");
                }
            }
        }

        double _NbisvTotal_FO;

        [XmlIgnore]
        public double NbisvTotal_FO
        {
            get { return _NbisvTotal_FO.Round(3); }
            private set
            {
                if (_NbisvTotal_FO != value)
                {
                    _NbisvTotal_FO = value;
                    OnPropertyChanged("NbisvTotal_FO");
                }
            }
        }

        double _PropCollisionFI_OO;

        [XmlIgnore]
        public double PropCollisionFI_OO
        {
            get { return _PropCollisionFI_OO.Round(3); }
            private set
            {
                if (_PropCollisionFI_OO != value)
                {
                    _PropCollisionFI_OO = value;
                    OnPropertyChanged("PropCollisionFI_OO");
                }
            }
        }
        double _NbisvFI_OO;

        [XmlIgnore]
        public double NbisvFI_OO
        {
            get { return _NbisvFI_OO.Round(3); }
            private set
            {
                if (_NbisvFI_OO != value)
                {
                    _NbisvFI_OO = value;
                    OnPropertyChanged("NbisvFI_OO");
                }
            }
        }

        double _PropCollisionPDO_OO;

        [XmlIgnore]
        public double PropCollisionPDO_OO
        {
            get { return _PropCollisionPDO_OO.Round(3); }
            private set
            {
                if (_PropCollisionPDO_OO != value)
                {
                    _PropCollisionPDO_OO = value;
                    OnPropertyChanged("PropCollisionPDO_OO");
                }
            }
        }
        double _NbisvPDO_OO;

        [XmlIgnore]
        public double NbisvPDO_OO
        {
            get { return _NbisvPDO_OO.Round(3); }
            private set
            {
                if (_NbisvPDO_OO != value)
                {
                    _NbisvPDO_OO = value;
                    OnPropertyChanged("NbisvPDO_OO");
                }
            }
        }

        double _NbisvTotal_OO;

        [XmlIgnore]
        public double NbisvTotal_OO
        {
            get { return _NbisvTotal_OO.Round(3); }
            private set
            {
                if (_NbisvTotal_OO != value)
                {
                    _NbisvTotal_OO = value;
                    OnPropertyChanged("NbisvTotal_OO");
                }
            }
        }

        double _PropCollisionFI_OSVC;

        [XmlIgnore]
        public double PropCollisionFI_OSVC
        {
            get { return _PropCollisionFI_OSVC.Round(3); }
            private set
            {
                if (_PropCollisionFI_OSVC != value)
                {
                    _PropCollisionFI_OSVC = value;
                    OnPropertyChanged("PropCollisionFI_OSVC");
                }
            }
        }
        double _NbisvFI_OSVC;

        [XmlIgnore]
        public double NbisvFI_OSVC
        {
            get { return _NbisvFI_OSVC.Round(3); }
            private set
            {
                if (_NbisvFI_OSVC != value)
                {
                    _NbisvFI_OSVC = value;
                    OnPropertyChanged("NbisvFI_OSVC");
                }
            }
        }

        double _PropCollisionPDO_OSVC;

        [XmlIgnore]
        public double PropCollisionPDO_OSVC
        {
            get { return _PropCollisionPDO_OSVC.Round(3); }
            private set
            {
                if (_PropCollisionPDO_OSVC != value)
                {
                    _PropCollisionPDO_OSVC = value;
                    OnPropertyChanged("PropCollisionPDO_OSVC");
                }
            }
        }
        double _NbisvPDO_OSVC;

        [XmlIgnore]
        public double NbisvPDO_OSVC
        {
            get { return _NbisvPDO_OSVC.Round(3); }
            private set
            {
                if (_NbisvPDO_OSVC != value)
                {
                    _NbisvPDO_OSVC = value;
                    OnPropertyChanged("NbisvPDO_OSVC");
                }
            }
        }

        double _NbisvTotal_OSVC;

        [XmlIgnore]
        public double NbisvTotal_OSVC
        {
            get { return _NbisvTotal_OSVC.Round(3); }
            private set
            {
                if (_NbisvTotal_OSVC != value)
                {
                    _NbisvTotal_OSVC = value;
                    OnPropertyChanged("NbisvTotal_OSVC");
                }
            }
        }

        double _PropCollisionFI_SVNC;

        [XmlIgnore]
        public double PropCollisionFI_SVNC
        {
            get { return _PropCollisionFI_SVNC.Round(3); }
            private set
            {
                if (_PropCollisionFI_SVNC != value)
                {
                    _PropCollisionFI_SVNC = value;
                    OnPropertyChanged("PropCollisionFI_SVNC");
                }
            }
        }
        double _NbisvFI_SVNC;

        [XmlIgnore]
        public double NbisvFI_SVNC
        {
            get { return _NbisvFI_SVNC.Round(3); }
            private set
            {
                if (_NbisvFI_SVNC != value)
                {
                    _NbisvFI_SVNC = value;
                    OnPropertyChanged("NbisvFI_SVNC");
                }
            }
        }

        double _PropCollisionPDO_SVNC;

        [XmlIgnore]
        public double PropCollisionPDO_SVNC
        {
            get { return _PropCollisionPDO_SVNC.Round(3); }
            private set
            {
                if (_PropCollisionPDO_SVNC != value)
                {
                    _PropCollisionPDO_SVNC = value;
                    OnPropertyChanged("PropCollisionPDO_SVNC");
                }
            }
        }
        double _NbisvPDO_SVNC;

        [XmlIgnore]
        public double NbisvPDO_SVNC
        {
            get { return _NbisvPDO_SVNC.Round(3); }
            private set
            {
                if (_NbisvPDO_SVNC != value)
                {
                    _NbisvPDO_SVNC = value;
                    OnPropertyChanged("NbisvPDO_SVNC");
                }
            }
        }

        double _NbisvTotal_SVNC;

        [XmlIgnore]
        public double NbisvTotal_SVNC
        {
            get { return _NbisvTotal_SVNC.Round(3); }
            private set
            {
                if (_NbisvTotal_SVNC != value)
                {
                    _NbisvTotal_SVNC = value;
                    OnPropertyChanged("NbisvTotal_SVNC");
                }
            }
        }
        /// <summary>
        /// This is MVC_Nbimv_Total + SVC_Nbisv_Total, for example 0.738 + 0.163 = 0.901 in the 3ST
        /// trace with CMFcomb and Ci of 1.
        /// </summary>
        double _Nbi;

        [XmlIgnore]
        public double Nbi
        {
            get { return _Nbi.Round(3); }
            private set
            {
                if (_Nbi != value)
                {
                    _Nbi = value;
                    OnPropertyChanged("Nbi");
                }
            }
        }
        /// <summary>
        /// This is written only for types whose name ends in T. For signalized types it keeps
        /// whatever it last held, and Calc_Npedi does not read it there.
        /// </summary>
        double _fpedi;

        [XmlIgnore]
        public double fpedi
        {
            get { return _fpedi.Round(3); }
            private set
            {
                if (_fpedi != value)
                {
                    _fpedi = value;
                    OnPropertyChanged("fpedi");
                }
            }
        }
        /// <summary>
        /// The setter is public. For 3ST in the trace this is 0.901 * 0.021 = 0.0189, which reads
        /// back as 0.019. The count is added to the FI and Total SVC subtotals but not to PDO.
        /// </summary>
        double _Npedi;

        [XmlIgnore]
        public double Npedi
        {
            get { return _Npedi.Round(3); }
            set
            {
                if (_Npedi != value)
                {
                    _Npedi = value;
                    OnPropertyChanged("Npedi");
                }
            }
        }

        /// <summary>
        /// CMF1p, CMF2p and CMF3p are written only for types ending in G, so at unsignalized types
        /// they keep their earlier values and nothing reads them.
        /// </summary>
        double _CMF1p;

        [XmlIgnore]
        public double CMF1p
        {
            get { return _CMF1p.Round(2); }
            private set
            {
                if (_CMF1p != value)
                {
                    _CMF1p = value;
                    OnPropertyChanged("CMF1p");
                }
            }
        }
        double _CMF2p;

        [XmlIgnore]
        public double CMF2p
        {
            get { return _CMF2p.Round(2); }
            private set
            {
                if (_CMF2p != value)
                {
                    _CMF2p = value;
                    OnPropertyChanged("CMF2p");
                }
            }
        }
        double _CMF3p;

        [XmlIgnore]
        public double CMF3p
        {
            get { return _CMF3p.Round(2); }
            private set
            {
                if (_CMF3p != value)
                {
                    _CMF3p = value;
                    OnPropertyChanged("CMF3p");
                }
            }
        }
        /// <summary>
        /// This is CMF1p * CMF2p * CMF3p. For example, 2.78 * 1 * 1.12 = 3.1136 reads back as 3.11
        /// before it scales VPC_Npedbase.
        /// </summary>
        double _CMFcomb_VPC;

        [XmlIgnore]
        public double CMFcomb_VPC
        {
            get { return _CMFcomb_VPC.Round(2); }
            private set
            {
                if (_CMFcomb_VPC != value)
                {
                    _CMFcomb_VPC = value;
                    OnPropertyChanged("CMFcomb_VPC");
                }
            }
        }
        /// <summary>
        /// The VPC coefficients are loaded only for 3SG and 4SG. At unsignalized types they keep
        /// their old values, and Calc_VPC_Npedbase is not reached.
        /// </summary>
        double _VPC_a_Total;

        [XmlIgnore]
        public double VPC_a_Total
        {
            get { return _VPC_a_Total.Round(3); }
            private set
            {
                if (_VPC_a_Total != value)
                {
                    _VPC_a_Total = value;
                    OnPropertyChanged("VPC_a_Total");
                }
            }
        }
        double _VPC_b_Total;

        [XmlIgnore]
        public double VPC_b_Total
        {
            get { return _VPC_b_Total.Round(3); }
            private set
            {
                if (_VPC_b_Total != value)
                {
                    _VPC_b_Total = value;
                    OnPropertyChanged("VPC_b_Total");
                }
            }
        }
        double _VPC_c_Total;

        [XmlIgnore]
        public double VPC_c_Total
        {
            get { return _VPC_c_Total.Round(3); }
            private set
            {
                if (_VPC_c_Total != value)
                {
                    _VPC_c_Total = value;
                    OnPropertyChanged("VPC_c_Total");
                }
            }
        }
        double _VPC_d_Total;

        [XmlIgnore]
        public double VPC_d_Total
        {
            get { return _VPC_d_Total.Round(3); }
            private set
            {
                if (_VPC_d_Total != value)
                {
                    _VPC_d_Total = value;
                    OnPropertyChanged("VPC_d_Total");
                }
            }
        }
        double _VPC_e_Total;

        [XmlIgnore]
        public double VPC_e_Total
        {
            get { return _VPC_e_Total.Round(3); }
            private set
            {
                if (_VPC_e_Total != value)
                {
                    _VPC_e_Total = value;
                    OnPropertyChanged("VPC_e_Total");
                }
            }
        }
        /// <summary>
        /// Calc fills this for signalized types, but no calculation or Get method reads it.
        /// </summary>
        double _VPC_k_Total;

        [XmlIgnore]
        public double VPC_k_Total
        {
            get { return _VPC_k_Total.Round(3); }
            private set
            {
                if (_VPC_k_Total != value)
                {
                    _VPC_k_Total = value;
                    OnPropertyChanged("VPC_k_Total");
                }
            }
        }
        /// <summary>
        /// For 4SG with AADT 10000 and 1000, PedVol 500 and Nlanesx 4, the exponent is -9.53 +
        /// 3.722 - 0.599 + 2.797 + 0.16 = -3.450. exp gives 0.0318, which reads back as 0.032.
        /// </summary>
        double _VPC_Npedbase;

        [XmlIgnore]
        public double VPC_Npedbase
        {
            get { return _VPC_Npedbase.Round(3); }
            private set
            {
                if (_VPC_Npedbase != value)
                {
                    _VPC_Npedbase = value;
                    OnPropertyChanged("VPC_Npedbase");
                }
            }
        }
        /// <summary>
        /// This is copied from fbikeiTable for any set type.
        /// </summary>
        double _fbikei;

        [XmlIgnore]
        public double fbikei
        {
            get { return _fbikei.Round(3); }
            private set
            {
                if (_fbikei != value)
                {
                    _fbikei = value;
                    OnPropertyChanged("fbikei");
                }
            }
        }
        /// <summary>
        /// The setter is public. For 3ST in the trace this is 0.901 * 0.016 = 0.0144, which reads
        /// back as 0.014.
        /// </summary>
        double _Nbikei;

        [XmlIgnore]
        public double Nbikei
        {
            get { return _Nbikei.Round(3); }
            set
            {
                if (_Nbikei != value)
                {
                    _Nbikei = value;
                    OnPropertyChanged("Nbikei");
                }
            }
        }

        /// <summary>
        /// In the 3ST trace this is 0.121 + 0.013 + 0.098 + 0.036 + 0.019 = 0.287, the same as
        /// MVC_Nbimv_FI.
        /// </summary>
        double _MVC_Subtotal_FI;

        [XmlIgnore]
        public double MVC_Subtotal_FI
        {
            get { return _MVC_Subtotal_FI.Round(3); }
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
        /// In the trace this is 0.198 + 0.010 + 0.118 + 0.018 + 0.106 = 0.450. That is one
        /// thousandth below MVC_Nbimv_PDO's 0.451, because each part was rounded before the sum.
        /// </summary>
        double _MVC_Subtotal_PDO;

        [XmlIgnore]
        public double MVC_Subtotal_PDO
        {
            get { return _MVC_Subtotal_PDO.Round(3); }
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
        /// This is the sum of the five MVC NbimvTotal_ values, 0.737 in the trace against an
        /// MVC_Nbimv_Total of 0.738.
        /// </summary>
        double _MVC_Subtotal_Total;

        [XmlIgnore]
        public double MVC_Subtotal_Total
        {
            get { return _MVC_Subtotal_Total.Round(3); }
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
        /// This holds the six SVC FI collision-type counts plus Npedi and Nbikei. That makes it
        /// larger than SVC_Nbisv_FI by about the Npedi and Nbikei counts.
        /// </summary>
        double _SVC_Subtotal_FI;

        [XmlIgnore]
        public double SVC_Subtotal_FI
        {
            get { return _SVC_Subtotal_FI.Round(3); }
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
        /// This holds the six SVC PDO collision-type counts only.
        /// </summary>
        double _SVC_Subtotal_PDO;

        [XmlIgnore]
        public double SVC_Subtotal_PDO
        {
            get { return _SVC_Subtotal_PDO.Round(3); }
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
        /// This holds the six SVC collision-type totals plus Npedi and Nbikei.
        /// </summary>
        double _SVC_Subtotal_Total;

        [XmlIgnore]
        public double SVC_Subtotal_Total
        {
            get { return _SVC_Subtotal_Total.Round(3); }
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
        /// GetPredictedCrashes() returns this as its first item, and it includes Npedi and Nbikei
        /// through SVC_Subtotal_FI.
        /// </summary>
        double _Total_FI;

        [XmlIgnore]
        public double Total_FI
        {
            get { return _Total_FI.Round(3); }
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
        /// GetPredictedCrashes() returns this as its second item, and it excludes Npedi and Nbikei.
        /// </summary>
        double _Total_PDO;

        [XmlIgnore]
        public double Total_PDO
        {
            get { return _Total_PDO.Round(3); }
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
        /// GetPredictedCrashes() returns this as its third item. Apart from rounding, it equals
        /// Total_FI plus Total_PDO.
        /// </summary>
        double _Total_Total;

        [XmlIgnore]
        public double Total_Total
        {
            get { return _Total_Total.Round(3); }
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
        /// Observed counts are persisted inputs that no prediction step reads, and
        /// GetObservedCrashes reports them.
        /// </summary>
        int _Observed_MVC_FI;
        [ProtoMember(23, IsRequired = true)]
        public int Observed_MVC_FI
        {
            get { return _Observed_MVC_FI; }
            set
            {
                if (_Observed_MVC_FI != value)
                {
                    _Observed_MVC_FI = value;
                    OnPropertyChanged("Observed_MVC_FI", true);
                }
            }
        }
        int _Observed_SVC_FI;
        [ProtoMember(24, IsRequired = true)]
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
        int _Observed_MVC_PDO;
        [ProtoMember(25, IsRequired = true)]
        public int Observed_MVC_PDO
        {
            get { return _Observed_MVC_PDO; }
            set
            {
                if (_Observed_MVC_PDO != value)
                {
                    _Observed_MVC_PDO = value;
                    OnPropertyChanged("Observed_MVC_PDO", true);
                }
            }
        }
        int _Observed_SVC_PDO;
        [ProtoMember(26, IsRequired = true)]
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
        /// The setter is public and the value is persisted, but Calc_Observed_MVC_Total overwrites
        /// it whenever either observed part passes HasValue.
        /// </summary>
        int _Observed_MVC_Total;
        [ProtoMember(27, IsRequired = true)]
        public int Observed_MVC_Total
        {
            get { return _Observed_MVC_Total; }
            set
            {
                if (_Observed_MVC_Total != value)
                {
                    _Observed_MVC_Total = value;
                    OnPropertyChanged("Observed_MVC_Total", true);
                }
            }
        }
        /// <summary>
        /// This follows the same rule as Observed_MVC_Total, driven by Observed_SVC_FI and
        /// Observed_SVC_PDO.
        /// </summary>
        int _Observed_SVC_Total;
        [ProtoMember(28, IsRequired = true)]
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

        #region constructors
        /// <summary>
        /// The constructor seeds the inputs by writing fields directly, so no change or rename
        /// events fire. The counts start at 0, so CMF1i and CMF3i take their final branch and
        /// become 1 once a type is set.
        /// </summary>
        public Ch12Intersection()
        {
            _NLTLanes = 0;
            _NRTLanes = 0;
            _NMajApp = 0;
            _NMinApp = 0;
            // Permissive has a factor of 1 in CMF2iTable, so whatever NLTSigPh holds, CMF2i stays
            // 1 until the phasing changes.
            _SignalPhasing = Ch12SignalPhasingTypes.Permissive;
            _NBusStops = 0;
            _NAlchEstb = 0;
            // The analysis year starts at the current calendar year from the system clock. A
            // child's SiteName shows it.
            _AnalysisYear = DateTime.Today.Year;
            // With Ci at 1, every calibrated count equals its CMF-adjusted value.
            _Ci = 1;
        }

        /// <summary>
        /// This copies only the inputs and not the calculated results. Calc must run before the
        /// copy reports anything.
        /// </summary>
        public Ch12Intersection(Ch12Intersection intersection)
            :this()
        {
            // Each line reads the source's public getter rather than its field, so the copy
            // receives effective values instead of raw ones.
            _MajorStreet = intersection.MajorStreet;
            _MinorStreet = intersection.MinorStreet;
            _City = intersection.City;
            _IntersectionType = intersection.IntersectionType;
            _AADTmajor = intersection.AADTmajor;
            _AADTminor = intersection.AADTminor;
            _LightingPresent = intersection.LightingPresent;
            _NMajApp = intersection.NMajApp;
            _NMinApp = intersection.NMinApp;
            _NLTLanes = intersection.NLTLanes;
            _NRTLanes = intersection.NRTLanes;
            _NLTSigPh = intersection.NLTSigPh;
            _SignalPhasing = intersection.SignalPhasing;
            _CamerasPresent = intersection.CamerasPresent;
            _PedVol = intersection.PedVol;
            _Nlanesx = intersection.Nlanesx;
            _NBusStops = intersection.NBusStops;
            _SchoolPresent = intersection.SchoolPresent;
            _NAlchEstb = intersection.NAlchEstb;
            _NNoRTOR = intersection.NNoRTOR;
            // pni is read through its getter. When the source has no active override, the copy's
            // _pni holds the table value for the source's type, or -666 if the source has no type.
            _pni = intersection.pni;
            // The rounded Ci is stored, so 1.234 on the source becomes 1.23 here.
            _Ci = intersection.Ci;
        }
        #endregion

        /// <summary>
        /// This copies a parent's inputs into this child and then calculates again. The cast
        /// assumes a Ch12Intersection, and any other SiteBase type throws InvalidCastException.
        /// AnalysisYear and the Observed_ counts are not copied, so each child keeps its own.
        /// </summary>
        public override void InheritFromParent(SiteBase parent)
        {
            // A null parent leaves the child unchanged, and Calc is not run.
            if (parent != null)
            {
                var p = (Ch12Intersection)parent;
                _MajorStreet = p.MajorStreet;
                _MinorStreet = p.MinorStreet;
                _City = p.City;
                _IntersectionType = p.IntersectionType;
                _LightingPresent = p.LightingPresent;
                _NMajApp = p.NMajApp;
                _NMinApp = p.NMinApp;
                _NLTLanes = p.NLTLanes;
                _NRTLanes = p.NRTLanes;
                _NLTSigPh = p.NLTSigPh;
                _SignalPhasing = p.SignalPhasing;
                _CamerasPresent = p.CamerasPresent;
                _PedVol = p.PedVol;
                _Nlanesx = p.Nlanesx;
                _NBusStops = p.NBusStops;
                _SchoolPresent = p.SchoolPresent;
                _NAlchEstb = p.NAlchEstb;
                _NNoRTOR = p.NNoRTOR;
                _pni = p.pni;
                _Ci = p.Ci;
                // OverrideLocals is copied before the local values. The getters read it, and the
                // copied values reflect the parent's state.
                OverrideLocals = p.OverrideLocals;
                _pni = p.pni;
                // The four proportions are read through the parent's getters. The child therefore
                // stores the table defaults unrounded, the parent's overrides rounded to two
                // places, or -666 when the parent has no type.
                _pramvFI = p.pramvFI;
                _pramvPDO = p.pramvPDO;
                _premvFI = p.premvFI;
                _premvPDO = p.premvPDO;
                // A child keeps its own AADT when one is set. Everything else is taken from the
                // parent, and then the results are recomputed.
                if (!_AADTmajor.HasValue())
                {
                    _AADTmajor = p.AADTmajor;
                }
                if (!_AADTminor.HasValue())
                {
                    _AADTminor = p.AADTminor;
                }
                // The parent's expected-per-year fields are copied as they are, and the Calc call
                // below does not write them.
                _NexpectedPerYr_FI = p._NexpectedPerYr_FI;
                _NexpectedPerYr_PDO = p._NexpectedPerYr_PDO;
                _NexpectedPerYr_Total = p._NexpectedPerYr_Total;
                Calc();
            }
        }

        /// <summary>
        /// The copy is shallow and gets a new ID. It carries every computed result along, so unlike
        /// the copy constructor it reports the same numbers without running Calc.
        /// </summary>
        public override SiteBase Duplicate()
        {
            // MemberwiseClone shares the table and reference fields with the original. Only the ID
            // is new.
            var cp = (Ch12Intersection)this.MemberwiseClone();
            // The copy's IsChild matches the original's, because MemberwiseClone copies it, so the
            // rename below applies only to copies of parent sites.
            cp.ID = Guid.NewGuid();
            //so people don't accidentally change it
            if (!IsChild)
            {
                // Setting MajorStreet through the property raises name changes on the copy.
                if (String.IsNullOrEmpty(_MajorStreet) == false && String.IsNullOrEmpty(_MinorStreet) == false)
                    cp.MajorStreet = "Copy of " + MajorStreet;
                else
                {
                    // The last rename comes from the MinorStreet setter, as "Copy of
                    // /Intersection". If the source had a minor street but no major one, the
                    // MajorStreet line first fires a rename with that minor street.
                    cp.MajorStreet = "Copy of ";
                    cp.MinorStreet = "Intersection";
                }
            }
            // For a parent named "Main/Oak", the copy ends up as "Copy of Main/Oak". A copy of a
            // child keeps the original streets unchanged.
            return cp;
        }

        #region calc functions
        /// <summary>
        /// This reads the pramvFI and pramvPDO getters and the adjusted counts from before the
        /// CMFs. For 3ST in the trace, (0.343*0.287 + 0.262*0.451) / 0.901 = 0.240, which reads
        /// back as 0.24.
        /// </summary>
        public void Calc_pra()
        {
            // The Adj values read here come from the previous Calc pass only if Calc has not yet
            // run them. In Calc they are computed just before this.
            if (CamerasPresent && pramvFI.HasValue() && MVC_AdjNbimv_FI.HasValue() && pramvPDO.HasValue() && MVC_AdjNbimv_PDO.HasValue() && SVC_AdjNbisv_Total.HasValue())
            {
                // This is the share of all predicted crashes, multiple- and single-vehicle, that
                // are FI or PDO angle crashes. For example, 0.343*0.5 + 0.262*1.5 over 0.5+1.5+0.5
                // gives 0.226. It is only written when cameras are present.
                pra = ((pramvFI * MVC_AdjNbimv_FI) + (pramvPDO * MVC_AdjNbimv_PDO)) / (MVC_AdjNbimv_FI + MVC_AdjNbimv_PDO + SVC_AdjNbisv_Total);
            }
        }

        public void Calc_pre()
        {
            // For 3ST in the trace, (0.421*0.287 + 0.440*0.451) / 0.901 = 0.354, which reads back
            // as 0.35. Without cameras pre keeps its old value, and CMF6i ignores it by returning
            // 1 first.
            if (CamerasPresent && premvFI.HasValue() && MVC_AdjNbimv_FI.HasValue() && premvPDO.HasValue() && MVC_AdjNbimv_PDO.HasValue() && SVC_AdjNbisv_Total.HasValue())
            {
                // This is the same weighting as pra, but it uses the rear-end proportions.
                pre = (premvFI * MVC_AdjNbimv_FI + (premvPDO * MVC_AdjNbimv_PDO)) / (MVC_AdjNbimv_FI + MVC_AdjNbimv_PDO + SVC_AdjNbisv_Total);
            }
        }

        /// <summary>
        /// This picks the CMF1iTable row by type and a count, preferring NLTLanes over NMajApp.
        /// With neither above zero it sets 1, and with no type it leaves CMF1i as it was.
        /// </summary>
        public void Calc_CMF1i()
        {
            if (IntersectionType != null)
            {
                if (NLTLanes.HasValue() && NLTLanes > 0)
                {
                    // The lane count indexes the table directly, and counts above 4 have no row. A
                    // null entry, such as 3 lanes at a 3ST, becomes -666.
                    CMF1i = CMF1iTable[(Ch12IntersectionTypes)IntersectionType, NLTLanes] ?? -666;
                }
                else if (NMajApp.HasValue() && NMajApp > 0)
                {
                    // For example, a 4ST with NLTLanes 0 and NMajApp 2 gives 0.53, while NMajApp 3
                    // hits a null row and gives -666.
                    CMF1i = CMF1iTable[(Ch12IntersectionTypes)IntersectionType, NMajApp] ?? -666;
                }
                else
                    CMF1i = 1;
            }
        }

        /// <summary>
        /// Types ending in T get 1 and return. Signalized types, and a null type, fall through to
        /// the phasing branch.
        /// </summary>
        public void Calc_CMF2i()
        {
            if (IntersectionType != null)
            {
                // Enum names ending in T are the unsignalized types (3ST, 4ST). For these, the
                // phasing factor is fixed at 1.
                if (IntersectionType.ToString().EndsWith("T"))
                {
                    CMF2i = 1;
                    return;
                }
            }
            // If SignalPhasing is null or NLTSigPh fails HasValue, CMF2i keeps its old value.
            // Protected_Permissive with NLTSigPh 1 gives 0.99.
            if (SignalPhasing != null && NLTSigPh.HasValue())
            {
                // The phasing factor is raised to the number of approaches with left-turn phasing.
                // For example, protected phasing on 2 approaches gives 0.94^2 = 0.8836. A phasing
                // value missing from CMF2iTable fails the lookup.
                CMF2i = Math.Pow(CMF2iTable[(Ch12SignalPhasingTypes)SignalPhasing], NLTSigPh);
            }
        }

        /// <summary>
        /// This mirrors Calc_CMF1i on CMF3iTable and prefers NRTLanes over NMinApp as the count
        /// key.
        /// </summary>
        public void Calc_CMF3i()
        {
            if (IntersectionType != null)
            {
                if (NRTLanes.HasValue() && NRTLanes > 0)
                {
                    // The ternary's first branch can never apply here, because the outer test
                    // already requires NRTLanes > 0.
                    CMF3i = NRTLanes <= 0 ? 1 : CMF3iTable[(Ch12IntersectionTypes)IntersectionType, NRTLanes] ?? -666;
                }
                else if (NMinApp.HasValue() && NMinApp > 0)
                {
                    // For example, a 4SG with NRTLanes 0 and NMinApp 3 gives 0.88.
                    CMF3i = NMinApp <= 0 ? 1 : CMF3iTable[(Ch12IntersectionTypes)IntersectionType, NMinApp] ?? -666;
                }
                else
                    CMF3i = 1;
            }
        }

        /// <summary>
        /// Only signalized types can get a value other than 1. For types ending in T, CMF4i is 1
        /// whatever NNoRTOR holds.
        /// </summary>
        public void Calc_CMF4i()
        {
            if (IntersectionType != null)
            {
                if (IntersectionType.ToString().EndsWith("T"))
                {
                    CMF4i = 1;
                }
                else if (NNoRTOR.HasValue())
                {
                    // Each approach that prohibits right turn on red multiplies by 0.98. For
                    // example, 3 approaches give 0.941.
                    CMF4i = Math.Pow(0.98, NNoRTOR);
                }
                else
                    CMF4i = 1;
            }
        }

        /// <summary>
        /// pni comes through its getter, so it is the CMF5ipniTable entry unless an override is
        /// active. For 4ST with lighting, 1 - 0.38*0.229 = 0.913.
        /// </summary>
        public void Calc_CMF5i()
        {
            if (IntersectionType != null)
            {
                if (LightingPresent && pni.HasValue())
                {
                    // pni is the night share from CMF5ipniTable unless overridden. For example,
                    // 0.235 gives 1 - 0.0893 = 0.911.
                    CMF5i = 1 - 0.38 * pni;
                }
                else
                    CMF5i = 1;
            }
        }

        /// <summary>
        /// In the 3ST trace, with pra 0.24 and pre 0.35, the result is 1 - 0.0624 + 0.063 = 1.0006,
        /// which reads back as 1.00, so there the two terms nearly cancel.
        /// </summary>
        public void Calc_CMF6i()
        {
            if (IntersectionType != null)
            {
                // Without cameras the factor is 1. With cameras but pra or pre unset, the previous
                // CMF6i is kept.
                if (!CamerasPresent)
                {
                    CMF6i = 1;
                    return;
                }
                else if (pra.HasValue() && pre.HasValue())
                {
                    // This is the camera factor. For example, pra 0.34 and pre 0.42 give 1 -
                    // 0.0884 + 0.0756 = 0.987, so angle crashes lower the factor and rear-end
                    // crashes raise it.
                    CMF6i = 1 - pra * 0.26 - pre * (1 - 1.18);
                }
            }
        }

        /// <summary>
        /// For example, a 3ST with NLTLanes 1 (0.67), NRTLanes 1 (0.86), lighting (0.91) and every
        /// other factor 1 gives 0.67*0.86*0.91 = 0.524, which reads back as 0.52.
        /// </summary>
        public void Calc_CMFcomb()
        {
            // If any factor is zero or unset, CMFcomb keeps its previous value.
            if (CMF1i.HasValue() && CMF2i.HasValue() && CMF3i.HasValue() && CMF4i.HasValue() && CMF5i.HasValue() && CMF6i.HasValue())
            {
                CMFcomb = CMF1i * CMF2i * CMF3i * CMF4i * CMF5i * CMF6i;
            }
        }

        /// <summary>
        /// Each SPF has four coefficient steps that each copy one table entry into a rounded
        /// property. With no type, all of them leave the old value in place.
        /// </summary>
        public void Calc_MVC_a_Total()
        {
            if (IntersectionType != null)
            {
                MVC_a_Total = MVC_SPF_TotalTable[(Ch12IntersectionTypes)IntersectionType, 'a'];
            }
        }

        public void Calc_MVC_b_Total()
        {
            if (IntersectionType != null)
            {
                MVC_b_Total = MVC_SPF_TotalTable[(Ch12IntersectionTypes)IntersectionType, 'b'];
            }
        }

        public void Calc_MVC_c_Total()
        {
            if (IntersectionType != null)
            {
                MVC_c_Total = MVC_SPF_TotalTable[(Ch12IntersectionTypes)IntersectionType, 'c'];
            }
        }

        public void Calc_MVC_k_Total()
        {
            if (IntersectionType != null)
            {
                MVC_k_Total = MVC_SPF_TotalTable[(Ch12IntersectionTypes)IntersectionType, 'k'];
            }
        }

        /// <summary>
        /// For 3ST at 10000 and 1000, the exponent is -13.36 + 1.11*9.2103 + 0.41*6.9078 = -0.304,
        /// so the result is 0.7376, read back as 0.738. Math.Log receives the long AADT values
        /// widened to double.
        /// </summary>
        public void Calc_MVC_IniNbimv_Total()
        {
            if (MVC_a_Total.HasValue() && MVC_b_Total.HasValue() && AADTmajor.HasValue() && MVC_c_Total.HasValue() && AADTminor.HasValue())
            {
                // This is the SPF exp(a + b ln AADTmajor + c ln AADTminor). For example, 3ST with
                // 10000 and 1000 gives exp(-13.36 + 11.11*0.92 + 0.41*6.91) ≈ exp(-0.29)... AADT
                // of zero is excluded by HasValue, so Log never receives 0.
                MVC_IniNbimv_Total = Math.Exp(MVC_a_Total + MVC_b_Total * Math.Log(AADTmajor) + MVC_c_Total * Math.Log(AADTminor));
            }
        }

        /// <summary>
        /// This sets the share to 1 once a type is set. The FI and PDO shares below are fractions
        /// of that 1.
        /// </summary>
        public void Calc_MVC_TotalCrashes_Total()
        {
            if (IntersectionType != null)
            {
                // The Total share is always 1 once the type is set. The FI share is split from it,
                // and the PDO share is 1 minus FI.
                MVC_TotalCrashes_Total = IntersectionType != null ? 1 : -666;
            }
        }

        /// <summary>
        /// Multiplying by a share of 1 leaves the value unchanged, so 0.738 stays 0.738 in the
        /// trace.
        /// </summary>
        public void Calc_MVC_AdjNbimv_Total()
        {
            if (MVC_IniNbimv_Total.HasValue() && MVC_TotalCrashes_Total.HasValue())
                MVC_AdjNbimv_Total = MVC_IniNbimv_Total * MVC_TotalCrashes_Total;
        }

        /// <summary>
        /// With CMFcomb 0.52 and Ci 1, the 3ST trace gives 0.738 * 0.52 = 0.384.
        /// </summary>
        public void Calc_MVC_Nbimv_Total()
        {
            // This checks MVC_TotalCrashes_Total instead of MVC_AdjNbimv_Total, so the product
            // runs whenever the share exists.
            if (MVC_TotalCrashes_Total.HasValue() && CMFcomb.HasValue() && Ci.HasValue())
                MVC_Nbimv_Total = MVC_AdjNbimv_Total * CMFcomb * Ci;
        }

        //mvc spf fi
        public void Calc_MVC_a_FI()
        {
            // These FI coefficient steps use the same pattern as the Total ones, reading
            // MVC_SPF_FITable.
            if (IntersectionType != null)
            {
                MVC_a_FI = MVC_SPF_FITable[(Ch12IntersectionTypes)IntersectionType, 'a'];
            }
        }

        public void Calc_MVC_b_FI()
        {
            if (IntersectionType != null)
            {
                MVC_b_FI = MVC_SPF_FITable[(Ch12IntersectionTypes)IntersectionType, 'b'];
            }
        }

        public void Calc_MVC_c_FI()
        {
            if (IntersectionType != null)
            {
                MVC_c_FI = MVC_SPF_FITable[(Ch12IntersectionTypes)IntersectionType, 'c'];
            }
        }

        public void Calc_MVC_k_FI()
        {
            if (IntersectionType != null)
            {
                MVC_k_FI = MVC_SPF_FITable[(Ch12IntersectionTypes)IntersectionType, 'k'];
            }
        }

        /// <summary>
        /// For 3ST at 10000 and 1000, exp(-1.254) gives 0.285.
        /// </summary>
        public void Calc_MVC_IniNbimv_FI()
        {
            if (MVC_a_FI.HasValue() && MVC_b_FI.HasValue() && AADTmajor.HasValue() && MVC_c_FI.HasValue() && AADTminor.HasValue())
            {
                MVC_IniNbimv_FI = Math.Exp(MVC_a_FI + MVC_b_FI * Math.Log(AADTmajor) + MVC_c_FI * Math.Log(AADTminor));
            }
        }

        /// <summary>
        /// Both SPF results must exist before this runs, which is why Calc runs all three MVC Ini
        /// steps before any TotalCrashes step.
        /// </summary>
        public void Calc_MVC_TotalCrashes_FI()
        {
            if (MVC_IniNbimv_FI.HasValue() && MVC_IniNbimv_FI.HasValue() && MVC_IniNbimv_PDO.HasValue())
            {
                // The FI share comes from the separate FI and PDO SPFs. For example, FI 0.4 and
                // PDO 1.2 give 0.25. It is then applied to the Total SPF, so FI plus PDO adjusted
                // equals the adjusted total.
                MVC_TotalCrashes_FI = MVC_IniNbimv_FI / (MVC_IniNbimv_FI + MVC_IniNbimv_PDO);
            }
        }

        /// <summary>
        /// In the trace this is 0.738 * 0.389 = 0.287.
        /// </summary>
        public void Calc_MVC_AdjNbimv_FI()
        {
            if (MVC_IniNbimv_Total.HasValue() && MVC_TotalCrashes_FI.HasValue())
            {
                // This scales the Total SPF, not the FI SPF, so the FI and PDO results always sum
                // to the total.
                MVC_AdjNbimv_FI = MVC_IniNbimv_Total * MVC_TotalCrashes_FI;
            }
        }

        /// <summary>
        /// With CMFcomb 0.52 and Ci 1, this is 0.287 * 0.52 = 0.149.
        /// </summary>
        public void Calc_MVC_Nbimv_FI()
        {
            if (MVC_AdjNbimv_FI.HasValue() && CMFcomb.HasValue() && Ci.HasValue())
            {
                MVC_Nbimv_FI = MVC_AdjNbimv_FI * CMFcomb * Ci;
            }
        }

        //SPF
        public void Calc_MVC_a_PDO()
        {
            // These PDO coefficient steps read MVC_SPF_PDOTable.
            if (IntersectionType != null)
            {
                MVC_a_PDO = MVC_SPF_PDOTable[(Ch12IntersectionTypes)IntersectionType, 'a'];
            }
        }

        public void Calc_MVC_b_PDO()
        {
            if (IntersectionType != null)
            {
                MVC_b_PDO = MVC_SPF_PDOTable[(Ch12IntersectionTypes)IntersectionType, 'b'];
            }
        }

        public void Calc_MVC_c_PDO()
        {
            if (IntersectionType != null)
            {
                MVC_c_PDO = MVC_SPF_PDOTable[(Ch12IntersectionTypes)IntersectionType, 'c'];
            }
        }

        public void Calc_MVC_k_PDO()
        {
            if (IntersectionType != null)
            {
                MVC_k_PDO = MVC_SPF_PDOTable[(Ch12IntersectionTypes)IntersectionType, 'k'];
            }
        }

        /// <summary>
        /// For 3ST at 10000 and 1000, exp(-0.805) gives 0.447.
        /// </summary>
        public void Calc_MVC_IniNbimv_PDO()
        {
            if (MVC_a_PDO.HasValue() && MVC_b_PDO.HasValue() && AADTmajor.HasValue() && MVC_c_PDO.HasValue() && AADTminor.HasValue())
            {
                MVC_IniNbimv_PDO = Math.Exp(MVC_a_PDO + MVC_b_PDO * Math.Log(AADTmajor) + MVC_c_PDO * Math.Log(AADTminor));
            }
        }

        /// <summary>
        /// In the trace this is 1 - 0.389 = 0.611.
        /// </summary>
        public void Calc_MVC_TotalCrashes_PDO()
        {
            if (MVC_TotalCrashes_Total.HasValue() && MVC_TotalCrashes_FI.HasValue())
            {
                // The PDO share is the remainder after FI. It relies on TotalCrashes_Total being
                // 1.
                MVC_TotalCrashes_PDO = MVC_TotalCrashes_Total - MVC_TotalCrashes_FI;
            }
        }

        /// <summary>
        /// In the trace this is 0.738 * 0.611 = 0.451.
        /// </summary>
        public void Calc_MVC_AdjNbimv_PDO()
        {
            if (MVC_IniNbimv_Total.HasValue() && MVC_TotalCrashes_PDO.HasValue())
            {
                MVC_AdjNbimv_PDO = MVC_IniNbimv_Total * MVC_TotalCrashes_PDO;
            }
        }

        /// <summary>
        /// With CMFcomb 0.52, 0.451 * 0.52 = 0.235. Then 0.149 + 0.235 = 0.384, which matches
        /// MVC_Nbimv_Total.
        /// </summary>
        public void Calc_MVC_Nbimv_PDO()
        {
            if (MVC_AdjNbimv_PDO.HasValue() && CMFcomb.HasValue() && Ci.HasValue())
            {
                MVC_Nbimv_PDO = MVC_AdjNbimv_PDO * CMFcomb * Ci;
            }
        }

        /// <summary>
        /// This copies the "RE" FI share, and the next step multiplies it by the final FI count.
        /// </summary>
        public void Calc_PropCollisionFI_RE()
        {
            if (IntersectionType != null)
            {
                PropCollisionFI_RE = MVC_FITable[(Ch12IntersectionTypes)IntersectionType, "RE"];
            }
        }

        /// <summary>
        /// With MVC_Nbimv_FI at 0.287 (3ST, CMFcomb and Ci of 1), this is 0.421 * 0.287 = 0.121.
        /// </summary>
        public void Calc_NbimvFI_RE()
        {
            if (PropCollisionFI_RE.HasValue() && MVC_Nbimv_FI.HasValue())
            {
                NbimvFI_RE = PropCollisionFI_RE * MVC_Nbimv_FI;
            }
        }

        public void Calc_PropCollisionPDO_RE()
        {
            if (IntersectionType != null)
            {
                PropCollisionPDO_RE = MVC_PDOTable[(Ch12IntersectionTypes)IntersectionType, "RE"];
            }
        }

        /// <summary>
        /// In the same trace this is 0.440 * 0.451 = 0.198.
        /// </summary>
        public void Calc_NbimvPDO_RE()
        {
            if (PropCollisionPDO_RE.HasValue() && MVC_Nbimv_PDO.HasValue())
            {
                NbimvPDO_RE = PropCollisionPDO_RE * MVC_Nbimv_PDO;
            }
        }

        /// <summary>
        /// In the trace this is 0.121 + 0.198 = 0.319. The step runs after both parts, and Calc
        /// orders it last in the RE group.
        /// </summary>
        public void Calc_NbimvTotal_RE()
        {
            if (NbimvFI_RE.HasValue() && NbimvPDO_RE.HasValue())
            {
                NbimvTotal_RE = NbimvFI_RE + NbimvPDO_RE;
            }
        }

        public void Calc_PropCollisionFI_HO()
        {
            if (IntersectionType != null)
            {
                PropCollisionFI_HO = MVC_FITable[(Ch12IntersectionTypes)IntersectionType, "HO"];
            }
        }

        /// <summary>
        /// In the trace this is 0.045 * 0.287 = 0.013.
        /// </summary>
        public void Calc_NbimvFI_HO()
        {
            if (PropCollisionFI_HO.HasValue() && MVC_Nbimv_FI.HasValue())
            {
                NbimvFI_HO = PropCollisionFI_HO * MVC_Nbimv_FI;
            }
        }

        public void Calc_PropCollisionPDO_HO()
        {
            if (IntersectionType != null)
            {
                PropCollisionPDO_HO = MVC_PDOTable[(Ch12IntersectionTypes)IntersectionType, "HO"];
            }
        }

        /// <summary>
        /// In the trace this is 0.023 * 0.451 = 0.010.
        /// </summary>
        public void Calc_NbimvPDO_HO()
        {
            if (PropCollisionPDO_HO.HasValue() && MVC_Nbimv_PDO.HasValue())
            {
                NbimvPDO_HO = PropCollisionPDO_HO * MVC_Nbimv_PDO;
            }
        }

        /// <summary>
        /// In the trace this is 0.013 + 0.010 = 0.023.
        /// </summary>
        public void Calc_NbimvTotal_HO()
        {
            if (NbimvFI_HO.HasValue() && NbimvPDO_HO.HasValue())
            {
                NbimvTotal_HO = NbimvFI_HO + NbimvPDO_HO;
            }
        }

        public void Calc_PropCollisionFI_A()
        {
            if (IntersectionType != null)
            {
                PropCollisionFI_A = MVC_FITable[(Ch12IntersectionTypes)IntersectionType, "A"];
            }
        }

        /// <summary>
        /// In the trace this is 0.343 * 0.287 = 0.098.
        /// </summary>
        public void Calc_NbimvFI_A()
        {
            if (PropCollisionFI_A.HasValue() && MVC_Nbimv_FI.HasValue())
            {
                NbimvFI_A = PropCollisionFI_A * MVC_Nbimv_FI;
            }
        }

        public void Calc_PropCollisionPDO_A()
        {
            if (IntersectionType != null)
            {
                PropCollisionPDO_A = MVC_PDOTable[(Ch12IntersectionTypes)IntersectionType, "A"];
            }
        }

        /// <summary>
        /// In the trace this is 0.262 * 0.451 = 0.118.
        /// </summary>
        public void Calc_NbimvPDO_A()
        {
            if (PropCollisionPDO_A.HasValue() && MVC_Nbimv_PDO.HasValue())
            {
                NbimvPDO_A = PropCollisionPDO_A * MVC_Nbimv_PDO;
            }
        }

        /// <summary>
        /// In the trace this is 0.098 + 0.118 = 0.216.
        /// </summary>
        public void Calc_NbimvTotal_A()
        {
            if (NbimvFI_A.HasValue() && NbimvPDO_A.HasValue())
            {
                NbimvTotal_A = NbimvFI_A + NbimvPDO_A;
            }
        }

        public void Calc_PropCollisionFI_SS()
        {
            if (IntersectionType != null)
            {
                PropCollisionFI_SS = MVC_FITable[(Ch12IntersectionTypes)IntersectionType, "SS"];
            }
        }

        /// <summary>
        /// In the trace this is 0.126 * 0.287 = 0.036.
        /// </summary>
        public void Calc_NbimvFI_SS()
        {
            if (PropCollisionFI_SS.HasValue() && MVC_Nbimv_FI.HasValue())
            {
                NbimvFI_SS = PropCollisionFI_SS * MVC_Nbimv_FI;
            }
        }

        public void Calc_PropCollisionPDO_SS()
        {
            if (IntersectionType != null)
            {
                PropCollisionPDO_SS = MVC_PDOTable[(Ch12IntersectionTypes)IntersectionType, "SS"];
            }
        }

        /// <summary>
        /// In the trace this is 0.040 * 0.451 = 0.018.
        /// </summary>
        public void Calc_NbimvPDO_SS()
        {
            if (PropCollisionPDO_SS.HasValue() && MVC_Nbimv_PDO.HasValue())
            {
                NbimvPDO_SS = PropCollisionPDO_SS * MVC_Nbimv_PDO;
            }
        }

        /// <summary>
        /// In the trace this is 0.036 + 0.018 = 0.054.
        /// </summary>
        public void Calc_NbimvTotal_SS()
        {
            if (NbimvFI_SS.HasValue() && NbimvPDO_SS.HasValue())
            {
                NbimvTotal_SS = NbimvFI_SS + NbimvPDO_SS;
            }
        }

        public void Calc_PropCollisionFI_OMVC()
        {
            if (IntersectionType != null)
            {
                PropCollisionFI_OMVC = MVC_FITable[(Ch12IntersectionTypes)IntersectionType, "OMVC"];
            }
        }

        /// <summary>
        /// In the trace this is 0.065 * 0.287 = 0.019.
        /// </summary>
        public void Calc_NbimvFI_OMVC()
        {
            if (PropCollisionFI_OMVC.HasValue() && MVC_Nbimv_FI.HasValue())
            {
                NbimvFI_OMVC = PropCollisionFI_OMVC * MVC_Nbimv_FI;
            }
        }

        public void Calc_PropCollisionPDO_OMVC()
        {
            if (IntersectionType != null)
            {
                PropCollisionPDO_OMVC = MVC_PDOTable[(Ch12IntersectionTypes)IntersectionType, "OMVC"];
            }
        }

        /// <summary>
        /// In the trace this is 0.235 * 0.451 = 0.106. This is the largest PDO-over-FI gap among
        /// the MVC shares at 3ST.
        /// </summary>
        public void Calc_NbimvPDO_OMVC()
        {
            if (PropCollisionPDO_OMVC.HasValue() && MVC_Nbimv_PDO.HasValue())
            {
                NbimvPDO_OMVC = PropCollisionPDO_OMVC * MVC_Nbimv_PDO;
            }
        }

        /// <summary>
        /// In the trace this is 0.019 + 0.106 = 0.125.
        /// </summary>
        public void Calc_NbimvTotal_OMVC()
        {
            if (NbimvFI_OMVC.HasValue() && NbimvPDO_OMVC.HasValue())
            {
                NbimvTotal_OMVC = NbimvFI_OMVC + NbimvPDO_OMVC;
            }
        }

        /// <summary>
        /// These SVC total coefficient steps read SVC_SPF_TotalTable, which has rows for all four
        /// types.
        /// </summary>
        public void Calc_SVC_a_Total()
        {
            if (IntersectionType != null)
            {
                SVC_a_Total = SVC_SPF_TotalTable[(Ch12IntersectionTypes)IntersectionType, 'a'];
            }
        }

        public void Calc_SVC_b_Total()
        {
            if (IntersectionType != null)
            {
                SVC_b_Total = SVC_SPF_TotalTable[(Ch12IntersectionTypes)IntersectionType, 'b'];
            }
        }

        public void Calc_SVC_c_Total()
        {
            if (IntersectionType != null)
            {
                SVC_c_Total = SVC_SPF_TotalTable[(Ch12IntersectionTypes)IntersectionType, 'c'];
            }
        }

        public void Calc_SVC_k_Total()
        {
            if (IntersectionType != null)
            {
                SVC_k_Total = SVC_SPF_TotalTable[(Ch12IntersectionTypes)IntersectionType, 'k'];
            }
        }

        /// <summary>
        /// For 3ST at 10000 and 1000, exp(-1.813) gives 0.163.
        /// </summary>
        public void Calc_SVC_IniNbisv_Total()
        {
            if (SVC_a_Total.HasValue() && SVC_b_Total.HasValue() && AADTmajor.HasValue() && SVC_c_Total.HasValue() && AADTminor.HasValue())
            {
                SVC_IniNbisv_Total = Math.Exp(SVC_a_Total + SVC_b_Total * Math.Log(AADTmajor) + SVC_c_Total * Math.Log(AADTminor));
            }
        }

        /// <summary>
        /// This sets the share to 1 once a type is set, the same as for the MVC total.
        /// </summary>
        public void Calc_SVC_TotalCrashes_Total()
        {
            if (IntersectionType != null)
            {
                SVC_TotalCrashes_Total = IntersectionType != null ? 1 : -666;
            }
        }

        public void Calc_SVC_AdjNbisv_Total()
        {
            if (SVC_IniNbisv_Total.HasValue() && SVC_TotalCrashes_Total.HasValue())
                SVC_AdjNbisv_Total = SVC_IniNbisv_Total * SVC_TotalCrashes_Total;
        }

        /// <summary>
        /// With CMFcomb 0.52, 0.163 * 0.52 = 0.085 in the 3ST trace.
        /// </summary>
        public void Calc_SVC_Nbisv_Total()
        {
            if (SVC_AdjNbisv_Total.HasValue() && CMFcomb.HasValue() && Ci.HasValue())
                SVC_Nbisv_Total = SVC_AdjNbisv_Total * CMFcomb * Ci;
        }

        /// <summary>
        /// These SVC FI coefficient steps read SVC_SPF_FITable, and the ?? -666 catches the null
        /// rows of 3ST and 4ST.
        /// </summary>
        public void Calc_SVC_a_FI()
        {
            if (IntersectionType != null)
            {
                // A null coefficient, used for 3ST and 4ST, becomes -666. Calc_SVC_IniNbisv_FI
                // does not read it for those types.
                SVC_a_FI = SVC_SPF_FITable[(Ch12IntersectionTypes)IntersectionType, 'a'] ?? -666;
            }
        }

        public void Calc_SVC_b_FI()
        {
            if (IntersectionType != null)
            {
                SVC_b_FI = SVC_SPF_FITable[(Ch12IntersectionTypes)IntersectionType, 'b'] ?? -666;
            }
        }

        public void Calc_SVC_c_FI()
        {
            if (IntersectionType != null)
            {
                SVC_c_FI = SVC_SPF_FITable[(Ch12IntersectionTypes)IntersectionType, 'c'] ?? -666;
            }
        }

        public void Calc_SVC_k_FI()
        {
            if (IntersectionType != null)
            {
                SVC_k_FI = SVC_SPF_FITable[(Ch12IntersectionTypes)IntersectionType, 'k'] ?? -666;
            }
        }

        /// <summary>
        /// For types ending in T this reads SVC_IniNbisv_Total, so it must follow
        /// Calc_SVC_IniNbisv_Total, which Calc runs on the line before it.
        /// </summary>
        public void Calc_SVC_IniNbisv_FI()
        {
            if (IntersectionType != null)
            {
                // At unsignalized types there is no FI single-vehicle SPF; the table rows are
                // null. The FI count is instead the total times the fixed fbisv share.
                if (IntersectionType.ToString().EndsWith("T"))
                {
                    // fbisvTable only has 3ST and 4ST rows, which is why this branch is limited to
                    // names ending in T.
                    SVC_IniNbisv_FI = SVC_IniNbisv_Total * fbisvTable[(Ch12IntersectionTypes)IntersectionType];
                    return;
                }
                else if (SVC_a_FI.HasValue() && SVC_b_FI.HasValue() && AADTmajor.HasValue() && SVC_c_FI.HasValue() && AADTminor.HasValue())
                {
                    // At signalized types, SVC_a_FI and the other coefficients come from
                    // SVC_SPF_FITable rows that are not null.
                    SVC_IniNbisv_FI = Math.Exp(SVC_a_FI + SVC_b_FI * Math.Log(AADTmajor) + SVC_c_FI * Math.Log(AADTminor));
                }
            }
        }

        /// <summary>
        /// For signalized types this reads SVC_IniNbisv_PDO, which Calc computes after
        /// SVC_IniNbisv_FI but before any share step.
        /// </summary>
        public void Calc_SVC_TotalCrashes_FI()
        {
            if (IntersectionType != null)
            {
                if (IntersectionType.ToString().EndsWith("T"))
                {
                    // At unsignalized types the FI share is the fixed fbisv value itself, for
                    // example 0.31 for 3ST. PDO then gets 0.69.
                    SVC_TotalCrashes_FI = fbisvTable[(Ch12IntersectionTypes)IntersectionType];
                    return;
                }
                else if (SVC_IniNbisv_FI.HasValue() && SVC_IniNbisv_PDO.HasValue())
                {
                    // This is the same FI-over-(FI+PDO) split as the multiple-vehicle case.
                    SVC_TotalCrashes_FI = SVC_IniNbisv_FI / (SVC_IniNbisv_FI + SVC_IniNbisv_PDO);
                }
            }
        }

        /// <summary>
        /// For 3ST this is 0.163 * 0.31 = 0.051.
        /// </summary>
        public void Calc_SVC_AdjNbisv_FI()
        {
            if (SVC_IniNbisv_Total.HasValue() && SVC_TotalCrashes_FI.HasValue())
                SVC_AdjNbisv_FI = SVC_IniNbisv_Total * SVC_TotalCrashes_FI;
        }

        /// <summary>
        /// With CMFcomb 0.52 this is 0.051 * 0.52 = 0.027.
        /// </summary>
        public void Calc_SVC_Nbisv_FI()
        {
            if (SVC_AdjNbisv_FI.HasValue() && CMFcomb.HasValue() && Ci.HasValue())
                SVC_Nbisv_FI = SVC_AdjNbisv_FI * CMFcomb * Ci;
        }


        //pdo

        public void Calc_SVC_a_PDO()
        {
            // These SVC PDO coefficient steps read SVC_SPF_PDOTable for any type.
            if (IntersectionType != null)
            {
                SVC_a_PDO = SVC_SPF_PDOTable[(Ch12IntersectionTypes)IntersectionType, 'a'];
            }
        }

        public void Calc_SVC_b_PDO()
        {
            if (IntersectionType != null)
            {
                SVC_b_PDO = SVC_SPF_PDOTable[(Ch12IntersectionTypes)IntersectionType, 'b'];
            }
        }

        public void Calc_SVC_c_PDO()
        {
            if (IntersectionType != null)
            {
                SVC_c_PDO = SVC_SPF_PDOTable[(Ch12IntersectionTypes)IntersectionType, 'c'];
            }
        }

        public void Calc_SVC_k_PDO()
        {
            if (IntersectionType != null)
            {
                SVC_k_PDO = SVC_SPF_PDOTable[(Ch12IntersectionTypes)IntersectionType, 'k'];
            }
        }

        /// <summary>
        /// For 4SG at 10000 and 1000, exp(-2.429) gives 0.088.
        /// </summary>
        public void Calc_SVC_IniNbisv_PDO()
        {
            if (SVC_a_PDO.HasValue() && SVC_b_PDO.HasValue() && AADTmajor.HasValue() && SVC_c_PDO.HasValue() && AADTminor.HasValue())
            {
                SVC_IniNbisv_PDO = Math.Exp(SVC_a_PDO + SVC_b_PDO * Math.Log(AADTmajor) + SVC_c_PDO * Math.Log(AADTminor));
            }
        }

        /// <summary>
        /// For 4SG in the trace this is 1 - 0.296 = 0.704; for 3ST it is 1 - 0.31 = 0.69.
        /// </summary>
        public void Calc_SVC_TotalCrashes_PDO()
        {
            if (SVC_TotalCrashes_Total.HasValue() && SVC_TotalCrashes_FI.HasValue())
            {
                SVC_TotalCrashes_PDO = SVC_TotalCrashes_Total - SVC_TotalCrashes_FI;
            }
        }

        /// <summary>
        /// For 3ST this is 0.163 * 0.69 = 0.112.
        /// </summary>
        public void Calc_SVC_AdjNbisv_PDO()
        {
            if (SVC_IniNbisv_Total.HasValue() && SVC_TotalCrashes_PDO.HasValue())
                SVC_AdjNbisv_PDO = SVC_IniNbisv_Total * SVC_TotalCrashes_PDO;
        }

        /// <summary>
        /// With CMFcomb 0.52 this is 0.112 * 0.52 = 0.058, and 0.027 + 0.058 = 0.085 matches
        /// SVC_Nbisv_Total.
        /// </summary>
        public void Calc_SVC_Nbisv_PDO()
        {
            if (SVC_AdjNbisv_PDO.HasValue() && CMFcomb.HasValue() && Ci.HasValue())
                SVC_Nbisv_PDO = SVC_AdjNbisv_PDO * CMFcomb * Ci;
        }

        //pv
        public void Calc_PropCollisionFI_PV()
        {
            // This copies the "PV" FI share from SVC_FITable, 0.001 for every type.
            if (IntersectionType != null)
            {
                PropCollisionFI_PV = SVC_FITable[(Ch12IntersectionTypes)IntersectionType, "PV"];
            }
        }

        /// <summary>
        /// With SVC_Nbisv_FI at 0.051 (3ST, CMFcomb and Ci of 1), this is 0.001 * 0.051 = 0.000051.
        /// Round(3) returns it as 0.000, and later steps see that value.
        /// </summary>
        public void Calc_NbisvFI_PV()
        {
            if (PropCollisionFI_PV.HasValue() && SVC_Nbisv_FI.HasValue())
            {
                NbisvFI_PV = PropCollisionFI_PV * SVC_Nbisv_FI;
            }
        }

        public void Calc_PropCollisionPDO_PV()
        {
            if (IntersectionType != null)
            {
                PropCollisionPDO_PV = SVC_PDOTable[(Ch12IntersectionTypes)IntersectionType, "PV"];
            }
        }

        /// <summary>
        /// In the 3ST trace this is 0.003 * 0.112 = 0.000336, which Round(3) also returns as 0.000.
        /// </summary>
        public void Calc_NbisvPDO_PV()
        {
            if (PropCollisionPDO_PV.HasValue() && SVC_Nbisv_PDO.HasValue())
            {
                NbisvPDO_PV = PropCollisionPDO_PV * SVC_Nbisv_PDO;
            }
        }

        public void Calc_NbisvTotal_PV()
        {
            if (NbisvFI_PV.HasValue() && NbisvPDO_PV.HasValue())
            {
                NbisvTotal_PV = NbisvFI_PV + NbisvPDO_PV;
            }
        }


        //An
        public void Calc_PropCollisionFI_An()
        {
            if (IntersectionType != null)
            {
                PropCollisionFI_An = SVC_FITable[(Ch12IntersectionTypes)IntersectionType, "An"];
            }
        }

        /// <summary>
        /// In the 3ST trace this is 0.003 * 0.051 = 0.000153, which is read back as 0.000.
        /// </summary>
        public void Calc_NbisvFI_An()
        {
            if (PropCollisionFI_An.HasValue() && SVC_Nbisv_FI.HasValue())
            {
                NbisvFI_An = PropCollisionFI_An * SVC_Nbisv_FI;
            }
        }

        public void Calc_PropCollisionPDO_An()
        {
            if (IntersectionType != null)
            {
                PropCollisionPDO_An = SVC_PDOTable[(Ch12IntersectionTypes)IntersectionType, "An"];
            }
        }

        /// <summary>
        /// In the 3ST trace this is 0.018 * 0.112 = 0.002.
        /// </summary>
        public void Calc_NbisvPDO_An()
        {
            if (PropCollisionPDO_An.HasValue() && SVC_Nbisv_PDO.HasValue())
            {
                NbisvPDO_An = PropCollisionPDO_An * SVC_Nbisv_PDO;
            }
        }

        public void Calc_NbisvTotal_An()
        {
            if (NbisvFI_An.HasValue() && NbisvPDO_An.HasValue())
            {
                NbisvTotal_An = NbisvFI_An + NbisvPDO_An;
            }
        }


        //FO
        public void Calc_PropCollisionFI_FO()
        {
            if (IntersectionType != null)
            {
                PropCollisionFI_FO = SVC_FITable[(Ch12IntersectionTypes)IntersectionType, "FO"];
            }
        }

        /// <summary>
        /// In the 3ST trace this is 0.762 * 0.051 = 0.039.
        /// </summary>
        public void Calc_NbisvFI_FO()
        {
            if (PropCollisionFI_FO.HasValue() && SVC_Nbisv_FI.HasValue())
            {
                NbisvFI_FO = PropCollisionFI_FO * SVC_Nbisv_FI;
            }
        }

        public void Calc_PropCollisionPDO_FO()
        {
            if (IntersectionType != null)
            {
                PropCollisionPDO_FO = SVC_PDOTable[(Ch12IntersectionTypes)IntersectionType, "FO"];
            }
        }

        /// <summary>
        /// In the 3ST trace this is 0.834 * 0.112 = 0.093.
        /// </summary>
        public void Calc_NbisvPDO_FO()
        {
            if (PropCollisionPDO_FO.HasValue() && SVC_Nbisv_PDO.HasValue())
            {
                NbisvPDO_FO = PropCollisionPDO_FO * SVC_Nbisv_PDO;
            }
        }

        /// <summary>
        /// In the trace this is 0.039 + 0.093 = 0.132, the largest SVC collision-type total at 3ST.
        /// </summary>
        public void Calc_NbisvTotal_FO()
        {
            if (NbisvFI_FO.HasValue() && NbisvPDO_FO.HasValue())
            {
                NbisvTotal_FO = NbisvFI_FO + NbisvPDO_FO;
            }
        }


        //OO
        public void Calc_PropCollisionFI_OO()
        {
            if (IntersectionType != null)
            {
                PropCollisionFI_OO = SVC_FITable[(Ch12IntersectionTypes)IntersectionType, "OO"];
            }
        }

        /// <summary>
        /// In the 3ST trace this is 0.090 * 0.051 = 0.005.
        /// </summary>
        public void Calc_NbisvFI_OO()
        {
            if (PropCollisionFI_OO.HasValue() && SVC_Nbisv_FI.HasValue())
            {
                NbisvFI_OO = PropCollisionFI_OO * SVC_Nbisv_FI;
            }
        }

        public void Calc_PropCollisionPDO_OO()
        {
            if (IntersectionType != null)
            {
                PropCollisionPDO_OO = SVC_PDOTable[(Ch12IntersectionTypes)IntersectionType, "OO"];
            }
        }

        /// <summary>
        /// In the 3ST trace this is 0.092 * 0.112 = 0.010.
        /// </summary>
        public void Calc_NbisvPDO_OO()
        {
            if (PropCollisionPDO_OO.HasValue() && SVC_Nbisv_PDO.HasValue())
            {
                NbisvPDO_OO = PropCollisionPDO_OO * SVC_Nbisv_PDO;
            }
        }

        public void Calc_NbisvTotal_OO()
        {
            if (NbisvFI_OO.HasValue() && NbisvPDO_OO.HasValue())
            {
                NbisvTotal_OO = NbisvFI_OO + NbisvPDO_OO;
            }
        }
        //OSVC
        public void Calc_PropCollisionFI_OSVC()
        {
            if (IntersectionType != null)
            {
                PropCollisionFI_OSVC = SVC_FITable[(Ch12IntersectionTypes)IntersectionType, "OSVC"];
            }
        }

        /// <summary>
        /// In the 3ST trace this is 0.039 * 0.051 = 0.002.
        /// </summary>
        public void Calc_NbisvFI_OSVC()
        {
            if (PropCollisionFI_OSVC.HasValue() && SVC_Nbisv_FI.HasValue())
            {
                NbisvFI_OSVC = PropCollisionFI_OSVC * SVC_Nbisv_FI;
            }
        }

        public void Calc_PropCollisionPDO_OSVC()
        {
            if (IntersectionType != null)
            {
                PropCollisionPDO_OSVC = SVC_PDOTable[(Ch12IntersectionTypes)IntersectionType, "OSVC"];
            }
        }

        /// <summary>
        /// In the 3ST trace this is 0.023 * 0.112 = 0.003.
        /// </summary>
        public void Calc_NbisvPDO_OSVC()
        {
            if (PropCollisionPDO_OSVC.HasValue() && SVC_Nbisv_PDO.HasValue())
            {
                NbisvPDO_OSVC = PropCollisionPDO_OSVC * SVC_Nbisv_PDO;
            }
        }

        public void Calc_NbisvTotal_OSVC()
        {
            if (NbisvFI_OSVC.HasValue() && NbisvPDO_OSVC.HasValue())
            {
                NbisvTotal_OSVC = NbisvFI_OSVC + NbisvPDO_OSVC;
            }
        }


        //SVNC
        public void Calc_PropCollisionFI_SVNC()
        {
            if (IntersectionType != null)
            {
                PropCollisionFI_SVNC = SVC_FITable[(Ch12IntersectionTypes)IntersectionType, "SVNC"];
            }
        }

        /// <summary>
        /// In the 3ST trace this is 0.105 * 0.051 = 0.005.
        /// </summary>
        public void Calc_NbisvFI_SVNC()
        {
            if (PropCollisionFI_SVNC.HasValue() && SVC_Nbisv_FI.HasValue())
            {
                NbisvFI_SVNC = PropCollisionFI_SVNC * SVC_Nbisv_FI;
            }
        }

        public void Calc_PropCollisionPDO_SVNC()
        {
            if (IntersectionType != null)
            {
                PropCollisionPDO_SVNC = SVC_PDOTable[(Ch12IntersectionTypes)IntersectionType, "SVNC"];
            }
        }

        /// <summary>
        /// In the 3ST trace this is 0.030 * 0.112 = 0.003.
        /// </summary>
        public void Calc_NbisvPDO_SVNC()
        {
            if (PropCollisionPDO_SVNC.HasValue() && SVC_Nbisv_PDO.HasValue())
            {
                NbisvPDO_SVNC = PropCollisionPDO_SVNC * SVC_Nbisv_PDO;
            }
        }

        public void Calc_NbisvTotal_SVNC()
        {
            if (NbisvFI_SVNC.HasValue() && NbisvPDO_SVNC.HasValue())
            {
                NbisvTotal_SVNC = NbisvFI_SVNC + NbisvPDO_SVNC;
            }
        }

        //Nbi
        public void Calc_Nbi()
        {
            // Nbi is the basis for the unsignalized pedestrian count and for all bicycle counts,
            // so it must be computed before Calc_Npedi and Calc_Nbikei.
            if (MVC_Nbimv_Total.HasValue() && SVC_Nbisv_Total.HasValue())
            {
                // In the 3ST trace with CMFcomb and Ci of 1, this is 0.738 + 0.163 = 0.901.
                Nbi = MVC_Nbimv_Total + SVC_Nbisv_Total;
            }
        }

        /// <summary>
        /// Calc calls this only for types ending in T, the only keys in fpediTable.
        /// </summary>
        public void Calc_fpedi()
        {
            if (IntersectionType != null)
            {
                fpedi = fpediTable[(Ch12IntersectionTypes)IntersectionType];
            }
        }

        /// <summary>
        /// This uses the share-of-Nbi form for types ending in T and the SPF form otherwise. The
        /// SPF branch needs VPC_Npedbase and CMFcomb_VPC, which Calc builds only for names ending
        /// in G.
        /// </summary>
        public void Calc_Npedi()
        {
            if (IntersectionType != null)
            {
                if (IntersectionType.ToString().EndsWith("T"))
                {
                    if (Nbi.HasValue() && fpedi.HasValue() && Ci.HasValue())
                    {
                        // For unsignalized types, pedestrian crashes are a fixed fraction of the
                        // vehicle total. For example, Nbi 2.0 with fpedi 0.021 and Ci 1 gives
                        // 0.042.
                        Npedi = Nbi * fpedi;
                    }
                }
                else
                {
                    // For 4SG in the trace with one bus stop, this is 0.032 * 2.78 * 1 = 0.089.
                    if (VPC_Npedbase.HasValue() && CMFcomb_VPC.HasValue() && Ci.HasValue())
                    {
                        // For signalized types, this is the base pedestrian SPF times the site
                        // factors for bus stops, school and alcohol outlets.
                        Npedi = VPC_Npedbase * CMFcomb_VPC * Ci;
                    }
                }
            }
        }


        //VPC CMFs
        public void Calc_CMF1p()
        {
            // For example, 1 stop gives 2.78 and 7 stops give 4.15.
            if (NBusStops.HasValue())
            {
                // Counts above 3 map to the 3+ row. Because the 1 and 2 rows are equal, 1-2 stops
                // share one factor, and a negative count fails the lookup.
                CMF1p = NBusStops > 3 ? CMF1pTable[3] : CMF1pTable[NBusStops];
            }
        }

        public void Calc_CMF2p()
        {
            if (SchoolPresent)
            {
                // This only reaches the true row, because the no-school case is set to 1 below.
                CMF2p = CMF2pTable[SchoolPresent];
            }
            else
                CMF2p = 1;
        }

        public void Calc_CMF3p()
        {
            // For example, 12 gives 1.56, and 5 gives 1.12.
            if (NAlchEstb.HasValue())
            {
                // Counts above 9 map to the 9+ row, and counts 1 to 8 share the same factor.
                CMF3p = NAlchEstb > 9 ? CMF3pTable[9] : CMF3pTable[NAlchEstb];
            }
        }

        /// <summary>
        /// For example, 3 stops, a school and 9 for NAlchEstb give 4.15 * 1.35 * 1.56 = 8.74.
        /// </summary>
        public void Calc_CMFcomb_VPC()
        {
            if (CMF1p.HasValue() && CMF2p.HasValue() && CMF3p.HasValue())
            {
                CMFcomb_VPC = CMF1p * CMF2p * CMF3p;
            }
        }

        /// <summary>
        /// These VPC coefficient lookups have keys only for 3SG and 4SG, and Calc reaches them only
        /// for those names.
        /// </summary>
        public void Calc_VPC_a_Total()
        {
            if (IntersectionType != null)
            {
                VPC_a_Total = VPC_SPFTable[(Ch12IntersectionTypes)IntersectionType, 'a'];
            }
        }

        public void Calc_VPC_b_Total()
        {
            if (IntersectionType != null)
            {
                VPC_b_Total = VPC_SPFTable[(Ch12IntersectionTypes)IntersectionType, 'b'];
            }
        }

        public void Calc_VPC_c_Total()
        {
            if (IntersectionType != null)
            {
                VPC_c_Total = VPC_SPFTable[(Ch12IntersectionTypes)IntersectionType, 'c'];
            }
        }

        public void Calc_VPC_d_Total()
        {
            if (IntersectionType != null)
            {
                VPC_d_Total = VPC_SPFTable[(Ch12IntersectionTypes)IntersectionType, 'd'];
            }
        }

        public void Calc_VPC_e_Total()
        {
            if (IntersectionType != null)
            {
                VPC_e_Total = VPC_SPFTable[(Ch12IntersectionTypes)IntersectionType, 'e'];
            }
        }

        public void Calc_VPC_k_Total()
        {
            if (IntersectionType != null)
            {
                VPC_k_Total = VPC_SPFTable[(Ch12IntersectionTypes)IntersectionType, 'k'];
            }
        }

        public void Calc_VPC_Npedbase()
        {
            // The longs are cast to double before the ratio. Without the casts, 1000 / 10000 would
            // be integer division and give 0. A minor volume larger than the major one gives a
            // positive log.
            if (VPC_a_Total.HasValue() && VPC_b_Total.HasValue() && AADTmajor.HasValue() && AADTminor.HasValue() && VPC_c_Total.HasValue() && AADTminor.HasValue() && AADTmajor.HasValue() && VPC_d_Total.HasValue() && PedVol.HasValue() && VPC_e_Total.HasValue() && Nlanesx.HasValue())
            {
                // This is the pedestrian SPF on total entering volume, the minor/major ratio,
                // pedestrian volume and lanes crossed. PedVol of 0 gives Log of minus infinity, so
                // the base count is 0.
                VPC_Npedbase = Math.Exp(VPC_a_Total + VPC_b_Total * Math.Log(AADTmajor + AADTminor) + VPC_c_Total * Math.Log((double)AADTminor / (double)AADTmajor) + VPC_d_Total * Math.Log(PedVol) + VPC_e_Total * Nlanesx);
            }
        }

        //cyclist
        public void Calc_fbikei()
        {
            // This is copied for any set type, because fbikeiTable has all four rows.
            if (IntersectionType != null)
            {
                fbikei = fbikeiTable[(Ch12IntersectionTypes)IntersectionType];
            }
        }

        public void Calc_Nbikei()
        {
            // For 3ST in the trace this is 0.901 * 0.016 = 0.014.
            if (Nbi.HasValue() && fbikei.HasValue() && Ci.HasValue())
            {
                // Bicycle crashes are a fixed fraction of the vehicle total for every intersection
                // type. For example, Nbi 2.0 with 0.015 gives 0.03.
                Nbikei = Nbi * fbikei;
            }
        }

        /// <summary>
        /// In the 3ST trace this is 0.121 + 0.013 + 0.098 + 0.036 + 0.019 = 0.287.
        /// </summary>
        public void Calc_MVC_Subtotal_FI()
        {
            if (NbimvFI_RE.HasValue() && NbimvFI_HO.HasValue() && NbimvFI_A.HasValue() && NbimvFI_SS.HasValue() && NbimvFI_OMVC.HasValue())
            {
                MVC_Subtotal_FI = NbimvFI_RE + NbimvFI_HO + NbimvFI_A + NbimvFI_SS + NbimvFI_OMVC;
            }
        }

        /// <summary>
        /// The sum is of the rounded parts, so in the trace it reaches 0.450 rather than
        /// MVC_Nbimv_PDO's 0.451.
        /// </summary>
        public void Calc_MVC_Subtotal_PDO()
        {
            if (NbimvPDO_RE.HasValue() && NbimvPDO_HO.HasValue() && NbimvPDO_A.HasValue() && NbimvPDO_SS.HasValue() && NbimvPDO_OMVC.HasValue())
            {
                MVC_Subtotal_PDO = NbimvPDO_RE + NbimvPDO_HO + NbimvPDO_A + NbimvPDO_SS + NbimvPDO_OMVC;
            }
        }

        /// <summary>
        /// In the trace this is 0.319 + 0.023 + 0.216 + 0.054 + 0.125 = 0.737.
        /// </summary>
        public void Calc_MVC_Subtotal_Total()
        {
            if (NbimvTotal_RE.HasValue() && NbimvTotal_HO.HasValue() && NbimvTotal_A.HasValue() && NbimvTotal_SS.HasValue() && NbimvTotal_OMVC.HasValue())
            {
                MVC_Subtotal_Total = NbimvTotal_RE + NbimvTotal_HO + NbimvTotal_A + NbimvTotal_SS + NbimvTotal_OMVC;
            }
        }

        public void Calc_SVC_Subtotal_FI()
        {
            if (NbisvFI_PV.HasValue() && NbisvFI_An.HasValue() && NbisvFI_FO.HasValue() && NbisvFI_OO.HasValue() && NbisvFI_OSVC.HasValue() && NbisvFI_SVNC.HasValue() && Npedi.HasValue() && Nbikei.HasValue())
            {
                // Pedestrian and bicycle counts are treated as FI and added to the FI and Total
                // subtotals only, never to PDO.
                SVC_Subtotal_FI = NbisvFI_PV + NbisvFI_An + NbisvFI_FO + NbisvFI_OO + NbisvFI_OSVC + NbisvFI_SVNC + Npedi + Nbikei;
            }
        }

        public void Calc_SVC_Subtotal_PDO()
        {
            // Unlike the FI and Total subtotals, this guard and sum leave out Npedi and Nbikei.
            if (NbisvPDO_PV.HasValue() && NbisvPDO_An.HasValue() && NbisvPDO_FO.HasValue() && NbisvPDO_OO.HasValue() && NbisvPDO_OSVC.HasValue() && NbisvPDO_SVNC.HasValue())
            {
                SVC_Subtotal_PDO = NbisvPDO_PV + NbisvPDO_An + NbisvPDO_FO + NbisvPDO_OO + NbisvPDO_OSVC + NbisvPDO_SVNC;
            }
        }

        public void Calc_SVC_Subtotal_Total()
        {
            if (NbisvTotal_PV.HasValue() && NbisvTotal_An.HasValue() && NbisvTotal_FO.HasValue() && NbisvTotal_OO.HasValue() && NbisvTotal_OSVC.HasValue() && NbisvTotal_SVNC.HasValue() && Npedi.HasValue() && Nbikei.HasValue())
            {
                // If Npedi or Nbikei is unset (-666), this subtotal keeps its old value. Total_Total
                // then does not update.
                SVC_Subtotal_Total = NbisvTotal_PV + NbisvTotal_An + NbisvTotal_FO + NbisvTotal_OO + NbisvTotal_OSVC + NbisvTotal_SVNC + Npedi + Nbikei;
            }
        }

        /// <summary>
        /// This keeps its old value unless both subtotals pass HasValue.
        /// </summary>
        public void Calc_Total_FI()
        {
            if (MVC_Subtotal_FI.HasValue() && SVC_Subtotal_FI.HasValue())
            {
                Total_FI = MVC_Subtotal_FI + SVC_Subtotal_FI;
            }
        }

        /// <summary>
        /// This keeps its old value unless both subtotals pass HasValue; neither subtotal contains
        /// Npedi or Nbikei.
        /// </summary>
        public void Calc_Total_PDO()
        {
            if (MVC_Subtotal_PDO.HasValue() && SVC_Subtotal_PDO.HasValue())
            {
                Total_PDO = MVC_Subtotal_PDO + SVC_Subtotal_PDO;
            }
        }

        /// <summary>
        /// This is the MVC and SVC collision-type totals plus Npedi and Nbikei, which come in
        /// through SVC_Subtotal_Total.
        /// </summary>
        public void Calc_Total_Total()
        {
            if (MVC_Subtotal_Total.HasValue() && SVC_Subtotal_Total.HasValue())
            {
                Total_Total = MVC_Subtotal_Total + SVC_Subtotal_Total;
            }
        }

        //observed
        public void Calc_Observed_MVC_Total()
        {
            // If only one part is set, the total is -666 so it is not mistaken for a sum. If both
            // are zero, the total is left as is.
            if (Observed_MVC_FI.HasValue() && Observed_MVC_PDO.HasValue())
            {
                // For example, 3 FI and 5 PDO give a total of 8.
                Observed_MVC_Total = Observed_MVC_FI + Observed_MVC_PDO;
            }
            else if (Observed_MVC_FI.HasValue() || Observed_MVC_PDO.HasValue())
            {
                Observed_MVC_Total = -666;
            }
        }

        //observed
        public void Calc_Observed_SVC_Total()
        {
            // This follows the same rule as Calc_Observed_MVC_Total, applied to the SVC observed
            // counts.
            if (Observed_SVC_FI.HasValue() && Observed_SVC_PDO.HasValue())
            {
                Observed_SVC_Total = Observed_SVC_FI + Observed_SVC_PDO;
            }
            else if (Observed_SVC_FI.HasValue() || Observed_SVC_PDO.HasValue())
            {
                Observed_SVC_Total = -666;
            }
        }
        #endregion

        #region Calc
        /// <summary>
        /// Calc runs the steps in dependency order, and most steps write their result only when
        /// their inputs are present, so a step run too early silently keeps the result from the
        /// previous run. Nothing is cleared first.
        /// </summary>
        public override void Calc()
        {
            // CMF1i to CMF5i depend only on inputs and tables, so they come first. CMF6i has to
            // wait for pra and pre.
            Calc_CMF1i();
            Calc_CMF2i();
            Calc_CMF3i();
            Calc_CMF4i();
            Calc_CMF5i();
            //predict crashes
            //mvc totals k
            Calc_MVC_a_Total();
            Calc_MVC_b_Total();
            Calc_MVC_c_Total();
            Calc_MVC_k_Total();
            //mvc fi k
            Calc_MVC_a_FI();
            // The FI and PDO coefficients are loaded before any SPF step, so every Ini step below
            // has its inputs.
            Calc_MVC_b_FI();
            Calc_MVC_c_FI();
            Calc_MVC_k_FI();
            //mvc pdo k
            Calc_MVC_a_PDO();
            Calc_MVC_b_PDO();
            Calc_MVC_c_PDO();
            Calc_MVC_k_PDO();
            //svc totals k
            Calc_SVC_a_Total();
            Calc_SVC_b_Total();
            Calc_SVC_c_Total();
            Calc_SVC_k_Total();
            //svc fi k
            Calc_SVC_a_FI();
            // For 3ST and 4ST these become -666, but the unsignalized branch of
            // Calc_SVC_IniNbisv_FI never reads them.
            Calc_SVC_b_FI();
            Calc_SVC_c_FI();
            Calc_SVC_k_FI();
            //svc pdo k
            Calc_SVC_a_PDO();
            Calc_SVC_b_PDO();
            Calc_SVC_c_PDO();
            Calc_SVC_k_PDO();
            //mvc ini nbimv
            Calc_MVC_IniNbimv_Total();
            // The MVC FI and PDO SPFs both come before Calc_MVC_TotalCrashes_FI, which divides one
            // by their sum.
            Calc_MVC_IniNbimv_FI();
            Calc_MVC_IniNbimv_PDO();
            //svc ini nbimv
            Calc_SVC_IniNbisv_Total();
            // For types ending in T this multiplies SVC_IniNbisv_Total, so it must come after the
            // line above.
            Calc_SVC_IniNbisv_FI();
            // The signalized FI share two groups below needs this value.
            Calc_SVC_IniNbisv_PDO();
            //mvc total crashes
            Calc_MVC_TotalCrashes_Total();
            // The Total share must be set before the PDO step, which subtracts the FI share from
            // it.
            Calc_MVC_TotalCrashes_FI();
            Calc_MVC_TotalCrashes_PDO();
            //svc total crashes
            Calc_SVC_TotalCrashes_Total();
            Calc_SVC_TotalCrashes_FI();
            Calc_SVC_TotalCrashes_PDO();
            //mvc adj nbimv
            Calc_MVC_AdjNbimv_Total();
            // The adjusted counts scale the total SPFs by the shares just computed, and pra and
            // pre read them next.
            Calc_MVC_AdjNbimv_FI();
            Calc_MVC_AdjNbimv_PDO();
            //svc adj nbisv
            Calc_SVC_AdjNbisv_Total();
            Calc_SVC_AdjNbisv_FI();
            Calc_SVC_AdjNbisv_PDO();
            // pra and pre need the adjusted FI, PDO and single-vehicle counts, and CMF6i needs pra
            // and pre. These three steps must therefore follow the Adj steps and come before
            // CMFcomb.
            Calc_pra();
            Calc_pre();
            // CMF6i feeds CMFcomb, which is why CMFcomb is built here and not with CMF1i to CMF5i
            // at the top. Every Nbimv and Nbisv step below multiplies by CMFcomb.
            Calc_CMF6i();
            // CMFcomb must be final before the Nbimv and Nbisv steps below read it.
            Calc_CMFcomb();
            //mvc nbimv
            Calc_MVC_Nbimv_Total();
            // These three read CMFcomb, so they must come after Calc_CMFcomb.
            Calc_MVC_Nbimv_FI();
            Calc_MVC_Nbimv_PDO();
            //svc nbisv
            Calc_SVC_Nbisv_Total();
            // These read CMFcomb and Ci just as the MVC steps do.
            Calc_SVC_Nbisv_FI();
            Calc_SVC_Nbisv_PDO();

            //mvc crash types
            //re
            Calc_PropCollisionFI_RE();
            // The collision-type steps read the final FI and PDO counts, so they run after every
            // Nbimv and Nbisv step.
            Calc_NbimvFI_RE();
            Calc_PropCollisionPDO_RE();
            Calc_NbimvPDO_RE();
            Calc_NbimvTotal_RE();

            //ho
            Calc_PropCollisionFI_HO();
            Calc_NbimvFI_HO();
            Calc_PropCollisionPDO_HO();
            Calc_NbimvPDO_HO();
            Calc_NbimvTotal_HO();

            //a
            Calc_PropCollisionFI_A();
            Calc_NbimvFI_A();
            Calc_PropCollisionPDO_A();
            Calc_NbimvPDO_A();
            Calc_NbimvTotal_A();

            //ss
            Calc_PropCollisionFI_SS();
            Calc_NbimvFI_SS();
            Calc_PropCollisionPDO_SS();
            Calc_NbimvPDO_SS();
            Calc_NbimvTotal_SS();

            //omvc
            Calc_PropCollisionFI_OMVC();
            Calc_NbimvFI_OMVC();
            Calc_PropCollisionPDO_OMVC();
            Calc_NbimvPDO_OMVC();
            Calc_NbimvTotal_OMVC();

            //pv
            Calc_PropCollisionFI_PV();
            // The SVC collision types read SVC_Nbisv_FI and SVC_Nbisv_PDO, which are final by this
            // point.
            Calc_NbisvFI_PV();
            Calc_PropCollisionPDO_PV();
            Calc_NbisvPDO_PV();
            Calc_NbisvTotal_PV();

            //An
            Calc_PropCollisionFI_An();
            Calc_NbisvFI_An();
            Calc_PropCollisionPDO_An();
            Calc_NbisvPDO_An();
            Calc_NbisvTotal_An();

            //FO
            Calc_PropCollisionFI_FO();
            Calc_NbisvFI_FO();
            Calc_PropCollisionPDO_FO();
            Calc_NbisvPDO_FO();
            Calc_NbisvTotal_FO();

            //OO
            Calc_PropCollisionFI_OO();
            Calc_NbisvFI_OO();
            Calc_PropCollisionPDO_OO();
            Calc_NbisvPDO_OO();
            Calc_NbisvTotal_OO();

            //OSVC
            Calc_PropCollisionFI_OSVC();
            Calc_NbisvFI_OSVC();
            Calc_PropCollisionPDO_OSVC();
            Calc_NbisvPDO_OSVC();
            Calc_NbisvTotal_OSVC();

            //SVNC
            Calc_PropCollisionFI_SVNC();
            Calc_NbisvFI_SVNC();
            Calc_PropCollisionPDO_SVNC();
            Calc_NbisvPDO_SVNC();
            Calc_NbisvTotal_SVNC();

            //Nbi
            Calc_Nbi();

            // fpediTable only has unsignalized rows, and VPC_SPFTable only has signalized rows.
            // Each lookup is therefore run only for its own kind, because any other key would
            // fail.
            if (IntersectionType != null)
            {
                if (IntersectionType.ToString().EndsWith("T"))
                {
                    Calc_fpedi();
                }
            }
            // The signalized pedestrian model is built only for types ending in G. Calc_Npedi
            // below picks the branch to match.
            if (IntersectionType != null)
            {
                if (IntersectionType.ToString().EndsWith("G"))
                {
                    //calc VPC cmfs
                    Calc_CMF1p();
                    Calc_CMF2p();
                    Calc_CMF3p();
                    Calc_CMFcomb_VPC();

                    //calc VPC SPF
                    Calc_VPC_a_Total();
                    Calc_VPC_b_Total();
                    Calc_VPC_c_Total();
                    Calc_VPC_d_Total();
                    Calc_VPC_e_Total();
                    Calc_VPC_k_Total();
                    // VPC_Npedbase needs all five coefficients loaded just above it.
                    Calc_VPC_Npedbase();
                }
            }
            // This runs for every type. It needs Nbi for types ending in T, or VPC_Npedbase and
            // CMFcomb_VPC for types ending in G, and all of these are computed above.
            Calc_Npedi();

            //cyclist
            Calc_fbikei();
            // Nbikei needs both Nbi and fbikei, so it comes after them.
            Calc_Nbikei();

            //total MVC crash types
            Calc_MVC_Subtotal_FI();
            // The MVC subtotals need every MVC collision-type count.
            Calc_MVC_Subtotal_PDO();
            Calc_MVC_Subtotal_Total();

            //total SVC crash types
            Calc_SVC_Subtotal_FI();
            // The SVC FI and Total subtotals include Npedi and Nbikei, so they come after those
            // steps.
            Calc_SVC_Subtotal_PDO();
            Calc_SVC_Subtotal_Total();

            //total overall types
            Calc_Total_FI();
            // The totals need both subtotal groups first.
            Calc_Total_PDO();
            Calc_Total_Total();

            //observed
            Calc_Observed_MVC_Total();
            // The observed totals depend only on entered counts, so no predicted value depends on
            // where they run.
            Calc_Observed_SVC_Total();
        }
        #endregion

        #region GetPredictedCrashes
        /// <summary>
        /// This returns the overall totals. Npedi and Nbikei are part of the FI and Total items but
        /// not the PDO item.
        /// </summary>
        public override Tuple<double, double, double> GetPredictedCrashes()
        {
            return new Tuple<double, double, double>(Total_FI, Total_PDO, Total_Total);
        }

        /// <summary>
        /// These are the final MVC and SVC counts before the collision-type split, and Npedi and
        /// Nbikei are not included.
        /// </summary>
        public override Tuple<double, double, double> GetPredictedCrashes(CrashType crashType)
        {
            // The third item is -666 in each of these tuples, meaning there is no third component.
            if (crashType == CrashType.FI)
                return new Tuple<double, double, double>(MVC_Nbimv_FI, SVC_Nbisv_FI, -666);
            else if (crashType == CrashType.PDO)
                return new Tuple<double, double, double>(MVC_Nbimv_PDO, SVC_Nbisv_PDO, -666);
            else
                return new Tuple<double, double, double>(MVC_Nbimv_Total, SVC_Nbisv_Total, -666);
        }
        /// <summary>
        /// For the Total case this is MVC_Nbimv_Total + SVC_Nbisv_Total, the same sum Nbi holds
        /// after Calc. Npedi and Nbikei are left out, and GetNpedNbike reports them instead.
        /// </summary>
        public override double GetTotalPredictedCrashes(CrashType crashType)
        {
            if (crashType == CrashType.FI)
                return MVC_Nbimv_FI + SVC_Nbisv_FI;
            else if (crashType == CrashType.PDO)
                return MVC_Nbimv_PDO + SVC_Nbisv_PDO;
            else
                return MVC_Nbimv_Total + SVC_Nbisv_Total;
        }
        #endregion

        #region GetObservedCrashes
        /// <summary>
        /// The items are int sums widened to double. The third item adds the two stored totals
        /// rather than summing FI and PDO again, so it reflects the last Calc_Observed_ runs.
        /// </summary>
        public override Tuple<double, double, double> GetObservedCrashes()
        {
            // This adds the stored totals. Those totals can hold -666 when only one of FI or PDO
            // was entered.
            return new Tuple<double, double, double>(Observed_MVC_FI + Observed_SVC_FI, Observed_MVC_PDO + Observed_SVC_PDO, Observed_MVC_Total + Observed_SVC_Total);
        }
        /// <summary>
        /// These return the entered MVC and SVC counts separately. For the Total case they return
        /// the stored totals.
        /// </summary>
        public override Tuple<double, double, double> GetObservedCrashes(CrashType crashType)
        {
            if (crashType == CrashType.FI)
                return new Tuple<double, double, double>(Observed_MVC_FI, Observed_SVC_FI, -666);
            else if (crashType == CrashType.PDO)
                return new Tuple<double, double, double>(Observed_MVC_PDO, Observed_SVC_PDO, -666);
            else
                return new Tuple<double, double, double>(Observed_MVC_Total, Observed_SVC_Total, -666);
        }
        #endregion

        /// <summary>
        /// These are the k values the Calc_..._k steps copied in. For 3ST and 4ST the FI tuple's
        /// second item is -666, because the SVC FI table rows are null.
        /// </summary>
        public override Tuple<double, double, double> Get_k(CrashType kType)
        {
            if (kType == CrashType.FI)
            {
                return new Tuple<double, double, double>(MVC_k_FI, SVC_k_FI, -666);
            }
            else if (kType == CrashType.PDO)
                return new Tuple<double, double, double>(MVC_k_PDO, SVC_k_PDO, -666);
            else
                return new Tuple<double, double, double>(MVC_k_Total, SVC_k_Total, -666);
        }

        /// <summary>
        /// This returns the counts that GetTotalPredictedCrashes leaves out. Adding the two results
        /// gives Total_Total, up to the rounding of the collision-type parts.
        /// </summary>
        public override double GetNpedNbike()
        {
            return Npedi + Nbikei;
        }
    }

}
