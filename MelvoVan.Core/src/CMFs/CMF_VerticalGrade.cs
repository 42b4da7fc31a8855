/*
 * Holds a vertical-grade crash modification factor for a site and turns observed crash counts into
 * estimates. The crash type decides the case: run-off-the-road gets a fixed factor of 1.04 applied
 * to the SVROR share of observed crashes, and total crashes get 1.02 applied to all of them.
 * Setters record input problems in _Errors. Calc clears the outputs, fills the factors and then
 * computes the estimates.
 */
using System.Collections;
using MelvoVan.Core;
using ProtoBuf;

namespace MelvoVan.Core.CMFs
{
	[ProtoContract]
	public class CMF_VerticalGrade : CMFSiteBase
	{
		private CMF_VerticalGrade_CrashTypeToEstimate? _CrashType;
		private double _PropSVROR;

		public CMF_VerticalGrade()
			: base()
		{
			// Everything starts as EMPTY, so nothing reads as computed before Calc runs.
			_StandardError_FI = NumberExtensions.EMPTY;
			_StandardError_PDO = NumberExtensions.EMPTY;
			_CMF_FI = NumberExtensions.EMPTY;
			_CMF_PDO = NumberExtensions.EMPTY;
		}

		public CMF_VerticalGrade(CMF_VerticalGrade other)
			: this()
		{

		}

		/// <summary>
		/// Copies through the backing fields, so the CrashType setter's reset of PropSVROR and the
		/// range check do not run. A null site changes nothing.
		/// </summary>
		public override void InheritFromParent(CMFSiteBase site)
		{
			if (site != null)
			{
				base.InheritFromParent(site);
				var source = site as CMF_VerticalGrade;
				_CrashType = source.CrashType;
				_PropSVROR = source.PropSVROR;
				_Observed_FI = source.Observed_FI;
				_Observed_PDO = source.Observed_PDO;
				_Observed_Total = source.Observed_Total;

				Calc();
			}
		}

		#region Serialized Properties

		[ProtoMember(1, IsRequired = true)]
		public CMF_VerticalGrade_CrashTypeToEstimate? CrashType
		{
			get { return _CrashType; }
			set
			{
				// Null and unchanged values are ignored, so this setter can choose a crash type
				// but never clear one.
				if (_CrashType != value && value != null)
				{
					_CrashType = value;
					// Total crashes have no SVROR proportion, so it is cleared; SVROR is reset to the
					// default 0.521 each time it is chosen.
					if (_CrashType != null && _CrashType == CMF_VerticalGrade_CrashTypeToEstimate.TotalCrashes)
						PropSVROR = NumberExtensions.EMPTY;
					else if (_CrashType != null && _CrashType == CMF_VerticalGrade_CrashTypeToEstimate.SingleVehicleRunOffTheRoad)
						PropSVROR = 0.521;

					OnPropertyChanged("CrashType", true);
					OnPropertyChanged("IsPropSVROREnabled");
					OnPropertyChanged("IsCMFSPVisible");
				}
			}
		}

		[ProtoMember(2, IsRequired = true)]
		public double PropSVROR
		{
			get { return _PropSVROR; }
			set
			{
				if (_PropSVROR != value)
				{
					// The EMPTY and NA markers skip the range check, because both are negative and
					// would otherwise be reported as errors.
					if (value.HasValue())
					{
						if (value < 0 || value > 1.0)
							_Errors.Add("PropSVROR", "Please enter a numerical value between 0.0 and 1.0");
						else
							_Errors.Remove("PropSVROR");
					}
					else
						_Errors.Remove("PropSVROR");

					// The value is stored even when it is out of range, and the error entry is
					// what makes Calc return early.
					_PropSVROR = value;
					OnPropertyChanged("PropSVROR", true);
				}
			}
		}

		#endregion 

		#region UI Properties

		public static IDictionary CrashTypeList { get { return CommonBase.GetBindingDictionary<CMF_VerticalGrade_CrashTypeToEstimate>(); } }

		public static IDictionary SpeedList { get { return CommonBase.GetBindingDictionary<CMF_PostedSpeed>(); } }

		public static IDictionary ShoulderTypeList { get { return CommonBase.GetBindingDictionary<CMF_ShoulderType>(); } }

		public string CrashTypeStr
		{
			get
			{
				if (_CrashType == null)
					return string.Empty;
				return CommonBase.GetBindingDictionary<CMF_VerticalGrade_CrashTypeToEstimate>()[_CrashType].ToString();
			}
		}

