/*
 * Detects mouse shake gestures from a stream of hook mouse-move events. The factory returns one
 * manager that runs two copies of the same horizontal-shake detector. One copy sees the raw
 * coordinates. The other sees coordinates with X and Y swapped, and its Shake results are
 * relabelled as VerticalShake. Each detector handles moves on a BackgroundWorker and drops moves
 * that arrive while it is busy. Both report through the combined manager's single event, and
 * disposing it detaches everything from the caller's hook without disposing that hook.
 */
using System;
using System.ComponentModel;

namespace Velnetix.Ehc.Core
{
    public class MouseGestureManagerFactory
    {
        /// <summary>
        /// Each call builds a new pair of detectors subscribed to the given hook, so the caller
        /// must dispose the result to detach them.
        /// </summary>
        public static IMouseGestureManager CreateMouseGestureManager(IMouseHook mouseHook)
        {
            return new CombinedAlgorithm(mouseHook);
        }

        private class CombinedAlgorithm: IMouseGestureManager
        {
            private IMouseGestureManager shakeDetector;
            private IMouseGestureManager verticalShakeDetector;

            public CombinedAlgorithm(IMouseHook mouseHook)
            {
                shakeDetector = new MouseGestureAlgorithm(mouseHook);
                shakeDetector.OnMouseGesture += new MouseGestureEventHandler(MouseGestured);

                verticalShakeDetector = new XYRevertedAlgorithm(mouseHook);
                verticalShakeDetector.OnMouseGesture += new MouseGestureEventHandler(MouseGestured);
            }

            /// <summary>
            /// Forwards either detector's event unchanged; when nothing is subscribed the gesture
            /// is dropped.
            /// </summary>
            private void MouseGestured(MouseGestureEventArgs args)
            {
                if (this.OnMouseGesture != null)
                    this.OnMouseGesture(args);
            }

            #region IMouseGestureManager Members

            public event MouseGestureEventHandler OnMouseGesture;

            /// <summary>
            /// Each detector is unsubscribed before disposal. Delegate equality lets a fresh
            /// delegate remove the one added in the constructor.
            /// </summary>
            public void Dispose()
            {
                shakeDetector.OnMouseGesture -= new MouseGestureEventHandler(MouseGestured);
                shakeDetector.Dispose();
                verticalShakeDetector.OnMouseGesture -= new MouseGestureEventHandler(MouseGestured);
                verticalShakeDetector.Dispose();
            }

            #endregion
        }

        /// <summary>
        /// Finds vertical shakes by feeding a horizontal detector a hook whose X and Y are swapped.
        /// </summary>
        private class XYRevertedAlgorithm : IMouseGestureManager
        {
            private IMouseGestureManager mgm;
            private RevertedMouseHook hook;

            public XYRevertedAlgorithm(IMouseHook mouseHook)
            {
                hook = new RevertedMouseHook(mouseHook);
                mgm = new MouseGestureAlgorithm(hook);
                mgm.OnMouseGesture += new MouseGestureEventHandler(MouseGestured);
            }

            #region IMouseGestureManager Members

            public event MouseGestureEventHandler OnMouseGesture;

            /// <summary>
            /// The detector is detached from the swapped hook first, then the swapped hook from the
            /// caller's hook, which is left undisposed.
            /// </summary>
            public void Dispose()
            {
                mgm.OnMouseGesture -= new MouseGestureEventHandler(MouseGestured);
                mgm.Dispose();
                hook.Dispose();
            }

            #endregion

            private void MouseGestured(MouseGestureEventArgs args)
            {
                OnMouseGesture(new MouseGestureEventArgs(RotateGesture(args.MouseGesture)));
            }

            /// <summary>
            /// Swaps Shake and VerticalShake, because a horizontal shake in swapped coordinates is
            /// a vertical one on screen; other gestures pass through unchanged.
            /// </summary>
            private static MouseGestureEnum RotateGesture(MouseGestureEnum gesture)
            {
                switch (gesture)
                {
                    case MouseGestureEnum.Shake:
                        return MouseGestureEnum.VerticalShake;
                    case MouseGestureEnum.VerticalShake:
                        return MouseGestureEnum.Shake;
                }
                return gesture;
            }

            private class RevertedMouseHook : IMouseHook
            {
                private IMouseHook mouseHook;

