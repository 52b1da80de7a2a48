/*
 * Opens serial port args[0] at 9600 baud, prints each received line, sends the remaining
 * arguments, then waits a second before exiting.
 */
#:project src/ArduinoFace.csproj
using ArduinoFace;

var arduino = new Arduino(ArduinoType.Uno);
arduino.RecievedData += (sender, e) => Console.WriteLine(sender.PortName + ": " + e.Data);
Console.WriteLine("BeginSerial: " + arduino.BeginSerial(int.Parse(args[0]), 9600));
foreach (var value in args[1..])
{
    arduino.SendData(value);
}
Thread.Sleep(1000);
