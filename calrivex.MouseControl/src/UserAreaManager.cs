using System;
using calrivex.PADAreaManage;

namespace calrivex.MouseControl
{
    /// <summary>
    /// The user areas of one PAD file. It is the PADAreaManage AreaManager (page list, user areas
    /// and the hit test CheckUserAreas) under the name the adapters use.
    /// </summary>
    public class UserAreaManager : AreaManager
    {
        /// <summary>
        /// Reads the PAD file.
        /// </summary>
        /// <param name="padPath">PAD file path</param>
        /// <returns>false when the file is missing or cannot be read</returns>
        public bool InitializePAD(string padPath)
        {
            try
            {
                return Initialize(padPath);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
