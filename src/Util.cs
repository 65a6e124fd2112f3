using System;
using System.Reflection;
using System.Diagnostics;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Data;
using System.Collections;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Threading;

namespace CaldaTo
{
    [Microsoft.VisualBasic.CompilerServices.OptionText]
    sealed class Util
    {
        [DllImport("kernel32", EntryPoint = "GetVersionExA", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern int GetVersionEx(ref OSVersionInfoEX osvi);

        [DllImport("kernel32.dll", SetLastError = true, ExactSpelling = true, CharSet = CharSet.Ansi)]
        private static extern int GetCurrentProcess();

        [DllImport("kernel32", EntryPoint = "GetModuleHandleA", SetLastError = true, ExactSpelling = true, CharSet = CharSet.Ansi)]
        private static extern int GetModuleHandle([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpModuleName);

        [DllImport("kernel32", SetLastError = true, ExactSpelling = true, CharSet = CharSet.Ansi)]
        private static extern int GetProcAddress(int hModule, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpProcName);

        [DllImport("kernel32", SetLastError = true, ExactSpelling = true, CharSet = CharSet.Ansi)]
        private static extern int IsWow64Process(int dwProcessId, ref int lpWow64Process);

        [DllImport("advapi32.dll", SetLastError = true, ExactSpelling = true, CharSet = CharSet.Ansi)]
        private static extern bool OpenProcessToken(IntPtr ProcessHandle, uint DesiredAccess, ref IntPtr TokenHandle);

        public static bool SimulationMode;

        public static Assembly MyAssembly = Assembly.GetExecutingAssembly();
        public static TraceSwitch TraceFlag = new TraceSwitch("TraceLevel", "", Conversions.ToString(0));
        public static EventLog MyEventLog = new EventLog();

        public struct OSVersionInfoEX
        {
            public int OSVersionInfoSize;
            public int MajorVersion;
            public int MinorVersion;
            public int BuildNumber;
            public int PlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string NoteString;

            public short ServicePackMajor;
            public short ServicePackMinor;
            public short SuiteMask;
            public byte ProductType;
            public byte reserved;
        }
        public static OSVersionInfoEX OSVersionInfo = new OSVersionInfoEX();

        public static string AssemblyVersion()
        {
            var attributes = (AssemblyFileVersionAttribute[])MyAssembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true);
            return attributes[0].Version;
        }

        public static string AssemblyInfoVersion()
        {
            var attributes = (AssemblyInformationalVersionAttribute[])MyAssembly.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), true);
            return attributes[0].InformationalVersion;
        }

        public static int InfoVersionMajor()
        {
            return int.Parse(AssemblyInfoVersion().Split('.')[0]);
        }

        public static int InfoVersionMinor()
        {
            return int.Parse(AssemblyInfoVersion().Split('.')[1]);
        }

        public static int InfoVersionFix()
        {
            return int.Parse(AssemblyInfoVersion().Split('.')[2]);
        }