                #region IMouseHook Members

                public event MouseMoveEventHandler OnHookMouseMove;

                #endregion

                public RevertedMouseHook(IMouseHook mouseHook)
                {
                    this.mouseHook = mouseHook;
                    mouseHook.OnHookMouseMove += new MouseMoveEventHandler(MouseMoved);
                }

                public void Dispose()
                {
                    mouseHook.OnHookMouseMove -= new MouseMoveEventHandler(MouseMoved);
                }

                private void MouseMoved(MouseMoveEventArgs e)
                {
                    // Passes e.Y in the first constructor slot and e.X in the second, swapping the
                    // axes the wrapped detector sees.
                    OnHookMouseMove(new MouseMoveEventArgs(e.Y, e.X));
                }
            }
        }

        /// <summary>
        /// Counts reversals in the pointer's horizontal direction. Each stroke between reversals
        /// must pass count, distance, speed and shape tests, and six accepted strokes raise Shake.
        /// </summary>
        private class MouseGestureAlgorithm : IMouseGestureManager
        {
            #region Constants and Fields

            /// <summary>
            /// A stroke needs at least this many same-direction samples after its turn.
            /// </summary>
            private const int MOVING_COUNTER_THRESHOLD = 7;

            /// <summary>
            /// Minimum X distance in pixels from the previous accepted turning point.
            /// </summary>
            private const int MOVING_PIXEL_THRESHOLD = 65;

            /// <summary>
            /// Minimum pixels per millisecond: 65 px over 150 ms gives about 0.43 and fails, while
            /// 130 px over 150 ms gives about 0.87 and passes.
            /// </summary>
            private const double MOVING_SPEED_THRESHOLD = 0.6;

            private const int SHAKE_COUNTER_THRESHOLD = 6;

            /// <summary>
            /// The stroke's X extent must be at least this many times its Y extent plus one.
            /// </summary>
            private const double XY_RATIO_THRESHOLD = 3.7;

            /// <summary>
            /// Failed stroke tests that can still be forgiven; InitCounters resets it to zero, and
            /// it grows from the fourth accepted stroke on.
            /// </summary>
            private int chanceLeft;

            private int curX;

            private int curY;

            private int initX;

            private int initY;

            private object mouseMovedLock = new object();

            private int movingCounter;

            /// <summary>
            /// Sign of the last X step: 1 for leftward, -1 for rightward, and 0 before the first
            /// move, so the first move counts as a reversal.
            /// </summary>
            private int movingDirection;

            private IMouseHook mouseHook;

            private int prevAxisX;

            private int shakeCounter;

            /// <summary>
            /// Time of the last accepted turn; a reversal more than TURNING_TIME_THRESHOLD ms after
            /// it restarts detection.
            /// </summary>
            private DateTime turningTime;

            private int xMax;

            private int xMin;

            private int yMax;

            private int yMin;

            private BackgroundWorker worker = new BackgroundWorker();

            #endregion

            #region Constructors and Destructors

            public MouseGestureAlgorithm(IMouseHook mouseHook)
            {
                worker.DoWork += (sender, args) => MouseMovedImpl();
                this.mouseHook = mouseHook;
                mouseHook.OnHookMouseMove += new MouseMoveEventHandler(MouseMoved);
                InitCounters();
                // initX starts at zero, so the first stroke's distance is measured from X = 0.
                initX = initY = 0;
            }

            #endregion

            #region Implemented Interfaces

            #region IMouseGestureManager

            public event MouseGestureEventHandler OnMouseGesture;

            #endregion

            #region IDisposable

            public void Dispose()
            {
                mouseHook.OnHookMouseMove -= new MouseMoveEventHandler(MouseMoved);
                worker.Dispose();
            }

            #endregion

            #endregion

            /// <summary>
            /// Milliseconds allowed between accepted turns.
            /// </summary>
            private const int TURNING_TIME_THRESHOLD = 200;

            private void InitCounters()
            {
                InitMinMax();
                shakeCounter = 0;
                movingCounter = 0;
                turningTime = DateTime.Now;
                chanceLeft = 0;
            }

            /// <summary>
            /// Uses up one forgiveness. When none remain, it resets all counters and returns true
            /// so the caller abandons the stroke; otherwise the failed test is ignored.
            /// </summary>
            private bool Cancel()
            {
                --chanceLeft;
                if (chanceLeft < 0)
                {
                    InitCounters();
                    return true;
                }
                return false;
            }

