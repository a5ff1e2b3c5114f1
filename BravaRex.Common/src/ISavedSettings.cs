using System.Collections.Generic;

namespace BravaRex.Common
{
    /// <summary>
    /// Interface to the XML file where the current least recently set SVID voltage points are stored.
    /// </summary>
    public interface ISavedSettings
    {
        IEnumerable<string> Keys
        {
            get;
        }

        /// <summary>
        /// Use value only when this returns true. An out parameter is always assigned, so on false
        /// it still holds whatever was set.
        /// </summary>
        bool GetSetting(string key, out string value);

        void UpdateSetting(string key, string value);

        void DeleteSetting(string key);
    }
}
