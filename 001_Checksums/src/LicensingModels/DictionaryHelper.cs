using System.Collections.Generic;

namespace LicensingModels
{
    internal static class DictionaryHelper
    {
        public static TValue GetValueOrDefault<TKey, TValue>(IDictionary<TKey, TValue> dictionary, object key, object fallback)
        {
            TValue value;
            if (!dictionary.TryGetValue((TKey) key, out value))
                return (TValue) fallback;
            return value;
        }
    }
}
