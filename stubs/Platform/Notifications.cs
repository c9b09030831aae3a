// Stand-in for the platform's web-service notification types: plain replacement, not the real thing.
using System.Globalization;

namespace SoftwareHouse.CrossFire.Common.Core
{
    public interface INotifier
    {
        object OptimizedObject { get; }
    }

    public interface IWSNotification
    {
        WSNotification ExtractWSNotification(INotifier sender, CultureInfo culture);
    }

    public class WSNotification
    {
        public WSNotification(object optimizedObject, string notificationType)
        {
            OptimizedObject = optimizedObject;
            NotificationType = notificationType;
        }

        public object OptimizedObject { get; }

        public string NotificationType { get; }
    }
}
