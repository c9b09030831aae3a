// Stand-in for the platform's client framework (its own images): blank placeholders, not the real images.
using System.Drawing;

namespace SoftwareHouse.NextGen.Client.ClientComponents.Properties
{
    /// <summary>The host's stock state images, each a blank 16x16 bitmap.</summary>
    public static class Resources
    {
        /// <summary>
        /// Each read builds a new blank bitmap, so every state image looks the same and no state
        /// can be told apart by its picture.
        /// </summary>
        private static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        public static Bitmap inputActive { get { return Blank(); } }
        public static Bitmap inputArmed1 { get { return Blank(); } }
        public static Bitmap inputDisarmed1 { get { return Blank(); } }
        public static Bitmap inputSupervisionError1 { get { return Blank(); } }
        public static Bitmap inputOffline1 { get { return Blank(); } }
        public static Bitmap inputUnknown { get { return Blank(); } }
        public static Bitmap panelOffline1 { get { return Blank(); } }
        public static Bitmap panelUnknown { get { return Blank(); } }
        public static Bitmap panelDisabled { get { return Blank(); } }
        public static Bitmap panelOnline1 { get { return Blank(); } }
        public static Bitmap panelDownloadInProgress { get { return Blank(); } }
        public static Bitmap IntrusionZoneArmed { get { return Blank(); } }
        public static Bitmap IntrusionZoneDisarmed { get { return Blank(); } }
        public static Bitmap IntrusionZoneUnknown { get { return Blank(); } }
        public static Bitmap IntrusionZoneViolated { get { return Blank(); } }
    }
}
