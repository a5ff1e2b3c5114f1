using System.Collections.Generic;

namespace BravaRex.Common
{
    /// <summary>
    /// The update manifest kept on disk and its download, as UpdateStorageManager offers them.
    /// </summary>
    public interface IUpdateStorageManager
    {
        string UpdateManifest { get; }

        IEnumerable<UpdateManifest> UpdateManifests { get; }

        int DaysSinceLastUpdateCheck();

        bool GetUpdateManifest(uint platformId, out UpdateManifest updateManifest);

        bool DownloadLatestUpdateFile();
    }
}
