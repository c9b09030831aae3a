/*
 * Entry point for a Windows service executable: when the service control manager starts it, it
 * runs SynevioPeDriverService, and when run interactively it installs or uninstalls itself from
 * the command-line switch or shows usage help.
 */
using System.Configuration.Install;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;

namespace Synevio.NextGenConnectedProgram.Intrusion.Server
{
    public static class Program
    {
        /// <summary>
        /// The main method used to start the service.
        /// </summary>
        /// <param name="args">Number and type of input parameters.</param>
        private static void Main(string[] args)
        {
            // UserInteractive is false under the service control manager, and ServiceBase.Run
            // blocks there until the service stops.
            if (!System.Environment.UserInteractive)
            {
                ServiceBase.Run(new ServiceBase[] { new SynevioPeDriverService() });
                return;
            }

            // All arguments are joined and lowercased, so "--INSTALL" matches, while "--install x"
            // becomes "--installx" and no arguments gives an empty string, both falling to the
            // usage message.
            switch (string.Concat(args).ToLower())
            {
                case "--install":
                    // The executable's own path is handed to the installer utility so that it
                    // processes the installers in this assembly.
                    ManagedInstallerClass.InstallHelper(new string[] { Assembly.GetExecutingAssembly().Location });
                    break;

                case "--uninstall":
                    // The "/u" switch puts the installer utility into uninstall mode for the same
                    // assembly.
                    ManagedInstallerClass.InstallHelper(new string[] { "/u", Assembly.GetExecutingAssembly().Location });
                    break;

                default:
                    StringBuilder buffer = new StringBuilder();
                    buffer.Append("This application is a Windows Service and needs to be installed.\n");
                    buffer.Append("It is part of the CCURE9000 Component Framework and is used to ");
                    buffer.Append("communicate with the Synevio Premier Elite intrusion panels.\n\n");
                    buffer.Append("Install this service application with the following syntax:\n");
                    buffer.Append("Synevio.NextGenConnectedProgram.Intrusion.Server.exe --install\n\n");
                    buffer.Append("Un-install this service application with the following syntax:\n");
                    buffer.Append("Synevio.NextGenConnectedProgram.Intrusion.Server.exe --uninstall\n\n");
                    MessageBox.Show(
                        buffer.ToString(),
                        "Synevio Premier Elite Windows Service Application",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    break;
            }
        }
    }
}
