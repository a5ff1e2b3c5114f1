/*
 * Keeps string settings in a dictionary backed by an XML file. The file is loaded once in the
 * constructor, and the whole file is rewritten after each change. Loading first passes the path to
 * the security check to remove links. It then deletes a file not owned by a trusted principal,
 * deserializes an existing file, or seeds a missing file with the defaults. UpdateSetting and
 * DeleteSetting change the in-memory dictionary and then call SaveSettingsToFile, which serializes
 * the _savedSettings field, so that field must hold the live dictionary before any save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Xml;
using System.Xml.Serialization;

namespace BravaRex.Common
{
    public class FileBasedSettingsStorage : ISavedSettings
    {
        private string _filename;
        private readonly ISecurityCheck _securityCheck;

        public FileBasedSettingsStorage( string filename ) : this( filename, new Dictionary<string, string>(), new SecurityCheck() )
        {
        }

        public FileBasedSettingsStorage( string filename, Dictionary<string, string> defaultValues ) : this( filename, defaultValues, new SecurityCheck() )
        {
        }

        private Dictionary<string, string> _savedSettings = new Dictionary<string, string>();

        /// <summary>
        /// LoadSettings may itself assign _savedSettings and save when the file is missing, so
        /// _securityCheck and _filename are set before it runs; its return value then becomes the
        /// store.
        /// </summary>
        internal FileBasedSettingsStorage( string filename, Dictionary<string, string> defaultValues, ISecurityCheck securityCheck )
        {
            _securityCheck = securityCheck;
            _filename = filename;
            _savedSettings = LoadSettings( filename, defaultValues );
        }

        public IEnumerable<string> Keys
        {
            get
            {
                return _savedSettings.Keys;
            }
        }

        public void DeleteSetting( string key )
        {
            // A key that is not present leaves the file unwritten.
            if( _savedSettings.ContainsKey( key ) == true )
            {
                _savedSettings.Remove( key );
                SaveSettingsToFile();
            }
        }

        /// <summary>
        /// On a miss the out value is an empty string rather than null, and false is returned.
        /// </summary>
        public bool GetSetting( string key, out string value )
        {
            if( _savedSettings.TryGetValue( key, out value ) == true )
            {
                return true;
            }

            value = "";
            return false;
        }

        public void UpdateSetting( string key, string value )
        {
            _savedSettings[ key ] = value;
            SaveSettingsToFile();
        }

        /// <summary>
        /// The result is defaultValues itself, not a copy, unless a non-empty file deserializes; a
        /// loaded file replaces the defaults entirely, so defaults {A:1} with a file holding {B:2}
        /// give {B:2}.
        /// </summary>
        private Dictionary<string, string> LoadSettings( string filename, Dictionary<string, string> defaultValues )
        {
            Dictionary<string, string> savedSettings = defaultValues;
            _securityCheck.RemoveFileIfSymOrHardLink( filename );
            // An untrusted file is deleted and the defaults are returned without being written
            // back.
            if( File.Exists( filename ) && !_securityCheck.IsOwnedByTrustedPrincipal( filename ) )
            {
                Log.LogError( "Settings file " + filename + " is not owned by a trusted principal; treating as untrusted." );
                try
                {
                    File.Delete( filename );
                }
                catch
                {
                    Log.LogError( "Could not clear untrusted settings file. Manually delete xtu.application.settings" );
                }
            }
            else
            {
                if( File.Exists( filename ) )
                {
                    bool isSettingsFileCorrupted = false;
                    using( Stream inputStream = File.Open( filename, FileMode.OpenOrCreate, FileAccess.Read ) )
                    {
                        File.SetAccessControl( filename, new FileSecurity( filename, AccessControlSections.Audit ) );
                        // A zero-length file keeps the defaults and is neither deleted nor
                        // rewritten.
                        if( inputStream != null && inputStream.Length > 0 )
                        {
                            try
                            {
                                // A document carrying a DTD makes deserialization throw, which
                                // lands in the catch below and marks the file as corrupted.
                                XmlReaderSettings readerSettings = new XmlReaderSettings()
                                {
                                    DtdProcessing = DtdProcessing.Prohibit,
                                    XmlResolver = null
                                };

                                using( XmlReader reader = XmlReader.Create( inputStream, readerSettings ) )
                                {
                                    XmlSerializer xmlSerializer = new XmlSerializer( typeof( XmlSerializableDictionary<string, string> ) );
                                    XmlSerializableDictionary<string, string> deserializedDictionary = ( XmlSerializableDictionary<string, string> )xmlSerializer.Deserialize( reader );
                                    savedSettings = new Dictionary<string, string>( deserializedDictionary );
                                }
                            }
                            catch( Exception ex )
                            {
                                Log.LogError( ex, "Failed to deserialize settings in file " + filename );
                                // savedSettings still holds defaultValues here, because the
                                // assignment above runs only after a successful Deserialize.
                                isSettingsFileCorrupted = true;
                            }
                        }
                    }

                    if( isSettingsFileCorrupted == true )
                    {
                        try
                        {
                            File.Delete( filename );
                        }
                        catch
                        {
                            Log.LogError( "Could not clear damaged settings file. Manually delete xtu.application.settings" );
                        }
                    }
                }
                else
                {
                    if( defaultValues.Count() > 0 )
                    {
                        // The field is set before saving because SaveSettingsToFile serializes
                        // _savedSettings, not the local variable.
                        _savedSettings = defaultValues;
                        SaveSettingsToFile();
                    }
                }
            }

            return savedSettings;
        }

        private void SaveSettingsToFile()
        {
            // Deleting first matters: opening with OpenOrCreate and Write does not truncate, so a
            // shorter document would leave trailing bytes of the old one.
            if( File.Exists( _filename ) )
            {
                File.Delete( _filename );
            }

            using( Stream stream = File.Open( _filename, FileMode.OpenOrCreate, FileAccess.Write ) )
            {
                File.SetAccessControl( _filename, new FileSecurity( _filename, AccessControlSections.Audit ) );
                if( stream != null )
                {
                    XmlSerializer xmlSerializer = new XmlSerializer( typeof( XmlSerializableDictionary<string, string> ) );
                    xmlSerializer.Serialize( stream, new XmlSerializableDictionary<string, string>( _savedSettings ) );
                }
            }
        }
    }
}
