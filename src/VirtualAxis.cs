/*
 * Models one measuring axis: raw encoder counts are sign-adjusted by the direction setting,
 * multiplied by a scaling factor and shifted by an offset into a millimetre position, which is
 * then formatted in inches or millimetres for display. Settings move two ways: a line-based text
 * export/import keyed by the parameter name strings, and whole-object binary serialization to a
 * per-axis file. ApplyDatumPreset ties these together by recomputing the offset from the current
 * raw reading and then saving the object.
 */
#region Using directives
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
#endregion

namespace QuateBex {
	#region Class VirtualAxis

	[Serializable]
	public class VirtualAxis : ICloneable {
		#region Data Declarations
		/// <summary>
		/// Each value indexes AxisParameterNameStrings; EndParameters is both the end-of-block
		/// marker and the upper bound of the lookup loop.
		/// </summary>
		enum AxisParameterNames { AxisID, DatumPreset, ScalingFactor, Direction, EndParameters };
		private double ScalingFactor = 1.0;
		private double RawPosition;
		private double Offset = 0.0;
		private double DatumPreset = 0.0;
		private int	EncoderDirection = 1;
		private static int AxisCount;
		private int AxisID;
		private string AxisFileName;
		private bool FirstData = false;
		private string[] AxisParameterNameStrings = new string[] {
																	"#Axis ID",
																	"Datum Preset",
																	"Scaling Factor",
																	"Direction",
																	"#END AXIS"
																	};		// Keep These In the Same Order As The Parameter Names
		#endregion
		#region Public Methods
		public VirtualAxis() {
			// The static counter gives every new instance the next ID, so the first axis created
			// uses file Axis0.dat, the second Axis1.dat.
			AxisID = AxisCount++;
			AxisFileName = string.Format("Axis{0}.dat", AxisID);
			Offset = 0;			
			DatumPreset	= 0;			
			ScalingFactor = 1.0;			
			EncoderDirection = 1;
			RawPosition	= 0;			
			FirstData = false;
		}

		public object Clone() {
			// A shallow copy, so the clone shares the same AxisParameterNameStrings array object.
			return this.MemberwiseClone();
		}


		public string ScaleFactor {
			get { return String.Format("{0:F5}",ScalingFactor);
			} set{
				if(value.Length > 0){
					try{
						double temp = System.Convert.ToDouble(value);
						// Negative input is stored as its absolute value; for example "-0.0123456"
						// rounds to -0.01235 and is stored as 0.01235. Empty text or a format
						// error leaves the old value in place.
						ScalingFactor = Math.Abs(Math.Round(temp,5));	// limit to 5 places
					}catch(FormatException fex){
						System.Windows.Forms.MessageBox.Show(fex.Message,"Floating Point Failure");
					}
				}
			}
		}

		public string GetExportAxisIDString() { return string.Format("{0} {1}",AxisParameterNameStrings[(int) AxisParameterNames.AxisID],AxisID); }
		/// <summary>
		/// Offset is not written here, so an export/import round trip keeps only the preset,
		/// scaling and direction.
		/// </summary>
		public void	ExportParameters(StreamWriter Stream) {
			Stream.WriteLine(GetExportAxisIDString());
			Stream.WriteLine(string.Format(CultureInfo.InvariantCulture,"{0},{1}",AxisParameterNameStrings[(int) AxisParameterNames.DatumPreset],DatumPreset));
			Stream.WriteLine(string.Format(CultureInfo.InvariantCulture,"{0},{1}",AxisParameterNameStrings[(int) AxisParameterNames.ScalingFactor],ScalingFactor));
			Stream.WriteLine(string.Format("{0},{1}",AxisParameterNameStrings[(int) AxisParameterNames.Direction],EncoderDirection));
			Stream.WriteLine(string.Format("{0}",AxisParameterNameStrings[(int) AxisParameterNames.EndParameters]));
		}

