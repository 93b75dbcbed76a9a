/*
 * Proxy page of the update settings. readConfigFile fills the controls from Program.allSettings,
 * and the user edits them. writeConfigFile checks a user-defined server and port, turns the fields
 * into ProxyHelper.ProxyData and returns the SettingsAction built by proxyHelper.SaveProxy.
 * ValidateServer and ValidatePort are shared by the text-entry handlers, the save path and the
 * check button, and each sets or clears the error icon beside its box. Edit handlers also call
 * configChanged, which relies on the public settings field.
 */
#define PLATFORM_x86
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;


using GuardxCsLib;

namespace velletec
{
  public class ConfigUpdate : UserControl
  {
    private System.ComponentModel.IContainer components;
    private DorleriaLabel lUpdateTitle;
    private DorleriaCheckbox cbUseProxy;
    private DorleriaTextButton bCheckProxy;
    private Panel pProxy;
    private Label lProxy;
    private DorleriaRadioButton rbDefaultProxy;
    private DorleriaRadioButton rbUserProxy;
    private DorleriaTextBox tbServer;
    private DorleriaTextBox tbPort;
    private DorleriaTextBox tbUser;
    private DorleriaTextBox tbPassword;
    /// <summary>
    /// Two providers let the server and port icons be set and cleared independently;
    /// InitializeErrorProvider positions both.
    /// </summary>
    private ErrorProvider proxyServerErrorProvider = new ErrorProvider();
    private ErrorProvider proxyPortErrorProvider = new ErrorProvider();

    private ProxyHelper proxyHelper;

    /// <summary>
    /// configChanged calls into this on every edit, so the owner has to assign it before the
    /// control receives input.
    /// </summary>
    public Settings settings;

