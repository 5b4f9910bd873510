/*
 * Stores and loads app text files in the user's Documents folder, each named by its lower-cased
 * FileType name plus the .rbt extension. Failures are passed to LowLevelExceptionHandler instead
 * of being thrown.
 */
using System;
using System.IO;

namespace SeldeNex.App.Framework.IO
{
    public static class FileHandler
    {
        /// <summary>
        /// The app's files; names that mean the config file share its value, so all of them
        /// read and write the one file the splash loads.
        /// </summary>
        public enum FileType
        {
            Config,
            /// <summary>
            /// These aliases share Config's value, so type.ToString() gives the same text whichever
            /// alias is passed, and all of them build one path.
            /// </summary>
            CONFIG = Config,
            ConfigData = Config,
            DeviceConfig = Config,
            LAST_KNOWN = Config
        }

        public static void WriteToFile(FileType type, string data)
        {

            try
            {
                // Replaces the whole file or creates it; a name such as Config becomes config.rbt.
                File.WriteAllText($"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}/{type.ToString().ToLower()}.rbt", data);



            }catch(Exception ex)
            {
                // The error is logged and swallowed, so the caller cannot tell that nothing was
                // saved.
                LowLevelExceptionHandler.HandleException(ex, "WriteToFile", nameof(FileHandler), "App");
            }
        }
       
        public static string ReadFromFile(FileType type)
        {

            try
            {
                string path = $"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}/{type.ToString().ToLower()}.rbt";

                if (File.Exists(path))
                {
                    string result = File.ReadAllText(path);
                    return result;
                }
                else
                {
                    // A missing file, a failed read and an empty file all return an empty string.
                    return string.Empty;
                }

                
            }catch(Exception ex)
            {

                LowLevelExceptionHandler.HandleException(ex, "ReadFromFile", nameof(FileHandler), "App");
                return string.Empty;
            }

          
        }
    }
}
