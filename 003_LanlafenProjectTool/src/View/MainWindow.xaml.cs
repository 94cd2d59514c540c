/*
 * Main window code-behind that only loads its XAML; App assigns the view model.
 */
using System.Windows;
using System.Windows.Controls;

namespace Lanlafen.ProjectTool.View
{
  public partial class MainWindow : Window
  {
    public MainWindow()
    {
      InitializeComponent();
    }
  }
}
