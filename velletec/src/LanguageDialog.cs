using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace velletec
{
    /// <summary>
    /// Auswahl der Sprache, Bindings zur Combobox
    /// </summary>
    public class Language
    {

        /// <summary>
        /// The culture name, used as the combobox ValueMember. The selected value is later passed
        /// to CultureInfo.GetCultureInfo.
        /// </summary>
        public string Code { get; set; }
        public string Text { get; set; }

        public Language(string code, string text)
        {
            Code = code;
            Text = text;
        }

        /// <summary>
        /// The display text, so the item also shows correctly wherever DisplayMember is not used.
        /// </summary>
        public override String ToString()
        {
            return Text;
        }

    }

    public partial class LanguageDialog : DorleriaDialog
    {

        /// <summary>
        /// Liste nicht statisch: es muss nachgeladen werden, da sonst die änderungen in der Sprache
        /// nicht unmittelbar über das Interface weitergegeben werden
        /// </summary>
        List<Language> srcLanguages;

        public LanguageDialog()
        {
            InitializeComponent();

            lHeader.Text = GuardxCsLib.Lang.Get("WindowSprache");
            lInfo.Text = GuardxCsLib.Lang.Get("SpracheUeberschrift");
            lInfo.Font = DORLERIAStyle.ProductFont;

            lTitle.Visible = false;
            bOk.Text = GuardxCsLib.Lang.Get("OK");
            bCancel.Text = GuardxCsLib.Lang.Get("Cancel");

            GetAvailableLanguages();
        }

        /// <summary>
        /// Sprache-Liste laden und als Datenquelle für die Combobox setzen, anschließend aktuelle Sprache
        /// laden und die Combobox passend setzen
        /// </summary>
        public void GetAvailableLanguages()
        {
            srcLanguages = new List<Language>();

            foreach (CultureInfo available_culture in GuardxCsLib.Lang.GetAvailableLanguages())
            {
                // Keeps the text before the first parenthesis, so "Deutsch (Deutschland)" becomes
                // "Deutsch " with its trailing space. A name without a parenthesis is kept whole.
                string nativeName = available_culture.NativeName.Split('(')[0];
                srcLanguages.Add(new Language(available_culture.Name, nativeName));
            }

            cbLanguage.ValueMember = "Code";
            cbLanguage.DisplayMember = "Text";
            cbLanguage.DataSource = new BindingSource(srcLanguages, null);

            // The current language must be one of the available ones. Otherwise FirstOrDefault
            // returns null and reading Name throws.
            CultureInfo cInfo = GuardxCsLib.Lang.GetAvailableLanguages().Where(w => GuardxCsLib.Lang.IsCurrentLanguage(w)).FirstOrDefault();
            cbLanguage.SelectedValue = cInfo.Name;
        }

        /// <summary>
        /// button cancel => close dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// button okay => save new language and close dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bOk_Click(object sender, EventArgs e)
        {

            // This is the Code of the selected Language item.
            string keyvalue = getKeyValue();

            CultureInfo ci = CultureInfo.GetCultureInfo(keyvalue);

            // Choosing the language already in use only closes the dialog. Saving, reloading the
            // main form and notifying the service happen only on a real change.
            if (!GuardxCsLib.Lang.IsCurrentLanguage(ci))
            {
                GuardxCsLib.Lang.SaveLanguage(ci);
                Program.mainForm.ReloadControls();
                Program.protoHelper.LanguageChanged();
            }

            Close();
        }

        /// <summary>
        /// get combobox value from viewModel
        /// </summary>
        /// <returns></returns>
        private string getKeyValue()
        {
            return cbLanguage.SelectedValue.ToString();
        }

    }
}
