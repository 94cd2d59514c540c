using System.Collections.Generic;
using Sessions;

namespace Results
{
    internal abstract class OperationResult
    {
        /// <summary>
        /// This is one shared success instance, created once by the static constructor.
        /// </summary>
        public static object SuccessValue;

        public bool HasError { get; private set; }

        public string Error { get; private set; }

        /// <summary>
        /// The error entry is added only on failure, so a success yields one entry.
        /// </summary>
        public virtual Dictionary<string, object> ToDictionary()
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add(StringTable.StringTable.Get(534), HasError);
            if (HasError)
            {
                values.Add(StringTable.StringTable.Get(554), Error);
            }
            return values;
        }

        protected OperationResult()
        {
            HasError = false;
            Error = null;
        }

        /// <summary>
        /// Any error string, even null, marks the result as failed.
        /// </summary>
        protected OperationResult(string error)
        {
            HasError = true;
            Error = error;
        }

        static OperationResult()
        {
            SuccessValue = new SessionState();
        }
    }
}
