// Stand-in for DevExpress.Xpf.Bars: the bar manager shows its items on a plain toolbar above its
// content; bars and item links only name the items and are kept as given.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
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
    }

    public class BarCheckItem : ToggleButton
    {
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