		// Returns True if no errors
		public bool ImportParamsValues(StreamReader Stream) {
			string [] Data;
			char [] BreakChar = new char [] {','};
			bool	KeepImporting = true;
			bool	Success = true;
			string	Buffer = "";

			// Reads until the end marker line; running out of lines first makes the method return
			// false. The ID line uses a space, not a comma, so it splits to one field and is
			// skipped.
			while(KeepImporting) {
				Buffer = Stream.ReadLine();
				if(Buffer == null) {
					KeepImporting = false;
					Success = false;
				} else {
					Data = Buffer.Split(BreakChar);
					if(Data[0].Equals(AxisParameterNameStrings[(int) AxisParameterNames.EndParameters]) == true) KeepImporting = false;
					else {
						if(Data.Length == 2) {
							UpdateParameterFromImport(Data[0],Data[1]);
						}
					}
				}
			}
			
			return Success;
		}

			
		public void SaveParameters() {
			// Saves Oject To The Disk
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bformatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

			// FileMode.Create overwrites any earlier file for this axis, and the name is relative
			// to the current directory.
			using (Stream stream = new FileStream(AxisFileName,FileMode.Create,FileAccess.Write,FileShare.None)) {
				bformatter.Serialize(stream,this);
			}
		}

		/// <summary>
		/// The deserialized object is assigned to Reference rather than copied into this instance;
		/// with no file, Reference is left unchanged.
		/// </summary>
		public bool ReadParameters(ref VirtualAxis Reference) {
			// Returns true if file exists false if the file does not exist

			if(File.Exists(AxisFileName) == true) {
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bformatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				// The binder accepts only VirtualAxis and string[] type names and throws for any
				// other, aborting the read.
				bformatter.Binder = new AxisSerializationBinder();

				using (Stream stream = File.OpenRead(AxisFileName)) {
					Reference = (VirtualAxis) bformatter.Deserialize(stream);
				}
				return true;
			}

			return false;
		}

		public void SetRawPosition(double Value) {
				 // Any nonzero direction negates the reading, so direction 1 turns an input of 100
				 // into -100.
				 if (EncoderDirection != 0) RawPosition = -Value;
				 else				        RawPosition =  Value;
				FirstData = true;
		}

		public void ApplyDatumPreset() {
			// Chosen so GetNativePosition returns exactly DatumPreset at the current reading:
			// raw*scale + (-raw*scale + preset) = preset.
			Offset = (-RawPosition)*ScalingFactor;
			Offset += DatumPreset;
			SaveParameters();
		}

		/// <summary>
		/// The result is in millimetres, since the display methods divide by 25.4 to get inches.
		/// </summary>
		public double GetNativePosition() { return ((RawPosition*ScalingFactor)+Offset);	}

		public string GetPositionString(MeasuringUnits Units,int Precision) {
			string	StrBuf;
			double	Position;

			// Until SetRawPosition has been called once, this returns "No Data". For example, a
			// native 25.4 with inches and precision 4 gives "1.0000".
			if(FirstData != false) {
				Position = GetNativePosition();

				if(Units == MeasuringUnits.Inches) {
					if(Precision == 4) StrBuf = String.Format("{0:F4}",Position/25.4);
					else if(Precision == 3) StrBuf = String.Format("{0:F3}",Position/25.4);
					else if(Precision == 2) StrBuf = String.Format("{0:F2}",Position/25.4);
					else StrBuf = String.Format("{0:F1}",Position/25.4);
				}else if(Units == MeasuringUnits.Millimeters){
					if(Precision >= 2) StrBuf = String.Format("{0:F2}",Position);
					else StrBuf = String.Format("{0:F1}",Position);
				}else return "Invalid Units";
			}else return "No Data";
			return StrBuf;
		}


