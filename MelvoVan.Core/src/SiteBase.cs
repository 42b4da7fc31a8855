using System;
using System.Reflection;
using System.Linq;
using System.Xml.Serialization;
using MelvoVan.Core.Ch12;
using ProtoBuf;

namespace MelvoVan.Core
{
    /// <summary>
    /// Abstract Site class. Base class for roadway sites in safety project.
    /// </summary>
    [XmlRoot("Site")]
    [Serializable, ProtoContract(UseProtoMembersOnly = true)]
    [XmlInclude(typeof(Ch10.Ch10Segment)), XmlInclude(typeof(Ch10.Ch10Intersection))]
    [XmlInclude(typeof(Ch11.Ch11Segment)), XmlInclude(typeof(Ch11.Ch11Intersection))]
    [XmlInclude(typeof(Ch12.Ch12Segment)), XmlInclude(typeof(Ch12.Ch12Intersection))]
    [XmlInclude(typeof(CMFs.CMFSite))]
    [ProtoInclude(20, typeof(Ch10.Ch10Intersection))]
    [ProtoInclude(21, typeof(Ch10.Ch10Segment))]
    [ProtoInclude(22, typeof(Ch11.Ch11Intersection))]
    [ProtoInclude(23, typeof(Ch11.Ch11Segment))]
    [ProtoInclude(24, typeof(Ch12.Ch12Intersection))]
    [ProtoInclude(25, typeof(Ch12.Ch12Segment))]
    [ProtoInclude(26, typeof(CMFs.CMFSite))]
    public abstract class SiteBase : CommonBase
    {
        #region Variables

        /// <summary>
        /// Persisted as protobuf member 4.
        /// </summary>
        private bool _OverrideLocals; //<-- Variable for inside our outside properties flag.
        protected int _AnalysisYear; //<-- Variable for Analysis Year.
        protected double _Nexpected_FI; //<-- Variable for expected FI crash predictions
        protected double _Nexpected_PDO; //<-- Variable for expected PDO crash predictions
        protected double _Nexpected_Total; //<-- Variable for expected Total crash predictions
        protected double _NexpectedPerYr_FI; //<-- Variable for expected FI crash predictions per year
        protected double _NexpectedPerYr_PDO; //<-- Variable for expected PDO crash predictions per year
        protected double _NexpectedPerYr_Total; //<-- Variable for expected Total crash predictions per year

        #endregion Variables

        #region Properties

        /// <summary>
        /// Public property for getting the Site Name.
        /// </summary>
        public abstract string SiteName { get; }

        /// <summary>
        /// Public property for getting and setting the Site ID.
        /// </summary>
        [ProtoMember(100, IsRequired = true)]
        [XmlIgnore]
        public override Guid ID
        {
            // XML writes it too, as the ID attribute that CommonBase declares, so additional years
            // keep their Parent link on load. The constructor's new Guid is replaced on load.
            get; set;
        }

        /// <summary>
        /// Public property for getting and setting a site's order (0 - based) or the same level in the safety project tree.
        /// </summary>
        [XmlAttribute]
        [ProtoMember(1, IsRequired = true)]
        public int Order { get; set; }

        /// <summary>
        /// Public property for getting and setting whether or not this site is a child (site within a corridor)
        /// </summary>
        [ProtoMember(2, IsRequired = true)]
        [XmlAttribute]
        public bool IsChild { get; set; }

        /// <summary>
        /// Public property for getting and setting the Id of the parent corridor site,
        /// or Guid.Empty if this site is not a child of any corridor (doesn't really have a parent).
        /// </summary>
        [XmlAttribute]
        [ProtoMember(3, IsRequired = true)]
        public Guid Parent { get; set; }

        /// <summary>
        /// Public property for getting and setting whether or not the site uses the same "inside or outside" of the network setting as the corridor.
        /// </summary>
        [ProtoMember(4, IsRequired = true)]
        public bool OverrideLocals
        {
            get
            {
                return _OverrideLocals;
            }
            set
            {
                if (_OverrideLocals != value)
                {
                    _OverrideLocals = value;
                    OnPropertyChanged("OverrideLocals", true);
                }
            }
        }

        /// <summary>
        /// Public property for getting and setting Analysis Year.
        /// </summary>
        [ProtoMember(5, IsRequired = true)]
        public int AnalysisYear
        {
            get
            {
                return _AnalysisYear;
            }
            set
            {
                if (_AnalysisYear != value)
                {
                    _AnalysisYear = value;
                    OnPropertyChanged("AnalysisYear");
                    // A change of analysis year marks the site dirty and renames a child year's
                    // tab; it does not recalculate, as no calculation reads the year.
                    OnPropertyChanged("SiteName", true, false);
                }
            }
        }

