/*
 * Stand-in for DevExpress XtraGrid, which no package registry serves: the grid control is an
 * editable DataGridView, and the grid view reads, shows and exports what it is bound to. Only
 * the members that the report screen and its export use.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using NPOI.HSSF.UserModel;

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView
    {
        public GridControl()
        {
            AllowUserToAddRows = false;
        }

        public BaseView MainView { get; set; }
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public virtual void BeginInit() { }
        public virtual void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
    }

    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
    }

    public class GridViewAppearances
    {
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
    }

    public class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }
    }

    public class GridOptionsView
    {
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
    }

    public class GridView : BaseView
    {
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridControl GridControl { get; set; }
        public string GroupPanelText { get; set; }
        public DataGridViewColumnCollection Columns => GridControl.Columns;

        /// <summary>
        /// Options and appearances reach the DataGridView only when EndInit runs, and the
        /// focused-row appearance never does; in XtraGrid they take effect whenever they are set.
        /// </summary>
        public override void EndInit()
        {
            GridControl.MultiSelect = OptionsSelection.MultiSelect;
            if (OptionsView.EnableAppearanceEvenRow && Appearance.EvenRow.Options.UseBackColor)
                GridControl.RowsDefaultCellStyle.BackColor = Appearance.EvenRow.BackColor;
            if (OptionsView.EnableAppearanceOddRow && Appearance.OddRow.Options.UseBackColor)
                GridControl.AlternatingRowsDefaultCellStyle.BackColor = Appearance.OddRow.BackColor;
            if (Appearance.SelectedRow.Options.UseBackColor)
                GridControl.DefaultCellStyle.SelectionBackColor = Appearance.SelectedRow.BackColor;
        }

        /// <summary>Makes one column for each column of the bound table.</summary>
        public void PopulateColumns()
        {
            var source = GridControl.DataSource;
            GridControl.DataSource = null;
            GridControl.Columns.Clear();
            GridControl.AutoGenerateColumns = true;
            GridControl.DataSource = source;
        }

        /// <summary>
        /// The row handle is used as the DataGridView row index, and a handle out of range or a row
        /// not bound to a DataRowView throws; XtraGrid's GetDataRow gives null for a handle with no
        /// data row.
        /// </summary>
        public DataRow GetDataRow(int rowHandle)
        {
            return ((DataRowView)GridControl.Rows[rowHandle].DataBoundItem).Row;
        }

        /// <summary>Writes the visible columns' captions and the rows as shown to an .xls file.</summary>
        public void ExportToXls(string path)
        {
            var columns = GridControl.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            var workbook = new HSSFWorkbook();
            var sheet = workbook.CreateSheet(Name);
            var header = sheet.CreateRow(0);
            for (var i = 0; i < columns.Count; i++)
                header.CreateCell(i).SetCellValue(columns[i].HeaderText);
            foreach (DataGridViewRow row in GridControl.Rows)
            {
                var line = sheet.CreateRow(row.Index + 1);
                for (var i = 0; i < columns.Count; i++)
                    line.CreateCell(i).SetCellValue(row.Cells[columns[i].Index].FormattedValue?.ToString());
            }
            using (var file = File.Create(path))
                workbook.Write(file);
        }
    }
}
