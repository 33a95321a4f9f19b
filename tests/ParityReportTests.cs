using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid;
using NPOI.HSSF.UserModel;
using ParityReport;
using SharedLibrary;
using Xunit;

namespace ParityReport.Tests
{
    /// <summary>
    /// Drives the real report screen in a shown form against the report service stand-in, hosted
    /// at the address of this project's App.config. Dialogs that open are answered by
    /// <see cref="answer"/>, or closed.
    /// </summary>
    public class ParityReportTests : IDisposable
    {
        /// <summary>
        /// A new folder for each test instance; Dispose deletes it with all it holds, and
        /// Export_Cancelled_WritesNothing expects to find only sows.csv in it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        /// <summary>
        /// Being a WinForms timer, it ticks on the UI thread and only while messages are pumped,
        /// either in WaitFor's DoEvents or in the message loop of a modal dialog. That is how a
        /// dialog that blocks inside Press still gets answered.
        /// </summary>
        private readonly System.Windows.Forms.Timer _dialogs = new System.Windows.Forms.Timer { Interval = 100 };
        private readonly List<string> _closed = new List<string>();
        private ServiceHost _host;
        private Form _form;
        private ucParityReport _report;
        /// <summary>
        /// By default every dialog is simply closed; the export tests replace this to fill in or
        /// cancel the save dialog.
        /// </summary>
        private Action<Form> answer = dialog => dialog.Close();

