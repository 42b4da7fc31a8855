/*
 * A WPF user control that shows a read-only intersection report by binding its named elements to
 * properties, by name, of whatever object is supplied as its data context. The constructor builds
 * the XAML tree, clears the fixed size outside the designer, and then attaches every binding
 * through helper extension methods. Two panels show or hide according to boolean flags on the data
 * object. The rest of the bindings cover geometry and classification inputs, signalized and
 * supplemental inputs, observed crashes, expected-crash summaries and a breakdown by crash type.
 */
using System.Windows.Controls;
using System.Windows.Data;
using MelvoVan.Core.Ch12;
using MelvoVanWPF.Common;

namespace MelvoVanWPF.Reports
{
    /// <summary>Ch 12 Intersection — Part 1: geometry &amp; classification input data and crash prediction report.</summary>
    public partial class RptCh12Intersection1 : UserControl
    {
        /// <summary>
        /// InitializeComponent must run before InitializeDataBindings, because it creates the named
        /// elements that the bindings are attached to.
        /// </summary>
        public RptCh12Intersection1()
        {
            InitializeComponent();

            // The designer keeps the width and height set in XAML. At run time NaN means Auto, so
            // the control sizes to its content or its container.
            if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime)
            {
                Width  = double.NaN;
                Height = double.NaN;
            }

            InitializeDataBindings();
        }

