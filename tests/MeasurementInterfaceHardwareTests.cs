/*
 * Drives MeasurementInterfaceHardware and VirtualAxis without a serial device. Characters are fed
 * one at a time through the private per character method by reflection, and the raised events are
 * recorded in order. For each test the working directory is moved into a fresh temporary folder,
 * because the device writes its axis files there, and it is restored before the folder is deleted.
 * In these tests a ProRF line is a value, x and a channel separated by tabs, and a ProMUX line is
 * two values after a leading mark. Some tests switch to German culture to check that readings and
 * axis exports still use a decimal point.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Xunit;

namespace QuateBex.Tests
{
    /// <summary>
    /// Mono's SerialPort never raises DataReceived, so the device's characters are handed one at a
    /// time to the method that the handler calls for each one, as the port does on Windows.
    /// </summary>
    public class MeasurementInterfaceHardwareTests : IDisposable
    {
        /// <summary>
        /// This is captured when the fields initialize, before the constructor moves the working
        /// directory.
        /// </summary>
        private string StartFolder = Directory.GetCurrentDirectory();
        private string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private List<string> Events = new List<string>();

        public MeasurementInterfaceHardwareTests()
        {
            // The axis files are written to the working directory
            Directory.CreateDirectory(Folder);
            Directory.SetCurrentDirectory(Folder);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(StartFolder);
            Directory.Delete(Folder, true);
        }

        private MeasurementInterfaceHardware Hardware(MeasurementInterfaceHardware.MeasureHardwareType Type)
        {
            // No port name is given here, so OpenPort refuses until one is set.
            MeasurementInterfaceHardware Device = new MeasurementInterfaceHardware("", Type);
            Device.WidthUpdate += () => Events.Add("Width");
            Device.HeightUpdate += () => Events.Add("Height");
            Device.DepthUpdate += () => Events.Add("Depth");
            Device.AngleUpdate += () => Events.Add("Angle");
            Device.ConfigMessage += Msg => Events.Add("Config " + Msg);
            return Device;
        }

        private static void Receive(MeasurementInterfaceHardware Device, string Characters)
        {
            // Each character is passed as an int, in order, one call per character.
            MethodInfo AddChar = typeof(MeasurementInterfaceHardware).GetMethod("AddCharToInputString", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (char c in Characters) AddChar.Invoke(Device, new object[] { (int)c });
        }

        // Runs Work on a system whose culture writes a comma as the decimal separator
        private static void InGermanCulture(Action Work)
        {
            // The culture is restored in finally, so a failing assertion inside Work cannot leave
            // the thread in German culture.
            CultureInfo Saved = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try { Work(); }
            finally { CultureInfo.CurrentCulture = Saved; }
        }

        private static string Position(MeasurementInterfaceHardware Device, MeasurementInterfaceHardware.AxisNames Axis)
        {
            return Device.Axes[(int)Axis].GetPositionString(MeasuringUnits.Millimeters, 2);
        }

        [Fact]
        public void ProRFReadingSetsItsAxis()
        {
            MeasurementInterfaceHardware Device = Hardware(MeasurementInterfaceHardware.MeasureHardwareType.ProRF);
            // Constructing a device writes four axis files into the working directory.
            Assert.Equal(4, Directory.GetFiles(Folder, "Axis*.dat").Length);

            // Channel 2 sets only the Y axis and raises Height. The reading shows with its sign
            // reversed, so -12.5 becomes 12.50.
            Receive(Device, "-12.5\tx\t2\r\n");

            Assert.Equal("12.50", Position(Device, MeasurementInterfaceHardware.AxisNames.YAxis));
            Assert.Equal("No Data", Position(Device, MeasurementInterfaceHardware.AxisNames.XAxis));
            Assert.Equal(new[] { "Height" }, Events);
        }

        [Fact]
        public void ProRFChannelsFollowTheAxisSettings()
        {
            MeasurementInterfaceHardware Device = Hardware(MeasurementInterfaceHardware.MeasureHardwareType.ProRF);
            // Channel 3 goes to Z while UseZAxis is set and to the angle axis while UseAngleAxis
            // is set. When neither is set it is dropped, so the 6 raises no event and Z keeps
            // -5.00.
            Device.UseZAxis = true;
            Receive(Device, "5\tx\t3\r");
            Device.UseZAxis = false;
            Receive(Device, "6\tx\t3\r");
            Device.UseAngleAxis = true;
            Receive(Device, "7\tx\t3\r");
            Assert.Equal(new[] { "Depth", "Angle" }, Events);
            Assert.Equal("-5.00", Position(Device, MeasurementInterfaceHardware.AxisNames.ZAxis));
            Assert.Equal("-7.00", Position(Device, MeasurementInterfaceHardware.AxisNames.AngleAxis));

            Events.Clear();
            // With one axis, a channel 2 reading is ignored, and so is a line without a channel.
            Device.NumberOfAxes = 1;
            Receive(Device, "8\tx\t2\r9\tx\r");
            Device.NumberOfAxes = 2;
            // Disabling display update drops even a channel 1 reading, not just its event, so X
            // stays without data.
            Device.DisableDisplayUpdate(true);
            Receive(Device, "10\tx\t1\r");
            Assert.Empty(Events);
            Assert.Equal("No Data", Position(Device, MeasurementInterfaceHardware.AxisNames.XAxis));

            Device.DisableDisplayUpdate(false);
            Receive(Device, "11\tx\t1\r");
            Assert.Equal(new[] { "Width" }, Events);
            Assert.Equal("-11.00", Position(Device, MeasurementInterfaceHardware.AxisNames.XAxis));
        }

        [Fact]
        public void MUXLineSetsWidthAndHeight()
        {
            MeasurementInterfaceHardware Device = Hardware(MeasurementInterfaceHardware.MeasureHardwareType.ProMUX);

            // This one line sets X to 12.50 from -0012.50 and Y to -100.00 from 00100.00, raising
            // Width before Height.
            Receive(Device, "* -0012.50        00100.00 \r");
            Assert.Equal(new[] { "Width", "Height" }, Events);
            Assert.Equal("12.50", Position(Device, MeasurementInterfaceHardware.AxisNames.XAxis));
            Assert.Equal("-100.00", Position(Device, MeasurementInterfaceHardware.AxisNames.YAxis));

            Events.Clear();
            // Neither line is taken. The first lacks the space before its return, and the second
            // starts with # instead of *, so X keeps 12.50.
            Receive(Device, "* -0099.50        00300.00\r# -0099.50        00300.00 \r");
            Assert.Empty(Events);
            Assert.Equal("12.50", Position(Device, MeasurementInterfaceHardware.AxisNames.XAxis));
        }

        [Fact]
        public void DeviceReadingsKeepTheirDecimalPointInAnyCulture()
        {
            MeasurementInterfaceHardware ProRF = Hardware(MeasurementInterfaceHardware.MeasureHardwareType.ProRF);
            MeasurementInterfaceHardware MUX = Hardware(MeasurementInterfaceHardware.MeasureHardwareType.ProMUX);
            InGermanCulture(() =>
            {
                Receive(ProRF, "-12.5\tx\t1\r");
                Receive(MUX, "* -0012.50        00100.00 \r");
            });
            // These are checked after the culture is restored. Both devices read -12.5 as a point
            // decimal even though German culture uses a comma.
            Assert.Equal("12.50", Position(ProRF, MeasurementInterfaceHardware.AxisNames.XAxis));
            Assert.Equal("12.50", Position(MUX, MeasurementInterfaceHardware.AxisNames.XAxis));
        }

        [Fact]
        public void ConfigurationRepliesButNotEchoesArePassedOn()
        {
            MeasurementInterfaceHardware Device = Hardware(MeasurementInterfaceHardware.MeasureHardwareType.ProRF);
            // In configuration state, lines are passed on as ConfigMessage instead of being
            // measured.
            Device.ConfigurationState = true;
            // The port is not open here, so the write throws after the message is kept
            Assert.Throws<InvalidOperationException>(() => Device.SerialPortTransmitMessage("SETUP"));

            // The echoed SETUP is suppressed and ERR 5 is passed on. Neither -12.5 nor 3 raises an
            // event or sets an axis.
            Receive(Device, "SETUP\rERR 5\r-12.5\r 3\r");
            Assert.Equal(new[] { "Config ERR 5" }, Events);
            Assert.Equal("No Data", Position(Device, MeasurementInterfaceHardware.AxisNames.XAxis));

            Events.Clear();
            Device = Hardware(MeasurementInterfaceHardware.MeasureHardwareType.ProMUX);
            Device.ConfigurationState = true;
            // A new ProMUX device passes even a numeric line on as a configuration message.
            Receive(Device, "-12.5\r");
            Assert.Equal(new[] { "Config -12.5" }, Events);
        }

        [Fact]
        public void PortMustBeNamedAndExist()
        {
            MeasurementInterfaceHardware Device = Hardware(MeasurementInterfaceHardware.MeasureHardwareType.ProRF);
            string Msg;

            Assert.False(Device.OpenPort(out Msg));
            Assert.Contains("has not yet been defined", Msg);

            // A name is accepted even when no such port exists; the failure only shows at
            // OpenPort.
            Assert.True(Device.SetPortComName(Path.Combine(Folder, "ttyNone")));
            Assert.False(Device.OpenPort(out Msg));
            Assert.StartsWith("The Communications Port could not be opened.", Msg);
        }

        [Fact]
        public void AxisIsCalibratedAndKeptInItsFile()
        {
            VirtualAxis Axis = new VirtualAxis();
            Assert.Equal("No Data", Axis.GetPositionString(MeasuringUnits.Millimeters, 2));
            // Setting an empty scale factor leaves 0.005 in place, which reads back with five
            // decimals.
            Axis.ScaleFactor = "0.005";
            Axis.ScaleFactor = "";
            Axis.SetEncoderDir("1");
            Axis.SetDatumPreset("12.7", MeasuringUnits.Millimeters);
            Axis.SetRawPosition(1000);
            // After ApplyDatumPreset the position equals the 12.7 mm preset, which is 0.5 inch at
            // 25.4 mm to the inch. The last argument sets how many decimals are shown.
            Axis.ApplyDatumPreset();

            Assert.Equal("0.00500", Axis.ScaleFactor);
            Assert.Equal("12.70", Axis.GetPositionString(MeasuringUnits.Millimeters, 2));
            Assert.Equal("0.5000", Axis.GetPositionString(MeasuringUnits.Inches, 4));
            Assert.Equal("0.500", Axis.GetPositionString(MeasuringUnits.Inches, 3));
            Assert.Equal("0.50", Axis.GetPositionString(MeasuringUnits.Inches, 2));
            Assert.Equal("0.5", Axis.GetPositionString(MeasuringUnits.Inches, 1));
            Assert.Equal("0.50", Axis.GetDatumPresetStr(MeasuringUnits.Inches, 2));

            VirtualAxis Restored = null;
            // ReadParameters gives a new axis object that shows the same position.
            Assert.True(Axis.ReadParameters(ref Restored));
            Assert.NotSame(Axis, Restored);
            Assert.Equal("12.70", Restored.GetPositionString(MeasuringUnits.Millimeters, 2));
        }

        [Fact]
        public void AxisParametersAreExportedAndImported()
        {
            MeasurementInterfaceHardware Device = Hardware(MeasurementInterfaceHardware.MeasureHardwareType.ProRF);
            VirtualAxis Y = Device.Axes[(int)MeasurementInterfaceHardware.AxisNames.YAxis];
            Y.ScaleFactor = "0.25";
            Y.SetDatumPreset("1.5", MeasuringUnits.Inches);
            Y.SetEncoderDir("0");

            // Y is set, exported under German culture, changed, then imported back under German
            // culture, and the exported values must return.
            MemoryStream Buffer = new MemoryStream();
            StreamWriter Writer = new StreamWriter(Buffer);
            // Exported and imported where the decimal separator is a comma
            InGermanCulture(() => Device.ExportAxisData(Writer));
            // StreamWriter buffers its output, so without Flush the stream could still be empty
            // when read.
            Writer.Flush();

            Y.ScaleFactor = "2";
            Y.SetDatumPreset("3", MeasuringUnits.Millimeters);
            Y.SetEncoderDir("1");

            Buffer.Position = 0;
            StreamReader Reader = new StreamReader(Buffer);
            // The export begins with the start line. It is read here, so ImportAxisData receives
            // the stream after it, with LineNumber starting at 1.
            Assert.Equal(Device.GetAxesStartString(), Reader.ReadLine());
            int LineNumber = 1;
            InGermanCulture(() => Assert.True(Device.ImportAxisData(Reader, ref LineNumber)));
            // After the import, 1.5 inch shows as 38.10 mm, and the X axis keeps its default scale
            // factor of 1.
            Assert.Equal("0.25000", Y.ScaleFactor);
            Assert.Equal("38.10", Y.GetDatumPresetStr(MeasuringUnits.Millimeters, 2));
            Assert.Equal("0", Y.GetEncoderDirStr());
            Assert.Equal("1.00000", Device.Axes[0].ScaleFactor);

            // A stream that ends before the end marker
            Assert.False(Device.ImportAxisData(new StreamReader(new MemoryStream()), ref LineNumber));
        }
    }
}
