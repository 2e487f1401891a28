using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Runtime;
using System.IO;
using System.Globalization;

namespace QuateBex
{
    public class MeasurementInterfaceHardware
    {
        public enum AxisNames
        {
            XAxis,
            YAxis,
            ZAxis,
            AngleAxis,
            MaxAxes
        }
        public enum MeasureHardwareType
        {
            ProRF,
            ProMUX
        }

        /// <summary>
        /// The array is sized by the MaxAxes sentinel, so MaxAxes must stay the last member. The
        /// export and import loops also run up to it. The parameterless constructor leaves every
        /// slot null, so only the second constructor yields an instance those loops can use.
        /// </summary>
        public VirtualAxis[] Axes = new VirtualAxis[(int)AxisNames.MaxAxes];
        SerialPort serialPort1;
        string ReceiveMsg;
        string TransmitString = null;
        int SystemNumAxes = 4;
        string PortName = "";
        private bool SuppressUpdates = false;
        public delegate void UpdateWidthPosition();
        public event UpdateWidthPosition WidthUpdate;
        public delegate void UpdateHeightPosition();
        public event UpdateHeightPosition HeightUpdate;
        public delegate void UpdateDepthPosition();
        public event UpdateDepthPosition DepthUpdate;
        public delegate void UpdateAnglePosition();
        public event UpdateAnglePosition AngleUpdate;
        public delegate void ConfigurationMessage(string Message);
        public event ConfigurationMessage ConfigMessage;
        MeasureHardwareType DeviceType;
        const string AxisParamSectionStartString = "#AXIS PARAMETERS START";
        const string AxisParamSectionEndString = "#AXIS PARAMETERS END";
        bool UseZ = false;
        bool UseAngle = false;
        private bool ConfigReceiveState = false;
        /// <summary>
        /// While true, every CR-terminated line is handled as a configuration reply, and no axis
        /// position is updated.
        /// </summary>
        public bool ConfigurationState { get { return ConfigReceiveState; } set { ConfigReceiveState = value; } }
        public int NumberOfAxes { get { return SystemNumAxes; } set { SystemNumAxes = value; } }
        public bool UseZAxis { get { return UseZ; } set { UseZ = value; } }
        public bool UseAngleAxis { get { return UseAngle; } set { UseAngle = value; } }

        public MeasurementInterfaceHardware()
        {
        }

