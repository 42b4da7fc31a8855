/*
 * Code-behind for a WPF user control that edits and displays one Ch12Intersection object taken
 * from the DataContext. The constructor fills the combo boxes' item lists, then attaches most
 * input and result elements to named properties through UIExtensions helpers and a few direct
 * Binding objects, so values come from whatever object is later placed in the DataContext. The
 * control keeps no fields of its own. The only runtime logic is a DataContextChanged handler that
 * enables or disables most input controls based on the object's IsChild flag. Everything runs
 * after InitializeComponent, because that call creates the named elements the later steps use.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using MelvoVan.Core;
using MelvoVan.Core.Ch12;
using MelvoVanWPF.Common;

namespace MelvoVanWPF.UserControls
{
    /// <summary>
    /// Interaction logic for UCCh12Intersection.xaml
    /// </summary>
    public partial class UCCh12Intersection : UserControl
    {
        #region Constructors

        /// <summary>
        /// Builds the control in a fixed order: XAML elements, then combo lists, then bindings,
        /// then the DataContext handler.
        /// </summary>
        public UCCh12Intersection()
        {
            // Must come first: txtMajorStreet, cboAnalysisYear and the other named elements are
            // null until the XAML is loaded here, so any earlier access would throw.
            InitializeComponent();
            // LicenseManager reports Designtime only inside a visual designer, so the sizing below
            // runs only in the running application.
            if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime)
            {
                // NaN is WPF's Auto size. Clearing the Width and Height fixed in XAML lets the
                // control size to its content and its parent at run time, while the designer keeps
                // the fixed preview size.
                this.Width = double.NaN;
                this.Height = double.NaN;
            }

            // Item lists are assigned before InitializeDataBindings attaches the selection
            // bindings, so each combo already has its entries when its binding is added.
            InitializeComboBoxes();
            InitializeDataBindings();
            
            // The handler is attached last. It runs on each later DataContext change, including
            // the first assignment of an intersection object, and is not called for the empty
            // context present during construction.
            this.DataContextChanged += UCDataContextChanged;
        }

        /// <summary>
        /// Locks or unlocks the input fields whenever a new object arrives in the DataContext.
        /// Output text blocks are not touched here.
        /// </summary>
        private void UCDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // If the new context is null or not a Ch12Intersection, nothing runs, and the controls
            // keep whatever enabled state the previous object left.
            if (this.DataContext != null && this.DataContext is Ch12Intersection)
            {
                // Worked case: IsChild true gives enabled false, so every control listed below is
                // greyed out; IsChild false gives enabled true. cboAnalysisYear, txtAADTmajor,
                // txtAADTminor and the observed-crash text boxes are not in this list, so they
                // stay editable for a child object too.
                bool enabled = !(this.DataContext as Ch12Intersection).IsChild;
                txtMajorStreet.IsEnabled = enabled;
                txtMinorStreet.IsEnabled = enabled;
                cboIntersectionType.IsEnabled = enabled;
                chkIntersectionLighting.IsEnabled = enabled;
                txtCi.IsEnabled = enabled;
                txtNumMajorApproachWLeftTurns.IsEnabled = enabled;
                txtNumMajorApproachWRightTurns.IsEnabled = enabled;
                txtNLTLanes.IsEnabled = enabled;
                txtNRTLanes.IsEnabled = enabled;
                txtNLTSigPh.IsEnabled = enabled;
                cboLeftTurnPhasing.IsEnabled = enabled;
                chkRedLightCameras.IsEnabled = enabled;
                txtPedVol.IsEnabled = enabled;
                txtNlanesx.IsEnabled = enabled;
                cboNBusStops.IsEnabled = enabled;
                chkSchoolsPresent.IsEnabled = enabled;
                cboNAlchEstb.IsEnabled = enabled;
                txtNNoRTOR.IsEnabled = enabled;

                // The override check box and the five local-value text boxes follow the same
                // IsChild rule. This works on top of their IsReadOnly bindings set in
                // InitializeDataBindings: a disabled box cannot be edited whatever OverrideLocals
                // is.
                chkOverride.IsEnabled = enabled;
                txtpni.IsEnabled = enabled;    
                txtpramvFI.IsEnabled = enabled;
                txtpramvPDO.IsEnabled = enabled;
                txtpremvFI.IsEnabled = enabled;
                txtpremvPDO.IsEnabled = enabled;
            }
        }

        /// <summary>
        /// Supplies the choices for the four combo boxes. It must run before their selection
        /// bindings are created in InitializeDataBindings.
        /// </summary>
        private void InitializeComboBoxes()
        {
            // Range(2005, 95) gives 2005 through 2099, which is 95 years. Each year string is both
            // key and value, for example "2024" maps to "2024". The range values are distinct, so
            // ToDictionary cannot hit a duplicate key.
            var years = Enumerable.Range(2005, 95)
                                .Select(c => c.ToString())
                                .ToDictionary(s => s, s => s);
            cboAnalysisYear.ItemsSource = years;
            // Gives an initial selection of the current calendar year as text. This happens before
            // the AnalysisYear binding is attached further down.
            cboAnalysisYear.SelectedItem = DateTime.Today.Year.ToString();

            // The intersection-type and signal-phasing lists are produced by
            // UIExtensions.GetBindingDictionary from the enum types passed as type arguments.
            cboIntersectionType.ItemsSource = UIExtensions.GetBindingDictionary<Ch12IntersectionTypes>();
            cboLeftTurnPhasing.ItemsSource = UIExtensions.GetBindingDictionary<Ch12SignalPhasingTypes>();
            // The bus-stop and alcohol-establishment choices are static lists on Ch12Intersection.
            // They are read once here, not per DataContext, so every object shown by this control
            // uses the same choices.
            cboNBusStops.ItemsSource = Ch12Intersection.NBusStopsList;
            cboNAlchEstb.ItemsSource = Ch12Intersection.NAlchEstbList;
        }

        /// <summary>
        /// Binds each element by property name as text. WPF resolves these names against the
        /// DataContext only at run time. A misspelled or renamed property gives no compile error;
        /// the element shows its fallback or nothing. Several properties (Ci, CMFcomb, Npedi,
        /// Nbikei, Nbi, Total_*, MVC_Nbimv_*, SVC_Nbisv_*) are bound to more than one element, so
        /// renaming one means updating every occurrence below.
        /// </summary>
        private void InitializeDataBindings()
        {
            // One instance of each converter is shared by all the bindings in this method that use
            // it.
            var invBoolConv = new InverseBoolConverter();
            var boolToVis = new System.Windows.Controls.BooleanToVisibilityConverter();

            // BooleanToVisibilityConverter maps true to Visible and false to Collapsed. The
            // FallbackValue applies when the path cannot be resolved, for example with no
            // DataContext, so this panel starts hidden until an object provides
            // IsIntersectionTypeUnsignalized.
            grdUnsignalized.SetBinding(Grid.VisibilityProperty, new Binding("IsIntersectionTypeUnsignalized")
            {
                Converter = boolToVis,
                ConverterParameter = "Collapsed",
                FallbackValue = "Collapsed"
            });
            // Same pattern for the signalized panel. Which of the two panels shows depends only on
            // the two flags the model exposes, not on any logic in this control.
            grdSignalized.SetBinding(Grid.VisibilityProperty, new Binding("IsIntersectionTypeSignalized")
            {
                Converter = boolToVis,
                ConverterParameter = "Collapsed",
                FallbackValue = "Collapsed"
            });

            // Attached after InitializeComboBoxes has set the year list and the initial selection.
            UIExtensions.BindComboBox(cboAnalysisYear, "AnalysisYear");

            // Street names use the NoConv helper. The AADT values below use the Long helper, and
            // most other inputs use BindTextBox, optionally with a display pattern such as "0.00".
            UIExtensions.BindTextBoxNoConv(txtMajorStreet, "MajorStreet");
            UIExtensions.BindTextBoxNoConv(txtMinorStreet, "MinorStreet");
            UIExtensions.BindComboBox(cboIntersectionType, "IntersectionType");
            UIExtensions.BindTextBoxLong(txtAADTmajor, "AADTmajor");
            UIExtensions.BindTextBoxLong(txtAADTminor, "AADTminor");
            UIExtensions.BindCheckBox(chkIntersectionLighting, "LightingPresent");
            UIExtensions.BindTextBox(txtCi, "Ci", "0.00");

            // The box named for left turns is bound to NMajApp and the one named for right turns
            // to NMinApp. When tracing a value, follow the property string rather than the control
            // name.
            UIExtensions.BindTextBox(txtNumMajorApproachWLeftTurns, "NMajApp");
            UIExtensions.BindTextBox(txtNumMajorApproachWRightTurns, "NMinApp");

            UIExtensions.BindTextBox(txtNLTLanes, "NLTLanes");
            UIExtensions.BindTextBox(txtNRTLanes, "NRTLanes");
            UIExtensions.BindTextBox(txtNLTSigPh, "NLTSigPh");
            UIExtensions.BindComboBox(cboLeftTurnPhasing, "SignalPhasing");
            UIExtensions.BindCheckBox(chkRedLightCameras, "CamerasPresent");

            UIExtensions.BindTextBox(txtPedVol, "PedVol");
            UIExtensions.BindTextBox(txtNlanesx, "Nlanesx");
            UIExtensions.BindComboBox(cboNBusStops, "NBusStops");
            UIExtensions.BindCheckBox(chkSchoolsPresent, "SchoolPresent");
            UIExtensions.BindComboBox(cboNAlchEstb, "NAlchEstb");
            UIExtensions.BindTextBox(txtNNoRTOR, "NNoRTOR");
            UIExtensions.BindCheckBox(chkOverride, "OverrideLocals");
            UIExtensions.BindTextBox(txtpni, "pni", "0.000");
            UIExtensions.BindTextBox(txtpramvFI, "pramvFI", "0.000");
            UIExtensions.BindTextBox(txtpramvPDO, "pramvPDO", "0.000");
            UIExtensions.BindTextBox(txtpremvFI, "premvFI", "0.000");
            UIExtensions.BindTextBox(txtpremvPDO, "premvPDO", "0.000");

            // Ties each local-value box's read-only state to OverrideLocals through
            // InverseBoolConverter. FallbackValue true keeps the boxes read-only whenever
            // OverrideLocals cannot be resolved, such as before any object is assigned.
            txtpni.SetBinding(TextBox.IsReadOnlyProperty, new Binding("OverrideLocals") { Converter = invBoolConv, FallbackValue = true });
            txtpramvFI.SetBinding(TextBox.IsReadOnlyProperty, new Binding("OverrideLocals") { Converter = invBoolConv, FallbackValue = true });
            txtpramvPDO.SetBinding(TextBox.IsReadOnlyProperty, new Binding("OverrideLocals") { Converter = invBoolConv, FallbackValue = true });
            txtpremvFI.SetBinding(TextBox.IsReadOnlyProperty, new Binding("OverrideLocals") { Converter = invBoolConv, FallbackValue = true });
            txtpremvPDO.SetBinding(TextBox.IsReadOnlyProperty, new Binding("OverrideLocals") { Converter = invBoolConv, FallbackValue = true });

            // Observed crash counts are editable inputs bound without a pattern. They are left out
            // of the IsChild enabling logic above.
            UIExtensions.BindTextBox(txtOCMVCFI, "Observed_MVC_FI");
            UIExtensions.BindTextBox(txtOCSVCFI, "Observed_SVC_FI");
            UIExtensions.BindTextBox(txtOCMVCPDO, "Observed_MVC_PDO");
            UIExtensions.BindTextBox(txtOCSVCPDO, "Observed_SVC_PDO");
            UIExtensions.BindTextBox(txtOCMVCTotal, "Observed_MVC_Total");
            UIExtensions.BindTextBox(txtOCSVCTotal, "Observed_SVC_Total");

            // The expected-per-year results go through BindTextBlockNonNeg, a different helper
            // from the BindTextBlock used for the other result fields.
            UIExtensions.BindTextBlockNonNeg(lblNexprs_FI, "NexpectedPerYr_FI", "0.0");
            UIExtensions.BindTextBlockNonNeg(lblNexprs_PDO, "NexpectedPerYr_PDO", "0.0");
            UIExtensions.BindTextBlockNonNeg(lblNexprs_Total, "NexpectedPerYr_Total", "0.0");

            // Total_FI, Total_PDO and Total_Total appear here with the pattern "0.0" and again
            // further down with "0.000", so the same value is displayed at two precisions on
            // different parts of the view.
            UIExtensions.BindTextBlock(lblTotal_FI1, "Total_FI", "0.0");
            UIExtensions.BindTextBlock(lblTotal_PDO1, "Total_PDO", "0.0");
            UIExtensions.BindTextBlock(lblTotal_Total1, "Total_Total", "0.0");

            // From here on, each multi-vehicle crash type (RE, HO, A, SS, OMVC) gets a FI, PDO and
            // Total field. The property names follow a Nbimv{severity}_{type} scheme.
            UIExtensions.BindTextBlock(lblNbimvFI_RE1, "NbimvFI_RE", "0.000");
            UIExtensions.BindTextBlock(lblNbimvPDO_RE1, "NbimvPDO_RE", "0.000");
            UIExtensions.BindTextBlock(lblNbimvTotal_RE1, "NbimvTotal_RE", "0.000");

            UIExtensions.BindTextBlock(lblNbimvFI_HO1, "NbimvFI_HO", "0.000");
            UIExtensions.BindTextBlock(lblNbimvPDO_HO1, "NbimvPDO_HO", "0.000");
            UIExtensions.BindTextBlock(lblNbimvTotal_HO1, "NbimvTotal_HO", "0.000");

            UIExtensions.BindTextBlock(lblNbimvFI_A1, "NbimvFI_A", "0.000");
            UIExtensions.BindTextBlock(lblNbimvPDO_A1, "NbimvPDO_A", "0.000");
            UIExtensions.BindTextBlock(lblNbimvTotal_A1, "NbimvTotal_A", "0.000");

            UIExtensions.BindTextBlock(lblNbimvFI_SS1, "NbimvFI_SS", "0.000");
            UIExtensions.BindTextBlock(lblNbimvPDO_SS1, "NbimvPDO_SS", "0.000");
            UIExtensions.BindTextBlock(lblNbimvTotal_SS1, "NbimvTotal_SS", "0.000");

            UIExtensions.BindTextBlock(lblNbimvFI_OMVC1, "NbimvFI_OMVC", "0.000");
            UIExtensions.BindTextBlock(lblNbimvPDO_OMVC1, "NbimvPDO_OMVC", "0.000");
            UIExtensions.BindTextBlock(lblNbimvTotal_OMVC1, "NbimvTotal_OMVC", "0.000");

            // The multi-vehicle subtotals are bound separately from the per-type rows above. This
            // control adds nothing itself; every shown number comes from the model.
            UIExtensions.BindTextBlock(lblMVC_Subtotal_FI, "MVC_Subtotal_FI", "0.000");
            UIExtensions.BindTextBlock(lblMVC_Subtotal_PDO, "MVC_Subtotal_PDO", "0.000");
            UIExtensions.BindTextBlock(lblMVC_Subtotal_Total, "MVC_Subtotal_Total", "0.000");
            
            // Single-vehicle rows use the same layout with a Nbisv{severity}_{type} scheme for PV,
            // An, FO, OO, OSVC and SVNC.
            UIExtensions.BindTextBlock(lblNbisvFI_PV1, "NbisvFI_PV", "0.000");
            UIExtensions.BindTextBlock(lblNbisvPDO_PV1, "NbisvPDO_PV", "0.000");
            UIExtensions.BindTextBlock(lblNbisvTotal_PV1, "NbisvTotal_PV", "0.000");

            UIExtensions.BindTextBlock(lblNbisvFI_An1, "NbisvFI_An", "0.000");
            UIExtensions.BindTextBlock(lblNbisvPDO_An1, "NbisvPDO_An", "0.000");
            UIExtensions.BindTextBlock(lblNbisvTotal_An1, "NbisvTotal_An", "0.000");

            UIExtensions.BindTextBlock(lblNbisvFI_FO1, "NbisvFI_FO", "0.000");
            UIExtensions.BindTextBlock(lblNbisvPDO_FO1, "NbisvPDO_FO", "0.000");
            UIExtensions.BindTextBlock(lblNbisvTotal_FO1, "NbisvTotal_FO", "0.000");

            UIExtensions.BindTextBlock(lblNbisvFI_OO1, "NbisvFI_OO", "0.000");
            UIExtensions.BindTextBlock(lblNbisvPDO_OO1, "NbisvPDO_OO", "0.000");
            UIExtensions.BindTextBlock(lblNbisvTotal_OO1, "NbisvTotal_OO", "0.000");

            UIExtensions.BindTextBlock(lblNbisvFI_OSVC1, "NbisvFI_OSVC", "0.000");
            UIExtensions.BindTextBlock(lblNbisvPDO_OSVC1, "NbisvPDO_OSVC", "0.000");
            UIExtensions.BindTextBlock(lblNbisvTotal_OSVC1, "NbisvTotal_OSVC", "0.000");

            UIExtensions.BindTextBlock(lblNbisvFI_SVNC1, "NbisvFI_SVNC", "0.000");
            UIExtensions.BindTextBlock(lblNbisvPDO_SVNC1, "NbisvPDO_SVNC", "0.000");
            UIExtensions.BindTextBlock(lblNbisvTotal_SVNC1, "NbisvTotal_SVNC", "0.000");

            // Npedi and Nbikei each fill both the FI column and the Total column of their rows, so
            // those two cells always show the same value.
            UIExtensions.BindTextBlock(lblNpedi11, "Npedi", "0.000");
            UIExtensions.BindTextBlock(lblNpedi_Total1, "Npedi", "0.000");

            UIExtensions.BindTextBlock(lblNbikei11, "Nbikei", "0.000");
            UIExtensions.BindTextBlock(lblNbikei_Total1, "Nbikei", "0.000");

            UIExtensions.BindTextBlock(lblSVC_Subtotal_FI, "SVC_Subtotal_FI", "0.000");
            UIExtensions.BindTextBlock(lblSVC_Subtotal_PDO, "SVC_Subtotal_PDO", "0.000");
            UIExtensions.BindTextBlock(lblSVC_Subtotal_Total, "SVC_Subtotal_Total", "0.000");

            // Second display of the grand totals, at three decimals instead of the one decimal
            // used earlier.
            UIExtensions.BindTextBlock(lblTotal_FI2, "Total_FI", "0.000");
            UIExtensions.BindTextBlock(lblTotal_PDO2, "Total_PDO", "0.000");
            UIExtensions.BindTextBlock(lblTotal_Total2, "Total_Total", "0.000");

            UIExtensions.BindTextBlock(lblCMFcomb, "CMFcomb", "0.00");
            UIExtensions.BindTextBlock(lblCMF6i, "CMF6i", "0.00");
            UIExtensions.BindTextBlock(lblCMF5i, "CMF5i", "0.00");
            UIExtensions.BindTextBlock(lblCMF4i, "CMF4i", "0.00");
            UIExtensions.BindTextBlock(lblCMF3i, "CMF3i", "0.00");
            UIExtensions.BindTextBlock(lblCMF2i, "CMF2i", "0.00");
            UIExtensions.BindTextBlock(lblCMF1i, "CMF1i", "0.00");

            // The next three blocks fill the multi-vehicle worksheet for PDO, FI and Total. Each
            // repeats Ci and CMFcomb in its own labels (lblCi1 to lblCi3, lblCMFComb1 to
            // lblCMFComb3) beside the intermediate values.
            UIExtensions.BindTextBlock(lblMVC_Nbimv_PDO, "MVC_Nbimv_PDO", "0.000");
            UIExtensions.BindTextBlock(lblCi3, "Ci", "0.00");
            UIExtensions.BindTextBlock(lblCMFComb3, "CMFcomb", "0.00");
            UIExtensions.BindTextBlock(lblMVC_AdjNbimv_PDO, "MVC_AdjNbimv_PDO", "0.000");
            UIExtensions.BindTextBlock(lblMVC_TotalCrashes_PDO, "MVC_TotalCrashes_PDO", "0.000");
            UIExtensions.BindTextBlock(lblMVC_IniNbimv_PDO, "MVC_IniNbimv_PDO", "0.000");
            UIExtensions.BindTextBlock(lblMVC_k_PDO, "MVC_k_PDO", "0.00");

            UIExtensions.BindTextBlock(lblMVC_Nbimv_FI, "MVC_Nbimv_FI", "0.000");
            UIExtensions.BindTextBlock(lblCi2, "Ci", "0.00");
            UIExtensions.BindTextBlock(lblCMFComb2, "CMFcomb", "0.00");
            UIExtensions.BindTextBlock(lblMVC_AdjNbimv_FI, "MVC_AdjNbimv_FI", "0.000");
            UIExtensions.BindTextBlock(lblMVC_TotalCrashes_FI, "MVC_TotalCrashes_FI", "0.000");
            UIExtensions.BindTextBlock(lblMVC_IniNbimv_FI, "MVC_IniNbimv_FI", "0.000");
            UIExtensions.BindTextBlock(lblMVC_k_FI, "MVC_k_FI", "0.00");

            UIExtensions.BindTextBlock(lblMVC_Nbimv_Total, "MVC_Nbimv_Total", "0.000");
            UIExtensions.BindTextBlock(lblCi1, "Ci", "0.00");
            UIExtensions.BindTextBlock(lblCMFComb1, "CMFcomb", "0.00");
            UIExtensions.BindTextBlock(lblMVC_AdjNbimv_Total, "MVC_AdjNbimv_Total", "0.000");
            UIExtensions.BindTextBlock(lblMVC_TotalCrashes_Total, "MVC_TotalCrashes_Total", "0.000");
            UIExtensions.BindTextBlock(lblMVC_IniNbimv_Total, "MVC_IniNbimv_Total", "0.000");
            UIExtensions.BindTextBlock(lblMVC_k_Total, "MVC_k_Total", "0.00");
            // Only the a, b and c values are bound here, for Total, FI and PDO, at two decimals.
            // The k values are bound within each severity block above.
            UIExtensions.BindTextBlock(lblMVC_a_Total, "MVC_a_Total", "0.00");
            UIExtensions.BindTextBlock(lblMVC_b_Total, "MVC_b_Total", "0.00");
            UIExtensions.BindTextBlock(lblMVC_c_Total, "MVC_c_Total", "0.00");

            UIExtensions.BindTextBlock(lblMVC_a_FI, "MVC_a_FI", "0.00");
            UIExtensions.BindTextBlock(lblMVC_b_FI, "MVC_b_FI", "0.00");
            UIExtensions.BindTextBlock(lblMVC_c_FI, "MVC_c_FI", "0.00");

            UIExtensions.BindTextBlock(lblMVC_a_PDO, "MVC_a_PDO", "0.00");
            UIExtensions.BindTextBlock(lblMVC_b_PDO, "MVC_b_PDO", "0.00");
            UIExtensions.BindTextBlock(lblMVC_c_PDO, "MVC_c_PDO", "0.00");

            // Proportion table for multi-vehicle crashes: each PropCollision value is shown next
            // to the Nbimv figure for the same type and severity.
            UIExtensions.BindTextBlock(lblNbimvPDO_OMVC, "NbimvPDO_OMVC", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionPDO_OMVC, "PropCollisionPDO_OMVC", "0.000");
            UIExtensions.BindTextBlock(lblNbimvFI_OMVC, "NbimvFI_OMVC", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_OMVC, "PropCollisionFI_OMVC", "0.000");


            UIExtensions.BindTextBlock(lblNbimvTotal_SS, "NbimvTotal_SS", "0.000");
            UIExtensions.BindTextBlock(lblNbimvPDO_SS, "NbimvPDO_SS", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionPDO_SS, "PropCollisionPDO_SS", "0.000");
            UIExtensions.BindTextBlock(lblNbimvFI_SS, "NbimvFI_SS", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_SS, "PropCollisionFI_SS", "0.000");


            UIExtensions.BindTextBlock(lblNbimvTotal_A, "NbimvTotal_A", "0.000");
            UIExtensions.BindTextBlock(lblNbimvPDO_A, "NbimvPDO_A", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionPDO_A, "PropCollisionPDO_A", "0.000");
            UIExtensions.BindTextBlock(lblNbimvFI_A, "NbimvFI_A", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_A, "PropCollisionFI_A", "0.000");

            UIExtensions.BindTextBlock(lblNbimvTotal_HO, "NbimvTotal_HO", "0.000");
            UIExtensions.BindTextBlock(lblNbimvPDO_HO, "NbimvPDO_HO", "0.000");


            UIExtensions.BindTextBlock(lblNbimvTotal_RE, "NbimvTotal_RE", "0.000");
            UIExtensions.BindTextBlock(lblNbimvPDO_RE, "NbimvPDO_RE", "0.000");

            UIExtensions.BindTextBlock(lblMVC_Nbimv_Total1, "MVC_Nbimv_Total", "0.000");
            UIExtensions.BindTextBlock(lblMVC_Nbimv_PDO1, "MVC_Nbimv_PDO", "0.000");

            // The Total proportion cells are fixed text, not bound. They are set once here and
            // never change with the DataContext, unlike the per-type proportions beside them.
            lblPropCollisionFI_Total.Text = "1.000";
            UIExtensions.BindTextBlock(lblMVC_Nbimv_FI1, "MVC_Nbimv_FI", "0.000");

            lblPropCollisionPDO_Total.Text = "1.000";

            // Remaining rear-end and head-on proportion cells. Their Total-column counterparts
            // were bound in the block above.
            UIExtensions.BindTextBlock(lblPropCollisionFI_RE, "PropCollisionFI_RE", "0.000");
            UIExtensions.BindTextBlock(lblNbimvFI_RE, "NbimvFI_RE", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionPDO_RE, "PropCollisionPDO_RE", "0.000");


            UIExtensions.BindTextBlock(lblPropCollisionFI_HO, "PropCollisionFI_HO", "0.000");
            UIExtensions.BindTextBlock(lblNbimvFI_HO, "NbimvFI_HO", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionPDO_HO, "PropCollisionPDO_HO", "0.000");
           
            UIExtensions.BindTextBlock(lblNbimvTotal_OMVC, "NbimvTotal_OMVC", "0.000");


            // The single-vehicle worksheet follows, with the same PDO, FI and Total layout as the
            // multi-vehicle one and its own Ci labels lblCi4 to lblCi6.
            UIExtensions.BindTextBlock(lblSVC_Nbisv_PDO, "SVC_Nbisv_PDO", "0.000");
            UIExtensions.BindTextBlock(lblCi6, "Ci", "0.00");
            UIExtensions.BindTextBlock(lblCMFComb6, "CMFcomb", "0.00");
            UIExtensions.BindTextBlock(lblSVC_AdjNbisv_PDO, "SVC_AdjNbisv_PDO", "0.000");
            UIExtensions.BindTextBlock(lblSVC_TotalCrashes_PDO, "SVC_TotalCrashes_PDO", "0.000");
            UIExtensions.BindTextBlock(lblSVC_IniNbisv_PDO, "SVC_IniNbisv_PDO", "0.000");
            UIExtensions.BindTextBlock(lblSVC_k_PDO, "SVC_k_PDO", "0.00");

            UIExtensions.BindTextBlock(lblSVC_Nbisv_FI, "SVC_Nbisv_FI", "0.000");
            UIExtensions.BindTextBlock(lblCi5, "Ci", "0.00");
            UIExtensions.BindTextBlock(lblCMFComb5, "CMFcomb", "0.00");
            UIExtensions.BindTextBlock(lblSVC_AdjNbisv_FI, "SVC_AdjNbisv_FI", "0.000");
            UIExtensions.BindTextBlock(lblSVC_TotalCrashes_FI, "SVC_TotalCrashes_FI", "0.000");
            UIExtensions.BindTextBlock(lblSVC_IniNbisv_FI, "SVC_IniNbisv_FI", "0.000");
            UIExtensions.BindTextBlock(lblSVC_k_FI, "SVC_k_FI", "0.00");

            UIExtensions.BindTextBlock(lblSVC_Nbisv_Total, "SVC_Nbisv_Total", "0.000");
            UIExtensions.BindTextBlock(lblCi4, "Ci", "0.00");
            UIExtensions.BindTextBlock(lblCMFComb4, "CMFcomb", "0.00");
            UIExtensions.BindTextBlock(lblSVC_AdjNbisv_Total, "SVC_AdjNbisv_Total", "0.000");
            UIExtensions.BindTextBlock(lblSVC_TotalCrashes_Total, "SVC_TotalCrashes_Total", "0.000");
            UIExtensions.BindTextBlock(lblSVC_IniNbisv_Total, "SVC_IniNbisv_Total", "0.000");
            UIExtensions.BindTextBlock(lblSVC_k_Total, "SVC_k_Total", "0.00");
            UIExtensions.BindTextBlock(lblSVC_a_Total, "SVC_a_Total", "0.00");
            UIExtensions.BindTextBlock(lblSVC_b_Total, "SVC_b_Total", "0.00");
            UIExtensions.BindTextBlock(lblSVC_c_Total, "SVC_c_Total", "0.00");

            UIExtensions.BindTextBlock(lblSVC_a_FI, "SVC_a_FI", "0.00");
            UIExtensions.BindTextBlock(lblSVC_b_FI, "SVC_b_FI", "0.00");
            UIExtensions.BindTextBlock(lblSVC_c_FI, "SVC_c_FI", "0.00");

            UIExtensions.BindTextBlock(lblSVC_a_PDO, "SVC_a_PDO", "0.00");
            UIExtensions.BindTextBlock(lblSVC_b_PDO, "SVC_b_PDO", "0.00");
            UIExtensions.BindTextBlock(lblSVC_c_PDO, "SVC_c_PDO", "0.00");


            // Proportion table for single-vehicle crash types, following the same Nbisv and
            // PropCollision pairing as the multi-vehicle table.
            UIExtensions.BindTextBlock(lblNbisvTotal_SVNC, "NbisvTotal_SVNC", "0.000");
            UIExtensions.BindTextBlock(lblNbisvPDO_SVNC, "NbisvPDO_SVNC", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionPDO_SVNC, "PropCollisionPDO_SVNC", "0.000");
            UIExtensions.BindTextBlock(lblNbisvFI_SVNC, "NbisvFI_SVNC", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_SVNC, "PropCollisionFI_SVNC", "0.000");


            UIExtensions.BindTextBlock(lblNbisvTotal_OSVC, "NbisvTotal_OSVC", "0.000");
            UIExtensions.BindTextBlock(lblNbisvPDO_OSVC, "NbisvPDO_OSVC", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionPDO_OSVC, "PropCollisionPDO_OSVC", "0.000");
            UIExtensions.BindTextBlock(lblNbisvFI_OSVC, "NbisvFI_OSVC", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_OSVC, "PropCollisionFI_OSVC", "0.000");


            UIExtensions.BindTextBlock(lblNbisvTotal_OO, "NbisvTotal_OO", "0.000");
            UIExtensions.BindTextBlock(lblNbisvPDO_OO, "NbisvPDO_OO", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionPDO_OO, "PropCollisionPDO_OO", "0.000");
            UIExtensions.BindTextBlock(lblNbisvFI_OO, "NbisvFI_OO", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_OO, "PropCollisionFI_OO", "0.000");


            UIExtensions.BindTextBlock(lblNbisvTotal_FO, "NbisvTotal_FO", "0.000");
            UIExtensions.BindTextBlock(lblNbisvPDO_FO, "NbisvPDO_FO", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionPDO_FO, "PropCollisionPDO_FO", "0.000");
            UIExtensions.BindTextBlock(lblNbisvFI_FO, "NbisvFI_FO", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_FO, "PropCollisionFI_FO", "0.000");


            UIExtensions.BindTextBlock(lblNbisvTotal_An, "NbisvTotal_An", "0.000");
            UIExtensions.BindTextBlock(lblNbisvPDO_An, "NbisvPDO_An", "0.000");


            UIExtensions.BindTextBlock(lblNbisvTotal_PV, "NbisvTotal_PV", "0.000");
            UIExtensions.BindTextBlock(lblNbisvPDO_PV, "NbisvPDO_PV", "0.000");


            UIExtensions.BindTextBlock(lblSVC_Nbisv_Total1, "SVC_Nbisv_Total", "0.000");
            UIExtensions.BindTextBlock(lblSVC_Nbisv_PDO1, "SVC_Nbisv_PDO", "0.000");

            lblPropCollisionFI_Total1.Text = "1.000";
            UIExtensions.BindTextBlock(lblSVC_Nbisv_FI1, "SVC_Nbisv_FI", "0.000");

            lblPropCollisionPDO_Total1.Text = "1.000";

            UIExtensions.BindTextBlock(lblPropCollisionFI_PV, "PropCollisionFI_PV", "0.000");
            UIExtensions.BindTextBlock(lblNbisvFI_PV, "NbisvFI_PV", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionPDO_PV, "PropCollisionPDO_PV", "0.000");


            UIExtensions.BindTextBlock(lblPropCollisionFI_An, "PropCollisionFI_An", "0.000");
            UIExtensions.BindTextBlock(lblNbisvFI_An, "NbisvFI_An", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionPDO_An, "PropCollisionPDO_An", "0.000");
            

            // Pedestrian section: Npedi, Ci and fpedi are shown here. Npedi and Ci are each bound
            // again to further labels below.
            UIExtensions.BindTextBlock(lblNpedi, "Npedi", "0.000");
            UIExtensions.BindTextBlock(lblNpedi1, "Npedi", "0.000");
            UIExtensions.BindTextBlock(lblCi8, "Ci", "0.00");
            UIExtensions.BindTextBlock(lblCi7, "Ci", "0.00");
            UIExtensions.BindTextBlock(lblfpedi, "fpedi", "0.000");


            // MVC_Nbimv_Total and SVC_Nbisv_Total are displayed once more next to Nbi. This
            // control does not combine them into Nbi itself; it only binds the model's Nbi
            // property.
            UIExtensions.BindTextBlock(lblMVC_Nbimv_Total2, "MVC_Nbimv_Total", "0.000");
            UIExtensions.BindTextBlock(lblSVC_Nbisv_Total2, "SVC_Nbisv_Total", "0.000");

            UIExtensions.BindTextBlock(lblNbi, "Nbi", "0.000");

            
            // The pedestrian factor set uses the names CMFcomb_VPC and CMF1p to CMF3p, which are
            // separate properties from the intersection CMFcomb and CMF1i to CMF6i above.
            UIExtensions.BindTextBlock(lblCMFcomb_VPC, "CMFcomb_VPC", "0.00");
            UIExtensions.BindTextBlock(lblCMF1p, "CMF1p", "0.00");
            UIExtensions.BindTextBlock(lblCMF2p, "CMF2p", "0.00");
            UIExtensions.BindTextBlock(lblCMF3p, "CMF3p", "0.00");

            UIExtensions.BindTextBlock(lblNpedi3, "Npedi", "0.000");
            UIExtensions.BindTextBlock(lblCi10, "Ci", "0.00");
            UIExtensions.BindTextBlock(lblNpedi2, "Npedi", "0.000");
            UIExtensions.BindTextBlock(lblCi9, "Ci", "0.00");
            UIExtensions.BindTextBlock(lblCMFcomb_VPC1, "CMFcomb_VPC", "0.00");
            // The pedestrian base value and its k, a, b, c, d and e inputs are shown at three
            // decimals, one more than the a, b and c figures of the crash worksheets.
            UIExtensions.BindTextBlock(lblVPC_Npedbase, "VPC_Npedbase", "0.000");
            UIExtensions.BindTextBlock(lblVPC_k_Total, "VPC_k_Total", "0.000");
            UIExtensions.BindTextBlock(lblVPC_e_Total, "VPC_e_Total", "0.000");
            UIExtensions.BindTextBlock(lblVPC_d_Total, "VPC_d_Total", "0.000");
            UIExtensions.BindTextBlock(lblVPC_a_Total, "VPC_a_Total", "0.000");
            UIExtensions.BindTextBlock(lblVPC_b_Total, "VPC_b_Total", "0.000");
            UIExtensions.BindTextBlock(lblVPC_c_Total, "VPC_c_Total", "0.000");

            // Bicycle section: Nbikei, Ci, fbikei and Nbi, with Nbi bound a second time as
            // lblNbi1.
            UIExtensions.BindTextBlock(lblNbikei, "Nbikei", "0.000");
            UIExtensions.BindTextBlock(lblCi12, "Ci", "0.00");
            UIExtensions.BindTextBlock(lblNbikei1, "Nbikei", "0.000");
            UIExtensions.BindTextBlock(lblCi11, "Ci", "0.00");
            UIExtensions.BindTextBlock(lblfbikei, "fbikei", "0.000");
            UIExtensions.BindTextBlock(lblNbi1, "Nbi", "0.000");


            // Last repeat of the single- and multi-vehicle totals for the bicycle part of the
            // view. Removing any of these repeated bindings leaves that label blank rather than
            // copying from another one.
            UIExtensions.BindTextBlock(lblSVC_Nbisv_Total3, "SVC_Nbisv_Total", "0.000");
            UIExtensions.BindTextBlock(lblMVC_Nbimv_Total3, "MVC_Nbimv_Total", "0.000");
           
        }

        #endregion Constructors
    }
}
