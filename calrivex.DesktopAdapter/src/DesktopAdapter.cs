/*
 * Declares callback delegate types for the hosted app's lifecycle: shown, changed, selected, not
 * selected, saved, closed, minimized and iconified. It also declares a per-position
 * mouse-emulation check that takes the pen arguments. Only the canvas-mapping delegate is
 * internal.
 */
using System;
using System.Windows.Forms;
using calrivex.MouseControl;
using System.Drawing;
using calrivex.OpenSTAGE.Common;
using calrivex.TextHelper;

namespace calrivex.DesktopAdapter
{
    /// <summary>
    /// Maps integer desktop coordinates onto the given ZCanvas and returns a PointF, so the result
    /// can carry fractional canvas positions.
    /// </summary>
    delegate PointF moveToCanvasPointDelegate(ZCanvas canvas, int desktopX, int desktopY);

    //0 시 작동 클래스
    public delegate void AppShownEventHandler();
    //10 닫기 작동 과 최소화 작동 클래스
    public delegate void ChangedEventHandler();
    //11 선택 시 작동 클래스/저장 선택시 작동/선택 중지시작동
    public delegate void AppSelectedEventHandler(String openFilePath, IntPtr handle);
    //12 앱이 선택되지 않았을 경우 실행 되는 메소드.
    public delegate int AppNotSelectedEventHandler();
    //13 앱이 저장될 경우 실행되는 메소드
    public delegate int AppSavedEventHandler();
    //14 해당 앱이 닫혔을 경우 실행되는 메소드
    public delegate void AppClosedEventHandler();
    //15 최소화 되었을 경우 실행되는 메소드
    public delegate void MinimizedEventHandler();
    //16 아이콘 됐을 경우 실행 되는 메소드
    public delegate void IconifiedEventHandler();
    //18 마우스모드를 사용할 것인지에 대한 메소드
    public delegate int IsMouseEmulationEventHandler(String penSerial, String page, int x, int y);

}
