using System;
using System.Collections.Generic;
using System.Windows.Forms;
using calrivex.PADAreaManage;

namespace calrivex.MouseControl
{
    /// <summary>
    /// Runs the events of the paper buttons (user areas). A button runs when the pen goes up in
    /// it after going down in it: a toolbox event raises ActionToolBoxEvent with the lower-case
    /// action as sender, a diagram event raises ActionDiagramEvent with its value (a file name
    /// under the diagram folder) as sender, any other event sends its key chord.
    /// </summary>
    public class Actions
    {
        /// <summary>Raised for a toolbox event; sender is the lower-case action string.</summary>
        public event EventHandler ActionToolBoxEvent;

        /// <summary>Raised for a diagram event; sender is the event value, a diagram file name.</summary>
        public event EventHandler ActionDiagramEvent;

        /// <summary>Settings of the default (paper toolbox) file</summary>
        public AppConfig.OperateSettingFileInfo DefaultTarget { get; set; }

        /// <summary>User areas of the default PAD file</summary>
        public UserAreaManager DefaultUserAreaInfo { get; set; }

        /// <summary>User areas of the base PAD file</summary>
        public UserAreaManager UserAreaInfo { get; set; }

        /// <summary>User areas hit at the last pen-down; null when no pen is down</summary>
        private List<string> _beforeAreas;

        /// <summary>
        /// Pen-down: remembers the user areas under the pen.
        /// </summary>
        public void CheckEventUserAreaBefore(AppConfig.OperateSettingFileInfo target, string page, int x, int y)
        {
            _beforeAreas = HitAreas(target, page, x, y);
        }

        /// <summary>
        /// Pen-up: runs the events of the user areas under the pen that were also hit at pen-down.
        /// </summary>
        public void CheckEventUserAreaAfter(AppConfig.OperateSettingFileInfo target, string page, int x, int y)
        {
            RunEvents(target, HitAreas(target, page, x, y));
        }

        /// <summary>
        /// Pen-down on a presentation sheet: the default (paper toolbox) areas and those of target.
        /// </summary>
        public void CheckPreseEventUserAreaBefore(AppConfig.OperateSettingFileInfo target, string page, int x, int y)
        {
            List<string> hits = HitAreas(DefaultTarget, page, x, y);
            if (target != null && target != DefaultTarget)
            {
                hits.AddRange(HitAreas(target, page, x, y));
            }
            _beforeAreas = hits;
        }

        /// <summary>
        /// Pen-up on a presentation sheet: the default (paper toolbox) events, then those of target.
        /// </summary>
        public void CheckPreseEventUserAreaAfter(AppConfig.OperateSettingFileInfo target, string page, int x, int y)
        {
            List<string> before = _beforeAreas;
            RunEvents(DefaultTarget, HitAreas(DefaultTarget, page, x, y));
            if (target != null && target != DefaultTarget)
            {
                _beforeAreas = before;
                RunEvents(target, HitAreas(target, page, x, y));
            }
        }

        /// <summary>
        /// Sends the key chord of the event ("CTRL+ESC").
        /// </summary>
        public void doShortcutEvent(AppConfig.Event ev)
        {
            string[] names = ev.eventValue.Split('+');
            byte[] keys = new byte[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                keys[i] = (byte)ToKey(names[i].Trim());
            }
            EmulationCtrl.KeyChord(keys);
        }

        private static Keys ToKey(string name)
        {
            switch (name.ToUpper())
            {
                case "CTRL":
                    return Keys.ControlKey;
                case "SHIFT":
                    return Keys.ShiftKey;
                case "ALT":
                    return Keys.Menu;
                case "ESC":
                    return Keys.Escape;
                default:
                    return (Keys)Enum.Parse(typeof(Keys), name, true);
            }
        }

        /// <summary>
        /// Names of the user areas of target's PAD file that contain the point.
        /// </summary>
        private List<string> HitAreas(AppConfig.OperateSettingFileInfo target, string page, int x, int y)
        {
            List<string> hits = new List<string>();
            UserAreaManager areas = (target == DefaultTarget) ? DefaultUserAreaInfo : UserAreaInfo;
            if (target == null || areas == null || page == null)
            {
                return hits;
            }
            foreach (UserArea area in areas.CheckUserAreas(page, x, y))
            {
                hits.Add(area.name);
            }
            return hits;
        }

        /// <summary>
        /// Runs target's events of the user areas in hits that were also hit at pen-down (all of
        /// them when no pen-down was checked), in eventIndex order.
        /// </summary>
        private void RunEvents(AppConfig.OperateSettingFileInfo target, List<string> hits)
        {
            List<string> before = _beforeAreas;
            _beforeAreas = null;
            if (target == null || target.m_Events == null)
            {
                return;
            }
            List<AppConfig.Event> events = new List<AppConfig.Event>();
            foreach (AppConfig.Event ev in target.m_Events)
            {
                if (hits.Contains(ev.eventName) && (before == null || before.Contains(ev.eventName)))
                {
                    events.Add(ev);
                }
            }
            events.Sort(delegate(AppConfig.Event a, AppConfig.Event b) { return a.eventIndex.CompareTo(b.eventIndex); });
            foreach (AppConfig.Event ev in events)
            {
                if (ev.eventCondition == AppConfig.CONDITION_TOOLBOX)
                {
                    EventHandler handler = ActionToolBoxEvent;
                    if (handler != null)
                    {
                        handler(ev.eventValue.ToLower(), EventArgs.Empty);
                    }
                }
                else if (ev.eventCondition == AppConfig.CONDITION_DIAGRAM)
                {
                    EventHandler handler = ActionDiagramEvent;
                    if (handler != null)
                    {
                        handler(ev.eventValue, EventArgs.Empty);
                    }
                }
                else
                {
                    doShortcutEvent(ev);
                }
            }
        }
    }
}
