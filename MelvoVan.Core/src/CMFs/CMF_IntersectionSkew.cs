using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NLog;

namespace MelvoVan.Core.CMFs
{
    /// <summary>
    /// CMF for intersection skew angle
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public class CMF_IntersectionSkew : CMFSiteBase
    {
        #region Private local variables
        private CMF_IntersectionSkew_FacilityType? _FacilityType;
        private CMF_IntersectionControl? _IntControl;
        private double _PropFI;
        private double _ESkew;
        private double _PSkew;

        /// <summary>
        /// These start at -666 before any Calc runs. StandardError_PDO and CMF_PDO are not assigned
        /// anywhere else in this class.
        /// </summary>
        public CMF_IntersectionSkew()
        {
            this._StandardError_FI = -666;
            this._StandardError_PDO = -666;
            this._StandardError_Total = -666;
            this._CMF_PDO = -666;
        }

        #endregion

        #region Constructors

        public CMF_IntersectionSkew(CMF_IntersectionSkew other) : this()
        { }

        /// <summary>
        /// Inherits the base CMF properties from the parent, and then recalcs
        /// </summary>
        public override void InheritFromParent(CMFSiteBase site)
        {
            if (site == null)
                return;
            base.InheritFromParent(site);

            var cmf = site as CMF_IntersectionSkew;

            // Fields are copied directly, bypassing the setters, so no range checks, PropFI
            // defaults or change events run. The Calc call at the end recomputes from the copied
            // inputs.
            _FacilityType = cmf.FacilityType;
            _IntControl = cmf.IntControl;
            _PropFI = cmf.PropFI;
            _ESkew = cmf.ESkew;
            _PSkew = cmf.PSkew;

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
        public CMF_IntersectionSkew_FacilityType? FacilityType
        {
            get { return this._FacilityType; }
            set
            {
                // A null value is ignored. The field is stored before the PropFI logic because
                // that logic reads FacilityType back.
                if (this._FacilityType != value && value.HasValue)
                {
                    this._FacilityType = value;

                    // PropFI changes only once both FacilityType and IntControl have values. If
                    // there is no observed FI count, the four listed combinations get a fixed
                    // default and any other combination leaves PropFI unchanged. If there is an
                    // observed FI count, PropFI is derived from the counts instead. Either way the
                    // PropFI setter runs, with its range check.
                    if (_IntControl.HasValue && _FacilityType.HasValue && !(Observed_FI.HasValue()))
                    {
                        #region Update PropFI if Observed FI is not specified
                        if( (IntControl.HasValue && (IntControl == CMF_IntersectionControl.ThreeLegStopControl)) && (FacilityType.HasValue && (FacilityType == CMF_IntersectionSkew_FacilityType.RuralTwoLaneRoad)) )
                            PropFI = 0.415;
                        else if ((IntControl.HasValue && (IntControl == CMF_IntersectionControl.FourLegStopControl)) && (FacilityType.HasValue && (FacilityType == CMF_IntersectionSkew_FacilityType.RuralTwoLaneRoad)))
                            PropFI = 0.431;
                        else if ((IntControl.HasValue && (IntControl == CMF_IntersectionControl.ThreeLegStopControl)) && (FacilityType.HasValue && (FacilityType == CMF_IntersectionSkew_FacilityType.RuralMultilaneHighway)))
                            PropFI = 0.243;
                        else if ((IntControl.HasValue && (IntControl == CMF_IntersectionControl.FourLegStopControl)) && (FacilityType.HasValue && (FacilityType == CMF_IntersectionSkew_FacilityType.RuralMultilaneHighway)))
                            PropFI = 0.297;
                        #endregion
                    }
                    else if (_IntControl.HasValue && _FacilityType.HasValue)
                    {
                        #region Update Prop FI/PDO if Observed FI and Total are specified
                        UpdatePropFIAndPDO();
                        #endregion
                    }

                    this.OnPropertyChanged("FacilityType", true);
                    // IsCMFFIVisible is computed from FacilityType, so bindings must re-read it
                    // whenever the facility changes.
                    this.OnPropertyChanged("IsCMFFIVisible");
                }
            }
        }

        [ProtoBuf.ProtoMember(2, IsRequired = true)]
        public CMF_IntersectionControl? IntControl
        {
            get { return this._IntControl; }
            set
            {
                if (this._IntControl != value && value.HasValue)
                {
                    this._IntControl = value;

                    // These are the same PropFI rules as in the FacilityType setter; the two
                    // blocks must be kept identical.
                    if (_IntControl.HasValue && _FacilityType.HasValue && !(Observed_FI.HasValue()))
                    {
                        #region Update PropFI if Observed FI is not specified
                        if ((IntControl.HasValue && (IntControl == CMF_IntersectionControl.ThreeLegStopControl)) && (FacilityType.HasValue && (FacilityType == CMF_IntersectionSkew_FacilityType.RuralTwoLaneRoad)))
                            PropFI = 0.415;
                        else if ((IntControl.HasValue && (IntControl == CMF_IntersectionControl.FourLegStopControl)) && (FacilityType.HasValue && (FacilityType == CMF_IntersectionSkew_FacilityType.RuralTwoLaneRoad)))
                            PropFI = 0.431;
                        else if ((IntControl.HasValue && (IntControl == CMF_IntersectionControl.ThreeLegStopControl)) && (FacilityType.HasValue && (FacilityType == CMF_IntersectionSkew_FacilityType.RuralMultilaneHighway)))
                            PropFI = 0.243;
                        else if ((IntControl.HasValue && (IntControl == CMF_IntersectionControl.FourLegStopControl)) && (FacilityType.HasValue && (FacilityType == CMF_IntersectionSkew_FacilityType.RuralMultilaneHighway)))
                            PropFI = 0.297;
                        #endregion
                    }
                    else if (_IntControl.HasValue && _FacilityType.HasValue)
                    {
                        #region Update Prop FI/PDO if Observed FI and Total are specified
                        UpdatePropFIAndPDO();
                        #endregion
                    }

                    this.OnPropertyChanged("IntControl", true);
                }
            }
        }

        [ProtoBuf.ProtoMember(3, IsRequired = true)]
        public double PropFI
        {
            get { return this._PropFI; }
            set
            {
                if (this._PropFI != value)
                {
                    // An out-of-range value is still stored, and the _Errors entry blocks Calc
                    // until it is replaced.
                    if ((value.HasValue()) && (value < 0 || value > 1))
                        this._Errors.Add("PropFI", "Please enter a numerical value between 0.0 and 1.0");
                    else
                        this._Errors.Remove("PropFI");

                    this._PropFI = value;
                    this.OnPropertyChanged("PropFI", true);
                }
            }
        }

        [ProtoBuf.ProtoMember(4, IsRequired = true)]
        public double ESkew
        {
            get { return this._ESkew; }
            set
            {
                if (this._ESkew != value)
                {
                    // The accepted range is 0 to 90, the same as PSkew. An out-of-range value is
                    // kept, but Calc will not run while the _Errors entry exists.
                    if ((value.HasValue()) && (value < 0 || value > 90))
                        this._Errors.Add("ESkew", "Please enter a numerical value between 0.0 and 90.0");
                    else
                        this._Errors.Remove("ESkew");

                    this._ESkew = value;
                    this.OnPropertyChanged("ESkew", true);
                }
            }
        }

        [ProtoBuf.ProtoMember(5, IsRequired = true)]
        public double PSkew
        {
            get { return this._PSkew; }
            set
            {
                if (this._PSkew != value)
                {
                    if ((value.HasValue()) && (value < 0 || value > 90))
                        this._Errors.Add("PSkew", "Please enter a numerical value between 0.0 and 90.0");
                    else
                        this._Errors.Remove("PSkew");

                    this._PSkew = value;
                    this.OnPropertyChanged("PSkew", true);
                }
            }
        }

        /// <summary>
        /// Gets the list of Facility Types, with the text of the Facility Type enum.  Used for text binding
        /// </summary>
        public static IDictionary FacilityTypeList
        {
            get { return CommonBase.GetBindingDictionary<CMF_IntersectionSkew_FacilityType>(); }
        }

        /// <summary>
        /// Gets the list of intersection controls, with the text of the intersection control enum.  Used for text binding
        /// </summary>
        public static IDictionary IntControlList
        {
            get { return CommonBase.GetBindingDictionary<CMF_IntersectionControl>(); }
        }

        public string FacilityTypeStr
        {
            get
            {
                return _FacilityType == null ? "N/A" : CommonBase.GetBindingDictionary<CMF_IntersectionSkew_FacilityType>()[_FacilityType].ToString();
            }
        }

        public string IntControlStr
        {
            get
            {
                return _IntControl == null ? "N/A" : CommonBase.GetBindingDictionary<CMF_IntersectionControl>()[_IntControl].ToString();
            }
        }

        #endregion Public properties

        public override bool IsCMFFIVisible
        {
            // This is true only for rural multilane highways, the only facility for which
            // Calc_CMF_FI and Calc_FICrashes produce FI values.
            get { return FacilityType == CMF_IntersectionSkew_FacilityType.RuralMultilaneHighway; }
        }

        /// <summary>
        /// This function will be used where there is a totals country, i.e., CMFs that rely upon the existance of FI/PDO
        /// </summary>
        protected override void UpdatePropFIAndPDO()
        {
            // Both counts must have values, and the total must be above zero. Example: 12 FI
            // crashes out of 40 total give PropFI 0.3, which then passes through the PropFI range
            // check.
            if ((Observed_Total.HasValue()) && (Observed_FI.HasValue()) && Observed_Total > 0)
            {
                PropFI = Observed_FI / Observed_Total;
            }
        }

        /// <summary>
        /// Compute the CMF_FI  This is to be called from within the Calc() function only!
        /// 
        /// Formulas for CMFs are derived directly from the Intersection Skew Calculator Excel Spreadsheet
        /// </summary>
        protected void Calc_CMF_FI()
        {
            // Rural two-lane facilities get no FI factor here, so CMF_FI keeps the -666 set by
            // Calc.
            if (FacilityType.HasValue && IntControl.HasValue && ESkew.HasValue() && PSkew.HasValue())
            {
                this.StandardError_FI = -6666;

                if (FacilityType == CMF_IntersectionSkew_FacilityType.RuralMultilaneHighway)
                {
                    // Expected and predicted come from the same curve, and their ratio is the CMF.
                    // With ESkew 0 and PSkew 30, expected is 1 and predicted is 0.51 / 5.62 + 1 ≈
                    // 1.091, so CMF_FI ≈ 1.091.
                    if (IntControl == CMF_IntersectionControl.ThreeLegStopControl)
                    {
                        var FI_CMF_Expected = 0.017 * ESkew / (0.52 + 0.17 * ESkew) + 1;
                        var FI_CMF_Predicted = 0.017 * PSkew / (0.52 + 0.17 * PSkew) + 1;
                        this.CMF_FI = FI_CMF_Predicted / FI_CMF_Expected;
                    }
                    else
                    {
                        // Every control other than Stop uses this curve.
                        var FI_CMF_Expected = 0.048 * ESkew / (0.72 + 0.48 * ESkew) + 1;
                        var FI_CMF_Predicted = 0.048 * PSkew / (0.72 + 0.48 * PSkew) + 1;
                        this.CMF_FI = FI_CMF_Predicted / FI_CMF_Expected;
                    }
                }
            }
        }

        /// <summary>
        /// Compute the CMF_Total  This is to be called from within the Calc() function only!
        /// 
        /// Formulas for CMFs are derived directly from the Intersection Skew Calculator Excel Spreadsheet
        /// </summary>
        protected void Calc_CMF_Total()
        {
            if (FacilityType.HasValue && IntControl.HasValue && ESkew.HasValue() && PSkew.HasValue())
            {
                this.StandardError_Total = -6666;

                // Rural two-lane uses an exponential. Because exp(a·P) / exp(a·E) = exp(a·(P −
                // E)), only the difference matters: ESkew 30 and PSkew 0 give exp(-0.12) ≈ 0.887.
                if (FacilityType == CMF_IntersectionSkew_FacilityType.RuralTwoLaneRoad)
                {
                    if (IntControl == CMF_IntersectionControl.ThreeLegStopControl)
                    {
                        var CMF_Expected = Math.Exp(0.004 * ESkew);
                        var CMF_Predicted = Math.Exp(0.004 * PSkew);
                        this.CMF_Total = CMF_Predicted / CMF_Expected;
                        return;
                    }
                    else
                    {
                        var CMF_Expected = Math.Exp(0.0054 * ESkew);
                        var CMF_Predicted = Math.Exp(0.0054 * PSkew);
                        this.CMF_Total = CMF_Predicted / CMF_Expected;
                        return;
                    }
                }
                else
                {
                    // Every facility type other than rural two-lane falls into this branch, and
                    // every control other than Stop takes the second curve.
                    if (IntControl == CMF_IntersectionControl.ThreeLegStopControl)
                    {
                        var CMF_Expected = 0.016 * ESkew / (0.98 + 0.16 * ESkew) + 1;
                        var CMF_Predicted = 0.016 * PSkew / (0.98 + 0.16 * PSkew) + 1;
                        this.CMF_Total = CMF_Predicted / CMF_Expected;
                        return;
                    }
                    else
                    {
                        var CMF_Expected = 0.053 * ESkew / (1.43 + 0.53 * ESkew) + 1;
                        var CMF_Predicted = 0.053 * PSkew / (1.43 + 0.53 * PSkew) + 1;
                        this.CMF_Total = CMF_Predicted / CMF_Expected;
                        return;
                    }

                }
            }
        }

        /// <summary>
        /// Called during calc to calculate the CMF statistics from this CMF for FI only.
        /// THIS IS CALLED BY CALC()!  Do not call directly
        /// </summary>
        protected void Calc_FICrashes()
        {
            if(FacilityType.HasValue)
            {
                // Uses Observed_Total scaled by PropFI rather than Observed_FI directly, so FI
                // crashes follow the FI share even when it is a table default.
                if ((FacilityType == CMF_IntersectionSkew_FacilityType.RuralMultilaneHighway) && (CMF_FI.HasValue()) && (PropFI.HasValue())  && (Observed_Total.HasValue()))
                {
                    this.FICrashes = Observed_Total * PropFI * CMF_FI;
                }
            }
        }

        /// <summary>
        /// Called during calc to calculate the CMF statistics from this CMF for Total only.
        /// THIS IS CALLED BY CALC()!  Do not call directly
        /// </summary>
        protected void Calc_TotalCrashes()
        {
            if ((CMF_Total.HasValue()) && (Observed_Total.HasValue()))
            {
                // The factor applies to the whole observed total: 40 × 0.887 ≈ 35.5.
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
                this.CMF_FI = -666;
                this.CMF_Total = -666;
                this.StandardError_FI = -666;
                this.StandardError_Total = -666;
            }
            // Results are reset on every run because the crash steps assign only when their inputs
            // have values. An _Errors entry returns before this point and leaves the previous
            // results in place.
            this.FICrashes = -666;
            this.TotalCrashes = -666;

            //Calculate all custom values, if needed
            if (!IsCustom) //not custom, compute from FHWA logic
            {
                Calc_CMF_FI();
                Calc_CMF_Total();
            }
            else //is custom, compute standard stuff only
            {
                // In custom mode the CMF values skip the reset above, so entered values carry into
                // the crash steps.
                base.Calc();
            }

            //Calculate the FHWA CMF stats that we didn't do before.  
            this.Calc_FICrashes();
            this.Calc_TotalCrashes();
        }
    }
}
