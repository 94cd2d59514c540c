/*
 * Adapts an action delegate and an optional predicate to WPF's ICommand. With no predicate the
 * command can always run. CanExecuteChanged is wired to CommandManager.RequerySuggested, so WPF
 * re-queries CanExecute on its own input events. A null action throws ArgumentNullException at
 * construction.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace Lanlafen.ProjectTool
{
  public class RelayCommand : ICommand
  {
    private readonly Action<object> execute;
    private readonly Predicate<object> canExecute;

    [DebuggerStepThrough]
    public bool CanExecute(object parameter)
    {
      return canExecute == null || canExecute(parameter);
    }

    public event EventHandler CanExecuteChanged {
      add { CommandManager.RequerySuggested += value; }
      remove { CommandManager.RequerySuggested -= value; }
    }

    public void Execute(object parameter)
    {
      execute(parameter);
    }

    public RelayCommand(Action<object> execute) : this(execute, null)
    {
    }

    public RelayCommand(Action<object> execute, Predicate<object> canExecute)
    {
      if (execute == null)
        throw new ArgumentNullException("execute");

      this.execute = execute;
      this.canExecute = canExecute;
    }
  }
}
