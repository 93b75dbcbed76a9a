/*
 * Edits the daily webfilter time window, which the service holds as minutes since midnight. On
 * Load it reads p_or_minstart and p_or_minend through Program.GetDorleriaStatus and shows them as
 * hh:mm in the two pickers. bSave_Click turns the picker texts back into minutes and sends them
 * with Program.SetDorleriaStatus. Any failure calls SetErrorMessage, which enlarges the dialog and
 * moves the time row below the error label. The dialog closes only after a successful save or a
 * cancel.
 */
namespace velletec
{
    public class WebfilterTimeMangement : DorleriaDialog
    {
        #region Fields

        private const int WM_NCHITTEST = 0x84;
        private const int HT_CLIENT = 0x1;
        private const int HT_CAPTION = 0x2;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lText;
        private System.Windows.Forms.Label lError;
        private velletec.DorleriaTextButton bSave;
        private velletec.DorleriaTextButton bCancel;
        private System.Windows.Forms.Label lDaily;
        private System.Windows.Forms.Label lTo;
        private System.Windows.Forms.Label lClock;
        private DorleriaDateTimePicker dtpTimeFrom;
        private DorleriaDateTimePicker dtpTimeTo;

        #endregion

        /*================================================*/
        #region Methods

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case WM_NCHITTEST:
                    m.Result = new System.IntPtr(HT_CAPTION);
                    break;
            }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public WebfilterTimeMangement()
        {
            InitializeComponent();

            SuspendLayout();

            ForeColor = DORLERIAStyle.ProductForeColor;
            Font = DORLERIAStyle.ProductFont;

            lTitle.Visible = false;
            GetTexts();
            ResumeLayout(false);
            PerformLayout();

            // Hidden because lError, 60 pixels high at y 125, overlaps the time row at y 150 until
            // SetErrorMessage moves that row down.
            lError.Visible = false;
            lError.ForeColor = DORLERIAStyle.WarningRed;
        }

        /// <summary>
        /// Dialogtexte holen
        /// </summary>
        private void GetTexts()
        {
            lHeader.AntiAliasingText = GuardxCsLib.Lang.Get("WebfilterTiming");
            lText.Text = GuardxCsLib.Lang.Get("WebfilterTimingInfo");
            lDaily.Text = GuardxCsLib.Lang.Get("DailyFrom");
            lTo.Text = GuardxCsLib.Lang.Get("Bis");
            lClock.Text = GuardxCsLib.Lang.Get("Uhr");
            bSave.Text = GuardxCsLib.Lang.Get("Speichern");
            bCancel.Text = GuardxCsLib.Lang.Get("Cancel");
        }

        private void WebfilterTimeMangement_Load(object sender, System.EventArgs e)
        {
            System.Collections.Hashtable dorleriaProperties = new System.Collections.Hashtable();
            if (!Program.GetDorleriaStatus(ref dorleriaProperties))
            {
                // If the status cannot be read, the pickers keep the designer defaults 22:00 and
                // 08:30.
                return;
            }
            try
            {
                // A missing key casts to a null string, which Convert.ToInt32 turns into 0, so the
                // picker shows 00:00. Text that is not a number throws and falls into the catch.
                int mintimestart = System.Convert.ToInt32((string)dorleriaProperties["p_or_minstart"]);
                int mintimeend = System.Convert.ToInt32((string)dorleriaProperties["p_or_minend"]);

                // Example: 1320 minutes gives a TimeSpan of 22 hours, shown as "22:00", and 510
                // minutes gives "08:30". The hh specifier shows only the hours part, so 1440
                // minutes reads as "00:00".
                dtpTimeFrom.Text = System.TimeSpan.FromMinutes(mintimestart).ToString("hh':'mm");

                dtpTimeTo.Text = System.TimeSpan.FromMinutes(mintimeend).ToString("hh':'mm");
            }
            catch (System.Exception)
            {
                // These match the designer defaults, so a parse failure shows the same times as a
                // failed status read.
                dtpTimeFrom.Text = "22:00";
                dtpTimeTo.Text = "08:30";
            }
        }

        /// <summary>
        /// button cancel pressed => close dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// button okay => validate the input
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bSave_Click(object sender, System.EventArgs e)
        {
            // The picker texts are read only when both Parse calls succeed. Otherwise the
            // invalid-time message is shown.
            if (dtpTimeFrom.Parse() && dtpTimeTo.Parse())
            {
                System.DateTime timeStart;
                // The TryParse result is ignored. On failure timeStart stays DateTime.MinValue,
                // which yields 0 minutes.
                System.DateTime.TryParse(dtpTimeFrom.Text, out timeStart);
                System.DateTime timeEnd;
                System.DateTime.TryParse(dtpTimeTo.Text, out timeEnd);

                // Example: 22:00 gives 22*60+0 = 1320 and 08:30 gives 8*60+30 = 510. No ordering
                // is checked, so a start later than the end is sent as it is.
                int minStart = timeStart.Hour * 60 + timeStart.Minute;
                int minEnd = timeEnd.Hour * 60 + timeEnd.Minute;

                bool success = Program.SetDorleriaStatus("set_parental_manage_time&time_start=" + minStart + "&time_end=" + minEnd);
                if (success)
                {
                    Close();
                }
                else
                {
                    SetErrorMessage(GuardxCsLib.Lang.Get("WebfilterTimingSavingError"));
                }
            }
            else
            {
                SetErrorMessage(GuardxCsLib.Lang.Get("WebfilterTimingInvalidTime"));
            }
        }

