/*
 * Computes CMF_Total for a rural two-lane roadway from two integer ratings, ERHR and PRHR, through
 * an exponential model. It then scales the observed total crashes by the result. The setters store
 * non-null ratings and raise change notifications, and RHRList supplies the rating choices 1
 * through 7. Calc resets CMF_Total and TotalCrashes to -666, derives the model ratio unless the
 * site is custom, and then computes TotalCrashes. InheritFromParent copies a parent site's inputs
 * and reruns Calc.
 */
using System;
using System.Collections;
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
    public class CMF_RoadsideHazardRating : CMFSiteBase
    {
        #region Private Fields

        private int? _ERHR;
        private CMF_FacilityType? _FacilityType;
        private int? _PRHR;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Starts the standard-error and CMF fields at the -666 placeholder and selects
        /// RuralTwoLaneRoadway, the only facility type Calc_CMF handles.
        /// </summary>
        public CMF_RoadsideHazardRating()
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

        public CMF_RoadsideHazardRating(CMF_RoadsideHazardRating other)
            : this()
        {
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Copies the facility type, both ratings and the observed counts into the backing fields,
        /// bypassing the setters and their notifications, then recomputes through Calc.
        /// </summary>
        public override void InheritFromParent(CMFSiteBase site)
        {
            if(site != null) {
                base.InheritFromParent(site);
                CMF_RoadsideHazardRating source = site as CMF_RoadsideHazardRating;
                this._FacilityType = source.FacilityType;
                this._ERHR = source.ERHR;
                this._PRHR = source.PRHR;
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
            set {
                // A null assignment is ignored, so this setter never turns the facility type back
                // to null.
                if(_FacilityType != value) {
                    if(value != null) {
                        _FacilityType = (CMF_FacilityType)value;
                        OnPropertyChanged("FacilityType", true);
                    }
                }
            }
        }

        #endregion Category 2 - nullable

        #region Category 1 - Nullable terms for all types

        [ProtoMember(2, IsRequired = true)]
        public int? ERHR {
            get { return _ERHR; }
            set {
                // Null is ignored and there is no range check, so values outside RHRList's 1 to 7
                // are stored and used by Calc_CMF as they are.
                if(_ERHR != value) {
                    if(value != null) {
                        _ERHR = value;
                        OnPropertyChanged("ERHR", true);
                    }
                }
            }
        }

        [ProtoMember(3, IsRequired = true)]
        public int? PRHR {
            get { return _PRHR; }
            set {
                if(_PRHR != value) {
                    if(value != null) {
                        _PRHR = value;
                        OnPropertyChanged("PRHR", true);
                    }
                }
            }
        }

        #endregion Category 1 - Nullable terms for all types

        #endregion Properties

        #region Public Properties

        /// <summary>
        /// Builds a new dictionary on every access, mapping each integer from 1 to 7 to itself, so
        /// each key equals its value.
        /// </summary>
        public static IDictionary RHRList {
            get {
                return Enumerable.Range(1, 7)
                                .ToDictionary(i => i, i => i);
            }
        }

        #endregion Public Properties

        #region Protected Methods

        protected void Calc_CMF()
        {
            if(FacilityType != null && (CMF_FacilityType)FacilityType == CMF_FacilityType.RuralTwoLaneRoadway) {
                // Both ratings must be set; otherwise CMF_Total keeps the -666 from Calc.
                if(ERHR != null && PRHR != null) {
                    //D.1.1.2.2.2
                    Double CRFR = Math.Exp(-0.6869 + (0.0668 * (double)ERHR)) / Math.Exp(-0.4865);
                    // fhwa.dot.gov/publications/research/safety/06158/041.cfm
                    Double CRFA = Math.Exp(-0.6869 + (0.0668 * (double)PRHR)) / Math.Exp(-0.4865);

                    // The constant -0.6869 and the divisor exp(-0.4865) cancel in this ratio,
                    // leaving exp(0.0668*(PRHR-ERHR)). For example, ERHR=5 and PRHR=3 give
                    // exp(-0.1336)≈0.875, and equal ratings give 1.
                    CMF_Total = CRFA / CRFR;
                    StandardError_Total = -6666;
                }
            }
        }

        protected void Calc_TotalCrashes()
        {
            // If either operand fails its HasValue check, TotalCrashes stays at the -666 that Calc
            // set.
            if(CMF_Total.HasValue() == true && Observed_Total.HasValue() == true) {
                TotalCrashes = Observed_Total * CMF_Total;
            }
        }

        #endregion Protected Methods

        #region Inherited from CMFSiteBase

        /// <summary>
        /// Unlike the horizontal-curve Calc, this method does not reset StandardError_Total. For
        /// custom sites, base.Calc runs only after TotalCrashes has already been reset to -666.
        /// </summary>
        public override void Calc()
        {
            // Double-check for errors
            if(_Errors.Count > 0) return;

            // Initialize the CMFs to prevent non-positive negative numbers.
            if(IsCustom == false) {
                this.CMF_Total = -666;
            }
            // Initialize the results to prevent non-positive negative numbers.
            this.TotalCrashes = -666;

            // Calculate the CMF values
            if(IsCustom == false) {
                Calc_CMF();
            }
            else {
                base.Calc();
            }
            Calc_TotalCrashes();
        }

        #endregion Inherited from CMFSiteBase
    }
}
