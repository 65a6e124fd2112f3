// Stand-in for the vendors' TEMPer, TEMPer2 and TEMPerHUM DLLs and their USB thermometers, which can't be had here.
// Each device's readings come from an environment variable read at the call, in invariant culture:
// TEMPER = "°C", TEMPER2 = "inner °C;outer °C", TEMPERHUM = "°C;%RH".
// Unset means the device is not plugged in; a value that doesn't parse makes the read throw, as a failing device would.
using System;
using System.Globalization;
using System.Linq;

static class StandInDevice
{
    public static bool Plugged(string variable)
    {
        return Environment.GetEnvironmentVariable(variable) != null;
    }

    public static double[] Read(string variable)
    {
        return Environment.GetEnvironmentVariable(variable).Split(';')
            .Select(value => double.Parse(value, CultureInfo.InvariantCulture)).ToArray();
    }
}

namespace TEMPer_DLL_V1._0
{
    public class Temp
    {
        public static int pid, vid;

        public bool OpenDerce()
        {
            bool ok = StandInDevice.Plugged("TEMPER");
            pid = ok ? 0x7401 : 0;
            vid = ok ? 0xC45 : 0;
            return ok;
        }

        public double ReadTemper()
        {
            return StandInDevice.Read("TEMPER")[0];
        }
    }
}

namespace TEMPerHUM_DLL_V1._0
{
    public class TemperHum
    {
        public bool OpenDerce()
        {
            return StandInDevice.Plugged("TEMPERHUM");
        }

        public double ReadTemper()
        {
            return StandInDevice.Read("TEMPERHUM")[0];
        }

        public double ReadTemperHum()
        {
            return StandInDevice.Read("TEMPERHUM")[1];
        }
    }
}

namespace TEMPer2
{
    public static class TEMPer2USB
    {
        public static bool OpenUSBDevice(int pid, int vid)
        {
            return StandInDevice.Plugged("TEMPER2");
        }

        public static double[] ReadTemperature()
        {
            return StandInDevice.Read("TEMPER2");
        }

        public static void CloseUSB()
        {
        }
    }
}