    public ConfigUpdate()
    {
      this.InitializeComponent();

      // Runs after InitializeComponent because it attaches icons to tbServer and tbPort, which
      // only exist from then on.
      this.InitializeErrorProvider();

      proxyHelper = new ProxyHelper(Program.protoHelper);

      this.SuspendLayout();

      this.ForeColor = DORLERIAStyle.ProductForeColor;
      this.Font = DORLERIAStyle.ProductFont;
      lUpdateTitle.Font = DORLERIAStyle.MainTitleFont;
      lProxy.Font = DORLERIAStyle.ProductFontBold;

      // The localized texts replace the German defaults that InitializeComponent sets.
      lUpdateTitle.Text = Lang.Get("SettingsUpdate");
      bCheckProxy.Text = Lang.Get("SettingsUpdateProxyCheck");
      lProxy.Text = Lang.Get("SettingsUpdateProxyeinstellungen");
      rbDefaultProxy.Text = Lang.Get("SettingsUpdateErweiterteDefault");
      rbUserProxy.Text = Lang.Get("SettingsUpdateErweiterteUserDefined");
      tbServer.WaterMarkText = Lang.Get("SettingsUpdateServer");
      tbPort.WaterMarkText = Lang.Get("SettingsUpdatePort");
      tbUser.WaterMarkText = Lang.Get("SettingsUpdateBenutzer");
      tbPassword.WaterMarkText = Lang.Get("SettingsUpdatePasswort");

      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private void InitializeErrorProvider()
    {
      this.proxyServerErrorProvider.SetIconAlignment(tbServer, ErrorIconAlignment.MiddleRight);
      this.proxyServerErrorProvider.SetIconPadding(tbServer, 1);
      this.proxyServerErrorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;

      this.proxyPortErrorProvider.SetIconAlignment(tbPort, ErrorIconAlignment.MiddleRight);
      this.proxyPortErrorProvider.SetIconPadding(tbPort, 1);
      this.proxyPortErrorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
    }

    public void readConfigFile()
    {
      // The panel and check button follow the loaded flag directly here rather than through
      // cbUseProxy_Click, which would also clear the text boxes.
      cbUseProxy.Checked = Program.allSettings.UseProxy;
      pProxy.Enabled = cbUseProxy.Checked;
      bCheckProxy.Enabled = cbUseProxy.Checked;

      if (Program.allSettings.UseDefaultProxy)
      {
        rbDefaultProxy.Checked = true;
        // Clears and locks the user fields so that values from an earlier load don't stay visible
        // in default mode.
        DisableUserProxy();
      }
      else
      {
        // This branch doesn't enable the boxes itself; rbDefaultProxy_CheckedChanged does that
        // when rbDefaultProxy becomes unchecked.
        rbUserProxy.Checked = true;

        tbUser.Text = Program.allSettings.ProxyUser;
        tbPassword.Text = Program.allSettings.ProxyPassword;
        tbServer.Text = Program.allSettings.ProxyServer;
        int port = Program.allSettings.ProxyPort;
        // A stored port of 0 is shown as an empty box, so the watermark appears instead of "0".
        tbPort.Text = (port == 0) ? "" : port.ToString();
      }
    }

    /// <summary>
    /// Validation runs only for an enabled user-defined proxy; when it fails, an error box is shown
    /// and ProtoException is thrown, so the caller's save stops there.
    /// </summary>
    public action.SettingsAction writeConfigFile()
    {
      if (cbUseProxy.Checked && rbUserProxy.Checked)
      {
        if (tbServer.Text == string.Empty || tbPort.Text == string.Empty)
        {
          Messagebox msgBox = new Messagebox(
              Lang.Get("SettingsUpdateProxyeinstellungen"),
              Lang.Get("WINTEXT_TOOLTIP_ERROR"),
              Lang.Get("SettingsUpdateUseProxyProvideServer"),
              Messagebox.MessageType.Error);
          Program.mainForm.ShowDisableWindow(msgBox, true);
          Program.mainForm.HideDisableWindow();
          throw new ProtoException();
        }
        int port;
        // A failed parse leaves 0, which ValidatePort rejects. Example: "8080" passes, "abc"
        // becomes 0, and "70000" exceeds 65535, so both of those fail.
        int.TryParse(tbPort.Text, out port);
        if (ValidateServer(tbServer.Text) == false || ValidatePort(port) == false)
        {
          Messagebox msgBox = new Messagebox(
              Lang.Get("SettingsUpdateProxyeinstellungen"),
              Lang.Get("WINTEXT_TOOLTIP_ERROR"),
              Lang.Get("SettingsUpdateProxyInvalid"),
              Messagebox.MessageType.Error);
          Program.mainForm.ShowDisableWindow(msgBox, true);
          Program.mainForm.HideDisableWindow();
          throw new ProtoException();
        }
      }
      var settingsAction = new action.SettingsAction();
      var proxySettings = new ProxyHelper.ProxyData();
      proxySettings.useProxy = cbUseProxy.Checked;
      proxySettings.useDefaultProxy = rbDefaultProxy.Checked;
      // With the default proxy, user, password, server and port are left unset in ProxyData.
      if (rbUserProxy.Checked == true)
      {
        proxySettings.user = tbUser.Text;
        proxySettings.password = tbPassword.Text;
        proxySettings.server = tbServer.Text;
        ushort port;
        // With the user proxy in use the text has already passed ValidatePort, so it fits a
        // ushort; with the proxy off, nothing was checked and a bad entry is stored as 0.
        ushort.TryParse(tbPort.Text, out port);
        proxySettings.port = port;
      }
      // The helper builds the actual settings, and its result is merged into a fresh action, which
      // is what the caller receives.
      settingsAction.MergeFrom(proxyHelper.SaveProxy(proxySettings));
      return settingsAction;
    }

    /// <summary>
    /// Called both when a default-proxy config is loaded and when the user picks the default, so in
    /// that mode the user fields are empty and locked.
    /// </summary>
    private void DisableUserProxy()
    {
      tbServer.Enabled = false;
      tbServer.ResetText();
      tbPort.Enabled = false;
      tbPort.ResetText();
      tbUser.Enabled = false;
      tbUser.ResetText();
      tbPassword.Enabled = false;
      tbPassword.ResetText();
    }

    /// <summary>
    /// This also fires when rbDefaultProxy becomes unchecked because rbUserProxy was picked; the
    /// else branch is what re-enables the user fields.
    /// </summary>
    private void rbDefaultProxy_CheckedChanged(object sender, System.EventArgs e)
    {
      if (rbDefaultProxy.Checked == true)
      {
        DisableUserProxy();
      }
      else
      {
        tbServer.Enabled = true;
        tbPort.Enabled = true;
        tbUser.Enabled = true;
        tbPassword.Enabled = true;
      }
    }

    /// <summary>
    /// The fields are read and marked on the UI thread; only the check through the proxy runs on a
    /// worker thread with a 30 s limit. The UI thread blocks in Join for up to that long, which is
    /// why the wait cursor is set first. A timeout counts as invalid and is logged.
    /// </summary>
    private void bCheckProxy_Click(object sender, System.EventArgs e)
    {
      bool isValid = false;
      // Returns without any message when the proxy is off.
      if(!cbUseProxy.Checked)
        return;
      var proxyData = new ProxyHelper.ProxyData();
      System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
      // If the local checks fail, no thread starts and isValid stays false, which gives the
      // invalid message.
      if (ValidateProxy(proxyData))
      {
        // The lambda writes the captured isValid, and the UI thread reads it only after Join
        // returns or after resetting it on timeout.
        Thread checkThread = new Thread(() => { isValid = proxyHelper.ValidateProxy(proxyData); });
        checkThread.Start();
        if (!checkThread.Join(TimeSpan.FromSeconds(30)))
        {
          checkThread.Abort();
          Program.protoHelper.WriteToServiceLog(common.LogLevel.Alert, "Timeout while checking proxy");
          isValid = false;
        }
      }
      System.Windows.Forms.Cursor.Current = Cursors.Default;
      string text;
      Messagebox.MessageType type;
      if (isValid)
      {
        text = Lang.Get("SettingsUpdateProxyValid");
        type = Messagebox.MessageType.OK;
      }
      else
      {
        text = Lang.Get("SettingsUpdateProxyInvalid");
        type = Messagebox.MessageType.Error;
      }
      Messagebox msgBox = new Messagebox(
        Lang.Get("SettingsUpdateProxyeinstellungen"), "Hinweis", text, type);
      Program.mainForm.ShowDisableWindow(msgBox, true);
      Program.mainForm.HideDisableWindow();
    }
    /// <summary>
    /// Fills proxyData from the fields and runs the same local server and port checks as
    /// writeConfigFile, so bad input never reaches the helper. It also updates the error icons.
    /// </summary>
    private bool ValidateProxy(ProxyHelper.ProxyData proxyData)
    {
      proxyData.useProxy = cbUseProxy.Checked;
      proxyData.useDefaultProxy = rbDefaultProxy.Checked;
      if (rbUserProxy.Checked == true)
      {
        proxyData.server = tbServer.Text;
        ushort port;
        // The ushort parse leaves 0 for anything non-numeric or above 65535, and ValidatePort then
        // rejects it; for example "70000" gives 0.
        ushort.TryParse(tbPort.Text, out port);
        proxyData.port = port;
        proxyData.user = tbUser.Text;
        proxyData.password = tbPassword.Text;

        if (ValidateServer(proxyData.server) == false || 
            ValidatePort(proxyData.port) == false)
        {
          return false;
        }
      }
      return true;
    }

    private bool ValidateServer(String server)
    {
      bool isValid = true;
      UriHostNameType type = Uri.CheckHostName(server);
      bool isInvalid = type == UriHostNameType.Unknown;

      // Outside an enabled user-proxy mode the server never counts as invalid, and any earlier
      // icon is cleared.
      if (cbUseProxy.Checked && rbUserProxy.Checked && isInvalid)
      {
        isValid = false;
        proxyServerErrorProvider.SetError(tbServer, Lang.Get("ASInvalidContent"));
      }
      else
      {
        proxyServerErrorProvider.SetError(tbServer, string.Empty);
      }
      return isValid;
    }

    private bool ValidatePort(int port)
    {
      bool isValid = true;
      // IPEndPoint.MaxPort is 65535, so accepted ports run from 1 to 65535; callers pass 0 for an
      // unparsable entry.
      bool isInvalid = (port < 1 || port > System.Net.IPEndPoint.MaxPort);
      if (cbUseProxy.Checked && rbUserProxy.Checked && isInvalid)
      {
        isValid = false;
        proxyPortErrorProvider.SetError(tbPort, Lang.Get("ASInvalidContent"));
      }
      else
      {
        proxyPortErrorProvider.SetError(tbPort, string.Empty);
      }
      return isValid;
    }
    private void cbUseProxy_Click(object sender, System.EventArgs e)
    {
      // Switching the proxy on clears all four boxes and discards earlier entries; switching it
      // off keeps them but disables the panel and the check button.
      if (cbUseProxy.Checked)
      {
        pProxy.Enabled = true;
        bCheckProxy.Enabled = true;
        tbServer.ResetText();
        tbPort.ResetText();
        tbUser.ResetText();
        tbPassword.ResetText();
      }
      else
      {
        pProxy.Enabled = false;
        bCheckProxy.Enabled = false;
      }
    }

    private void configChanged(object sender, EventArgs e)
    {
      // Wired to the checkbox, both radio buttons and all four text boxes.
      settings.SetConfigChanged();
    }

    private void ValidateEnteredServer(object sender, EventArgs e)
    {
      ValidateServer(tbServer.Text);
    }

    private void ValidateEnteredPort(object sender, EventArgs e)
    {
      int port;
      int.TryParse(tbPort.Text, out port);
      ValidatePort(port);
    }

    /// <summary>
    /// DrawRectangle covers one pixel beyond width and height, so both are reduced to keep the
    /// border visible. Example: a 530x200 panel draws a 529x199 outline.
    /// </summary>
    private void border_Paint(object sender, PaintEventArgs e)
    {
      Rectangle rectangle = ((Control)sender).ClientRectangle;
      rectangle.Width--;
      rectangle.Height--;
      using (Pen pen = new Pen(DORLERIAStyle.BorderColor, 1f))
        e.Graphics.DrawRectangle(pen, rectangle);
    }

    #region Komponenten-Designer

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();

      base.Dispose(disposing);
    }

