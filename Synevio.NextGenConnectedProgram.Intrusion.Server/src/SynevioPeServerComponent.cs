/*
 * Runs an intrusion-panel driver as a CrossFire server component hosted as a Windows service.
 * Connect takes the assembly title to name an error logger, then creates and initializes the
 * object processor. On any failure it logs, runs Shutdown and rethrows. Shutdown stops
 * communications and unregisters callbacks, but only once a processor exists.
 */
using System;
using System.Configuration.Install;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.ServiceProcess;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;

namespace Synevio.NextGenConnectedProgram.Intrusion.Server
{
    public sealed class SynevioPeServerComponent : SoftwareHouse.CrossFire.Common.Core.ServerComponent
    {
        private SynevioPeObjectProcessor _objectProcessor;
        private SoftwareHouse.CrossFire.Common.Core.ErrorLogger _errorLogger;

        public override void Connect()
        {
            Logger.Instance.Log(SynevioReflection.GetCurrentMethod(), Process.GetCurrentProcess().ProcessName);

            try
            {
                object[] objAttrs = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                // The title is required because it names the error logger, so without it Connect
                // fails before any processor is created.
                if (objAttrs.Length == 0)
                {
                    throw new Exception("No assembly title defined");
                }

                string title = ((AssemblyTitleAttribute)objAttrs[0]).Title;
                _errorLogger = new SoftwareHouse.CrossFire.Common.Core.ErrorLogger(title);
                _errorLogger.WriteLogEntry(
                        string.Format(
                            CultureInfo.InvariantCulture,
                            "Connected to CrossFire Service: {0}",
                            title));
                _objectProcessor = new SynevioPeObjectProcessor();
                _objectProcessor.Initialize();
            }
            catch (Exception ex)
            {
                // The logger is still null when the failure came before it was built, such as a
                // missing title, so the error then goes only to the console.
                if (_errorLogger != null)
                {
                    _errorLogger.WriteLogEntry(ex.ToString(), EventLogEntryType.Error);
                }
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                // Shutdown runs before the rethrow so that a processor whose Initialize threw
                // still has its communications stopped and its callbacks unregistered.
                Shutdown();
                throw;
            }
        }

        public override void Shutdown()
        {
            Logger.Instance.Log(SynevioReflection.GetCurrentMethod(), "ServerComponent");

            // This guard covers a Connect that failed before the processor was created, and a
            // Shutdown called without Connect.
            if (_objectProcessor == null)
            {
                return;
            }

            _objectProcessor.StopAllComms();
            _objectProcessor.UnregisterCallbacks();
        }

        public override bool Heartbeat()
        {
            // Always reports healthy without checking the processor's state.
            return true;
        }

        public override string WindowsSerivceName
        {
            get
            {
                return "SynevioPremierEliteDriverService";
            }
        }

        public override bool RunAsWindowsSerivce
        {
            get
            {
                return true;
            }
        }
    }
}
