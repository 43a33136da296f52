using System;
using System.IO;
using System.Windows.Forms;

namespace Velnetix.Ehc.Core
{
    /// <summary>
    /// The user's settings, read from the plain file settings.ini in UserApplicationDataFolder:
    /// one "Key=Value" a line, keys named like the properties (case ignored), lines without "="
    /// ignored. The file is read again on each access, so a change shows on the next page; a key
    /// that is missing or cannot be read gives its default.
    /// </summary>
    public static class SettingHelper
    {
        public const string SETTINGS_FILE = "settings.ini";

        /// <summary>
        /// The Chinese OCR data file, looked for in UserApplicationDataFolder.
        /// </summary>
        public const string CHS_OCR_DATA_FILE = "chs_ocr.dat";

        public static bool EnableProxy
        {
            get { return GetBool("EnableProxy", false); }
        }

        public static bool TranslatorEnable
        {
            get { return GetBool("TranslatorEnable", false); }
        }

        public static bool AutoRun
        {
            get { return GetBool("AutoRun", true); }
        }

        public static bool OnstartToTray
        {
            get { return GetBool("OnstartToTray", false); }
        }

        public static bool ShowToday
        {
            get { return GetBool("ShowToday", true); }
        }

        public static bool CheckDefaultHP
        {
            get { return GetBool("CheckDefaultHP", false); }
        }

        public static bool CloseToTray
        {
            get { return GetBool("CloseToTray", true); }
        }

        public static bool EnableDoubleCtrl
        {
            get { return GetBool("EnableDoubleCtrl", true); }
        }

        public static bool ForceNewTab
        {
            get { return GetBool("ForceNewTab", false); }
        }

        public static bool EnableMouseGesture
        {
            get { return GetBool("EnableMouseGesture", true); }
        }

        public static bool EnableOCR
        {
            get { return GetBool("EnableOCR", false); }
        }

        public static bool EnableCaptureChinese
        {
            get { return GetBool("EnableCaptureChinese", false); }
        }

        public static bool EnableCaptureSystemUI
        {
            get { return GetBool("EnableCaptureSystemUI", true); }
        }

        public static bool ShowSelectIcon
        {
            get { return GetBool("ShowSelectIcon", true); }
        }

        public static bool AutoUpdate
        {
            get { return GetBool("AutoUpdate", true); }
        }

        /// <summary>
        /// Proxy address, a host name or an URL whose host is taken.
        /// </summary>
        public static string ProxyServer
        {
            get { return GetValue("ProxyServer") ?? string.Empty; }
        }

        /// <summary>
        /// The client's own folder under the user's application-data folder, made when missing.
        /// </summary>
        public static string UserApplicationDataFolder
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Velnetix", "Ehc");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        /// <summary>
        /// Hot news JSON (an array of objects with Title, Description, NewsImage...) used when no
        /// hot news were saved locally.
        /// </summary>
        public static string HotNewsSearch
        {
            get { return GetValue("HotNewsSearch") ?? string.Empty; }
        }

        public static int ProxyPort
        {
            get { return GetInt("ProxyPort", 8080); }
        }

        /// <summary>
        /// 0 detects the language, 1033 English, 2052 Chinese.
        /// </summary>
        public static int OCRLanguage
        {
            get { return GetInt("OCRLanguage", 0); }
        }

        /// <summary>
        /// Key held with the mouse to capture a word: 0 none, 1 Alt, 2 Ctrl, 4 Shift.
        /// </summary>
        public static int HoverCaptureModifierKey
        {
            get { return GetInt("HoverCaptureModifierKey", 0); }
        }

        public static Keys HideShowWindowHotKey
        {
            get { return GetKeys("HideShowWindowHotKey", Keys.Control | Keys.Alt | Keys.D); }
        }

        public static Keys HoverOnOffHotKey
        {
            get { return GetKeys("HoverOnOffHotKey", Keys.Control | Keys.Alt | Keys.C); }
        }

        public static Keys SelectOnOffHotkey
        {
            get { return GetKeys("SelectOnOffHotkey", Keys.Control | Keys.Alt | Keys.S); }
        }

        public static PopularNowTranslateModel PopularTranslateModel
        {
            get
            {
                PopularNowTranslateModel model;
                string value = GetValue("PopularTranslateModel");
                if (value != null && Enum.TryParse(value, true, out model) && Enum.IsDefined(typeof(PopularNowTranslateModel), model))
                    return model;
                return PopularNowTranslateModel.SP;
            }
        }

        /// <summary>
        /// Whether the Chinese OCR data file is in UserApplicationDataFolder.
        /// </summary>
        public static bool ChsOcrDataExist()
        {
            return File.Exists(Path.Combine(UserApplicationDataFolder, CHS_OCR_DATA_FILE));
        }

        /// <summary>
        /// The proxy's user name and password; null when no user name is set.
        /// </summary>
        public static ProxyAccount GetProxyAccount()
        {
            string userName = GetValue("ProxyUserName");
            if (string.IsNullOrEmpty(userName)) return null;
            ProxyAccount account = new ProxyAccount();
            account.UserName = userName;
            account.PassWord = GetValue("ProxyPassWord") ?? string.Empty;
            return account;
        }

        #region settings file

        /// <summary>
        /// The value of the key's last line in the settings file, trimmed; null when the file or
        /// the key is missing.
        /// </summary>
        private static string GetValue(string key)
        {
            string path = Path.Combine(UserApplicationDataFolder, SETTINGS_FILE);
            if (!File.Exists(path)) return null;
            string value = null;
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    value = line.Substring(eq + 1).Trim();
            }
            return value;
        }

        private static bool GetBool(string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(GetValue(key), out value) ? value : defaultValue;
        }

        private static int GetInt(string key, int defaultValue)
        {
            int value;
            return int.TryParse(GetValue(key), out value) ? value : defaultValue;
        }

        /// <summary>
        /// A hot key in the Keys enum's own text, e.g. "Control, Alt, D", or its number; "None"
        /// for no hot key.
        /// </summary>
        private static Keys GetKeys(string key, Keys defaultValue)
        {
            Keys value;
            string text = GetValue(key);
            return text != null && Enum.TryParse(text, true, out value) ? value : defaultValue;
        }

        #endregion
    }
}
