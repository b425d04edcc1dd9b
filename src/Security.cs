using System;

namespace Bralerio.Shared
{
    #region Security
    /// <summary>
    /// Decoding of the product's registration text.
    /// </summary>
    public class Security
    {
        #region Decrypt256
        /// <summary>
        /// Always refuses. The registration text is hidden from a reader on purpose, so no text
        /// is decoded here.
        /// </summary>
        /// <param name="key">Decryption key.</param>
        /// <param name="text">Encoded registration text.</param>
        /// <returns>Never returns.</returns>
        /// <exception cref="NotSupportedException">Always.</exception>
        public string Decrypt256(string key, string text)
        {
            throw new NotSupportedException("Decoding the registration text is not supported.");
        }
        #endregion
    }
    #endregion
}
