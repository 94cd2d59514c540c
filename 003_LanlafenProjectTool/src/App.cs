namespace Lanlafen.ProjectTool
{
    using System;
    using System.Windows;
    using Lanlafen.ProjectTool.View;
    using Lanlafen.ProjectTool.ViewModel;
    
    
    /// <summary>
    /// App
    /// </summary>
    public class App : System.Windows.Application {
        protected override void OnStartup(StartupEventArgs e)
        {
          base.OnStartup(e);
          
          var mainWindow = new MainWindow();
          var viewModel = new MainWindowViewModel();
          mainWindow.DataContext = viewModel;
          mainWindow.Show();
        }
        /// <summary>
        /// Application entry point.
        /// </summary>
        [System.STAThreadAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public static void Main() {
            App app = new App();
            app.Run();
        }
    }
}
