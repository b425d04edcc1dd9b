namespace Bralerio.Shared.VMGold.MI
{
    /// <summary>
    /// Says whether an XIRR is worked out for a group or for one member.
    /// </summary>
    public enum XIRRType
    {
        GroupXIRR,
        MemberXIRR
    }
}
