/*
 * Shows and edits one Ch11Intersection that arrives as the DataContext, with every control tied to
 * one of its properties by name. The constructor fills the combo boxes, attaches all bindings
 * before any data is present, and then listens for DataContext changes. Because the bindings use
 * relative paths, they resolve against whatever object is assigned later, and swapping the
 * DataContext refreshes every field without rebinding. The change handler only toggles which site
 * inputs are enabled.
 */
#pragma warning disable 108

#region Using directives

using MelvoVan.Core;
using MelvoVan.Core.Ch11;
using MelvoVanWPF.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

#endregion

namespace MelvoVanWPF.UserControls
{
    public partial class UCCh11Intersection : UserControl
    {
        /// <summary>
        /// Runs its setup steps in a fixed order: XAML controls, then sizing, then combo box
        /// contents, then bindings, then the DataContext handler. The named controls used later
        /// exist only after InitializeComponent has run.
        /// </summary>
        public UCCh11Intersection()
        {
            this.InitializeComponent();

            // In the designer, the fixed width and height from the XAML are kept so the control
            // has a visible size. At run time, NaN makes WPF treat both as Auto so the control
            // fills its container.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                // Set the user interface width to auto-size with the parent container.
                this.Width = double.NaN;

                // Set the user interface height to auto-size with the parent container.
                this.Height = double.NaN;
            }

            // Initialize UI controls.
            InitializeComboBoxes();

            // Setup databindings for the various UI controls.
            InitializeDataBindings();

            // Subscribed last, so the enabled state is adjusted only when a DataContext is
            // assigned, not during construction.
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(this.UCDataContextChanged);
        }

