/*
 * Describes when a serial port monitor should fire: a MonitorType mode plus the one setting that
 * mode uses, which is a character count, an idle timeout or a character sequence. The constructors
 * leave the unused settings at 0 or empty, and every value can still be changed through the
 * properties.
 */
using System;

namespace Commander.Managed {
	public class SerialPortMonitorType {
		public enum MonitorType {
			NumberOfCharactersReceived,			/*!< Number Of Characters Received(Characters Length) */
			SequenceOfCharacterReceivedIncluded,/*!< Sequence Of Character Received(Included) */
			SequenceOfCharacterReceivedExcluded,/*!< Sequence Of Character Received(Excluded) */
			ConnectionBecomesIdle,				/*!< Connection Becomes Idle(Timeout) */
			PerCharacter,						/*!< Per Character */
		}

		private MonitorType _type;
		private string _sequenceOfCharacter;
		private int _numberOfCharactersExpecting;
		private int _idleTimeout;

		public SerialPortMonitorType() {
			_type = MonitorType.PerCharacter;
			_numberOfCharactersExpecting = 0;
			_idleTimeout = 0;
			_sequenceOfCharacter = String.Empty;
		}

		/// <summary>
		/// value is read by type: an int for NumberOfCharactersReceived or ConnectionBecomesIdle, a
		/// string for either sequence mode, and it is ignored for PerCharacter. A value of another
		/// type makes the cast throw.
		/// </summary>
		public SerialPortMonitorType(MonitorType type, object value) {
			_type = type;
			_numberOfCharactersExpecting = 0;
			_idleTimeout = 0;
			_sequenceOfCharacter = String.Empty;

			switch (_type) {
				case MonitorType.NumberOfCharactersReceived:
					_numberOfCharactersExpecting = (int)value;
					break;
				case MonitorType.ConnectionBecomesIdle:
					_idleTimeout = (int)value;
					break;
				case MonitorType.SequenceOfCharacterReceivedIncluded:
				case MonitorType.SequenceOfCharacterReceivedExcluded:
					_sequenceOfCharacter = (string)value;
					break;
			}
		}

		public MonitorType type {
			get { return _type; }
			set { _type = value; }
		}

		public String sequenceOfCharacter {
			get { return _sequenceOfCharacter; }
			set { _sequenceOfCharacter = value; }
		}

		public int numberOfCharacterExpecting {
			get { return _numberOfCharactersExpecting; }
			set { _numberOfCharactersExpecting = value; }
		}

		public int idleTimeout {
			get { return _idleTimeout; }
			set { _idleTimeout = value; }
		}
	}
}
