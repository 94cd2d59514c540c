using Results;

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
