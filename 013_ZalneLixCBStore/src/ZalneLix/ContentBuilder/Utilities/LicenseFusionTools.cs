/*
 * Places a licence order through an external licensing assembly loaded at run time from the site's
 * bin folder. ProcessProductOrder checks the store setting that enables the adaptor, loads the
 * assembly and finds the controller, licence and application-info types by simple name. It then
 * asks the controller for the product's application and calls its Order method by reflection.
 * Every early exit returns an empty list, and the list returned by Order is passed back as is.
 * GetSerialNumber reads the licence key from the store settings.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections;
using DotNetNuke.Common;

namespace ZalneLix.ContentBuilder.Utilities
{
    public class LicenseFusionTools
    {
        #region Private constants

        private const string _c_dll_LM                      = "ZalneLix.Fusion.LS.dll";
        private const string _c_dll_LMControllerClassName    = "LicenseFusionController";

        private const string _c_dll_LM_Licence              = "LicenseFusion";       
        private const string _c_dll_LM_ApplicationInfo      = "ApplicationInfo";

        private const string _c_dll_LMController_Order          = "Order";
        private const string _c_dll_LMController_GetApplication = "GetApplication";

        #endregion

        /// <summary>
        /// The licence key the store sends with its licence requests (store settings).
        /// </summary>
        public static string GetSerialNumber()
        {
            return CBSettings.GetSettingValue(ZalneLix.CB.Store.Utilities.StoreConsts._c_CBLicenseFusionLicenseKey);
        }

        public static ArrayList ProcessProductOrder(int productId, 
                                                    string licenceKey, 
                                                    int quantity,                                                     
                                                    DateTime validFrom, 
                                                    int? duration, 
                                                    string editionCode, 
                                                    int userId, 
                                                    bool attachLicenceFile, 
                                                    short domains )
        {
            ArrayList result = new ArrayList();
            // With the adaptor disabled in store settings, nothing is loaded and an empty list
            // comes back.
            if (!CBSettings.GetSettingValueBool(ZalneLix.CB.Store.Utilities.StoreConsts._c_EnableLicenseFusionAdaptor))
            {
                return result;
            }
   
            // The assembly path is fixed to bin under the application's physical root; a missing
            // file also yields an empty list.
            string dll_path = Globals.ApplicationMapPath + "\\bin\\" + LicenseFusionTools._c_dll_LM;

            // found dll and can load dll
            if (File.Exists(dll_path))
            {                   
                Assembly LMAssembly = Assembly.LoadFrom(dll_path);

                Type LMType = null;
                Type LicenseFusionType = null;
                Type ApplicationType = null;

                // loking for class types
                Type[] types = LMAssembly.GetTypes();
                // Types are matched by simple name, not namespace, so when several types share a
                // name the last one scanned wins, unless the loop has already stopped because the
                // controller and licence types were both found.
                foreach (Type t in types)
                {
                    if (t.Name.Equals(LicenseFusionTools._c_dll_LMControllerClassName))
                    {
                        LMType = t;
                    }

                    if (t.Name.Equals(LicenseFusionTools._c_dll_LM_Licence))
                    {
                        LicenseFusionType = t;
                    }

                    if (t.Name.Equals(LicenseFusionTools._c_dll_LM_ApplicationInfo))
                    {
                        ApplicationType = t;
                    }

                    if (LMType != null && LicenseFusionType != null)
                    {
                        break;
                    }
                }

                // class types found
                if (LMType != null && LicenseFusionType != null)
                {
                    // create instance
                    object LMController            = Activator.CreateInstance(LMType);                  
                    // GetApplication(int productId)
                    MethodInfo GetApplicationMethod = LMType.GetMethod(LicenseFusionTools._c_dll_LMController_GetApplication, 
                                                                                new Type[] { typeof(int) });
                    // GetApplication is looked up by name with a single int parameter, and the
                    // product id is passed as that argument.
                    object[] GetApplicationParameters = new object[] { productId };
                    
                    // Exceptions thrown inside the invoked method reach the caller wrapped in
                    // TargetInvocationException, since nothing here catches them.
                    object GetApplicationResult     = GetApplicationMethod.Invoke(LMController, 
                                                                           GetApplicationParameters);

                    // When no application is registered for the product, no order is placed.
                    if (GetApplicationResult == null)
                    {
                        return result;
                    }

                    PropertyInfo ApplicationIdProperty = ApplicationType.GetProperty("ApplicationId");                    
                    // Reads ApplicationId from the returned object through the ApplicationInfo
                    // type found in the scan.
                    int applicationId = (int)ApplicationIdProperty.GetValue(GetApplicationResult, null);

                    // Order(int, int, DateTime, short, int?, int)
                    MethodInfo OrderMethod      = LMType.GetMethod(LicenseFusionTools._c_dll_LMController_Order, 
                                                                                new Type[] { typeof(int),  typeof(int), typeof(DateTime), typeof(short), typeof(int?), typeof(int) } );
                                   
                    // Argument order must match the Order signature looked up just above: product
                    // id, quantity, start date, domain count, optional duration, user id.
                    object[] OrderParameters    = new object[] { productId, quantity, validFrom, domains, duration, userId };
                    // The invoked method's return value is cast to ArrayList and replaces the
                    // empty list.
                    result                      = (ArrayList)OrderMethod.Invoke(LMController, OrderParameters);
                }
            }

            return result;    
        }
    }
}
