/*
 * Shows a small, always-on-top tool window, centered on screen, filled by one progress bar preset
 * to 65.
 */
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using App.Startup;

namespace MessageBoxDialog
{
	internal partial class ProgressForm : Form
	{
		private object components;

		public ProgressBar progressBar1;

		public ProgressForm()
		{
			Bootstrapper.Initialize();
			InitializeInstance(this);
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				((Container)components).Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The bar fills the 123 by 10 client area, and layout stays suspended until every property
		/// is set.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resourceManager = new ResourceManager(typeof(ProgressForm));
			progressBar1 = new ProgressBar();
			SuspendLayout();
			progressBar1.Dock = DockStyle.Fill;
			progressBar1.Location = new Point(0, 0);
			progressBar1.Name = StringTable.StringLookup.GetString(39828);
			progressBar1.Size = new Size(123, 10);
			progressBar1.TabIndex = 0;
			progressBar1.Value = 65;
			AutoScaleBaseSize = new Size(5, 13);
			ClientSize = new Size(123, 10);
			Controls.Add(progressBar1);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			Icon = (Icon)resourceManager.GetObject(StringTable.StringLookup.GetString(39856));
			Name = StringTable.StringLookup.GetString(39880);
			StartPosition = FormStartPosition.CenterScreen;
			Text = StringTable.StringLookup.GetString(39906);
			TopMost = true;
			ResumeLayout(false);
		}
	}
}
