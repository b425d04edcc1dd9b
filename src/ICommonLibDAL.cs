namespace Bralerio.AppServices.DataAccess.IDAL.VMGold
{
    /// <summary>
    /// Data access contract that CommonLib implements. Callers use the class itself, so the
    /// contract declares no members.
    /// </summary>
    public interface ICommonLibDAL
    {
    }
}
