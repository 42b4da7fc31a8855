/*
 * Holds one crash modification factor for a site: observed FI, PDO and total crash counts, factors
 * and standard errors for FI, SP, PDO and total, plus bounds and expected crash counts derived
 * from them. Setting an observed count reruns Calc. On a custom factor, setting any factor,
 * standard error or name also reruns Calc. Calc widens each factor by two standard errors and
 * multiplies the total factor and its bounds by the observed total. The constructor sets every
 * numeric backing field to -666 rather than zero, and Calc fills a result only when HasValue()
 * returns true for each of its inputs. The class attributes register eleven subclasses with
 * protobuf-net and XmlSerializer, so a reference typed as this base class round-trips as its real
 * type.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ProtoBuf;

namespace MelvoVan.Core.CMFs
{
    /// <summary>
    /// ProtoInclude tags 50–60 share one field-number space with the ProtoMember numbers 1–12
    /// below, so a new member or subclass needs an unused number, and renumbering breaks reading
    /// data already stored. With UseProtoMembersOnly, only properties marked ProtoMember go into
    /// the protobuf payload, so the bounds and crash counts are rebuilt by Calc rather than stored.
    /// </summary>
    [ProtoContract(UseProtoMembersOnly = true)]
    [ProtoInclude(50, typeof(CMF_CenterlineRumbleStrips))]
    [ProtoInclude(51, typeof(CMF_HorizontalCurve))]
    [ProtoInclude(52, typeof(CMF_IntersectionSkew))]
    [ProtoInclude(53, typeof(CMF_LaneWidth))]
    [ProtoInclude(54, typeof(CMF_Lighting))]
    [ProtoInclude(55, typeof(CMF_PavedShoulder))]
    [ProtoInclude(56, typeof(CMF_RoadsideHazardRating))]
    [ProtoInclude(57, typeof(CMF_ShoulderRumbleStrips))]
    [ProtoInclude(58, typeof(CMF_StopToSignal))]
    [ProtoInclude(59, typeof(CMF_Superelevation))]
    [ProtoInclude(60, typeof(CMF_VerticalGrade))]
    [XmlInclude(typeof(CMF_CenterlineRumbleStrips)), XmlInclude(typeof(CMF_HorizontalCurve)), XmlInclude(typeof(CMF_IntersectionSkew)), XmlInclude(typeof(CMF_LaneWidth))]
    [XmlInclude(typeof(CMF_Lighting)), XmlInclude(typeof(CMF_PavedShoulder)), XmlInclude(typeof(CMF_RoadsideHazardRating)), XmlInclude(typeof(CMF_ShoulderRumbleStrips))]
    [XmlInclude(typeof(CMF_StopToSignal)), XmlInclude(typeof(CMF_Superelevation)), XmlInclude(typeof(CMF_VerticalGrade))]
    public class CMFSiteBase : CommonBase
    {
        /// <summary>
        /// Inputs per crash type, exposed through the ProtoMember properties in the Props region;
        /// the constructor sets each of them to -666.
        /// </summary>
        protected double _Observed_FI;
        protected double _Observed_PDO;
        protected double _Observed_Total;
        protected double _CMF_FI;
        protected double _CMF_PDO;
        protected double _CMF_SP;
        protected double _CMF_Total;
        protected double _StandardError_FI;
        protected double _StandardError_PDO;
        protected double _StandardError_SP;
        protected double _StandardError_Total;
        protected string _CMF_Name;

        /// <summary>
        /// Factor bounds, written only by the Calc_*LBUB methods as the factor plus or minus two
        /// standard errors.
        /// </summary>
        protected double _CMFLB;
        protected double _CMFUB;
        protected double _CMF_FILB;
        protected double _CMF_FIUB;
        protected double _CMF_SPLB;
        protected double _CMF_SPUB;
        protected double _CMF_PDOLB;
        protected double _CMF_PDOUB;

        /// <summary>
        /// Expected total crashes and their bounds; the base Calc is the only code here that
        /// assigns them, and only for a custom factor.
        /// </summary>
        protected double _TotalCrashesLB;
        protected double _TotalCrashesUB;
        protected double _TotalCrashes;

        protected double _FICrashesLB;
        protected double _FICrashesUB;
        protected double _FICrashes;
        protected double _SPCrashesLB;
        protected double _SPCrashesUB;
        protected double _SPCrashes;
        protected double _PDOCrashesLB;
        protected double _PDOCrashesUB;
        protected double _PDOCrashes;
        
        public CMFSiteBase()
        {
            ID = Guid.NewGuid();
            // Reflection on the runtime type also picks up underscore-named numeric fields of a
            // subclass, as well as the protected ones declared here. For example, an int field
            // would become -666 through Convert.ChangeType. The fields are written directly, so no
            // PropertyChanged event fires and Calc does not run during construction.
            System.Collections.Generic.IEnumerable<FieldInfo> numericFields = (GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)).Where(f => f.Name.StartsWith("_") && (f.FieldType == typeof(double) || f.FieldType == typeof(int) || f.FieldType == typeof(long)));
            foreach (var item in numericFields)
            {
                item.SetValue(this, Convert.ChangeType(-666d, item.FieldType));
            }
            // The type filter above skips bool fields, so the visibility flags are set here
            // instead.
            _IsCMFFIVisible = false;
            _IsCMFSPVisible = false;
            _IsCMFPDOVisible = false;
        }

        public CMFSiteBase Duplicate()
        {
            // MemberwiseClone copies references, so the clone shares the original's
            // PropertyChanged and NameChanged subscribers and its _Errors dictionary.
            CMFSiteBase dup = (CMFSiteBase)this.MemberwiseClone();
            // A fresh ID lets the copy be told apart from its source in any lookup keyed by ID.
            dup.ID = Guid.NewGuid();
            return dup;
        }

        bool _IsCMFFIVisible;
        bool _IsCMFSPVisible;
        bool _IsCMFPDOVisible;

        /// <summary>
        /// Gates recalculation: Calc does nothing in this class, and the factor and standard-error
        /// setters skip Calc, unless this is true.
        /// </summary>
        public bool IsCustom { get; set; }
        public virtual bool IsCMFFIVisible
        {
            get
            {
                return _IsCMFFIVisible;
            }
            set
            {
                _IsCMFFIVisible = value;
            }
        }
        public virtual bool IsCMFSPVisible
        {
            get
            {
                return _IsCMFSPVisible;
            }
            set
            {
                _IsCMFSPVisible = value;
            }
        }
        public virtual bool IsCMFPDOVisible
        {
            get
            {
                return _IsCMFPDOVisible;
            }
            set
            {
                _IsCMFPDOVisible = value;
            }
        }
        protected void OnPropertyChanged(string propertyName, bool isDirty)
        {
            OnPropertyChanged(propertyName, isDirty, true);
        }
        /// <summary>
        /// Listeners get the named property first, then any recalculated values, and finally
        /// "IsDirty". This order means a dirty-state handler sees results that are already updated.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, bool isDirty, bool calc)
        {
            base.OnPropertyChanged(propertyName);
            if (calc)
            {
                Calc();
            }
            OnPropertyChanged("IsDirty");
        }
        
        /// <summary>
        /// A factor takes its override state, factors, standard errors and name from the parent's
        /// factor. Derived classes run this first, then copy their own inputs.
        /// </summary>
        public virtual void InheritFromParent(CMFSiteBase parent)
        {
            if (parent != null)
            {
                // IsCustom is copied before the factors so that, when the parent is custom, each
                // setter below can recalculate as its value changes. The final Calc covers values
                // that matched the parent's, for which no setter fired.
                IsCustom = parent.IsCustom;
                CMF_FI = parent.CMF_FI;
                CMF_PDO = parent.CMF_PDO;
                CMF_SP = parent.CMF_SP;
                CMF_Total = parent.CMF_Total;
                StandardError_FI = parent.StandardError_FI;
                StandardError_PDO = parent.StandardError_PDO;
                StandardError_SP = parent.StandardError_SP;
                StandardError_Total = parent.StandardError_Total;
                CMF_Name = parent.CMF_Name;
                Calc();
            }
        }
        public virtual void Calc()
        {
            if (IsCustom)
            {
                // Factor bounds are computed before crash bounds because the crash bounds read
                // CMFLB and CMFUB.
                Calc_CMF_FILBUB();
                Calc_CMF_SPLBUB();
                Calc_CMF_PDOLBUB();
                Calc_CMFLBUB();
                // When bounds exist, the crash bounds are set as well as the point estimate.
                if (CMFLB.HasValue() && CMFUB.HasValue() && Observed_Total.HasValue())
                {
                    TotalCrashesLB = Observed_Total * CMFLB;
                    TotalCrashesUB = Observed_Total * CMFUB;
                }
                if (CMF_Total.HasValue() && Observed_Total.HasValue())
                {
                    // Example: CMF_Total 0.8 with StandardError_Total 0.1 gives CMFLB 0.6 and
                    // CMFUB 1.0. With Observed_Total 50, that yields TotalCrashesLB 30,
                    // TotalCrashesUB 50 and TotalCrashes 40.
                    TotalCrashes = Observed_Total * CMF_Total;
                }
            }
        }
        /// <summary>
        /// Example: CMF_Total 1.2 with StandardError_Total 0.15 gives bounds 0.9 and 1.5. If either
        /// input fails HasValue(), the bounds keep their previous values, which is -666 on a new
        /// instance.
        /// </summary>
        protected virtual void Calc_CMFLBUB()
        {
            if (CMF_Total.HasValue() && StandardError_Total.HasValue())
            {
                CMFLB = CMF_Total - 2.0 * StandardError_Total;
                CMFUB = CMF_Total + 2.0 * StandardError_Total;
            }
        }
        protected virtual void Calc_CMF_FILBUB()
        {
            if (CMF_FI.HasValue() && StandardError_FI.HasValue())
            {
                CMF_FILB = CMF_FI - 2.0 * StandardError_FI;
                CMF_FIUB = CMF_FI + 2.0 * StandardError_FI;
            }
        }
        protected virtual void Calc_CMF_SPLBUB()
        {
            if (CMF_SP.HasValue() && StandardError_SP.HasValue())
            {
                CMF_SPLB = CMF_SP - 2.0 * StandardError_SP;
                CMF_SPUB = CMF_SP + 2.0 * StandardError_SP;
            }
        }
        protected virtual void Calc_CMF_PDOLBUB()
        {
            if (CMF_PDO.HasValue() && StandardError_PDO.HasValue())
            {
                CMF_PDOLB = CMF_PDO - 2.0 * StandardError_PDO;
                CMF_PDOUB = CMF_PDO + 2.0 * StandardError_PDO;
            }
        }
        /// <summary>
        /// Hook called by each Observed_* setter after the new value is stored and before its
        /// notification, so an override can adjust related values first; it does nothing here.
        /// </summary>
        protected virtual void UpdatePropFIAndPDO()
        {
        }
        #region Props
        /// <summary>
        /// The equality guard stops repeated notifications and recalculation when the same value is
        /// set again. Unlike the factor setters, the observed-count setters call Calc whatever
        /// IsCustom is, and leave the custom check to Calc.
        /// </summary>
        [ProtoMember(1, IsRequired = true)]
        public double Observed_FI
        {
            get { return _Observed_FI; }
            set
            {
                if (_Observed_FI != value)
                {
                    _Observed_FI = value;
                    UpdatePropFIAndPDO();
                    OnPropertyChanged("Observed_FI");
                    Calc();
                }
            }
        }
        [ProtoMember(2, IsRequired = true)]
        public double Observed_PDO
        {
            get { return _Observed_PDO; }
            set
            {
                if (_Observed_PDO != value)
                {
                    _Observed_PDO = value;
                    UpdatePropFIAndPDO();
                    OnPropertyChanged("Observed_PDO");
                    Calc();
                }
            }
        }
        [ProtoMember(3, IsRequired = true)]
        public double Observed_Total
        {
            get { return _Observed_Total; }
            set
            {
                if (_Observed_Total != value)
                {
                    _Observed_Total = value;
                    UpdatePropFIAndPDO();
                    OnPropertyChanged("Observed_Total");
                    Calc();
                }
            }
        }
        /// <summary>
        /// Recalculation runs only for custom factors. CMF_PDO, CMF_SP, CMF_Total, the four
        /// StandardError properties and CMF_Name follow the same pattern. IsRequired makes
        /// protobuf-net write the value even when it is the type's default.
        /// </summary>
        [ProtoMember(4, IsRequired = true)]
        public double CMF_FI
        {
            get { return _CMF_FI; }
            set
            {
                if (_CMF_FI != value)
                {
                    _CMF_FI = value;
                    OnPropertyChanged("CMF_FI");
                    if (IsCustom)
                    {
                        Calc();
                    }
                }
            }
        }
        [ProtoMember(5, IsRequired = true)]
        public double CMF_PDO
        {
            get { return _CMF_PDO; }
            set
            {
                if (_CMF_PDO != value)
                {
                    _CMF_PDO = value;
                    OnPropertyChanged("CMF_PDO");
                    if (IsCustom)
                    {
                        Calc();
                    }
                }
            }
        }
        [ProtoMember(6, IsRequired = true)]
        public double CMF_SP
        {
            get { return _CMF_SP; }
            set
            {
                if (_CMF_SP != value)
                {
                    _CMF_SP = value;
                    OnPropertyChanged("CMF_SP");
                    if (IsCustom)
                    {
                        Calc();
                    }
                }
            }
        }
        [ProtoMember(7, IsRequired = true)]
        public double CMF_Total
        {
            get { return _CMF_Total; }
            set
            {
                if (_CMF_Total != value)
                {
                    _CMF_Total = value;
                    OnPropertyChanged("CMF_Total");
                    if (IsCustom)
                    {
                        Calc();
                    }
                }
            }
        }
            
        [ProtoMember(8, IsRequired = true)]
        public double StandardError_FI
        {
            get { return _StandardError_FI; }
            set
            {
                if (_StandardError_FI != value)
                {
                    _StandardError_FI = value;
                    OnPropertyChanged("StandardError_FI");
                    if (IsCustom)
                    {
                        Calc();
                    }
                }
            }
        }
        [ProtoMember(9, IsRequired = true)]
        public double StandardError_PDO
        {
            get { return _StandardError_PDO; }
            set
            {
                if (_StandardError_PDO != value)
                {
                    _StandardError_PDO = value;
                    OnPropertyChanged("StandardError_PDO");
                    if (IsCustom)
                    {
                        Calc();
                    }
                }
            }
        }
        [ProtoMember(10, IsRequired = true)]
        public double StandardError_SP
        {
            get { return _StandardError_SP; }
            set
            {
                if (_StandardError_SP != value)
                {
                    _StandardError_SP = value;
                    OnPropertyChanged("StandardError_SP");
                    if (IsCustom)
                    {
                        Calc();
                    }
                }
            }
        }
        [ProtoMember(11, IsRequired = true)]
        public double StandardError_Total
        {
            get { return _StandardError_Total; }
            set
            {
                if (_StandardError_Total != value)
                {
                    _StandardError_Total = value;
                    OnPropertyChanged("StandardError_Total");
                    if (IsCustom)
                    {
                        Calc();
                    }
                }
            }
        }
        /// <summary>
        /// Changing the name also triggers Calc on a custom factor, although the base Calc does not
        /// read the name.
        /// </summary>
        [ProtoMember(12, IsRequired = true)]
        public string CMF_Name
        {
            get { return _CMF_Name; }
            set
            {
                if (_CMF_Name != value)
                {
                    _CMF_Name = value;
                    OnPropertyChanged("CMF_Name");
                    if (IsCustom)
                    {
                        Calc();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Output properties set by Calc. Their setters only notify and never call Calc, so
        /// assigning them from inside Calc cannot start another calculation.
        /// </summary>
        public double CMFLB
        {
            get { return _CMFLB; }
            set
            {
                if (_CMFLB != value)
                {
                    _CMFLB = value;
                    OnPropertyChanged("CMFLB");
                }
            }
        }
        public double CMFUB
        {
            get { return _CMFUB; }
            set
            {
                if (_CMFUB != value)
                {
                    _CMFUB = value;
                    OnPropertyChanged("CMFUB");
                }
            }
        }
        public double CMF_FILB
        {
            get { return _CMF_FILB; }
            set
            {
                if (_CMF_FILB != value)
                {
                    _CMF_FILB = value;
                    OnPropertyChanged("CMF_FILB");
                }
            }
        }
        public double CMF_FIUB
        {
            get { return _CMF_FIUB; }
            set
            {
                if (_CMF_FIUB != value)
                {
                    _CMF_FIUB = value;
                    OnPropertyChanged("CMF_FIUB");
                }
            }
        }
        public double CMF_SPLB
        {
            get { return _CMF_SPLB; }
            set
            {
                if (_CMF_SPLB != value)
                {
                    _CMF_SPLB = value;
                    OnPropertyChanged("CMF_SPLB");
                }
            }
        }
        public double CMF_SPUB
        {
            get { return _CMF_SPUB; }
            set
            {
                if (_CMF_SPUB != value)
                {
                    _CMF_SPUB = value;
                    OnPropertyChanged("CMF_SPUB");
                }
            }
        }
        public double CMF_PDOLB
        {
            get { return _CMF_PDOLB; }
            set
            {
                if (_CMF_PDOLB != value)
                {
                    _CMF_PDOLB = value;
                    OnPropertyChanged("CMF_PDOLB");
                }
            }
        }
        public double CMF_PDOUB
        {
            get { return _CMF_PDOUB; }
            set
            {
                if (_CMF_PDOUB != value)
                {
                    _CMF_PDOUB = value;
                    OnPropertyChanged("CMF_PDOUB");
                }
            }
        }
        public double TotalCrashesLB
        {
            get { return _TotalCrashesLB; }
            set
            {
                if (_TotalCrashesLB != value)
                {
                    _TotalCrashesLB = value;
                    OnPropertyChanged("TotalCrashesLB");
                }
            }
        }
        public double TotalCrashesUB
        {
            get { return _TotalCrashesUB; }
            set
            {
                if (_TotalCrashesUB != value)
                {
                    _TotalCrashesUB = value;
                    OnPropertyChanged("TotalCrashesUB");
                }
            }
        }
        public double TotalCrashes
        {
            get { return _TotalCrashes; }
            set
            {
                if (_TotalCrashes != value)
                {
                    _TotalCrashes = value;
                    OnPropertyChanged("TotalCrashes");
                }
            }
        }
        /// <summary>
        /// The FI, SP and PDO crash counts and bounds have setters, but nothing in this class
        /// assigns them.
        /// </summary>
        public double FICrashesLB
        {
            get { return _FICrashesLB; }
            set
            {
                if (_FICrashesLB != value)
                {
                    _FICrashesLB = value;
                    OnPropertyChanged("FICrashesLB");
                }
            }
        }
        public double FICrashesUB
        {
            get { return _FICrashesUB; }
            set
            {
                if (_FICrashesUB != value)
                {
                    _FICrashesUB = value;
                    OnPropertyChanged("FICrashesUB");
                }
            }
        }
        public double FICrashes
        {
            get { return _FICrashes; }
            set
            {
                if (_FICrashes != value)
                {
                    _FICrashes = value;
                    OnPropertyChanged("FICrashes");
                }
            }
        }
        public double SPCrashesLB
        {
            get { return _SPCrashesLB; }
            set
            {
                if (_SPCrashesLB != value)
                {
                    _SPCrashesLB = value;
                    OnPropertyChanged("SPCrashesLB");
                }
            }
        }
        public double SPCrashesUB
        {
            get { return _SPCrashesUB; }
            set
            {
                if (_SPCrashesUB != value)
                {
                    _SPCrashesUB = value;
                    OnPropertyChanged("SPCrashesUB");
                }
            }
        }
        public double SPCrashes
        {
            get { return _SPCrashes; }
            set
            {
                if (_SPCrashes != value)
                {
                    _SPCrashes = value;
                    OnPropertyChanged("SPCrashes");
                }
            }
        }
        public double PDOCrashesLB
        {
            get { return _PDOCrashesLB; }
            set
            {
                if (_PDOCrashesLB != value)
                {
                    _PDOCrashesLB = value;
                    OnPropertyChanged("PDOCrashesLB");
                }
            }
        }
        public double PDOCrashesUB
        {
            get { return _PDOCrashesUB; }
            set
            {
                if (_PDOCrashesUB != value)
                {
                    _PDOCrashesUB = value;
                    OnPropertyChanged("PDOCrashesUB");
                }
            }
        }
        public double PDOCrashes
        {
            get { return _PDOCrashes; }
            set
            {
                if (_PDOCrashes != value)
                {
                    _PDOCrashes = value;
                    OnPropertyChanged("PDOCrashes");
                }
            }
        }
    }
}
