using System.Configuration;

namespace Bralerio.Shared.VMGold
{
    #region DBSettings
    /// <summary>
    /// Database names and keys the DAL builds its object names from. They are read from the
    /// application config's appSettings.
    /// </summary>
    public static class DBSettings
    {
        #region Properties
        /// <summary>
        /// Name of the system database (appSettings key SysDBName).
        /// </summary>
        public static string SysDBName
        {
            get { return ConfigurationManager.AppSettings["SysDBName"]; }
        }

        /// <summary>
        /// Owner of the database objects (appSettings key DBObjectOwner).
        /// </summary>
        public static string DBObjectOwner
        {
            get { return ConfigurationManager.AppSettings["DBObjectOwner"]; }
        }

        /// <summary>
        /// Name of the connection string entry to use (appSettings key DBSourceKey).
        /// </summary>
        public static string DBSourceKey
        {
            get { return ConfigurationManager.AppSettings["DBSourceKey"]; }
        }
        #endregion

        #region AppDBName
        /// <summary>
        /// Returns the name of the application database, which is the database in use.
        /// </summary>
        /// <param name="dbInUse">The database the connection is on.</param>
        /// <returns>The application database's name.</returns>
        public static string AppDBName(string dbInUse)
        {
            return dbInUse;
        }
        #endregion
    }
    #endregion
}
