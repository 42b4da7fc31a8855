using System.Collections;
using System.Collections.Generic;
using System;
using NLog;

namespace MelvoVan.Core.CMFs
{

    /// <summary>
    /// CMF for roadway lighting
    /// </summary>
    [ProtoBuf.ProtoContract()]
    public class CMF_Lighting : CMFSiteBase
    {
        ////Local only variables
        private CMF_Lighting_FacilityType? _FacilityType;
        /// <summary>
        /// The three proportions are loaded from LightingProportions whenever FacilityType changes,
        /// and they can also be set directly. Any value outside 0 to 1 that counts as having a
        /// value puts an entry in _Errors, and Calc will not run while it is there.
        /// </summary>
        private double _PropNT;
        private double _PropNTFI;
        private double _PropNTPDO;

        #region Constructors

        public CMF_Lighting()
        {
        }

        public CMF_Lighting(CMF_Lighting other)
            : this()
        {
        }

        /// <summary>
        /// Inherits the base CMF properties from the parent, and then recalcs
        /// </summary>
        public override void InheritFromParent(CMFSiteBase site)
        {
            if (site == null)
                return;
            base.InheritFromParent(site);

            var cmfsite = site as CMF_Lighting;
            // Fields are copied directly, bypassing the setters, so no range checks run, _Errors
            // is not updated and no change events fire. The Calc call at the end recomputes from
            // the copied inputs.
            _FacilityType = cmfsite.FacilityType;
            _PropNT = cmfsite.PropNT;
            _PropNTFI = cmfsite.PropNTFI;
            _PropNTPDO = cmfsite.PropNTPDO;

            _Observed_FI = cmfsite.Observed_FI;
            _Observed_PDO = cmfsite.Observed_PDO;
            _Observed_Total = cmfsite.Observed_Total;

            Calc();
        }

        #endregion Constructors

        #region Public properties