    /// <summary>
    /// The controls inside pProxy are disabled along with it, and pProxy and bCheckProxy start
    /// disabled until readConfigFile or cbUseProxy_Click enables them. On the server and port
    /// boxes, the validation handler is attached before configChanged, so the error icon updates
    /// first.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.cbUseProxy = new DorleriaCheckbox();
      this.lUpdateTitle = new DorleriaLabel();

      this.bCheckProxy = new velletec.DorleriaTextButton();

      this.pProxy = new System.Windows.Forms.Panel();
      this.lProxy = new System.Windows.Forms.Label();
      this.rbDefaultProxy = new velletec.DorleriaRadioButton();
      this.rbUserProxy = new velletec.DorleriaRadioButton();
      this.tbServer = new DorleriaTextBox();
      this.tbPort = new DorleriaTextBox();
      this.tbUser = new DorleriaTextBox();
      this.tbPassword = new DorleriaTextBox();
      this.SuspendLayout();
      // 
      // lUpdateTitle
      // 
      this.lUpdateTitle.AntiAliasingText = "Update Einstellungen";
      this.lUpdateTitle.AutoEllipsis = true;
      this.lUpdateTitle.Location = new System.Drawing.Point(30, 30);
      this.lUpdateTitle.Name = "lUpdateTitle";
      this.lUpdateTitle.Size = new System.Drawing.Size(570, 35);
      this.lUpdateTitle.TabIndex = 4;
      // 
      // proxy setting
      // 
      this.cbUseProxy.AutoEllipsis = true;
      this.cbUseProxy.Cursor = System.Windows.Forms.Cursors.Hand;
      this.cbUseProxy.Location = new System.Drawing.Point(30, 85);
      this.cbUseProxy.Name = "cbUseProxy";
      this.cbUseProxy.Size = new System.Drawing.Size(300, 30);
      this.cbUseProxy.TabIndex = 5;
      this.cbUseProxy.Text = "Proxy-Server verwenden";
      this.cbUseProxy.UseVisualStyleBackColor = true;
      this.cbUseProxy.Click += new System.EventHandler(this.configChanged);
      this.cbUseProxy.Click += new System.EventHandler(this.cbUseProxy_Click);

