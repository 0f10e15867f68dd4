namespace ZalneLix.CB.Licensing
{
	#region namespaces
using System;
using System.Data;
using System.Collections;
using DotNetNuke;
using DotNetNuke.Common.Utilities;
	#endregion

	#region Class ZalneLix_CB_LicenseDomainsController
/// <summary>
/// BLL Controller class for ZalneLix_CB_LicenseDomains.
/// </summary>	
	#endregion

	public class ZalneLix_CB_LicenseDomainsController
	{
		#region Add
		/// <summary>
        /// Adds a ZalneLix_CB_LicenseDomains row.
		/// </summary>
		/// <param name="zalneLix_CB_LicenseDomains">zalneLix_CB_LicenseDomains Object.</param>
        /// <returns>Primary Key.</returns>
        public int Add(ZalneLix_CB_LicenseDomainsInfo zalneLix_CB_LicenseDomains)
		{


            // Values are sent exactly as the info object holds them. They are ciphertext only if
            // EncryptInput was set before the properties were assigned.
            return Convert.ToInt32( DataProvider.Instance().ZalneLix_CB_LicenseDomainsAdd(zalneLix_CB_LicenseDomains.Domain, zalneLix_CB_LicenseDomains.LastCheck, zalneLix_CB_LicenseDomains.DomainStatus));

			
		}
		#endregion

		#region Update
		/// <summary>
		/// Update ZalneLix_CB_LicenseDomains Data.
		/// </summary>
		/// <param name="zalneLix_CB_LicenseDomains">zalneLix_CB_LicenseDomains Object.</param>
		public void Update(ZalneLix_CB_LicenseDomainsInfo zalneLix_CB_LicenseDomains)
		{

            DataProvider.Instance().ZalneLix_CB_LicenseDomainsUpdate(zalneLix_CB_LicenseDomains.DomainLicId, zalneLix_CB_LicenseDomains.Domain, zalneLix_CB_LicenseDomains.LastCheck, zalneLix_CB_LicenseDomains.DomainStatus);
			
		}
		#endregion

		#region Delete
		/// <summary>
		/// Removes an ZalneLix_CB_LicenseDomains row.
		/// </summary>
		/// <param name="DomainLicId">Primary Key.</param>
		public void Delete(int DomainLicId)
		{
            DataProvider.Instance().ZalneLix_CB_LicenseDomainsDelete(DomainLicId);
			
		}
		#endregion

		#region GetItem
		/// <summary>
		/// GetItem ZalneLix_CB_LicenseDomains Object.
		/// </summary>
		/// <param name="DomainLicId">Primary Key.</param>
		public ZalneLix_CB_LicenseDomainsInfo GetItem(int DomainLicId)
		{
            ZalneLix_CB_LicenseDomainsInfo objInfo;
            using (IDataReader dr = DataProvider.Instance().ZalneLix_CB_LicenseDomainsGet(DomainLicId))
            {
                // CBO fills properties by column name through their setters. EncryptInput is false
                // on new instances, so stored values are kept as read.
                objInfo = (ZalneLix_CB_LicenseDomainsInfo)CBO.FillObject(dr, typeof(ZalneLix_CB_LicenseDomainsInfo));
            }

            return objInfo;
			
		}
		#endregion




		#region CountAll

		/// <summary>
		/// Gets total number of ZalneLix_CB_LicenseDomains entries in the database.
		/// </summary>
		/// <returns>Number of ZalneLix_CB_LicenseDomains entries.</returns>
		public int CountAll()
		{
            return Convert.ToInt32(DataProvider.Instance().ZalneLix_CB_LicenseDomainsCountAll());
			
		}
		#endregion

		#region GetAll
		/// <summary>
        /// Gets all list of ZalneLix_CB_LicenseDomains entries in the database.
		/// </summary>
		/// <returns>An ArrayList object containing a list of all ZalneLix_CB_LicenseDomains entries.</returns>
        public ArrayList GetAll()
		{
            ArrayList arrZalneLix_CB_LicenseDomains;
            using (IDataReader dr = DataProvider.Instance().ZalneLix_CB_LicenseDomainsGetAll())
            {
                // One info object is created per row; no rows gives an empty list.
                arrZalneLix_CB_LicenseDomains = CBO.FillCollection(dr, typeof(ZalneLix_CB_LicenseDomainsInfo));
            }
            return arrZalneLix_CB_LicenseDomains;
			
		}
		#endregion

        #region DeleteAll
        /// <summary>
        /// Removes all ZalneLix_CB_LicenseDomains row.
        /// </summary>
        public void DeleteAll()
        {
            // Removes every row, with no filter.
            DataProvider.Instance().ZalneLix_CB_LicenseDomainsDeleteAll();

        }
        #endregion
    }
}
