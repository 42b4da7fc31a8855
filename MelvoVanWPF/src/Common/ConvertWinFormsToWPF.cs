/*
 * Turns Windows Forms designer files into XAML-style layout text, one output file per input.
 * ConvertFiles scans the trimmed designer lines with regular expressions and builds a per-file
 * dictionary of Panel objects: each holds its column count, its row count and its ChildControl
 * entries with cell and caption text. It then writes the panels into a fixed two-column bordered
 * outer layout, choosing and placing them by name suffix or prefix. CreateGrid writes one panel as
 * a Grid, wrapped in an Expander for panels it treats as collapsible, and appends to the shared
 * StringBuilder in call order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace MelvoVanWPF.Common
{
    public class ConvertWinFormsToWPF
    {
        /// <summary>
        /// Matches the TableLayoutPanel Add overload whose arguments are control, column, row, for
        /// panels named with a "tlp" or "tbl" prefix; the control group runs up to the first comma.
        /// </summary>
        private Regex regexControlAdd = new Regex(@"this\.(?<panel>(tlp|tbl)[^.]*)\.Controls.Add\(this\.(?<control>[^,]*), (?<col>\d+), (?<row>\d+)\);", RegexOptions.Singleline);
        private Regex regexPanelCols = new Regex(@"this\.(?<panel>(tlp|tbl)[^.]*)\.ColumnCount\s*=\s*(?<numCols>\d+);", RegexOptions.Compiled | RegexOptions.Singleline);
        private Regex regexPanelRows = new Regex(@"this\.(?<panel>(tlp|tbl)[^.]*)\.RowCount\s*=\s*(?<numRows>\d+);", RegexOptions.Compiled | RegexOptions.Singleline);
        /// <summary>
        /// The pattern set here is replaced by a control-specific one each time ConvertFiles
        /// matches a control-add line.
        /// </summary>
        private Regex regexControlText = new Regex(@"this\.(?<control>[^.]*)\.Text\s*=\s*""(?<ctlText>[^""]+)"";", RegexOptions.Compiled | RegexOptions.Singleline);

        public void ConvertFiles()
        {
            // Only top-level files in the source folder that match the pattern are read, and
            // output goes to a separate folder.
            string path = @"D:\Projects\MelvoVan\MelvoVan\UserControls";
            string searchPattern = "*.Designer.cs";
            string writePath = @"D:\Projects\MelvoVanWPF\MelvoVanWPF\UserControls";

            string[] files = Directory.GetFiles(path, searchPattern);
            foreach (var file in files)
            {
                // The full text is kept alongside the filtered lines so that a control's Text
                // assignment can be found wherever it appears in the file.
                string data = File.ReadAllText(file);
                string[] lines = File.ReadAllLines(file)
                    .Select(s => s.Trim(new char[] { ' ', '\n', '\r', '\t' }))
                    .Where(s => s.StartsWith("this") || s.StartsWith("private")).ToArray();
                // Created fresh for each file, keyed by panel name; column-count, row-count and
                // add statements may come in any order, and whichever comes first creates the
                // entry.
                Dictionary<string, Panel> panels = new Dictionary<string, Panel>();

                foreach (string line in lines)
                {
                    if (regexPanelCols.IsMatch(line))
                    {
                        Match match = regexPanelCols.Match(line);
                        string panelId = match.Groups["panel"].Value;
                        if (panels.ContainsKey(panelId))
                        {
                            // A later ColumnCount line for the same panel overwrites the earlier
                            // value.
                            panels[panelId].TotalColumns = int.Parse(match.Groups["numCols"].Value);
                        }
                        else
                        {
                            panels.Add(panelId, new Panel(panelId) { TotalColumns = int.Parse(match.Groups["numCols"].Value) });
                        }
                    }
                    else if (regexPanelRows.IsMatch(line))
                    {
                        Match match = regexPanelRows.Match(line);
                        string panelId = match.Groups["panel"].Value;
                        if (panels.ContainsKey(panelId))
                        {
                            panels[panelId].TotalRows = int.Parse(match.Groups["numRows"].Value);
                        }
                        else
                        {
                            panels.Add(panelId, new Panel(panelId) { TotalRows = int.Parse(match.Groups["numRows"].Value) });
                        }
                    }
                    else if (regexControlAdd.IsMatch(line))
                    {
                        Match match = regexControlAdd.Match(line);
                        string panelId = match.Groups["panel"].Value;
                        string controlId = match.Groups["control"].Value;
                        int row = int.Parse(match.Groups["row"].Value);
                        int col = int.Parse(match.Groups["col"].Value);
                        string text = string.Empty;

                        // A control added before any size line for its panel still gets a panel,
                        // with the size properties left at their defaults until a size line is
                        // seen.
                        if (!panels.ContainsKey(panelId))
                        {
                            panels.Add(panelId, new Panel(panelId));
                        }

                        // Builds a pattern naming this control and searches the whole file text;
                        // only the first Text assignment is used, and a control without one keeps
                        // an empty caption.
                        regexControlText = new Regex($"this\\.{controlId}\\.Text\\s*=\\s*\"(?<ctlText>[^\"]+)\";", RegexOptions.Singleline);

                        if (regexControlText.IsMatch(data))
                        {
                            Match matchText = regexControlText.Match(data);
                            text = matchText.Groups["ctlText"].Value;
                        }

                        panels[panelId].Children.Add(new ChildControl(controlId) { Row = row, Column = col, Text = text });
                    }
                }

                // A file with no "tlp" or "tbl" panel produces no output file.
                if (panels.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    // The name parentSP is the binding target for the MaxWidth of collapsible
                    // grids, so it must match the ElementName written in CreateGrid.
                    sb.AppendLine("<StackPanel Name=\"parentSP\" Orientation=\"Vertical\" VirtualizingStackPanel.VirtualizationMode=\"Recycling\" VirtualizingStackPanel.IsVirtualizing=\"True\">");
                    sb.AppendLine("<Border Style=\"{StaticResource RoundedBorder}\">");
                    sb.AppendLine("<Grid>");
                    sb.AppendLine("<Grid.RowDefinitions>");
                    sb.AppendLine("<RowDefinition Height=\"Auto\" />");
                    sb.AppendLine("<RowDefinition Height=\"Auto\" />");
                    sb.AppendLine("</Grid.RowDefinitions>");
                    sb.AppendLine("<Grid.ColumnDefinitions>");
                    sb.AppendLine("<ColumnDefinition Width=\"*\" />");
                    // Column 1 is a fixed 20-wide gap between the left stack (column 0) and the
                    // right stack (column 2).
                    sb.AppendLine("<ColumnDefinition Width=\"20\" />");
                    sb.AppendLine("<ColumnDefinition Width=\"*\" />");
                    sb.AppendLine("</Grid.ColumnDefinitions>");
                    sb.AppendLine("<StackPanel Grid.Row=\"0\" Grid.Column=\"0\">");
                    // The order of these checks fixes the order of sections in the output. Each
                    // name suffix is written at most once, except "Signalized", which writes the
                    // first and, where there are two or more, the last matching panel.
                    if (panels.Any(p => p.Key.EndsWith("Main")))
                    {
                        CreateGrid(sb, panels.FirstOrDefault(p => p.Key.EndsWith("Main")));
                    }
                    // Only this suffix is matched without regard to case; the other suffix tests
                    // here are case-sensitive.
                    if (panels.Any(p => p.Key.EndsWith("Signalized", StringComparison.OrdinalIgnoreCase)))
                    {
                        CreateGrid(sb, panels.FirstOrDefault(p => p.Key.EndsWith("Signalized", StringComparison.OrdinalIgnoreCase)));
                        if (panels.Count(p => p.Key.EndsWith("Signalized", StringComparison.OrdinalIgnoreCase)) > 1)
                        {
                            CreateGrid(sb, panels.LastOrDefault(p => p.Key.EndsWith("Signalized", StringComparison.OrdinalIgnoreCase)));
                        }
                    }
                    // The "EB" panel closes the left stack and opens the right one; without it,
                    // SummaryResults and Distribution stay in the left stack and no right stack is
                    // written.
                    if (panels.Any(p => p.Key.EndsWith("EB")))
                    {
                        CreateGrid(sb, panels.FirstOrDefault(p => p.Key.EndsWith("EB")));
                        sb.AppendLine("</StackPanel>");
                        sb.AppendLine("<StackPanel Grid.Row=\"0\" Grid.Column=\"2\">");
                    }
                    if (panels.Any(p => p.Key.EndsWith("SummaryResults")))
                    {
                        CreateGrid(sb, panels.FirstOrDefault(p => p.Key.EndsWith("SummaryResults")));
                    }
                    if (panels.Any(p => p.Key.EndsWith("Distribution")))
                    {
                        CreateGrid(sb, panels.FirstOrDefault(p => p.Key.EndsWith("Distribution")));
                    }
                    // The "Distribution" panel, where there is one, ends the right column; the
                    // outer grid and border close here. Panels written after it stack below the
                    // bordered two-column area.
                    sb.AppendLine("</StackPanel>");
                    sb.AppendLine("</Grid>");
                    sb.AppendLine("</Border>");
                    // Collapsible panels are written outside the border, one below another in the
                    // root stack.
                    if (panels.Any(p => p.Key.EndsWith("Local")))
                    {
                        CreateGrid(sb, panels.FirstOrDefault(p => p.Key.EndsWith("Local")));
                    }
                    // All panels with the "tlpW" prefix are written, sorted by name.
                    foreach (var panel in panels.Where(p => p.Key.StartsWith("tlpW")).OrderBy(p => p.Key))
                    {
                        CreateGrid(sb, panel);
                    }
                    sb.AppendLine("</StackPanel>");

                    // write the XAML file
                    File.WriteAllText(Path.Combine(writePath, Path.GetFileNameWithoutExtension(file).Replace(".Designer", ".txt")), sb.ToString());
                }
            }
        }

        private void CreateGrid(StringBuilder sb, KeyValuePair<string, Panel> panel)
        {
            // Collapsible panels take their Expander header from the row-0 control; adjustRow then
            // shifts every other row up by one, so source row 3 is written as Grid.Row 2.
            bool isCollapsible = panel.Key.StartsWith("tlpW") || panel.Key.EndsWith("Local");
            int adjustRow = isCollapsible ? 1 : 0;

            if (isCollapsible)
            {
                sb.AppendLine("<Border Style=\"{StaticResource RoundedBorder}\">");
                sb.AppendLine("<Expander>");
                sb.AppendLine("<Expander.Header>");
                // First throws InvalidOperationException when a collapsible panel has no child at
                // row 0, column 0.
                sb.AppendFormat("<TextBlock FontWeight=\"Bold\" FontSize=\"13\">{0}</TextBlock>", panel.Value.Children.First(c => c.Row == 0 && c.Column == 0).Text);
                sb.AppendLine();
                sb.AppendLine("</Expander.Header>");
            }
            // The panel prefix becomes "grd", e.g. "tlpMain" becomes "grdMain"; the MaxWidth text
            // is passed as an argument, so its single braces are not read as format items.
            sb.AppendFormat("<Grid Name=\"{0}\"{1}>", panel.Key.Replace("tlp", "grd").Replace("tbl", "grd"), isCollapsible ? " MaxWidth=\"{Binding ElementName=parentSP, Path=ActualWidth}\"" : string.Empty);
            sb.AppendLine();
            sb.AppendLine("<Grid.RowDefinitions>");
            // Writes one Auto row for each of the panel's TotalRows.
            for (int i = 0; i < panel.Value.TotalRows; i++)
            {
                sb.AppendLine("<RowDefinition Height=\"Auto\" />");
            }
            sb.AppendLine("</Grid.RowDefinitions>");
            sb.AppendLine("<Grid.ColumnDefinitions>");
            // Panels ending in "Main" always get two columns whatever their column count; for
            // collapsible panels the first column is fixed at 150 wide.
            for (int i = 0; i < (panel.Key.EndsWith("Main") ? 2 : panel.Value.TotalColumns); i++)
            {
                if (isCollapsible && i == 0)
                {
                    sb.AppendLine("<ColumnDefinition Width=\"150\" />");
                }
                else
                {
                    sb.AppendLine("<ColumnDefinition Width=\"*\" />");
                }
            }
            sb.AppendLine("</Grid.ColumnDefinitions>");
            // Children are written row by row, then by column, so element order follows the source
            // grid.
            foreach (var control in panel.Value.Children.OrderBy(c => c.Row).ThenBy(c => c.Column))
            {
                    // Row-0 controls of collapsible panels are skipped here because the header
                    // already shows their text.
                    if (!isCollapsible || control.Row != 0)
                {
                    // The name prefix picks the element type; a control whose name matches none of
                    // the prefixes is not written.
                    if (control.Name.StartsWith("sc") || control.Name.StartsWith("label"))
                    {
                        // Tildes are removed from the caption. Centering uses the unshifted row:
                        // row 1, column 2 is centered, while row 2, column 2 and anything in
                        // column 0 are not.
                        sb.AppendFormat("<TextBlock x:Name=\"{0}\" Text=\"{1}\" Grid.Row=\"{2}\" Grid.Column=\"{3}\"{4} />",
                            control.Name, control.Text.Replace("~", string.Empty), control.Row - adjustRow, control.Column,
                            control.Row <= 1 && control.Column > 0 ? " TextAlignment=\"Center\"" : string.Empty);
                        sb.AppendLine();
                    }
                    else if (control.Name.StartsWith("lbl"))
                    {
                        // These controls get no Text, only the OutputText style; the doubled
                        // braces become literal braces in the output.
                        sb.AppendFormat("<TextBlock x:Name=\"{0}\" Grid.Row=\"{1}\" Grid.Column=\"{2}\" Style=\"{{StaticResource OutputText}}\" />", control.Name, control.Row - adjustRow, control.Column);
                        sb.AppendLine();
                    }
                    else if (control.Name.StartsWith("txt"))
                    {
                        sb.AppendFormat("<TextBox x:Name=\"{0}\" Grid.Row=\"{1}\" Grid.Column=\"{2}\" />", control.Name, control.Row - adjustRow, control.Column);
                        sb.AppendLine();
                    }
                    else if (control.Name.StartsWith("chk"))
                    {
                        sb.AppendFormat("<CheckBox x:Name=\"{0}\" Content=\"{1}\" Grid.Row=\"{2}\" Grid.Column=\"{3}\" />",
                            control.Name, control.Text.Replace("~", string.Empty), control.Row - adjustRow, control.Column);
                        sb.AppendLine();
                    }
                    else if (control.Name.StartsWith("cbo"))
                    {
                        sb.AppendFormat("<ComboBox x:Name=\"{0}\" Grid.Row=\"{1}\" Grid.Column=\"{2}\" />", control.Name, control.Row - adjustRow, control.Column);
                        sb.AppendLine();
                    }
                }
            }
            sb.AppendLine("</Grid>");
            // Closes the Expander and Border in reverse order of opening, matching the wrappers
            // written for collapsible panels.
            if (isCollapsible)
            {
                sb.AppendLine("</Expander>");
                sb.AppendLine("</Border>");
            }
        }
    }
}
