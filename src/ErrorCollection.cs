namespace Bralerio.AppServices.Exception
{
    #region ErrorCollection
    /// <summary>
    /// Collection of application errors. The DAL only constructs it, so it holds no members.
    /// </summary>
    public class ErrorCollection
    {
    }
    #endregion
}