        public MeasurementInterfaceHardware(string PortNameStr, MeasureHardwareType Type)
        {
            //********************
            // Instantiate the Virtual Axes object, have it fetch the default values from the registry, if set
            //********************
            Axes[(int)AxisNames.XAxis] = new VirtualAxis();
            bool Status = Axes[(int)AxisNames.XAxis].ReadParameters(ref Axes[(int)AxisNames.XAxis]);
            if (!Status)
            {
                //********************************
                // Save the parameters.  
                // This will allow previously saved parameters to be read in when the application starts again
                //*********************************
                Axes[(int)AxisNames.XAxis].SaveParameters();
            }
            Axes[(int)AxisNames.YAxis] = new VirtualAxis();
            Status = Axes[(int)AxisNames.YAxis].ReadParameters(ref Axes[(int)AxisNames.YAxis]);
            if (!Status)
            {
                //********************************
                // Save the parameters.  
                // This will allow previously saved parameters to be read in when the application starts again
                //*********************************
                Axes[(int)AxisNames.YAxis].SaveParameters();
            }
            Axes[(int)AxisNames.ZAxis] = new VirtualAxis();
            Status = Axes[(int)AxisNames.ZAxis].ReadParameters(ref Axes[(int)AxisNames.ZAxis]);
            if (!Status)
            {
                //********************************
                // Save the parameters.  
                // This will allow previously saved parameters to be read in when the application starts again
                //*********************************
                Axes[(int)AxisNames.ZAxis].SaveParameters();
            }
            Axes[(int)AxisNames.AngleAxis] = new VirtualAxis();
            Status = Axes[(int)AxisNames.AngleAxis].ReadParameters(ref Axes[(int)AxisNames.AngleAxis]);
            if (!Status)
            {
                //********************************
                // Save the parameters.  
                // This will allow previously saved parameters to be read in when the application starts again
                //*********************************
                Axes[(int)AxisNames.AngleAxis].SaveParameters();
            }
            //********************
            // Set up the hardware comm port defaults
            //********************
            serialPort1 = new SerialPort();
            // SerialPort raises DataReceived on a worker thread. The position and ConfigMessage
            // events therefore fire off the UI thread, so Windows Forms handlers must marshal onto
            // it with Invoke.
            serialPort1.DataReceived += new SerialDataReceivedEventHandler(serialPort1_DataReceived);

            DeviceType = Type;

            // With an empty name, PortName stays "" and OpenPort refuses to open until
            // SetPortComName supplies one.
            if (PortNameStr != "")
            {
                serialPort1.PortName = PortNameStr;
                PortName = PortNameStr;
            }
        }
        public bool SetPortComName(string Name)
        {
            if (!string.IsNullOrEmpty(Name))
            {
                // SerialPort does not allow PortName to change while the port is open, hence the
                // close first. The port stays closed until OpenPort is called. Returns false for a
                // null or empty name.
                if (serialPort1.IsOpen) serialPort1.Close();
                serialPort1.PortName = Name;
                PortName = Name;
                return true;
            }
            else return false;
        }
        // ************************
        // Open the port, closing before so that a PortName change, if made, will go into effect
        //
        // ************************
        public bool OpenPort(out string Msg)
        {
            if (PortName != "")
            {
                try
                {
                    if (serialPort1.IsOpen) serialPort1.Close();
                    serialPort1.Open();
                    Msg = "";
                    return true;
                }
                catch (UnauthorizedAccessException)
                {
                    Msg = "The Communications Port could not be opened.\n" + "The port is in use by another device!";
                    return false;
                }
                catch (Exception MsgEx)
                {
                    Msg = "The Communications Port could not be opened.\n" + MsgEx.Message;
                    return false;
                }
            }
            else
            {
                Msg = "The Measurement Communications Port has not yet been defined.\n";
                return false;
            }
        }
        // ************************
        // Close the serial port.
        //
        // ************************
        public void ClosePort()
        {
            try
            {
                if (serialPort1.IsOpen) serialPort1.Close();

            }
            catch
            {
            }

        }
        // ******************************
        // Interrupt I/O routine to CAPTURE incoming bytes and hold them in an input string until an eol character
        // is received.
        // *******************************
        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {

            try
            {
                // A message may arrive split across several events; ReceiveMsg carries the partial
                // text between them. Exceptions are swallowed so that a read failure, such as the
                // port closing, is not raised on this worker thread.
                while (serialPort1.BytesToRead > 0)
                    AddCharToInputString(serialPort1.ReadChar());
            }
            catch
            {
            }
        }
        // *******************************
        // Routine to add a received character to the receive string.  On CR, exit and passes the message on for more detailed parsing
        // *********************************
        private void AddCharToInputString(int Data)
        {
            // **********************
            // Test for incoming message
            //
            //**********************
            if (Data == 13)
            {
                // *************
                // Condition the input string, depending on the type of hardware
                // *************
                if (!ConfigReceiveState)
                {
                    if (DeviceType == MeasureHardwareType.ProRF)
                    {
                        try
                        {
                            // SuppressUpdates is checked only on this ProRF path. MUX readings and
                            // configuration replies still go through while updates are disabled.
                            if (!SuppressUpdates)
                            {
                                // ***************
                                // Split apart the parameters, seperated by <tab>, into an array
                                // **************
                                char Separator = Convert.ToChar(9);
                                // A ProRF line is tab-separated: field 0 holds the position and
                                // field 2 the channel number. For example "-12.5<tab>x<tab>2" sets
                                // the Y axis to -12.5 and raises HeightUpdate. A line without a
                                // field 2, or with a field 0 that does not parse, is dropped by
                                // the catch below. Any axis already set from that line stays set.
                                string[] Fields = ReceiveMsg.Split(Separator);

                                // *************
                                // Assign the data to the correct "axis", and trigger an update
                                // **************
                                if (Fields[2] == "1")
                                {
                                    Axes[(int)AxisNames.XAxis].SetRawPosition(Convert.ToDouble(Fields[0], CultureInfo.InvariantCulture));
                                    WidthUpdate();
                                }
                                // NumberOfAxes decides which channels are accepted. With 2,
                                // channels 1 and 2 are used; with 4, channels 1 to 4. Any value
                                // outside 2 to 4 keeps channel 1 only.
                                if (SystemNumAxes == 2 || SystemNumAxes == 3 || SystemNumAxes == 4)
                                {
                                    if (Fields[2] == "2")
                                    {
                                        Axes[(int)AxisNames.YAxis].SetRawPosition(Convert.ToDouble(Fields[0], CultureInfo.InvariantCulture));
                                        HeightUpdate();
                                    }
                                }
                                if (SystemNumAxes == 3 || SystemNumAxes == 4)
                                {
                                    // Channel 3 feeds the Z axis when UseZAxis is set, and the
                                    // angle axis only when it is not. With both flags clear the
                                    // value is discarded. Channel 4 can only feed the angle axis.
                                    if (Fields[2] == "3")
                                    {
                                        if (UseZAxis)
                                        {
                                            Axes[(int)AxisNames.ZAxis].SetRawPosition(Convert.ToDouble(Fields[0], CultureInfo.InvariantCulture));
                                            DepthUpdate();
                                        }
                                        else if (UseAngleAxis)
                                        {
                                            Axes[(int)AxisNames.AngleAxis].SetRawPosition(Convert.ToDouble(Fields[0], CultureInfo.InvariantCulture));
                                            AngleUpdate();
                                        }
                                    }
                                }
                                if (SystemNumAxes == 4)
                                {
                                    if (Fields[2] == "4")
                                    {
                                        if (UseAngleAxis)
                                        {
                                            Axes[(int)AxisNames.AngleAxis].SetRawPosition(Convert.ToDouble(Fields[0], CultureInfo.InvariantCulture));
                                            AngleUpdate();
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        // **********
                        // Test for a valid message - should be at least 27 characters in length and start with an asterisk
                        // *********.
                        if (ReceiveMsg.Length >= 27 && ReceiveMsg.Substring(0, 1) == "*")
                        {
                            try
                            {
                                string WidthString;
                                // The MUX message is fixed-width: width sits in characters 2-9 and
                                // height in 18-25. Both reads therefore fit within the
                                // 27-character minimum tested above. Only X and Y are fed from
                                // this hardware.
                                WidthString = ReceiveMsg.Substring(2, 8);
                                string WidthFloat = WidthString.Substring(5, 1);
                                // A field counts as a reading only if its sixth character is the
                                // decimal point, as in "-0012.50". Otherwise that axis is left
                                // unchanged and no event is raised.
                                if (WidthFloat == ".")
                                {
                                    Axes[(int)AxisNames.XAxis].SetRawPosition(Convert.ToDouble(WidthString, CultureInfo.InvariantCulture));
                                    WidthUpdate();
                                }
                                if (SystemNumAxes >= 2)
                                {
                                    string HeightString;
                                    HeightString = ReceiveMsg.Substring(18, 8);
                                    string HeightFloat = HeightString.Substring(5, 1);
                                    if (HeightFloat == ".")
                                    {
                                        Axes[(int)AxisNames.YAxis].SetRawPosition(Convert.ToDouble(HeightString, CultureInfo.InvariantCulture));
                                        HeightUpdate();
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                else
                {
                    // **************
                    // We are actively transmitting setup information, so we want to pass on replies from the controller/MUX
                    // that are not an echo of what we sent
                    // *************
                    if (ReceiveMsg != TransmitString)
                    {
                        if (DeviceType == MeasureHardwareType.ProRF)
                        {
                            // ***********
                            // When we are using the ProRF, we want to ignore
                            // unsolicited messages coming from the front panel.  We can identify the front panel messages
                            // because they will always be in a 'number' format.  So, we test for lead space, "-" or digit, and ignore
                            //
                            // NOTE:  The lead space message shouldn't be appearing, as the transmit sets the front panel controller into
                            //              computer input mode.  However, it seems there are cases where this happens nonetheless.
                            // ************
                            string TestString;
                            TestString = ReceiveMsg.Substring(0, 1);
                            if (TestString != " " && TestString != "-" && (!(Char.IsDigit(TestString[0]))))
                            {
                                ConfigMessage(ReceiveMsg);

                            }
                        }
                        else
                        {
                            // *******
                            // We are a MUX system, so any unsolicited messages will be errors.  So, we pass along all messages
                            // ********
                            ConfigMessage(ReceiveMsg);
                        }
                    }
                }
                // The buffer is cleared after every CR, whichever branch ran. A malformed or
                // ignored line therefore never carries into the next message.
                ReceiveMsg = "";
            }
            else
            {
                // **************
                // Ignore line feeds, and add the remaining characters to the input buffer. 
                // ***************
                if (Data != 10)
                    ReceiveMsg += Convert.ToString(Convert.ToChar(Data));
            }
        }
        public void SerialPortTransmitMessage(string Msg)
        {
            string SendMsg;
            // CR ends the outgoing line, the same terminator AddCharToInputString waits for on
            // replies. Write throws if the port is not open, and that exception reaches the
            // caller.
            SendMsg = Msg + Convert.ToString(Convert.ToChar(13));

            TransmitString = Msg;
            serialPort1.Write(SendMsg);

        }
        // *******
        // Method to export the axis data for later use on another machine.
        //
        // *******
        public void ExportAxisData(StreamWriter Stream)
        {
            // ImportAxisData stops on the end marker written below, but it never checks this start
            // marker. The reader must already have consumed it, using GetAxesStartString to
            // recognise it.
            Stream.WriteLine(String.Format("{0}", AxisParamSectionStartString));

            for (AxisNames a = AxisNames.XAxis; a < AxisNames.MaxAxes; a++)
            {
                Axes[(int)a].ExportParameters(Stream);
            }

            Stream.WriteLine(String.Format("{0}", AxisParamSectionEndString));
        }
        public string GetAxesStartString()
        {
            return AxisParamSectionStartString;
        }
        // ******
        // Main Import routine, takes the stream and loops progressivly through each set of axis parameters.
        // Note the ImportParameters method re-sets the read pointer back to the Axis data indent string, so this routine
        //  will see the next Axis ident string, and call that method accordingly
        // *******

        public bool ImportAxisData(StreamReader Stream, ref int LineNumber)
        {
            String Buff;
            String[] Words;
            char Delimiter = ',';

            bool Looping = true;
            bool Completed;
            

            Completed = true;
            while (Looping)
            {
                // *********
                // Loop through the lines, until we reach the end of the record
                // *********
                Buff = "";
                Buff = Stream.ReadLine();
                LineNumber += 1;

                // Returns false only when the file ends before the end marker. An empty section
                // between the markers still returns true.
                if (Buff == null)
                {
                    Looping = false;
                    Completed = false;       // An Unexpected End of file means we were not successful, so we want to flag that
                    continue;
                }

                Words = Buff.Split(Delimiter);
                // *********
                // Test for a section delimiter, and if found, quit the search loop
                // *********
                if (Words[0].Equals(AxisParamSectionEndString))
                {
                    Looping = false;
                    continue;
                }
                // Lines whose first comma field is neither an axis ID nor the end marker are
                // skipped. Matching is exact and case-sensitive, so a marker with trailing spaces
                // is not recognised.
                for (AxisNames a = AxisNames.XAxis; a < AxisNames.MaxAxes; a++)
                {
                    if (Words[0].Equals(Axes[(int)a].GetExportAxisIDString()))
                        Axes[(int)a].ImportParamsValues(Stream);
                }
            }
            //****************
            // Default is that we were successful, so we return true from this method
            //****************
            return (Completed);
        }
        // ********
        // Temporarily disable update of the data.  This is used when we want to temporarily halt many
        // updates, and only do one update afterwards.  The Times this might be used are:
        //      *** When loading a GWC file
        //      *** When downloading from our measurement controller
        // *******
        public void DisableDisplayUpdate(bool State)
        {
            // Setting true discards ProRF readings instead of queuing them. No reading that
            // arrived meanwhile is replayed after it is set false again.
            SuppressUpdates = State;
        }
    }
}