        /// <summary>
        /// Public property for getting and setting the expected FI crash predictions (noted as N with a subscripted "expected FI"), rounded to two decimals.
        /// </summary>
        [XmlIgnore]
        public double Nexpected_FI
        {
            // The getter rounds to two places but the setter compares against the raw value. A set
            // with the rounded value can therefore still count as a change.
            get { return _Nexpected_FI.Round(2); }
            set
            {
                if (_Nexpected_FI != value)
                {
                    _Nexpected_FI = value;
                    OnPropertyChanged("Nexpected_FI");
                }
            }
        }

        /// <summary>
        /// Public property for getting and setting the expected PDO crash predictions (noted as N with a subscripted "expected PDO"), rounded to two decimals.
        /// </summary>
        [XmlIgnore]
        public double Nexpected_PDO
        {
            get { return _Nexpected_PDO.Round(2); }
            set
            {
                if (_Nexpected_PDO != value)
                {
                    _Nexpected_PDO = value;
                    OnPropertyChanged("Nexpected_PDO");
                }
            }
        }

        /// <summary>
        /// Public property for getting and setting the expected Total crash predictions (noted as N with a subscripted "expected Total"), rounded to two decimals.
        /// </summary>
        [XmlIgnore]
        public double Nexpected_Total
        {
            get { return _Nexpected_Total.Round(2); }
            set
            {
                if (_Nexpected_Total != value)
                {
                    _Nexpected_Total = value;
                    OnPropertyChanged("Nexpected_Total");
                }
            }
        }

        /// <summary>
        /// Public property for getting and setting the expected FI crash predictions per year (noted as N with a subscripted "expected FI"), rounded to two decimals.
        /// </summary>
        [XmlIgnore]
        public double NexpectedPerYr_FI
        {
            get { return _NexpectedPerYr_FI.Round(2); }
            set
            {
                if (_NexpectedPerYr_FI != value)
                {
                    _NexpectedPerYr_FI = value;
                    OnPropertyChanged("NexpectedPerYr_FI");
                }
            }
        }

        /// <summary>
        /// Public property for getting and setting the expected PDO crash predictions per year (noted as N with a subscripted "expected PDO"), rounded to two decimals.
        /// </summary>
        [XmlIgnore]
        public double NexpectedPerYr_PDO
        {
            get { return _NexpectedPerYr_PDO.Round(2); }
            set
            {
                if (_NexpectedPerYr_PDO != value)
                {
                    _NexpectedPerYr_PDO = value;
                    OnPropertyChanged("NexpectedPerYr_PDO");
                }
            }
        }

        /// <summary>
        /// Public property for getting and setting the expected Total crash predictions per year (noted as N with a subscripted "expected Total"), rounded to two decimals.
        /// </summary>
        [XmlIgnore]
        public double NexpectedPerYr_Total
        {
            get { return _NexpectedPerYr_Total.Round(2); }
            set
            {
                if (_NexpectedPerYr_Total != value)
                {
                    _NexpectedPerYr_Total = value;
                    OnPropertyChanged("NexpectedPerYr_Total");
                }
            }
        }

        /// <summary>
        /// Public virtual method for getting a site's AADT. This method returns -666 unless overriden by a child segment class.
        /// </summary>
        /// <returns>Type long</returns>
        public virtual long GetAADT()
        {
            // -666 is the project-wide "no value" marker, and callers check for it instead of
            // null.
            return -666;
        }

        /// <summary>
        /// Public virtual method for getting a site's Major Stream AADT. This method returns -666 unless overriden by a child segment class.
        /// </summary>
        /// <returns>Type long</returns>
        public virtual long GetMajorAADT()
        {
            return -666;
        }

        /// <summary>
        /// Public virtual method for getting a site's Minor Stream AADT. This method returns -666 unless overriden by a child segment class.
        /// </summary>
        /// <returns>Type long</returns>
        public virtual long GetMinorAADT()
        {
            return -666;
        }

        /// <summary>
        /// Property for determining if the site has changed inputs.
        /// </summary>
        public bool IsDirty { get; set; }


        #endregion Properties

        #region Constructors

