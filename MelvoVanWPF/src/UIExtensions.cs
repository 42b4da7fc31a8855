/*
 * Extension methods that bind TextBox, TextBlock, CheckBox and ComboBox controls to a property
 * path in code, picking a converter by the value's type. The converter instances are static and
 * shared by every binding made here, which works because the converters keep no state. TextBox
 * bindings turn on ValidatesOnDataErrors, so errors from the source's IDataErrorInfo are shown on
 * the control. Numeric TextBlock bindings set IsAsync, so the source getter runs off the UI thread
 * and the text appears once it returns. Lookup bindings pass the caller's dictionary as the
 * converter parameter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Data;
using MelvoVan.Core;
using MelvoVanWPF.Common;

namespace MelvoVanWPF
{
    public static class UIExtensions
    {
        #region Converters

        /// <summary>
        /// Created once when the class is first used and reused by every binding below.
        /// </summary>
        static NullIntConverter niConv = new NullIntConverter();
        static NullLongConverter nlConv = new NullLongConverter();
        static NullDoubleConverter ndConv = new NullDoubleConverter();
        static NegativeNullDoubleConverter nndConv = new NegativeNullDoubleConverter();
        static EnumToStringConverter e2sConv = new EnumToStringConverter();
        /// <summary>
        /// The int, double and string lookup converters behave the same as e2sConv; each typed
        /// BindTextBlockCombo overload uses its own instance.
        /// </summary>
        static IntEnumToStringConverter ie2sConv = new IntEnumToStringConverter();
        static DoubleEnumToStringConverter de2sConv = new DoubleEnumToStringConverter();
        static StringEnumToStringConverter se2sConv = new StringEnumToStringConverter();
        static BoolToStringConverter b2sConv = new BoolToStringConverter();

        #endregion

        /// <summary>
        /// Determine dictionary for selceted enum type
        /// </summary>
        /// <typeparam name="T">Enum type</typeparam>       
        public static IDictionary GetBindingDictionary<T>()
        {
            // Returns whatever CommonBase.GetBindingDictionary<T> builds for T.
            return CommonBase.GetBindingDictionary<T>();
        }

        /// <summary>
        /// No converter, so WPF's default conversion handles the text. TextBox.Text pushes to the
        /// source when the box loses focus.
        /// </summary>
        public static void BindTextBoxNoConv(this TextBox txtBox, string bindingPath)
        {
            txtBox.SetBinding(TextBox.TextProperty, new Binding(bindingPath)
            {
                ValidatesOnDataErrors = true               
            });
        }

        /// <summary>
        /// With NullLongConverter, -666 shows as empty text, and text that does not parse leaves
        /// the source unchanged.
        /// </summary>
        public static void BindTextBoxLong(this TextBox txtBox, string bindingPath)
        {
            txtBox.SetBinding(TextBox.TextProperty, new Binding(bindingPath)
            {
                ValidatesOnDataErrors = true, Converter = nlConv
            });
        }

        /// <summary>
        /// With NullIntConverter, edited text is rounded to a whole number before it reaches the
        /// source; for example, "3.6" stores 4.
        /// </summary>
        public static void BindTextBox(this TextBox txtBox, string bindingPath)
        {
            txtBox.SetBinding(TextBox.TextProperty, new Binding(bindingPath)
            {
                ValidatesOnDataErrors = true, Converter = niConv
            });
        }
        /// <summary>
        /// The format string reaches NullDoubleConverter as its parameter; passing null falls back
        /// to "0.000".
        /// </summary>
        public static void BindTextBox(this TextBox txtBox, string bindingPath, string format)
        {
            txtBox.SetBinding(TextBox.TextProperty, new Binding(bindingPath)
            {
                ValidatesOnDataErrors = true, Converter = ndConv, ConverterParameter = format
            });
        }

        /// <summary>
        /// UpdateSourceTrigger.PropertyChanged writes IsChecked to the source on every click.
        /// </summary>
        public static void BindCheckBox(this CheckBox chkBox, string bindingPath)
        {
            chkBox.SetBinding(CheckBox.IsCheckedProperty, new Binding(bindingPath) { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
        }
        /// <summary>
        /// Shows the raw value with WPF's default conversion.
        /// </summary>
        public static void BindTextBlockNoConv(this TextBlock txtBox, string bindingPath)
        {
            txtBox.SetBinding(TextBlock.TextProperty, new Binding(bindingPath)
            {
                ValidatesOnDataErrors = true               
            });
        } 
        public static void BindTextBlockLong(this TextBlock txtBox, string bindingPath)
        {
            txtBox.SetBinding(TextBlock.TextProperty, new Binding(bindingPath)
            {
                ValidatesOnDataErrors = true, Converter = nlConv
            });
        }
        /// <summary>
        /// TextBlock.Text binds one-way by default, so the converter's throwing ConvertBack is
        /// never called. Values missing from the dictionary show as empty text.
        /// </summary>
        public static void BindTextBlockCombo(this TextBlock txtBox, string bindingPath, IDictionary param)
        {
            txtBox.SetBinding(TextBlock.TextProperty, new Binding(bindingPath)
            {
                Converter = e2sConv, ConverterParameter = param
            });
        }
        /// <summary>
        /// Same lookup as the IDictionary overload, through the int-keyed converter instance.
        /// </summary>
        public static void BindTextBlockCombo(this TextBlock txtBox, string bindingPath, IDictionary<int, string> param)
        {
            txtBox.SetBinding(TextBlock.TextProperty, new Binding(bindingPath)
            {
                Converter = ie2sConv, ConverterParameter = param
            });
        }
        /// <summary>
        /// Same lookup, through the double-keyed converter instance.
        /// </summary>
        public static void BindTextBlockCombo(this TextBlock txtBox, string bindingPath, IDictionary<double, string> param)
        {
            txtBox.SetBinding(TextBlock.TextProperty, new Binding(bindingPath)
            {
                Converter = de2sConv, ConverterParameter = param
            });
        }

        /// <summary>
        /// Same lookup, through the string-keyed converter instance.
        /// </summary>
        public static void BindTextBlockCombo(this TextBlock txtBox, string bindingPath, IDictionary<string, string> param)
        {
            txtBox.SetBinding(TextBlock.TextProperty, new Binding(bindingPath)
            {
                Converter = se2sConv, ConverterParameter = param
            });
        }

        /// <summary>
        /// Shows "Yes", "No", or empty text for null.
        /// </summary>
        public static void BindTextBlockBool(this TextBlock txtBox, string bindingPath)
        {
            txtBox.SetBinding(TextBlock.TextProperty, new Binding(bindingPath)
            {
                Converter = b2sConv
            });
        }
        /// <summary>
        /// Shows an int through NullIntConverter, read asynchronously.
        /// </summary>
        public static void BindTextBlock(this TextBlock txtBox, string bindingPath)
        {
            txtBox.SetBinding(TextBlock.TextProperty, new Binding(bindingPath)
            {
                Converter = niConv,  IsAsync = true
            });
        }

        /// <summary>
        /// Shows a double in the given format through NullDoubleConverter, read asynchronously.
        /// </summary>
        public static void BindTextBlock(this TextBlock txtBox, string bindingPath, string format)
        {
            txtBox.SetBinding(TextBlock.TextProperty, new Binding(bindingPath)
            {
                Converter = ndConv, ConverterParameter = format,  IsAsync = true
            });
        }

        /// <summary>
        /// Every negative value shows as empty text, not just the sentinel.
        /// </summary>
        public static void BindTextBlockNonNeg(this TextBlock txtBox, string bindingPath, string format)
        {
            txtBox.SetBinding(TextBlock.TextProperty, new Binding(bindingPath)
            {
                Converter = nndConv, ConverterParameter = format, IsAsync = true
            });
        }

        /// <summary>
        /// The ItemsSource must be set elsewhere, with items that have Key and Value members, such
        /// as the KeyValuePair entries a dictionary enumerates. The selected item's Key goes to the
        /// source, and its Value is what the combo box shows.
        /// </summary>
        public static void BindComboBox(this ComboBox cboBox, string bindingPath)
        {
            cboBox.SetBinding(ComboBox.SelectedValueProperty, new Binding(bindingPath)
            {
                ValidatesOnDataErrors = true,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });

            cboBox.SelectedValuePath = "Key";
            cboBox.DisplayMemberPath = "Value";
        }     
    }    
}
