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

namespace MelvoVanWPF.UserControls
{
    /// <summary>
    /// Interaction logic for UCCMF.xaml
    /// </summary>
    public partial class UCCMF : UserControl
    {
        #region Ctor.

        public UCCMF()
        {
            this.InitializeComponent();

            // Auto size (NaN) lets the panel stretch to its host at run time. The designer keeps
            // the fixed size from the XAML.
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

        #region Event Handlers

        private void UCDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.DataContext != null && this.DataContext is CMFSite)
            {
                // A child site keeps the parent's site name, countermeasure choices and overrides,
                // so those inputs are locked. A data context that is not a CMFSite leaves the
                // enabled state as it was.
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
            // Only a click whose source is an Image named with the "hlpRHR" prefix opens the help
            // window. Other clicks on the panel are ignored.
            if (e.RoutedEvent.RoutingStrategy == RoutingStrategy.Direct && e.OriginalSource is Image)
            {
                if ((e.OriginalSource as Image).Name.StartsWith("hlpRHR"))
                {
                    RHRWindow rhrWindow = new RHRWindow();
                    // The dialog is modal, so this handler waits until the window closes.
                    rhrWindow.ShowDialog();
                }
            }
        }

        #endregion Event Handlers

        #region Helper Methods

        private void InitializeComboBoxes()
        {
            // This lists analysis years 2005 through 2099 (95 values). Each key equals its value,
            // so the text shown and the value selected are the same string.
            Dictionary<string, string> analysisYears = Enumerable.Range(2005, 95)
                .Select(c => c.ToString()).ToDictionary(s => s, s => s);
            this.cboAnalysisYear.ItemsSource = analysisYears;
            this.cboAnalysisYear.SelectedItem = DateTime.Today.Year.ToString();
        }

        private void InitializeDataBindings()
        {
            this.cboAnalysisYear.BindComboBox("AnalysisYear");
            this.cboCMF1.BindComboBox("CMF1SelectedType");
            this.cboCMF2.BindComboBox("CMF2SelectedType");
            this.cboCMF3.BindComboBox("CMF3SelectedType");

            this.cboCMF1.DropDownClosed += new EventHandler(cboCMF_DropDownClosed);
            this.cboCMF2.DropDownClosed += new EventHandler(cboCMF_DropDownClosed);
            this.cboCMF3.DropDownClosed += new EventHandler(cboCMF_DropDownClosed);
        }

        private void cboCMF_DropDownClosed(object sender, EventArgs e)
        {
            // All three boxes are counted, not only the one whose drop-down just closed. So the
            // warning returns on every close while two or more countermeasures are chosen, even
            // when the selection did not change.
            int cmfCount = (cboCMF1.SelectedItem == null ? 0 : 1) +
                           (cboCMF2.SelectedItem == null ? 0 : 1) +
                           (cboCMF3.SelectedItem == null ? 0 : 1);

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
