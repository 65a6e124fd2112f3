using System;
using System.Diagnostics;
using Microsoft.VisualBasic;

namespace CaldaTo
{
    [Microsoft.VisualBasic.CompilerServices.OptionText]
    public class TEMPer
    {
        public enum TemperDeviceType
        {
            Temper = 1,
            Temper1 = 2,
            Temper2Inner = 3,
            TemperHum = 4,
            TemperLan = 5,
            Temper2Outer = 6,
        }

        private static int GetTemperDeviceCount()
        {
            int deviceCount = default;
            TEMPer_DLL_V1._0.Temp temper1 = new TEMPer_DLL_V1._0.Temp();
            Util.MyTrace(3, "");

            if (Util.SimulationMode)
            {
                deviceCount = 1;
            }
            else
            {
                bool ok = temper1.OpenDerce();
                if (ok) deviceCount = 1;
                Util.MyTrace(3, "pid=" + TEMPer_DLL_V1._0.Temp.pid.ToString() + ";vid=" + TEMPer_DLL_V1._0.Temp.vid.ToString());
            }

            return deviceCount;
        }

        private static int GetTemper2DeviceCount()
        {
            Util.MyTrace(3, "");
            int deviceCount = default;

            if (Util.SimulationMode)
            {
                deviceCount = 1;
            }
            else
            {
                bool ok = TEMPer2.TEMPer2USB.OpenUSBDevice(0x7401, 0xC45);
                if (ok)
                {
                    deviceCount = 1;
                    TEMPer2.TEMPer2USB.CloseUSB();
                }
            }

            return deviceCount;
        }

        private static int GetTemperHumDeviceCount()
        {
            int deviceCount = default;
            TEMPerHUM_DLL_V1._0.TemperHum temper1 = new TEMPerHUM_DLL_V1._0.TemperHum();
            Util.MyTrace(3, "");

            if (Util.SimulationMode)
            {
                deviceCount = 1;
            }
            else
            {
                bool ok = temper1.OpenDerce();
                if (ok)
                {
                    deviceCount = 1;
                    Util.MyTrace(3, "pid=" + TEMPer_DLL_V1._0.Temp.pid.ToString() + ";vid=" + TEMPer_DLL_V1._0.Temp.vid.ToString());
                }
            }

            return deviceCount;
        }

        private static double ReadTemperature(TemperDeviceType Device)
        {
            TEMPer_DLL_V1._0.Temp temper1 = new TEMPer_DLL_V1._0.Temp();
            double temp = default;
            double[] tempers;
            TEMPerHUM_DLL_V1._0.TemperHum temperHum1 = new TEMPerHUM_DLL_V1._0.TemperHum();
            Util.MyTrace(3, Device.ToString());

            if (Util.SimulationMode)
            {
                temp = 20d;
            }
            else if (Device == TemperDeviceType.TemperHum)
            {
                bool ok = temperHum1.OpenDerce();
                if (ok) temp = temperHum1.ReadTemper();
            }
            else if (Device == TemperDeviceType.Temper2Inner | Device == TemperDeviceType.Temper2Outer)
            {
                bool ok = TEMPer2.TEMPer2USB.OpenUSBDevice(0x7401, 0xC45);
                if (ok)
                {
                    tempers = TEMPer2.TEMPer2USB.ReadTemperature();
                    TEMPer2.TEMPer2USB.CloseUSB();
                    if (Device == TemperDeviceType.Temper2Inner)
                    {
                        temp = tempers[0];
                    }
                    else
                    {
                        temp = tempers[1];
                    }
                }
            }
            else
            {
                bool ok = temper1.OpenDerce();
                if (ok)
                    temp = temper1.ReadTemper();
            }

            return temp;
        }

        private static double ReadHumidity(TemperDeviceType Device)
        {
            double hum = default;
            TEMPerHUM_DLL_V1._0.TemperHum temperHum1 = new TEMPerHUM_DLL_V1._0.TemperHum();
            Util.MyTrace(3, Device.ToString());
            if (Device != TemperDeviceType.TemperHum) return hum;

            if (Util.SimulationMode)
            {
                hum = 50d;
            }
            else
            {
                bool ok = temperHum1.OpenDerce();
                if (ok) hum = temperHum1.ReadTemperHum();
            }

            return hum;
        }

