using System;

namespace Velnetix.Ehc.Core
{
    /// <summary>
    /// One tab of the edit view: its id, the query it shows and its flags.
    /// </summary>
    public class VirtualTab
    {
        public Guid TabID { get; set; }
        public string CurrentQuery { get; set; }
        public bool BadRequest { get; set; }
        public bool CanCompare { get; set; }

        public virtual bool IsCompareTab
        {
            get { return false; }
        }
    }

    /// <summary>
    /// A tab that shows two tabs side by side.
    /// </summary>
    public class CompareVirtualTab : VirtualTab
    {
        public VirtualTab LeftTab { get; set; }
        public VirtualTab RightTab { get; set; }

        public override bool IsCompareTab
        {
            get { return true; }
        }
    }
}
