// Stand-in for the installer host's system validation surface (Pelreria.VisualInstaller.SystemValidation):
// the host, which loads the validation plug-ins, can't be had here. Only what the plug-ins call,
// and events through which a host observes them.
using System;

namespace Pelreria.VisualInstaller.SystemValidation
{
    public enum ValidationState
    {
        Ok,
        Warning
    }

    public enum HelpActionResult
    {
        Restart
    }

    public interface ISystemValidationItem
    {
        string ValidationItemNodeName { get; }
        string Text { get; }
        string Detail { get; }
        ValidationState State { get; }
        void Initialize();
        void Execute();
        void ExecuteHelpAction();
    }

    public abstract class SystemValidationBase : ISystemValidationItem
    {
        public event EventHandler<int> ProgressChanged;
        public event EventHandler<ValidationState> Completed;
        public event EventHandler<int> HelpActionProgressChanged;
        public event EventHandler<string> HelpActionCompleted;

        public Model Model { get; set; }
        public Localization.LocalizationReader Localization { get; set; }
        public string Text { get; set; }
        public string Detail { get; set; }
        public ValidationState State { get; private set; }
        public HelpActionResult HelpActionResult { get; private set; }

        public abstract string ValidationItemNodeName { get; }
        public abstract bool ShowHelpActionButton { get; set; }
        public abstract bool ShowProgressOnHelpAction { get; set; }
        public abstract bool ShowProgressRingOnHelpAction { get; set; }
        public abstract string HelpActionExecuteText { get; set; }
        public abstract string HelpActionButtonText { get; set; }

        public abstract void Initialize();
        public abstract void Execute();
        public abstract void ExecuteHelpAction();

        protected void RaiseProgressChanged(int percentage)
        {
            ProgressChanged?.Invoke(this, percentage);
        }

        protected void RaiseCompleted(ValidationState state)
        {
            State = state;
            Completed?.Invoke(this, state);
        }

        protected void RaiseHelpActionProgressChanged(int percentage)
        {
            HelpActionProgressChanged?.Invoke(this, percentage);
        }

        protected void RaiseHelpActionCompleted(HelpActionResult result, string message)
        {
            HelpActionResult = result;
            HelpActionCompleted?.Invoke(this, message);
        }
    }
}
