using System;
using System.Globalization;

namespace Bralerio.Shared
{
    #region DateLibrary
    /// <summary>
    /// Date conversions and age calculation shared by the DAL classes.
    /// </summary>
    public static class DateLibrary
    {
        #region ConvertDateToInternational
        /// <summary>
        /// Writes the date as yyyyMMdd, which SQL Server reads the same under every language and
        /// date order.
        /// </summary>
        /// <param name="date">Date to convert.</param>
        /// <returns>The date as yyyyMMdd.</returns>
        public static string ConvertDateToInternational(DateTime date)
        {
            return date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }
        #endregion

        #region CalculateAge
        /// <summary>
        /// Works out the age on calcDate. With ALB (age last birthday) it is the completed years;
        /// otherwise it is the age nearest birthday: the completed years, one more when more than
        /// six months have passed since the last birthday.
        /// </summary>
        /// <param name="alb">True for age last birthday, false for age nearest birthday.</param>
        /// <param name="dob">Date of birth.</param>
        /// <param name="calcDate">Date the age is worked out on.</param>
        /// <returns>The age in years.</returns>
        public static int CalculateAge(bool alb, DateTime dob, DateTime calcDate)
        {
            int age = calcDate.Year - dob.Year;
            if (dob.AddYears(age) > calcDate)
            {
                age--;
            }
            if (!alb && dob.AddYears(age).AddMonths(6) < calcDate)
            {
                age++;
            }
            return age;
        }
        #endregion
    }
    #endregion
}
