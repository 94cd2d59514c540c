using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using App.InputDialogs;
using Forms;
using Licensing;
using Xunit;

namespace HardwareInfo.Tests
{
  // The window opened as Main opens it, behind the license gate, on a LicenseLoader made on a
  // directory of the test's (whose license directory must exist, or the manager takes the common
  // application data folder). One UI thread per test; a timer answers the modal dialogs.
  public class LicenseFormTests : IDisposable
  {
    /// <summary>
    /// Reflection reaches the private fields and handlers of the form and the loader.
    /// </summary>
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
    readonly string dir = Path.Combine(Path.GetTempPath(), "licform-" + Guid.NewGuid().ToString("N"));
    readonly string licenseDir;
    readonly List<string> dialogs = new List<string>();
    LicenseLoader manager;
    LicenseForm form;
    Calls calls;

    public LicenseFormTests()
    {
      // The license directory is dir plus two names from the string table; it must exist before
      // the loader is made.
      licenseDir = Path.Combine(Path.GetFullPath(Path.Combine(dir, Hidden(6776))), Hidden(6784));
      Directory.CreateDirectory(licenseDir);
      // The gate runs once, as Main runs it, before any window exists; Validate throws if the
      // license is refused.
      System.ComponentModel.LicenseManager.Validate(typeof(LicenseLauncher.Program));
    }

    public void Dispose() => Directory.Delete(dir, true);

    [Fact]
    public void LoadShowsTheTrial()
    {
      OnUi(() => {
        var info = manager.LoadLicense();
        // daysLeft = LicensedSeats - MaxDevices + 1; for example, 30 - 10 + 1 = 21.
        var daysLeft = info.LicensedSeats - info.MaxDevices + 1;
        Assert.Equal("Trial", Text("textBoxEdition"));
        Assert.Equal(info.Payload, Text("textBoxPayload"));
        Assert.Equal(DateTime.UtcNow.Date.AddDays(daysLeft).ToLongDateString(), Text("textBoxExpirationDate"));
        Assert.Equal(manager.hardwareId, Text("textBoxHardwareId"));
        Assert.Equal(string.Format(Res("XOfY"), info.MaxDevices, info.LicensedSeats), Text("textBoxDevices"));
        Assert.Equal(string.Format(Res("YourTrialLicenseIsAboutExpireInXDays"), daysLeft), Text("labelCaption"));
        Assert.Equal(Res("StatusNotInstalled"), Text("labelKeyStatus"));
        Assert.Equal(Res("StatusNotActivated"), Text("labelHardwareStatus"));
        // Order is Show Key, Activate, Hardware Key; during a trial only Show Key is enabled.
        Assert.Equal(new[] { true, false, false }, Buttons().Select(b => b.Enabled));
      });
    }

    [Fact]
    public void ShowKeyRejectsAShortKeyAndALongOneFailsOnTheExpiryDate()
    {
      OnUi(() => {
        var button = Get<Button>("buttonShowKey");
        // 1999 characters once the surrounding whitespace is trimmed.
        Assert.Null(Act(button.PerformClick, " \r\n" + new string('A', 1999) + "\r\n "));
        Assert.Equal(Res("ValidationError") + ": " + Res("LooksLikeNotCompanyLicense"), dialogs.Single());
        dialogs.Clear();
        // 2000 passes the length check. The runtime can't verify it, so its license table is empty
        // and the expiry date falls back to a hidden string, which DateTime.Parse rejects.
        Assert.IsType<FormatException>(Act(button.PerformClick, new string('A', 2000), 0));
        Assert.Empty(dialogs);
        // A failed key leaves nothing in the license directory.
        Assert.Empty(Directory.GetFiles(licenseDir));
      });
    }

    [Fact]
    public void HardwareKeyRejectsALongKeyAndParsesAShortOneWithTheStoredLicense()
    {
      OnUi(() => {
        // Disabled for the trial: the handler is called.
        Action click = () => Call(form, "buttonHardwareKey_Click", null, EventArgs.Empty);
        // 2001 characters is past the length a hardware key may have.
        Act(click, new string('A', 2001));
        Assert.Equal(Res("ValidationError") + ": " + string.Format(Res("LooksLikeNotHardwareLicense"), manager.hardwareId), dialogs.Single());
        dialogs.Clear();
        var key = new string('A', 2000);
        Assert.Null(Act(click, key));
        // The expected text comes from parsing the stored license with the same key, so it follows
        // whatever the parser reports.
        Assert.Equal(Res("ValidationError") + ": " + manager.ParseLicense(manager.ReadLicenseFile(), key).Metadata, dialogs.Single());
        Assert.Empty(Directory.GetFiles(licenseDir));
      });
    }

