// Stand-in for the platform's journal: plain in-memory replacement, not the real thing. Send()
// records the entry in Journaling2.Entries (and writes its line to Trace) so it can be read back.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SoftwareHouse.CrossFire.Common.Core;
using SoftwareHouse.CrossFire.Common.ObjectDefinitions;

namespace SoftwareHouse.CrossFire.Common.ObjectDefinitions
{
    public enum JournalLogProcessControlEnum { Data, NoJournalLog }

    public class FormatTagData
    {
        public FormatTagData(string tag)
        {
            Tag = tag;
        }

        public string Tag { get; }
    }

    /// <summary>Describes one kind of journal message; the members are overridden by the driver's formats.</summary>
    public class MessageFormatBase
    {
        public virtual int MessageId
        {
            get { return 0; }
        }

        public virtual string FormatKey
        {
            get { return string.Empty; }
        }

        public virtual string DefaultFormatString
        {
            get { return string.Empty; }
        }

        public virtual FormatTagData[] MessageItemTags
        {
            get { return new FormatTagData[0]; }
        }
    }
}

namespace SoftwareHouse.CrossFire.Common.Shared
{
    public abstract class JournalLogTypeBase
    {
        public abstract Type FormatBaseType { get; }

        public abstract string Name { get; }

        public abstract string ResourceName { get; }
    }
}

namespace SoftwareHouse.CrossFire.Common.Objects
{
    public class Journaling2
    {
        private static readonly List<Journaling2> SentEntries = new List<Journaling2>();
        private readonly List<KeyValuePair<string, object>> _messageItems = new List<KeyValuePair<string, object>>();

        public Journaling2(Type logType)
        {
            LogType = logType;
        }

        /// <summary>The entries sent so far, oldest first (a snapshot).</summary>
        public static IList<Journaling2> Entries
        {
            get
            {
                lock (SentEntries)
                {
                    return SentEntries.ToArray();
                }
            }
        }

        public Type LogType { get; }

        public DateTime MessageUTC { get; set; }

        public DateTime MessageDateTime { get; set; }

        public object PrimaryObject { get; set; }

        public ObjectKey PrimaryObjectKey { get; set; }

        public string PrimaryObjectName { get; set; }

        public object SecondaryObject { get; set; }

        public ObjectKey SecondaryObjectKey { get; set; }

        public string SecondaryObjectName { get; set; }

        public JournalLogProcessControlEnum PersistOption { get; set; }

        public bool NoForward { get; set; }

        public string MessageCodeName { get; private set; }

        public string MessageText { get; private set; }

        public int MessageCode { get; private set; }

        public IList<KeyValuePair<string, object>> MessageItems
        {
            get { return _messageItems.AsReadOnly(); }
        }

        public void AddMessageItem(string tag, object value)
        {
            _messageItems.Add(new KeyValuePair<string, object>(tag, value));
        }

        public void SetMessageCode(string codeName, string message, int code)
        {
            MessageCodeName = codeName;
            MessageText = message;
            MessageCode = code;
        }

        public void Send()
        {
            lock (SentEntries)
            {
                SentEntries.Add(this);
            }

            Trace.WriteLine(ToString());
        }

        public override string ToString()
        {
            return string.Format(
                "{0:yyyy-MM-dd HH:mm:ss} {1}{2}: {3} [{4} {5}] {6}",
                MessageDateTime,
                PrimaryObjectName,
                string.IsNullOrEmpty(SecondaryObjectName) ? "" : " (" + SecondaryObjectName + ")",
                MessageText,
                MessageCodeName,
                MessageCode,
                string.Join(", ", _messageItems.Select(i => i.Key + "=" + i.Value)));
        }
    }
}
