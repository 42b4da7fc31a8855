/*
 * Computes CMF_Total for a rural two-lane roadway as the ratio of one curve expression evaluated
 * on the P-prefixed inputs (PR, PLc, PS) over the same expression on the E-prefixed inputs (ER,
 * ELc, ES). It then scales the observed total crashes by that ratio. Property setters store the
 * inputs and record out-of-range doubles in the shared _Errors collection, which Calc checks
 * before touching any output. Calc resets the outputs to -666, derives the ratio unless the site
 * is custom, and then computes TotalCrashes. InheritFromParent copies a parent site's inputs and
 * reruns Calc, so the results match the copied values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using ProtoBuf;

namespace MelvoVan.Core.CMFs
{
    /// <summary>
    /// fhwa.dot.gov/publications/research/safety/06158/041.cfm
    /// </summary>
    [ProtoContract]
    public class CMF_HorizontalCurve:CMFSiteBase
    {
        #region Private Fields

        private double _ELc;
        private double _ER;
        private CMF_FacilityType? _FacilityType;
        private double _PLc;
        private double _PR;
        private bool _ES;
        private bool _PS;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Starts the standard-error and CMF fields at -666, the same placeholder Calc assigns to
        /// results it has not computed. It also selects RuralTwoLaneRoadway, the only facility type
        /// Calc_CMF handles.
        /// </summary>
        public CMF_HorizontalCurve()
        {
            // Set the error terms to an arbitrary double number.
            _StandardError_FI = -666;
            _StandardError_PDO = -666;
            _StandardError_Total = -666;
            // Reset the CMF terms to negative.
            _CMF_FI = -666;
            _CMF_PDO = -666;
            // Initialize the default value for non-nullable and drop-down terms
            _FacilityType = CMF_FacilityType.RuralTwoLaneRoadway;
        }

        public CMF_HorizontalCurve(CMF_HorizontalCurve other)
            : this()
        {
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Copies the facility type, both input sets and the observed counts straight into the
        /// backing fields, so the setters' range checks and change notifications do not run for
        /// them. Calc then recomputes every output from the copied values.
        /// </summary>
        public override void InheritFromParent(CMFSiteBase site)
        {
            if(site != null) {
                base.InheritFromParent(site);
                CMF_HorizontalCurve source = site as CMF_HorizontalCurve;
                this._FacilityType = source.FacilityType;
                this._ER = source.ER;
                this._ELc = source.ELc;
                this._ES = source.ES;
                this._PR = source.PR;
                this._PLc = source.PLc;
                this._PS = source.PS;
                this._Observed_FI = source.Observed_FI;
                this._Observed_PDO = source.Observed_PDO;
                this._Observed_Total = source.Observed_Total;
                Calc();
            }
        }

        #endregion Public Methods

        #region Properties

        #region Category 2 - nullable

        [ProtoMember(1, IsRequired = true)]
        public CMF_FacilityType? FacilityType {
            get { return _FacilityType; }
            // A null assignment is ignored, so this setter never turns the facility type back to
            // null, and only a real change raises the notification.
            set {
                if(_FacilityType != value) {
                    if(value != null) {
                        _FacilityType = (CMF_FacilityType)value;
                        OnPropertyChanged("FacilityType", true);
                    }
                }
            }
        }

        #endregion Category 2 - nullable

        #region Category 3 - double

        [ProtoMember(2, IsRequired = true)]
        public double ER {
            get { return _ER; }
            set {
                if(_ER != value) {
                    // The bounds are inclusive, so 0 and 9999 pass. An out-of-range value is still
                    // stored, but its _Errors entry makes Calc return early until a valid value
                    // removes the entry.
                    if(value.HasValue() && (value < 0 || value > 9999)) {
                        this._Errors.Add("ER", "Please enter a numerical value between 0.0 and 9999.0");
                    }
                    else {
                        this._Errors.Remove("ER");
                    }
                    _ER = value;
                    OnPropertyChanged("ER", true);
                }
            }
        }

        [ProtoMember(3, IsRequired = true)]
        public double PR {
            get { return _PR; }
            set {
                if(_PR != value) {
                    // Same inclusive 0 to 9999 check as ER, keyed "PR" in _Errors.
                    if(value.HasValue() && (value < 0 || value > 9999)) {
                        this._Errors.Add("PR", "Please enter a numerical value between 0.0 and 9999.0");
                    }
                    else {
                        this._Errors.Remove("PR");
                    }
                    _PR = value;
                    OnPropertyChanged("PR", true);
                }
            }
        }

        [ProtoMember(4, IsRequired = true)]
        public double ELc {
            get { return _ELc; }
            set {
                if(_ELc != value) {
                    // Same inclusive 0 to 9999 check as ER, keyed "ELc" in _Errors.
                    if(value.HasValue() && (value < 0 || value > 9999)) {
                        this._Errors.Add("ELc", "Please enter a numerical value between 0.0 and 9999.0");
                    }
                    else {
                        this._Errors.Remove("ELc");
                    }
                    _ELc = value;
                    OnPropertyChanged("ELc", true);
                }
            }
        }

        [ProtoMember(5, IsRequired = true)]
        public double PLc {
            get { return _PLc; }
            set {
                if(_PLc != value) {
                    // Same inclusive 0 to 9999 check as ER, keyed "PLc" in _Errors.
                    if(value.HasValue() && (value < 0 || value > 9999)) {
                        this._Errors.Add("PLc", "Please enter a numerical value between 0.0 and 9999.0");
                    }
                    else {
                        this._Errors.Remove("PLc");
                    }
                    _PLc = value;
                    OnPropertyChanged("PLc", true);
                }
            }
        }

        [ProtoMember(6, IsRequired = true)]
        public bool ES {
            get { return _ES; }
            set {
                // Calc_CMF uses this flag as 1 or 0, and when it is set the numerator of the
                // E-side expression drops by 0.012.
                if (_ES != value) {
                    _ES = value;
                    OnPropertyChanged("ES", true);
                }
            }
        }

        [ProtoMember(7, IsRequired = true)]
        public bool PS {
            get { return _PS; }
            set {
                if (_PS != value) {
                    _PS = value;
                    OnPropertyChanged("PS", true);
                }
            }
        }

        #endregion Category 3 - double
        #endregion Properties

        #region Protected Methods

        protected void Calc_CMF()
        {
            if(FacilityType != null && (CMF_FacilityType)FacilityType == CMF_FacilityType.RuralTwoLaneRoadway) {
                // Every input must be strictly positive even though the setters accept 0, because
                // ELc and PLc appear in the denominators and ER and PR are divisors. If any input
                // fails, CMF_Total keeps the -666 that Calc assigned.
                if(ER.HasValue() && ELc.HasValue() && PR.HasValue() && PLc.HasValue()
                    && ER > 0 && ELc > 0 && PR > 0 && PLc > 0) {
                    //D.1.1.15.2.2
                    Double CRFA = ((1.55 * ELc) + (80.2 / ER) - (0.012 * (ES ? 1 : 0))) / (1.55 * ELc);
                    Double CRFR = ((1.55 * PLc) + (80.2 / PR) - (0.012 * (PS ? 1 : 0))) / (1.55 * PLc);

                    // Example: ER=1000, ELc=0.5, ES false gives CRFA=(0.775+0.0802)/0.775≈1.1035.
                    // PR=2000, PLc=0.5, PS false gives CRFR=(0.775+0.0401)/0.775≈1.0517. CMF_Total
                    // is therefore about 0.953.
                    CMF_Total = CRFR / CRFA;
                    StandardError_Total = -6666;
                }
            }
        }

        protected void Calc_TotalCrashes()
        {
            // If either operand fails its HasValue check, TotalCrashes stays at the -666 that Calc
            // set just before this call.
            if(CMF_Total.HasValue() == true && Observed_Total.HasValue() == true) {
                TotalCrashes = Observed_Total * CMF_Total;
            }
        }

        #endregion Protected Methods

        #region Inherited from CMFSiteBase

        /// <summary>
        /// A recorded validation error aborts the method before any output changes, so earlier
        /// results remain. For non-custom sites, CMF_Total and StandardError_Total are reset and
        /// then rebuilt by Calc_CMF, while custom sites defer to base.Calc instead. TotalCrashes is
        /// reset before Calc_TotalCrashes runs, so a failed guard leaves -666 rather than a stale
        /// product.
        /// </summary>
        public override void Calc()
        {
            // Double-check for errors
            if(_Errors.Count > 0) return;

            // Initialize the CMFs to prevent non-positive negative numbers.
            if(IsCustom == false) {
                this.CMF_Total = -666;
                this.StandardError_Total = -666;
            }
            else {
                base.Calc();
            }

            // Initialize the results to prevent non-positive negative numbers.
            this.TotalCrashes = -666;

            // Calculate the CMF values
            if(IsCustom == false) Calc_CMF();
            Calc_TotalCrashes();
        }

        #endregion Inherited from CMFSiteBase
    }
}
