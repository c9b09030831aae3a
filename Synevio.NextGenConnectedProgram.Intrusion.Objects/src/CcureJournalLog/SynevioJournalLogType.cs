/*
 * Registers the journal log type: Journaling2 entries created with it use SynevioJournalFormatBase
 * for formatting, carry the name SynevioJournal and read text resources from the assembly's
 * Properties.Resources.
 */
namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.CcureJournalLog
{
    using System;
    using SoftwareHouse.CrossFire.Common.Shared;
    using Synevio.NextGenConnectedProgram.Intrusion.Objects;

    public class SynevioJournalLogType : JournalLogTypeBase
    {
        public override Type FormatBaseType
        {
            get
            {
                    return typeof(SynevioJournalFormatBase);

            }
        }

        public override string Name
        {
            get
            {
                return "SynevioJournal";
            }
        }

        public override string ResourceName
        {
            get
            {
                // For an assembly named A this yields A.Properties.Resources.
                return GetType().Assembly.GetName().Name + ".Properties.Resources";
            }
        }
    }
}
