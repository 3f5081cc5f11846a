// Replacement for the HeavisideCreations framework's input, written from its callers. The device is
// the host's: it hands each frame's input on through InputtableFactory.ProcessInput.
using System;
using System.Collections.Generic;
using System.Linq;

namespace HeavisideCreations.Input
{
    public static class DeviceKey
    {
        public enum Data
        {
            A_BUTTON,
            CANCEL,
            CURSOR_UP,
            CURSOR_DOWN,
        }
    }

    public interface IDeviceInput
    {
        bool IsKeyTriggered( DeviceKey.Data key );
    }

    public enum InputUpdateTiming
    {
        Update,
    }

    public interface IControllableInputtable : IDisposable
    {
        bool IsInputEnabled { get; set; }
    }

    public static class InputtableFactory
    {
        private sealed class Inputtable : IControllableInputtable
        {
            public InputUpdateTiming Timing { get; set; }
            public int Priority { get; set; }
            public Func<IDeviceInput, double, double, bool> Callback { get; set; }
            public bool IsInputEnabled { get; set; }

            public void Dispose()
            {
                s_Inputtables.Remove( this );
            }
        }

        private static readonly List<Inputtable> s_Inputtables = new List<Inputtable>();

        /// <summary>
        /// The callback returns true when it handled the input.
        /// </summary>
        public static IControllableInputtable CreateInputtable( InputUpdateTiming timing, int priority, Func<IDeviceInput, double, double, bool> callback )
        {
            var inputtable = new Inputtable { Timing = timing, Priority = priority, Callback = callback };
            s_Inputtables.Add( inputtable );
            return inputtable;
        }

        /// <summary>
        /// Hands one frame's input to the enabled inputtables of the timing, highest priority first,
        /// until one reports it handled. Returns whether one did.
        /// </summary>
        public static bool ProcessInput( InputUpdateTiming timing, IDeviceInput input, double deltaSeconds, double mouseDeltaSeconds )
        {
            return s_Inputtables
                .Where( inputtable => inputtable.Timing == timing && inputtable.IsInputEnabled )
                .OrderByDescending( inputtable => inputtable.Priority )
                .ToList()
                .Any( inputtable => inputtable.Callback( input, deltaSeconds, mouseDeltaSeconds ) );
        }
    }
}
