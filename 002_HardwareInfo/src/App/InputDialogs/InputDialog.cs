/*
 * Builds a resizable modal-style text entry window with a multiline text box and OK and Cancel
 * buttons, and exposes its text through GetInputText and SetInputText. The constructor runs the
 * bootstrapper, then PrepareForm, stores the accept-on-Enter flag, and only then builds the
 * controls in InitializeComponent. Every control property is set through small static helpers that
 * take object, cast it to the needed WinForms type and forward the call. A wrong argument type
 * makes the cast throw InvalidCastException.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace App.InputDialogs
{
  public partial class InputDialog : Form
  {
    private IContainer components;
    private TextBox inputTextBox;
    private Button okButton;
    private Button cancelButton;
    private bool acceptOnEnter;

    public bool AcceptOnEnter() => this.acceptOnEnter;

    public void SetAcceptOnEnter(bool value) => this.acceptOnEnter = value;

    public string GetInputText() => (string) InputDialog.GetControlText(this.inputTextBox);

    public void SetInputText(string value) => InputDialog.SetControlText(this.inputTextBox, value);

    /// <summary>
    /// Escape closes the form first, but the key is still passed on to the base handler, so base
    /// processing runs as well.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      if (keyData == Keys.Escape)
        InputDialog.CloseForm(this);
      return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// InputText is only usable after InitializeComponent has created inputTextBox, so SetInputText
    /// must be called after construction.
    /// </summary>
    public InputDialog(bool acceptOnEnter)
    {
      InputDialog.InitializeEnvironment();
      InputDialog.PrepareForm(this);
      this.SetAcceptOnEnter(acceptOnEnter);
      this.InitializeComponent();
    }

    /// <summary>
    /// Disposes the component container only on an explicit dispose (disposing is true) and only
    /// when it exists, before the base form releases its own resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        InputDialog.DisposeObject(this.components);
      base.Dispose(disposing);
    }

    /// <summary>
    /// Layout suspension wraps all property changes. ResumeLayout(false) skips an immediate pass
    /// and the final PerformLayout lays everything out once. Geometry in the 539x366 client area:
    /// the text box spans 10 to 529 horizontally, leaving a 10 px right margin. OK ends at 435 and
    /// Cancel starts at 439, a 4 px gap. Both buttons end at y 355. Anchors keep the buttons
    /// bottom-right and stretch the text box when the window is resized. Each button's DialogResult
    /// becomes the form's result when it is clicked in a modal dialog.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(InputDialog.GetTypeFromHandle(typeof (InputDialog).TypeHandle));
      this.inputTextBox = new TextBox();
      this.okButton = new Button();
      this.cancelButton = new Button();
      InputDialog.SuspendControlLayout(this);
      InputDialog.SetAnchor(this.inputTextBox, AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
      InputDialog.SetFont(this.inputTextBox, new Font(StringTable.StringTable.GetString(1740), 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 204));
      InputDialog.SetLocation(this.inputTextBox, new Point(10, 10));
      InputDialog.SetMargin(this.inputTextBox, new Padding(2));
      InputDialog.SetMultiline(this.inputTextBox, true);
      InputDialog.SetName(this.inputTextBox, StringTable.StringTable.GetString(1760));
      InputDialog.SetScrollBars(this.inputTextBox, ScrollBars.Both);
      InputDialog.SetSize(this.inputTextBox, new Size(519, 309));
      InputDialog.SetTabIndex(this.inputTextBox, 0);
      InputDialog.SetWordWrap(this.inputTextBox, false);
      InputDialog.SetAnchor(this.okButton, AnchorStyles.Bottom | AnchorStyles.Right);
      InputDialog.SetDialogResult(this.okButton, DialogResult.OK);
      InputDialog.SetLocation(this.okButton, new Point(346, 330));
      InputDialog.SetMargin(this.okButton, new Padding(2));
      InputDialog.SetName(this.okButton, StringTable.StringTable.GetString(1784));
      InputDialog.SetSize(this.okButton, new Size(89, 25));
      InputDialog.SetTabIndex(this.okButton, 1);
      InputDialog.SetControlText(this.okButton, StringTable.StringTable.GetString(1808));
      InputDialog.SetUseVisualStyleBackColor(this.okButton, true);
      InputDialog.SetAnchor(this.cancelButton, AnchorStyles.Bottom | AnchorStyles.Right);
      InputDialog.SetDialogResult(this.cancelButton, DialogResult.Cancel);
      InputDialog.SetLocation(this.cancelButton, new Point(439, 330));
      InputDialog.SetMargin(this.cancelButton, new Padding(2));
      InputDialog.SetName(this.cancelButton, StringTable.StringTable.GetString(1826));
      InputDialog.SetSize(this.cancelButton, new Size(89, 25));
      InputDialog.SetTabIndex(this.cancelButton, 2);
      InputDialog.SetControlText(this.cancelButton, StringTable.StringTable.GetString(1844));
      InputDialog.SetUseVisualStyleBackColor(this.cancelButton, true);
      InputDialog.SetAutoScaleDimensions(this, new SizeF(6f, 13f));
      InputDialog.SetAutoScaleMode(this, AutoScaleMode.Font);
      InputDialog.SetAutoScroll(this, true);
      InputDialog.SetClientSize(this, new Size(539, 366));
      InputDialog.AddControl(InputDialog.GetControls(this), this.cancelButton);
      InputDialog.AddControl(InputDialog.GetControls(this), this.okButton);
      InputDialog.AddControl(InputDialog.GetControls(this), this.inputTextBox);
      InputDialog.SetIcon(this, (Icon) InputDialog.GetResourceObject(resources, StringTable.StringTable.GetString(1858)));
      InputDialog.SetFormMargin(this, new Padding(2));
      InputDialog.SetMaximizeBox(this, false);
      InputDialog.SetMinimizeBox(this, false);
      InputDialog.SetControlName(this, StringTable.StringTable.GetString(1882));
      InputDialog.SetStartPosition(this, FormStartPosition.CenterParent);
      InputDialog.SetControlText(this, StringTable.StringTable.GetString(1908));
      InputDialog.ResumeControlLayout(this, false);
      InputDialog.PerformControlLayout(this);
    }

    /// <summary>
    /// Returns object, so GetInputText casts the result back to string.
    /// </summary>
    internal static object GetControlText(object control) => ((Control) control).Text;

    internal static void SetControlText(object control, object value) => ((Control) control).Text = (string) value;

    internal static void CloseForm(object form) => ((Form) form).Close();

    internal static void InitializeEnvironment() => Bootstrap.Bootstrapper.Initialize();

    internal static void DisposeObject(object value) => ((IDisposable) value).Dispose();

    internal static Type GetTypeFromHandle(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle);

    internal static void SuspendControlLayout(object control) => ((Control) control).SuspendLayout();

    internal static void SetAnchor(object control, AnchorStyles value) => ((Control) control).Anchor = value;

    internal static void SetFont(object control, object value) => ((Control) control).Font = (Font) value;

    internal static void SetLocation(object control, Point value) => ((Control) control).Location = value;

    internal static void SetMargin(object control, Padding value) => ((Control) control).Margin = value;

    internal static void SetMultiline(object control, bool value) => ((TextBoxBase) control).Multiline = value;

    internal static void SetName(object control, object value) => ((Control) control).Name = (string) value;

    internal static void SetScrollBars(object control, ScrollBars value) => ((TextBox) control).ScrollBars = value;

    internal static void SetSize(object control, Size value) => ((Control) control).Size = value;

    internal static void SetTabIndex(object control, int value) => ((Control) control).TabIndex = value;

    internal static void SetWordWrap(object control, bool value) => ((TextBoxBase) control).WordWrap = value;

    internal static void SetDialogResult(object control, DialogResult value) => ((Button) control).DialogResult = value;

    internal static void SetUseVisualStyleBackColor(object control, bool value) => ((ButtonBase) control).UseVisualStyleBackColor = value;

    internal static void SetAutoScaleDimensions(object control, SizeF value) => ((ContainerControl) control).AutoScaleDimensions = value;

    internal static void SetAutoScaleMode(object control, AutoScaleMode value) => ((ContainerControl) control).AutoScaleMode = value;

    internal static void SetAutoScroll(object control, bool value) => ((ScrollableControl) control).AutoScroll = value;

    internal static void SetClientSize(object form, Size value) => ((Form) form).ClientSize = value;

    internal static object GetControls(object control) => ((Control) control).Controls;

    /// <summary>
    /// Expects the collection returned by GetControls, so the first argument must be a
    /// Control.ControlCollection.
    /// </summary>
    internal static void AddControl(object controls, object control) => ((Control.ControlCollection) controls).Add((Control) control);

    internal static object GetResourceObject(object resources, object name) => ((ResourceManager) resources).GetObject((string) name);

    internal static void SetIcon(object form, object value) => ((Form) form).Icon = (Icon) value;

    internal static void SetFormMargin(object form, Padding value) => ((Form) form).Margin = value;

    internal static void SetMaximizeBox(object form, bool value) => ((Form) form).MaximizeBox = value;

    internal static void SetMinimizeBox(object form, bool value) => ((Form) form).MinimizeBox = value;

    internal static void SetControlName(object control, object value) => ((Control) control).Name = (string) value;

    internal static void SetStartPosition(object form, FormStartPosition value) => ((Form) form).StartPosition = value;

    internal static void ResumeControlLayout(object control, bool performLayout) => ((Control) control).ResumeLayout(performLayout);

    internal static void PerformControlLayout(object control) => ((Control) control).PerformLayout();
  }
}
