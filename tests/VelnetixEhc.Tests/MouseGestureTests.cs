using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using Velnetix.Ehc.Core;
using Xunit;

namespace Velnetix.Ehc.Tests
{
    public class MouseGestureTests
    {
        private class TestHook : IMouseHook
        {
            public event MouseMoveEventHandler OnHookMouseMove;
            public void Move(int x, int y) { OnHookMouseMove(new MouseMoveEventArgs(x, y)); }
        }

        // The managers' BackgroundWorkers, found through their private fields, so that each sample
        // is fed only once every worker is idle and none is dropped.
        private static IEnumerable<BackgroundWorker> Workers(object o)
        {
            foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                object v = f.GetValue(o);
                if (v is BackgroundWorker w) yield return w;
                else if (v is IMouseGestureManager m) foreach (BackgroundWorker inner in Workers(m)) yield return inner;
            }
        }

        /// <summary>
        /// Four round trips between 100 and 200 in steps of 10 px (80 px and 9 same-way samples
        /// between turns, 7 turns), with pauseMs between samples; swap puts the moves on Y.
        /// </summary>
        private static List<MouseGestureEnum> Shake(bool swap, int pauseMs)
        {
            var hook = new TestHook();
            var gestures = new List<MouseGestureEnum>();
            var raised = new ManualResetEvent(false);
            using (IMouseGestureManager manager = MouseGestureManagerFactory.CreateMouseGestureManager(hook))
            {
                BackgroundWorker[] workers = Workers(manager).ToArray();
                Assert.Equal(2, workers.Length);
                manager.OnMouseGesture += e => { lock (gestures) gestures.Add(e.MouseGesture); raised.Set(); };
                for (int i = 1; i <= 80; i++)
                {
                    int pos = 100 + 10 * (i % 20 <= 10 ? i % 20 : 20 - i % 20);
                    Assert.True(SpinWait.SpinUntil(() => workers.All(w => !w.IsBusy), 2000));
                    if (swap) hook.Move(300, pos); else hook.Move(pos, 300);
                    if (pauseMs > 0) Thread.Sleep(pauseMs);
                }
                Assert.True(SpinWait.SpinUntil(() => workers.All(w => !w.IsBusy), 2000));
                if (pauseMs == 0) Assert.True(raised.WaitOne(2000));
            }
            lock (gestures) return gestures.ToList();
        }

        [Theory]
        [InlineData(false, MouseGestureEnum.Shake)]
        [InlineData(true, MouseGestureEnum.VerticalShake)]
        public void FastShakeRaisesOneGestureOfItsAxis(bool swap, MouseGestureEnum expected)
        {
            Assert.Equal(new List<MouseGestureEnum> { expected }, Shake(swap, 0));
        }

        [Fact]
        public void SlowShakeRaisesNothing()
        {
            // 15 ms a sample: 80 px in about 150 ms between turns, under 0.6 px/ms.
            Assert.Empty(Shake(false, 15));
        }
    }
}
