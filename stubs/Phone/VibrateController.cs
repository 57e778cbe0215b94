// Stand-in for the phone's vibration motor (Microsoft.Devices): says on standard output that it
// vibrates, and for how long.
using System;

namespace Microsoft.Devices
{
    public class VibrateController
    {
        public static VibrateController Default { get; } = new VibrateController();

        public void Start(TimeSpan duration)
        {
            Console.WriteLine("Vibrating for " + duration.TotalMilliseconds + " ms");
        }
    }
}
