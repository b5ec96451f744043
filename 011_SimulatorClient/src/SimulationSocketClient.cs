using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Threading;

namespace SimulatorClient {
	public delegate void ErrorResetCallback();

	internal class SimulationSocketClient {
		public MonitorWriter writer_;
		public MonitorWriter errorWriter_;
		public MonitorWriter chartWriter_;
		public ErrorResetCallback reset_;
		public NetworkStream monitorStream_;
		public Thread monitor_;

		private string host_;
		public int commandPort_ = 60000;
		public int monitorPort_ = 60001;
		public SimulationSocketClient() {
		}

		public SimulationSocketClient(string host, int commandPort, int monitorPort) {
			host_ = host;
			commandPort_ = commandPort;
			monitorPort_ = monitorPort;
		}

		public string sendCommand(string command) {
			try {
				TcpClient client;
				if (host_ == null || host_ == "localhost") {
					// Null and "localhost" both connect to the local machine.
					client = new TcpClient("localHost", commandPort_);
				} else {
					client = new TcpClient(host_, commandPort_);
				}

				NetworkStream stream = client.GetStream();
				StreamWriter writer = new StreamWriter(stream);
				StreamReader reader = new StreamReader(stream);

				// Send the message to the connected TcpServer. 
				Console.WriteLine("Sending command");
				writer.Write(command);
				writer.Flush();

				// Reads at most 100 characters in one call, so a longer or split reply is cut off.
				char[] response = new char[100];
				// Get the response from the server.
				int count = reader.Read(response, 0, 100);
				Console.WriteLine("Response: " + new string(response, 0, count));

				reader.Close();

				return new string(response, 0, count);
			} catch (Exception error) {
				Console.Write(error.Message);
			}
			return "";
		}

		public void monitor(MonitorWriter writer, MonitorWriter errorWriter, MonitorWriter charWriter, ErrorResetCallback reset) {
			writer_ = writer;
			errorWriter_ = errorWriter;
			chartWriter_ = charWriter;
			reset_ = reset;
            // Monitoring runs on its own thread, so the writers are called off the UI thread.
            monitor_ = new Thread(new ThreadStart(simulationMonitor));
			monitor_.Start();
		}
		public void closeMonitor() {
			if (monitor_ != null) {
				// Abort is what ends a read blocked on the monitor stream; closing the stream
				// alone may not wake it.
				monitor_.Abort();
			}
			if (monitorStream_ != null) {
				monitorStream_.Close();
			}
		}
		public void waitForMonitor() {
			if (monitor_ != null) {
				monitor_.Join();
			}
		}

		private void simulationMonitor() {
			try {
				TcpClient client = null;
				bool connected = false;
				int count = 0;
				// Up to four attempts, 500 ms apart, about two seconds before giving up.
				while (!connected && count < 4) {
					try {
						if (host_ == null || host_ == "localhost") {
							client = new TcpClient("localHost", monitorPort_);
						} else {
							Dns.GetHostEntry(host_);
							client = new TcpClient(host_, monitorPort_);
						}
						connected = true;
					} catch (Exception exp) {
						string message = exp.Message;
						Thread.Sleep(500);
						count++;
					}
				}
				// After four failures client stays null; the UI is told and reset, and the thread
				// ends.
				if (client == null) {
					writer_("Couldn't connect to server.\n");
					reset_();
					return;
				}

				monitorStream_ = client.GetStream();
				StreamReader reader = new StreamReader(monitorStream_);

				string status;
				StringBuilder pending = new StringBuilder();
				char[] buffer = new char[100];
				int act = 0;
				do {
					// this can block forever but the thread.abort catches that
					// a bit ugly but seems to work
					// if the read blocks, closing the form will throw a forced termination error
					act = reader.Read(buffer, 0, 100);
					status = new string(buffer,0,act);
					if (status != null) {
						if (status.Contains("\n")) {
							string[] records = status.Split('\n');
							for (int i=0; i < records.GetLength(0); i++) {
								pending.Append(records[i]);
								// The last split piece has no newline after it, so it stays in
								// pending and joins the next read; empty lines are dropped.
								if (pending.Length > 0 && i != records.GetLength(0)-1) {
									ProcessRecord(pending.ToString());
									pending.Remove(0, pending.Length);
								}
							}
						} else {
							pending.Append(status);
						}		
					}
				} while (status != null && act != 0);
			} catch (Exception exp) {
				string message = exp.Message;
			}
		}
		
		/// <summary>
		/// Route incoming records to appropriate
		/// monitor panel.
		/// </summary>
		/// <param name="record">
		/// simulation record type: 
		/// 2 = simulation active
		/// 1 = trace record
		/// e = error message
		/// anything else is shown as it is
		/// [e.g. e: message]
		/// </param>
		private void ProcessRecord(string record) {
			if (record.StartsWith("2:")) {
				return; // Simulation active
			} else if (record.StartsWith("1:")) {
				// this is a trace record that should be displayed and charted
				string sub = record.Substring(2);
				string[] parts = sub.Split(',');
				// Field 2 of a trace record is skipped; at least six comma-separated fields are
				// expected, or indexing throws.
				string data = string.Format("Replicate: {0}, Population: {1}, time step: {2}, group members: {3}, floaters: {4}\n",
					parts[0], parts[1],parts[3],parts[4],parts[5]);
				writer_(data);
				// The chart gets the whole trace payload without the "1:" prefix.
				chartWriter_(record.Substring(2));
			} else if (record.StartsWith("e:")) {
				// this is an error, and should be sent to
				//  the logged messages
				errorWriter_(string.Format("{0}\n", record.Substring(2)));
			} else {
				// This is something we haven't catalogued and should just 
				// show everything
				writer_(string.Format("{0}\n", record));
			}
		}
	}
}
