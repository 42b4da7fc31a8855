/*
 * Helpers that wire WPF controls to properties of their DataContext by name. Inputs get two-way
 * bindings that push every change at once, and numeric text boxes also get typed-input filtering
 * plus, for percent formats, a hand-made percent display. Output text blocks are not bound; they
 * read the property by reflection once and again on each TriggerOutputRefresh of the SiteBase data
 * context.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using MelvoVan.Core;

namespace MelvoVanWPF.Common
{
    public static class UIExtensions
    {
        /// <summary>
        /// Returns null when the first visual child isn't a TextBlock; a panel with no visual
        /// children makes GetChild throw instead.
        /// </summary>
        public static TextBlock GetChildTextBlock(this StackPanel sp)
        {
            return VisualTreeHelper.GetChild(sp, 0) as TextBlock;
        }

        public static void SetChildTextBlockText(this StackPanel sp, string text)
        {
            var tb = sp.GetChildTextBlock();
            tb.Text = text;
        }

        /// <summary>
        /// The target must name a StackPanel whose first visual child is a TextBlock.
        /// </summary>
        public static string GetLabelText(this UserControl uc, string target)
        {
            // assumes the UC passed in has a label to return
            var sp = uc.FindChild<StackPanel>(target);
            return sp.GetChildTextBlock().Text;
        }

        #region UC DataBinding helpers

        /// <summary>
        /// The path is relative to the combo box's DataContext, so the binding stays unresolved
        /// until one is set.
        /// </summary>
        public static void BindComboBox(ComboBox cb, string resourceInstanceName)
        {
            var binding = new Binding(resourceInstanceName) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
            cb.SetBinding(Selector.SelectedItemProperty, binding);
        }

        // ReSharper disable once FunctionComplexityOverflow
        public static void BindTextBox(TextBox tb, string resourceInstanceName, string fmt = null, int? decimalPlacesToShow = null, bool forcePercent = false)
        {
            // IMPORTANT : WPF doesn't show "-" sign, has to do with the culture used to do the text to number conversion
            // -0.001.ToString("p4") shows "0.0000 %" - it shows no "-" sign
            // old jQuery forms handled call a simple parsefloat so the "-" sign was honored
            
            var binding = new Binding(resourceInstanceName) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
            if (fmt == null)
                fmt = "0.000";

            // Any p in the format, in either case, turns on percent mode and is removed, e.g.
            // "0.00p" becomes "0.00".
            if (fmt.ToLower().IndexOf("p", StringComparison.Ordinal) > -1)
            {
                forcePercent = true;
                fmt = fmt.ToLower().Replace("p", "");
            }

            if (decimalPlacesToShow == null)
            {
                // Counts the characters after the first dot: "0.000" gives 3; with no dot IndexOf
                // is -1, so the whole format is counted, e.g. "0" gives 1.
                decimalPlacesToShow = fmt.Substring(fmt.IndexOf(".", StringComparison.Ordinal) + 1).Length;
            }

            tb.SetBinding(TextBox.TextProperty, binding);
            if (forcePercent)
            {
                // ResolvedSource is read at once by reflection, so the DataContext must already
                // hold the source. A stored 0.125 with format "0.00" shows as "12.50%".
                tb.Text =
                    (Convert.ToDouble(tb.GetBindingExpression(TextBox.TextProperty)
                                        .ResolvedSource.GetType().GetProperty(resourceInstanceName)
                                        .GetValue(tb.GetBindingExpression(TextBox.TextProperty).ResolvedSource, null))* 100)
                        .ToString(fmt) + "%";

                // Alongside the binding, each edit strips the percent sign, divides by 100, writes
                // the property by reflection and rewrites the text. Typing "12.5%" stores 0.125
                // and shows "12.50%"; text that doesn't parse leaves val at 0 from TryParse, so 0
                // is stored.
                tb.TextChanged += (sender, e) =>
                {
                    // handledin ucControl specific conversions
                    if (((TextBox)sender).Text == null)
                    {
                        ((TextBox) sender).Text = null;
                        return;
                    }
                    var txt = ((TextBox)sender).Text.Replace("%", string.Empty);
                    double val;
                    var parseOK = double.TryParse(txt, out val);

                    if (parseOK)
                    {
                        val /= 100;
                    }

                    // ...bubble up setProperty
                    tb.GetBindingExpression(TextBox.TextProperty)
                        .ResolvedSource.GetType().GetProperty(resourceInstanceName)
                        .SetValue(tb.GetBindingExpression(TextBox.TextProperty).ResolvedSource, val, null);

                    ((TextBox)sender).Text = (val * 100).ToString(fmt) + "%";
                    ((TextBox)sender).CaretIndex = ((TextBox)sender).Text.Length - 1;
                    // have to do this or it jumps to end, likely something to do with me manually setting the value, which I have to since I'm showing the "%"
                };
            }
            // The common check gets the allowed decimal places, and its result is passed on to the
            // sign check.
            tb.PreviewTextInput += (sender, e) =>
            {
                var keepProcessingOther = ((TextBox)sender).KeepProcessingTextInputCommon(e,decimalPlacesToShow);
                ((TextBox)sender).KeepProcessingNumberSign(e, keepProcessingOther);
            };
        }

        /// <summary>
        /// Whole-number variant: same binding, with the input filter set to zero decimal places and
        /// no sign check.
        /// </summary>
        public static void BindTextBoxLong(TextBox tb, string resourceInstanceName)
        {
            var binding = new Binding(resourceInstanceName) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
            tb.SetBinding(TextBox.TextProperty, binding);
            tb.PreviewTextInput += (sender, e) => ((TextBox)sender).KeepProcessingTextInputCommon(e, 0);
        }

        public static void BindTextBoxNoConv(TextBox tb, string resourceInstanceName)
        {
            var binding = new Binding(resourceInstanceName) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
            tb.SetBinding(TextBox.TextProperty, binding);
        }

        /// <summary>
        /// If DataContext is null when this runs, nothing is shown and no handler is attached, and
        /// a later DataContext change doesn't re-run it; a DataContext that isn't a SiteBase makes
        /// the cast throw.
        /// </summary>
        public static void BindTextBlock(TextBlock tb, string resourceInstanceName, string fmt = null, double? defaultVal = null)
        {
            var theDataContext = (SiteBase)tb.DataContext;
            if (theDataContext != null)
            {
                if (defaultVal == null) defaultVal = 0.0;
                  // The name must match a public property, since GetProperty returns null
                  // otherwise; a null property value falls back to defaultVal, 0.0 unless given.
                  var val = Convert.ToDouble(theDataContext.GetType().GetProperty(resourceInstanceName).GetValue(theDataContext, null) ?? defaultVal);
                if (fmt != null)
                {
                    // A p marks percent: 0.125 with "0.0p" shows "12.5%".
                    if (fmt.ToLower().IndexOf("p", System.StringComparison.Ordinal) > -1)
                    {
                        tb.Text = (val*100).ToString(fmt.Replace("p", "")) + "%";
                    }
                    else
                    {
                        tb.Text = val.ToString(fmt);
                    }
                }
                else
                {
                    tb.Text = val.ToString();
                }
                // The handler captures tb, fmt and defaultVal and repeats the formatting above on
                // every refresh the data context raises.
                theDataContext.TriggerOutputRefresh += delegate
                {
                    val = Convert.ToDouble(theDataContext.GetType().GetProperty(resourceInstanceName).GetValue(theDataContext, null) ?? defaultVal);
                    if (fmt != null)
                    {
                        if (fmt.ToLower().IndexOf("p", System.StringComparison.Ordinal) > -1)
                        {
                            tb.Text = (val*100).ToString(fmt.Replace("p", "")) + "%";
                        }
                        else
                        {
                            tb.Text = val.ToString(fmt);
                        }
                    }
                    else
                    {
                        tb.Text = val.ToString();
                    }
                };
            }
        }

        /// <summary>
        /// Same as BindTextBlock, but any negative value shows "N/A"; -0.5 gives "N/A", while 0
        /// with "0.0" still gives "0.0".
        /// </summary>
        public static void BindTextBlockNonNeg(TextBlock tb, string resourceInstanceName, string fmt = null, double? defaultVal = null)
        {
            var theDataContext = (SiteBase) tb.DataContext;
            if (theDataContext != null)
            {
                if (defaultVal == null) defaultVal = 0.0;
                var val = Convert.ToDouble(theDataContext.GetType().GetProperty(resourceInstanceName).GetValue(theDataContext, null) ?? defaultVal);
                if (fmt != null)
                {
                    if (fmt.ToLower().IndexOf("p", System.StringComparison.Ordinal) > -1)
                    {
                        tb.Text = val >= 0.0 ? (val*100).ToString(fmt.Replace("p", "")) + "%" : "N/A";
                    }
                    else
                    {
                        tb.Text = val >= 0.0 ? val.ToString(fmt) : "N/A";
                    }
                }
                else
                {
                      tb.Text = val >= 0.0 ? val.ToString() :  "N/A";
                }
                // The refresh applies the same rule, so a value that later turns negative switches
                // the text to "N/A".
                theDataContext.TriggerOutputRefresh += delegate
                {
                    val = Convert.ToDouble(theDataContext.GetType().GetProperty(resourceInstanceName).GetValue(theDataContext, null) ?? defaultVal);
                    if (fmt != null)
                    {
                        if (fmt.ToLower().IndexOf("p", System.StringComparison.Ordinal) > -1)
                        {
                            tb.Text = val >= 0.0 ? (val*100).ToString(fmt.Replace("p", "")) + "%" : "N/A";
                        }
                        else
                        {
                            tb.Text = val >= 0.0 ? val.ToString(fmt) : "N/A";
                        }
                    }
                    else
                    {
                        tb.Text = val >= 0.0 ? val.ToString() : "N/A";
                    }
                };
            }
        }

        public static void BindCheckBox(CheckBox cb, string resourceInstanceName)
        {
            var binding = new Binding(resourceInstanceName) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
            cb.SetBinding(ToggleButton.IsCheckedProperty, binding);
        }

        #endregion

        /// <summary>
        /// Key and value are both the member name with underscores as spaces, e.g. a member X_Y
        /// gives "X Y"; names must stay distinct after that replacement, since Add throws on a
        /// repeated key.
        /// </summary>
        public static Dictionary<string, string> GetBindingDictionary<TEnum>() where TEnum : struct
        {
            var theDict = new Dictionary<string, string>();
            var eType = typeof(TEnum);
            foreach (var v in Enum.GetValues(eType))
            {
                theDict.Add(v.ToString().Replace("_", " "), v.ToString().Replace("_", " "));

            }
            return theDict;
        }
    }
}
