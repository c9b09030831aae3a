// Stand-in for the platform's server component host types: plain replacement, not the real thing.
// ErrorLogger writes its entries to the console.
using System;
using System.Diagnostics;

namespace SoftwareHouse.CrossFire.Common.Core
{
    /// <summary>A driver the platform starts with Connect and stops with Shutdown.</summary>
    public abstract class ServerComponent
    {
        public abstract void Connect();

        public abstract void Shutdown();

        public abstract bool Heartbeat();

        public abstract string WindowsSerivceName { get; }

        public abstract bool RunAsWindowsSerivce { get; }
    }

    public delegate void TraceLevelUpdatedEventHandler(string assemblyName, string switchName, int level);

    public class ErrorLogger : IDisposable
    {
        private readonly string _title;

        public ErrorLogger(string title)
        {
            _title = title;
        }

        /// <summary>A logger that listens for trace level requests (never raised by the stand-in).</summary>
        public ErrorLogger(bool listenForTraceLevels)
            : this(AppDomain.CurrentDomain.FriendlyName)
        {
        }

        public event TraceLevelUpdatedEventHandler TraceLevelUpdatedEvent;

        public void WriteLogEntry(string message)
        {
            WriteLogEntry(message, EventLogEntryType.Information);
        }

        public void WriteLogEntry(string message, EventLogEntryType entryType)
        {
            Console.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1} [{2}] {3}", DateTime.Now, _title, entryType, message);
        }

        public void Dispose()
        {
        }
    }
}