        public static string OSVersionString()
        {
            int opSys;
            int infoVer = default;
            int isWow64 = default;
            string retOS = Environment.OSVersion.VersionString;
            string osName = "";
            string osSuffix;
            int retVal;
            OSVersionInfo.OSVersionInfoSize = Marshal.SizeOf(OSVersionInfo);

            retVal = GetVersionEx(ref OSVersionInfo);

            if (retVal != 0)
            {
                opSys = OSVersionInfo.MajorVersion - 4;

                switch (opSys)
                {
                    case 0:
                        {
                            osName = "NT4";
                            break;
                        }

                    case 1:
                        {
                            opSys = OSVersionInfo.MinorVersion;
                            switch (opSys)
                            {
                                case 0:
                                    {
                                        osName = "2000";
                                        break;
                                    }

                                case 1:
                                    {
                                        osName = "XP";
                                        break;
                                    }

                                case 2:
                                    {
                                        switch (OSVersionInfo.ProductType)
                                        {
                                            case 1:
                                                {
                                                    osName = "XP";
                                                    break;
                                                }

                                            case 2:
                                                {
                                                    osName = "2003";
                                                    break;
                                                }
                                        }

                                        break;
                                    }
                            }

                            break;
                        }

                    case 2:
                        {
                            opSys = OSVersionInfo.MinorVersion;
                            switch (opSys)
                            {
                                case 0:
                                    {
                                        switch (OSVersionInfo.ProductType)
                                        {
                                            case 1:
                                                {
                                                    osName = "Vista";
                                                    break;
                                                }

                                            case 3:
                                                {
                                                    osName = "2008";
                                                    break;
                                                }
                                        }

                                        break;
                                    }

                                case 1:
                                    {
                                        switch (OSVersionInfo.ProductType)
                                        {
                                            case 1:
                                                {
                                                    osName = "7";
                                                    break;
                                                }

                                            case 2:
                                            case 3:
                                                {
                                                    osName = "2008 R2";
                                                    break;
                                                }
                                        }

                                        break;
                                    }

                                case 2:
                                    {
                                        switch (OSVersionInfo.ProductType)
                                        {
                                            case 1:
                                                {
                                                    osName = "8";
                                                    break;
                                                }

                                            case 2:
                                            case 3:
                                                {
                                                    osName = "8";
                                                    break;
                                                }
                                        }

                                        break;
                                    }
                            }

                            break;
                        }
                }

                switch (OSVersionInfo.ProductType)
                {
                    case 1:
                        {
                            osSuffix = "";
                            break;
                        }

                    case 2:
                        {
                            osSuffix = "-Controller";
                            break;
                        }

                    case 3:
                        {
                            osSuffix = "-Server";
                            break;
                        }

                    default:
                        {
                            osSuffix = "-" + Strings.Format(OSVersionInfo.ProductType, "");
                            break;
                        }
                }

                string sProcessor;
                string sKernel32 = "kernel32";
                int iModHandle = GetModuleHandle(ref sKernel32);
                if (iModHandle > 0)
                {
                    int tempVar = iModHandle;
                    sKernel32 = "IsWow64Process";
                    infoVer = GetProcAddress(tempVar, ref sKernel32);
                }

                if (infoVer != 0)
                    IsWow64Process(GetCurrentProcess(), ref isWow64);
                if (isWow64 == 0)
                {
                    sProcessor = "x86";
                }
                else
                {
                    sProcessor = "x64";
                }

                retOS = "Windows " + Strings.Format(OSVersionInfo.MajorVersion, "") + "." + Strings.Format(OSVersionInfo.MinorVersion, "") + "." + Strings.Format(OSVersionInfo.BuildNumber, "");
                retOS = retOS + " (" + osName + osSuffix + ")" + " " + OSVersionInfo.NoteString + " (" + sProcessor + ")";
            }

            return retOS;
        }

        public static void OpenTrace()
        {
            var fileNameTra = new string((MyAssembly.Location + ".tra").ToCharArray());
            var securityTra = new FileSecurity();
            FileStream fsTra;
            var fsa = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
            var identity = (IdentityReference)fsa;

            var far = new FileSystemAccessRule(identity, FileSystemRights.FullControl, InheritanceFlags.None, PropagationFlags.None, AccessControlType.Allow);

            DictionaryEntry envKey;
            IDictionary myEnvironment;
            TextWriterTraceListener traceListener;
            try
            {
                bool ok = File.Exists(fileNameTra);
                if (ok)
                    File.Delete(fileNameTra);
                securityTra.AddAccessRule(far);
                fsTra = File.Create(fileNameTra, 1024, FileOptions.None, securityTra);
                traceListener = new TextWriterTraceListener(fsTra);
                Trace.Listeners.Add(traceListener);
                traceListener.WriteLine("=================================================================================");
                traceListener.WriteLine("" + AssemblyTitle(true) + " v" + AssemblyInfoVersion() + "  " + AssemblyDescription());
                traceListener.WriteLine(AssemblyCopyRight());
                traceListener.WriteLine("User " + Environment.UserName + " on " + Environment.MachineName + " - " + OSVersionString());
                traceListener.WriteLine(DateAndTime.Now.ToString("F"));
                traceListener.WriteLine("=================================================================================");
                traceListener.WriteLine("TraceFlag=" + Conversions.ToString((int)TraceFlag.Level));
                traceListener.WriteLine("");
                var ci = System.Threading.Thread.CurrentThread.CurrentCulture;
                traceListener.WriteLine("CurrentCulture=" + ci.Name);
                traceListener.WriteLine("UserOverride  =" + ci.UseUserOverride.ToString());
                myEnvironment = Environment.GetEnvironmentVariables();
                traceListener.WriteLine("");
                var enumEnv = myEnvironment.GetEnumerator();
                while (enumEnv.MoveNext())
                {
                    envKey = (DictionaryEntry)enumEnv.Current;
                    traceListener.WriteLine(Strings.Format(RuntimeHelpers.GetObjectValue(envKey.Key), "") + "=" + Strings.Format(RuntimeHelpers.GetObjectValue(envKey.Value), ""));
                }

                traceListener.WriteLine("");
                traceListener.Flush();
            }
            catch (Exception ex)
            {
                TraceFlag.Level = TraceLevel.Off;
                MyEventLog.WriteEntry("Trace file open failed" + Constants.vbCrLf + ex.Message, EventLogEntryType.Warning);
            }
        }

