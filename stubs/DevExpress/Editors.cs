// Stand-in for DevExpress.Xpf.Editors: editors on the plain WPF ones, with EditValue (two-way by
// default) and the Validate event, raised before an edited value is taken; a refused value is not
// taken and its error is shown as the tool tip. Also the combo-box settings of bar edit items.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public class ValidationEventArgs : EventArgs
    {
        public ValidationEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
        public bool IsValid { get; set; } = true;
        public object ErrorContent { get; set; }
    }

    public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);

    public enum MaskType
    {
        None,
        DateTime
    }

    /// <summary>A text box; with MaskType DateTime its value is a DateTime shown and typed in the Mask format.</summary>
    public class TextEdit : TextBox
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(object),
            typeof(TextEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((TextEdit)d).ShowValue()));

        public static readonly DependencyProperty MaskProperty = DependencyProperty.Register("Mask", typeof(string),
            typeof(TextEdit), new PropertyMetadata(null, (d, e) => ((TextEdit)d).ShowValue()));

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public string Mask
        {
            get { return (string)GetValue(MaskProperty); }
            set { SetValue(MaskProperty, value); }
        }

        private bool _showing;

        public MaskType MaskType { get; set; }
        /// <summary>
        /// This is only stored in the stub. ShowValue formats with the Mask whenever MaskType is
        /// DateTime, whereas DevExpress uses the mask for display only when this property is true.
        /// </summary>
        public bool MaskUseAsDisplayFormat { get; set; }

        public event ValidationEventHandler Validate;

        private bool IsDateTime
        {
            get { return MaskType == MaskType.DateTime && !string.IsNullOrEmpty(Mask); }
        }

        private void ShowValue()
        {
            var text = IsDateTime && EditValue is DateTime time ? time.ToString(Mask) : Convert.ToString(EditValue);
            _showing = true;
            if (Text != text) Text = text;
            _showing = false;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (_showing) return;
            object value = Text;
            if (IsDateTime)
            {
                DateTime time;
                if (!DateTime.TryParseExact(Text, Mask, CultureInfo.CurrentCulture, DateTimeStyles.None, out time)) return;
                value = time;
            }
            if (EditValidation.Accepts(this, Validate, value)) EditValue = value;
        }
    }

    public class ButtonEdit : TextEdit
    {
        /// <summary>
        /// This is only stored, and the stub draws no button at all. A DevExpress ButtonEdit shows
        /// its default button while this is true.
        /// </summary>
        public bool AllowDefaultButton { get; set; }
    }

    public class DateEdit : DatePicker
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(object),
            typeof(DateEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((DateEdit)d).SelectedDate = e.NewValue as DateTime?));

        public DateEdit()
        {
            SelectedDateChanged += (s, e) =>
            {
                if (SelectedDate != null && !Equals(SelectedDate.Value, EditValue) && EditValidation.Accepts(this, Validate, SelectedDate.Value))
                    EditValue = SelectedDate.Value;
            };
        }

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public event ValidationEventHandler Validate;
    }

    public class CheckEdit : CheckBox
    {
    }

    public class ListBoxEdit : ListBox
    {
    }

    internal static class EditValidation
    {
        /// <summary>Raises the editor's Validate event for the value; a refusal goes to the tool tip.</summary>
        public static bool Accepts(FrameworkElement editor, ValidationEventHandler handler, object value)
        {
            var e = new ValidationEventArgs(value);
            handler?.Invoke(editor, e);
            editor.ToolTip = e.IsValid ? null : e.ErrorContent;
            return e.IsValid;
        }
    }
}

namespace DevExpress.Xpf.Editors.Settings
{
    /// <summary>Settings of a bar edit item's editor. A Freezable, so bindings on it see the item's DataContext.</summary>
    public abstract class BaseEditSettings : Freezable
    {
        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }

    public class ComboBoxEditSettings : BaseEditSettings
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource",
            typeof(System.Collections.IEnumerable), typeof(ComboBoxEditSettings));

        public System.Collections.IEnumerable ItemsSource
        {
            get { return (System.Collections.IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public string DisplayMember { get; set; }
        public bool IsTextEditable { get; set; }
    }
}
