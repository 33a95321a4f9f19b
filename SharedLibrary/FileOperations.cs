using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace SharedLibrary
{
    public static class FileOperations
    {
        /// <summary>
        /// Asks where to save a file of the given type, proposing the title as its name, and
        /// writes the view there. Nothing is written when the dialog is cancelled.
        /// </summary>
        public static void export(string type, string title, GridView view)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = type + " (*." + type + ")|*." + type;
                dialog.DefaultExt = type;
                dialog.FileName = title;
                if (dialog.ShowDialog() == DialogResult.OK)
                    view.ExportToXls(dialog.FileName);
            }
        }
    }
}
