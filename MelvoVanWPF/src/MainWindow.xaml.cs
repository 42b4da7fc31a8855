/*
 * Code-behind for the main window. The constructor creates one MainViewModel, which serves as the
 * DataContext for bindings and whose CloseProjectCmd runs when the window closes. The Project
 * Explorer menu item shows or hides the tree pane. Window-level GotFocus handling turns focus on a
 * TextBox, ComboBox or CheckBox into a resource lookup keyed by the control's DataContext type
 * name and control name. The help panel shows the resulting "title|description" string, or a
 * placeholder when nothing matches.
 */
namespace MelvoVanWPF
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so the closing handler acts on the
        /// same instance the bindings use.
        /// </summary>
        private MainViewModel _MainViewModel;

        public MainWindow()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(this.MainWindow_Loaded);
            this.GotFocus += new RoutedEventHandler(this.Control_GotFocus);
            this.LostFocus += new RoutedEventHandler(this.Control_LostFocus);

            // This call must come after InitializeComponent, because SetHelp writes to the help
            // labels defined in XAML.
            this.SetHelp(Properties.Resources.QuickStartGuide);
            this._MainViewModel = new MainViewModel();
            this.Closing += new CancelEventHandler(this.MainWindow_Closing);
            this.DataContext = this._MainViewModel;
        }

        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // The command runs with a null parameter, and e.Cancel is left untouched, so the
            // window closes after it returns.
            this._MainViewModel.CloseProjectCmd.Execute(null);
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.miViewProjectExplorer.IsChecked = true;
        }

        /// <summary>
        /// View > Project Explorer shows or hides the tree; its column and splitter close with it,
        /// so the tabs take the width.
        /// </summary>
        private void miViewProjectExplorer_Changed(object sender, RoutedEventArgs e)
        {
            bool show = this.miViewProjectExplorer.IsChecked;
            this.tvProjectExplorer.Visibility = this.gridSplitter1.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            // When hidden, Auto lets the column shrink to nothing because its contents are
            // collapsed. When shown, it goes back to a fixed 250 pixels, which discards any width
            // the user dragged with the splitter.
            this.colProjectExplorer.Width = show ? new GridLength(250) : GridLength.Auto;
        }

        private void Control_GotMouseCapture(object sender, MouseEventArgs e)
        {

        }

        private void Control_GotFocus(object sender, RoutedEventArgs e)
        {
            if (e.RoutedEvent.RoutingStrategy == RoutingStrategy.Bubble)
            {
                // The exact type is compared, so subclasses of these controls get no help and
                // leave the panel unchanged.
                if (e.OriginalSource.GetType() == typeof(System.Windows.Controls.TextBox) ||
                    e.OriginalSource.GetType() == typeof(System.Windows.Controls.ComboBox) ||
                    e.OriginalSource.GetType() == typeof(System.Windows.Controls.CheckBox))
                {

                    Control control = e.OriginalSource as Control;
                    if (control is System.Windows.Controls.TextBox)
                    {
                        (control as System.Windows.Controls.TextBox).SelectAll();
                    }

                    // For a DataContext type named "Ch05Model" and a control named "txtLen", the
                    // key built below is "Ch05Analysis_txtLen". Only the first four characters of
                    // the type name are used.
                    string dataContextTypeName = control.DataContext.GetType().Name;
                    if (!string.IsNullOrEmpty(dataContextTypeName) && !string.IsNullOrEmpty(control.Name) && dataContextTypeName.StartsWith("Ch"))
                    {
                        string helpString = Properties.Resources.ResourceManager.GetString(dataContextTypeName.Substring(0, 4) + "Analysis_" + control.Name);
                        if (!string.IsNullOrEmpty(helpString))
                        {
                            SetHelp(helpString);
                            return;
                        }
                    }

                    // This lookup is reached only when the "Ch" lookup did not return help. The
                    // key is the full type name plus "_" plus the control name, for example
                    // "CMFModel_txtRate".
                    if (!string.IsNullOrEmpty(dataContextTypeName) && !string.IsNullOrEmpty(control.Name) && dataContextTypeName.StartsWith("CMF"))
                    {
                        string helpString = string.Empty;
                        // Combo boxes whose names start with "cboCMF" are keyed by their selected
                        // value instead of their name. With nothing selected (index -1), the help
                        // string stays empty and the panel is cleared.
                        if (control.Name.StartsWith("cboCMF"))
                        {
                            System.Windows.Controls.ComboBox comboBox = control as System.Windows.Controls.ComboBox;
                            if (comboBox.SelectedIndex >= 0)
                            {
                                helpString = Properties.Resources.ResourceManager.GetString(dataContextTypeName + "_" + comboBox.SelectedValue.ToString());
                            }
                        }
                        else
                        {
                            helpString = Properties.Resources.ResourceManager.GetString(dataContextTypeName + "_" + control.Name);
                        }
                        if (!string.IsNullOrEmpty(helpString))
                        {
                            SetHelp(helpString);
                            return;
                        }
                    }

                    // A focused control of one of these three types with no matching resource
                    // resets the panel, so stale help from the previous control is not left
                    // showing.
                    ClearHelp();
                    return;
                }
            }
        }

        private void Control_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void ClearHelp()
        {
            this.lblHelpTitle.Visibility = System.Windows.Visibility.Collapsed;
            this.lblHelpDescription.Text = "This window will provide context sensitive help on inputs.";
        }

        private void SetHelp(string helpString)
        {
            // A string without "|" leaves the panel unchanged. For "Len|\r\n\tItem\tsize", the
            // title is "Len" and the description is "Item  size": edge tabs and newlines are
            // trimmed, and inner tabs become two spaces. Parts after the second are ignored.
            if (helpString.Contains("|"))
            {
                string[] split = helpString.Split(new Char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                var trimmedStrings = split.Select(s => s.Trim(new char[] { '\r', '\n', '\t', ' ' }));
                string[] parts = trimmedStrings.ToArray();
                if (parts.Length > 1)
                {
                    this.lblHelpTitle.Text = parts[0];
                    this.lblHelpDescription.Text = parts[1].Trim(new char[] { ' ', '\n', '\r' }).Replace("\t", "  ");
                    this.lblHelpTitle.Visibility = System.Windows.Visibility.Visible;
                    return;
                }
                // Reached when empty entries are removed and fewer than two parts remain, for
                // example "|Title|".
                ClearHelp();
            }
        }
    }
}
