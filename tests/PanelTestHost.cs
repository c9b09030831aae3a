using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using PanelStandIn;

namespace Synevio.Tests
{
    /// <summary>
    /// Test helper: runs the panel stand-in (stubs/Panel) in this process on a free port of
    /// 127.0.0.1 (PIN 1234 unless given; AES with a key and IV). Type runs one of its console
    /// commands ("zone 1 active", "area 1 alarm", "log engineer-in", "silent", "answer" ...),
    /// Output holds every line it printed and WaitFor waits until a text shows up there.
    /// </summary>
    public sealed class PanelTestHost : IDisposable
    {
        private readonly LineWriter _output = new LineWriter();

        public PanelTestHost(string pin = "1234", string keyHex = null, string ivHex = null)
        {
            Panel = new StandInPanel(0, pin, keyHex, ivHex, _output);
            Panel.Start();
        }

        public StandInPanel Panel { get; }

        public int Port => Panel.Port;

        public string Output => _output.Text;

        public void Type(string line) => Panel.Execute(line);

        /// <summary>True once the panel printed the text (after the given output position, if any).</summary>
        public bool WaitFor(string text, int timeoutMs = 10000, int from = 0)
        {
            var watch = Stopwatch.StartNew();
            while (_output.Text.IndexOf(text, Math.Min(from, _output.Text.Length), StringComparison.Ordinal) < 0)
            {
                if (watch.ElapsedMilliseconds > timeoutMs) return false;
                Thread.Sleep(50);
            }
            return true;
        }

        public void Dispose() => Panel.Stop();

        private sealed class LineWriter : TextWriter
        {
            private readonly StringBuilder _text = new StringBuilder();

            public override Encoding Encoding => Encoding.UTF8;

            public string Text
            {
                get { lock (_text) return _text.ToString(); }
            }

            public override void Write(char value)
            {
                lock (_text) _text.Append(value);
            }

            public override void WriteLine(string value)
            {
                lock (_text) _text.AppendLine(value);
            }
        }
    }
}