      this.bCheckProxy.Name = "bCheckProxy";
      this.bCheckProxy.Location = new System.Drawing.Point(410, 75);
      this.bCheckProxy.Size = new System.Drawing.Size(150, DORLERIAStyle.buttonHeight);
      this.bCheckProxy.Autosize = false;
      this.bCheckProxy.Type = velletec.DorleriaTextButton.Button_Type.PRIMARY_NoArrow;
      this.bCheckProxy.Enabled = false;
      this.bCheckProxy.Click += new System.EventHandler(this.bCheckProxy_Click);

      
      this.pProxy.Name = "pProxy";
      this.pProxy.Location = new System.Drawing.Point(30, 135);
      this.pProxy.Size = new System.Drawing.Size(530, 200);
      this.pProxy.BackColor = DORLERIAStyle.LightGrey;
      this.pProxy.Enabled = false;

      this.pProxy.Controls.Add(this.lProxy);
      this.pProxy.Controls.Add(this.rbDefaultProxy);
      this.pProxy.Controls.Add(this.rbUserProxy);
      this.pProxy.Controls.Add(this.tbServer);
      this.pProxy.Controls.Add(this.tbPort);
      this.pProxy.Controls.Add(this.tbUser);
      this.pProxy.Controls.Add(this.tbPassword);

      this.pProxy.Paint += new System.Windows.Forms.PaintEventHandler(this.border_Paint);

