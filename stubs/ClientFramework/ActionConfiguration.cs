// Stand-in for the platform's client framework (action configuration contract): plain replacement, not the real thing.
using System.Windows.Forms;

namespace SoftwareHouse.CrossFire.Common.Interfaces
{
    /// <summary>
    /// Configures an action for the action engine: Editor is shown to the user, Saving writes the
    /// choices into ActionObject (an exception's message stops the save), Details describes it.
    /// </summary>
    public interface IActionConfiguration
    {
        IActionExecutor ActionObject { get; set; }
        string Details { get; }
        Control Editor { get; }
        bool Saving();
    }
}
