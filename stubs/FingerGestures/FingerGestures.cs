// Stand-in for FingerGestures (not the real library): the finger events the game subscribes, raised each frame
// from the engine's pointer (one finger) and touches (two fingers make a pinch).
using System;
using UnityEngine;

public static class FingerGestures
{
    public enum SwipeDirection
    {
        Right,
        Left,
        Up,
        Down,
    }

    private const float SWIPE_DISTANCE = 50;

    public static event Action<int, Vector2> OnFingerDown;
    public static event Action<int, Vector2, float> OnFingerUp;
    public static event Action<int, Vector2, Vector2> OnFingerDragBegin;
    public static event Action<int, Vector2, Vector2> OnFingerDragMove;
    public static event Action<int, Vector2> OnFingerDragEnd;
    public static event Action<int, Vector2, SwipeDirection, float> OnFingerSwipe;
    public static event Action<int, Vector2, int> OnFingerTap;
    /// <summary>
    /// This stub never raises the stationary or long-press events, which FingerGestures raises
    /// while a finger rests or is held down, so handlers for them stay silent here.
    /// </summary>
    public static event Action<int, Vector2> OnFingerStationaryBegin;
    public static event Action<int, Vector2, float> OnFingerStationary;
    public static event Action<int, Vector2, float> OnFingerStationaryEnd;
    public static event Action<int, Vector2> OnFingerLongPress;
    public static event Action<Vector2, Vector2> OnPinchBegin;
    public static event Action<Vector2, Vector2, float> OnPinchMove;
    public static event Action<Vector2, Vector2> OnPinchEnd;

    private static Vector2 s_vStart;
    private static Vector2 s_vLast;
    private static float s_fDownTime;
    private static bool s_bDragging;
    private static bool s_bPinching;
    private static float s_fPinchDistance;

    internal static void Reset()
    {
        OnFingerDown = null; OnFingerUp = null; OnFingerDragBegin = null; OnFingerDragMove = null; OnFingerDragEnd = null;
        OnFingerSwipe = null; OnFingerTap = null; OnFingerStationaryBegin = null; OnFingerStationary = null;
        OnFingerStationaryEnd = null; OnFingerLongPress = null; OnPinchBegin = null; OnPinchMove = null; OnPinchEnd = null;
        s_bDragging = s_bPinching = false;
    }

    private static void Raise(Delegate handler, params object[] args)
    {
        if (handler == null) return;
        try { handler.DynamicInvoke(args); }
        catch (Exception e) { Engine.LogException(e); }
    }

    internal static void Dispatch()
    {
        Vector2 pos = Input.mousePosition;
        if (Input.s_bMouseDown)
        {
            s_vStart = s_vLast = pos;
            s_fDownTime = Time.realtimeSinceStartup;
            s_bDragging = false;
            Raise(OnFingerDown, 0, pos);
        }
        else if (Input.s_bMouseHeld && pos != s_vLast)
        {
            if (!s_bDragging)
            {
                s_bDragging = true;
                Raise(OnFingerDragBegin, 0, pos, s_vStart);
            }
            Raise(OnFingerDragMove, 0, pos, pos - s_vLast);
            s_vLast = pos;
        }
        else if (Input.s_bMouseUp)
        {
            float fHeld = Time.realtimeSinceStartup - s_fDownTime;
            Vector2 move = pos - s_vStart;
            if (s_bDragging) Raise(OnFingerDragEnd, 0, pos);
            if (move.magnitude >= SWIPE_DISTANCE)
            {
                SwipeDirection eDir = Math.Abs(move.x) >= Math.Abs(move.y) ? (move.x > 0 ? SwipeDirection.Right : SwipeDirection.Left)
                                                                           : (move.y > 0 ? SwipeDirection.Up : SwipeDirection.Down);
                Raise(OnFingerSwipe, 0, s_vStart, eDir, move.magnitude / Math.Max(fHeld, Time.deltaTime));
            }
            else if (!s_bDragging)
            {
                // The tap count is always 1 here, whereas FingerGestures counts successive taps,
                // so a double tap arrives as two single taps.
                Raise(OnFingerTap, 0, pos, 1);
            }
            Raise(OnFingerUp, 0, pos, fHeld);
            s_bDragging = false;
        }

        if (Input.touchCount >= 2)
        {
            Vector2 p1 = Input.GetTouch(0).position, p2 = Input.GetTouch(1).position;
            float fDistance = Vector2.Distance(p1, p2);
            if (!s_bPinching)
            {
                s_bPinching = true;
                Raise(OnPinchBegin, p1, p2);
            }
            else if (fDistance != s_fPinchDistance)
            {
                Raise(OnPinchMove, p1, p2, fDistance - s_fPinchDistance);
            }
            s_fPinchDistance = fDistance;
        }
        else if (s_bPinching)
        {
            s_bPinching = false;
            Raise(OnPinchEnd, Vector2.zero, Vector2.zero);
        }
    }
}
