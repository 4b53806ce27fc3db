/*
 * Event data holding one string, set by the constructor and exposed read-only.
 */
using System;

namespace Commander.Managed {
	public class SerialPortMonitorTriggerEventArgs : EventArgs {
		public SerialPortMonitorTriggerEventArgs(string theString) {
			_theString = theString;
		}
		public string theString {
			get { return _theString; }
		}

		private string _theString;
	}
}
