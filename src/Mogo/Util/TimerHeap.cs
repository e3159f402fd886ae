/*
 * Runs one-shot callbacks once their delay in milliseconds has passed on
 * Time.realtimeSinceStartup, e.g. 1500 becomes 1.5 seconds; nothing runs until Tick is called.
 * Tick removes every due timer before calling any, so a handler that adds a timer, even with delay
 * 0, waits for a later Tick. FrameTimerHeap.Tick does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mogo.Util
{
    public class TimerHeap
    {
        private static List<(float due, Action handler)> _timers = new List<(float due, Action handler)>();

        public static void AddTimer(uint delay, Action handler)
        {
            _timers.Add((Time.realtimeSinceStartup + delay / 1000f, handler));
        }

        public static void Tick()
        {
            List<(float due, Action handler)> due = _timers.FindAll(t => t.due <= Time.realtimeSinceStartup);
            _timers.RemoveAll(due.Contains);
            foreach ((float due, Action handler) timer in due)
            {
                timer.handler();
            }
        }
    }

    public class FrameTimerHeap
    {
        public static void Tick()
        {
        }
    }
}
