using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace mguardxlib
{
    public static class CMFunctions
    {
        /// <summary>
        /// Closes the error box titled windowTitle, if the running program matches exePathPattern
        /// ("*\bin\velletec.exe"); only this program's own windows are reachable here.
        /// </summary>
        public static void ClosePipeConnectionFailedWindow(string windowTitle, string exePathPattern)
        {
            string pattern = "^" + Regex.Escape(exePathPattern).Replace("\\*", ".*") + "$";
            if (!Regex.IsMatch(Application.ExecutablePath.Replace('/', '\\'), pattern, RegexOptions.IgnoreCase))
            {
                return;
            }
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Text == windowTitle).ToList())
            {
                form.Close();
            }
        }
    }
}
