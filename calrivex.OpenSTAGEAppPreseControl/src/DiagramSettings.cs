/*
 * One diagram configuration read by DiagramConfig: the user areas of the diagram's PAD file and
 * the target application named in its Diagram.xml, with the whole Diagram.xml (the user areas'
 * events) in Setting.
 */
using calrivex.MouseControl;

namespace calrivex.OpenSTAGEAppPreseControl
{
    public class DiagramSettings
    {
        private readonly UserAreaManager userArea;
        private readonly AppConfig.TargetApps targetApps;

        public DiagramSettings(UserAreaManager userArea, AppConfig.TargetApps targetApps)
        {
            this.userArea = userArea;
            this.targetApps = targetApps;
        }

        public UserAreaManager UserArea
        {
            get { return userArea; }
        }

        public AppConfig.TargetApps TargetApps
        {
            get { return targetApps; }
        }

        public AppConfig.OperateSettingFileInfo Setting { get; set; }
    }
}