    [Fact]
    public void ActivateIsBusyWhileTheServiceIsCalledThenShowsItsErrorWithButtonsRestored()
    {
      OnUi(() => {
        var progress = Get<ProgressBar>("progressBar");
        var busy = false;
        // busy is read inside act, right after the click returns and before the service's answer
        // is pumped back.
        Act(() => {
          Call(form, "buttonActivate_Click", null, EventArgs.Empty);
          busy = progress.Visible && Buttons().All(b => !b.Enabled);
        });
        Assert.True(busy);
        // The click starts exactly one background operation.
        Assert.Equal(1, calls.Started);
        var prefix = Res("InternetActivationError") + ": ";
        Assert.StartsWith(prefix, dialogs.Single());
        // The error has text after its prefix.
        Assert.NotEqual(prefix, dialogs.Single());
        Assert.False(progress.Visible);
        // Once the error is shown, the buttons are back in the trial state.
        Assert.Equal(new[] { true, false, false }, Buttons().Select(b => b.Enabled));
      });
    }

    [Fact]
    public void Message1031RechecksAndBringsTheWindowForward()
    {
      // Minimizing and activating need a window manager on the display: openbox, stopped after.
      using (var wm = Process.Start(new ProcessStartInfo("openbox", "--sm-disable") { UseShellExecute = false })) {
        try {
          OnUi(() => {
            var other = new Form();
            other.Show();
            // Another window is activated first, so the message has something to bring the form in
            // front of.
            Assert.True(Pump(() => {
              other.Activate();
              return Form.ActiveForm == other;
            }, 10000), "no window manager");
            // Reading the license creates its directory, so its return shows the re-check.
            Directory.Delete(licenseDir);
            Send(LicenseForm.ActivationMessageId);
            Assert.True(Directory.Exists(licenseDir));
            Assert.True(Pump(() => Form.ActiveForm == form, 10000), "not brought forward");
            Assert.True(Pump(() => {
              // Minimizing is retried until the window manager applies it.
              form.WindowState = FormWindowState.Minimized;
              return form.WindowState == FormWindowState.Minimized;
            }, 10000));
            Send(LicenseForm.ActivationMessageId);
            Assert.True(Pump(() => form.WindowState == FormWindowState.Normal && Form.ActiveForm == form, 10000), "not restored");
          });
        }
        finally {
          // The window manager is stopped even when the test fails.
          wm.Kill();
        }
      }
    }

    [Fact]
    public void RecheckRunsAtMostOnceASecondAndNeverAsksTheServiceAboutAnInvalidLicense()
    {
      OnUi(() => {
        // The first message runs the re-check; the second comes within a second and must be
        // skipped, so the deleted directory stays gone.
        Send(LicenseForm.ActivationMessageId);
        Directory.Delete(licenseDir);
        Send(LicenseForm.ActivationMessageId);
        Assert.False(Directory.Exists(licenseDir));
        Directory.CreateDirectory(licenseDir);
        // This pumps for 300 ms so that any posted service call would be counted.
        Pump(() => false, 300);
        // The trial is not a valid license: neither the load nor the re-check asks the service.
        Assert.Equal(0, calls.Started);
      });
    }

