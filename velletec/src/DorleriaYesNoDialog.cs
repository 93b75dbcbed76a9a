using System.Drawing;
using System.Windows.Forms;
using GuardxCsLib;

namespace velletec
{
    /// <summary>
    /// Asks a yes/no question in the message box's layout. Yes returns DialogResult.Yes, No returns
    /// DialogResult.No; Escape closes the dialog with Cancel, which callers treat as neither answer.
    /// </summary>
    public class DorleriaYesNoDialog : Messagebox
    {
        private DorleriaTextButton bNo;

        public DorleriaYesNoDialog(string header, string title, string question)
            : base(header, title, question, MessageType.Warning)
        {
            // The message box's button answers Yes; No, the safe answer, stands left of it and has
            // the focus. There is no Accept or CancelButton, because No is an answer.
            bOK.Text = Lang.Get("Yes");
            bOK.DialogResult = DialogResult.Yes;
            bOK.TabIndex = 1;
            AcceptButton = null;
            CancelButton = null;

            bNo = new DorleriaTextButton();
            bNo.Autosize = false;
            bNo.Cursor = Cursors.Hand;
            bNo.DialogResult = DialogResult.No;
            bNo.Name = "bNo";
            bNo.Size = bOK.Size;
            bNo.Location = new Point(bOK.Left - 10 - bNo.Width, bOK.Top);
            bNo.Type = DorleriaTextButton.Button_Type.SECONDARY_NoArrow;
            bNo.TabIndex = 0;
            bNo.Text = Lang.Get("No");
            Controls.Add(bNo);
        }

        /// <summary>
        /// Escape gives Cancel, not No.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
