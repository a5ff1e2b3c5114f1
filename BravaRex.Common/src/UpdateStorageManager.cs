/*
 * Keeps the update manifest as one XML file in the data directory and caches both its text and its
 * parsed manifests behind one lock. DownloadLatestUpdateFile fetches a fresh copy. It replaces the
 * file and the caches only when the downloaded date is newer than the local one, and otherwise
 * just touches the file's write time. DaysSinceLastUpdateCheck reads that write time, so both a
 * replacement and a touch count as a check. Each local read first passes FileCheck, which deletes
 * the file if it is a symbolic or hard link.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using System.Net;
using System.Security.AccessControl;
using System.Security.Cryptography;

namespace BravaRex.Common
{
    public sealed class UpdateStorageManager : IUpdateStorageManager
    {
        /// <summary>
        /// Chunk size in bytes for copying the download stream.
        /// </summary>
        const uint BufferSize = 10 * 1024;

        private static IUpdateStorageManager instance;
        /// <summary>
        /// Guards both caches and the download; a download holds it throughout, so readers of
        /// UpdateManifest or UpdateManifests block until it ends.
        /// </summary>
        private static object _manifestLock = new object();
        private static object instanceLock = new object();
        private string _currentManifestFile;
        private IEnumerable<UpdateManifest> _manifests;

        public static IUpdateStorageManager Instance
        {
            get
            {
                // Locked so concurrent first calls create a single instance.
                lock (UpdateStorageManager.instanceLock)
                {
                    if (UpdateStorageManager.instance == null)
                    {
                        UpdateStorageManager.instance = new UpdateStorageManager();
                    }
                    return UpdateStorageManager.instance;
                }
            }
        }

        public string UpdateManifest
        {
            get
            {
                // Re-entered from UpdateManifests while that property already holds this lock;
                // Monitor locks are reentrant, so this does not deadlock.
                lock (_manifestLock)
                {
                    // Null means not loaded yet; a missing file caches an empty string, so the
                    // disk is not read again until a newer download replaces it.
                    if (this._currentManifestFile == null)
                    {
                        this._currentManifestFile = this.LoadOnDiskManifest();
                    }
                    return this._currentManifestFile;
                }
            }
        }

        private string LoadOnDiskManifest()
        {
            string localFilePath = GetLocalManifestPath();
            if (FileCheck(localFilePath))
            {
                using (StreamReader reader = FileSystemCommon.GetStreamReaderWithTimeout(localFilePath, 5000))
                {
                    return reader.ReadToEnd();
                }
            }
            else
            {
                return String.Empty;
            }
        }

        public int DaysSinceLastUpdateCheck()
        {
            // Returned when there is no local file, so a missing file reads as a very old check.
            int daysSinceCheck = 9999;

            string localFilePath = GetLocalManifestPath();

            if (FileCheck(localFilePath))
            {
                DateTime lastChecked = File.GetLastWriteTime(localFilePath);

                // Convert.ToInt32 rounds half to even: 2.5 days gives 2 and 3.5 gives 4. Abs turns
                // a write time in the future into a positive count.
                daysSinceCheck = Math.Abs(Convert.ToInt32((DateTime.Now - lastChecked).TotalDays));
            }

            return daysSinceCheck;
        }

        public IEnumerable<UpdateManifest> UpdateManifests
        {
            get
            {
                lock (_manifestLock)
                {
                    if (this._manifests == null)
                    {
                        // Parsed once from the cached text and reused until a newer download sets
                        // this back to null.
                        this._manifests = UpdateManifestParser.ParseManifests(this.UpdateManifest).Manifests;
                    }
                    return this._manifests;
                }
            }
        }

        public bool GetUpdateManifest(uint platformId, out UpdateManifest updateManifest)
        {
            updateManifest = null;

            if (this.UpdateManifests == null)
                return false;

            // The first manifest listing the platform id wins; later matches are not checked.
            foreach (UpdateManifest manifest in this.UpdateManifests)
            {
                if (manifest.SupportedPlatformIds.Contains(platformId))
                {
                    updateManifest = manifest;

                    return true;
                }
            }

            return false;
        }

        public bool DownloadLatestUpdateFile()
        {
            lock (_manifestLock)
            {
                // Only feeds the cache query parameter, so successive requests usually differ in
                // URL.
                UInt32 sequenceId = (UInt32)SecureRandomNumberGenerator(0, 55555);

                string downloadUrl = string.Format(CultureInfo.InvariantCulture, "https://downloadmirror.example/832121/Update.xml?cache={0}", sequenceId);

                string overrideUrl = GetOverrideUrl();

                if (!String.IsNullOrEmpty(overrideUrl))
                {
                    Log.LogInformation("Overriding default url with override url of: " + overrideUrl);
                    // The override replaces the whole address, cache parameter included.
                    downloadUrl = overrideUrl;
                }

                try
                {
                    // Download manifest into memory.
                    using (var downloadStream = new MemoryStream())
                    {
                        if (!this.DownloadManifest(downloadUrl, downloadStream))
                        {
                            Log.LogInformation("Could not download update file from Intel download center");
                            return false;
                        }

                        // Get the string value.
                        string xmlBufferString = string.Empty;

                        // Writing left the position at the end; without the seek, ReadToEnd would
                        // return an empty string.
                        downloadStream.Seek(0L, SeekOrigin.Begin);

                        using (StreamReader reader = new StreamReader(downloadStream))
                        {
                            xmlBufferString = reader.ReadToEnd();
                        }

                        // Parse that download package's manifest.
                        var downloadedManifests = UpdateManifestParser.ParseManifests(xmlBufferString);

                        Log.LogInformation("Downloaded update.xml file with timestamp: " + downloadedManifests.Date.ToString());

                        // Default DateTime when the local file is missing or unreadable, so any
                        // downloaded date counts as newer.
                        DateTime currentTimestamp = GetLocalUpdateTimestamp();

                        // Store the downloaded manifest only if its date is newer than the local manifest's date,
                        // this way we won't store older packages on top of newer.
                        if (downloadedManifests.Date > currentTimestamp)
                        {
                            string localFilePath = GetLocalManifestPath();

                            using (StreamWriter writer = FileSystemCommon.GetStreamWriterWithTimeout(localFilePath, false, 2000))
                            {
                                // Adjust desired permissions for file
                                File.SetAccessControl(localFilePath, new FileSecurity(localFilePath, AccessControlSections.Audit));
                                writer.Write(xmlBufferString);
                            }

                            // The caches take the new text directly, and the parsed list is
                            // rebuilt from it on next access.
                            this._currentManifestFile = xmlBufferString;
                            this._manifests = null;
                        }
                        else
                        {
                            string localFilePath = GetLocalManifestPath();

                            if (FileCheck(localFilePath))
                            {
                                // Not newer: the file is kept, but its write time moves to now, so
                                // DaysSinceLastUpdateCheck restarts from zero.
                                File.SetLastWriteTime(localFilePath, DateTime.Now);
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    Log.LogInformation("Error downloading latest manifest file: " + exc.ToString());
                    // Any download, parse or write failure returns false; the cache fields are
                    // only assigned after a successful write.
                    return false;
                }
            }

            return true;
        }

        private static string GetLocalManifestPath()
        {
            return System.IO.Path.Combine(FileSystemCommon.XtuDataDirectory, "Update.xml");
        }

        private bool FileCheck(string fullFilePath)
        {
            try
            {
                SecurityCheck securityCheck = new SecurityCheck();
                securityCheck.RemoveFileIfSymOrHardLink(fullFilePath);   // removes file if it is a symbolic link or a hardlink

                // Also false when the link check removed the file, so a linked file is treated as
                // absent.
                if (File.Exists(fullFilePath))
                    return true;
            }
            catch (Exception exc)
            {
                // Errors are logged and reported as no file.
                Log.LogError("Local Update.xml file check error: " + exc.ToString());
            }

            return false;
        }

        private int SecureRandomNumberGenerator(int lower, int upper)
        {
            // Both bounds inclusive
            byte[] randomNumber = new byte[4];

            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(randomNumber);
            }

            // Example: a raw value of 100000 with bounds 0 and 55555 gives 100000 % 55556 = 44444.
            long absRand = Math.Abs(BitConverter.ToInt32(randomNumber, 0));

            return Convert.ToInt32((absRand % (upper - lower + 1)) + lower);
        }

        private string GetOverrideUrl()
        {
            try
            {
                // Read from the machine hive, which only administrators can write, and only an
                // https address is taken, so the override cannot point at a plain-http server.
                using (RegistryKey hklm = Registry.LocalMachine.OpenSubKey("Software\\Intel\\XTU"))
                {
                    // No key means no override, so the default address is kept.
                    if (hklm == null)
                        return string.Empty;

                    object downloadUrl = hklm.GetValue("SoftwareUpdateUrl");

                    if (downloadUrl == null || !Uri.TryCreate(downloadUrl as string, UriKind.Absolute, out Uri uri) || uri.Scheme != Uri.UriSchemeHttps)
                        return string.Empty;

                    return (string)downloadUrl;
                }
            }
            catch (Exception exc)
            {
                Log.LogError("Exception occurred reading registry key: " + exc.ToString());
            }

            return string.Empty;
        }

        private DateTime GetLocalUpdateTimestamp()
        {
            DateTime timestamp = default(DateTime);

            try
            {
                string localFilePath = GetLocalManifestPath();

                if (FileCheck(localFilePath))
                {
                    Log.LogInformation("UpdateStorageManager: local update.xml file located.");

                    // Read the actual local file.
                    using (StreamReader reader = FileSystemCommon.GetStreamReaderWithTimeout(localFilePath, 2000))
                    {
                        // Only the manifest date is kept from this parse.
                        timestamp = UpdateManifestParser.ParseManifests(reader.ReadToEnd()).Date;
                    }
                }
            }
            catch (Exception)
            {
                Log.LogWarning("Could not parse local update manifest.");
            }

            return timestamp;
        }

        private bool DownloadManifest(string downloadUri, MemoryStream outputStream)
        {
            int bytes = 0;

            try
            {
                WebRequest webRequest = WebRequest.Create(downloadUri);
                // Five second timeout, in milliseconds, for the request.
                webRequest.Timeout = 5000;
                   
                using (WebResponse webResponse = webRequest.GetResponse())
                {
                    using (Stream webStream = webResponse.GetResponseStream())
                    {
                        byte[] xmlBuffer = new byte[UpdateStorageManager.BufferSize];

                        // Copies until Read returns 0 at the end of the response.
                        while ((bytes = webStream.Read(xmlBuffer, 0, xmlBuffer.Length)) > 0)
                        {
                            outputStream.Write(xmlBuffer, 0, bytes);
                        }

                        return true;
                    }
                }
            }
            catch (Exception exception)
            {
                // Failure is traced and reported as false; bytes already copied stay in the
                // stream, which the caller then discards.
                Trace.TraceError("Exception caught during manifest download - " + exception.Message);
            }

            return false;
        }
    }
}
