/*
 * Runs the driver as a Windows service whose life is tied to the CrossFireServerComponentFramework
 * service. OnStart goes on only if that service is running, and then a one-second timer retries
 * ConnectToServer until ClientServerConnection connects and StartProcess has created the
 * ErrorLogger and the SynevioPeServerComponent. A thirty-second timer and the
 * LostServerCommunication event both lead to OnStop and Stop, and OnStop funnels into CleanUp.
 * Every entry point takes _lockObject, and because the Monitor lock is reentrant, ConnectToServer
 * can call StartProcess and the handlers can call OnStop while already holding it.
 */
namespace Synevio.NextGenConnectedProgram.Intrusion.Server
{
    using System;
    using System.Diagnostics;
    using System.ServiceProcess;
    using System.Threading;
    using System.Reflection;
    using System.Configuration;
    using System.Collections.Specialized;

    using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
    using SoftwareHouse.CrossFire.Common.Core;
    using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;
    using System.ComponentModel;

    public partial class SynevioPeDriverService : ServiceBase
    {
        /// <summary>
        /// Shared by service control calls, timer callbacks on thread-pool threads and the
        /// connection-loss event, so startup, polling and shutdown run one at a time.
        /// </summary>
        private object _lockObject = new object();

        // members
        NameValueCollection _appSettings = null;

        /// <summary>
        /// Set by StartProcess and cleared by CleanUp; TraceSwitchEventHandler does nothing while
        /// it is null.
        /// </summary>
        SynevioPeServerComponent _driverInstance;

        /// <summary>
        /// Created in StartProcess; its TraceLevelUpdatedEvent feeds TraceSwitchEventHandler until
        /// CleanUp unsubscribes it.
        /// </summary>
        ErrorLogger _traceLogger;
        /// <summary>
        /// Retries the connection every second from OnStart; ConnectToServer disposes it and sets
        /// it to null once the driver has started, so later attempts stop.
        /// </summary>
        Timer _commTimer;
        /// <summary>
        /// Polls the host service every thirty seconds until CleanUp disposes it.
        /// </summary>
        Timer _checkServiceTimer;

        /// <summary>
        /// Becomes true only after the driver has connected in StartProcess; ConnectToServer does
        /// nothing while it is set, and CleanUp resets it.
        /// </summary>
        bool _loaded = false;

