namespace Velnetix.Ehc.Core
{
    /// <summary>
    /// User name and password for the proxy that the settings name.
    /// </summary>
    public class ProxyAccount
    {
        public string UserName { get; set; }
        public string PassWord { get; set; }
    }
}
