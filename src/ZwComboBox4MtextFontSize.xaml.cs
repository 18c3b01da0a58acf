/*
 * Implements an editable font-size combo box for multiline text whose value is filtered as it is
 * typed and applied when the text box loses keyboard focus. OnApplyTemplate finds the template's
 * text box, binds its text two-way to this control's Value, and hooks the paste, copy, key and
 * focus handlers. EditableTextBox_PreviewTextInput admits only input that keeps the text numeric,
 * tracking keystrokes in previewText and decimalnum, which the key and focus handlers reset. The
 * focus handler matches the value against the list items and passes the result to MtextNet.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;

using ZwRibbonBase;
using System.Text.RegularExpressions;
using System.Globalization;
using CuiRibbon;
using EvnoTec.ZaldeLix.EditorInput;
using EvnoTec.ZaldeLix.DatabaseServices;
using EvnoTec.ZaldeLix.ApplicationServices;
using EvnoTec.ZaldeLix.Internal;

namespace ZwRibbonControls
{
    public partial class ZwComboBox4MtextFontSize : ComboBoxBase
    {
        private const string EditableText = "PART_EditableTextBox";
        /// <summary>
        /// Null until OnApplyTemplate runs; every handler and setEditText use it without a check.
        /// </summary>
        private TextBox editableTextBox;
        /// <summary>
        /// Read only when OnApplyTemplate builds the text binding, so a later change does not
        /// reformat the shown value.
        /// </summary>
        public int Precision
        {
            get { return (int)GetValue(PrecisionProperty); }
            set { SetValue(PrecisionProperty, value); }
        }
        /// <summary>
        /// Characters typed since the last reset by Return, Backspace or focus loss; its first
        /// character decides whether later input into a dotted value is allowed.
        /// </summary>
        string previewText = string.Empty;
        /// <summary>
        /// Running total that grows on every keystroke by the number of dots in previewText once
        /// previewText holds a dot; it is reset to 0 together with previewText.
        /// </summary>
        int decimalnum = 0;

        public static readonly DependencyProperty PrecisionProperty =
            DependencyProperty.Register("Precision", typeof(int), typeof(ZwComboBox4MtextFontSize), new PropertyMetadata(2));

        public ZwComboBox4MtextFontSize()
        {
            InitializeComponent();
            MaxDropDownHeight = 310;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Every line below dereferences this result, so the template must supply a TextBox
            // with this part name.
            editableTextBox = GetTemplateChild(EditableText) as TextBox;

            InputMethod.SetIsInputMethodEnabled(editableTextBox, false);
            InputMethod.SetPreferredImeState(editableTextBox, InputMethodState.Off);

            DataObject.AddPastingHandler(editableTextBox, OnPaste);
            DataObject.AddCopyingHandler(editableTextBox, OnNoDragCopying);
            Binding binding = new Binding("Value");
            binding.Source = this;
            binding.Mode = BindingMode.TwoWay;
            // With the default Precision of 2 the format is {0:F2}, so a numeric Value of 12.5
            // shows as 12.50.
            binding.StringFormat = "{0:F" + Precision + "}";
            IsReadOnly = false;
            IsEditable = true;
            MouseLeftButtonUp += MtextFontSize_MouseLeftButtonUp;
            editableTextBox.SetBinding(TextBox.TextProperty, binding);
            editableTextBox.KeyUp += EditableTextBox_KeyUp;
            editableTextBox.PreviewTextInput += EditableTextBox_PreviewTextInput;
            editableTextBox.MouseLeftButtonUp += EditableTextBox_MouseLeftButtonUp;
            editableTextBox.IsKeyboardFocusedChanged += EditableTextBox_IsKeyboardFocusedChanged;
        }

        /// <summary>
        /// Acts only on focus loss: unparsable text reverts to the current size, an existing value
        /// selects its item, a new one is inserted, and every path clears previewText and
        /// decimalnum.
        /// </summary>
        private void EditableTextBox_IsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(bool)e.NewValue)
            {
                TextBox thisCtl = sender as TextBox;//没键盘焦点观察自己是谁
                if (thisCtl == null) return;
                double dValue = 0.0;
                if (!double.TryParse(editableTextBox.Text, NumberStyles.Number, CultureInfo.CreateSpecificCulture(""), out dValue))
                {
                    //如果输入非法字符，则使用原来的
                    double currentTextSize = MtextNet.textSize();
                    string str = MtextNet.getStringWithPrecision(currentTextSize);
                    // IndexOf returns -1 when the formatted current size is not among the items,
                    // which clears the selection and stores -1 in MtextNet.textSizeIndex.
                    SelectedIndex = Items.IndexOf(str);
                    MtextNet.textSizeIndex = SelectedIndex;
                    Utils.SetFocusToDwgView();
                    // When MtextNet.isTextSizeUnless() is true, the selection and the text are
                    // cleared instead of showing the current size.
                    if (MtextNet.isTextSizeUnless())
                    {
                        SelectedIndex = -1;
                        editableTextBox.Text = string.Empty;
                    }
                    decimalnum = 0;
                    previewText = string.Empty;
                    return;
                }

                // Ends true only if some item parsed and none equalled the typed value; with no
                // parsable items it stays false and the value is applied as typed.
                bool bSetValueEnd = false;
                for (int i = 0; i < Items.Count; i++)
                {
                    double dValue2 = 0.0;
                    if (double.TryParse(Items[i].ToString(), NumberStyles.Number, CultureInfo.CreateSpecificCulture(""), out dValue2))
                    {
                        // This is an exact comparison of the boxed doubles: typing 12 matches an
                        // item reading 12.0 because both parse to 12.0.
                        if (!object.Equals(dValue, dValue2))
                        {
                            bSetValueEnd = true;
                        }
                        else
                        {
                            //如果存在则选中
                            bSetValueEnd = false;
                            // Replacing the text with the item's own string lets IndexOf in the
                            // else branch find it.
                            editableTextBox.Text = Items[i].ToString();
                            break;
                        }
                    }
                }

                if (bSetValueEnd)
                {
                    //如果用户输入文字lenth两位小数，系统默认支持四位小数
                    double tempValue = 0.0;
                    if (!string.IsNullOrEmpty(editableTextBox.Text))
                    {
                        tempValue = dValue;
                    }
                    // Values under 0.00005, negative ones included, count as no input; values from
                    // 0.00005 up to below 0.0001 are raised to 0.0001, the smallest four-place value.
                    if (tempValue >= 0.00005)
                    {
                        if (tempValue < 0.0001)
                        {
                            tempValue = 0.0001;
                        }
                        //默认支持四位小数
                        string strWithPrecision = MtextNet.getStringWithPrecision(tempValue);
                        editableTextBox.Text = strWithPrecision;
                        // A new value goes to the top each time, so IndexOf on the next line
                        // returns 0.
                        Items.Insert(0, strWithPrecision);
                        SelectedIndex = Items.IndexOf(editableTextBox.Text);
                        MtextNet.textSizeIndex = SelectedIndex;
                        MtextNet.setTextSize(tempValue);
                    }
                    else
                    {
                        //如果没有输入直接回车，则使用原来的
                        double currentTextSize = MtextNet.textSize();
                        string str = MtextNet.getStringWithPrecision(currentTextSize);
                        SelectedIndex = Items.IndexOf(str);
                        MtextNet.textSizeIndex = SelectedIndex;
                        if (MtextNet.isTextSizeUnless())
                        {
                            SelectedIndex = -1;
                            editableTextBox.Text = string.Empty;
                        }
                    }
                    Utils.SetFocusToDwgView();
                }
                else
                {
                    //如果存在则选中
                    SelectedIndex = Items.IndexOf(editableTextBox.Text);
                    MtextNet.setTextSize(dValue);
                }

                decimalnum = 0;
                previewText = string.Empty;
            }
        }
        private void MtextFontSize_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

        }

        private void EditableTextBox_MouseLeftButtonUp(object sender, MouseEventArgs e)
        {
            IsEditable = true;
            editableTextBox.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Marks every input handled first and clears that only on paths that keep the text
        /// numeric, so anything not explicitly admitted is dropped.
        /// </summary>
        private void EditableTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            //tip:使每一次用户输入都先处于不可用状态
            e.Handled = true;

            //定义一个正则类
            Regex regex = new Regex("^[0-9.]+");
            //测试用户输入是否是数字
            bool bIsNumeric = regex.IsMatch(e.Text);


            //处理如输入"0.05"时看到结果为"00.5"
            //用于记录用户输入的每一个字符
            previewText += e.Text;
            // Example: typing 1, then ., then 5 leaves previewText as 1.5 and decimalnum as 2,
            // since the dot is counted again on the third keystroke.
            if (previewText.Contains("."))
            {
                foreach (var item in previewText)
                {
                    if (item.CompareTo('.') == 0)
                    {
                        decimalnum++;
                    }
                }
            }

            // Input that doesn't start with a digit or a dot keeps Handled true and is dropped.
            if (bIsNumeric)//如果用户输入的内容有数字被全选
            {
                double dParsed = 0.0;
                //用户输入的第一个数不能of为'.'
                if (("." != e.Text) && (editableTextBox.SelectionStart == 0))
                {
                    if (double.TryParse(e.Text, NumberStyles.Number, CultureInfo.CreateSpecificCulture(""), out dParsed))
                    {
                        e.Handled = false;
                        return;
                    }
                }

                string temp = editableTextBox.Text;//记录textbox当前的值
                if (string.IsNullOrEmpty(temp))
                {
                    if (e.Text == ".")
                    {
                        return;
                    }
                    else
                    {
                        e.Handled = false;
                        return;
                    }
                }
                else
                {
                    if (temp.Contains("."))//如果已经存在"."了
                    {
                        //忽略光标至于末尾时继续输入"."
                        if ((editableTextBox.SelectionStart >= temp.Length) && temp.Contains(".") && (e.Text == "."))
                        {
                            return;
                        }
                        // Input is accepted while the text it makes still parses as a number.
                        if (e.Text != "." || (decimalnum == 1))
                        {
                            if (!(previewText[0] == '.'))
                            {
                                // Example: text 12.5 with the caret at 4 and input 0 gives 12.50,
                                // which parses and is accepted; a dot at 2 gives 12..5 and is
                                // refused.
                                string newText = temp.Remove(editableTextBox.SelectionStart, editableTextBox.SelectionLength).Insert(editableTextBox.SelectionStart, e.Text);
                                if (double.TryParse(newText, NumberStyles.Number, CultureInfo.CreateSpecificCulture(""), out dParsed))
                                {
                                    e.Handled = false;
                                    return;
                                }
                                return;
                            }
                        }
                        // Without clearing, a previewText that starts with a dot would refuse
                        // every later input at the check above until Return, Backspace or focus
                        // loss.
                        if ((previewText[0] == '.') || (decimalnum == 0))
                        {
                            previewText = string.Empty;
                            return;
                        }
                    }
                    else//只有textbox有输入的情况
                    {
                        //忽略用户在textbox第一个输入"."
                        if (("." == e.Text) && (editableTextBox.SelectionStart == 0))
                        {
                            return;
                        }

                        // Checks the text as it stands before this input, so a dot typed after 12
                        // is accepted and leaves 12 with a trailing dot.
                        if (double.TryParse(temp, NumberStyles.Number, CultureInfo.CreateSpecificCulture(""), out dParsed))
                        {
                            e.Handled = false;
                            return;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Return and Backspace reset the typing tracking; Return also calls
        /// Utils.SetFocusToDwgView, and any typed value is applied by the focus-loss handler, not
        /// here.
        /// </summary>
        public void EditableTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                TextBox thisCtl = sender as TextBox;//有键盘焦点观察自己是谁
                if (thisCtl == null) return;
                Utils.SetFocusToDwgView();
                decimalnum = 0;
                previewText = string.Empty;
            }
            //tip:当用户点击退格后是之前逻辑失效，"."佐用最后面
            else if (e.Key == Key.Back)
            {
                decimalnum = 0;
                previewText = string.Empty;
            }
        }
        /// <summary>
        /// Sets the text directly, bypassing the input filter, and needs the template to be applied
        /// first.
        /// </summary>
        public void setEditText(string text)
        {
            editableTextBox.Text = text;
        }
        /// <summary>
        /// Cancels unless the data holds Unicode text that parses with NumberStyles.Number; the
        /// pasted string is checked alone, not the text it would produce, and that style also
        /// admits surrounding spaces, a sign and group separators.
        /// </summary>
        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {


            if (!e.SourceDataObject.GetDataPresent(DataFormats.UnicodeText, true))
            {
                e.CancelCommand();
                return;
            }

            string text = (string)e.SourceDataObject.GetData(DataFormats.UnicodeText);

            if (string.IsNullOrEmpty(text))
            {
                e.CancelCommand();
                return;
            }
            double dParsed = 0.0;
            if (!double.TryParse(text, NumberStyles.Number, CultureInfo.CreateSpecificCulture(""), out dParsed))
            {

                e.CancelCommand();
                return;
            }
        }

        private void OnNoDragCopying(object sender, DataObjectCopyingEventArgs e)
        {
            if (e.IsDragDrop)
            {
                e.CancelCommand();
            }
        }
    }
}
