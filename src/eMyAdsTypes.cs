namespace UnityEngine.UI
{
    /// <summary>
    /// The ad types that the Java side knows by number. No script names a member: callers pass
    /// the number cast to this type, as OnAdsCompleted does.
    /// </summary>
    public enum eMyAdsTypes
    {
    }
}
