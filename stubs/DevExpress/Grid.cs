// Stand-in for DevExpress.Xpf.Grid: the grid as a plain list of its rows (row handle = index). Without
// an item template a row shows the field of its first column.
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace DevExpress.Xpf.Grid
{
    public class GridControl : ListBox
    {
        public Collection<GridColumn> Columns { get; } = new Collection<GridColumn>();
        public TableView View { get; set; }

        public object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < Items.Count ? Items[rowHandle] : null;
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            if (ItemTemplate == null && ItemTemplateSelector == null && string.IsNullOrEmpty(DisplayMemberPath) && Columns.Count > 0)
                DisplayMemberPath = Columns[0].FieldName;
        }
    }

    public class GridColumn
    {
        public string FieldName { get; set; }
        public object Header { get; set; }
    }

    public class TableView
    {
        public bool AllowEditing { get; set; }
        public bool ShowGroupPanel { get; set; }
    }
}