        /// <summary>
        /// Locks the site inputs when the bound intersection reports IsChild, and unlocks them
        /// otherwise. Analysis year, both AADT boxes and the observed crash counts are not in this
        /// list, so they stay editable for child objects. If the new DataContext is null or another
        /// type, the enabled states are left as they were.
        /// </summary>
        void UCDataContextChanged(Object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.DataContext != null && this.DataContext is Ch11Intersection)
            {
                // isEditable is simply the negation of IsChild: a child gets false, so every
                // listed control is disabled, and a non-child gets true.
                Boolean isEditable = !(this.DataContext as Ch11Intersection).IsChild;
                this.txtMajorStreet.IsEnabled = isEditable;
                this.txtMinorStreet.IsEnabled = isEditable;
                this.cboIntersectionType.IsEnabled = isEditable;
                this.txtSkewAngle.IsEnabled = isEditable;
                this.txtNLTLanes.IsEnabled = isEditable;
                this.txtNRTLanes.IsEnabled = isEditable;
                this.chkLightingPresent.IsEnabled = isEditable;
                this.txtCi.IsEnabled = isEditable;
                this.chkOverride.IsEnabled = isEditable;
                this.txtpni.IsEnabled = isEditable;
            }
        }

        /// <summary>
        /// Must run before InitializeDataBindings so the combo boxes already have their item lists
        /// when their bindings are attached.
        /// </summary>
        private void InitializeComboBoxes()
        {
            // Initialize AnalysisYear ComboBox.
            Dictionary<String, String> yearList = Enumerable.Range(2005, 1 + 100 - 6).Select(c => c.ToString()).ToDictionary(s => s, s => s);
            // The range starts at 2005 and has 1 + 100 - 6 = 95 entries, covering 2005 to 2099.
            // Each year's text is both the dictionary key and its value.
            this.cboAnalysisYear.ItemsSource = yearList;
            // Preselects the current year as text before the AnalysisYear binding is attached
            // further down.
            this.cboAnalysisYear.SelectedItem = DateTime.Today.Year.ToString();

            // Initialize IntersectionTypes ComboBox.
            this.cboIntersectionType.ItemsSource = UIExtensions.GetBindingDictionary<Ch11IntersectionTypes>();
        }

        /// <summary>
        /// Each call passes a property name on Ch11Intersection and, for numbers, an optional
        /// display format. A misspelled name does not throw, because WPF bindings that fail to
        /// resolve simply show nothing. Several properties feed more than one label in different
        /// panes, so renaming a property means updating every call that uses it.
        /// </summary>
        private void InitializeDataBindings()
        {
            // A single converter instance is created here and is used only for the read-only
            // binding on txtpni.
            InverseBoolConverter inverseBoolConverter = new InverseBoolConverter();

            // Site Characteristics Pane
            this.cboAnalysisYear.BindComboBox("AnalysisYear");
            this.txtMajorStreet.BindTextBoxNoConv("MajorStreet");
            this.txtMinorStreet.BindTextBoxNoConv("MinorStreet");
            this.cboIntersectionType.BindComboBox("IntersectionType");
            // Both AADT boxes use the Long variant of the helper, unlike the other numeric inputs.
            this.txtAADTmajor.BindTextBoxLong("AADTmajor");
            this.txtAADTminor.BindTextBoxLong("AADTminor");
            this.txtSkewAngle.BindTextBox("SkewAngle");
            this.txtNLTLanes.BindTextBox("NLTLanes");
            this.txtNRTLanes.BindTextBox("NRTLanes");
            this.chkLightingPresent.BindCheckBox("LightingPresent");
            // Ci is edited here with two decimals and is also shown read-only through lblCi1,
            // lblCi2 and lblCi3 in the calculation panes.
            this.txtCi.BindTextBox("Ci", "0.00");

            // Local Values Pane
            this.chkOverride.BindCheckBox("OverrideLocals");
            this.txtpni.BindTextBox("pni", "0.000");
            // Ties txtpni's IsReadOnly to the inverse of OverrideLocals. With OverrideLocals false
            // the converter yields true, so the box is read-only; checking chkOverride makes it
            // writable. FallbackValue = true keeps it read-only whenever the path cannot be
            // resolved, for example before any DataContext is set. For child objects, the handler
            // above also disables it.
            this.txtpni.SetBinding(TextBoxBase.IsReadOnlyProperty, new Binding("OverrideLocals") { Converter = inverseBoolConverter, FallbackValue = true });

            // Summary Results Pane
            this.txtOCTotal.BindTextBox("Observed_Total");
            this.txtOCFI.BindTextBox("Observed_FI");
            this.txtOCPDO.BindTextBox("Observed_PDO");

            // The three expected-per-year figures use the NonNeg variant of the helper, while
            // every other result label uses the plain BindTextBlock.
            this.lblNexprs_FI.BindTextBlockNonNeg("NexpectedPerYr_FI", "0.0");
            this.lblNexprs_PDO.BindTextBlockNonNeg("NexpectedPerYr_PDO", "0.0");
            this.lblNexprs_Total.BindTextBlockNonNeg("NexpectedPerYr_Total", "0.0");

            // Crash Severity Distribution Pane
            this.lblTotal_FI1.BindTextBlock("Npredint_FI", "0.0");
            this.lblTotal_PDO1.BindTextBlock("Npredint_PDO", "0.0");
            this.lblTotal_Total1.BindTextBlock("Npredint_Total", "0.0");
            this.lblTotal_FIa1.BindTextBlock("Npredint_FIa", "0.0");

            // Same property as lblTotal_FIa1 above, but shown with three decimals instead of one.
            this.lblNpredint_FIa2.BindTextBlock("Npredint_FIa", "0.000");

            this.lblNpredintFIa_O1.BindTextBlock("NpredintFIa_O", "0.000");
            this.lblNpredintFIa_SVC1.BindTextBlock("NpredintFIa_SVC", "0.000");
            this.lblNpredintFIa_A1.BindTextBlock("NpredintFIa_A", "0.000");
            this.lblNpredintFIa_RE1.BindTextBlock("NpredintFIa_RE", "0.000");
            this.lblNpredintFIa_SS1.BindTextBlock("NpredintFIa_SS", "0.000");
            this.lblNpredintFIa_HO1.BindTextBlock("NpredintFIa_HO", "0.000");

            this.lblNpredintTotal_O1.BindTextBlock("NpredintTotal_O", "0.000");
            this.lblNpredintPDO_O1.BindTextBlock("NpredintPDO_O", "0.000");
            this.lblNpredintFI_O1.BindTextBlock("NpredintFI_O", "0.000");
            this.lblNpredintTotal_SVC1.BindTextBlock("NpredintTotal_SVC", "0.000");
            this.lblNpredintPDO_SVC1.BindTextBlock("NpredintPDO_SVC", "0.000");
            this.lblNpredintFI_SVC1.BindTextBlock("NpredintFI_SVC", "0.000");
            this.lblNpredintFI_HO1.BindTextBlock("NpredintFI_HO", "0.000");
            this.lblNpredintPDO_HO1.BindTextBlock("NpredintPDO_HO", "0.000");
            this.lblNpredintTotal_HO1.BindTextBlock("NpredintTotal_HO", "0.000");
            this.lblNpredintFI_SS1.BindTextBlock("NpredintFI_SS", "0.000");
            this.lblNpredintPDO_SS1.BindTextBlock("NpredintPDO_SS", "0.000");
            this.lblNpredintTotal_SS1.BindTextBlock("NpredintTotal_SS", "0.000");
            this.lblNpredintFI_RE1.BindTextBlock("NpredintFI_RE", "0.000");
            this.lblNpredintPDO_RE1.BindTextBlock("NpredintPDO_RE", "0.000");
            this.lblNpredintTotal_RE1.BindTextBlock("NpredintTotal_RE", "0.000");
            this.lblNpredintFI_A1.BindTextBlock("NpredintFI_A", "0.000");
            this.lblNpredintPDO_A1.BindTextBlock("NpredintPDO_A", "0.000");
            this.lblNpredintTotal_A1.BindTextBlock("NpredintTotal_A", "0.000");

            this.lblNpredint_Total2.BindTextBlock("Npredint_Total", "0.000");
            this.lblNpredint_PDO2.BindTextBlock("Npredint_PDO", "0.000");
            this.lblNpredint_FI2.BindTextBlock("Npredint_FI", "0.000");

            this.lblCMFcomb_FI.BindTextBlock("CMFcomb_FI", "0.00");
            // CMF4i has no FI or Total split in its name, so it is bound both here and at lblCMF4i
            // in the Total column.
            this.lblCMF4i1.BindTextBlock("CMF4i", "0.00");
            this.lblCMF3i_FI.BindTextBlock("CMF3i_FI", "0.00");
            this.lblCMF2i_FI.BindTextBlock("CMF2i_FI", "0.00");
            this.lblCMF1i_FI.BindTextBlock("CMF1i_FI", "0.00");

            this.lblCMF3i_Total.BindTextBlock("CMF3i_Total", "0.00");
            this.lblCMF1i_Total.BindTextBlock("CMF1i_Total", "0.00");
            this.lblCMF4i.BindTextBlock("CMF4i", "0.00");
            this.lblCMF2i_Total.BindTextBlock("CMF2i_Total", "0.00");
            this.lblCMFcomb_Total.BindTextBlock("CMFcomb_Total", "0.00");

            // From here on, each group of labels shows the inputs and the result of one
            // calculation, such as prediction, Ci, CMFcomb, k, Nspfint and c, side by side for one
            // severity level.
            this.lblNpredint_PDO.BindTextBlock("Npredint_PDO", "0.000");
            this.lblNpredint_FI.BindTextBlock("Npredint_FI", "0.000");
            this.lblCi2.BindTextBlock("Ci", "0.00");
            this.lblCMFcomb2.BindTextBlock("CMFcomb_FI", "0.00");
            this.lblk_FI.BindTextBlock("k_FI", "0.000");
            this.lblNspfint_FI.BindTextBlock("Nspfint_FI", "0.000");
            this.lblc_FI.BindTextBlock("c_FI", "0.00");

            this.lblNpredint_Total.BindTextBlock("Npredint_Total", "0.000");
            this.lblCi1.BindTextBlock("Ci", "0.00");
            this.lblCMFcomb1.BindTextBlock("CMFcomb_Total", "0.00");
            this.lblk_Total.BindTextBlock("k_Total", "0.000");
            this.lblNspfint_Total.BindTextBlock("Nspfint_Total", "0.000");
            // c_Total is shown with three decimals, while c_FI above uses two.
            this.lblc_Total.BindTextBlock("c_Total", "0.000");

            // The a, b and c figures for FIa below are bound only in this pane.
            this.lbla_Total.BindTextBlock("a_Total", "0.000");
            this.lblb_Total.BindTextBlock("b_Total", "0.000");
            this.lbla_FI.BindTextBlock("a_FI", "0.000");
            this.lblb_FI.BindTextBlock("b_FI", "0.000");
            this.lbla_FIa.BindTextBlock("a_FIa", "0.000");
            this.lblb_FIa.BindTextBlock("b_FIa", "0.000");
            this.lblc_FIa.BindTextBlock("c_FIa", "0.000");
            this.lblNspfint_FIa.BindTextBlock("Nspfint_FIa", "0.000");
            this.lblk_FIa.BindTextBlock("k_FIa", "0.000");
            this.lblCMFcomb3.BindTextBlock("CMFcomb_FI", "0.00");
            this.lblCi3.BindTextBlock("Ci", "0.00");
            this.lblNpredint_FIa.BindTextBlock("Npredint_FIa", "0.000");

            // Each collision type pairs a predicted count with a proportion, for PDO, FIa, FI and
            // Total.
            this.lblNpredintPDO_O.BindTextBlock("NpredintPDO_O", "0.000");
            this.lblPropCollisionPDO_O.BindTextBlock("PropCollisionPDO_O", "0.000");
            this.lblNpredintFIa_O.BindTextBlock("NpredintFIa_O", "0.000");
            this.lblPropCollisionFIa_O.BindTextBlock("PropCollisionFIa_O", "0.000");
            this.lblNpredintFI_O.BindTextBlock("NpredintFI_O", "0.000");
            this.lblPropCollisionFI_O.BindTextBlock("PropCollisionFI_O", "0.000");
            this.lblNpredintTotal_O.BindTextBlock("NpredintTotal_O", "0.000");
            this.lblPropCollisionTotal_O.BindTextBlock("PropCollisionTotal_O", "0.000");

            this.lblNpredintPDO_SVC.BindTextBlock("NpredintPDO_SVC", "0.000");
            this.lblPropCollisionPDO_SVC.BindTextBlock("PropCollisionPDO_SVC", "0.000");
            this.lblNpredintPDO_A.BindTextBlock("NpredintPDO_A", "0.000");
            this.lblPropCollisionPDO_A.BindTextBlock("PropCollisionPDO_A", "0.000");
            this.lblNpredintPDO_RE.BindTextBlock("NpredintPDO_RE", "0.000");
            this.lblPropCollisionPDO_RE.BindTextBlock("PropCollisionPDO_RE", "0.000");
            this.lblNpredintPDO_SS.BindTextBlock("NpredintPDO_SS", "0.000");
            this.lblPropCollisionPDO_SS.BindTextBlock("PropCollisionPDO_SS", "0.000");
            this.lblNpredintPDO_HO.BindTextBlock("NpredintPDO_HO", "0.000");
            this.lblPropCollisionPDO_HO.BindTextBlock("PropCollisionPDO_HO", "0.000");
            this.lblNpredint_PDO1.BindTextBlock("Npredint_PDO", "0.000");
            // The PDO proportion total is fixed text rather than a binding, so it always reads
            // 1.000 whatever the bound data holds.
            this.lblPropCollisionPDO_Total.Text = "1.000";

            this.lblNpredint_FIa1.BindTextBlock("Npredint_FIa", "0.000");
            this.lblNpredintFI_SVC.BindTextBlock("NpredintFI_SVC", "0.000");
            this.lblPropCollisionFI_SVC.BindTextBlock("PropCollisionFI_SVC", "0.000");
            this.lblNpredintTotal_SVC.BindTextBlock("NpredintTotal_SVC", "0.000");
            this.lblPropCollisionTotal_SVC.BindTextBlock("PropCollisionTotal_SVC", "0.000");
            this.lblPropCollisionFIa_A.BindTextBlock("PropCollisionFIa_A", "0.000");
            this.lblNpredintFI_A.BindTextBlock("NpredintFI_A", "0.000");
            this.lblPropCollisionFI_A.BindTextBlock("PropCollisionFI_A", "0.000");
            this.lblNpredintTotal_A.BindTextBlock("NpredintTotal_A", "0.000");
            this.lblPropCollisionTotal_A.BindTextBlock("PropCollisionTotal_A", "0.000");
            this.lblPropCollisionFIa_RE.BindTextBlock("PropCollisionFIa_RE", "0.000");
            this.lblNpredintFI_RE.BindTextBlock("NpredintFI_RE", "0.000");
            this.lblPropCollisionFI_RE.BindTextBlock("PropCollisionFI_RE", "0.000");
            this.lblNpredintTotal_RE.BindTextBlock("NpredintTotal_RE", "0.000");
            this.lblPropCollisionTotal_RE.BindTextBlock("PropCollisionTotal_RE", "0.000");
            this.lblPropCollisionFIa_SS.BindTextBlock("PropCollisionFIa_SS", "0.000");
            this.lblNpredintFI_SS.BindTextBlock("NpredintFI_SS", "0.000");
            this.lblPropCollisionFIa_HO.BindTextBlock("PropCollisionFIa_HO", "0.000");
            this.lblNpredintFI_HO.BindTextBlock("NpredintFI_HO", "0.000");
            // Like the PDO total, the FIa proportion total is a constant 1.000 and is not bound.
            this.lblPropCollisionFIa_Total.Text = "1.000";
            this.lblNpredint_FI1.BindTextBlock("Npredint_FI", "0.000");
            // The Total and FI proportion totals on this line and at lblPropCollisionFI_Total are
            // also fixed at 1.000.
            this.lblPropCollisionTotal_Total.Text = "1.000";
            this.lblNpredint_Total1.BindTextBlock("Npredint_Total", "0.000");
            this.lblPropCollisionFI_Total.Text = "1.000";
            // The remaining bindings finish the HO, SS, SVC, RE and A rows that were left out of
            // the grouped blocks above. Their order here has no effect on the result.
            this.lblPropCollisionTotal_HO.BindTextBlock("PropCollisionTotal_HO", "0.000");
            this.lblNpredintTotal_HO.BindTextBlock("NpredintTotal_HO", "0.000");
            this.lblPropCollisionFI_HO.BindTextBlock("PropCollisionFI_HO", "0.000");
            this.lblPropCollisionTotal_SS.BindTextBlock("PropCollisionTotal_SS", "0.000");
            this.lblNpredintTotal_SS.BindTextBlock("NpredintTotal_SS", "0.000");
            this.lblPropCollisionFI_SS.BindTextBlock("PropCollisionFI_SS", "0.000");
            this.lblPropCollisionFIa_SVC.BindTextBlock("PropCollisionFIa_SVC", "0.000");
            this.lblNpredintFIa_HO.BindTextBlock("NpredintFIa_HO", "0.000");
            this.lblNpredintFIa_SS.BindTextBlock("NpredintFIa_SS", "0.000");
            this.lblNpredintFIa_RE.BindTextBlock("NpredintFIa_RE", "0.000");
            this.lblNpredintFIa_A.BindTextBlock("NpredintFIa_A", "0.000");
            // All result labels are display-only bindings, so new values appear as soon as the
            // bound object reports a property change.
            this.lblNpredintFIa_SVC.BindTextBlock("NpredintFIa_SVC", "0.000");
        }
    }
}
