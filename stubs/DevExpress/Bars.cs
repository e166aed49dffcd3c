// Stand-in for DevExpress.Xpf.Bars: the bar manager shows its items on a plain toolbar docked on
// top, its content filling the rest; a button item without content shows its command's text;
// bars and item links only name the items and are kept as given.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;

namespace DevExpress.Xpf.Bars
{
    [ContentProperty("Content")]
    public class BarManager : HeaderedContentControl
    {
        private readonly ObservableCollection<FrameworkElement> _items = new ObservableCollection<FrameworkElement>();
        private readonly Collection<Bar> _bars = new Collection<Bar>();

        public BarManager()
        {
            Header = new ToolBar { ItemsSource = _items };

            var toolbar = new FrameworkElementFactory(typeof(ContentPresenter));
            toolbar.SetValue(ContentPresenter.ContentSourceProperty, "Header");
            toolbar.SetValue(DockPanel.DockProperty, Dock.Top);
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.AppendChild(toolbar);
            panel.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            Template = new ControlTemplate(typeof(BarManager)) { VisualTree = panel };
        }

        public ObservableCollection<FrameworkElement> Items
        {
            get { return _items; }
        }

        public Collection<Bar> Bars
        {
            get { return _bars; }
        }
    }

    public class BarButtonItem : Button
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            var command = Command as RoutedUICommand;
            if (Content == null && command != null) Content = command.Text;
        }
    }

    public class BarCheckItem : ToggleButton
    {
        /// <summary>
        /// GroupIndex is only stored in this stub, so checked items never uncheck one another. In
        /// DevExpress, check items that share a group index behave as one exclusive group.
        /// </summary>
        public int GroupIndex { get; set; }
    }

    public enum BarContainerType
    {
        None,
        Top,
        Bottom,
        Left,
        Right
    }

    public class BarDockInfo
    {
        public BarContainerType ContainerType { get; set; }
    }

    [ContentProperty("ItemLinks")]
    public class Bar
    {
        private readonly Collection<object> _itemLinks = new Collection<object>();

        public string Caption { get; set; }
        public BarDockInfo DockInfo { get; set; }

        public Collection<object> ItemLinks
        {
            get { return _itemLinks; }
        }
    }

    public class BarItemLink
    {
        public string BarItemName { get; set; }
    }

    public class BarButtonItemLink : BarItemLink
    {
    }

    public class BarCheckItemLink : BarItemLink
    {
    }

    public class BarItemLinkSeparator : BarItemLink
    {
    }
}
