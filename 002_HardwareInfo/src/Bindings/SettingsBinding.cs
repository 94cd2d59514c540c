using Results;

namespace Bindings
{
    /// <summary>
    /// The license text a request brought back, or the error that stopped it.
    /// </summary>
    internal class SettingsBinding : OperationResult
    {
        private readonly string label;

        public string GetLabel()
        {
            return label;
        }

        public SettingsBinding(string label)
        {
            this.label = label;
        }

        public SettingsBinding(string label, string error)
            : base(error)
        {
            this.label = label;
        }
    }
}
