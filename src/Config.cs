/*
 * Keeps string settings in a per-user config file and loads resources built into the assembly.
 * GetConfigSettings and SetConfigSettings each open the same mapped file and decrypt its
 * appSettings section. They then read or replace one key, re-encrypt the section with the Windows
 * DPAPI provider, and save, so the file is written back encrypted on reads as well as writes. The
 * static helpers return embedded text by name suffix, or map fixed file names to icon and bitmap
 * resources.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Reflection;
using System.Net.Mail;
using SELVARIA.AuthorPoint.Lite;

namespace SELVARIA.AuthorPoint.Lite
{
    public class Config
    {
        private bool showHideUpgrade = true;
        /// <summary>
        /// The file sits under the user's roaming application data folder, so every instance of
        /// this class reads and writes the same file for that user.
        /// </summary>
        private string userConfigFilePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\authorPOINT\apcommon.config";

        /// <summary>
        /// Returns the stored value, or the empty string if anything fails. For example, a missing
        /// key makes the settings indexer return null, so reading Value throws and the catch
        /// returns "".
        /// </summary>
        public string GetConfigSettings(string keyName)
        {
            string keyValue = "";
            try
            {
                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
                fileMap.ExeConfigFilename = userConfigFilePath;
                System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
                AppSettingsSection appSettings = (AppSettingsSection)config.GetSection("appSettings");

                if (appSettings != null)
                {
                    // The section must be decrypted before its values can be read; it is encrypted
                    // again below before saving.
                    appSettings.SectionInformation.UnprotectSection();
                    keyValue = config.AppSettings.Settings[keyName].Value;
                }

                // Re-protecting and saving here means even a plain read rewrites the file. A file
                // that started out unencrypted is therefore encrypted after its first read.
                if (!appSettings.SectionInformation.IsProtected)
                    appSettings.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");

                config.Save(ConfigurationSaveMode.Full);
                return keyValue;
            }
            catch (Exception e)
            {
                return keyValue;
            }

        }

        /// <summary>
        /// Writes or replaces one key. Unlike the getter, failures are not swallowed.
        /// </summary>
        public void SetConfigSettings(string keyName, string keyValue)
        {
            try
            {
                ExeConfigurationFileMap fileMap = new ExeConfigurationFileMap();
                fileMap.ExeConfigFilename = userConfigFilePath;
                System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
                AppSettingsSection appSettings = (AppSettingsSection)config.GetSection("appSettings");

                if (appSettings != null)
                {
                    appSettings.SectionInformation.UnprotectSection();
                    // Removing first means the key ends up holding only the new value, whether or
                    // not it existed before.
                    config.AppSettings.Settings.Remove(keyName);
                    config.AppSettings.Settings.Add(keyName, keyValue);
                    // This first save writes the updated value while the section is still
                    // decrypted. The second save below stores it again in encrypted form.
                    config.Save(ConfigurationSaveMode.Full);
                    ConfigurationManager.RefreshSection("appSettings");

                    if (!appSettings.SectionInformation.IsProtected)
                        appSettings.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");

                    config.Save(ConfigurationSaveMode.Full);
                }


            }
            catch (Exception e)
            {
                // Failures are written to the console and passed on to the caller, since the value
                // may not have been stored.
                Console.Write(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Returns the text of the first manifest resource whose full name ends with resourceName,
        /// or null if none matches. The match is by suffix because embedded names carry a namespace
        /// prefix. As a result, a short name such as "a.txt" also matches "data.txt".
        /// </summary>
        public static string GetResource(string resourceName)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            foreach (string name in assembly.GetManifestResourceNames())
            {
                if (name.EndsWith(resourceName))
                {
                    // The reader is closed only on the normal path; an exception while reading
                    // leaves it for the garbage collector.
                    TextReader textReader = new StreamReader(assembly.GetManifestResourceStream(name));
                    string resource = textReader.ReadToEnd();
                    textReader.Close();
                    return resource;
                }
            }
            return null;
        }

        /// <summary>
        /// Only "app.ico" is recognised; any other name, including null, yields null.
        /// </summary>
        public static Icon GetAddinIcon(string iconName)
        {
            if (iconName == "app.ico")
                return imageResources.app;
            else return null;
        }

        /// <summary>
        /// Maps an exact, case-sensitive file name to a property of imageResources, and returns
        /// null for unknown names. For example, "Openaplite.bmp" matches but "openaplite.bmp" does
        /// not. Adding an image needs both a new resource and a new branch here.
        /// </summary>
        public static Bitmap GetAddinImage(string imageName)
        {
            if (imageName == "ap_01.png")
                return imageResources.ap_01;
            else if (imageName == "update.gif")
                return imageResources.update;
            else if (imageName == "customer_xp.png")
                return imageResources.customer_xp;
            else if (imageName == "how_does_xp.png")
                return imageResources.how_does_xp;
            else if (imageName == "info.png")
                return imageResources.info;
            else if (imageName == "install_ap.png")
                return imageResources.install_ap;
            else if (imageName == "install_ap_xp.png")
                return imageResources.install_ap_xp;
            else if (imageName == "online_help_xp.png")
                return imageResources.online_help_xp;
            else if (imageName == "options.png")
                return imageResources.options;
            else if (imageName == "options_xp.png")
                return imageResources.options_xp;
            else if (imageName == "send_xp.png")
                return imageResources.send_xp;
            else if (imageName == "settings_xp.png")
                return imageResources.settings_xp;
            else if (imageName == "share.png")
                return imageResources.share;
            else if (imageName == "why.png")
                return imageResources.why;
            else if (imageName == "why_xp.png")
                return imageResources.why_xp;
            else if (imageName == "share_xp.png")
                return imageResources.share_xp;
            else if (imageName == "help_mask.bmp")
                return imageResources.help_mask;
            else if (imageName == "installer_mask.bmp")
                return imageResources.installer_mask;
            else if (imageName == "settings_mask.bmp")
                return imageResources.settings_mask;
            else if (imageName == "send_mask.bmp")
                return imageResources.send_mask;
            else if (imageName == "upload_mask.bmp")
                return imageResources.upload_mask;
            else if (imageName == "send_xp_new.gif")
                return imageResources.send_xp_new;
            else if (imageName == "install_ap_xp_new.gif")
                return imageResources.install_ap_xp_new;
            else if (imageName == "settings_new.gif")
                return imageResources.settings_new;
            else if (imageName == "help_new.gif")
                return imageResources.help_new;
            else if (imageName == "up.gif")
                return imageResources.up;
            else if (imageName == "import.gif")
                return imageResources.import;
            else if (imageName == "Openaplite.bmp")
                return imageResources.openaplite;
            else if (imageName == "Openaplite_mask.bmp")
                return imageResources.Openaplite_mask;
            else return null;
        }

    }
}
