/*
 * Shows the current license in a Windows Forms dialog and lets the user enter a company key, enter
 * a hardware key, or activate online. On load, and when the activation window message arrives, the
 * form loads the license through the LicenseLoader and starts a background activation check. On
 * load it also fills the detail fields and status labels. If the check reports the license
 * invalid, the license files are deleted and the form is redrawn as expired. Online activation
 * runs on a BackgroundWorker and, on success, follows the same path as a typed hardware key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ActivationService;
using App.InputDialogs;
using Editions;
using Licensing;
using Lanlafen.Orm.LicenseManager.Properties;
using Strings = StringTable.StringTable;

namespace Forms
{
  /// <summary>
  /// Form for managing Lanlafen.Orm license.
  /// </summary>
  public class LicenseForm : Form
  {
    /// <summary>
    /// A message with this number sent to the form's handle makes WndProc recheck the license and
    /// bring the form forward instead of passing the message on.
    /// </summary>
    public const int ActivationMessageId = 1031;

    private readonly LicenseLoader licenseLoader;

    /// <summary>
    /// Time of the last message-triggered recheck; it is never set on load, so it starts at
    /// DateTime.MinValue and the first activation message always rechecks.
    /// </summary>
    private DateTime loadTime;

    private IContainer components;
    private TableLayoutPanel tableLayoutPanel;
    private Label labelEdition;
    private Label labelDevices;
    private Label labelExpirationDate;
    private Label labelPayload;
    private TextBox textBoxPayload;
    private LinkLabel linkLabelCompare;
    private Label labelCaption;
    private Label labelHardwareId;
    private TextBox textBoxEdition;
    private TextBox textBoxExpirationDate;
    private TextBox textBoxDevices;
    private LinkLabel linkLabelManage;
    private TextBox textBoxHardwareId;
    private Panel panelHeader;
    private PictureBox pictureBoxLogo;
    private Label labelHeader;
    private Label labelKeyStatus;
    private Button buttonShowKey;
    private GroupBox groupBoxKey;
    private Label labelHardwareStatus;
    private Button buttonHardwareKey;
    private Button buttonActivate;
    private GroupBox groupBoxHardware;
    private ProgressBar progressBar;
    private GroupBox groupBoxDetails;

    public LicenseForm(LicenseLoader licenseManager)
    {
      licenseLoader = licenseManager;
      InitializeComponent();
    }

    #region GetControls

    /// <summary>
    /// The buttons that SetBusy disables during online activation and restores afterwards.
    /// </summary>
    private IEnumerable<Button> GetControls()
    {
      yield return buttonShowKey;
      yield return buttonActivate;
      yield return buttonHardwareKey;
    }

    #endregion

    #region Event handlers

    /// <summary>
    /// Raises the <see cref="E:System.Windows.Forms.Form.Load"/> event.
    /// </summary>
    /// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      // The license is painted immediately, while the remote check runs in the background; the
      // form repaints later only if that check fails.
      var licenseInfo = licenseLoader.LoadLicense();
      CheckLicense(licenseInfo);
      LicenseInfoToForm(licenseInfo);
    }

    /// <summary>
    /// Processes Windows messages. The activation message re-checks the license and brings the form to front.
    /// </summary>
    /// <param name="e">
    /// The Windows <see cref="T:System.Windows.Forms.Message"/> to process.
    /// </param>
    protected override void WndProc(ref Message e)
    {
      // The handled message returns without reaching base.WndProc.
      if (e.Msg == ActivationMessageId) {
        RecheckAndBringForward();
        return;
      }
      base.WndProc(ref e);
    }

    private void RecheckAndBringForward()
    {
      var now = DateTime.Now;
      // Limits reloads to one per second; for example, messages at 10.0 s and 10.4 s differ by 0.4
      // s, so the second one only restores and activates the window.
      if ((now - loadTime).TotalSeconds >= 1) {
        loadTime = now;
        // Only the check runs here; the form is repainted only if the background check fails.
        CheckLicense(licenseLoader.LoadLicense());
      }

      if (WindowState == FormWindowState.Minimized) {
        WindowState = FormWindowState.Normal;
      }

      // bring form to front
      Activate();
    }

    private void CheckLicense(LicenseInfo licenseInfo)
    {
      // Invalid licenses skip the remote check, since they are already displayed as such.
      if (!licenseInfo.IsValid) {
        return;
      }

      // Trial licenses send a null key; other editions send the license file contents read from
      // disk.
      var key = licenseInfo.Edition == LicenseEdition.Trial
        ? null
        : licenseLoader.ReadLicenseFile();
      var request = new ActivationRequest(key, licenseInfo.ExpiresOn, (string)licenseLoader.appVersion, (string)licenseLoader.hardwareId);
      var worker = new BackgroundWorker();
      // DoWork runs on a thread-pool thread; RunWorkerCompleted is raised on the UI thread that
      // started the worker, so its handler can update controls.
      worker.DoWork += (s, o) => o.Result = DataSerializer.CheckActivation((ActivationRequest)o.Argument);
      worker.RunWorkerCompleted += (s, o) => {
        worker.Dispose();
        var result = (ActivationResult)o.Result;
        // A failed check deletes the stored license files, marks the in-memory info as expired and
        // redraws the form with it.
        if (result.IsValid == false) {
          licenseLoader.DeleteLicenseFiles();
          licenseInfo.NotExpired = false;
          LicenseInfoToForm(licenseInfo);
        }
      };
      worker.RunWorkerAsync(request);
    }

    private void LicenseInfoToForm(LicenseInfo licenseInfo)
    {
      ShowLicenseDetails(licenseInfo);
      ShowActivationStatus(licenseInfo);
    }

    private void ShowLicenseDetails(LicenseInfo licenseInfo)
    {
      // Whole days from today's UTC date to ExpiresOn, truncated toward zero; for example, 45 days
      // left shows the blue valid message for a valid non-trial license, while 12 shows the
      // about-to-expire text with 12.
      var daysToExpire = (int)licenseInfo.ExpiresOn.Subtract(DateTime.UtcNow.Date).TotalDays;
      SetReadOnlyText(textBoxEdition, licenseInfo.Edition.ToString());
      SetReadOnlyText(textBoxPayload, (string)licenseInfo.Payload);
      SetReadOnlyText(textBoxExpirationDate, licenseInfo.ExpiresOn.Date.ToLongDateString());
      SetReadOnlyText(textBoxHardwareId, (string)licenseLoader.hardwareId);
      // The caption is reset to red on every call; only a valid non-trial license with 30 or more
      // days left turns it blue.
      labelCaption.ForeColor = Color.DarkRed;
      if (licenseInfo.Edition == LicenseEdition.Trial) {
        labelDevices.Visible = true;
        textBoxDevices.Visible = true;
        labelCaption.Text = string.Format(Resources.YourTrialLicenseIsAboutExpireInXDays, daysToExpire);
        textBoxDevices.Text = string.Format(Resources.XOfY, licenseInfo.MaxDevices, licenseInfo.LicensedSeats);
      }
      else {
        labelDevices.Visible = false;
        textBoxDevices.Visible = false;
        // For non-trial licenses the message is chosen by validity first, then hardware binding
        // together with NotExpired.
        if (licenseInfo.IsValid) {
          if (daysToExpire >= 30) {
            labelCaption.ForeColor = Color.RoyalBlue;
            labelCaption.Text = Resources.YourSubscriptionIsValid;
          }
          else {
            labelCaption.Text = string.Format(Resources.YourSubscriptionIsAboutToExpireInXDays, daysToExpire);
          }
        }
        else if (licenseInfo.IsHardwareBound && licenseInfo.NotExpired) {
          labelCaption.Text = Resources.YourLicenseIsInvalidPleaseContactUs;
        }
        else if (!licenseInfo.IsHardwareBound) {
          labelCaption.Text = Resources.HardwareLicenseIsNotFoundAcquireItOrContactUs;
        }
        else {
          labelCaption.Text = Resources.YourHardwareLicenseIsInvalidAcquireItOrContactUs;
        }
      }

      // Expiry overrides every message chosen above, and zero days left counts as expired; the
      // early return keeps the outdated-version text from replacing it.
      if (daysToExpire <= 0) {
        labelCaption.Text = licenseInfo.Edition == LicenseEdition.Trial
          ? Resources.YourTrialIsExpiredPleaseAcquireCommercialLicense
          : Resources.YourSubscriptionExpired;
        return;
      }

      if (licenseInfo.Edition == LicenseEdition.Trial && !licenseInfo.SignatureVerified) {
        labelCaption.Text = Resources.TheVersionIsOutdated;
      }
    }

    private void ShowActivationStatus(LicenseInfo licenseInfo)
    {
      // Both hardware buttons start enabled and stay enabled only when a verified non-trial key
      // lacks hardware binding or has NotExpired false.
      EnableHardwareButtons(true);
      if (!licenseInfo.SignatureVerified || licenseInfo.Edition == LicenseEdition.Trial) {
        labelKeyStatus.Text = Resources.StatusNotInstalled;
        labelHardwareStatus.Text = Resources.StatusNotActivated;
        EnableHardwareButtons(false);
        return;
      }

      labelKeyStatus.Text = Resources.StatusActivated;
      if (!licenseInfo.IsHardwareBound) {
        labelHardwareStatus.Text = Resources.StatusNotActivated;
        return;
      }
      if (!licenseInfo.NotExpired) {
        labelHardwareStatus.Text = Resources.StatusKeyIsInvalid;
        return;
      }

      labelHardwareStatus.Text = Resources.StatusActivated;
      EnableHardwareButtons(false);
    }

    #region Specific event handlers

    private void linkLabelManage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      StartUrl(Resources.ManageSubscriptionsUrl);
    }

    private static void StartUrl(object obj)
    {
      // The URL is opened on a thread-pool thread with shell execution, so the system's default
      // handler opens it and the UI thread is not blocked.
      ThreadPool.QueueUserWorkItem(url => Process.Start(new ProcessStartInfo((string)url) { UseShellExecute = true }), obj);
    }

    private void linkLabelCompare_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      StartUrl(Resources.CompareEditionsUrl);
    }

    private void buttonShowKey_Click(object sender, EventArgs e)
    {
      string key = ShowKeyForm(false);
      // A cancelled dialog yields null, and keys that fail the length test are rejected with a
      // message before any parsing.
      if (key == null || !IsCompanyKeyValid(key)) {
        return;
      }

      SaveLicenseKey(key);
    }

    private void buttonHardwareKey_Click(object sender, EventArgs e)
    {
      string key = ShowKeyForm(true);
      if (key == null || !IsHardwareKeyValid(key, (string)licenseLoader.hardwareId)) {
        return;
      }

      SaveHardwareKey(key);
    }

    private string ShowKeyForm(bool hardwareKey)
    {
      var keyForm = new InputDialog(hardwareKey);
      var result = keyForm.ShowDialog(this);
      if (result != DialogResult.OK) {
        return null;
      }

      // Surrounding whitespace from pasting is removed before the length tests and parsing.
      return (keyForm.GetInputText()).Trim();
    }

    private void SaveLicenseKey(string key)
    {
      // Passing a null hardware key parses the company key on its own.
      var licenseInfo = licenseLoader.ParseLicense(key, null);
      // An unverified key shows its Metadata as the error; a verified trial key is displayed but
      // not saved. Either way the form is redrawn with the parsed info.
      if (!licenseInfo.SignatureVerified) {
        ShowValidationError((string)licenseInfo.Metadata);
      }
      else if (licenseInfo.Edition != LicenseEdition.Trial) {
        licenseLoader.SaveLicense(key);
      }

      LicenseInfoToForm(licenseInfo);
    }

    private void SaveHardwareKey(string hardwareKey)
    {
      // The hardware key is parsed together with the stored license file and saved only when the
      // result has NotExpired set.
      var key = licenseLoader.ReadLicenseFile();
      var licenseInfo = licenseLoader.ParseLicense(key, hardwareKey);
      if (licenseInfo.NotExpired) {
        licenseLoader.SaveHardwareLicense(hardwareKey);
      }
      else {
        ShowValidationError((string)licenseInfo.Metadata);
      }

      LicenseInfoToForm(licenseInfo);
    }

    private void buttonActivate_Click(object sender, EventArgs e)
    {
      // Buttons are disabled before the worker starts; the completion handler re-enables them
      // first, so they come back even after an error outcome.
      SetBusy(true);
      var key = licenseLoader.ReadLicenseFile();
      var hardwareId = (string)licenseLoader.hardwareId;
      var activationArgs = new ActivationArgs(key, hardwareId);
      var worker = new BackgroundWorker();
      worker.DoWork += (s, o) => o.Result = DataSerializer.Activate((ActivationArgs)o.Argument);
      worker.RunWorkerCompleted += activationWorker_RunWorkerCompleted;
      worker.RunWorkerAsync(activationArgs);
    }

    private void activationWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      SetBusy(false);
      var outcome = (ActivationOutcome)e.Result;
      if (outcome.HasError) {
        MessageBox.Show(outcome.ErrorText, Resources.InternetActivationError, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      // A successful online activation reuses the manual hardware-key path, including its
      // validation message and redraw.
      SaveHardwareKey(outcome.GetKey());
    }

    #endregion

    private static bool IsCompanyKeyValid(string value)
    {
      // A company key must be at least 2000 characters, and IsHardwareKeyValid requires at most
      // 2000, so a key of exactly 2000 passes both tests.
      if (value.Length < 2000) {
        ShowValidationError(Resources.LooksLikeNotCompanyLicense);
        return false;
      }
      return true;
    }

    private static bool IsHardwareKeyValid(string value, string hardwareId)
    {
      if (value.Length > 2000) {
        ShowValidationError(string.Format(Resources.LooksLikeNotHardwareLicense, hardwareId));
        return false;
      }
      return true;
    }

    private void SetBusy(bool busy)
    {
      progressBar.Visible = busy;
      if (busy) {
        foreach (var c in GetControls()) {
          // Each button's Tag keeps its prior Enabled state, so restoring brings back what
          // ShowActivationStatus set rather than enabling all three.
          c.Tag = c.Enabled;
          c.Enabled = false;
        }
      }
      else {
        foreach (var c in GetControls())
          c.Enabled = (bool)c.Tag;
      }
    }

    private void EnableHardwareButtons(bool enabled)
    {
      buttonActivate.Enabled = enabled;
      buttonHardwareKey.Enabled = enabled;
    }

    private static void ShowValidationError(string error)
    {
      MessageBox.Show(error, Resources.ValidationError, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    private static void SetReadOnlyText(TextBoxBase textBox, string text)
    {
      textBox.Text = text;
      // Clears the selection and puts the caret at the start so the read-only text does not appear
      // highlighted.
      textBox.Select(0, 0);
    }

    #endregion

    protected override void Dispose(bool disposing)
    {
      // Components in the container are released only on explicit disposal, not from a finalizer.
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds, places and wires the controls; their names and texts come from Strings.Get by
    /// number, and the click and link handlers above are attached here.
    /// </summary>
    private void InitializeComponent()
    {
      var resources = new ComponentResourceManager(typeof(LicenseForm));
      tableLayoutPanel = new TableLayoutPanel();
      textBoxExpirationDate = new TextBox();
      labelPayload = new Label();
      labelExpirationDate = new Label();
      textBoxPayload = new TextBox();
      labelEdition = new Label();
      textBoxEdition = new TextBox();
      labelHardwareId = new Label();
      labelDevices = new Label();
      textBoxDevices = new TextBox();
      textBoxHardwareId = new TextBox();
      linkLabelCompare = new LinkLabel();
      labelCaption = new Label();
      linkLabelManage = new LinkLabel();
      panelHeader = new Panel();
      labelHeader = new Label();
      pictureBoxLogo = new PictureBox();
      labelKeyStatus = new Label();
      buttonShowKey = new Button();
      groupBoxKey = new GroupBox();
      labelHardwareStatus = new Label();
      buttonHardwareKey = new Button();
      buttonActivate = new Button();
      groupBoxHardware = new GroupBox();
      progressBar = new ProgressBar();
      groupBoxDetails = new GroupBox();
      tableLayoutPanel.SuspendLayout();
      panelHeader.SuspendLayout();
      ((ISupportInitialize)pictureBoxLogo).BeginInit();
      groupBoxKey.SuspendLayout();
      groupBoxHardware.SuspendLayout();
      groupBoxDetails.SuspendLayout();
      SuspendLayout();
      // 
      // tableLayoutPanel
      // 
      tableLayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      tableLayoutPanel.ColumnCount = 2;
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 40F));
      tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 60F));
      tableLayoutPanel.Controls.Add(textBoxExpirationDate, 1, 2);
      tableLayoutPanel.Controls.Add(labelPayload, 0, 1);
      tableLayoutPanel.Controls.Add(labelExpirationDate, 0, 2);
      tableLayoutPanel.Controls.Add(textBoxPayload, 1, 1);
      tableLayoutPanel.Controls.Add(labelEdition, 0, 0);
      tableLayoutPanel.Controls.Add(textBoxEdition, 1, 0);
      tableLayoutPanel.Controls.Add(labelHardwareId, 0, 3);
      tableLayoutPanel.Controls.Add(labelDevices, 0, 4);
      tableLayoutPanel.Controls.Add(textBoxDevices, 1, 4);
      tableLayoutPanel.Controls.Add(textBoxHardwareId, 1, 3);
      tableLayoutPanel.Location = new Point(7, 19);
      tableLayoutPanel.Margin = new Padding(8);
      tableLayoutPanel.Name = Strings.Get(1938);
      tableLayoutPanel.Padding = new Padding(2);
      tableLayoutPanel.RowCount = 5;
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
      tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
      tableLayoutPanel.Size = new Size(378, 97);
      tableLayoutPanel.TabIndex = 0;
      // 
      // textBoxExpirationDate
      // 
      textBoxExpirationDate.BorderStyle = BorderStyle.None;
      textBoxExpirationDate.ForeColor = SystemColors.ControlText;
      textBoxExpirationDate.Location = new Point(151, 38);
      textBoxExpirationDate.Margin = new Padding(0);
      textBoxExpirationDate.Name = Strings.Get(1976);
      textBoxExpirationDate.ReadOnly = true;
      textBoxExpirationDate.Size = new Size(225, 14);
      textBoxExpirationDate.TabIndex = 3;
      textBoxExpirationDate.Text = Strings.Get(2004);
      // 
      // labelPayload
      // 
      labelPayload.AutoSize = true;
      labelPayload.ForeColor = SystemColors.ControlText;
      labelPayload.Location = new Point(2, 20);
      labelPayload.Margin = new Padding(0);
      labelPayload.Name = Strings.Get(2028);
      labelPayload.Size = new Size(52, 13);
      labelPayload.TabIndex = 1;
      labelPayload.Text = Strings.Get(2058);
      labelPayload.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // labelExpirationDate
      // 
      labelExpirationDate.AutoSize = true;
      labelExpirationDate.ForeColor = SystemColors.ControlText;
      labelExpirationDate.Location = new Point(2, 38);
      labelExpirationDate.Margin = new Padding(0);
      labelExpirationDate.Name = Strings.Get(2080);
      labelExpirationDate.Size = new Size(122, 13);
      labelExpirationDate.TabIndex = 4;
      labelExpirationDate.Text = Strings.Get(2110);
      labelExpirationDate.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // textBoxPayload
      // 
      textBoxPayload.BorderStyle = BorderStyle.None;
      textBoxPayload.ForeColor = SystemColors.ControlText;
      textBoxPayload.Location = new Point(151, 20);
      textBoxPayload.Margin = new Padding(0);
      textBoxPayload.Name = Strings.Get(2162);
      textBoxPayload.ReadOnly = true;
      textBoxPayload.Size = new Size(225, 14);
      textBoxPayload.TabIndex = 1;
      textBoxPayload.Text = Strings.Get(2190);
      // 
      // labelEdition
      // 
      labelEdition.AutoSize = true;
      labelEdition.ForeColor = SystemColors.ControlText;
      labelEdition.Location = new Point(2, 2);
      labelEdition.Margin = new Padding(0);
      labelEdition.Name = Strings.Get(2200);
      labelEdition.Size = new Size(71, 13);
      labelEdition.TabIndex = 0;
      labelEdition.Text = Strings.Get(2236);
      labelEdition.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // textBoxEdition
      // 
      textBoxEdition.BorderStyle = BorderStyle.None;
      textBoxEdition.ForeColor = SystemColors.ControlText;
      textBoxEdition.Location = new Point(151, 2);
      textBoxEdition.Margin = new Padding(0);
      textBoxEdition.Name = Strings.Get(2266);
      textBoxEdition.ReadOnly = true;
      textBoxEdition.Size = new Size(225, 14);
      textBoxEdition.TabIndex = 0;
      textBoxEdition.Text = Strings.Get(2300);
      // 
      // labelHardwareId
      // 
      labelHardwareId.AutoSize = true;
      labelHardwareId.ForeColor = SystemColors.ControlText;
      labelHardwareId.Location = new Point(2, 56);
      labelHardwareId.Margin = new Padding(0);
      labelHardwareId.Name = Strings.Get(2314);
      labelHardwareId.Size = new Size(72, 13);
      labelHardwareId.TabIndex = 7;
      labelHardwareId.Text = Strings.Get(2348);
      labelHardwareId.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // labelDevices
      // 
      labelDevices.AutoSize = true;
      labelDevices.ForeColor = SystemColors.ControlText;
      labelDevices.Location = new Point(2, 74);
      labelDevices.Margin = new Padding(0);
      labelDevices.Name = Strings.Get(2376);
      labelDevices.Size = new Size(57, 13);
      labelDevices.TabIndex = 5;
      labelDevices.Text = Strings.Get(2408);
      labelDevices.TextAlign = ContentAlignment.MiddleLeft;
      // 
      // textBoxDevices
      // 
      textBoxDevices.BorderStyle = BorderStyle.None;
      textBoxDevices.ForeColor = SystemColors.ControlText;
      textBoxDevices.Location = new Point(151, 74);
      textBoxDevices.Margin = new Padding(0);
      textBoxDevices.Name = Strings.Get(2434);
      textBoxDevices.ReadOnly = true;
      textBoxDevices.Size = new Size(225, 14);
      textBoxDevices.TabIndex = 5;
      textBoxDevices.Text = Strings.Get(2464);
      // 
      // textBoxHardwareId
      // 
      textBoxHardwareId.BorderStyle = BorderStyle.None;
      textBoxHardwareId.ForeColor = SystemColors.ControlText;
      textBoxHardwareId.Location = new Point(151, 56);
      textBoxHardwareId.Margin = new Padding(0);
      textBoxHardwareId.Name = Strings.Get(2484);
      textBoxHardwareId.ReadOnly = true;
      textBoxHardwareId.Size = new Size(225, 14);
      textBoxHardwareId.TabIndex = 4;
      textBoxHardwareId.Text = Strings.Get(2516);
      // 
      // linkLabelCompare
      // 
      linkLabelCompare.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      linkLabelCompare.AutoSize = true;
      linkLabelCompare.LinkColor = Color.RoyalBlue;
      linkLabelCompare.Location = new Point(106, 367);
      linkLabelCompare.Margin = new Padding(2, 0, 2, 0);
      linkLabelCompare.Name = Strings.Get(2568);
      linkLabelCompare.Size = new Size(216, 13);
      linkLabelCompare.TabIndex = 3;
      linkLabelCompare.TabStop = true;
      linkLabelCompare.Text = Strings.Get(2610);
      linkLabelCompare.LinkClicked += linkLabelCompare_LinkClicked;
      // 
      // labelCaption
      // 
      labelCaption.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      labelCaption.ForeColor = Color.DarkRed;
      labelCaption.Location = new Point(15, 63);
      labelCaption.Margin = new Padding(2, 0, 2, 0);
      labelCaption.Name = Strings.Get(2698);
      labelCaption.Size = new Size(388, 32);
      labelCaption.TabIndex = 6;
      labelCaption.Text = Strings.Get(2738);
      // 
      // linkLabelManage
      // 
      linkLabelManage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      linkLabelManage.AutoSize = true;
      linkLabelManage.LinkColor = Color.RoyalBlue;
      linkLabelManage.Location = new Point(101, 390);
      linkLabelManage.Margin = new Padding(2, 0, 2, 0);
      linkLabelManage.Name = Strings.Get(2840);
      linkLabelManage.Size = new Size(228, 13);
      linkLabelManage.TabIndex = 4;
      linkLabelManage.TabStop = true;
      linkLabelManage.Text = Strings.Get(2890);
      linkLabelManage.LinkClicked += linkLabelManage_LinkClicked;
      // 
      // panelHeader
      // 
      panelHeader.BackColor = SystemColors.ControlLightLight;
      panelHeader.Controls.Add(labelHeader);
      panelHeader.Controls.Add(pictureBoxLogo);
      panelHeader.Dock = DockStyle.Top;
      panelHeader.Location = new Point(0, 0);
      panelHeader.Name = Strings.Get(2982);
      panelHeader.Size = new Size(416, 48);
      panelHeader.TabIndex = 11;
      // 
      // labelHeader
      // 
      labelHeader.AutoSize = true;
      labelHeader.Font = new Font(Strings.Get(3008), 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
      labelHeader.Location = new Point(15, 18);
      labelHeader.Name = Strings.Get(3024);
      labelHeader.Size = new Size(197, 13);
      labelHeader.TabIndex = 1;
      labelHeader.Text = Strings.Get(3046);
      // 
      // pictureBoxLogo
      // 
      pictureBoxLogo.Dock = DockStyle.Right;
      pictureBoxLogo.Image = (Image)resources.GetObject(Strings.Get(3112));
      pictureBoxLogo.Location = new Point(368, 0);
      pictureBoxLogo.Name = Strings.Get(3150);
      pictureBoxLogo.Size = new Size(48, 48);
      pictureBoxLogo.SizeMode = PictureBoxSizeMode.CenterImage;
      pictureBoxLogo.TabIndex = 0;
      pictureBoxLogo.TabStop = false;
      // 
      // labelKeyStatus
      // 
      labelKeyStatus.AutoSize = true;
      labelKeyStatus.Location = new Point(10, 21);
      labelKeyStatus.Margin = new Padding(2, 0, 2, 0);
      labelKeyStatus.Name = Strings.Get(3176);
      labelKeyStatus.Size = new Size(108, 13);
      labelKeyStatus.TabIndex = 2;
      labelKeyStatus.Text = Strings.Get(3222);
      // 
      // buttonShowKey
      // 
      buttonShowKey.Location = new Point(293, 13);
      buttonShowKey.Margin = new Padding(8);
      buttonShowKey.Name = Strings.Get(3270);
      buttonShowKey.Size = new Size(94, 28);
      buttonShowKey.TabIndex = 0;
      buttonShowKey.Text = Strings.Get(3320);
      buttonShowKey.UseVisualStyleBackColor = true;
      buttonShowKey.Click += buttonShowKey_Click;
      // 
      // groupBoxKey
      // 
      groupBoxKey.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      groupBoxKey.Controls.Add(labelKeyStatus);
      groupBoxKey.Controls.Add(buttonShowKey);
      groupBoxKey.Location = new Point(13, 224);
      groupBoxKey.Margin = new Padding(2);
      groupBoxKey.Name = Strings.Get(3344);
      groupBoxKey.Padding = new Padding(2);
      groupBoxKey.Size = new Size(392, 47);
      groupBoxKey.TabIndex = 1;
      groupBoxKey.TabStop = false;
      groupBoxKey.Text = Strings.Get(3378);
      // 
      // labelHardwareStatus
      // 
      labelHardwareStatus.AutoSize = true;
      labelHardwareStatus.Location = new Point(9, 23);
      labelHardwareStatus.Margin = new Padding(2, 0, 2, 0);
      labelHardwareStatus.Name = Strings.Get(3404);
      labelHardwareStatus.Size = new Size(114, 13);
      labelHardwareStatus.TabIndex = 3;
      labelHardwareStatus.Text = Strings.Get(3454);
      // 
      // buttonHardwareKey
      // 
      buttonHardwareKey.Location = new Point(293, 48);
      buttonHardwareKey.Margin = new Padding(2);
      buttonHardwareKey.Name = Strings.Get(3502);
      buttonHardwareKey.Size = new Size(92, 28);
      buttonHardwareKey.TabIndex = 0;
      buttonHardwareKey.Text = Strings.Get(3550);
      buttonHardwareKey.UseVisualStyleBackColor = true;
      buttonHardwareKey.Click += buttonHardwareKey_Click;
      // 
      // buttonActivate
      // 
      buttonActivate.Location = new Point(293, 15);
      buttonActivate.Margin = new Padding(8);
      buttonActivate.Name = Strings.Get(3576);
      buttonActivate.Size = new Size(92, 28);
      buttonActivate.TabIndex = 1;
      buttonActivate.Text = Strings.Get(3630);
      buttonActivate.UseVisualStyleBackColor = true;
      buttonActivate.Click += buttonActivate_Click;
      // 
      // groupBoxHardware
      // 
      groupBoxHardware.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      groupBoxHardware.Controls.Add(progressBar);
      groupBoxHardware.Controls.Add(labelHardwareStatus);
      groupBoxHardware.Controls.Add(buttonActivate);
      groupBoxHardware.Controls.Add(buttonHardwareKey);
      groupBoxHardware.Location = new Point(13, 275);
      groupBoxHardware.Margin = new Padding(2);
      groupBoxHardware.Name = Strings.Get(3658);
      groupBoxHardware.Padding = new Padding(2);
      groupBoxHardware.Size = new Size(392, 81);
      groupBoxHardware.TabIndex = 2;
      groupBoxHardware.TabStop = false;
      groupBoxHardware.Text = Strings.Get(3696);
      // 
      // progressBar
      // 
      progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      progressBar.Location = new Point(7, 52);
      progressBar.Margin = new Padding(2);
      progressBar.MarqueeAnimationSpeed = 50;
      progressBar.Name = Strings.Get(3748);
      progressBar.Size = new Size(276, 20);
      progressBar.Style = ProgressBarStyle.Marquee;
      progressBar.TabIndex = 4;
      progressBar.Visible = false;
      // 
      // groupBoxDetails
      // 
      groupBoxDetails.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      groupBoxDetails.Controls.Add(tableLayoutPanel);
      groupBoxDetails.Location = new Point(13, 98);
      groupBoxDetails.Name = Strings.Get(3774);
      groupBoxDetails.Size = new Size(392, 121);
      groupBoxDetails.TabIndex = 0;
      groupBoxDetails.TabStop = false;
      groupBoxDetails.Text = Strings.Get(3810);
      // 
      // LicenseForm
      // 
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(416, 415);
      Controls.Add(groupBoxDetails);
      Controls.Add(groupBoxKey);
      Controls.Add(panelHeader);
      Controls.Add(groupBoxHardware);
      Controls.Add(linkLabelManage);
      Controls.Add(labelCaption);
      Controls.Add(linkLabelCompare);
      Font = new Font(Strings.Get(3852), 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
      FormBorderStyle = FormBorderStyle.FixedSingle;
      Icon = (Icon)resources.GetObject(Strings.Get(3868));
      Margin = new Padding(2);
      MaximizeBox = false;
      Name = Strings.Get(3892);
      StartPosition = FormStartPosition.CenterScreen;
      Text = Strings.Get(3912);
      tableLayoutPanel.ResumeLayout(false);
      tableLayoutPanel.PerformLayout();
      panelHeader.ResumeLayout(false);
      panelHeader.PerformLayout();
      ((ISupportInitialize)pictureBoxLogo).EndInit();
      groupBoxKey.ResumeLayout(false);
      groupBoxKey.PerformLayout();
      groupBoxHardware.ResumeLayout(false);
      groupBoxHardware.PerformLayout();
      groupBoxDetails.ResumeLayout(false);
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
