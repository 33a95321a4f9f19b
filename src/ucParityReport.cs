/*
 * Loads a department's sow counts per parity and its saved standard shares from the report
 * service. It builds a three-row table of actual share, standard share and count, with columns for
 * parities 0 to 10, above 10 and a total. It also draws actual against standard as two bar series.
 * The Async running handler queries the service and builds dt and both series in fields, and the
 * afterRunning handler binds them to the grid and chart, so those fields carry state between the
 * two. Save reads the standard row back out of the grid, posts it, and calls run again so the
 * screen reloads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using DevExpress.XtraEditors;
using ParityReport.SReport;
using SharedLibrary;

namespace ParityReport
{
    public partial class ucParityReport : UserControl
    {
        /// <summary>
        /// Counts per parity from the service: reportName holds the parity as text and reportResult
        /// the count. After loading, the list also holds one appended entry named "-1" with the
        /// summed count of parities above 10.
        /// </summary>
        private List<R_Channels> _R_Channels = new List<R_Channels>();
        /// <summary>
        /// Handlers for running and afterRunning are hooked once in Load and reused by every later
        /// call to run.
        /// </summary>
        private readonly Async _Async;

        /// <summary>
        /// Actual-share and standard-share series are built during loading and added to the chart
        /// only in the afterRunning handler.
        /// </summary>
        private Series series1 = null;
        private Series series2 = null;
        /// <summary>
        /// Reused buffer for the twelve standard settings sent on save; it is cleared at the start
        /// of each save.
        /// </summary>
        private readonly List<DB_ParityInDexSetting> _ListInsert = new List<DB_ParityInDexSetting>();

        /// <summary>
        /// Saved standard settings: CodeName 0 to 10 is a parity and -1 means above 10, the same
        /// codes that save writes.
        /// </summary>
        private List<DB_ParityInDexSetting> _ListShow = new List<DB_ParityInDexSetting>();
        /// <summary>
        /// Table built during loading and bound to the grid afterwards; row 0 is actual share, row
        /// 1 standard share, row 2 count.
        /// </summary>
        private DataTable dt;
        private SReportClient _SReportClient;
        /// <summary>
        /// Department id captured as text at construction and passed to both queries.
        /// </summary>
        private readonly string DeptID;

        public ucParityReport(Form _form)
        {
            InitializeComponent();
            _Async = new Async(_form);
            DeptID = UserAuth.deptID.ToString();
        }

        private void ucParityReport_Load(object sender, EventArgs e)
        {
            // Handlers are hooked only here, so the run after each save reuses them without adding
            // a second subscription.
            _Async.running += _Async_running_Report;
            _Async.afterRunning += _Async_afterRunning_Report;
            _Async.run();
        }

        #region 加载数据
        private void _Async_running_Report()
        {
            // A new client is created per load, after the previous load's client is released;
            // save uses whichever client the last load created.
            if (_SReportClient != null) _SReportClient.Abort();
            _SReportClient = new SReportClient();
            try
            {
                _R_Channels = _SReportClient.QueryParites(DeptID).ToList();
                _ListShow = _SReportClient.QueryParitesIndex(DeptID).ToList();
            }
            catch (Exception ex)
            {
                // When a query fails, the message is shown and building continues with the lists
                // held before the call, which are empty on the first load.
                XtraMessageBox.Show(ex.Message);
            }
            //窗体chart赋值
            chartControl1.Series.Clear();
            series1 = new Series("比例", ViewType.Bar);
            series2 = new Series("标准", ViewType.Bar);
            // Aggregate entry for parities above 10, tagged with reportName "-1" so the table
            // loops below send it to the 10胎以上 column; reportTime carries the department id.
            var above10 = new R_Channels();
            above10.reportName = "-1";
            above10.reportTime = DeptID;
            above10.reportResult = 0;

            // total sums every parity, including those above 10. Example: counts 3, 4 and 1 for
            // parities 0, 1 and 12 give a total of 8 and an aggregate of 1. A null reportResult
            // makes .Value throw.
            var total = 0m;
            foreach (var item in _R_Channels)
            {
                // int.Parse throws on a reportName that is not an integer.
                if (int.Parse(item.reportName) > 10)
                {
                    above10.reportResult = above10.reportResult + item.reportResult;
                }
                total += item.reportResult.Value;
            }
            // The aggregate is added after the loop, so its count does not enter total a second
            // time.
            _R_Channels.Add(above10);
            //窗体gridControl1赋值
            dt = new DataTable();
            // Columns are added without a type, so they hold strings. Indexes 2 to 12 are parities
            // 0 to 10, 13 is above 10 and 14 is the total.
            dt.Columns.Add("ID");
            dt.Columns.Add("项目");
            dt.Columns.Add("0胎");
            dt.Columns.Add("1胎");
            dt.Columns.Add("2胎");
            dt.Columns.Add("3胎");
            dt.Columns.Add("4胎");
            dt.Columns.Add("5胎");
            dt.Columns.Add("6胎");
            dt.Columns.Add("7胎");
            dt.Columns.Add("8胎");
            dt.Columns.Add("9胎");
            dt.Columns.Add("10胎");
            dt.Columns.Add("10胎以上");
            dt.Columns.Add("合计");

            var dr = dt.NewRow();
            dr[0] = 1;
            dr[1] = "比例(%)";
            var dr_total = 0m;
            // The column comes from the parity in reportName, so parity p lands in column p + 2.
            // Entries above 10 are skipped and appear only through the "-1" aggregate.
            for (var i = 0; i < _R_Channels.Count; i++)
            {
                if (int.Parse(_R_Channels[i].reportName) == -1)
                {
                    // Share in percent, rounded to two places. In the example, 3 / 8 * 100 = 37.50
                    // and the aggregate gives 1 / 8 * 100 = 12.50. A zero total gives shares of 0.
                    dr[13] = total == 0 ? 0 : decimal.Round(_R_Channels[i].reportResult.Value / total * 100, 2);
                }
                else
                {
                    if (int.Parse(_R_Channels[i].reportName) <= 10)
                    {
                        dr[int.Parse(_R_Channels[i].reportName) + 2] = total == 0 ? 0 : decimal.Round(_R_Channels[i].reportResult.Value / total * 100, 2);
                    }
                }
            }
            // The total is fixed at 100.00 rather than summed, so the rounded shares may not add
            // up to it exactly.
            dr[14] = Convert.ToDecimal("100.00");
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = 2;
            dr[1] = "标准(%)";
            // With no saved standards, every cell of the row, the total included, is 0.
            if (_ListShow.Count == 0)
                dr[2] = dr[3] = dr[4] = dr[5] = dr[6] = dr[7] = dr[8] = dr[9] = dr[10] = dr[11] = dr[12] = dr[13] = dr[14] = 0;
            else
            {
                foreach (var item in _ListShow)
                {
                    // CodeName -1 goes to the above-10 column; any other code is an offset from
                    // column 2, so codes 0 to 10 fill 0胎 to 10胎.
                    if (item.CodeName == -1 && item.CodeName!=null)
                    {
                        dr[13] = item.CodeValue;
                    }
                    else
                    {
                        dr[2 + item.CodeName.Value] = item.CodeValue;
                    }
                    dr_total += item.CodeValue.Value;
                }
                // Unlike row 0, this total is the plain sum of the saved values: twelve values of
                // 5 give 60.
                dr[14] = dr_total;
            }
            dt.Rows.Add(dr);

            dr = dt.NewRow();
            dr[0] = 3;
            dr[1] = "数量";
            // Same placement by parity as row 0 but with raw counts; the total column gets total.
            for (var i = 0; i < _R_Channels.Count; i++)
            {
                if (int.Parse(_R_Channels[i].reportName) == -1)
                {
                    dr[13] = _R_Channels[i].reportResult;
                }
                else
                {
                    if (int.Parse(_R_Channels[i].reportName) <= 10)
                    {
                        dr[int.Parse(_R_Channels[i].reportName) + 2] = _R_Channels[i].reportResult;
                    }
                }
            }
            dr[14] = total;
            dt.Rows.Add(dr);

            //添加chart数据
            var sp = new SeriesPoint("0胎");
            double[] ratio0 = { Convert.ToDouble(dt.Rows[0]["0胎"].ToString() == "" ? "0" : dt.Rows[0]["0胎"].ToString()) };
            double[] standard0 = { Convert.ToDouble(dt.Rows[1]["0胎"].ToString() == "" ? "0" : dt.Rows[1]["0胎"].ToString()) };
            sp.Values = ratio0;
            series1.Points.Add(sp);
            sp = new SeriesPoint("0胎");
            sp.Values = standard0;
            series2.Points.Add(sp);
            sp = new SeriesPoint("1胎");
            double[] ratio1 = { Convert.ToDouble(dt.Rows[0]["1胎"].ToString() == "" ? "0" : dt.Rows[0]["1胎"].ToString()) };
            double[] standard1 = { Convert.ToDouble(dt.Rows[1]["1胎"].ToString() == "" ? "0" : dt.Rows[1]["1胎"].ToString()) };
            sp.Values = ratio1;
            series1.Points.Add(sp);
            sp = new SeriesPoint("1胎");
            sp.Values = standard1;
            series2.Points.Add(sp);
            sp = new SeriesPoint("2胎");
            double[] ratio2 = { Convert.ToDouble(dt.Rows[0]["2胎"].ToString() == "" ? "0" : dt.Rows[0]["2胎"].ToString()) };
            double[] standard2 = { Convert.ToDouble(dt.Rows[1]["2胎"].ToString() == "" ? "0" : dt.Rows[1]["2胎"].ToString()) };
            sp.Values = ratio2;
            series1.Points.Add(sp);
            sp = new SeriesPoint("2胎");
            sp.Values = standard2;
            series2.Points.Add(sp);
            sp = new SeriesPoint("3胎");
            double[] ratio3 = { Convert.ToDouble(dt.Rows[0]["3胎"].ToString() == "" ? "0" : dt.Rows[0]["3胎"].ToString()) };
            double[] standard3 = { Convert.ToDouble(dt.Rows[1]["3胎"].ToString() == "" ? "0" : dt.Rows[1]["3胎"].ToString()) };
            sp.Values = ratio3;
            series1.Points.Add(sp);
            sp = new SeriesPoint("3胎");
            sp.Values = standard3;
            series2.Points.Add(sp);
            sp = new SeriesPoint("4胎");
            double[] ratio4 = { Convert.ToDouble(dt.Rows[0]["4胎"].ToString() == "" ? "0" : dt.Rows[0]["4胎"].ToString()) };
            double[] standard4 = { Convert.ToDouble(dt.Rows[1]["4胎"].ToString() == "" ? "0" : dt.Rows[1]["4胎"].ToString()) };
            sp.Values = ratio4;
            series1.Points.Add(sp);
            sp = new SeriesPoint("4胎");
            sp.Values = standard4;
            series2.Points.Add(sp);
            sp = new SeriesPoint("5胎");
            double[] ratio5 = { Convert.ToDouble(dt.Rows[0]["5胎"].ToString() == "" ? "0" : dt.Rows[0]["5胎"].ToString()) };
            double[] standard5 = { Convert.ToDouble(dt.Rows[1]["5胎"].ToString() == "" ? "0" : dt.Rows[1]["5胎"].ToString()) };
            sp.Values = ratio5;
            series1.Points.Add(sp);
            sp = new SeriesPoint("5胎");
            sp.Values = standard5;
            series2.Points.Add(sp);
            sp = new SeriesPoint("6胎");
            double[] ratio6 = { Convert.ToDouble(dt.Rows[0]["6胎"].ToString() == "" ? "0" : dt.Rows[0]["6胎"].ToString()) };
            double[] standard6 = { Convert.ToDouble(dt.Rows[1]["6胎"].ToString() == "" ? "0" : dt.Rows[1]["6胎"].ToString()) };
            sp.Values = ratio6;
            series1.Points.Add(sp);
            sp = new SeriesPoint("6胎");
            sp.Values = standard6;
            series2.Points.Add(sp);
            sp = new SeriesPoint("7胎");
            double[] ratio7 = { Convert.ToDouble(dt.Rows[0]["7胎"].ToString() == "" ? "0" : dt.Rows[0]["7胎"].ToString()) };
            double[] standard7 = { Convert.ToDouble(dt.Rows[1]["7胎"].ToString() == "" ? "0" : dt.Rows[1]["7胎"].ToString()) };
            sp.Values = ratio7;
            series1.Points.Add(sp);
            sp = new SeriesPoint("7胎");
            sp.Values = standard7;
            series2.Points.Add(sp);
            sp = new SeriesPoint("8胎");
            double[] ratio8 = { Convert.ToDouble(dt.Rows[0]["8胎"].ToString() == "" ? "0" : dt.Rows[0]["8胎"].ToString()) };
            double[] standard8 = { Convert.ToDouble(dt.Rows[1]["8胎"].ToString() == "" ? "0" : dt.Rows[1]["8胎"].ToString()) };
            sp.Values = ratio8;
            series1.Points.Add(sp);
            sp = new SeriesPoint("8胎");
            sp.Values = standard8;
            series2.Points.Add(sp);
            sp = new SeriesPoint("9胎");
            double[] ratio9 = { Convert.ToDouble(dt.Rows[0]["9胎"].ToString() == "" ? "0" : dt.Rows[0]["9胎"].ToString()) };
            double[] standard9 = { Convert.ToDouble(dt.Rows[1]["9胎"].ToString() == "" ? "0" : dt.Rows[1]["9胎"].ToString()) };
            sp.Values = ratio9;
            series1.Points.Add(sp);
            sp = new SeriesPoint("9胎");
            sp.Values = standard9;
            series2.Points.Add(sp);
            sp = new SeriesPoint("10胎");
            double[] ratio10 = { Convert.ToDouble(dt.Rows[0]["10胎"].ToString() == "" ? "0" : dt.Rows[0]["10胎"].ToString()) };
            double[] standard10 = { Convert.ToDouble(dt.Rows[1]["10胎"].ToString() == "" ? "0" : dt.Rows[1]["10胎"].ToString()) };
            sp.Values = ratio10;
            series1.Points.Add(sp);
            sp = new SeriesPoint("10胎");
            sp.Values = standard10;
            series2.Points.Add(sp);
            sp = new SeriesPoint("10胎以上");
            double[] ratioAbove10 = { Convert.ToDouble(dt.Rows[0]["10胎以上"].ToString() == "" ? "0" : dt.Rows[0]["10胎以上"].ToString()) };
            double[] standardAbove10 = { Convert.ToDouble(dt.Rows[1]["10胎以上"].ToString() == "" ? "0" : dt.Rows[1]["10胎以上"].ToString()) };
            sp.Values = ratioAbove10;
            series1.Points.Add(sp);
            sp = new SeriesPoint("10胎以上");
            sp.Values = standardAbove10;
            series2.Points.Add(sp);
            // Blank cells in all three rows are set to "0" only after charting, so the grid shows
            // 0 where a parity had no entry.
            foreach (DataRow dr2 in dt.Rows)
            {
                if (dr2["0胎"].ToString().Equals(""))
                {
                    dr2["0胎"] = "0";
                }
                if (dr2["1胎"].ToString().Equals(""))
                {
                    dr2["1胎"] = "0";
                }
                if (dr2["2胎"].ToString().Equals(""))
                {
                    dr2["2胎"] = "0";
                }
                if (dr2["3胎"].ToString().Equals(""))
                {
                    dr2["3胎"] = "0";
                }
                if (dr2["4胎"].ToString().Equals(""))
                {
                    dr2["4胎"] = "0";
                }
                if (dr2["5胎"].ToString().Equals(""))
                {
                    dr2["5胎"] = "0";
                }
                if (dr2["6胎"].ToString().Equals(""))
                {
                    dr2["6胎"] = "0";
                }
                if (dr2["7胎"].ToString().Equals(""))
                {
                    dr2["7胎"] = "0";
                }
                if (dr2["8胎"].ToString().Equals(""))
                {
                    dr2["8胎"] = "0";
                }
                if (dr2["9胎"].ToString().Equals(""))
                {
                    dr2["9胎"] = "0";
                }
                if (dr2["10胎"].ToString().Equals(""))
                {
                    dr2["10胎"] = "0";
                }
                if (dr2["10胎以上"].ToString().Equals(""))
                {
                    dr2["10胎以上"] = "0";
                }
            }
        }

        private void _Async_afterRunning_Report()
        {
            // The series built during loading are attached here. The chart was cleared at the
            // start of loading, so a reload does not stack the old series.
            chartControl1.Series.Add(series1);
            chartControl1.Series.Add(series2);
            gridControl1.DataSource = dt;
            // PopulateColumns recreates the grid columns from dt; then the first column, ID, is
            // hidden.
            gridView1.PopulateColumns();
            gridView1.Columns[0].Visible = false;
        }
        #endregion
        #region 保存
        /// <summary>
        /// Each cell of the standard row becomes one setting with CodeName 0 to 10, or -1 for
        /// 10胎以上, matching how loading maps codes to columns. Blank cells are saved as 0.
        /// </summary>
        private void simpleButton4_Click(object sender, EventArgs e)
        {
            _ListInsert.Clear();
            var _par0 = new DB_ParityInDexSetting();
            _par0.DeptID = UserAuth.deptID.Value;
            _par0.CodeName = 0;
            // GetDataRow takes a row handle, and handle 1 is the standard row while the grid keeps
            // dt's row order. Convert.ToDecimal parses the cell text with the current culture.
            _par0.CodeValue = Convert.ToDecimal(gridView1.GetDataRow(1)["0胎"].ToString() == "" ? "0" : gridView1.GetDataRow(1)["0胎"].ToString());
            _ListInsert.Add(_par0);
            var _par1 = new DB_ParityInDexSetting();
            _par1.DeptID = UserAuth.deptID.Value;
            _par1.CodeName = 1;
            _par1.CodeValue = Convert.ToDecimal(gridView1.GetDataRow(1)["1胎"].ToString() == "" ? "0" : gridView1.GetDataRow(1)["1胎"].ToString());
            _ListInsert.Add(_par1);

            var _par2 = new DB_ParityInDexSetting();
            _par2.DeptID = UserAuth.deptID.Value;
            _par2.CodeName = 2;
            _par2.CodeValue = Convert.ToDecimal(gridView1.GetDataRow(1)["2胎"].ToString() == "" ? "0" : gridView1.GetDataRow(1)["2胎"].ToString());
            _ListInsert.Add(_par2);

            var _par3 = new DB_ParityInDexSetting();
            _par3.DeptID = UserAuth.deptID.Value;
            _par3.CodeName = 3;
            _par3.CodeValue = Convert.ToDecimal(gridView1.GetDataRow(1)["3胎"].ToString() == "" ? "0" : gridView1.GetDataRow(1)["3胎"].ToString());
            _ListInsert.Add(_par3);

            var _par4 = new DB_ParityInDexSetting();
            _par4.DeptID = UserAuth.deptID.Value;
            _par4.CodeName = 4;
            _par4.CodeValue = Convert.ToDecimal(gridView1.GetDataRow(1)["4胎"].ToString() == "" ? "0" : gridView1.GetDataRow(1)["4胎"].ToString());
            _ListInsert.Add(_par4);

            var _par5 = new DB_ParityInDexSetting();
            _par5.DeptID = UserAuth.deptID.Value;
            _par5.CodeName = 5;
            _par5.CodeValue = Convert.ToDecimal(gridView1.GetDataRow(1)["5胎"].ToString() == "" ? "0" : gridView1.GetDataRow(1)["5胎"].ToString());
            _ListInsert.Add(_par5);

            var _par6 = new DB_ParityInDexSetting();
            _par6.DeptID = UserAuth.deptID.Value;
            _par6.CodeName = 6;
            _par6.CodeValue = Convert.ToDecimal(gridView1.GetDataRow(1)["6胎"].ToString() == "" ? "0" : gridView1.GetDataRow(1)["6胎"].ToString());
            _ListInsert.Add(_par6);

            var _par7 = new DB_ParityInDexSetting();
            _par7.DeptID = UserAuth.deptID.Value;
            _par7.CodeName = 7;
            _par7.CodeValue = Convert.ToDecimal(gridView1.GetDataRow(1)["7胎"].ToString() == "" ? "0" : gridView1.GetDataRow(1)["7胎"].ToString());
            _ListInsert.Add(_par7);

            var _par8 = new DB_ParityInDexSetting();
            _par8.DeptID = UserAuth.deptID.Value;
            _par8.CodeName = 8;
            _par8.CodeValue = Convert.ToDecimal(gridView1.GetDataRow(1)["8胎"].ToString() == "" ? "0" : gridView1.GetDataRow(1)["8胎"].ToString());
            _ListInsert.Add(_par8);

            var _par9 = new DB_ParityInDexSetting();
            _par9.DeptID = UserAuth.deptID.Value;
            _par9.CodeName = 9;
            _par9.CodeValue = Convert.ToDecimal(gridView1.GetDataRow(1)["9胎"].ToString() == "" ? "0" : gridView1.GetDataRow(1)["9胎"].ToString());
            _ListInsert.Add(_par9);

            var _par10 = new DB_ParityInDexSetting();
            _par10.DeptID = UserAuth.deptID.Value;
            _par10.CodeName = 10;
            _par10.CodeValue = Convert.ToDecimal(gridView1.GetDataRow(1)["10胎"].ToString() == "" ? "0" : gridView1.GetDataRow(1)["10胎"].ToString());
            _ListInsert.Add(_par10);

            var _par11 = new DB_ParityInDexSetting();
            _par11.DeptID = UserAuth.deptID.Value;
            // -1 is the code that loading reads back into the above-10 column.
            _par11.CodeName = -1;
            _par11.CodeValue = Convert.ToDecimal(gridView1.GetDataRow(1)["10胎以上"].ToString() == "" ? "0" : gridView1.GetDataRow(1)["10胎以上"].ToString());
            _ListInsert.Add(_par11);

            try
            {
                // The service's reply text is shown as it is; if the call throws, the exception
                // message is shown instead.
                XtraMessageBox.Show(_SReportClient.SaveParitesIndex(_ListInsert.ToArray()));
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
            }
            // Reloads whether or not the save succeeded, so the grid and chart show the standards
            // as the service now holds them.
            _Async.run();
        } 
        #endregion

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            // Passes the grid view, the format string and the report title to the shared export
            // helper.
            FileOperations.export("xls","胎龄结构报表",gridView1);
        }
    }
}
