// Stand-in for the robot driver's digital inputs (DriverLib.Engine): each input raises its
// signal event when it changes; the simulated inputs never change by themselves.
using System;
using System.Collections.Generic;
using DriverLibrary;

namespace DriverLib.Engine
{
    public enum eDI
    {
        AAAA_CylZ上,
    }

    public class SignalObject
    {
        private readonly Dictionary<eDI, DigitalInput> inputs = new Dictionary<eDI, DigitalInput>();

        public DigitalInput DI(eDI input)
        {
            lock (inputs)
            {
                if (!inputs.TryGetValue(input, out DigitalInput di))
                {
                    inputs[input] = di = new DigitalInput();
                }
                return di;
            }
        }
    }

    public class DigitalInput
    {
        public InputSignal Signal { get; } = new InputSignal();
    }

    public class InputSignal
    {
        public event EventHandler<SignalChangedEventArgs> SignalChangedEvent;
    }

    /// <summary>The list entry that stands for a plate not yet taught.</summary>
    public static class StrengthtensionMethod
    {
        public const string STRING_NEW_PLATE = "NewPlate";
    }
}
