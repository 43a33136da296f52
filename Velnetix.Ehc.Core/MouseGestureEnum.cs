namespace Velnetix.Ehc.Core
{
    /// <summary>
    /// 鼠标手势
    /// </summary>
    public enum MouseGestureEnum
    {
        /// <summary>
        /// None is the default value, zero.
        /// </summary>
        None,
        Shake,      //抖动
        VerticalShake,
    }
}