    [Fact]
    public void LinksHandTheirUrlsToTheSystem()
    {
      // Mono first runs the URL itself as a program found on PATH (the xdg-open it looks up next
      // is never run by this mono), so a recording script is put there under each URL.
      var bin = Path.Combine(dir, "bin");
      var record = Path.Combine(dir, "opened");
      var urls = new[] { Res("ManageSubscriptionsUrl"), Res("CompareEditionsUrl") };
      foreach (var url in urls) {
        // '//' is written as one slash, since a path would treat the two as one.
        var script = Path.Combine(bin, url.Replace("://", ":/"));
        Directory.CreateDirectory(Path.GetDirectoryName(script));
        File.WriteAllText(script, "#!/bin/sh\necho '" + url + "' >> '" + record + "'\n");
        // The scripts must be executable to be run from PATH.
        Process.Start("chmod", "+x '" + script + "'").WaitForExit();
      }
      var path = Environment.GetEnvironmentVariable("PATH");
      // PATH is process-wide, so it is prepended here and restored in the finally block.
      Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
      try {
        OnUi(() => {
          var count = 0;
          foreach (var link in new[] { "linkLabelManage", "linkLabelCompare" }.Select(Get<LinkLabel>)) {
            Call(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
            count++;
            // Each click must add exactly one line before the next click.
            Assert.True(Pump(() => File.Exists(record) && File.ReadAllLines(record).Length == count, 10000), "no URL opened");
          }
        });
        // The links open in order: manage first, then compare.
        Assert.Equal(urls, File.ReadAllLines(record));
      }
      finally {
        Environment.SetEnvironmentVariable("PATH", path);
      }
    }

    // Opens the window on a new STA thread, runs body there, closes the windows.
    void OnUi(Action body)
    {
      Exception error = null;
      // Exceptions are caught on the UI thread and rethrown on the test thread with their stack
      // trace; the thread is a background one, so a hang cannot keep the run alive.
      var thread = new Thread(() => {
        try {
          manager = new LicenseLoader(dir);
          // This checks that the loader chose the test's license directory and not the common
          // folder.
          Assert.Equal(licenseDir, typeof(LicenseLoader).GetField("licenseDirectory", Any).GetValue(manager));
          form = new LicenseForm(manager);
          // Calls is set after the form exists, since Calls posts through it.
          SynchronizationContext.SetSynchronizationContext(calls = new Calls(form));
          form.Show();
          Application.DoEvents();
          body();
        }
        catch (Exception e) {
          error = e;
        }
        finally {
          // Every open form is disposed so the next test's thread starts with none.
          foreach (var f in Application.OpenForms.Cast<Form>().ToList())
            f.Dispose();
        }
      }) { IsBackground = true };
      // WinForms needs an STA thread.
      thread.SetApartmentState(ApartmentState.STA);
      thread.Start();
      Assert.True(thread.Join(TimeSpan.FromSeconds(90)), "the window hung");
      if (error != null)
        ExceptionDispatchInfo.Capture(error).Throw();
    }

    // Runs act while a timer types key into the key dialog and records and closes each message
    // box ("caption: text"); then waits for the given number of boxes. Returns what act threw.
    Exception Act(Action act, string key = null, int boxes = 1)
    {
      var end = DateTime.UtcNow.AddSeconds(30);
      // Forms already open are marked as seen so only new dialogs are handled.
      var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
      var timer = new System.Windows.Forms.Timer { Interval = 50 };
      timer.Tick += (s, e) => {
        // seen.Add is true only the first time, so each dialog is handled once.
        foreach (var d in Application.OpenForms.Cast<Form>().Where(f => f.Visible && seen.Add(f)).ToList()) {
          var input = d as InputDialog;
          if (input != null) {
            input.SetInputText(key);
            // Setting DialogResult closes the modal input dialog.
            input.DialogResult = DialogResult.OK;
          }
          else {
            // A form without a msgbox_text field gives an empty text after the colon.
            dialogs.Add(d.Text + ": " + d.GetType().GetField("msgbox_text", Any)?.GetValue(d));
            d.Close();
          }
        }
        // Past the 30-second limit every window except the main one is closed, so a stuck modal
        // loop ends.
        if (DateTime.UtcNow > end)
          foreach (var d in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
            d.Close();
      };
      timer.Start();
      Exception thrown = null;
      try {
        act();
      }
      catch (Exception e) {
        thrown = e;
      }
      // This waits only for what remains of the same 30 seconds.
      Pump(() => dialogs.Count >= boxes, (int)(end - DateTime.UtcNow).TotalMilliseconds);
      timer.Dispose();
      return thrown;
    }

    static bool Pump(Func<bool> done, int milliseconds)
    {
      var end = DateTime.UtcNow.AddMilliseconds(milliseconds);
      // Messages are pumped every 10 ms until done or the time runs out; done is checked once more
      // at the end.
      while (!done() && DateTime.UtcNow < end) {
        Application.DoEvents();
        Thread.Sleep(10);
      }
      return done();
    }

    /// <summary>
    /// WndProc is protected, so the message is delivered through reflection.
    /// </summary>
    void Send(int message) => Call(form, "WndProc", Message.Create(form.Handle, message, IntPtr.Zero, IntPtr.Zero));

    static void Call(object target, string method, params object[] args)
    {
      try {
        target.GetType().GetMethod(method, Any).Invoke(target, args);
      }
      catch (TargetInvocationException e) {
        // This rethrows the handler's own exception instead of the reflection wrapper.
        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
      }
    }

    T Get<T>(string field) => (T)typeof(LicenseForm).GetField(field, Any).GetValue(form);

    string Text(string control) => Get<Control>(control).Text;

    IEnumerable<Button> Buttons() => new[] { "buttonShowKey", "buttonActivate", "buttonHardwareKey" }.Select(Get<Button>);

    static string Res(string name) => new ResourceManager("Lanlafen.Orm.LicenseManager.Properties.Resources", typeof(LicenseForm).Assembly).GetString(name);

    static string Hidden(int id) => (string)typeof(LicenseForm).Assembly.GetType("StringTable.StringTable").GetMethod("Get", Any).Invoke(null, new object[] { id });

    // Counts the background operations (service calls) the window starts; posts back through the
    // window (mono's own context posts through a control of the first UI thread, an earlier test's).
    sealed class Calls : SynchronizationContext
    {
      readonly Control ui;
      public int Started;

      public Calls(Control ui) => this.ui = ui;

      public override void OperationStarted() => Interlocked.Increment(ref Started);

      /// <summary>
      /// Callbacks are posted onto the form's thread through BeginInvoke.
      /// </summary>
      public override void Post(SendOrPostCallback callback, object state) => ui.BeginInvoke(callback, state);

      /// <summary>
      /// Every copy is this same instance, so all operations are counted here.
      /// </summary>
      public override SynchronizationContext CreateCopy() => this;
    }
  }
}
