/*
 * Stand-in for the report server: hosts ISReport over basicHttpBinding on this machine. Sows are
 * read from a CSV file, one sow a line (department id, parity); standard settings are kept in
 * memory per department.
 * Start: mono SReportService.exe sows.csv [address], address http://localhost:8733/SReport by default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using ParityReport.SReport;

namespace SReportService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class SReportService : ISReport
    {
        private readonly string[][] _sows;
        private readonly Dictionary<string, DB_ParityInDexSetting[]> _settings = new Dictionary<string, DB_ParityInDexSetting[]>();

        public SReportService(string csvPath)
        {
            _sows = File.ReadAllLines(csvPath).Where(l => l.Trim() != "").Select(l => l.Split(',').Select(f => f.Trim()).ToArray()).ToArray();
        }

        public static ServiceHost Host(string csvPath, string address)
        {
            var host = new ServiceHost(new SReportService(csvPath), new Uri(address));
            host.AddServiceEndpoint(typeof(ISReport), new BasicHttpBinding(), "");
            host.Open();
            return host;
        }

        public R_Channels[] QueryParites(string DeptID)
        {
            return _sows.Where(s => s[0] == DeptID).GroupBy(s => int.Parse(s[1])).OrderBy(g => g.Key)
                .Select(g => new R_Channels { reportName = g.Key.ToString(), reportTime = DeptID, reportResult = g.Count() })
                .ToArray();
        }

        public DB_ParityInDexSetting[] QueryParitesIndex(string DeptID)
        {
            lock (_settings)
                return _settings.TryGetValue(DeptID, out var list) ? list : new DB_ParityInDexSetting[0];
        }

        public string SaveParitesIndex(DB_ParityInDexSetting[] list)
        {
            lock (_settings)
                foreach (var dept in list.GroupBy(s => s.DeptID))
                    _settings[dept.Key.ToString()] = dept.ToArray();
            return "保存成功: " + list.Length + " 项标准";
        }

        private static void Main(string[] args)
        {
            var address = args.Length > 1 ? args[1] : "http://localhost:8733/SReport";
            Host(args[0], address);
            Console.WriteLine("SReport stand-in listening at " + address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
