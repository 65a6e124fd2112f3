using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace CaldaTo.Tests
{
    public class ProgramTests
    {
        // Runs the program on the given lines with the devices' variables set; returns its replies.
        private static string Run(string input, string temper = null, string temper2 = null, string temperHum = null, params string[] args)
        {
            Environment.SetEnvironmentVariable("TEMPER", temper);
            Environment.SetEnvironmentVariable("TEMPER2", temper2);
            Environment.SetEnvironmentVariable("TEMPERHUM", temperHum);
            var output = new StringWriter();
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            Assert.Equal(0, Program.Main(args));
            return output.ToString().Replace(Environment.NewLine, "\n");
        }

        [Fact]
        public void DeviceCountSaysWhetherTheDeviceIsPluggedIn()
        {
            Assert.Equal("0;1\n0;0\n0;1\n", Run("GetDeviceCount;1\nGetDeviceCount;4\nGetDeviceCount;6\n", temper: "21.5", temper2: "1;2"));
        }

        [Fact]
        public void TemperatureComesFromEachDevicesOwnSensor()
        {
            Assert.Equal("0;1;21.5;70.7;\n0;3;23.5;74.3;\n0;6;-4;24.8;\n0;4;22;71.6;\n",
                Run("GetTemperature;1\nGetTemperature;3\nGetTemperature;6\nGetTemperature;4\n", "21.5", "23.5;-4", "22;45"));
        }

        [Fact]
        public void HumidityComesFromTemperHum()
        {
            Assert.Equal("0;4;45;\n", Run("GetHumidity;4\n", temperHum: "22;45"));
        }

        [Fact]
        public void SimulationModeAnswersWithoutDevices()
        {
            Assert.Equal("0;1\n0;3;20;68;\n0;4;50;\n", Run("GetDeviceCount;1\nGetTemperature;3\nGetHumidity;4\n", args: "/simulation"));
        }

        [Fact]
        public void BadCommandsAreAnsweredWithMessage14()
        {
            Assert.Equal("14;Invalid command or device type: Read;1\n14;Invalid command or device type: GetTemperature;1;2\n" +
                "14;Invalid command or device type: x\n14;Invalid command or device type: GetDeviceCount\n",
                Run("Read;1\nGetTemperature;1;2\nGetHumidity;x\nGetDeviceCount\n"));
        }

        [Fact]
        public void MissingDevicesAreAnsweredWithMessage12()
        {
            Assert.Equal("12;No device found\n12;No device found\n12;No device found\n",
                Run("GetTemperature;4\nGetTemperature;2\nGetHumidity;1\n", temper: "21.5"));
        }

        [Fact]
        public void FailingReadsAreAnsweredWithMessages15And13()
        {
            Assert.Equal("15;Temperature read failed\n15;Temperature read failed\n13;Humidity read failed\n",
                Run("GetTemperature;1\nGetTemperature;6\nGetHumidity;4\n", "warm", "23.5", "22;damp"));
        }

        [Fact]
        public void TraceFileHoldsHeaderAndTracedMethods()
        {
            string traceFile = typeof(Program).Assembly.Location + ".tra";
            File.Delete(traceFile);
            Util.TraceFlag.Level = TraceLevel.Info;
            try
            {
                Run("GetTemperature;1\n", temper: "21.5");
            }
            finally
            {
                Util.TraceFlag.Level = TraceLevel.Off;
                Trace.Close();
                Trace.Listeners.Clear();
            }

            string trace = File.ReadAllText(traceFile);
            Assert.Contains("CaldaTo v1.0.0", trace);
            Assert.Contains("TEMPer.GetTemperature (0;1;21.5;70.7;)", trace);
            Assert.Contains("TEMPer.ReadTemperature (Temper)", trace);
        }

        [Fact]
        public void ExceptionEscapingMainIsSavedInTheCrashFile()
        {
            string crashFile = typeof(Program).Assembly.Location + ".exc";
            File.Delete(crashFile);
            var input = new StringReader("");
            input.Dispose();
            Console.SetIn(input);
            Assert.Equal(1, Program.Main(new string[0]));
            string crash = File.ReadAllText(crashFile);
            Assert.Contains("CaldaTo v1.0.0", crash);
            Assert.Contains("ObjectDisposedException", crash);
        }
    }
}
