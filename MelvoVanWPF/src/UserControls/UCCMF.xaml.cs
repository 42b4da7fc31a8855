/*
 * Sets up a form for one site and up to three countermeasures, bound to the properties of whatever
 * object is the control's DataContext. The constructor builds the item lists, then wires the
 * bindings. For each countermeasure n (1 to 3), it binds the on-screen controls to the properties
 * of CMFn. It does this through the name-pattern tables CMFBoxes and CMFLabels, with FindName.
 * Child sites get their identifying inputs disabled when the DataContext changes. Clicking a help
 * image whose name starts with hlpRHR opens a modal window, and closing any countermeasure
 * drop-down while two or more are chosen shows a warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MelvoVan.Core;
using MelvoVan.Core.CMFs;
using System.ComponentModel;
using System.Security.Principal;
using System.Windows.Data;

namespace MelvoVanWPF.UserControls
{
    /// <summary>
    /// Interaction logic for UCCMF.xaml
    /// </summary>
    public partial class UCCMF : UserControl
    {
        #region Ctor.

        /// <summary>
        /// InitializeComponent must run first, because the named fields and FindName lookups used
        /// by the later setup steps only exist after the XAML is loaded.
        /// </summary>
        public UCCMF()
        {
            this.InitializeComponent();

            // NaN width and height mean auto size at run time, while the designer keeps the size
            // set in the XAML.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                this.Width = Double.NaN;
                this.Height = Double.NaN;
            }

            this.InitializeComboBoxes();

            this.InitializeDataBindings();

            this.DataContextChanged += new DependencyPropertyChangedEventHandler(this.UCDataContextChanged);

            this.MouseLeftButtonDown += new MouseButtonEventHandler(Control_MouseLeftButtonDown);
        }

        #endregion Ctor.

        /// <summary>
        /// Descriptions of CMF_FacilityType, for the facility boxes of the CMF templates (UCCMF.xaml).
        /// </summary>
        public static System.Collections.IDictionary FacilityTypes
        {
            // Built anew on every read by CommonBase from the CMF_FacilityType enum, not cached
            // here.
            get { return CommonBase.GetBindingDictionary<CMF_FacilityType>(); }
        }

        /// <summary>
        /// Name pattern ({0} = 1..3), property of CMFn, and the severity whose IsCMF…Visible shows it.
        /// </summary>
        private static readonly string[][] CMFBoxes =
        {
            new[] { "txtCMF{0}", "CMF_Total", "" }, new[] { "txtCMFFI{0}", "CMF_FI", "FI" },
            new[] { "txtCMFSP{0}", "CMF_SP", "SP" }, new[] { "txtCMFPDO{0}", "CMF_PDO", "PDO" },
            new[] { "txtSError{0}", "StandardError_Total", "" }, new[] { "txtSErrorFI{0}", "StandardError_FI", "FI" },
            new[] { "txtSErrorSP{0}", "StandardError_SP", "SP" }, new[] { "txtSErrorPDO{0}", "StandardError_PDO", "PDO" }
        };

        /// <summary>
        /// Same three-column layout as CMFBoxes (name pattern, property of CMFn, severity), but for
        /// read-only results such as bounds and crash estimates.
        /// </summary>
        private static readonly string[][] CMFLabels =
        {
            new[] { "lblCMF{0}LB", "CMFLB", "" }, new[] { "lblCMF{0}UB", "CMFUB", "" },
            new[] { "lblCMF{0}FILB", "CMF_FILB", "FI" }, new[] { "lblCMF{0}FIUB", "CMF_FIUB", "FI" },
            new[] { "lblCMF{0}SPLB", "CMF_SPLB", "SP" }, new[] { "lblCMF{0}SPUB", "CMF_SPUB", "SP" },
            new[] { "lblCMF{0}PDOLB", "CMF_PDOLB", "PDO" }, new[] { "lblCMF{0}PDOUB", "CMF_PDOUB", "PDO" },
            new[] { "lblCMF{0}_TotalLB", "TotalCrashesLB", "" }, new[] { "lblCMF{0}_TotalUB", "TotalCrashesUB", "" },
            new[] { "lblCMF{0}_Total", "TotalCrashes", "" },
            new[] { "lblCMF{0}_FILB", "FICrashesLB", "FI" }, new[] { "lblCMF{0}_FIUB", "FICrashesUB", "FI" },
            new[] { "lblCMF{0}_FI", "FICrashes", "FI" },
            new[] { "lblCMF{0}_SPLB", "SPCrashesLB", "SP" }, new[] { "lblCMF{0}_SPUB", "SPCrashesUB", "SP" },
            new[] { "lblCMF{0}_SP", "SPCrashes", "SP" },
            new[] { "lblCMF{0}_PDOLB", "PDOCrashesLB", "PDO" }, new[] { "lblCMF{0}_PDOUB", "PDOCrashesUB", "PDO" },
            new[] { "lblCMF{0}_PDO", "PDOCrashes", "PDO" }
        };

        #region Event Handlers

        /// <summary>
        /// Does something only for a CMFSite; any other DataContext leaves the enabled state as it
        /// was. A child site (IsChild true) locks its name, countermeasure choices and override
        /// boxes, while the values still display.
        /// </summary>
        private void UCDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.DataContext != null && this.DataContext is CMFSite)
            {
                bool isEnabled = !(this.DataContext as CMFSite).IsChild;

                this.txtSiteName.IsEnabled = isEnabled;
                this.cboCMF1.IsEnabled = isEnabled;
                this.cboCMF2.IsEnabled = isEnabled;
                this.cboCMF3.IsEnabled = isEnabled;
                this.chkOverride1.IsEnabled = isEnabled; 
                this.chkOverride2.IsEnabled = isEnabled; 
                this.chkOverride3.IsEnabled = isEnabled; 
            }
        }

        private void Control_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only clicks that originate on an Image are considered; ShowDialog blocks this
            // control until the help window is closed.
            if (e.RoutedEvent.RoutingStrategy == RoutingStrategy.Direct && e.OriginalSource is Image)
            {
                if ((e.OriginalSource as Image).Name.StartsWith("hlpRHR"))
                {
                    RHRWindow rhrWindow = new RHRWindow();
                    rhrWindow.ShowDialog();
                }
            }
        }

        #endregion Event Handlers

        #region Helper Methods

        private void InitializeComboBoxes()
        {
            // Range(2005, 95) gives the years 2005 through 2099; each year string is both key and
            // value.
            Dictionary<string, string> analysisYears = Enumerable.Range(2005, 95)
                .Select(c => c.ToString()).ToDictionary(s => s, s => s);
            this.cboAnalysisYear.ItemsSource = analysisYears;
            this.cboAnalysisYear.SelectedItem = DateTime.Today.Year.ToString();
            // The countermeasures the site offers: key = CMF_Types, value = its description.
            this.cboCMF1.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("CMFTypes"));
            this.cboCMF2.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("CMFTypes"));
            this.cboCMF3.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("CMFTypes"));
        }

        private void InitializeDataBindings()
        {
            // These paths are resolved against the DataContext, so they take effect once a site
            // object is assigned.
            this.cboAnalysisYear.BindComboBox("AnalysisYear");
            this.cboCMF1.BindComboBox("CMF1SelectedType");
            this.cboCMF2.BindComboBox("CMF2SelectedType");
            this.cboCMF3.BindComboBox("CMF3SelectedType");

            // One handler serves all three drop-downs, because it recounts every selection rather
            // than using the sender.
            this.cboCMF1.DropDownClosed += new EventHandler(cboCMF_DropDownClosed);
            this.cboCMF2.DropDownClosed += new EventHandler(cboCMF_DropDownClosed);
            this.cboCMF3.DropDownClosed += new EventHandler(cboCMF_DropDownClosed);

            this.txtSiteName.BindTextBoxNoConv("SegmentName");
            // Observed counts show two decimals; the CMF values below use three.
            this.txtOCFI.BindTextBox("Observed_FI", "0.00");
            this.txtOCPDO.BindTextBox("Observed_PDO", "0.00");
            this.txtOCTotal.BindTextBox("Observed_Total", "0.00");
            this.lblCombinedCMF.BindTextBlock("CombinedTotalCrashes", "0.00");

            // A null CMFn breaks the path, so WPF uses the fallback without calling the converters.
            var visible = new BooleanToVisibilityConverter();
            var inverse = new Common.InverseBoolConverter();
            // For each n, the property paths are prefixed with "CMFn." and the control names are
            // generated from the patterns. For example, n = 2 with the FI box entry gives
            // txtCMFFI2, bound to CMF2.CMF_FI and made visible by CMF2.IsCMFFIVisible.
            for (int n = 1; n <= 3; n++)
            {
                string cmf = "CMF" + n + ".";
                string overrideCMF = "OverrideCMF" + n;
                ((CheckBox)this.FindName("chkOverride" + n)).BindCheckBox(overrideCMF);
                // The countermeasure's inputs come from the DataTemplate of its CMF_* type (UCCMF.xaml).
                ((Label)this.FindName("lblCMF" + n + "Content")).SetBinding(ContentControl.ContentProperty, new Binding("CMF" + n));

                foreach (string[] box in CMFBoxes)
                {
                    var txt = (TextBox)this.FindName(string.Format(box[0], n));
                    txt.BindTextBox(cmf + box[1], "0.000");
                    // The CMF and its standard error are the user's only while overridden (always for Custom).
                    txt.SetBinding(TextBox.IsReadOnlyProperty,
                        new Binding(overrideCMF) { Converter = inverse, FallbackValue = true });
                    // Total entries carry an empty severity, so they get no visibility binding and
                    // always follow their XAML visibility.
                    BindSeverityVisibility(txt, cmf, box[2], visible);
                }

                foreach (string[] label in CMFLabels)
                {
                    // Row 1 names its SP and PDO lower bounds lblCMFSP1LB and lblCMFPDO1LB.
                    string name = string.Format(label[0], n);
                    // For example, with n = 1 the pattern lblCMF{0}SPLB becomes lblCMF1SPLB. If
                    // that name is not found, the second lookup tries lblCMFSP1LB. For n = 2 or 3
                    // the replacements match nothing, so both lookups use the same name.
                    var lbl = (TextBlock)(this.FindName(name) ?? this.FindName(name.Replace("CMF1SP", "CMFSP1").Replace("CMF1PDO", "CMFPDO1")));
                    // Crash estimates get two decimals and factors three. For example, FICrashesLB
                    // contains "Crashes" and uses "0.00", while CMF_FILB uses "0.000".
                    lbl.BindTextBlock(cmf + label[1], label[1].Contains("Crashes") ? "0.00" : "0.000");
                    BindSeverityVisibility(lbl, cmf, label[2], visible);
                }
            }
        }

        /// <summary>
        /// FI, SP and PDO values show only when CMFn says they apply (IsCMFFIVisible…); a null CMFn hides them.
        /// </summary>
        private static void BindSeverityVisibility(FrameworkElement element, string cmf, string severity, IValueConverter visible)
        {
            // The severity is empty for Total rows, which stay visible regardless of which
            // severities the countermeasure supports.
            if (severity.Length > 0)
            {
                // For example, cmf "CMF3." with severity "PDO" binds to CMF3.IsCMFPDOVisible; true
                // shows the element, and false or an unresolved path collapses it.
                element.SetBinding(VisibilityProperty, new Binding(cmf + "IsCMF" + severity + "Visible")
                {
                    Converter = visible,
                    FallbackValue = Visibility.Collapsed
                });
            }
        }

        private void cboCMF_DropDownClosed(object sender, EventArgs e)
        {
            // Counts the drop-downs with a selection, giving 0 to 3.
            int cmfCount = (cboCMF1.SelectedItem == null ? 0 : 1) +
                           (cboCMF2.SelectedItem == null ? 0 : 1) +
                           (cboCMF3.SelectedItem == null ? 0 : 1);

            // The warning shows every time any drop-down closes while two or three are selected,
            // even if no selection changed.
            if (cmfCount > 1)
            {
                MessageBox.Show("Please Note:\n\nWhen applying more than one countermeasure to a " +
                    "site, the inputs for facility type, AADT, and the site’s physical attributes " +
                    "should be the same. The crash type being estimated should also be the same – " +
                    "do not combine crash modification factors for estimating total crashes with " +
                    "those estimating a specific crash type or severity. Finally, when combining two " +
                    "or more countermeasures to one site be aware the treatments may influence each " +
                    "other’s effectiveness and as a result the estimates shown here may not be " +
                    "consistent with results in practice.", "Warning", MessageBoxButton.OK, 
                    MessageBoxImage.Exclamation);
            }
        }

        #endregion Helper Methods
    }
}
