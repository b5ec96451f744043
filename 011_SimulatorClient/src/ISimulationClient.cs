/*
 * Declares a text-callback delegate, a five-value legend position enum, and a command-and-monitor
 * client interface.
 */
namespace SimulatorClient {
	public delegate void MonitorWriter(string text);

	public enum LegendPosition {none, upperleft, upperright, lowerright, lowerleft}

	public interface ISimulationClient {
		string setCommand(string command);
		void monitor(MonitorWriter writer);
		void closeMonitor();
	}
}
