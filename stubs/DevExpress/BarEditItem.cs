// Stand-in for DevExpress.Xpf.Bars' edit item: a combo box on the bar manager's toolbar, filled from
// its ComboBoxEditSettings; EditValue (two-way by default) is the selected item. Content, the
// item's caption, is shown as its tool tip.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Bars
{
    public class BarEditItem : ComboBox
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(object),
            typeof(BarEditItem), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((ComboBox)d).SelectedItem = e.NewValue));

        public static readonly DependencyProperty EditSettingsProperty = DependencyProperty.Register("EditSettings",
            typeof(BaseEditSettings), typeof(BarEditItem), new PropertyMetadata(null, (d, e) => ((BarEditItem)d).ApplySettings()));

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public BaseEditSettings EditSettings
        {
            get { return (BaseEditSettings)GetValue(EditSettingsProperty); }
            set { SetValue(EditSettingsProperty, value); }
        }

        public double EditWidth
        {
            get { return Width; }
            set { Width = value; }
        }

        public object Content
        {
            get { return ToolTip; }
            set { ToolTip = value; }
        }

        private void ApplySettings()
        {
            // Settings of any type other than ComboBoxEditSettings are ignored here, so the combo
            // box keeps whatever it had. DevExpress builds whichever editor the settings describe.
            if (!(EditSettings is ComboBoxEditSettings settings)) return;
            SetBinding(ItemsSourceProperty, new Binding("ItemsSource") { Source = settings });
            DisplayMemberPath = settings.DisplayMember;
            IsEditable = settings.IsTextEditable;
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            SelectedItem = EditValue;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (ItemsSource != null) EditValue = SelectedItem;
        }
    }

    public class BarEditItemLink : BarItemLink
    {
    }
}