        public static void MyTrace(int Level = 3, string Info = "")
        {
            if (Level <= (int)TraceFlag.Level)
            {
                Trace.WriteLine(Strings.Format(DateAndTime.Now, "HH:mm:ss") + ": " + GetMethodName() + "(" + Info + ")");
                Trace.Flush();
            }
        }

        public static void MyTraceData(int Level = 3, string Info = "")
        {
            if (Level <= (int)TraceFlag.Level)
            {
                Trace.WriteLine(Info);
                Trace.Flush();
            }
        }

        public static string GetMethodName()
        {
            int iStart, iEnd;
            string ProgName = AssemblyName() + ".";
            string stackTrace = Environment.StackTrace;
            iStart = stackTrace.IndexOf(ProgName);
            iStart = stackTrace.IndexOf(ProgName, iStart + 1);
            iStart = stackTrace.IndexOf(ProgName, iStart + 1);
            iStart = iStart + ProgName.Length;
            iEnd = stackTrace.IndexOf("(", iStart);
            return stackTrace.Substring(iStart, iEnd - iStart);
        }

        public static object GetUserRegValue(string Key, object Defaultvalue = null, string Section = "")
        {
            object GetUserRegValueRet = default;
            RegistryKey swkey = Registry.CurrentUser.CreateSubKey("Software\\" + AssemblyCompany());
            RegistryKey appKey = swkey.CreateSubKey(AssemblyProduct());
            if (Section.Length == 0)
            {
                GetUserRegValueRet = appKey.GetValue(Key, RuntimeHelpers.GetObjectValue(Defaultvalue));
            }
            else
            {
                RegistryKey subKey = appKey.CreateSubKey(Section);
                GetUserRegValueRet = subKey.GetValue(Key, RuntimeHelpers.GetObjectValue(Defaultvalue));
                subKey.Close();
            }

            appKey.Close();
            swkey.Close();
            Util.MyTrace(4, Conversions.ToString(RuntimeHelpers.GetObjectValue(Section + "." + Key + "=" + RuntimeHelpers.GetObjectValue(GetUserRegValueRet))));
            return GetUserRegValueRet;
        }

        public static void PutUserRegValue(string Key, object Value, string Section = "")
        {
            RegistryKey swkey = Registry.CurrentUser.CreateSubKey("Software\\" + AssemblyCompany());
            RegistryKey appKey = swkey.CreateSubKey(AssemblyProduct());
            if (Section.Length == 0)
            {
                appKey.SetValue(Key, RuntimeHelpers.GetObjectValue(Value));
            }
            else
            {
                RegistryKey subKey = appKey.CreateSubKey(Section);
                subKey.SetValue(Key, RuntimeHelpers.GetObjectValue(Value));
                subKey.Close();
            }
            appKey.Close();
            swkey.Close();
            Util.MyTrace(4, Conversions.ToString(RuntimeHelpers.GetObjectValue(Section + "." + Key + "=" + RuntimeHelpers.GetObjectValue(Value))));
        }