		public string GetDatumPresetStr(MeasuringUnits Units,int Precision) {
			string	StrBuf;

			if(Units == MeasuringUnits.Inches) {
				if(Precision == 4) StrBuf = String.Format("{0:F4}",DatumPreset/25.4);
				else if(Precision == 3) StrBuf = String.Format("{0:F3}",DatumPreset/25.4);
				else if(Precision == 2) StrBuf = String.Format("{0:F2}",DatumPreset/25.4);
				else StrBuf = String.Format("{0:F1}",DatumPreset/25.4);
			}else{
				if(Precision >= 2) StrBuf = String.Format("{0:F2}",DatumPreset);
				else StrBuf = String.Format("{0:F1}",DatumPreset);
			}
			return StrBuf;
		}

		public void SetDatumPreset(string Str,MeasuringUnits Units) {
			// Expect That The Data Was Entered In The Units Passed

			double	Value;

			if(Str != "") {
				try{
					Value = System.Convert.ToDouble(Str);
					// Stored internally in millimetres, so "1.5" entered in inches becomes 38.1.
					if(Units == MeasuringUnits.Inches) DatumPreset = Value * 25.4;
					else DatumPreset = Value;
				}catch(FormatException fex){
					System.Windows.Forms.MessageBox.Show(fex.Message,"Floating Point Failure");
				}
			}
		}

		public string GetEncoderDirStr() { return EncoderDirection.ToString();	}

		public void SetEncoderDir(string Str) {
			int	Buffer;

			if(Str != "") {
				try{
					Buffer = System.Convert.ToInt32(Str);
					
					// Clamped to 0 or 1, so "5" becomes 1 and "-3" becomes 0.
					if(Buffer > 1) Buffer = 1;
					else if(Buffer < 0) Buffer = 0;
				
					EncoderDirection = Buffer;
				}catch(FormatException fex){
					System.Windows.Forms.MessageBox.Show(fex.Message,"Data Conversion Failure");
				}
			}
		}
		#endregion

		#region Private Methods

		private bool LookupParameterID(string ParameterID, out AxisParameterNames ID) {
			bool Found = false;
			ID = AxisParameterNames.EndParameters;

			// A case-sensitive linear scan; when nothing matches, ID stays EndParameters and the
			// result is false.
			for(AxisParameterNames Name=AxisParameterNames.AxisID;Name < AxisParameterNames.EndParameters;Name++) {
				if(AxisParameterNameStrings[(int) Name].Equals(ParameterID) == true) {
					ID = Name;
					Found = true;
					break;
				}
			}

			return Found;
		}

		private void UpdateParameterFromImport(string ParameterID, string Data) {
			AxisParameterNames Name;

			if(LookupParameterID(ParameterID, out Name) == true) {
				// A matched AxisID name has no case, so it changes nothing. Conversion exceptions
				// are not caught here and reach the import caller, and Direction is stored as
				// read, without the 0 to 1 clamp.
				switch(Name) {
					case AxisParameterNames.DatumPreset:    DatumPreset			= Convert.ToDouble(Data,CultureInfo.InvariantCulture);	break;
					case AxisParameterNames.Direction:      EncoderDirection	= Convert.ToInt32(Data);	break;	
					case AxisParameterNames.ScalingFactor:  ScalingFactor		= Convert.ToDouble(Data,CultureInfo.InvariantCulture);	break;
				}
			}
		}

		public bool IsPositionValid() {
			// Becomes true on the first SetRawPosition call.
			return FirstData;
		}

		#endregion

		// Only lets the axis file restore axis objects
		private sealed class AxisSerializationBinder : System.Runtime.Serialization.SerializationBinder {
			public override Type BindToType(string assemblyName, string typeName) {
				if(typeName == typeof(VirtualAxis).FullName) return typeof(VirtualAxis);
				if(typeName == typeof(string[]).FullName) return typeof(string[]);
				throw new System.Runtime.Serialization.SerializationException("Unexpected type in axis file: " + typeName);
			}
		}
	} // of class
	#endregion
}
