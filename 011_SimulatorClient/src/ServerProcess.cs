using System.Diagnostics;

namespace SimulatorClient {
	// Added this class so the Simulation Socket Client is accessible to the monitor.
	class ServerProcess : Process {
		/// <summary>
		/// Public field so code holding the process can reach the socket client that talks to it.
		/// </summary>
		public SimulationSocketClient _simClient;
	}
}