            private void InitMinMax()
            {
                // Sentinel values, so the first sample after a reset sets both bounds.
                xMin = yMin = 0X7FFF;
                xMax = yMax = -0X8000;
            }

            private void MouseMoved(MouseMoveEventArgs e)
            {
                // Moves that arrive while the worker is running are dropped rather than queued, so
                // the detector sees a thinned sample.
                if (worker.IsBusy)
                    return;

                lock(mouseMovedLock)
                {
                    curX = e.X;
                    curY = e.Y;
                    worker.RunWorkerAsync();
                }
            }

            private void MouseMovedImpl()
            {
                // Int32.CompareTo yields 1 when X decreased, -1 when it increased, and 0 for no
                // change. A zero result is ignored without updating the bounds.
                int axisX = prevAxisX.CompareTo(curX);
                if (axisX == 0)
                    return;

                prevAxisX = curX;
                //max and min x and y
                xMax = Math.Max(xMax, curX);
                xMin = Math.Min(xMin, curX);
                yMax = Math.Max(yMax, curY);
                yMin = Math.Min(yMin, curY);
                //axis is same
                if (axisX == movingDirection)
                {
                    // Same direction: lengthen the current stroke and wait for the next turn.
                    ++movingCounter;
                    return;
                }
                //axis reverted
                TimeSpan recentTurningTimeSpan = DateTime.Now - turningTime;
                //didn't passing the x or y line or too long time.
                if (recentTurningTimeSpan.TotalMilliseconds > MouseGestureAlgorithm.TURNING_TIME_THRESHOLD)
                {
                    // Too slow between turns, so detection starts over. movingDirection is left
                    // unchanged, so the next move is again handled as a reversal, timed from the
                    // fresh turning time.
                    InitCounters();
                    return;
                }
                movingDirection = axisX;
                //if move fast.
                if (movingCounter < MouseGestureAlgorithm.MOVING_COUNTER_THRESHOLD && Cancel())
                    return;
                //if moved enough distant.
                int movedPixels = Math.Abs(curX - initX);
                // Distance is measured from the last accepted turning point, not from this
                // stroke's first sample.
                if (movedPixels < MouseGestureAlgorithm.MOVING_PIXEL_THRESHOLD && Cancel())
                    return;
                //if the mouse is moving slowly, this operation maybe not intention.
                double movingSpeed = (movedPixels / recentTurningTimeSpan.TotalMilliseconds);
                // The time since the last turn serves as the stroke's duration, so a slow stroke
                // is read as unintended movement.
                if (movingSpeed < MouseGestureAlgorithm.MOVING_SPEED_THRESHOLD && Cancel())
                    return;
                //if the mouse is moving along a horizontal direction
                double xyRatio = (double)(xMax - xMin) / (yMax - yMin + 1);
                // Adding one to the Y extent avoids dividing by zero. A stroke 200 px wide and 40
                // px tall gives 200 / 41 ≈ 4.9, which passes.
                if (xyRatio < XY_RATIO_THRESHOLD && Cancel())
                    return;
                // The stroke is accepted, so a new one begins with fresh bounds.
                movingCounter = 0;
                ++shakeCounter;
                InitMinMax();
                if (shakeCounter < MouseGestureAlgorithm.SHAKE_COUNTER_THRESHOLD)
                {
                    turningTime = DateTime.Now;
                    initX = curX;
                    initY = curY;

                    // From the fourth accepted stroke on, each further stroke grants one
                    // forgiveness, so later strokes may fail one test.
                    if(shakeCounter >= 4)
                        ++chanceLeft;
                    return;
                }
                // The sixth accepted stroke completes the shake.
                OnMouseGesture(new MouseGestureEventArgs(MouseGestureEnum.Shake));
                // After this reset, turningTime moves 200 ms ahead, so the elapsed time stays
                // negative for 200 ms. The next reversal is therefore not timed out until 400 ms
                // after the gesture.
                InitCounters();

                //*************add for rightshake and shake can enable simultaneously*******************
                turningTime = turningTime.AddMilliseconds(TURNING_TIME_THRESHOLD);                
            }
        }
    }
}