      this.lProxy.AutoEllipsis = true;
      this.lProxy.Location = new System.Drawing.Point(15, 10);
      this.lProxy.Name = "lProxy";
      this.lProxy.Size = new System.Drawing.Size(250, 22);
      this.lProxy.Text = "Proxyeinstellungen";


      // 
      // default proxy
      // 
      this.rbDefaultProxy.Cursor = System.Windows.Forms.Cursors.Hand;
      this.rbDefaultProxy.Name = "rbDefaultProxy";
      this.rbDefaultProxy.Location = new System.Drawing.Point(30, 40);
      this.rbDefaultProxy.Size = new System.Drawing.Size(150, 22);
      this.rbDefaultProxy.BackColor = DORLERIAStyle.LightGrey;
      this.rbDefaultProxy.TabStop = true;
      this.rbDefaultProxy.UseVisualStyleBackColor = true;
      this.rbDefaultProxy.Text = "Standard";
      this.rbDefaultProxy.Checked = true;

      this.rbDefaultProxy.CheckedChanged += new System.EventHandler(this.rbDefaultProxy_CheckedChanged);
      this.rbDefaultProxy.CheckedChanged += new System.EventHandler(this.configChanged);
      // 
      // user defined proxy
      // 
      this.rbUserProxy.Cursor = System.Windows.Forms.Cursors.Hand;
      this.rbUserProxy.Name = "rbUserProxy";
      this.rbUserProxy.Size = new System.Drawing.Size(150, 22);
      this.rbUserProxy.Location = new System.Drawing.Point(280, 40);
      this.rbUserProxy.BackColor = DORLERIAStyle.LightGrey;
      this.rbUserProxy.TabStop = true;
      this.rbUserProxy.UseVisualStyleBackColor = true;
      this.rbUserProxy.Text = "Benutzerdefiniert";
      this.rbUserProxy.CheckedChanged += new System.EventHandler(this.configChanged);

      // 
      // server
      // 
      this.tbServer.BackColor = DORLERIAStyle.White;
      this.tbServer.Location = new System.Drawing.Point(30, 80);
      this.tbServer.Size = new System.Drawing.Size(200, DORLERIAStyle.buttonHeight);
      this.tbServer.MaxLength = 250;
      this.tbServer.Name = "tbServer";
      this.tbServer.WaterMarkText = "Server";
      this.tbServer.TextEntered += new System.EventHandler(this.ValidateEnteredServer);
      this.tbServer.TextEntered += new System.EventHandler(this.configChanged);
      // 
      // port
      // 
      this.tbPort.BackColor = DORLERIAStyle.White;
      this.tbPort.Location = new System.Drawing.Point(280, 80);
      this.tbPort.MaxLength = 250;
      this.tbPort.Name = "tbPort";
      this.tbPort.WaterMarkText = "Port";
      this.tbPort.Size = new System.Drawing.Size(200, DORLERIAStyle.buttonHeight);
      this.tbPort.TextEntered += new System.EventHandler(this.ValidateEnteredPort);
      this.tbPort.TextEntered += new System.EventHandler(this.configChanged);

      // 
      // userName
      // 
      this.tbUser.BackColor = DORLERIAStyle.White;
      this.tbUser.Location = new System.Drawing.Point(30, 130);
      this.tbUser.MaxLength = 250;
      this.tbUser.Name = "tbUser";
      this.tbUser.WaterMarkText = "Username";
      this.tbUser.Size = new System.Drawing.Size(200, DORLERIAStyle.buttonHeight);
      this.tbUser.TextEntered += new System.EventHandler(this.configChanged);
      // 
      // password
      // 
      this.tbPassword.BackColor = DORLERIAStyle.White;
      this.tbPassword.Location = new System.Drawing.Point(280, 130);
      this.tbPassword.MaxLength = 250;
      this.tbPassword.Name = "tbPassword";
      this.tbPassword.WaterMarkText = "Password";
      this.tbPassword.Size = new System.Drawing.Size(200, DORLERIAStyle.buttonHeight);
      this.tbPassword.PasswordChar = '*';
      this.tbPassword.TextEntered += new System.EventHandler(this.configChanged);
      // 
      // CConfigUpdate
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.Color.White;

      this.Controls.Add(this.lUpdateTitle);
      this.Controls.Add(this.cbUseProxy);
      this.Controls.Add(this.pProxy);
      this.Controls.Add(this.bCheckProxy);
      this.Name = "CConfigUpdate";
      this.Size = new System.Drawing.Size(600, 460);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