        /// <summary>
        /// Default constructor that initializes all numeric fields whose names start with an underscore to -666.
        /// </summary>
        public SiteBase()
            :base()
        {
            ID = Guid.NewGuid();

            // Reflection finds every private or protected underscore numeric field on the runtime
            // type and presets it to -666. This includes derived classes' fields and base fields
            // declared protected. Private fields of base classes are not returned for the derived
            // type.
            var fields = GetType()
                .GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(a => a.Name.StartsWith("_"))
                .Where(a => a.FieldType == typeof(double) || a.FieldType == typeof(int) || a.FieldType == typeof(long));

            foreach (var field in fields)
            {
                // ChangeType turns -666d into int or long for the integer fields. Fields with any
                // other numeric type keep their default value.
                field.SetValue(this, Convert.ChangeType(-666d, field.FieldType));
            }
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// The two-argument form always recalculates.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, bool isDirty)
        {
            OnPropertyChanged(propertyName, isDirty, true);
        }

        /// <summary>
        /// Order: listeners are told about the change, the dirty flag is set, Calc runs, and
        /// IsDirty is announced last. The IsDirty notification therefore goes out after
        /// recalculation.
        /// </summary>
        protected void OnPropertyChanged(string propertyName, bool isDirty, bool calc)
        {
            base.OnPropertyChanged(propertyName);
            IsDirty = isDirty;
            if (calc)
                Calc();
            OnPropertyChanged("IsDirty");
        }

        public virtual void Calc()
        {
        }

        public virtual void InheritFromParent(SiteBase parent)
        {
        }

        public virtual SiteBase Duplicate()
        {
 	        // Shallow copy. Reference-type members, including the ID, are shared with the original
 	        // until the caller replaces them.
 	        return (SiteBase)this.MemberwiseClone();
        }

        /// <summary>
        /// Public virtual method for retrieving a site's predicted crash prediction. This method is view-chapter specific and will return a Tuple of -666 values if not overridden.
        /// </summary>
        /// <returns>Type Tuple ( double, double, double ).</returns>
        public virtual Tuple<double, double, double> GetPredictedCrashes()
        {
            return new Tuple<double, double, double>(-666, -666, -666);
        }

        /// <summary>
        /// Public virtual method for retrieving a site's predicted crashes based on method input. This method is view-chapter specific and will return a Tuple of -666 values if not overridden.
        /// <param name="crashType">The "Crash Type" criteria to filter which crash type to get.</param>
        /// </summary>
        /// <returns>Type Tuple ( double, double, double ).</returns>
        public virtual Tuple<double, double, double> GetPredictedCrashes(CrashType crashType)
        {
            return new Tuple<double, double, double>(-666, -666, -666);
        }

        /// <summary>
        /// Public virtual method for retrieving a site's predicted crash prediction based on method input of Crash Type. Returns the matching tuple item of the "GetPredictedCrashes" method.
        /// </summary>
        /// <returns>Type double</returns>
        public virtual double GetTotalPredictedCrashes(CrashType crashType)
        {
            // The tuple is (FI, PDO, Total): FI maps to Item1, PDO to Item2 and Total to Item3.
            switch (crashType)
            {
                case CrashType.FI:
                    return GetPredictedCrashes().Item1;
                case CrashType.PDO:
                    return GetPredictedCrashes().Item2;
                default:
                    return GetPredictedCrashes().Item3;
            }
        }

        public virtual double GetNpedNbike()
        {
            return -666;
        }

        /// <summary>
        /// Public virtual method for retrieving a site's observed crashes. This method is view-chapter specific and will return a Tuple of -666 values if not overridden.
        /// </summary>
        /// <returns>Type Tuple ( double, double, double ).</returns>
        public virtual Tuple<double, double, double> GetObservedCrashes()
        {
            return new Tuple<double, double, double>(-666, -666, -666);
        }

        /// <summary>
        /// Public virtual method for retrieving a site's observed crashes based on method input. This method is view-chapter specific and will return a Tuple of -666 values if not overridden.
        /// <param name="crashType">The "Crash Type" criteria to filter which crash type to get.</param>
        /// </summary>
        /// <returns>Type Tuple ( double, double, double ).</returns>
        public virtual Tuple<double, double, double> GetObservedCrashes(CrashType crashType)
        {
            return new Tuple<double, double, double>(-666, -666, -666);
        }

        /// <summary>
        /// Public method for getting a site's N-expected values.
        /// </summary>
        /// <returns>Type Tuple ( double, double, double ).</returns>
        public Tuple<double, double, double> GetExpectedCrashes()
        {
            // Returns the rounded values in FI, PDO, Total order, as GetPredictedCrashes does.
            return new Tuple<double, double, double>(Nexpected_FI, Nexpected_PDO, Nexpected_Total);
        }

        /// <summary>
        /// Public method for retrieving the dispersion value. This defaults to "-666."
        /// </summary>
        /// <returns>Type double</returns>
        public virtual double Get_k()
        {
            return -666;
        }

        /// <summary>
        /// Public method for retrieving the dispersion value - based on input of the "Crash Type" criteria for which crash type to get. This defaults to "-666."
        /// </summary>
        /// <returns>Type double</returns>
        public virtual Tuple<double, double, double> Get_k(CrashType crashType)
        {
            return new Tuple<double, double, double>(-666, -666, -666);
        }

        #endregion Public Methods
    }
}
