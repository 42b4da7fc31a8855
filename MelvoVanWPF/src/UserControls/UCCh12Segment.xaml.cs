/*
 * Runs a WPF user control whose named fields edit the inputs of a Ch12Segment and show its
 * computed crash figures. The constructor works in a fixed order: the XAML-generated controls are
 * created, the fixed size is released to layout, combo boxes get their item lists, every control
 * is bound by property name to whatever DataContext arrives later, and only then is the
 * DataContextChanged handler attached. The DataContext is the one piece of shared state: all
 * bindings resolve against it, and the handler reads its IsChild flag to lock or unlock most input
 * fields. Nothing is computed here; apart from four labels fixed at "1.000", every result label
 * only mirrors a property of the bound segment.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using MelvoVanWPF.Common;
using MelvoVan.Core.Ch12;

namespace MelvoVanWPF.UserControls
{
    public partial class UCCh12Segment
    {
        /// <summary>
        /// Each step below relies on the controls declared in the XAML, so the order of these calls
        /// matters.
        /// </summary>
        public UCCh12Segment()
        {
            // InitializeComponent creates and assigns the named fields such as txtL and
            // cboRoadType; any of the calls below made before it would find those fields still
            // null.
            InitializeComponent();

            // The check keeps the XAML Width and Height while the control is shown in the Visual
            // Studio designer, so the design surface still has a fixed size to draw.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                //NaN deems container to not require the size of the child
                Width = double.NaN;
                // double.NaN is WPF's Auto value, so both dimensions set in XAML are dropped at
                // run time and the parent's layout decides the final size.
                Height = double.NaN;
            }

            // Item lists are filled before the bindings are attached, so a bound selection has
            // entries to match once a DataContext arrives.
            InitializeComboBoxes();
            // The bindings are only attached here; they show values once a DataContext is set, and
            // the fallback on the read-only bindings covers the time before that.
            InitializeDataBindings();
            // The handler is attached last and runs only on later DataContext changes; until the
            // first one, every input keeps the IsEnabled value it has in the XAML.
            DataContextChanged += UCDataContextChanged;
        }

        /// <summary>
        /// Any DataContext that is null or not a Ch12Segment skips the block, so the inputs keep
        /// whatever enabled state the previous segment left them in. Only the 24 controls listed
        /// are affected: txtAADT, cboAnalysisYear, the observed-crash boxes and the result labels
        /// are never touched here, so they stay editable for a child segment too.
        /// </summary>
        void UCDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            //Enable / Disable controls based on whether the segment is a child of an intersection or not.
            if (DataContext != null && DataContext is Ch12Segment)
            {
                // Example: a segment with IsChild true gives isEditable false and disables all 24
                // inputs below; a segment with IsChild false enables them again.
                var isEditable = !((Ch12Segment)DataContext).IsChild;
                txtRoadwayName.IsEnabled = isEditable;
                cboRoadType.IsEnabled = isEditable;
                txtL.IsEnabled = isEditable;
                cboTypeParking.IsEnabled = isEditable;
                cboLandUse.IsEnabled = isEditable;
                txtCurbL.IsEnabled = isEditable;
                cboMW.IsEnabled = isEditable;
                chkLightingPresent.IsEnabled = isEditable;
                chkAutoSpeedEnf.IsEnabled = isEditable;
                txtMajComDr.IsEnabled = isEditable;
                txtMinComDr.IsEnabled = isEditable;
                txtMajIndDr.IsEnabled = isEditable;
                txtMinIndDr.IsEnabled = isEditable;
                txtMajResDr.IsEnabled = isEditable;
                txtMinResDr.IsEnabled = isEditable;
                txtOtherDr.IsEnabled = isEditable;
                cboSpeedCategory.IsEnabled = isEditable;
                txtRFODensity.IsEnabled = isEditable;
                txtOffset.IsEnabled = isEditable;
                txtCr.IsEnabled = isEditable;
                // Disabling chkOverride also freezes OverrideLocals from the UI, and with it the
                // read-only state of the three local-value boxes bound to that flag.
                chkOverride.IsEnabled = isEditable;
                txtpinr.IsEnabled = isEditable;
                txtppnr.IsEnabled = isEditable;
                txtpnr.IsEnabled = isEditable;
            }
        }

        /// <summary>
        /// Sets only item sources and one starting selection; the bound selected values come later
        /// from InitializeDataBindings.
        /// </summary>
        private void InitializeComboBoxes()
        {
            // Enumerable.Range(2005, 95) yields 2005 through 2099 (2005 + 95 - 1). Key and value
            // are the same year string, so whichever side of each pair the combo box uses for
            // display or value, it gives the same text.
            var years =
                Enumerable.Range(2005, 95).Select(c => c.ToString()).ToDictionary(s => s, s => s);
            cboAnalysisYear.ItemsSource = years;
            cboAnalysisYear.SelectedItem = DateTime.Today.Year.ToString();
            // These three lists come from the UIExtensions helper using the type argument, so the
            // RoadType, TypeParking and LandUse properties bound later are read against the same
            // types.
            cboRoadType.ItemsSource = UIExtensions.GetBindingDictionary<Ch12RoadTypes>();
            cboTypeParking.ItemsSource = UIExtensions.GetBindingDictionary<ParkingTypes>();
            cboLandUse.ItemsSource = UIExtensions.GetBindingDictionary<LandUseTypes>();
            // Median width and speed category options are static members of Ch12Segment, so every
            // instance of this control uses the same lists.
            cboMW.ItemsSource = Ch12Segment.MedianWidthTypes;
            cboSpeedCategory.ItemsSource = Ch12Segment.SpeedCategoryTypes;
        }

        /// <summary>
        /// Every binding below uses a property-name string resolved against the DataContext at
        /// runtime. A renamed or misspelled property does not fail to compile or throw; WPF just
        /// leaves that field showing no value. Several properties (L, Cr, CMFcomb, Npedr, Nbiker,
        /// Nbr and some subtotals) feed more than one label because the same value appears in
        /// several result panels; changing the property's name means updating every copy.
        /// </summary>
        public void InitializeDataBindings()
        {
            // One converter instance is shared by the three read-only bindings below.
            var binInverse = new InverseBoolConverter();
            // The selection binds to AnalysisYear, which draws its choices from the 2005–2099 year
            // strings filled in above.
            cboAnalysisYear.BindComboBox("AnalysisYear");
            // The segment name is text, so it uses the NoConv variant of the helper rather than
            // the numeric ones used for the other boxes.
            txtRoadwayName.BindTextBoxNoConv("SegmentName");
            cboRoadType.BindComboBox("RoadType");
            // The second argument is a display pattern; L is shown to three decimals here but to
            // two decimals in the lblL result labels.
            txtL.BindTextBox("L", "0.000");
            // AADT has its own Long variant of the helper, unlike every other numeric input box in
            // this control.
            txtAADT.BindTextBoxLong("AADT");
            cboTypeParking.BindComboBox("TypeParking");
            cboLandUse.BindComboBox("LandUse");
            txtCurbL.BindTextBox("CurbL", "0.000");
            cboMW.BindComboBox("MW");
            chkLightingPresent.BindCheckBox("LightingPresent");
            chkAutoSpeedEnf.BindCheckBox("AutoSpeedEnf");
            // The seven driveway-count boxes are bound without a display pattern, and the matching
            // labels further down also have none.
            txtMajComDr.BindTextBox("MajComDr");
            txtMinComDr.BindTextBox("MinComDr");
            txtMajIndDr.BindTextBox("MajIndDr");
            txtMinIndDr.BindTextBox("MinIndDr");
            txtMajResDr.BindTextBox("MajResDr");
            txtMinResDr.BindTextBox("MinResDr");
            txtOtherDr.BindTextBox("OtherDr");
            cboSpeedCategory.BindComboBox("SpeedCategory");
            txtRFODensity.BindTextBox("RFODensity");
            txtOffset.BindTextBox("Offset");
            txtCr.BindTextBox("Cr", "0.000");
            chkOverride.BindCheckBox("OverrideLocals");
            // These three local values and the chkOverride check box form one group: the boxes are
            // editable only while OverrideLocals is true.
            txtpinr.BindTextBox("pinr", "0.000");
            txtppnr.BindTextBox("ppnr", "0.000");
            txtpnr.BindTextBox("pnr", "0.000");
            //Make TextBoxes read-only based on CheckBox
            txtpinr.SetBinding(TextBoxBase.IsReadOnlyProperty,
                new Binding("OverrideLocals") { Converter = binInverse, FallbackValue = true });
            // Example: ticking chkOverride sets OverrideLocals to true, the inverse converter
            // turns it into IsReadOnly false and txtppnr becomes editable. When the path can't be
            // resolved, for example with no DataContext, FallbackValue true keeps the box
            // read-only.
            txtppnr.SetBinding(TextBoxBase.IsReadOnlyProperty,
                new Binding("OverrideLocals") { Converter = binInverse, FallbackValue = true });
            txtpnr.SetBinding(TextBoxBase.IsReadOnlyProperty,
                new Binding("OverrideLocals") { Converter = binInverse, FallbackValue = true });

            //Observed Crashes
            txtOCMVCNDFI.BindTextBox("Observed_MVCND_FI");
            // Observed crash counts are TextBoxes and are not in the list the DataContextChanged
            // handler disables, so they stay editable for child segments as well.
            txtOCMVCDFI.BindTextBox("Observed_MVCD_FI");
            txtOCSVCFI.BindTextBox("Observed_SVC_FI");
            txtOCMVCNDPDO.BindTextBox("Observed_MVCND_PDO");
            txtOCMVCDPDO.BindTextBox("Observed_MVCD_PDO");
            txtOCSVCPDO.BindTextBox("Observed_SVC_PDO");
            txtOCMVCNDTotal.BindTextBox("Observed_MVCND_Total");
            txtOCMVCDTotal.BindTextBox("Observed_MVCD_Total");
            txtOCSVCTotal.BindTextBox("Observed_SVC_Total");

            //Summary Results
            lblNexprs_FI.BindTextBlockNonNeg("NexpectedPerYr_FI", "0.0");
            // The expected-per-year results are the only ones bound through the NonNeg variant;
            // all other result labels use plain BindTextBlock.
            lblNexprs_PDO.BindTextBlockNonNeg("NexpectedPerYr_PDO", "0.0");
            lblNexprs_Total.BindTextBlockNonNeg("NexpectedPerYr_Total", "0.0");
            // Total_FI, Total_PDO and Total_Total are bound here to one decimal and again further
            // down to three decimals, so the two panels show the same value at different
            // precision.
            lblTotal_FI1.BindTextBlock("Total_FI", "0.0");
            lblTotal_PDO1.BindTextBlock("Total_PDO", "0.0");
            lblTotal_Total1.BindTextBlock("Total_Total", "0.0");
            // Three labels repeat L to two decimals, one per result row.
            lblL1.BindTextBlock("L", "0.00");
            lblL2.BindTextBlock("L", "0.00");
            lblL3.BindTextBlock("L", "0.00");
            lblCrashRateFI.BindTextBlock("CrashRateFI", "0.0");
            lblCrashRatePDO.BindTextBlock("CrashRatePDO", "0.0");
            lblCrashRateTotal.BindTextBlock("CrashRateTotal", "0.0");

            //Crash Severity Distribution
            lblMVCD_Nbrdwy_Total1.BindTextBlock("MVCD_Nbrdwy_Total", "0.000");
            // These first-panel labels carry a trailing 1 in their names; the same properties are
            // bound again to the unsuffixed labels in the calibration section.
            lblMVCD_Nbrdwy_PDO1.BindTextBlock("MVCD_Nbrdwy_PDO", "0.000");
            lblMVCD_Nbrdwy_FI1.BindTextBlock("MVCD_Nbrdwy_FI", "0.000");

            lblNbrmvTotal_SOD1.BindTextBlock("NbrmvTotal_SOD", "0.000");
            lblNbrmvPDO_SOD1.BindTextBlock("NbrmvPDO_SOD", "0.000");
            lblNbrmvFI_SOD1.BindTextBlock("NbrmvFI_SOD", "0.000");

            lblNbrmvFI_RE1.BindTextBlock("NbrmvFI_RE", "0.000");
            lblNbrmvPDO_RE1.BindTextBlock("NbrmvPDO_RE", "0.000");
            lblNbrmvTotal_RE1.BindTextBlock("NbrmvTotal_RE", "0.000");

            lblNbrmvFI_HO1.BindTextBlock("NbrmvFI_HO", "0.000");
            lblNbrmvPDO_HO1.BindTextBlock("NbrmvPDO_HO", "0.000");
            lblNbrmvTotal_HO1.BindTextBlock("NbrmvTotal_HO", "0.000");

            lblNbrmvFI_A1.BindTextBlock("NbrmvFI_A", "0.000");
            lblNbrmvPDO_A1.BindTextBlock("NbrmvPDO_A", "0.000");
            lblNbrmvTotal_A1.BindTextBlock("NbrmvTotal_A", "0.000");

            lblNbrmvFI_SSD1.BindTextBlock("NbrmvFI_SSD", "0.000");
            lblNbrmvPDO_SSD1.BindTextBlock("NbrmvPDO_SSD", "0.000");
            lblNbrmvTotal_SSD1.BindTextBlock("NbrmvTotal_SSD", "0.000");

            // Label names ending in OMVC are bound to properties ending in _O, so the control name
            // can't be used to find the property; the same holds for the other OMVC labels below.
            lblNbrmvFI_OMVC1.BindTextBlock("NbrmvFI_O", "0.000");
            lblNbrmvPDO_OMVC1.BindTextBlock("NbrmvPDO_O", "0.000");
            lblNbrmvTotal_OMVC1.BindTextBlock("NbrmvTotal_O", "0.000");

            // Multi-vehicle subtotals have their own properties here rather than being summed in
            // the UI.
            lblMVC_Subtotal_FI.BindTextBlock("MVC_Subtotal_FI", "0.000");
            lblMVC_Subtotal_PDO.BindTextBlock("MVC_Subtotal_PDO", "0.000");
            lblMVC_Subtotal_Total.BindTextBlock("MVC_Subtotal_Total", "0.000");

            lblNbrsvFI_An1.BindTextBlock("NbrsvFI_An", "0.000");
            lblNbrsvPDO_An1.BindTextBlock("NbrsvPDO_An", "0.000");
            lblNbrsvTotal_An1.BindTextBlock("NbrsvTotal_An", "0.000");

            lblNbrsvFI_FO1.BindTextBlock("NbrsvFI_FO", "0.000");
            lblNbrsvPDO_FO1.BindTextBlock("NbrsvPDO_FO", "0.000");
            lblNbrsvTotal_FO1.BindTextBlock("NbrsvTotal_FO", "0.000");

            lblNbrsvFI_OO1.BindTextBlock("NbrsvFI_OO", "0.000");
            lblNbrsvPDO_OO1.BindTextBlock("NbrsvPDO_OO", "0.000");
            lblNbrsvTotal_OO1.BindTextBlock("NbrsvTotal_OO", "0.000");

            lblNbrsvFI_OSVC1.BindTextBlock("NbrsvFI_OSVC", "0.000");
            lblNbrsvPDO_OSVC1.BindTextBlock("NbrsvPDO_OSVC", "0.000");
            lblNbrsvTotal_OSVC1.BindTextBlock("NbrsvTotal_OSVC", "0.000");

            // Npedr and Nbiker each feed two labels in this panel and two more at the end of this
            // method.
            lblNpedr2.BindTextBlock("Npedr", "0.000");
            lblNpedr3.BindTextBlock("Npedr", "0.000");
            lblNbiker2.BindTextBlock("Nbiker", "0.000");
            lblNbiker3.BindTextBlock("Nbiker", "0.000");

            // Total_* appear here a second time at three decimals; renaming one of these
            // properties means changing both places.
            lblSVC_Subtotal_FI.BindTextBlock("SVC_Subtotal_FI", "0.000");
            lblSVC_Subtotal_PDO.BindTextBlock("SVC_Subtotal_PDO", "0.000");
            lblSVC_Subtotal_Total.BindTextBlock("SVC_Subtotal_Total", "0.000");
            lblTotal_FI.BindTextBlock("Total_FI", "0.000");
            lblTotal_PDO.BindTextBlock("Total_PDO", "0.000");
            lblTotal_Total.BindTextBlock("Total_Total", "0.000");

            //Local Calibration Results
            lblCMFcomb.BindTextBlock("CMFcomb", "0.00");
            // All CMF factors are shown to two decimals, like CMFcomb and Cr, while crash values
            // use three.
            lblCMF5r.BindTextBlock("CMF5r", "0.00");
            lblCMF4r.BindTextBlock("CMF4r", "0.00");
            lblCMF3r.BindTextBlock("CMF3r", "0.00");
            lblCMF2r.BindTextBlock("CMF2r", "0.00");
            lblCMF1r.BindTextBlock("CMF1r", "0.00");
            lblMVCND_Nbrmv_PDO.BindTextBlock("MVCND_Nbrmv_PDO", "0.000");
            // Cr and CMFcomb are repeated on every FI, PDO and Total calibration row; each label
            // number is a separate copy of the same value.
            lblCr3.BindTextBlock("Cr", "0.00");
            lblCMFComb3.BindTextBlock("CMFcomb", "0.00");
            // Each calibration row lists the adjusted, total, initial and k values for one
            // severity; FI and Total rows follow below in the same shape.
            lblMVCND_AdjNbrmv_PDO.BindTextBlock("MVCND_AdjNbrmv_PDO", "0.000");
            lblMVCND_TotalCrashes_PDO.BindTextBlock("MVCND_TotalCrashes_PDO", "0.000");
            lblMVCND_IniNbrmv_PDO.BindTextBlock("MVCND_IniNbrmv_PDO", "0.000");
            lblMVCND_k_PDO.BindTextBlock("MVCND_k_PDO", "0.000");

            lblMVCND_Nbrmv_FI.BindTextBlock("MVCND_Nbrmv_FI", "0.000");
            lblCr2.BindTextBlock("Cr", "0.00");
            lblCMFComb2.BindTextBlock("CMFcomb", "0.00");
            lblMVCND_AdjNbrmv_FI.BindTextBlock("MVCND_AdjNbrmv_FI", "0.000");
            lblMVCND_TotalCrashes_FI.BindTextBlock("MVCND_TotalCrashes_FI", "0.000");
            lblMVCND_IniNbrmv_FI.BindTextBlock("MVCND_IniNbrmv_FI", "0.000");
            lblMVCND_k_FI.BindTextBlock("MVCND_k_FI", "0.000");

            lblMVCND_Nbrmv_Total.BindTextBlock("MVCND_Nbrmv_Total", "0.000");
            lblCr1.BindTextBlock("Cr", "0.00");
            lblCMFComb1.BindTextBlock("CMFcomb", "0.00");
            lblMVCND_AdjNbrmv_Total.BindTextBlock("MVCND_AdjNbrmv_Total", "0.000");
            lblMVCND_TotalCrashes_Total.BindTextBlock("MVCND_TotalCrashes_Total", "0.000");
            lblMVCND_IniNbrmv_Total.BindTextBlock("MVCND_IniNbrmv_Total", "0.000");
            lblMVCND_k_Total.BindTextBlock("MVCND_k_Total", "0.000");
            // The a and b values are listed per severity after the rows; the FI and PDO pairs
            // follow.
            lblMVCND_a_Total.BindTextBlock("MVCND_a_Total", "0.000");
            lblMVCND_b_Total.BindTextBlock("MVCND_b_Total", "0.000");

            lblMVCND_a_FI.BindTextBlock("MVCND_a_FI", "0.000");
            lblMVCND_b_FI.BindTextBlock("MVCND_b_FI", "0.000");

            lblMVCND_a_PDO.BindTextBlock("MVCND_a_PDO", "0.000");
            lblMVCND_b_PDO.BindTextBlock("MVCND_b_PDO", "0.000");

            // Collision-type rows pair a count with its proportion for each severity; several of
            // these properties are already bound to the suffixed labels in the distribution panel.
            lblNbrmvTotal_SOD.BindTextBlock("NbrmvTotal_SOD", "0.000");
            lblNbrmvPDO_SOD.BindTextBlock("NbrmvPDO_SOD", "0.000");
            lblPropCollisionPDO_SOD.BindTextBlock("PropCollisionPDO_SOD", "0.000");
            lblNbrmvFI_SOD.BindTextBlock("NbrmvFI_SOD", "0.000");
            lblPropCollisionFI_SOD.BindTextBlock("PropCollisionFI_SOD", "0.000");

            lblNbrmvPDO_OMVC.BindTextBlock("NbrmvPDO_O", "0.000");
            lblPropCollisionPDO_OMVC.BindTextBlock("PropCollisionPDO_O", "0.000");
            lblNbrmvFI_OMVC.BindTextBlock("NbrmvFI_O", "0.000");
            lblPropCollisionFI_OMVC.BindTextBlock("PropCollisionFI_O", "0.000");

            lblNbrmvTotal_SSD.BindTextBlock("NbrmvTotal_SSD", "0.000");
            lblNbrmvPDO_SSD.BindTextBlock("NbrmvPDO_SSD", "0.000");
            lblPropCollisionPDO_SSD.BindTextBlock("PropCollisionPDO_SSD", "0.000");
            lblNbrmvFI_SSD.BindTextBlock("NbrmvFI_SSD", "0.000");
            lblPropCollisionFI_SSD.BindTextBlock("PropCollisionFI_SSD", "0.000");
            lblNbrmvTotal_A.BindTextBlock("NbrmvTotal_A", "0.000");
            lblNbrmvPDO_A.BindTextBlock("NbrmvPDO_A", "0.000");
            lblPropCollisionPDO_A.BindTextBlock("PropCollisionPDO_A", "0.000");
            lblNbrmvFI_A.BindTextBlock("NbrmvFI_A", "0.000");
            lblPropCollisionFI_A.BindTextBlock("PropCollisionFI_A", "0.000");
            lblNbrmvTotal_HO.BindTextBlock("NbrmvTotal_HO", "0.000");
            lblNbrmvPDO_HO.BindTextBlock("NbrmvPDO_HO", "0.000");
            lblNbrmvTotal_RE.BindTextBlock("NbrmvTotal_RE", "0.000");
            lblNbrmvPDO_RE.BindTextBlock("NbrmvPDO_RE", "0.000");
            lblMVCND_Nbrmv_Total1.BindTextBlock("MVCND_Nbrmv_Total", "0.000");
            lblMVCND_Nbrmv_PDO1.BindTextBlock("MVCND_Nbrmv_PDO", "0.000");
            // The Total proportion labels are given fixed text rather than a binding, so they show
            // "1.000" for any segment and don't change with the DataContext.
            lblPropCollisionFI_Total.Text = "1.000";
            lblMVCND_Nbrmv_FI1.BindTextBlock("MVCND_Nbrmv_FI", "0.000");
            lblPropCollisionPDO_Total.Text = "1.000";
            lblPropCollisionFI_RE.BindTextBlock("PropCollisionFI_RE", "0.000");
            lblNbrmvFI_RE.BindTextBlock("NbrmvFI_RE", "0.000");
            lblPropCollisionPDO_RE.BindTextBlock("PropCollisionPDO_RE", "0.000");
            lblPropCollisionFI_HO.BindTextBlock("PropCollisionFI_HO", "0.000");
            lblNbrmvFI_HO.BindTextBlock("NbrmvFI_HO", "0.000");
            lblPropCollisionPDO_HO.BindTextBlock("PropCollisionPDO_HO", "0.000");
            // NbrmvTotal_O is the Total entry for the other multi-vehicle row, which is bound
            // apart from its FI and PDO entries above.
            lblNbrmvTotal_OMVC.BindTextBlock("NbrmvTotal_O", "0.000");

            lblSVC_Nbrsv_PDO.BindTextBlock("SVC_Nbrsv_PDO", "0.000");
            // The single-vehicle calibration block mirrors the multi-vehicle one, with Cr and
            // CMFcomb numbered 6, 5 and 4 for its PDO, FI and Total rows.
            lblCr6.BindTextBlock("Cr", "0.00");
            lblCMFComb6.BindTextBlock("CMFcomb", "0.00");
            lblSVC_AdjNbrsv_PDO.BindTextBlock("SVC_AdjNbrsv_PDO", "0.000");
            lblSVC_TotalCrashes_PDO.BindTextBlock("SVC_TotalCrashes_PDO", "0.000");
            lblSVC_IniNbrsv_PDO.BindTextBlock("SVC_IniNbrsv_PDO", "0.000");
            lblSVC_k_PDO.BindTextBlock("SVC_k_PDO", "0.000");

            lblSVC_Nbrsv_FI.BindTextBlock("SVC_Nbrsv_FI", "0.000");
            lblCr5.BindTextBlock("Cr", "0.00");
            lblCMFComb5.BindTextBlock("CMFcomb", "0.00");
            lblSVC_AdjNbrsv_FI.BindTextBlock("SVC_AdjNbrsv_FI", "0.000");
            lblSVC_TotalCrashes_FI.BindTextBlock("SVC_TotalCrashes_FI", "0.000");
            lblSVC_IniNbrsv_FI.BindTextBlock("SVC_IniNbrsv_FI", "0.000");
            lblSVC_k_FI.BindTextBlock("SVC_k_FI", "0.000");

            lblSVC_Nbrsv_Total.BindTextBlock("SVC_Nbrsv_Total", "0.000");
            lblCr4.BindTextBlock("Cr", "0.00");
            lblCMFComb4.BindTextBlock("CMFcomb", "0.00");
            lblSVC_AdjNbrsv_Total.BindTextBlock("SVC_AdjNbrsv_Total", "0.000");
            lblSVC_TotalCrashes_Total.BindTextBlock("SVC_TotalCrashes_Total", "0.000");
            lblSVC_IniNbrsv_Total.BindTextBlock("SVC_IniNbrsv_Total", "0.000");
            lblSVC_k_Total.BindTextBlock("SVC_k_Total", "0.000");
            // As in the multi-vehicle block, a and b come last, Total pair first and then FI and
            // PDO.
            lblSVC_a_Total.BindTextBlock("SVC_a_Total", "0.000");
            lblSVC_b_Total.BindTextBlock("SVC_b_Total", "0.000");

            lblSVC_a_FI.BindTextBlock("SVC_a_FI", "0.000");
            lblSVC_b_FI.BindTextBlock("SVC_b_FI", "0.000");

            lblSVC_a_PDO.BindTextBlock("SVC_a_PDO", "0.000");
            lblSVC_b_PDO.BindTextBlock("SVC_b_PDO", "0.000");

            // Single-vehicle collision types follow the same count-and-proportion layout as the
            // multi-vehicle types.
            lblNbrsvTotal_OSVC.BindTextBlock("NbrsvTotal_OSVC", "0.000");
            lblNbrsvPDO_OSVC.BindTextBlock("NbrsvPDO_OSVC", "0.000");
            lblPropCollisionPDO_OSVC.BindTextBlock("PropCollisionPDO_OSVC", "0.000");
            lblNbrsvFI_OSVC.BindTextBlock("NbrsvFI_OSVC", "0.000");
            lblPropCollisionFI_OSVC.BindTextBlock("PropCollisionFI_OSVC", "0.000");
            lblNbrsvTotal_OO.BindTextBlock("NbrsvTotal_OO", "0.000");
            lblNbrsvPDO_OO.BindTextBlock("NbrsvPDO_OO", "0.000");
            lblPropCollisionPDO_OO.BindTextBlock("PropCollisionPDO_OO", "0.000");
            lblNbrsvFI_OO.BindTextBlock("NbrsvFI_OO", "0.000");
            lblPropCollisionFI_OO.BindTextBlock("PropCollisionFI_OO", "0.000");
            lblNbrsvTotal_FO.BindTextBlock("NbrsvTotal_FO", "0.000");
            lblNbrsvPDO_FO.BindTextBlock("NbrsvPDO_FO", "0.000");
            lblPropCollisionPDO_FO.BindTextBlock("PropCollisionPDO_FO", "0.000");
            lblNbrsvFI_FO.BindTextBlock("NbrsvFI_FO", "0.000");
            lblPropCollisionFI_FO.BindTextBlock("PropCollisionFI_FO", "0.000");
            lblNbrsvTotal_An.BindTextBlock("NbrsvTotal_An", "0.000");
            lblNbrsvPDO_An.BindTextBlock("NbrsvPDO_An", "0.000");
            lblSVC_Nbrsv_Total1.BindTextBlock("SVC_Nbrsv_Total", "0.000");
            lblSVC_Nbrsv_PDO1.BindTextBlock("SVC_Nbrsv_PDO", "0.000");
            // These fixed "1.000" labels repeat the ones in the multi-vehicle table and are also
            // unbound.
            lblPropCollisionFI_Total1.Text = "1.000";
            lblSVC_Nbrsv_FI1.BindTextBlock("SVC_Nbrsv_FI", "0.000");
            lblPropCollisionPDO_Total1.Text = "1.000";
            lblPropCollisionFI_An.BindTextBlock("PropCollisionFI_An", "0.000");
            lblNbrsvFI_An.BindTextBlock("NbrsvFI_An", "0.000");
            lblPropCollisionPDO_An.BindTextBlock("PropCollisionPDO_An", "0.000");

            // The driveway table binds, per driveway class, the count entered above, an Nj value,
            // a t value and an Nbrdwy value; the bindings are not in table order.
            lblMVCD_t_Other.BindTextBlock("MVCD_t_Other", "0.000");
            lblMVCD_Nj_Other.BindTextBlock("MVCD_Nj_Other", "0.000");
            // The driveway counts are shown here as raw values with no display pattern, so they
            // follow the same properties as the input boxes.
            lblOtherDr.BindTextBlock("OtherDr");
            lblMVCD_Nbrdwy_MinRes.BindTextBlock("MVCD_Nbrdwy_MinRes", "0.000");
            lblMVCD_t_MinRes.BindTextBlock("MVCD_t_MinRes", "0.000");
            lblMVCD_Nj_MinRes.BindTextBlock("MVCD_Nj_MinRes", "0.000");
            lblMinResDr.BindTextBlock("MinResDr");
            lblMVCD_Nbrdwy_MajRes.BindTextBlock("MVCD_Nbrdwy_MajRes", "0.000");
            lblMVCD_t_MajRes.BindTextBlock("MVCD_t_MajRes", "0.000");
            lblMVCD_Nj_MajRes.BindTextBlock("MVCD_Nj_MajRes", "0.000");
            lblMajResDr.BindTextBlock("MajResDr");
            lblMVCD_Nbrdwy_MinInd.BindTextBlock("MVCD_Nbrdwy_MinInd", "0.000");
            lblMVCD_t_MinInd.BindTextBlock("MVCD_t_MinInd", "0.000");
            lblMVCD_Nj_MinInd.BindTextBlock("MVCD_Nj_MinInd", "0.000");
            lblMinIndDr.BindTextBlock("MinIndDr");
            lblMVCD_Nbrdwy_MajInd.BindTextBlock("MVCD_Nbrdwy_MajInd", "0.000");
            lblMVCD_Nbrdwy_MinCom.BindTextBlock("MVCD_Nbrdwy_MinCom", "0.000");
            lblMVCD_Nbrdwy_MajCom.BindTextBlock("MVCD_Nbrdwy_MajCom", "0.000");
            lblMajComDr.BindTextBlock("MajComDr");
            lblMVCD_Nj_MajCom.BindTextBlock("MVCD_Nj_MajCom", "0.000");
            lblMVCD_t_MajCom.BindTextBlock("MVCD_t_MajCom", "0.000");
            lblMinComDr.BindTextBlock("MinComDr");
            lblMVCD_Nj_MinCom.BindTextBlock("MVCD_Nj_MinCom", "0.000");
            lblMVCD_t_MinCom.BindTextBlock("MVCD_t_MinCom", "0.000");
            lblMajIndDr.BindTextBlock("MajIndDr");
            lblMVCD_Nj_MajInd.BindTextBlock("MVCD_Nj_MajInd", "0.000");
            lblMVCD_t_MajInd.BindTextBlock("MVCD_t_MajInd", "0.000");
            // MVCD_k_Total is the only k value bound to two decimals; every other k label uses
            // three.
            lblMVCD_k_Total.BindTextBlock("MVCD_k_Total", "0.00");
            lblMVCD_Nbrdwy_Other.BindTextBlock("MVCD_Nbrdwy_Other", "0.000");
            lblMVCD_Nbrdwy_IniTotal.BindTextBlock("MVCD_Nbrdwy_IniTotal", "0.000");
            lblMVCD_Nbrdwy_PDO.BindTextBlock("MVCD_Nbrdwy_PDO", "0.000");
            // Cr and CMFcomb copies 9, 8 and 7 belong to the driveway PDO, FI and Total rows.
            lblCr9.BindTextBlock("Cr", "0.00");
            lblCMFComb9.BindTextBlock("CMFcomb", "0.00");
            lblMVCD_AdjNbrdwy_PDO.BindTextBlock("MVCD_AdjNbrdwy_PDO", "0.000");
            lblMVCD_TotalCrashes_PDO.BindTextBlock("MVCD_TotalCrashes_PDO", "0.000");
            lblMVCD_Nbrdwy_FI.BindTextBlock("MVCD_Nbrdwy_FI", "0.000");
            lblCr8.BindTextBlock("Cr", "0.00");
            lblCMFComb8.BindTextBlock("CMFcomb", "0.00");
            lblMVCD_AdjNbrdwy_FI.BindTextBlock("MVCD_AdjNbrdwy_FI", "0.000");
            lblMVCD_TotalCrashes_FI.BindTextBlock("MVCD_TotalCrashes_FI", "0.000");
            lblMVCD_Nbrdwy_Total.BindTextBlock("MVCD_Nbrdwy_Total", "0.000");
            lblCr7.BindTextBlock("Cr", "0.00");
            lblCMFComb7.BindTextBlock("CMFcomb", "0.00");
            lblMVCD_AdjNbrdwy_Total.BindTextBlock("MVCD_AdjNbrdwy_Total", "0.000");
            lblMVCD_TotalCrashes_Total.BindTextBlock("MVCD_TotalCrashes_Total", "0.000");
            // The initial and adjusted driveway totals get a second set of labels with numeric
            // suffixes for the next panel.
            lblMVCD_Nbrdwy_IniTotal1.BindTextBlock("MVCD_Nbrdwy_IniTotal", "0.000");
            lblMVCD_Nbrdwy_Total2.BindTextBlock("MVCD_Nbrdwy_Total", "0.000");
            // Pedestrian figures: Npedr appears on two more labels here, beside two Cr copies and
            // the fpedr factor.
            lblNpedr1.BindTextBlock("Npedr", "0.000");
            lblNpedr.BindTextBlock("Npedr", "0.000");
            lblCr11.BindTextBlock("Cr", "0.00");
            lblCr10.BindTextBlock("Cr", "0.00");
            lblfpedr.BindTextBlock("fpedr", "0.000");
            // The three crash-type totals are repeated next to Nbr, each with a numbered copy of
            // its label.
            lblMVCND_Nbrmv_Total2.BindTextBlock("MVCND_Nbrmv_Total", "0.000");
            lblSVC_Nbrsv_Total2.BindTextBlock("SVC_Nbrsv_Total", "0.000");
            lblNbr.BindTextBlock("Nbr", "0.000");
            lblMVCD_Nbrdwy_Total3.BindTextBlock("MVCD_Nbrdwy_Total", "0.000");
            // Bicyclist figures mirror the pedestrian ones, with Nbiker, two Cr copies and fbiker.
            lblNbiker1.BindTextBlock("Nbiker", "0.000");
            lblCr13.BindTextBlock("Cr", "0.00");
            lblNbiker.BindTextBlock("Nbiker", "0.000");
            lblCr12.BindTextBlock("Cr", "0.00");
            lblfbiker.BindTextBlock("fbiker", "0.000");
            // This second Nbr label uses two decimals while lblNbr uses three, so the same value
            // can show different digits.
            lblNbr1.BindTextBlock("Nbr", "0.00");
            lblSVC_Nbrsv_Total3.BindTextBlock("SVC_Nbrsv_Total", "0.000");
            // This is the last binding, and nothing in the control reads these labels back; they
            // only mirror the bound segment.
            lblMVCND_Nbrmv_Total3.BindTextBlock("MVCND_Nbrmv_Total", "0.000");
        }
        
    }
}
