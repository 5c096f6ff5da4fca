namespace SureCheck.Models
{
    /// <summary>
    /// Who started a session: "customer" = 0, "ce" = 1.
    /// </summary>
    public enum SureCheck_LaunchPoint
    {
        Customer = 0,
        CE = 1
    }
}