        /// <summary>
        /// Error message above the timepicker occured. Set a control to visualize what has been typed in
        /// wrong
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="control"></param>
        public void SetErrorMessage(string msg, DorleriaTextBox control = null)
        {
            lError.Text = msg;
            // The dialog grows to 525 by 340 from a 280-pixel client height. The time row moves
            // from 150 to 210 and the buttons from 220 to 280, so the error label, which spans 125
            // to 185, sits above them.
            Size = new System.Drawing.Size(525, 340);
            lDaily.Top = 210;
            dtpTimeFrom.Top = 210;
            dtpTimeTo.Top = 210;
            lTo.Top = 210;
            lClock.Top = 210;
            bCancel.Top = 280;
            bSave.Top = 280;
            lError.Visible = true;
            // Both calls in bSave_Click pass only a message, so no control is coloured from this
            // dialog.
            if (control != null)
            {
                control.BackColor = DORLERIAStyle.StateRed;
                control.BorderColor = DORLERIAStyle.WarningRed;
            }

            Invalidate();
            Update();
        }

        #endregion

        /*================================================*/
        #region Windows Forms - Generiert

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Both pickers start at 22:00 and 08:30, and the Load handler is attached here, so
        /// WebfilterTimeMangement_Load replaces these texts once the form loads.
        /// </summary>
        private void InitializeComponent()
        {
            this.lText = new System.Windows.Forms.Label();
            this.lError = new System.Windows.Forms.Label();
            this.lDaily = new System.Windows.Forms.Label();
            this.lTo = new System.Windows.Forms.Label();
            this.bSave = new velletec.DorleriaTextButton();
            this.bCancel = new velletec.DorleriaTextButton();
            this.lClock = new System.Windows.Forms.Label();
            this.dtpTimeFrom = new velletec.DorleriaDateTimePicker();
            this.dtpTimeTo = new velletec.DorleriaDateTimePicker();
            this.SuspendLayout();

            this.lText.Location = new System.Drawing.Point(30, 85);
            this.lText.Name = "lText";
            this.lText.Size = new System.Drawing.Size(460, 40);
            this.lText.TabIndex = 31;

            this.lError.Name = "lError";
            lError.Location = new System.Drawing.Point(30, 125);
            lError.Size = new System.Drawing.Size(460, 60);
            lError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.lDaily.Location = new System.Drawing.Point(30, 150);
            this.lDaily.Name = "lDaily";
            this.lDaily.Size = new System.Drawing.Size(85, DORLERIAStyle.buttonHeight);
            this.lDaily.TabIndex = 34;
            this.lDaily.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.dtpTimeFrom.Location = new System.Drawing.Point(115, 150);
            this.dtpTimeFrom.Name = "dtpTimeFrom";
            this.dtpTimeFrom.Size = new System.Drawing.Size(160, DORLERIAStyle.buttonHeight);
            this.dtpTimeFrom.TabIndex = 39;
            this.dtpTimeFrom.Text = "22:00";

            this.lTo.Location = new System.Drawing.Point(275, 150);
            this.lTo.Name = "lTo";
            this.lTo.Size = new System.Drawing.Size(30, DORLERIAStyle.buttonHeight);
            this.lTo.TabIndex = 37;
            this.lTo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.dtpTimeTo.Location = new System.Drawing.Point(305, 150);
            this.dtpTimeTo.Name = "dtpTimeTo";
            this.dtpTimeTo.Size = new System.Drawing.Size(160, DORLERIAStyle.buttonHeight);
            this.dtpTimeTo.TabIndex = 40;
            this.dtpTimeTo.Text = "08:30";

            this.lClock.Location = new System.Drawing.Point(465, 150);
            this.lClock.Name = "lClock";
            this.lClock.Size = new System.Drawing.Size(30, DORLERIAStyle.buttonHeight);
            this.lClock.TabIndex = 38;
            this.lClock.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this.bSave.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bSave.Location = new System.Drawing.Point(380, 220);
            this.bSave.Name = "bSave";
            this.bSave.Type = DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
            this.bSave.Size = new System.Drawing.Size(143, DORLERIAStyle.buttonHeight);
            this.bSave.TabIndex = 0;
            this.bSave.UseVisualStyleBackColor = false;
            this.bSave.Click += new System.EventHandler(this.bSave_Click);

            this.bCancel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(240, 220);
            this.bCancel.Type = DorleriaTextButton.Button_Type.SECONDARY_NoArrow;
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(143, DORLERIAStyle.buttonHeight);
            this.bCancel.TabIndex = 33;
            this.bCancel.UseVisualStyleBackColor = false;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);

            this.AcceptButton = this.bSave;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(525, 280);
            this.Controls.Add(this.dtpTimeTo);
            this.Controls.Add(this.lError);
            this.Controls.Add(this.lDaily);
            this.Controls.Add(this.lTo);
            this.Controls.Add(this.lClock);
            this.Controls.Add(this.dtpTimeFrom);
            this.Controls.Add(this.bSave);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.lText);
            this.Name = "CKidSecurityTimeMangement";
            this.Load += new System.EventHandler(this.WebfilterTimeMangement_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion
    }
}
