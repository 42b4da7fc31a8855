/*
 * Shows one Ch10 intersection report page by binding each named control to a property name. The
 * constructor builds the XAML control tree, clears the fixed size when not in the designer, and
 * then calls InitializeDataBindings. That method passes each control and property name to an
 * extension method picked by the kind of value: plain text, a combo fed by a dictionary from the
 * Ch10IntersectionTypes enum, long integers, booleans, non-negative values, or numbers with a
 * format pattern. Nothing is computed here; every figure shown comes from the bound properties.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace MelvoVanWPF.Reports
{
    /// <summary>
    /// Interaction logic for RptCh10Intersection1.xaml
    /// </summary>

    public partial class RptCh10Intersection1 : UserControl
    {
        #region ctor

        /// <summary>
        /// Call order matters: controls first, then sizing, then bindings.
        /// </summary>
        public RptCh10Intersection1()
        {
            InitializeComponent();
            // A Width and Height of NaN make WPF size the control to its content and container,
            // while in the designer, where UsageMode is Designtime, the size set in XAML is kept.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime) { Width = double.NaN; Height = double.NaN; }
            // This must come after InitializeComponent, because the named controls bound below are
            // only created there.
            InitializeDataBindings();
        }

        private void InitializeDataBindings()
        {
            var conv1 = new MelvoVanWPF.Common.InverseBoolConverter();

            cboAnalysisYear.BindTextBlockNoConv("AnalysisYear");
            txtMajorStreet.BindTextBlockNoConv("MajorStreet");
            txtMinorStreet.BindTextBlockNoConv("MinorStreet");
            // The choices come from GetBindingDictionary over the Ch10IntersectionTypes enum, so
            // changing that enum changes what the combo can show.
            cboIntersectionType.BindTextBlockCombo("IntersectionType", UIExtensions.GetBindingDictionary<MelvoVan.Core.Ch10.Ch10IntersectionTypes>());
            
            // The AADT counts go through the long-integer helper, unlike the geometry fields that
            // follow.
            txtAADTmajor.BindTextBlockLong("AADTmajor");
            txtAADTminor.BindTextBlockLong("AADTminor");

            txtSkewAngle.BindTextBlock("SkewAngle");
            txtNLTLanes.BindTextBlock("NLTLanes");
            txtNRTLanes.BindTextBlock("NRTLanes");
            chkLightingPresent.BindTextBlockBool("LightingPresent");
            
            // The second argument is a numeric format pattern; with "0.00" a value of 1.234 would
            // read as 1.23.
            txtCi.BindTextBlock("Ci", "0.00");

            txtOCTotal.BindTextBlock("Observed_Total");
            txtOCFI.BindTextBlock("Observed_FI");
            txtOCPDO.BindTextBlock("Observed_PDO");

            // Expected crashes per year use the non-negative helper with one decimal, while the
            // predicted values below it use plain BindTextBlock.
            lblNexprs_FI.BindTextBlockNonNeg("NexpectedPerYr_FI", "0.0");
            lblNexprs_PDO.BindTextBlockNonNeg("NexpectedPerYr_PDO", "0.0");
            lblNexprs_Total.BindTextBlockNonNeg("NexpectedPerYr_Total", "0.0");

            lblNpredint_FI2.BindTextBlock("Npredint_FI", "0.0");
            lblNpredint_PDO2.BindTextBlock("Npredint_PDO", "0.0");
            lblNpredint_Total2.BindTextBlock("Npredint_Total", "0.0");

            // Each block of three binds the FI, PDO and Total forms of one quantity, so adding a
            // quantity means adding all three controls and property names together.
            lblCSD_FI1.BindTextBlock("CSD_FI", "0.000");
            lblCSD_PDO1.BindTextBlock("CSD_PDO", "0.000");
            lblCSD_Total1.BindTextBlock("CSD_Total", "0.000");

            // From here on every value uses three decimals, so 0.1234 would read as 0.123.
            lblNpredintFI_An1.BindTextBlock("NpredintFI_An", "0.000");
            lblNpredintPDO_An1.BindTextBlock("NpredintPDO_An", "0.000");
            lblNpredintTotal_An1.BindTextBlock("NpredintTotal_An", "0.000");

            lblNpredintFI_B1.BindTextBlock("NpredintFI_B", "0.000");
            lblNpredintPDO_B1.BindTextBlock("NpredintPDO_B", "0.000");
            lblNpredintTotal_B1.BindTextBlock("NpredintTotal_B", "0.000");

            lblNpredintFI_Pe1.BindTextBlock("NpredintFI_Pe", "0.000");
            lblNpredintPDO_Pe1.BindTextBlock("NpredintPDO_Pe", "0.000");
            lblNpredintTotal_Pe1.BindTextBlock("NpredintTotal_Pe", "0.000");

            lblNpredintFI_Ov1.BindTextBlock("NpredintFI_Ov", "0.000");
            lblNpredintPDO_Ov1.BindTextBlock("NpredintPDO_Ov", "0.000");
            lblNpredintTotal_Ov1.BindTextBlock("NpredintTotal_Ov", "0.000");

            lblNpredintFI_RoR1.BindTextBlock("NpredintFI_RoR", "0.000");
            lblNpredintPDO_RoR1.BindTextBlock("NpredintPDO_RoR", "0.000");
            lblNpredintTotal_RoR1.BindTextBlock("NpredintTotal_RoR", "0.000");

            lblNpredintFI_OSVC1.BindTextBlock("NpredintFI_OSVC", "0.000");
            lblNpredintPDO_OSVC1.BindTextBlock("NpredintPDO_OSVC", "0.000");
            lblNpredintTotal_OSVC1.BindTextBlock("NpredintTotal_OSVC", "0.000");

            lblNpredintFI_TotalSVC1.BindTextBlock("NpredintFI_TotalSVC", "0.000");
            lblNpredintPDO_TotalSVC1.BindTextBlock("NpredintPDO_TotalSVC", "0.000");
            lblNpredintTotal_TotalSVC1.BindTextBlock("NpredintTotal_TotalSVC", "0.000");

            lblNpredintFI_A1.BindTextBlock("NpredintFI_A", "0.000");
            lblNpredintPDO_A1.BindTextBlock("NpredintPDO_A", "0.000");
            lblNpredintTotal_A1.BindTextBlock("NpredintTotal_A", "0.000");

            lblNpredintFI_HO1.BindTextBlock("NpredintFI_HO", "0.000");
            lblNpredintPDO_HO1.BindTextBlock("NpredintPDO_HO", "0.000");
            lblNpredintTotal_HO1.BindTextBlock("NpredintTotal_HO", "0.000");

            lblNpredintFI_RE1.BindTextBlock("NpredintFI_RE", "0.000");
            lblNpredintPDO_RE1.BindTextBlock("NpredintPDO_RE", "0.000");
            lblNpredintTotal_RE1.BindTextBlock("NpredintTotal_RE", "0.000");

            lblNpredintFI_SS1.BindTextBlock("NpredintFI_SS", "0.000");
            lblNpredintPDO_SS1.BindTextBlock("NpredintPDO_SS", "0.000");
            lblNpredintTotal_SS1.BindTextBlock("NpredintTotal_SS", "0.000");

            lblNpredintFI_OMVC1.BindTextBlock("NpredintFI_OMVC", "0.000");
            lblNpredintPDO_OMVC1.BindTextBlock("NpredintPDO_OMVC", "0.000");
            lblNpredintTotal_OMVC1.BindTextBlock("NpredintTotal_OMVC", "0.000");

            lblNpredintFI_TotalMVC1.BindTextBlock("NpredintFI_TotalMVC", "0.000");
            lblNpredintPDO_TotalMVC1.BindTextBlock("NpredintPDO_TotalMVC", "0.000");
            lblNpredintTotal_TotalMVC1.BindTextBlock("NpredintTotal_TotalMVC", "0.000");


        }

        #endregion
    }
}
