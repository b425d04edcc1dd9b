/*
 * Implements ICommissionCalculatorDAL over a DataLib given to the constructor, with update and
 * save operations that each take a DataTable of commission or policy details.
 */
using System.Data;
using Bralerio.AppServices.DataAccess.IDAL.VMGold.MI;
using Bralerio.AppServices.Exception;
using Bralerio.Shared.VMGold;
using Bralerio.Shared.DataAccess;

namespace Bralerio.AppServices.DataAccess.SQLServerDAL.VMGold.MI
{
       public class CommissionCalculator : ICommissionCalculatorDAL
    {
        #region Varriables
        DataLib dataLibrary = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Stores the caller's DataLib; the class keeps no other state.
        /// </summary>
        public CommissionCalculator(DataLib datalib)
        {
            this.dataLibrary = datalib;
        }
        #endregion
        #region Update CommissionRecievable
        public void UpdateCommissionRecievable(DataTable dtCommisionRateDetails)
        {
           
        }
        #endregion
        #region SaveCommissionRecievable
        public void SaveCommissionRecievable(DataTable dtPolicyDetails)
        {
           
        }
        #endregion
    }


}
