using RMAN5KkV9LSQfJccA6;

namespace Sessions
{
    internal class SessionState : OperationResult
    {
        public SessionState()
        {
        }

        public SessionState(string error)
            : base(error)
        {
        }
    }
}
