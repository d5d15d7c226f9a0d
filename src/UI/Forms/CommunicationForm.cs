using System;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using Web99.Properties;
using Web99.RS232;

namespace Web99.UI.Forms
{
    /// <summary>
    /// Chooses the serial port of the session, opens and closes it, and logs the bytes that pass
    /// through it while the form is open.
    /// </summary>
    public partial class CommunicationForm : Form
    {
        private readonly Web99Session _session;

        public CommunicationForm(Web99Session session)
        {
            InitializeComponent();
            _session = session;

            ComboBox_Port.Items.Add(Resources.CommunicationForm_CommunicationForm_Select___);
            ComboBox_Port_Update();

            if (_session.SerialPort.IsOpen)
            {
                ComboBox_Port.SelectedItem = _session.SerialPort.PortName;
                Button_Connection.Text = Resources.CommunicationForm_Button_Connection_Click_Disconnect;
            }
            else
            {
                Button_Connection.Text = Resources.CommunicationForm_Button_Connection_Click_Connect;
            }

            _session.SerialPort.PropertyChanged += SerialPort_PropertyChanged;
        }

        /// <summary>
        /// Reads the machine's serial ports again; the first entry, "&lt;Select port&gt;", stays.
        /// </summary>
        private void ComboBox_Port_Update()
        {
            while (ComboBox_Port.Items.Count > 1)
            {
                ComboBox_Port.Items.RemoveAt(1);
            }
            ComboBox_Port.Items.AddRange(SerialPort.GetPortNames());
            ComboBox_Port.Items.Add(Resources.CommunicationForm_ComboBox_Port_Update_Recheck_ports);
            ComboBox_Port.SelectedIndex = 0;
        }

        private void ComboBox_Port_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Equals(ComboBox_Port.SelectedItem, Resources.CommunicationForm_ComboBox_Port_Update_Recheck_ports))
            {
                ComboBox_Port_Update();
            }
        }

        private void Button_Connection_Click(object sender, EventArgs e)
        {
            if (_session.SerialPort.IsOpen)
            {
                _session.SerialPort.Close();
                Log.Info(string.Format("{0} closed.", _session.SerialPort.PortName));
                Button_Connection.Text = Resources.CommunicationForm_Button_Connection_Click_Connect;
                return;
            }

            // The first and the last entry name no port.
            if (ComboBox_Port.SelectedIndex < 1 || ComboBox_Port.SelectedIndex == ComboBox_Port.Items.Count - 1)
            {
                return;
            }

            try
            {
                _session.SerialPort.PortName = (string)ComboBox_Port.SelectedItem;
                _session.SerialPort.Open();
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                Log.Error(ex.Message);
                return;
            }

            Log.Info(string.Format("{0} open at {1} baud.", _session.SerialPort.PortName, _session.SerialPort.BaudRate));
            Button_Connection.Text = Resources.CommunicationForm_Button_Connection_Click_Disconnect;
        }

        /// <summary>
        /// Protocol appends every byte read or written to SerialInput or SerialOutput; the newest
        /// one is logged.
        /// </summary>
        private void SerialPort_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var port = (PcSerialPort)sender;
            if (e.PropertyName == "SerialInput")
            {
                Log.Received(port.SerialInput[port.SerialInput.Length - 1].ToString("X2"));
            }
            else if (e.PropertyName == "SerialOutput")
            {
                Log.Sent(port.SerialOutput[port.SerialOutput.Length - 1].ToString("X2"));
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The port outlives this form, so its notifications must stop reaching the closed log.
            _session.SerialPort.PropertyChanged -= SerialPort_PropertyChanged;
            base.OnFormClosed(e);
        }
    }
}