		public bool IsPropSVROREnabled
		{
			get
			{
				if (!CrashType.HasValue)
					return false;
				return CrashType == CMF_VerticalGrade_CrashTypeToEstimate.SingleVehicleRunOffTheRoad;
			}
		}

		public override bool IsCMFSPVisible
		{
			get
			{
				if (!CrashType.HasValue)
					return false;
				return CrashType == CMF_VerticalGrade_CrashTypeToEstimate.SingleVehicleRunOffTheRoad;
			}
		}

		#endregion 

		protected void Calc_CMF_SP()
		{
			if (CrashType == null)
				return;
			if (CrashType == CMF_VerticalGrade_CrashTypeToEstimate.SingleVehicleRunOffTheRoad)
			{
				// These are the fixed factor and standard error for run-off-the-road crashes, and
				// Calc_CMF_SPLBUB then derives the bounds from them.
				CMF_SP = 1.04;
				StandardError_SP = 0.02;
				Calc_CMF_SPLBUB();
			}
			else
			{
				// Other types mark the factor, its error and both bounds NA rather than EMPTY.
				CMF_SP = NumberExtensions.NA;
				StandardError_SP = NumberExtensions.NA;
				CMF_SPLB = NumberExtensions.NA;
				CMF_SPUB = NumberExtensions.NA;
			}
		}

		/// <summary>
		/// Only total crashes have a total CMF, 1.02; other types mark the total and its bounds NA.
		/// </summary>
		protected void Calc_CMF_Total()
		{
			if (CrashType == null)
				return;
			if (CrashType == CMF_VerticalGrade_CrashTypeToEstimate.TotalCrashes)
			{
				CMF_Total = 1.02;
				StandardError_Total = NumberExtensions.NA;
			}
			else
			{
				CMF_Total = NumberExtensions.NA;
				StandardError_Total = NumberExtensions.NA;
				CMFLB = NumberExtensions.NA;
				CMFUB = NumberExtensions.NA;
			}
		}

		protected void Calc_SP_SVRORCrashes()
		{
			if (CrashType == null)
				return;
			if (CrashType == CMF_VerticalGrade_CrashTypeToEstimate.SingleVehicleRunOffTheRoad)
			{
				// All five inputs must be real values, or the estimates stay EMPTY as Calc left
				// them. For example, 100 observed crashes × 0.521 × 1.04 = 54.184.
				if (CMF_SPLB.HasValue() && CMF_SPUB.HasValue() && CMF_SP.HasValue()
					&& PropSVROR.HasValue() && Observed_Total.HasValue())
				{
					SPCrashesLB = Observed_Total * PropSVROR * CMF_SPLB;
					SPCrashesUB = Observed_Total * PropSVROR * CMF_SPUB;
					SPCrashes = Observed_Total * PropSVROR * CMF_SP;
				}
			}
		}

		protected void Calc_TotalCrashes()
		{
			if (CrashType == null)
				return;
			if (CrashType == CMF_VerticalGrade_CrashTypeToEstimate.TotalCrashes)
			{
				// For example, 100 observed crashes with a factor of 1.02 give 102.
				if (CMF_Total.HasValue() && Observed_Total.HasValue())
					TotalCrashes = Observed_Total * CMF_Total;
			}
		}

		public override void Calc()
		{
			// Any validation error leaves every earlier result untouched.
			if (_Errors.Count > 0)
				return;
			if (!IsCustom)
			{
				CMF_SP = NumberExtensions.EMPTY;
				CMF_Total = NumberExtensions.EMPTY;
				StandardError_SP = NumberExtensions.EMPTY;
				StandardError_Total = NumberExtensions.EMPTY;
			}
			// Estimates are reset on every run, so a value from an earlier crash type cannot
			// survive a later step that returns early.
			SPCrashesLB = NumberExtensions.EMPTY;
			SPCrashesUB = NumberExtensions.EMPTY;
			SPCrashes = NumberExtensions.EMPTY;
			TotalCrashes = NumberExtensions.EMPTY;

			if (!IsCustom)
			{
				Calc_CMF_SP();
				Calc_CMF_Total();
			}
			else
			{
				// In custom mode the factors and standard errors are neither cleared nor replaced
				// by the fixed values, and base.Calc runs instead.
				base.Calc();
			}
			Calc_SP_SVRORCrashes();
			Calc_TotalCrashes();
		}
	}
}
