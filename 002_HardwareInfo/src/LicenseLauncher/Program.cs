/*
 * Entry point for a license tool that runs in one of two modes. With arguments, it parses them
 * into a verification command, handles it and exits with code 0 on success or 1 on any exception.
 * Without arguments, and only on Windows NT, it either signals an already running copy or
 * validates the license and opens the license form.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Abstractions;
using Activation;
using Execution;
using Forms;
using Licensing;

namespace LicenseLauncher
{
	[LicenseProvider(typeof (LicenseProviders.LicenseProvider))]
	public static class Program
	{
		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(
			IntPtr handle,	// Handle to window that will receive message
			int message,			// Message
			IntPtr wParam,			// First message parameter
			IntPtr lParam); // Second message parameter

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Main(string[] args)
		{
			if (args.Length != 0) {
				int result = RunCommand(args);
				Environment.Exit(result);
				return;
			}
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				return;
			// A second launch hands off to the first copy instead of opening another form.
			if (ActivateRunningInstance())
				return;
			var execDirectory = Path.GetDirectoryName(typeof(Program).Assembly.Location);
			var licenseManager = new LicenseLoader(execDirectory);
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Checks the LicenseProvider attribute on Program; a failed check throws before the
			// form is shown.
			System.ComponentModel.LicenseManager.Validate(typeof(Program));
			Application.Run(new LicenseForm(licenseManager));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static int RunCommand(object args)
		{
			try {
				ILicenseVerifier command = new LicenseParser().Parse((string[]) args);
				new LicenseRequestHandler().Handle(command);
				return 0;
			} catch (Exception) {
				return 1;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool ActivateRunningInstance()
		{
			Process process = null;
			var currentProcess = Process.GetCurrentProcess();
			string procName = GetAssemblyName();

			// SingleOrDefault throws if two or more other processes share this name.
			process = Process.GetProcessesByName(procName).SingleOrDefault(p => p.Id != currentProcess.Id);
			if (process != null) {
				// The existing window receives LicenseForm's activation message id.
				SendMessage(process.MainWindowHandle, LicenseForm.ActivationMessageId, IntPtr.Zero, IntPtr.Zero);
				return true;
			}
			return false;
		}

		private static string GetAssemblyName()
		{
			return Assembly.GetExecutingAssembly().GetName().Name;
		}
	}
}
