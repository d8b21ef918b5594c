/*
 * Defines the pen input contract: four delegates for press, move, release and hover. All four
 * share one signature: the pen's serial number, a page string, and integer x and y. The interface
 * receives these as method calls and also exposes them as events typed by the same delegates.
 * Because the signatures match one to one, each method's arguments can be raised unchanged on its
 * event.
 */
using System;
using calrivex.DesktopAdapter;

namespace calrivex.DesktopAdapter
{
    /// <summary>
    /// Pen이 눌렸을 때 발생하는 이벤트를 처리하기 위한 핸들러
    /// </summary>
    /// <param name="penSerial">시리얼번호</param>
    /// <param name="page">현재 PG400의 통합 8Bit Report Data</param>
    /// <param name="x">x 좌표</param>
    /// <param name="y">y 좌표</param>
    public delegate void PenDownEventHandler(String penSerial, String page, int x, int y);

    /// <summary>
    /// Pen이 움직일 때 발생하는 이벤트를 처리하기 위한 핸들러
    /// </summary>
    /// <param name="penSerial">시리얼번호</param>
    /// <param name="page">현재 PG400의 통합 8Bit Report Data</param>
    /// <param name="x">x 좌표</param>
    /// <param name="y">y 좌표</param>
    public delegate void PenMoveEventHandler(String penSerial, String page, int x, int y);

    /// <summary>
    /// Pen이 때졌을 때 발생하는 이벤트를 처리하기 위한 핸들러
    /// </summary>
    /// <param name="penSerial">시리얼번호</param>
    /// <param name="page">현재 PG400의 통합 8Bit Report Data</param>
    /// <param name="x">x 좌표</param>
    /// <param name="y">y 좌표</param>
    public delegate void PenUpEventHandler(String penSerial, String page, int x, int y);

    /// <summary>
    /// 떠있는 상태에 대한 이벤트.
    /// </summary>
    /// <param name="penSerial">시리얼번호</param>
    /// <param name="page">현재 PG400의 통합 8Bit Report Data</param>
    /// <param name="x">x 좌표</param>
    /// <param name="y">y 좌표</param>
    public delegate void HoverEventHandler(String penSerial, String page, int x, int y); 

    /// <summary>
    /// Pen의 각각의 State에 대해 발생하는 메시지를 처리하기 위한 처리기
    /// </summary>
    public interface IPenListener
    {
        /// <summary>
        /// Pen이 놓일 때 발생하는 이벤트를 처리하기 위한 메소드
        /// </summary>
        /// <param name="penSerial">시리얼번호</param>
        /// <param name="page">현재 PG400의 통합 8Bit Report Data</param>
        /// <param name="x">x 좌표</param>
        /// <param name="y">y 좌표</param>
        void PenDown(String penSerial, String page, int x, int y);

        /// <summary>
        /// Pen이 움직일 때 발생하는 이벤트를 처리하기 위한 메소드
        /// </summary>
        /// <param name="penSerial">시리얼번호</param>
        /// <param name="page">현재 PG400의 통합 8Bit Report Data</param>
        /// <param name="x">x 좌표</param>
        /// <param name="y">y 좌표</param>
        void PenMove(String penSerial, String page, int x, int y);

        /// <summary>
        /// PEN이 때졌을 때 발생하는 이벤트를 처리하기 위한 메소드
        /// </summary>
        /// <param name="penSerial">시리얼번호</param>
        /// <param name="page">현재 PG400의 통합 8Bit Report Data</param>
        /// <param name="x">x 좌표</param>
        /// <param name="y">y 좌표</param>
        void PenUp(String penSerial, String page, int x, int y);

        /// <summary>
        /// Hover counterpart of PenDown, PenMove and PenUp, taking the same four arguments, for the
        /// floating state described on HoverEventHandler.
        /// </summary>
        void Hover(String penSerial, String page, int x, int y);

        //원래 있던 이벤트들.
        event PenDownEventHandler PenDownEvent;
        /// <summary>
        /// Each event is typed by the delegate of the same name, so a PenMoveEvent handler receives
        /// exactly the arguments PenMove was given.
        /// </summary>
        event PenMoveEventHandler PenMoveEvent;
        event PenUpEventHandler PenUpEvent;
        /// <summary>
        /// Subscribers receive the HoverEventHandler arguments: serial, page and the integer x and
        /// y position.
        /// </summary>
        event HoverEventHandler HoverEvent;

    } 



}
