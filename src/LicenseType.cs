namespace Bralerio.Shared.VMGold
{
    /// <summary>
    /// Kind of installation a scheme is saved for; sent to the database as a tiny integer.
    /// </summary>
    public enum LicenseType : byte
    {
        Demo = 0,
        Licensed = 1
    }
}
