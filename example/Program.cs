/*
 * The host program's part, and no more: the department id of the signed-in user comes from the
 * command line (the larger program's sign-in is not rebuilt), and the report screen is shown in
 * a form.
 */
using System;
using System.Windows.Forms;
using ParityReport;
using SharedLibrary;

namespace example
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            UserAuth.deptID = int.Parse(args[0]);
            Application.EnableVisualStyles();
            var form = new Form { Text = "胎龄结构报表", Width = 910, Height = 540 };
            form.Controls.Add(new ucParityReport(form) { Dock = DockStyle.Fill });
            Application.Run(form);
        }
    }
}
