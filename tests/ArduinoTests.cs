/*
 * Each test starts the stubs/board process on a numbered port and waits for its COM file. It then
 * drives Arduino against that port and kills the process.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ArduinoFace;
using Xunit;

public class ArduinoTests
{
    // Starts stubs/board on COM<n>, first removing a link that a killed board left.
    static Process Board(int n)
    {
        File.Delete("COM" + n);
        var board = Process.Start("../../../../stubs/board", n.ToString());
        // Polls every 50 ms with no timeout, so a stub that never creates the file hangs the test.
        while (!File.Exists("COM" + n))
        {
            Thread.Sleep(50);
        }
        return board;
    }

    [Fact]
    public void BeginSerialOpensTheBoardAndThrowsWhereNoneIs()
    {
        var board = Board(5);
        Assert.True(new Arduino(ArduinoType.Uno).BeginSerial(5, 9600));
        board.Kill();
        Assert.Throws<UnauthorizedAccessException>(() => new Arduino(ArduinoType.Uno).BeginSerial(6, 9600));
    }

    [Fact]
    public void EveryLineSentComesBackInOrder()
    {
        var board = Board(7);
        var arduino = new Arduino(ArduinoType.Uno);
        var lines = new BlockingCollection<string>();
        arduino.RecievedData += (sender, e) => lines.Add(sender.PortName + " " + e.Data);
        arduino.BeginSerial(7, 9600);
        // One call holding three newline-separated values must come back as three separate echo
        // lines.
        arduino.SendData("1\n2\n3");
        arduino.SendData(42);
        foreach (var line in new[] { "echo 1", "echo 2", "echo 3", "echo 42" })
        {
            // Each line gets up to five seconds, and the fixed order checks that replies arrive in
            // send order.
            Assert.True(lines.TryTake(out var got, 5000));
            Assert.Equal("COM7 " + line, got);
        }
        board.Kill();
    }
}
