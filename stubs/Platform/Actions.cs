// Stand-in for the platform's stock actions: plain replacement, not the real thing. Only the type
// is named by the client (the trigger grid's action constraints).
namespace SoftwareHouse.CrossFire.Common.Actions
{
    /// <summary>The platform action that activates an event.</summary>
    public class ActivateEvent
    {
    }
}
