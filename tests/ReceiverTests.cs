using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using AxJalvaRex;
using Xunit;

public class ReceiverTests
{
    static void PumpUntil(Func<bool> done, int milliseconds = 3000)
    {
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(5);
        }
    }

    [Fact]
    public void PointsFileArrivesAsReceivePointHeldWhilePausedAndEndsWithStop()
    {
        string file = Path.GetTempFileName();
        File.WriteAllLines(file, new[] { "100 200 1", "110 210 1", "120 220 0" });
        Environment.SetEnvironmentVariable("PELLABEX_PEN_POINTS", file);
        var form = new Form();
        var receiver = new AxPellabexX();
        form.Controls.Add(receiver);
        var points = new List<_DPellabexXEvents_ReceivePointEvent>();
        int arrived = 0, enumerated = 0;
        receiver.ReceivePoint += (s, e) => points.Add(e);
        receiver.DeviceArrival += (s, e) => arrived = e.baseID;
        receiver.EnumDevice += (s, e) => enumerated = e.baseID;
        try
        {
            form.Show();
            Assert.Equal(0, receiver.GetDeviceCount());
            receiver.StartConnection();
            receiver.PauseConnection(1);
            receiver.EnumDevices();
            PumpUntil(() => arrived != 0 && enumerated != 0);
            Assert.Equal(1, receiver.GetDeviceCount());
            Assert.Equal(1, arrived);
            Assert.Equal(1, enumerated);
            PumpUntil(() => points.Count > 0, 300);
            Assert.Empty(points);

            receiver.PauseConnection(0);
            PumpUntil(() => points.Count == 3);
            Assert.Equal(new short[] { 100, 110, 120 }, points.ConvertAll(p => p.x).ToArray());
            Assert.Equal(new short[] { 200, 210, 220 }, points.ConvertAll(p => p.y).ToArray());
            Assert.Equal(new short[] { 1, 1, 0 }, points.ConvertAll(p => p.type).ToArray());

            receiver.StopConnection();
            Assert.Equal(0, receiver.GetDeviceCount());
            receiver.StartConnection();
            receiver.StopConnection();
            PumpUntil(() => points.Count > 3, 300);
            Assert.Equal(3, points.Count);
        }
        finally
        {
            Environment.SetEnvironmentVariable("PELLABEX_PEN_POINTS", null);
            form.Close();
            File.Delete(file);
        }
    }
}