        public SynevioPeDriverService()
        {
            this.InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            lock (_lockObject)
            {
                try
                {
                    Logger.Instance.Logging = true;

                    string launchDebugger = ConfigurationManager.AppSettings["LaunchDebugger"];
                    string loggerEnabled = ConfigurationManager.AppSettings["Logging"];

                    // Only the exact value "1" turns these settings on; a missing key, "true" or
                    // "0" leaves them off.
                    if (!string.IsNullOrEmpty(launchDebugger) && launchDebugger.Equals("1"))
                    {
                        Debugger.Launch();
                    }

                    if (!string.IsNullOrEmpty(loggerEnabled) && loggerEnabled.Equals("1"))
                    {
                        Logger.Instance.Logging = true;
                    }

                    Logger.Instance.Log("Synevio Service Starting", "ServerComponent");            
                    bool crossFireServerRunning = false;

                    // Check if CrossFire Server is running
                    foreach (ServiceController service in ServiceController.GetServices())
                    {
                        // Only the first service with this exact name is looked at; if it is
                        // absent or in any state other than Running, the flag stays false.
                        if (service.ServiceName == "CrossFireServerComponentFramework")
                        {
                            if (service.Status == ServiceControllerStatus.Running)
                            {
                                crossFireServerRunning = true;
                            }

                            break;
                        }
                    }

                    // Both timers use a due time of zero, so the first connection attempt and the
                    // first host check start at once.
                    if (crossFireServerRunning)
                    {
                        // wait for connection with CCURE server
                        _commTimer = new Timer(this.ConnectToServer, null, 0, 1000);

                        // Check if CrossFire Server is running or not
                        _checkServiceTimer = new Timer(this.CheckCrossFireServer, null, 0, 30000);
                    }
                    else
                    {
                        // Without a running host service the service stops itself straight away
                        // instead of waiting for it.
                        OnStop();
                        Stop();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.Log("Exception: " + ex.StackTrace, "ServerComponent");
                }
            }
        }

        /// <summary>
        /// Called by the service control manager and by the self-stop paths in this class;
        /// exceptions from cleanup are logged and not rethrown.
        /// </summary>
        protected override void OnStop()
        { 
            lock (_lockObject)
            {
                try
                {
                    Logger.Instance.Log("Synevio Service Stopping", "ServerComponent");

                    CleanUp(false);
                }
                catch (Exception exception)
                {
                    Logger.Instance.Log("Exception: " + exception.StackTrace, "ServerComponent");
                }
            }
        }

        /// <summary>
        /// Subscribed in ConnectToServer once connected; losing the host connection stops the whole
        /// service rather than reconnecting.
        /// </summary>
        private void ClientServerConnection_LostServerCommunication(object sender, System.EventArgs e)
        { 
            lock (_lockObject)
            {
                try
                {
                    Logger.Instance.Log(SynevioReflection.GetCurrentMethod(), "ServerComponent");

                    OnStop();
                    Stop();
                }
                catch (Exception exception)
                {
                    Logger.Instance.Log(string.Format("Exception: {0}", exception.StackTrace), "ServerComponent");
                }
            }
        }

        /// <summary>
        /// Changes the level of a static TraceSwitch in the driver's type when the request names
        /// that type's assembly and the switch's display name.
        /// </summary>
        private void TraceSwitchEventHandler(string assemblyName, string switchName, int level)
        {
            try
            {
                if (!ReferenceEquals(_driverInstance, null))
                {
                    System.Type type = _driverInstance.GetType();
                    // The match is on the full assembly name, including version, culture and
                    // public key token, not the simple name.
                    if (type.Assembly.FullName == assemblyName)
                    {
                        // Only static fields declared directly on the driver's runtime type are
                        // searched, so switches held in base classes or other types are not
                        // reached.
                        FieldInfo[] fields = type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetField);

                        foreach (FieldInfo field in fields)
                        {
                            if (field.FieldType == typeof(TraceSwitch))
                            {
                                TraceSwitch switcher = null;
                                try
                                {
                                    // Get value on field (replace 'null' with an instance if not a static field)
                                    switcher = (TraceSwitch)type.InvokeMember(field.Name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetField, null, null, null);
                                }
                                catch (Exception)
                                {
                                    throw;
                                }

                                if (switcher != null)
                                {
                                    if (switcher.DisplayName == switchName)
                                    {
                                        // The integer maps onto the TraceLevel enum, so for
                                        // example 4 gives Verbose and 0 turns the switch Off.
                                        switcher.Level = (TraceLevel)level;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Instance.Log(string.Format("Exception: {0}", exception.StackTrace), "ServerComponent");
            }
        }

        // private Methods
        private void ConnectToServer(object state)
        {
            // Each timer tick is a full attempt; a false result from ConnectToServer leaves the
            // timer to try again one second later.
            lock (_lockObject)
            {
                Logger.Instance.Log(SynevioReflection.GetCurrentMethod(), "ServerComponent");

                try
                {
                    if (!_loaded)
                    {
                        if (ClientServerConnection.Instance.ConnectToServer())
                        {
                            ClientServerConnection.Instance.HeartBeat = true;
                            ClientServerConnection.LostServerCommunication -= ClientServerConnection_LostServerCommunication;
                            ClientServerConnection.LostServerCommunication += ClientServerConnection_LostServerCommunication;

                            this.StartProcess();

                            // Disposing the retry timer stops further connection attempts once the
                            // driver has started; until then the next tick tries again.
                            if (_loaded && !ReferenceEquals(_commTimer, null))
                            {
                                _commTimer.Dispose();
                                _commTimer = null;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.Log("Exception: " + ex.StackTrace, "ServerComponent");
                }
            }
        }

        /// <summary>
        /// Timer callback started by OnStart and fired every thirty seconds.
        /// </summary>
        private void CheckCrossFireServer(object state)
        {
            lock (_lockObject)
            {
                try
                {
                    Logger.Instance.Log(SynevioReflection.GetCurrentMethod(), "ServerComponent");

                    bool crossFireServerNotRunning = false;

                    // Check if CrossFire Server is running or not
                    foreach (ServiceController service in ServiceController.GetServices())
                    {
                        // The flag is set when the host service is listed but not Running, and
                        // only then does the service stop; a Running or unlisted host service
                        // leaves it running.
                        if (service.ServiceName == "CrossFireServerComponentFramework")
                        {
                            if (service.Status == ServiceControllerStatus.Running)
                            {
                                break;
                            }
                            else
                            {
                                crossFireServerNotRunning = true;
                                break;
                            }
                        }
                    }

                    if (crossFireServerNotRunning)
                    {
                        OnStop();
                        Stop();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.Log(string.Format("Exception: {0}", ex.StackTrace), "ServerComponent");
                }
            }
        }

        /// <summary>
        /// Runs while ConnectToServer holds the lock; if construction or Connect throws, the
        /// exception is logged and _loaded stays false.
        /// </summary>
        private void StartProcess()
        {
            lock (_lockObject)
            {
                try
                {
                    Logger.Instance.Log(SynevioReflection.GetCurrentMethod(), "ServerComponent");

                    // The logger is subscribed before the driver exists; level requests arriving
                    // in between are ignored because _driverInstance is still null.
                    _traceLogger = new ErrorLogger(true);
                    _traceLogger.TraceLevelUpdatedEvent += this.TraceSwitchEventHandler;

                    _driverInstance = new SynevioPeServerComponent();
                    _driverInstance.Connect();
                    _loaded = true;
                }
                catch (Exception exception)
                {
                    Logger.Instance.Log(string.Format("Exception: {0}", exception.StackTrace), "ServerComponent");
                }
            }
        }

        /// <summary>
        /// Always shuts the driver down, detaches the connection handler and disposes the
        /// connection; with restart false it also releases the trace logger and both timers.
        /// </summary>
        private void CleanUp(bool restart)
        {
            Logger.Instance.Log(SynevioReflection.GetCurrentMethod(), "ServerComponent");
            
            if (!ReferenceEquals(_driverInstance, null))
            {
                _driverInstance.Shutdown();
                _driverInstance = null;
            }

            if (!restart)
            {
                if (!ReferenceEquals(_traceLogger, null))
                {
                    _traceLogger.TraceLevelUpdatedEvent -= this.TraceSwitchEventHandler;
                    _traceLogger.Dispose();
                }

                if (!ReferenceEquals(_commTimer, null))
                {
                    _commTimer.Dispose();
                    _commTimer = null;
                }

                if (!ReferenceEquals(_checkServiceTimer, null))
                {
                    _checkServiceTimer.Dispose();
                    _checkServiceTimer = null;
                }
            }

            // Resetting _loaded lets a later ConnectToServer call start the driver again.
            _loaded = false;
            ClientServerConnection.LostServerCommunication -= this.ClientServerConnection_LostServerCommunication;
            ClientServerConnection.Instance.Dispose();
        }
    }
}