        public static string GetDeviceCount(string Command)
        {
            TemperDeviceType device;
            int count = default;
            string retValue = "";

            Util.MyTrace(3, "");
            try
            {
                string[] parms = Command.Split(';');
                if (parms.Length != 2)
                {
                    retValue = Util.GetMsg2(14, Command);
                    throw new ProgramException(Util.GetMsg(14, Command), 14);
                }

                try
                {
                    device = (TemperDeviceType)int.Parse(parms[1]);
                }
                catch (Exception ex)
                {
                    retValue = Util.GetMsg2(14, parms[1]);
                    throw new ProgramException(Util.GetMsg(14, parms[1]), 14);
                }

                switch (device)
                {
                    case TemperDeviceType.Temper:
                        {
                            count = GetTemperDeviceCount();
                            break;
                        }

                    case TemperDeviceType.Temper2Inner:
                    case TemperDeviceType.Temper2Outer:
                        {
                            count = GetTemper2DeviceCount();
                            break;
                        }

                    case TemperDeviceType.TemperHum:
                        {
                            count = GetTemperHumDeviceCount();
                            break;
                        }
                }

                retValue = string.Format("0;{0}", count);
            }
            catch (ProgramException px)
            {
                Util.MyTrace(3, px.Message);
                Util.MyEventLog.WriteEntry(px.Message, EventLogEntryType.Error, px.ExceptionCode());
            }

            Util.MyTrace(3, retValue);
            return retValue;
        }

        public static string GetTemperature(string Command)
        {
            TemperDeviceType device;
            int count = default;
            string retValue = "";
            string[] parms;

            Util.MyTrace(3, "");

            try
            {
                parms = Command.Split(';');
                bool ok = parms.Length == 2;
                if (ok == false)
                {
                    retValue = Util.GetMsg2(14, Command);
                    throw new ProgramException(Util.GetMsg(14, Command), 14);
                }

                try
                {
                    device = (TemperDeviceType)int.Parse(parms[1]);
                }
                catch (Exception ex)
                {
                    retValue = Util.GetMsg2(14, parms[1]);
                    throw new ProgramException(Util.GetMsg(14, parms[1]), 14);
                }

                switch (device)
                {
                    case TemperDeviceType.Temper:
                        {
                            count = GetTemperDeviceCount();
                            break;
                        }

                    case TemperDeviceType.Temper2Inner:
                    case TemperDeviceType.Temper2Outer:
                        {
                            count = GetTemper2DeviceCount();
                            break;
                        }

                    case TemperDeviceType.TemperHum:
                        {
                            count = GetTemperHumDeviceCount();
                            break;
                        }
                }

                if (count == 0)
                {
                    retValue = Util.GetMsg2(12);
                    throw new ProgramException(Util.GetMsg(12), 12);
                }

                try
                {
                    double temp = ReadTemperature(device);
                    retValue = string.Format("0;{0:d};{1};{2};", device, temp, temp * 1.8d + 32d);
                }
                catch (Exception ex)
                {
                    retValue = Util.GetMsg2(15);
                    throw new ProgramException(Util.GetMsg(11, ex.Message), 11);
                }
            }
            catch (ProgramException px)
            {
                Util.MyTrace(3, px.Message);
                Util.MyEventLog.WriteEntry(px.Message, EventLogEntryType.Error, px.ExceptionCode());
            }

            Util.MyTrace(3, retValue);
            return retValue;
        }

        public static string GetHumidity(string Command)
        {
            TemperDeviceType device;
            int count = default;
            string retValue = "";

            Util.MyTrace(3, "");
            try
            {
                string[] parms = Command.Split(';');
                if (parms.Length != 2)
                {
                    retValue = Util.GetMsg2(14, Command);
                    throw new ProgramException(Util.GetMsg(14, Command), 14);
                }

                try
                {
                    device = (TemperDeviceType)int.Parse(parms[1]);
                }
                catch (Exception ex)
                {
                    retValue = Util.GetMsg2(14, parms[1]);
                    throw new ProgramException(Util.GetMsg(14, parms[1]), 14);
                }

                switch (device)
                {
                    case TemperDeviceType.TemperHum:
                        {
                            count = GetTemperHumDeviceCount();
                            break;
                        }
                }

                if (count == 0)
                {
                    retValue = Util.GetMsg2(12);
                    throw new ProgramException(Util.GetMsg(12), 12);
                }

                try
                {
                    double hum = ReadHumidity(device);
                    retValue = string.Format("0;{0:d};{1};", device, hum);
                }
                catch (Exception ex)
                {
                    retValue = Util.GetMsg2(13);
                    throw new ProgramException(Util.GetMsg(11, ex.Message), 11);
                }
            }
            catch (ProgramException px)
            {
                Util.MyTrace(3, px.Message);
                Util.MyEventLog.WriteEntry(px.Message, EventLogEntryType.Error, px.ExceptionCode());
            }

            Util.MyTrace(3, retValue);
            return retValue;
        }
    }
}
