/*
 * Joins the "$$"-separated pieces of a quick definition with semicolons and drops empty pieces;
 * the headword is not used.
 */
using System;

namespace Velnetix.Ehc.Core.Text
{
    /// <summary>
    /// 全局变量
    /// </summary>
    public class GlobalString
    {
        public static string Semicolon = ";";
        public static string[] Dollar2 = new string[] { "$$" };
    }
    /// <summary>
    /// 无修剪
    /// </summary>
    public class NoTrimmer : ITextTrimmer
    {
        #region ITextTrim 成员

        public string Trim(string headword, string quickDefinition)
        {
            // For example, "a$$$$b$$" splits into a, empty, b, empty and comes back as "a;b".
            return string.Join(GlobalString.Semicolon, quickDefinition.Split(GlobalString.Dollar2, StringSplitOptions.RemoveEmptyEntries));
        }

        #endregion
    }
}
