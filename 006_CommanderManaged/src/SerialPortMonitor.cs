/*
 * Wraps a SerialPort, buffers the characters it receives and calls OnTrigger with the buffered
 * text once the condition in the monitor type is met. That condition is a character count, a
 * closing sequence that is kept or stripped, each single character, or an idle timeout. Instances
 * can be registered in a static dictionary keyed by an IntPtr, so code holding only the key can
 * find them; every pool access locks that dictionary. Port settings, encoding and monitor type
 * must be set before Open, because Open applies the encoding, subscribes the receive handler and
 * creates the idle timer. The buffer is shared by the receive handler and the timer callback,
 * which run on different threads, and it is cleared after each trigger.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Threading.Timer;
using System.Text;

namespace Commander.Managed
{
    public class SerialPortMonitor
        {
            #region Enclosing objects Object Pool for nativa obnjects comunication
            // Object Pool that will contain all objects
            static Dictionary<IntPtr, SerialPortMonitor> _objectPool = new Dictionary<IntPtr, SerialPortMonitor>();
            #endregion
            
            #region Private data members for comms objects Public and constructors
                IntPtr _key;                        // Key to this instance in the object pool
                SerialPort _port;                   // The SerialPort instance to perform the comms
                /// <summary>
                /// Null means the port keeps its own default encoding; a value set here only takes
                /// effect at the next Open.
                /// </summary>
                Encoding _encoding;                
                SerialPortMonitorType _type;        // Monitor type. Trigger condition
                /// <summary>
                /// Both the receive handler and the timer callback lock on this builder itself
                /// before touching it.
                /// </summary>
                StringBuilder _receivedString;      // Buffer for storing received dta
                /// <summary>
                /// Created only by Open, and only in idle mode with a positive timeout; it stays
                /// idle until the receive handler schedules it.
                /// </summary>
                Timer _timer;                       // Timer for trigger by connection becomes idle

                public static string[] GetPortNames()
                {
                    return SerialPort.GetPortNames();
                }

                /// <summary>
                /// Returns true only if the port can be opened and closed. A port held by another
                /// program also returns false, because SystemException covers the access, IO and
                /// argument errors that Open can throw.
                /// </summary>
                public static bool IsAvailable(string portName)
                {
                    SerialPort port = new SerialPort(portName);
                    try
                    {
                        port.Open();
                        port.Close();
                        return true;
                    }
                    catch (SystemException)
                    {
                        // Thrown when the serial port does not exist
                    }
                    return false;
                }

                /// <summary>
                /// Returns null for a key that was never added or has been removed.
                /// </summary>
                public static SerialPortMonitor GetItemFromObjectPool(IntPtr key)
                {
                        lock (_objectPool)
                        {
                            return _objectPool.ContainsKey(key) ? _objectPool[key] : null;
                        }
                }

                /// <summary>
                /// This constructor does not register the instance; call AddToObjectPool afterwards
                /// if a lookup by key is needed.
                /// </summary>
                public SerialPortMonitor(IntPtr key)
                {
                    _key = key;
                    _port = new SerialPort();
                    _type = new SerialPortMonitorType();
                    _receivedString = new StringBuilder();
                }

                /// <summary>
                /// With addToPool set, an instance already stored under the same key is replaced by
                /// this one.
                /// </summary>
                public SerialPortMonitor(IntPtr key, bool addToPool)
                {
                    _key = key;
                    _port = new SerialPort();
                    _type = new SerialPortMonitorType();
                    _receivedString = new StringBuilder();
                    if (addToPool)
                    {
                        lock (_objectPool) {    // Thread safety!
                            _objectPool[key] = this; // Place this instance in the object pool
                        }
                    }
                }

            #endregion
            #region Properties
                /// <summary>
                /// Changing the key does not move an existing pool entry, because AddToObjectPool
                /// and RemoveFromObjectPool both use the current key. Change it only while the
                /// instance is out of the pool.
                /// </summary>
                public IntPtr key
                {
                    get { return _key;  }
                    set { _key= value; }
                }

                /// <summary>
                /// Reads 0 when no encoding was set. The setter lets Encoding.GetEncoding throw for
                /// a code page it does not know.
                /// </summary>
                public int EncodingCodePage
                {
                    get
                    {
                        if (_encoding == null)
                        {
                            return 0;
                        }
                        return (_encoding.CodePage);
                    }

                    set
                    {
                        _encoding = Encoding.GetEncoding(value);
                    }
                }

                public bool Isopened
                {
                    get
                    {
                        return _port.IsOpen;
                    }
                }

                /// <summary>
                /// A new type set while the port is open changes the rule for the following
                /// characters. An idle timer, however, exists only if idle mode was already chosen
                /// before Open.
                /// </summary>
                public SerialPortMonitorType MonitorType
                {
                    get 
                    {
                        lock (_type)
                        {
                            return _type; 
                        }
                    }
                    set
                    {
                        lock (_type)
                        {
                            _type = value;
                        }
                    }
                }

                // Properties of the port
                #region SerialPort

                public string PortName
                {
                    // SerialPort refuses a new PortName while the port is open, so set it before
                    // Open.
                    get { return _port.PortName; }
                    set { _port.PortName = value; }
                }

                public int BaudRate
                {
                    get { return _port.BaudRate; }
                    set { _port.BaudRate = value; }
                }

                public Parity Parity
                {
                    get { return _port.Parity; }
                    set { _port.Parity = value; }
                }

                public int DataBits
                {
                    get { return _port.DataBits; }
                    set { _port.DataBits = value; }
                }

                public StopBits StopBits
                {
                    get { return _port.StopBits; }
                    set { _port.StopBits = value; }
                }

                public Handshake Handshake
                {
                    get { return _port.Handshake; }
                    set { _port.Handshake = value; }
                }
                #endregion
            #endregion

            #region My SerialPort Instance management functions and object pool management
                /// <summary>
                /// Stores this instance under its current key, replacing any instance already
                /// stored there.
                /// </summary>
                public void AddToObjectPool()
                {
                    lock (_objectPool)
                    {
                        _objectPool[_key] = this;
                    }
                }

                /// <summary>
                /// Removes whatever entry sits under the current key; an absent key is ignored.
                /// </summary>
                public void RemoveFromObjectPool()
                {
                    lock (_objectPool)
                    {
                        _objectPool.Remove(_key);
                    }
                }
            #endregion

            #region Open / Close the port
            /// <summary>
            /// An already open port is closed and reopened. The ReadExisting call and the buffer
            /// reset drop any bytes received before the handler is attached, so the first trigger
            /// sees only new data.
            /// </summary>
            public bool Open()
            {
                if (Isopened)
                {
                    Close();
                }

                _port.Open();
                _port.ReadExisting();
                _receivedString.Length = 0;

                _port.DataReceived += new SerialDataReceivedEventHandler(OnSerialDataReceived);
                
                // After opened the port, I may to set up the encoding --> In order to avoid
                // the exception thwon by the SerialPort instance
                if (_encoding != null)
                {
                    _port.Encoding = _encoding;
                }

                // Timer(callback) starts with no due time, so it never fires until the receive
                // handler calls Change.
                if (_port.IsOpen && _type.type == SerialPortMonitorType.MonitorType.ConnectionBecomesIdle && _type.idleTimeout > 0)
                {
                    _timer = new Timer(OnTimer);
                }

                return _port.IsOpen;
            }

            /// <summary>
            /// Assigns the settings in order and then opens. Call it only on a closed port, because
            /// the PortName assignment runs before Open gets to close anything.
            /// </summary>
            public bool Open(string portName, int baudRate, int dataBits, Parity parity,
                StopBits stopBits, Handshake handShake)
            {
                PortName = portName;
                BaudRate = baudRate;
                DataBits = dataBits;
                Parity = parity;
                StopBits = stopBits;
                Handshake = handShake;
                return Open();
            }

            /// <summary>
            /// Any SystemException from disposing the timer or closing the port is swallowed, so
            /// Close never throws from these calls.
            /// </summary>
            public void Close()
            {
                try
                {
                    if (_timer != null)
                    {
                        _timer.Dispose();
                    }
                    _port.Close();
                }
                catch (SystemException)
                {
                }
            }
            #endregion Open Close the port

            #region Write to port
            /// <summary>
            /// Sends the text through the port's current encoding; SerialPort throws if the port is
            /// not open.
            /// </summary>
            public void WriteString(string strToSend)
            {
                _port.Write(strToSend);
            }
            #endregion

            #region Events

            /// <summary>
            /// The buffer is cleared only when a subscriber exists. Holding the buffer lock while
            /// calling subscribers keeps the receive handler and the timer from appending or firing
            /// at the same time.
            /// </summary>
            private void FireTriggerEvent()
            {
                if (OnTrigger != null)
                {
                    lock (_receivedString)
                    {
                        OnTrigger(this, new SerialPortMonitorTriggerEventArgs(_receivedString.ToString()));
                        _receivedString.Length = 0;
                    }
                }
            }

            // Events management for this instance been comunicating
            #region On Trigger

            public delegate void OnTriggerEventHandler(object sender, SerialPortMonitorTriggerEventArgs args);
            /// <summary>
            /// A public delegate field that callers assign or combine. While it is null the receive
            /// loop does not run, so data read from the port is discarded.
            /// </summary>
            public OnTriggerEventHandler OnTrigger;

            /// <summary>
            /// Runs on a SerialPort worker thread. The loop tests the condition after each
            /// character, so one read can fire several triggers. For example, with a count of 3 and
            /// the input "ABCDEFG", subscribers get "ABC" and then "DEF", and "G" stays buffered.
            /// </summary>
            private void OnSerialDataReceived(object sender, SerialDataReceivedEventArgs args)
            {
                string bufferIn = _port.ReadExisting();

                for (int i = 0; i < bufferIn.Length && OnTrigger != null; i++)
                {
                    bool trigger = false;

                    lock (_receivedString)
                    {
                        _receivedString.Append(bufferIn[i]);
                    }

                    lock (_type)
                    {
                        switch (_type.type)
                        {
                            case SerialPortMonitorType.MonitorType.NumberOfCharactersReceived:
                                // A count of 0 or less makes every character fire its own trigger.
                                if (_receivedString.Length >= _type.numberOfCharacterExpecting)
                                {
                                    trigger = true;
                                }
                                break;

                            case SerialPortMonitorType.MonitorType.SequenceOfCharacterReceivedIncluded:
                            case SerialPortMonitorType.MonitorType.SequenceOfCharacterReceivedExcluded:
                                {
                                    bool Excluded = false;
                                    if (_type.type == SerialPortMonitorType.MonitorType.SequenceOfCharacterReceivedExcluded)
                                    {
                                        Excluded = true;
                                    }

                                    // Looking for the sequence
                                    // The sequence is the last received data !!!
                                    if (_receivedString.Length >= _type.sequenceOfCharacter.Length &&
                                        _receivedString.ToString().EndsWith(_type.sequenceOfCharacter))
                                    {
                                        trigger = true;
                                        if (Excluded)
                                        {
                                            // Remove the delimiter
                                            _receivedString.Length -= _type.sequenceOfCharacter.Length;
                                        }
                                    }
                                }
                                break;

                            case SerialPortMonitorType.MonitorType.ConnectionBecomesIdle:
                                // Update the timer
                                if (_timer != null)
                                {
                                    // A due time of idleTimeout with period 0 gives a single shot,
                                    // and each new character pushes it back. With a timeout of
                                    // 100, subscribers get the whole burst 100 ms after its last
                                    // character. If no timer exists, this mode never triggers.
                                    _timer.Change(_type.idleTimeout, 0);
                                }
                                break;

                            case SerialPortMonitorType.MonitorType.PerCharacter:
                                trigger = true;
                                break;

                            default:
                                break;
                        }
                    }

                    // The trigger fires after the _type lock is released, so subscribers run while
                    // holding only the buffer lock.
                    if (trigger)
                    {
                        FireTriggerEvent();
                    }
                }
            }
            #endregion On Trigger
            #region Timer Event
            /// <summary>
            /// Runs on a thread-pool thread once the idle time has passed, and passes whatever has
            /// been buffered since the last trigger.
            /// </summary>
            private void OnTimer(object state)
            {
                FireTriggerEvent();
            }
            #endregion
            #endregion
    }
}
