using System.Threading;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Controllers;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol;

namespace Synevio.NextGenConnectedProgram.Intrusion.Server
{
    /// <summary>
    /// Queues a packet on a controller after a delay, e.g. to read the area flags once an arm has taken effect.
    /// </summary>
    internal sealed class DelayedPacket
    {
        private readonly TcController _controller;
        private readonly TcPacket _packet;
        private readonly int _delaySeconds;

        public DelayedPacket(TcController controller, TcPacket packet, int delaySeconds)
        {
            _controller = controller;
            _packet = packet;
            _delaySeconds = delaySeconds;
        }

        public void Start()
        {
            Thread.Sleep(_delaySeconds * 1000);
            if (_controller.Queue != null)
            {
                _controller.AddQueuePacket(_packet);
            }
        }
    }
}