        public static void DeleteUserRegSection(string Section)
        {
            RegistryKey swkey = Registry.CurrentUser.CreateSubKey("Software\\" + AssemblyCompany());
            RegistryKey appKey = swkey.CreateSubKey(AssemblyProduct());
            try
            {
                appKey.DeleteSubKey(Section);
            }
            catch (Exception ex)
            {
            }

            appKey.Close();
            swkey.Close();
        }

        public static void SaveException(Exception Exception)
        {
            DictionaryEntry excData;
            var fileNameExc = new string((MyAssembly.Location + ".exc").ToCharArray());
            bool ok = File.Exists(fileNameExc);
            if (ok)
                File.Delete(fileNameExc);
            var excStream = new StreamWriter(fileNameExc);
            excStream.WriteLine("==============================================================================");
            excStream.WriteLine("" + AssemblyTitle(true) + " v" + AssemblyInfoVersion() + "  " + AssemblyDescription());
            excStream.WriteLine(AssemblyCopyRight());
            excStream.WriteLine("User " + Environment.UserName + " on " + Environment.MachineName + " - " + OSVersionString());
            excStream.WriteLine(DateAndTime.Now.ToString("F"));
            excStream.WriteLine("==============================================================================");
            excStream.Write(Exception.ToString());
            ok = Exception.InnerException != null;
            if (ok)
            {
                excStream.WriteLine(" ");
                excStream.WriteLine("InnerException:");
                excStream.Write(Exception.InnerException.ToString());
            }
            ok = Exception.Data != null;
            if (ok)
            {
                excStream.WriteLine(" ");
                excStream.WriteLine("Data:");
                var myData = Exception.Data;
                var enumData = myData.GetEnumerator();
                while (enumData.MoveNext())
                {
                    excData = (DictionaryEntry)enumData.Current;
                    excStream.WriteLine(Strings.Format(RuntimeHelpers.GetObjectValue(excData.Key), "") + "=" + Strings.Format(RuntimeHelpers.GetObjectValue(excData.Value), ""));
                }
            }

            excStream.Flush();
            excStream.Close();
        }

        public static string AssemblyTitle(bool RemoveTradeMark = false)
        {
            {
                var attributes = (AssemblyTitleAttribute[])MyAssembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), true);
                if (RemoveTradeMark)
                    return attributes[0].Title.Replace("™", "");
                else
                {
                    return attributes[0].Title;
                }
            }
        }

        public static string AssemblyCopyRight()
        {
            {
                var attributes = (AssemblyCopyrightAttribute[])MyAssembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), true);
                return attributes[0].Copyright;
            }
        }

        public static string AssemblyDescription()
        {
            {
                var attributes = (AssemblyDescriptionAttribute[])MyAssembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), true);
                return attributes[0].Description;
            }
        }

        public static string AssemblyProduct()
        {
            {
                var attributes = (AssemblyProductAttribute[])MyAssembly.GetCustomAttributes(typeof(AssemblyProductAttribute), true);
                return attributes[0].Product;
            }
        }

        public static string AssemblyCompany()
        {
            {
                var attributes = (AssemblyCompanyAttribute[])MyAssembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), true);
                return attributes[0].Company;
            }
        }

        public static string AssemblyName()
        {
            {
                var attributes = MyAssembly.GetName();
                return attributes.Name;
            }
        }

        public static string GetMsg(int MsgNumber, string Arg0 = null)
        {
            string MsgText = "(" + MsgNumber.ToString() + ") ";
            MsgText = MsgText + My.Resources.Resources.ResourceManager.GetString("msg" + MsgNumber.ToString());
            if (Arg0 != null)
                MsgText = string.Format(MsgText, Arg0);
            return MsgText;
        }

        public static string GetMsg2(int MsgNumber, string Arg0 = null)
        {
            string MsgText = MsgNumber.ToString() + ";";
            MsgText = MsgText + My.Resources.Resources.ResourceManager.GetString("msg" + MsgNumber.ToString());
            if (Arg0 != null)
                MsgText = string.Format(MsgText, Arg0);
            return MsgText;
        }
    }
}
