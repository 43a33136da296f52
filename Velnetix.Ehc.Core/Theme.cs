/*
 * Lists the skin names found under Skin\ext in the application startup folder, one per valid
 * subfolder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Velnetix.Ehc.Core
{
    public class Theme
    {
        public static string[] GetAllSkinsNames()
        {
            List<string> skins = new List<string>();
            string skinsDir = Path.Combine(Application.StartupPath, "Skin", "ext");
            try
            {
                if (Directory.Exists(skinsDir))
                {
                    string skinName;
                    foreach (string dir in Directory.GetDirectories(skinsDir))
                    {
                        skinName = string.Empty;
                        if (IsValidSkin(dir, ref skinName))
                            skins.Add(skinName);
                    }
                }
            }
            catch (Exception) { }
            // Any exception while scanning is swallowed, so the result holds whatever was found
            // before it, sorted with the default string comparer.
            skins.Sort();
            return skins.ToArray();
        }

        private static bool IsValidSkin(string skinDir, ref string skinName)
        {
            // The folder name is the skin name, and a folder counts as a skin only if it holds
            // both name.tdf and name.jpg.
            skinName = Path.GetFileName(skinDir);
            string tdfPath = Path.Combine(skinDir, skinName + ".tdf");
            string jpgPath = Path.Combine(skinDir, skinName + ".jpg");
            if (!File.Exists(tdfPath) || !File.Exists(jpgPath)) return false;

            return true;
        }
    }
}
