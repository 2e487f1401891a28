using System;

namespace QuateBex
{
    /// <summary>
    /// The value read from one template cell. StringVal always holds the cell text; IntVal or
    /// FloatVal holds the number for an Integer or Float cell.
    /// </summary>
    public struct ParamStruct
    {
        public string StringVal;
        public int IntVal;
        public double FloatVal;
    }

    /// <summary>
    /// One field of a template: its column, the row it is read from, its name and the type its
    /// text converts to.
    /// </summary>
    public class TemplateCell : TemplateColumn
    {
        // Row values are zero based, as CSVLineNumber is; -1 = no row. They are shown and typed
        // one based, so row "2" is the file's second line.
        private int Row;
        private string Name;
        private ParameterDataType DataType;
        private bool Required;

        //----------------------------------------------------
        // Constructor
        //----------------------------------------------------
        public TemplateCell(CellSettingsType Settings, string FieldNameStr, ParameterDataType Type, bool RequiredField)
            : base(Settings.Column)
        {
            Row = Settings.Row;
            Name = FieldNameStr;
            DataType = Type;
            Required = RequiredField;
        }

        public string FieldName { get { return Name; } }
        public int GetColumn { get { return Column; } }
        public int GetRow { get { return Row; } }
        public string GetColumnString { get { return GetStringValue; } }
        public string GetRowString { get { return (Row == -1) ? "" : Convert.ToString(Row + 1); } }

        public bool SetColumnString(string Str, out string ErrorMsg)
        {
            return SetStringValue(Str, Name, out ErrorMsg);
        }

        //----------------------------------------------------
        // An empty row clears it; otherwise a whole number of 1 or more is needed, and a refused
        // entry leaves the row as it was.
        //----------------------------------------------------
        public bool SetRowString(string Str, out string ErrorMsg)
        {
            int RowNumber;

            if (Str.Length == 0)
            {
                Row = -1;
            }
            else if (int.TryParse(Str, out RowNumber) && RowNumber >= 1)
            {
                Row = RowNumber - 1;
            }
            else
            {
                ErrorMsg = string.Format("Error:  {0} - Row must be a whole number of 1 or more", Name);
                return false;
            }
            ErrorMsg = "";
            return true;
        }

        public bool IsDefined()
        {
            return (Column != -1) && (Row != -1);
        }

        public bool IsDefined(int CSVLineNumber)
        {
            return IsDefined() && (Row == CSVLineNumber);
        }

        //----------------------------------------------------
        // Converts the cell text by the cell's type. The DataConversionResult values line up with
        // ParameterDataType, so the type is returned on success.
        //----------------------------------------------------
        public DataConversionResult GetParameterValue(string Text, ref ParamStruct Value, ref string ErrorMsg)
        {
            Value.StringVal = Text;
            try
            {
                if (DataType == ParameterDataType.Integer) Value.IntVal = Convert.ToInt32(Text);
                else if (DataType == ParameterDataType.Float) Value.FloatVal = Convert.ToDouble(Text);
            }
            catch (Exception)
            {
                ErrorMsg = string.Format("{0}: \"{1}\" is not a valid {2} value", Name, Text, DataType);
                return DataConversionResult.Error;
            }
            return (DataConversionResult)DataType;
        }
    }
}
