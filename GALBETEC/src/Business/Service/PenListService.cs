/*
 * Wraps a pen-information integration object and keeps an integer "ReloadTime" setting in an
 * application configuration file. The path-taking constructor builds the configuration file path
 * once, and both the read and write methods open that file through an exe configuration file map.
 * setPenConnEventsDict must run before getPenInfList, because the integration object starts out
 * null. The read and write methods store the value in m_reloadTime, which ReloadTime exposes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Configuration;

using GALBETEC.Common;
using GALBETEC.Common.Utility;

using GALBETEC.Business.Service.Result;
using GALBETEC.Integration;

namespace GALBETEC.Business.Service
{
    sealed class PenListService
    {
        //Integration Layer
        private PenInf clsPenInf = null; //PenInformation

        /// <summary>
        /// Stays 0 until ExecuteReadAppConfigFile or ExecuteWriteAppConfigFile has run.
        /// </summary>
        public int ReloadTime
        {
            get { return m_reloadTime; }
        }

        private int m_reloadTime = 0;
        private String m_FileName = null;


        /// <summary>
        /// Leaves m_FileName null; only the path-taking constructor sets it.
        /// </summary>
        public PenListService()
        {

        }

        public PenListService(String appInfoFilePath)
        {            
            try
            {
                // The directory comes from the given file and the name from the running
                // executable. For example, "dir\info.xml" with "Tool.exe" gives
                // "dir\Tool.exe.config". Any exception from the path helpers selects the fixed
                // path below.
                m_FileName = Path.Combine(Path.GetDirectoryName(appInfoFilePath), Path.GetFileName(System.Windows.Forms.Application.ExecutablePath) + ".config");
            }
            catch
            {
                m_FileName = @"C:\Users\Public\Documents\IXVONO\GALBETEC\GALBETEC.exe.config";
            }
        }

        /// <summary>
        /// Each call replaces the integration object, so a later dictionary takes effect only for
        /// objects created after it.
        /// </summary>
        public void setPenConnEventsDict(Dictionary<String, String> penConnEventsDict)
        {
            this.clsPenInf = new GALBETEC.Integration.PenInf(penConnEventsDict);
        }

        #region Pen Information	

        /// <summary>
        /// Get Pen Information List
        /// </summary>
        /// <returns></returns>
        public DataTable getPenInfList()
        {
            // Throws NullReferenceException if setPenConnEventsDict has not been called yet.
            return clsPenInf.getPenInfList();
        }
        #endregion

        #region Configuration
        public ExecutionResult ExecuteReadAppConfigFile()
        {
            ExecutionResult result = new ExecutionResult();
            // There are three fallbacks: the mapped file, then the running application's own
            // appSettings, then 10. Failures are absorbed, so callers should read ReloadTime
            // rather than the returned result.
            try
            {
                ExeConfigurationFileMap configMap = new ExeConfigurationFileMap();
                configMap.ExeConfigFilename = this.m_FileName;
                Configuration config = ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);
                // A missing key makes the indexer return null, so .Value throws and control passes
                // to the fallback.
                string reloadTime = config.AppSettings.Settings["ReloadTime"].Value;
                m_reloadTime = Convert.ToInt32(reloadTime);
            }
            catch (Exception)
            {
                try
                {
                    string reloadTime = ConfigurationManager.AppSettings["ReloadTime"];
                    // AppSettings returns null for a missing key, and Convert.ToInt32 turns null
                    // into 0. So a missing key yields 0 here, and only a non-numeric value reaches
                    // the default of 10.
                    m_reloadTime = Convert.ToInt32(reloadTime);
                }
                catch
                {
                    m_reloadTime = 10;
                }
            }
            return result;
        }

        public ExecutionResult ExecuteWriteAppConfigFile(int newReloadTime)
        {
            ExecutionResult result = new ExecutionResult();
            try
            {
                ExeConfigurationFileMap configMap = new ExeConfigurationFileMap();
                configMap.ExeConfigFilename = this.m_FileName;
                Configuration config = ConfigurationManager.OpenMappedExeConfiguration(configMap, ConfigurationUserLevel.None);
                // Removing before adding replaces any existing value; removing a key that is
                // absent does nothing.
                config.AppSettings.Settings.Remove("ReloadTime");
                config.AppSettings.Settings.Add("ReloadTime", newReloadTime.ToString());
                config.Save();
                // The cached value changes only after Save succeeds; on failure the old value
                // stays and the exception is only traced.
                this.m_reloadTime = newReloadTime;
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
            }
            return result;
        }
        #endregion
    }
}