        /// <summary>
        /// The facility type as an enum with RURAL or UBRBAN/SUBURBAN context
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true)]
        public CMF_Lighting_FacilityType? FacilityType
        {
            get { return _FacilityType; }
            set
            {
                // A null value is ignored, so once a facility type is set it cannot be cleared
                // through this setter.
                if (_FacilityType != value && value.HasValue)
                {
                    _FacilityType = value;

                    if (_FacilityType.HasValue)
                    {
                        // Choosing a facility type replaces all three proportions with the table
                        // values and overwrites any the user entered. For Freeway and Expressway
                        // the table gives -666 in every category.
                        PropNT = LightingProportions["Total", (CMF_Lighting_FacilityType)FacilityType];
                        PropNTFI = LightingProportions["FI", (CMF_Lighting_FacilityType)FacilityType];
                        PropNTPDO = LightingProportions["PDO", (CMF_Lighting_FacilityType)FacilityType];
                    }

                    OnPropertyChanged("FacilityType", true);
                    OnPropertyChanged("PropNT");
                    OnPropertyChanged("PropNTFI");
                    OnPropertyChanged("PropNTPDO");
                }
            }
        }

        [ProtoBuf.ProtoMember(2, IsRequired = true)]
        public double PropNT
        {
            get { return _PropNT; }
            set
            {
                // An out-of-range value is still stored. The _Errors entry keyed by the property
                // name is what stops Calc until a valid value replaces it.
                if (_PropNT != value)
                {
                    if (value.HasValue() && (value < 0 || value > 1))
                        _Errors.Add("PropNT", "Please enter a numerical value between 0.0 and 1.0");
                    else
                        _Errors.Remove("PropNT");

                    _PropNT = value;
                    OnPropertyChanged("PropNT", true);
                }
            }
        }

        [ProtoBuf.ProtoMember(3, IsRequired = true)]
        public double PropNTFI
        {
            get { return _PropNTFI; }
            set
            {
                if (_PropNTFI != value)
                {
                    if (value.HasValue() && (value < 0 || value > 1))
                        _Errors.Add("PropNTFI", "Please enter a numerical value between 0.0 and 1.0");
                    else
                        _Errors.Remove("PropNTFI");

                    _PropNTFI = value;
                    OnPropertyChanged("PropNTFI", true);
                }
            }
        }

        [ProtoBuf.ProtoMember(4, IsRequired = true)]
        public double PropNTPDO
        {
            get { return _PropNTPDO; }
            set
            {
                if (_PropNTPDO != value)
                {
                    if (value.HasValue() && (value < 0 || value > 1))
                        _Errors.Add("PropNTPDO", "Please enter a numerical value between 0.0 and 1.0");
                    else
                        _Errors.Remove("PropNTPDO");

                    _PropNTPDO = value;
                    OnPropertyChanged("PropNTPDO", true);
                }
            }
        }

        /// <summary>
        /// Gets the list of Facility Types, with the text of the Facility Type enum.  Used for text binding
        /// </summary>
        public static IDictionary FacilityTypeList
        {
            get { return CommonBase.GetBindingDictionary<CMF_Lighting_FacilityType>(); }
        }

        public string FacilityTypeStr
        {
            get
            {
                return _FacilityType == null ? "N/A" : CommonBase.GetBindingDictionary<CMF_Lighting_FacilityType>()[_FacilityType].ToString();
            }
        }

        #endregion Public properties

        /// <summary>
        /// Compute the CMF_FI  This is to be called from within the Calc() function only!
        /// </summary>
        protected void Calc_CMF_FI()
        {
            // The factor and standard error are fixed and do not depend on facility type; only the
            // proportions vary by facility.
            this.CMF_FI = 0.72;
            this.StandardError_FI = 0.07;

            this.Calc_CMF_FILBUB();
        }

        /// <summary>
        /// Compute the CMF_SP  This is to be called from within the Calc() function only!
        /// </summary>
        protected void Calc_CMF_SP()
        {
            // SP has only a point factor. Its standard error and bounds get -6666, a different
            // value from the -666 that Calc uses for resets.
            this.CMF_SP = 0.8;
            this.StandardError_SP = -6666;
            this.CMF_SPLB = -6666;
            this.CMF_SPUB = -6666;
        }

        /// <summary>
        /// Compute the CMF_PDO  This is to be called from within the Calc() function only!
        /// </summary>
        protected void Calc_CMF_PDO()
        {
            this.CMF_PDO = 0.83;
            this.StandardError_PDO = 0.07;

            this.Calc_CMF_PDOLBUB();
        }

        /// <summary>
        /// Noet that for lighting, the prop FI/PDO here are overwritten with the NT data
        /// </summary>
        public override bool IsCMFFIVisible
        {
            get
            {
                return true;
            }
        }

        public override bool IsCMFPDOVisible
        {
            get
            {
                return true;
            }
        }

        public override bool IsCMFSPVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Called during calc to calculate the CMF statistics from this CMF for FI only.
        /// </summary>
        protected void Calc_FICrashes()
        {
            // All five inputs must have values, otherwise the FI results keep the -666 set at the
            // start of Calc. Example: Observed_Total 100, PropNTFI 0.382 and CMF_FI 0.72 give
            // FICrashes = 100 × 0.382 × 0.72 = 27.504.
            if ((PropNTFI.HasValue()) && (CMF_FILB.HasValue()) && (CMF_FIUB.HasValue()) && (CMF_FI.HasValue()) && (Observed_Total.HasValue()))
            {
                FICrashesLB = Observed_Total * PropNTFI * CMF_FILB;
                FICrashesUB = Observed_Total * PropNTFI * CMF_FIUB;
                FICrashes = Observed_Total * PropNTFI * CMF_FI;
            }
        }

        /// <summary>
        /// Called during calc to calculate the CMF statistics from this CMF for SP only.
        /// THIS IS CALLED BY CALC()!  Do not call directly
        /// </summary>
        protected void Calc_SPCrashes()
        {
            if ((PropNT.HasValue()) && (CMF_SP.HasValue()) && (Observed_Total.HasValue()))
            {
                // Only the share given by PropNT is scaled: 100 × 0.37 × 0.8 = 29.6.
                SPCrashes = Observed_Total * PropNT * CMF_SP;
            }
        }

        /// <summary>
        /// Called during calc to calculate the CMF statistics from this CMF for PDO only.
        /// </summary>
        protected void Calc_PDOCrashes()
        {
            // Example: 100 × 0.618 × 0.83 = 51.294 PDO crashes.
            if ((PropNTPDO.HasValue()) && (CMF_PDOLB.HasValue()) && (CMF_PDOUB.HasValue()) && (CMF_PDO.HasValue()) && (Observed_Total.HasValue()))
            {
                PDOCrashesLB = Observed_Total * PropNTPDO * CMF_PDOLB;
                PDOCrashesUB = Observed_Total * PropNTPDO * CMF_PDOUB;
                PDOCrashes = Observed_Total * PropNTPDO * CMF_PDO;
            }
        }

        /// <summary>
        /// Called during calc to calculate the CMF statistics from this CMF for Total only.
        /// </summary>
        protected void Calc_TotalCrashes()
        {
            if ((PropNT.HasValue()) && (CMF_SP.HasValue()) && (Observed_Total.HasValue()))
            {
                // The PropNT share is reduced by CMF_SP and the rest of the total is carried over
                // unchanged: 100 × 0.37 × 0.8 + (100 − 37) = 92.6.
                TotalCrashes = Observed_Total * PropNT * CMF_SP + (Observed_Total - (Observed_Total * PropNT));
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
                this.CMF_FI = -666; // This is for situations where the custom CMF was checked, then unchecked  
                this.CMF_SP = -666;
                this.CMF_PDO = -666;
                this.StandardError_FI = -666;
                this.StandardError_PDO = -666;
            }

            // Crash results are reset on every run, custom or not, because each Calc_*Crashes
            // method assigns only when its inputs have values. Without this reset, a result from
            // an earlier run would remain. An _Errors entry returns before this point, so the
            // previous results stay in place.
            this.FICrashesLB = -666;
            this.FICrashesUB = -666;
            this.FICrashes = -666;
            this.SPCrashes = -666;

            this.PDOCrashesLB = -666;
            this.PDOCrashesUB = -666;
            this.PDOCrashes = -666;
            this.TotalCrashes = -666;

            //Calculate all custom values, if needed
            //not custom, compute from FHWA logic
            if (!IsCustom) 
            {
                Calc_CMF_FI();
                Calc_CMF_SP();
                Calc_CMF_PDO();
            }
            else //is custom, compute standard stuff only
            {
                // In custom mode the CMF values skip the reset above, so whatever was entered
                // carries into the crash steps below.
                base.Calc();
            }

            //Calculate the FHWA CMF stats that we didn't do before.  
            Calc_FICrashes();
            // The crash steps run last because each one reads the CMF values settled earlier in
            // this run.
            Calc_SPCrashes();
            Calc_PDOCrashes();
            Calc_TotalCrashes();
        }

        #region Lighting Proportions
        /// <summary>
        /// Keyed by crash category and facility type. For every facility that has numbers, FI + PDO
        /// = 1 (for example 0.382 + 0.618 for rural two-lane). The Total row is independent of the
        /// other two.
        /// </summary>
        private static TupleList<string, CMF_Lighting_FacilityType, double> LightingProportions = new TupleList<string, CMF_Lighting_FacilityType, double>()
            .Add("Total", CMF_Lighting_FacilityType.RuralTwoLaneRoadway, 0.37)
            .Add("Total", CMF_Lighting_FacilityType.UndividedRuralMultilaneHighway, 0.255)
            .Add("Total", CMF_Lighting_FacilityType.DividedRuralMultilaneHighway, 0.426)
            .Add("Total", CMF_Lighting_FacilityType.Freeway, -666)
            .Add("Total", CMF_Lighting_FacilityType.Expressway, -666)
            .Add("Total", CMF_Lighting_FacilityType.UrbanSuburbanArterialsTwoLaneUndivided, 0.316)
            .Add("Total", CMF_Lighting_FacilityType.UrbanSuburbanArterialsTwoLaneTWLTL, 0.304)
            .Add("Total", CMF_Lighting_FacilityType.UrbanSuburbanArterialsFourLaneUndivided, 0.365)
            .Add("Total", CMF_Lighting_FacilityType.UrbanSuburbanArterialsFourLaneDivided, 0.41)
            .Add("Total", CMF_Lighting_FacilityType.UrbanSuburbanArterialsFourLaneTWLTL, 0.274)
            .Add("FI", CMF_Lighting_FacilityType.RuralTwoLaneRoadway, 0.382)
            .Add("FI", CMF_Lighting_FacilityType.UndividedRuralMultilaneHighway, 0.361)
            .Add("FI", CMF_Lighting_FacilityType.DividedRuralMultilaneHighway, 0.323)
            .Add("FI", CMF_Lighting_FacilityType.Freeway, -666)
            .Add("FI", CMF_Lighting_FacilityType.Expressway, -666)
            .Add("FI", CMF_Lighting_FacilityType.UrbanSuburbanArterialsTwoLaneUndivided, 0.424)
            .Add("FI", CMF_Lighting_FacilityType.UrbanSuburbanArterialsTwoLaneTWLTL, 0.429)
            .Add("FI", CMF_Lighting_FacilityType.UrbanSuburbanArterialsFourLaneUndivided, 0.517)
            .Add("FI", CMF_Lighting_FacilityType.UrbanSuburbanArterialsFourLaneDivided, 0.364)
            .Add("FI", CMF_Lighting_FacilityType.UrbanSuburbanArterialsFourLaneTWLTL, 0.432)
            .Add("PDO", CMF_Lighting_FacilityType.RuralTwoLaneRoadway, 0.618)
            .Add("PDO", CMF_Lighting_FacilityType.UndividedRuralMultilaneHighway, 0.639)
            .Add("PDO", CMF_Lighting_FacilityType.DividedRuralMultilaneHighway, 0.677)
            .Add("PDO", CMF_Lighting_FacilityType.Freeway, -666)
            .Add("PDO", CMF_Lighting_FacilityType.Expressway, -666)
            .Add("PDO", CMF_Lighting_FacilityType.UrbanSuburbanArterialsTwoLaneUndivided, 0.576)
            .Add("PDO", CMF_Lighting_FacilityType.UrbanSuburbanArterialsTwoLaneTWLTL, 0.571)
            .Add("PDO", CMF_Lighting_FacilityType.UrbanSuburbanArterialsFourLaneUndivided, 0.483)
            .Add("PDO", CMF_Lighting_FacilityType.UrbanSuburbanArterialsFourLaneDivided, 0.636)
            .Add("PDO", CMF_Lighting_FacilityType.UrbanSuburbanArterialsFourLaneTWLTL, 0.568);
        #endregion
    }
}
