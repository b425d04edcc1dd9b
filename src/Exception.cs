namespace Bralerio.AppServices.Exception
{
    #region Exception
    /// <summary>
    /// Application exception that the DAL classes throw, wrapping the database or system
    /// exception that caused it.
    /// </summary>
    public class Exception : System.Exception
    {
        #region Constructor
        /// <summary>
        /// Creates the exception with its message and the exception that caused it.
        /// </summary>
        /// <param name="message">Text naming the failed method and the cause.</param>
        /// <param name="innerException">The exception that caused this one.</param>
        public Exception(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion
    }
    #endregion
}
