// Stand-in for the platform's action engine interfaces: plain replacement, not the real thing.
namespace SoftwareHouse.CrossFire.Common.Interfaces
{
    /// <summary>What the action engine runs.</summary>
    public interface IActionExecutor
    {
        void Execute();
    }

    /// <summary>An action the engine runs on the server.</summary>
    public interface IServerAction : IActionExecutor
    {
    }
}
