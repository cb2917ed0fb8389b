// Stand-in for the Game Data Editor package's lookup: a data record by its key.
using System.Collections.Generic;

namespace GameDataEditor
{
    public static class DictionaryExtensions
    {
        public static bool TryGetCustom<T>(this Dictionary<string, object> dict, string key, out T value) where T : class
        {
            value = key != null && dict.TryGetValue(key, out object record) ? record as T : null;
            return value != null;
        }
    }
}
