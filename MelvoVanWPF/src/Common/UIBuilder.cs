using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace MelvoVanWPF.Common
{
    /// <summary>
    /// Passes values through unchanged in both directions, so a binding behaves as if it had no
    /// converter.
    /// </summary>
    public class DebugConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }

    /// <summary>
    /// Holds a control's grid position and text. Only Name is set by the constructor; Row and
    /// Column start at 0.
    /// </summary>
    public class ChildControl
    {
        public int Column { get; set; }
        public int Row { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="name">Name of the control</param>
        public ChildControl(string name)
        {
            this.Name = name;
        }
    }

    public class Panel
    {
        public int TotalColumns { get; set; }
        public int TotalRows { get; set; }
        public string Name { get; set; }
        public List<ChildControl> Children { get; set; }

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="name">Name of the panel</param>
        public Panel(string name)
        {
            this.Name = name;
            // Children starts empty, never null, so callers can add to it right away.
            Children = new List<ChildControl>();
        }


    }

    public class ControlComparer : IComparer<ChildControl>
    {
        /// <summary>
        /// Compares the control tags.Control major order is by rows and secondary order by column.
        /// </summary>
        /// <param name="x">First control</param>
        /// <param name="y">Second control</param>
        /// <returns>Integer result</returns>
        public int Compare(ChildControl x, ChildControl y)
        {
            // Rows decide first and columns only break ties, so (row 0, col 5) sorts before (row
            // 1, col 0). Neither argument may be null.
            int rowResult = x.Row.CompareTo(y.Row);
            return rowResult != 0 ? rowResult : x.Column.CompareTo(y.Column);
        }    
    }
}
