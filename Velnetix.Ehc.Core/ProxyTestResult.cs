/*
 * Three test outcomes. Success is 0, so a default value reads as Success.
 */
namespace Velnetix.Ehc.Core
{
    public enum ProxyTestResult
    {
        Success,
        Failed,
        Busy
    }
}
