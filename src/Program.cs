using System;
using System.Diagnostics;

namespace CaldaTo
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                Util.MyEventLog.Source = Util.AssemblyName();
                Util.SimulationMode = Array.IndexOf(args, "/simulation") >= 0;
                if (Util.TraceFlag.Level > TraceLevel.Off) Util.OpenTrace();

                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    switch (line.Split(';')[0])
                    {
                        case "GetDeviceCount":
                            Console.WriteLine(TEMPer.GetDeviceCount(line));
                            break;
                        case "GetTemperature":
                            Console.WriteLine(TEMPer.GetTemperature(line));
                            break;
                        case "GetHumidity":
                            Console.WriteLine(TEMPer.GetHumidity(line));
                            break;
                        default:
                            Console.WriteLine(Util.GetMsg2(14, line));
                            break;
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                Util.SaveException(ex);
                return 1;
            }
        }
    }
}
