using System;
using System.IO;
using System.Windows.Forms;

namespace Velnetix.Ehc.Core
{
    public static class SettingHelper
    {
        public static bool EnableProxy
        {
            get { throw new NotImplementedException(); }
        }

        public static bool TranslatorEnable
        {
            get { throw new NotImplementedException(); }
        }

        public static bool AutoRun
        {
            get { throw new NotImplementedException(); }
        }

        public static bool OnstartToTray
        {
            get { throw new NotImplementedException(); }
        }

        public static bool ShowToday
        {
            get { throw new NotImplementedException(); }
        }

        public static bool CheckDefaultHP
        {
            get { throw new NotImplementedException(); }
        }

        public static bool CloseToTray
        {
            get { throw new NotImplementedException(); }
        }

        public static bool EnableDoubleCtrl
        {
            get { throw new NotImplementedException(); }
        }

        public static bool ForceNewTab
        {
            get { throw new NotImplementedException(); }
        }

        public static bool EnableMouseGesture
        {
            get { throw new NotImplementedException(); }
        }

        public static bool EnableOCR
        {
            get { throw new NotImplementedException(); }
        }

        public static bool EnableCaptureChinese
        {
            get { throw new NotImplementedException(); }
        }

        public static bool EnableCaptureSystemUI
        {
            get { throw new NotImplementedException(); }
        }

        public static bool ShowSelectIcon
        {
            get { throw new NotImplementedException(); }
        }

        public static bool AutoUpdate
        {
            get { throw new NotImplementedException(); }
        }

        public static string ProxyServer
        {
            get { throw new NotImplementedException(); }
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

        public static string HotNewsSearch
        {
            get { throw new NotImplementedException(); }
        }

        public static int ProxyPort
        {
            get { throw new NotImplementedException(); }
        }

        public static int OCRLanguage
        {
            get { throw new NotImplementedException(); }
        }

        public static int HoverCaptureModifierKey
        {
            get { throw new NotImplementedException(); }
        }

        public static Keys HideShowWindowHotKey
        {
            get { throw new NotImplementedException(); }
        }

        public static Keys HoverOnOffHotKey
        {
            get { throw new NotImplementedException(); }
        }

        public static Keys SelectOnOffHotkey
        {
            get { throw new NotImplementedException(); }
        }

        public static PopularNowTranslateModel PopularTranslateModel
        {
            get { throw new NotImplementedException(); }
        }

        public static bool ChsOcrDataExist()
        {
            throw new NotImplementedException();
        }

        public static ProxyAccount GetProxyAccount()
        {
            throw new NotImplementedException();
        }
    }
}
