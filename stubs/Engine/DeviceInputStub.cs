// Plain stand-in for the input device: the host sets the keys triggered in a frame and hands it on
// through HeavisideCreations.Input.InputtableFactory.ProcessInput.
using System.Collections.Generic;

using HeavisideCreations.Input;

namespace Stubs
{
    public sealed class DeviceInputStub : IDeviceInput
    {
        public HashSet<DeviceKey.Data> TriggeredKeys { get; } = new HashSet<DeviceKey.Data>();

        public bool IsKeyTriggered( DeviceKey.Data key ) => TriggeredKeys.Contains( key );
    }
}
