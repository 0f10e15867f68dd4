namespace ZalneLix.CB.Licensing
{
    /// <summary>
    /// The byte values are written to the license key file, so existing numbers must not change.
    /// </summary>
    public enum Features : byte
    {
        PerDomain = 1,
        PerHost = 2,
        // The names the License control uses for its two licence kinds.
        Base = 3,
        Ultimate = 4,
    }
}
