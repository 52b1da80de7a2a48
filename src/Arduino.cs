using System;
using System.IO.Ports;

namespace ArduinoFace
{
    public enum ArduinoType
    {
        Mega2560, 
        MKR1000,
        Pro,
        Nano,
        Fio,
        Lilypad,
        Esplora,
        One0One,
        Uno,
        MegaADK,
        Leanardo,
        Zero,
        Yun,
        Micro,
        Other
    }

    public class GotSerialDataEventArgs
    {
        public string Data { get; set; }
    }
    public class Arduino
    {
        SerialPort port;
        public ArduinoType Type { get; internal set; }
        public delegate void GotData(SerialPort sender, GotSerialDataEventArgs e);

        public event GotData RecievedData = null;

        public Arduino(ArduinoType t)
        {
            port = new SerialPort();
            Type = t;
        }

        public void SendData(object data)
        {
            // WriteLine appends the port's NewLine, so the board must read line by line.
            port.WriteLine(data.ToString());
        }

        public bool BeginSerial(int COM, int BAUD)
        {
            // COM 3 gives "COM3"; the number is not range-checked.
            port.PortName = "COM" + COM;
            port.BaudRate = BAUD;
            port.Open();
            // Subscribed after Open, and again on every call, so calling BeginSerial twice
            // delivers each event twice.
            port.DataReceived += Port_DataReceived;
            return port.IsOpen;
        }

        private void Port_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            // Runs on the port's worker thread, so listeners are called off the UI thread.
            // ReadLine blocks until a full NewLine-terminated line arrives; every line already
            // received is read, as one DataReceived call may stand for several.
            while (RecievedData != null && port.BytesToRead > 0)
                RecievedData?.Invoke(port, new GotSerialDataEventArgs() {  Data = port.ReadLine() });
        }
    }
}