        public ParityReportTests()
        {
            Directory.CreateDirectory(_folder);
            _dialogs.Tick += (sender, e) =>
            {
                // Every open form except the test's own counts as a dialog. The forms are copied
                // to a list first, so the loop does not walk OpenForms while forms open or close.
                foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f != _form).ToList())
                {
                    // Joins the values of the dialog type's non-public instance string fields;
                    // tests only check that something was recorded or that it contains the saved
                    // count.
                    lock (_closed)
                        _closed.Add(string.Join(" ", dialog.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                            .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(dialog))));
                    // Deferred with BeginInvoke, so the reply runs after this tick has returned
                    // rather than inside it.
                    dialog.BeginInvoke(answer, dialog);
                }
            };
            _dialogs.Start();
        }

        public void Dispose()
        {
            _dialogs.Stop();
            _form?.Close();
            _host?.Close();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Returns the service's singleton instance, so a test can seed or read standards directly
        /// instead of over HTTP.
        /// </summary>
        private SReportService.SReportService Host(params string[] sows)
        {
            var csv = Path.Combine(_folder, "sows.csv");
            File.WriteAllLines(csv, sows);
            _host = SReportService.SReportService.Host(csv, "http://localhost:18733/SReport");
            return (SReportService.SReportService)_host.SingletonInstance;
        }

        /// <summary>
        /// Gives count identical lines "dept,parity"; for example, Sows(1, 12, 1) is the single
        /// line "1,12".
        /// </summary>
        private static string[] Sows(int dept, int parity, int count)
        {
            return Enumerable.Repeat(dept + "," + parity, count).ToArray();
        }

        /// <summary>
        /// Reads a private instance field of the screen by name; a name that does not exist fails
        /// with a null reference.
        /// </summary>
        private T Field<T>(string name)
        {
            return (T)typeof(ucParityReport).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_report);
        }

        /// <summary>
        /// Pumps messages while polling, so callbacks posted to the UI thread and the dialog timer
        /// can run; the test fails after 30 seconds.
        /// </summary>
        private static void WaitFor(Func<bool> done)
        {
            var until = DateTime.Now.AddSeconds(30);
            while (!done())
            {
                Assert.True(DateTime.Now < until, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// The department is set before the screen is created, so the screen has it when it loads.
        /// </summary>
        private GridControl Show(int dept)
        {
            UserAuth.deptID = dept;
            _form = new Form { Width = 910, Height = 540 };
            _report = new ucParityReport(_form) { Dock = DockStyle.Fill };
            _form.Controls.Add(_report);
            _form.Show();
            var grid = Field<GridControl>("gridControl1");
            // Loading is complete once the three rows (share, standard, count) are shown,
            // including after a failed query.
            WaitFor(() => grid.Rows.Count == 3);
            return grid;
        }

        /// <summary>
        /// Parses each cell as displayed, so "37.50" compares equal to 37.5m.
        /// </summary>
        private static decimal[] Row(GridControl grid, int row, params string[] columns)
        {
            return columns.Select(c => decimal.Parse(grid.Rows[row].Cells[c].FormattedValue.ToString())).ToArray();
        }

        [Fact]
        public void Load_ShowsSharesStandardsAndCountsPerParity()
        {
            // Department 1 has 8 sows: 3 of parity 0, 4 of parity 1 and 1 of parity 12. Its shares
            // are 3/8 = 37.5, 4/8 = 50 and 1/8 = 12.5, the last under 10胎以上. Department 2's sows
            // are left out.
            var service = Host(Sows(1, 0, 3).Concat(Sows(1, 1, 4)).Concat(Sows(1, 12, 1)).Concat(Sows(2, 5, 9)).ToArray());
            // Code 1 is the 1胎 standard and code -1 the 10胎以上 one, so the standards row sums to 20
            // + 5 = 25.
            service.SaveParitesIndex(new[] { new SReport.DB_ParityInDexSetting { DeptID = 1, CodeName = 1, CodeValue = 20 },
                new SReport.DB_ParityInDexSetting { DeptID = 1, CodeName = -1, CodeValue = 5 } });

            var grid = Show(1);

            var columns = new[] { "0胎", "1胎", "2胎", "10胎", "10胎以上", "合计" };
            Assert.Equal(new[] { "比例(%)", "标准(%)", "数量" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["项目"].Value));
            Assert.Equal(new[] { 37.5m, 50, 0, 0, 12.5m, 100 }, Row(grid, 0, columns));
            Assert.Equal(new[] { 0m, 20, 0, 0, 5, 25 }, Row(grid, 1, columns));
            Assert.Equal(new[] { 3m, 4, 0, 0, 1, 8 }, Row(grid, 2, columns));
            Assert.False(grid.Columns["ID"].Visible);
            var chart = Field<ChartControl>("chartControl1");
            Assert.Equal(new[] { "比例", "标准" }, chart.Series.Select(s => s.Name));
            // Twelve points per series, one for each parity column from 0 to 10 and one above 10;
            // the last point holds the 12.5 share.
            Assert.All(chart.Series, s => Assert.Equal(12, s.Points.Count));
            Assert.Equal(12.5, chart.Series[0].Points[11].Values[0]);
        }

        [Fact]
        public void Load_PutsEachParityUnderItsOwnHeader()
        {
            // Ten sows in all: parity 2 is 1/10 = 10%, parity 4 is 4/10 = 40%, and parities 11 and
            // 13 together give 3/10 = 30% under 10胎以上. Parities 3 and 5 have no sows and show 0.
            Host(Sows(3, 0, 1).Concat(Sows(3, 1, 1)).Concat(Sows(3, 2, 1)).Concat(Sows(3, 4, 4)).Concat(Sows(3, 11, 2)).Concat(Sows(3, 13, 1)).ToArray());

            var grid = Show(3);

            var columns = new[] { "2胎", "3胎", "4胎", "5胎", "10胎以上" };
            Assert.Equal(new[] { 10m, 0, 40, 0, 30 }, Row(grid, 0, columns));
            Assert.Equal(new[] { 1m, 0, 4, 0, 3 }, Row(grid, 2, columns));
        }

        [Fact]
        public void Load_WithServiceStopped_ShowsErrorAndEmptyTable()
        {
            // No host is started, so the query fails: a dialog is recorded, and the table still
            // shows zeros, with a share total of 100.
            var grid = Show(1);

            Assert.NotEmpty(_closed);
            Assert.Equal(new[] { 0m, 0, 100 }, Row(grid, 0, "0胎", "10胎以上", "合计"));
            Assert.Equal(new[] { 0m, 0, 0 }, Row(grid, 2, "0胎", "10胎以上", "合计"));
        }

        [Fact]
        public void Save_SendsTwelveStandardsAndReloads()
        {
            var service = Host(Sows(1, 0, 3).Concat(Sows(1, 1, 4)).ToArray());
            var grid = Show(1);
            // A reload is recognised by the grid getting a new DataSource.
            var before = grid.DataSource;

            foreach (var edit in new[] { ("0胎", "30"), ("1胎", "40.5"), ("2胎", ""), ("10胎以上", "5") })
            {
                grid.CurrentCell = grid.Rows[1].Cells[edit.Item1];
                grid.BeginEdit(true);
                grid.EditingControl.Text = edit.Item2;
                // Marks the edit as pending; the last one is committed only when Press moves the
                // focus to the button.
                grid.NotifyCurrentCellDirty(true);
            }
            Press("simpleButton4");
            WaitFor(() => grid.DataSource != before && grid.Rows.Count == 3);

            // The service's reply names how many standards were saved, and the screen shows it in
            // a dialog.
            Assert.Contains(_closed, text => text.Contains("12"));
            var saved = service.QueryParitesIndex("1").ToDictionary(s => s.CodeName.Value, s => s.CodeValue.Value);
            Assert.Equal(12, saved.Count);
            // The emptied 2胎 cell and the untouched 10胎 cell are saved as 0, and all twelve codes,
            // 0 to 10 and -1, are sent.
            Assert.Equal(new[] { 30m, 40.5m, 0m, 0m, 5m }, new[] { 0, 1, 2, 10, -1 }.Select(c => saved[c]));
            // After the reload the standard total is 30 + 40.5 + 0 + 5 = 75.5.
            Assert.Equal(new[] { 30m, 40.5m, 0, 5, 75.5m }, Row(grid, 1, "0胎", "1胎", "2胎", "10胎以上", "合计"));
        }

        [Fact]
        public void Export_WritesVisibleColumnsAndRowsToXls()
        {
            Host(Sows(1, 0, 3).Concat(Sows(1, 1, 1)).ToArray());
            Show(1);
            var path = Path.Combine(_folder, "report.xls");
            answer = dialog =>
            {
                // Picks the file name box by the proposed title, puts the target path in it and
                // accepts the dialog.
                All(dialog).OfType<ComboBox>().Single(c => c.Text == "胎龄结构报表").Text = path;
                ((Button)dialog.AcceptButton).PerformClick();
            };

            Press("simpleButton1");

            Assert.True(File.Exists(path));
            using (var file = File.OpenRead(path))
            {
                var sheet = new HSSFWorkbook(file).GetSheetAt(0);
                Assert.Equal("项目", sheet.GetRow(0).GetCell(0).StringCellValue);
                Assert.Equal("合计", sheet.GetRow(0).GetCell(13).StringCellValue);
                // Fourteen visible columns: 项目, 0胎 to 10胎, 10胎以上 and 合计; the hidden ID column is
                // not exported.
                Assert.Equal(14, sheet.GetRow(0).LastCellNum);
                // With 3 sows of parity 0 and 1 of parity 1, the shares are 75.00 and 25.00, as
                // formatted in the grid.
                Assert.Equal(new[] { "比例(%)", "75.00", "25.00" }, Enumerable.Range(0, 3).Select(i => sheet.GetRow(1).GetCell(i).StringCellValue));
                // Sheet row 3 is the count row, one below its grid index because of the header
                // row; its total is 4.
                Assert.Equal("4", sheet.GetRow(3).GetCell(13).StringCellValue);
            }
        }

        [Fact]
        public void Export_Cancelled_WritesNothing()
        {
            Host(Sows(1, 0, 3).ToArray());
            Show(1);
            answer = dialog => ((Button)dialog.CancelButton).PerformClick();

            Press("simpleButton1");

            Assert.NotEmpty(_closed);
            Assert.Equal(new[] { Path.Combine(_folder, "sows.csv") }, Directory.GetFiles(_folder));
        }

        /// <summary>Presses a button of the screen as a user does: it takes the focus, then is clicked.</summary>
        private void Press(string button)
        {
            // Searches all nested controls and takes the first match.
            var control = (Button)_report.Controls.Find(button, true)[0];
            control.Focus();
            control.PerformClick();
        }

        private static IEnumerable<Control> All(Control parent)
        {
            // Lists every descendant control depth first, each one before its own children.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }
    }
}
