using System.Collections.Generic;
using NLog;
using System.Linq;
using System.Xml.Serialization;

namespace MelvoVan.Core.CMFs
{
    /// <summary>
    /// CMF for superelevation variance
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public class CMF_Superelevation : CMFSiteBase
    {
        #region Private local variables
        private CMF_FacilityType? _FacilityType;
        private double _ESEV;
        private double _PSEV;

        /// <summary>
        /// Facility type defaults to rural two-lane, the only type Calc_CMF computes for, so a new
        /// instance can produce a CMF without a facility being chosen. The FI and PDO values start
        /// at -666 and are not assigned anywhere else in this class.
        /// </summary>
        public CMF_Superelevation()
        {
            this._StandardError_FI = -666;
            this._StandardError_PDO = -666;
            this._StandardError_Total = -666;
            this._CMF_FI = -666;
            this._CMF_PDO = -666;

            this._FacilityType = CMF_FacilityType.RuralTwoLaneRoadway;
        }

        #endregion

        #region Constructors

        public CMF_Superelevation(CMF_Superelevation other) : this()
        { }

        /// <summary>
        /// Inherits the base CMF properties from the parent, and then recalcs
        /// </summary>
        public override void InheritFromParent(CMFSiteBase site)
        {
            if (site == null)
                return;
            base.InheritFromParent(site);

            var cmf = site as CMF_Superelevation;

            // Fields are copied directly, bypassing the setters, so no range checks or change
            // events run before the Calc call at the end.
            _FacilityType = cmf.FacilityType;
            _ESEV = cmf.ESEV;
            _PSEV = cmf.PSEV;

            _Observed_FI = cmf.Observed_FI;
            _Observed_PDO = cmf.Observed_PDO;
            _Observed_Total = cmf.Observed_Total;

            Calc();
        }

        #endregion Constructors

        #region Public properties

        /// <summary>
        /// The facility type as an enum with RURAL or UBRBAN/SUBURBAN context
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true)]
        public CMF_FacilityType? FacilityType
        {
            get { return this._FacilityType; }
            set
            {
                // A null value is ignored, so the facility type cannot be cleared through this
                // setter.
                if (this._FacilityType != value && value.HasValue)
                {
                    this._FacilityType = value;
                    this.OnPropertyChanged("FacilityType", true);
                }
            }
        }

        [ProtoBuf.ProtoMember(2, IsRequired = true)]
        public double ESEV
        {
            get { return this._ESEV; }
            set
            {
                if (this._ESEV != value)
                {
                    // An out-of-range value is still stored, and its _Errors entry blocks Calc.
                    if (value.HasValue() && (value < 0 || value > 1))
                        this._Errors.Add("ESEV", "Please enter a numerical value between 0.000 and 1.000");
                    else
                        this._Errors.Remove("ESEV");

                    this._ESEV = value;
                    this.OnPropertyChanged("ESEV", true);
                }
            }
        }

        [ProtoBuf.ProtoMember(3, IsRequired = true)]
        public double PSEV
        {
            get { return this._PSEV; }
            set
            {
                if (this._PSEV != value)
                {
                    if (value.HasValue() && (value < 0 || value > 1))
                        this._Errors.Add("PSEV", "Please enter a numerical value between 0.000 and 1.000");
                    else
                        this._Errors.Remove("PSEV");

                    this._PSEV = value;
                    this.OnPropertyChanged("PSEV", true);
                }
            }
        }

        #endregion Public properties

        /// <summary>
        /// Compute the CMF  This is to be called from within the Calc() function only!
        /// </summary>
        protected void Calc_CMF()
        {
            // Any other facility type leaves CMF_Total at the -666 set by Calc.
            if (FacilityType == CMF_FacilityType.RuralTwoLaneRoadway)
            {
                if (ESEV.HasValue() && PSEV.HasValue())
                {
                    var esevCMF = -666.0;
                    // This is piecewise. Below 0.01 it is 1; it rises 6 per unit up to 1.06 at
                    // 0.02, then 3 per unit after that. The pieces meet at both breakpoints. ESEV
                    // 0.015 gives 1.03, and 0.03 gives 1.09.
                    if (ESEV < 0.01)
                        esevCMF = 1;
                    else if ((ESEV >= 0.01) && (ESEV <= 0.02))
                        esevCMF = 1 + 6 * (ESEV - 0.01);
                    else
                        esevCMF = 1.06 + 3 * (ESEV - 0.02);

                    var psevCMF = -666.0;
                    if (PSEV < 0.01)
                        psevCMF = 1;
                    else if ((PSEV >= 0.01) && (PSEV <= 0.02))
                        psevCMF = 1 + 6 * (PSEV - 0.01);
                    else
                        psevCMF = 1.06 + 3 * (PSEV - 0.02);

                    // The CMF is the ratio of proposed to existing. ESEV 0.03 and PSEV 0.005 give
                    // 1 / 1.09 ≈ 0.917.
                    this.CMF_Total = psevCMF / esevCMF;

                    this.StandardError_Total = -6666;
                }
            }
        }

        /// <summary>
        /// Called during calc to calculate the CMF statistics from this CMF for Total only.
        /// </summary>
        protected void Calc_TotalCrashes()
        {
            if ((CMF_Total.HasValue()) && (Observed_Total.HasValue()))
            {
                this.TotalCrashes = Observed_Total * CMF_Total;
            }
        }

        /// <summary>
        /// Given the data entered, this computes the FHWA CMF statistics for this site.  If there 
        /// are errors in the model, this does nothing.
        /// </summary>
        public override void Calc()
        {
            //If there are errors, do not allow a Calc() to happen
            if (_Errors.Count > 0)
                return;

            //Reset any unset vars
            if (!IsCustom)
            {
                this.CMF_Total = -666;
                this.StandardError_Total = -666;
            }
            // The result is reset on every run because Calc_TotalCrashes assigns only when its
            // inputs have values.
            this.TotalCrashes = -666;

            //Calculate all custom values, if needed
            if (!IsCustom)
            {
                Calc_CMF();
            }
            else //is custom, compute standard stuff only
            {
                base.Calc();
            }

            //Calculate the FHWA CMF stats that we didn't do before.  
            this.Calc_TotalCrashes();
        }
    }
}
