namespace Bralerio.AppServices.DataAccess.IDAL.VMGold.MI
{
    /// <summary>
    /// Data access contract that CommissionCalculator implements. Callers use the class itself, so the
    /// contract declares no members.
    /// </summary>
    public interface ICommissionCalculatorDAL
    {
    }
}