        /// <summary>
        /// No binding sets a Source, so every path resolves against the inherited DataContext.
        /// Until that is set or the property exists, each binding shows its fallback or nothing.
        /// </summary>
        private void InitializeDataBindings()
        {
            // One converter instance serves both panel bindings: true maps to Visible and false to
            // Collapsed.
            var toVis   = new System.Windows.Controls.BooleanToVisibilityConverter();

            // Panel visibility follows the selected intersection type.
            grdUnsignalized.SetBinding(
                System.Windows.UIElement.VisibilityProperty,
                new System.Windows.Data.Binding("IsIntersectionTypeUnsignalized")
                {
                    Converter = toVis, ConverterParameter = "Collapsed", FallbackValue = "Collapsed"
                });

            // The two panels are bound independently: if both flags are false both collapse, and
            // if both are true both show. FallbackValue keeps a panel collapsed while the path
            // cannot be resolved, for example before a data context is assigned.
            grdSignalized.SetBinding(
                System.Windows.UIElement.VisibilityProperty,
                new System.Windows.Data.Binding("IsIntersectionTypeSignalized")
                {
                    Converter = toVis, ConverterParameter = "Collapsed", FallbackValue = "Collapsed"
                });

            // ---- Geometry & classification ----
            cboAnalysisYear.BindTextBlockNoConv("AnalysisYear");
            txtMajorStreet.BindTextBlockNoConv("MajorStreet");
            txtMinorStreet.BindTextBlockNoConv("MinorStreet");
            // The combo helper takes a lookup for the bound value. Here the lookup comes from
            // UIExtensions.GetBindingDictionary for the enum type Ch12IntersectionTypes.
            cboIntersectionType.BindTextBlockCombo("IntersectionType",
                UIExtensions.GetBindingDictionary<Ch12IntersectionTypes>());
            // The traffic volumes use the Long variant of the helper, while most counts use plain
            // BindTextBlock.
            txtAADTmajor.BindTextBlockLong("AADTmajor");
            txtAADTminor.BindTextBlockLong("AADTminor");
            chkIntersectionLighting.BindTextBlockBool("LightingPresent");
            // The second argument is a format pattern, so Ci is shown to two decimals, whereas
            // properties bound without one use the helper's default.
            txtCi.BindTextBlock("Ci", "0.00");

            txtNumMajorApproachWLeftTurns.BindTextBlock("NMajApp");
            txtNumMajorApproachWRightTurns.BindTextBlock("NMinApp");

            // ---- Signalized ----
            txtNLTLanes.BindTextBlock("NLTLanes");
            txtNRTLanes.BindTextBlock("NRTLanes");
            txtNLTSigPh.BindTextBlock("NLTSigPh");
            // Phasing uses the same enum-dictionary approach as the intersection type, with
            // Ch12SignalPhasingTypes.
            cboLeftTurnPhasing.BindTextBlockCombo("SignalPhasing",
                UIExtensions.GetBindingDictionary<Ch12SignalPhasingTypes>());
            chkRedLightCameras.BindTextBlockBool("CamerasPresent");
            txtPedVol.BindTextBlock("PedVol");
            txtNlanesx.BindTextBlock("Nlanesx");

            // ---- Supplemental ----
            cboNBusStops.BindTextBlockCombo("NBusStops", Ch12Intersection.NBusStopsList);
            chkSchoolsPresent.BindTextBlockBool("SchoolPresent");
            cboNAlchEstb.BindTextBlockCombo("NAlchEstb", Ch12Intersection.NAlchEstbList);
            txtNNoRTOR.BindTextBlock("NNoRTOR");

            // ---- Observed crashes ----
            txtOCMVCFI.BindTextBlock("Observed_MVC_FI");
            txtOCSVCFI.BindTextBlock("Observed_SVC_FI");
            txtOCMVCPDO.BindTextBlock("Observed_MVC_PDO");
            txtOCSVCPDO.BindTextBlock("Observed_SVC_PDO");
            txtOCMVCTotal.BindTextBlock("Observed_MVC_Total");
            txtOCSVCTotal.BindTextBlock("Observed_SVC_Total");

            // ---- Summary results header ----
            lblNexprs_FI.BindTextBlockNonNeg("NexpectedPerYr_FI", "0.0");
            lblNexprs_PDO.BindTextBlockNonNeg("NexpectedPerYr_PDO", "0.0");
            lblNexprs_Total.BindTextBlockNonNeg("NexpectedPerYr_Total", "0.0");
            // The Total_* properties are bound again near the end with "0.000". If the helper
            // applies these as .NET numeric formats, a value of 2.3456 reads "2.3" here and
            // "2.346" there. Both labels track the same property.
            lblTotal_FI1.BindTextBlock("Total_FI", "0.0");
            lblTotal_PDO1.BindTextBlock("Total_PDO", "0.0");
            lblTotal_Total1.BindTextBlock("Total_Total", "0.0");

            // ---- Crash Severity Distribution ----

            // Rear-End
            lblNbimvFI_RE1.BindTextBlock("NbimvFI_RE", "0.000");
            lblNbimvPDO_RE1.BindTextBlock("NbimvPDO_RE", "0.000");
            lblNbimvTotal_RE1.BindTextBlock("NbimvTotal_RE", "0.000");

            // Head-On
            lblNbimvFI_HO1.BindTextBlock("NbimvFI_HO", "0.000");
            lblNbimvPDO_HO1.BindTextBlock("NbimvPDO_HO", "0.000");
            lblNbimvTotal_HO1.BindTextBlock("NbimvTotal_HO", "0.000");

            // Angle
            lblNbimvFI_A1.BindTextBlock("NbimvFI_A", "0.000");
            lblNbimvPDO_A1.BindTextBlock("NbimvPDO_A", "0.000");
            lblNbimvTotal_A1.BindTextBlock("NbimvTotal_A", "0.000");

            // Sideswipe (Same)
            lblNbimvFI_SS1.BindTextBlock("NbimvFI_SS", "0.000");
            lblNbimvPDO_SS1.BindTextBlock("NbimvPDO_SS", "0.000");
            lblNbimvTotal_SS1.BindTextBlock("NbimvTotal_SS", "0.000");

            // Other MVC
            lblNbimvFI_OMVC1.BindTextBlock("NbimvFI_OMVC", "0.000");
            lblNbimvPDO_OMVC1.BindTextBlock("NbimvPDO_OMVC", "0.000");
            lblNbimvTotal_OMVC1.BindTextBlock("NbimvTotal_OMVC", "0.000");

            // MVC Subtotal
            lblMVC_Subtotal_FI.BindTextBlock("MVC_Subtotal_FI", "0.000");
            lblMVC_Subtotal_PDO.BindTextBlock("MVC_Subtotal_PDO", "0.000");
            lblMVC_Subtotal_Total.BindTextBlock("MVC_Subtotal_Total", "0.000");

            // Ped-Veh
            lblNbisvFI_PV1.BindTextBlock("NbisvFI_PV", "0.000");
            lblNbisvPDO_PV1.BindTextBlock("NbisvPDO_PV", "0.000");
            lblNbisvTotal_PV1.BindTextBlock("NbisvTotal_PV", "0.000");

            // Approach
            lblNbisvFI_An1.BindTextBlock("NbisvFI_An", "0.000");
            lblNbisvPDO_An1.BindTextBlock("NbisvPDO_An", "0.000");
            lblNbisvTotal_An1.BindTextBlock("NbisvTotal_An", "0.000");

            // Fixed Object
            lblNbisvFI_FO1.BindTextBlock("NbisvFI_FO", "0.000");
            lblNbisvPDO_FO1.BindTextBlock("NbisvPDO_FO", "0.000");
            lblNbisvTotal_FO1.BindTextBlock("NbisvTotal_FO", "0.000");

            // Other Object
            lblNbisvFI_OO1.BindTextBlock("NbisvFI_OO", "0.000");
            lblNbisvPDO_OO1.BindTextBlock("NbisvPDO_OO", "0.000");
            lblNbisvTotal_OO1.BindTextBlock("NbisvTotal_OO", "0.000");

            // Other SVC
            lblNbisvFI_OSVC1.BindTextBlock("NbisvFI_OSVC", "0.000");
            lblNbisvPDO_OSVC1.BindTextBlock("NbisvPDO_OSVC", "0.000");
            lblNbisvTotal_OSVC1.BindTextBlock("NbisvTotal_OSVC", "0.000");

            // SVC Subtotal
            lblSVC_Subtotal_FI.BindTextBlock("SVC_Subtotal_FI", "0.000");
            lblSVC_Subtotal_PDO.BindTextBlock("SVC_Subtotal_PDO", "0.000");
            lblSVC_Subtotal_Total.BindTextBlock("SVC_Subtotal_Total", "0.000");

            // SVNC
            lblNbisvFI_SVNC1.BindTextBlock("NbisvFI_SVNC", "0.000");
            lblNbisvPDO_SVNC1.BindTextBlock("NbisvPDO_SVNC", "0.000");
            lblNbisvTotal_SVNC1.BindTextBlock("NbisvTotal_SVNC", "0.000");

            // Ped
            lblNpedi11.BindTextBlock("Npedi", "0.000");
            lblNpedi_Total1.BindTextBlock("Npedi", "0.000");

            // Bike
            lblNbikei11.BindTextBlock("Nbikei", "0.000");
            lblNbikei_Total1.BindTextBlock("Nbikei", "0.000");

            // Grand totals
            lblTotal_FI2.BindTextBlock("Total_FI", "0.000");
            lblTotal_PDO2.BindTextBlock("Total_PDO", "0.000");
            lblTotal_Total2.BindTextBlock("Total_Total", "0.000");
        }
    }
}
