using System;

namespace calrivex.MouseControl
{
    /// <summary>
    /// The PAD files loaded by AppConfig: the default (paper toolbox) one and the base one of the
    /// operate settings, and the sheet that was read last.
    /// </summary>
    public static class PADFileInfo
    {
        /// <summary>User areas of the base PAD file (AppConfig.OperateSettingFileLoad)</summary>
        public static UserAreaManager UserAreaInfo;

        /// <summary>User areas of the default PAD file (AppConfig.DefaultOperateSettingFileLoad)</summary>
        public static UserAreaManager DeafultUserAreaInfo;

        /// <summary>Name of the first page of the PAD file read last</summary>
        public static string ActiveSheetName;

        /// <summary>"direction" application info of the PAD file read last</summary>
        public static string ActiveSheetDirection;

        /// <summary>"type" application info of the PAD file read last</summary>
        public static string ActiveSheetType;

        /// <summary>
        /// Reads a PAD file and makes it the active sheet.
        /// </summary>
        /// <returns>the user areas, or null when the file cannot be read</returns>
        internal static UserAreaManager Load(string padPath)
        {
            UserAreaManager manager = new UserAreaManager();
            if (!manager.InitializePAD(padPath))
            {
                return null;
            }

            calrivex.PADStruct.Page[] pages = manager.GetPages();
            ActiveSheetName = (pages != null && pages.Length > 0) ? pages[0].name : "";
            ActiveSheetDirection = "";
            ActiveSheetType = "";
            // A PAD file without application info makes GetPADApplicationInfo throw.
            try
            {
                foreach (calrivex.PADAreaManage.AppInfo info in manager.GetPADApplicationInfo())
                {
                    if (info.name == "direction")
                    {
                        ActiveSheetDirection = info.value;
                    }
                    else if (info.name == "type")
                    {
                        ActiveSheetType = info.value;
                    }
                }
            }
            catch (NullReferenceException)
            {
            }
            return manager;
        }
    }
}
