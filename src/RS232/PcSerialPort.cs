/*
 * A serial port that raises PropertyChanged when its SerialInput or SerialOutput buffer is
 * replaced, with fixed line settings applied in the constructor.
 */
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;
using System.IO.Ports;

namespace Web99.RS232
{
    public class PcSerialPort : SerialPort, INotifyPropertyChanged
    {
        private byte[] _serialInput;
        private byte[] _serialOutput;

        /// <summary>
        /// EncodingStatus and EncodedCommand are plain fields, so changing them raises no
        /// PropertyChanged.
        /// </summary>
        public bool EncodingStatus;
        public string EncodedCommand = string.Empty;

        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copying the event to a local first means that a subscriber removed on another thread
            // between the null check and the call cannot lead to a call through null.
            var handler = PropertyChanged;

            if (handler != null)
                handler(this, e);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        public byte[] SerialInput
        {
            get { return _serialInput; }
            set
            {
                // Arrays compare by reference: assigning a new array with the same bytes still
                // notifies, while changing bytes inside the current array does not.
                if (value != _serialInput)
                {
                    _serialInput = value;
                    OnPropertyChanged("SerialInput");
                }
            }
        }

        public byte[] SerialOutput
        {
            get { return _serialOutput; }
            set
            {
                if (value != _serialOutput)
                {
                    _serialOutput = value;
                    OnPropertyChanged("SerialOutput");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public PcSerialPort(IContainer container) : base(container)
        {
            Encoding = Encoding.ASCII;
            RtsEnable =  true;
            DtrEnable = false;
            BaudRate = 9600;
            DataBits = 8;
            Handshake = Handshake.None;
            Parity = Parity.None;
        }
    }
}
