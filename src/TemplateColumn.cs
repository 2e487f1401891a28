/*
 * Converts between a zero-based spreadsheet column index and its letter form, A through ZZ, where
 * -1 means no column. SetStringValue parses letters into the stored index and reports failures
 * through a message that includes the caller's Name; GetStringValue turns the index back into
 * letters, and GetColumnNumber returns the raw index.
 */
using System;
using System.Text;

namespace QuateBex
{
    public class TemplateColumn
    {
                
        /// <summary>
        /// The field keeps its default of 0 here, which means column 'A' rather than no column.
        /// </summary>
        public TemplateColumn()
        {

        }

        public TemplateColumn(int ColumnReference)
        {
            Column = ColumnReference;
        }

        // Column values are zero based.  0 = column 'A'; -1 = no column
        protected int Column;

        // Returns Column Letter as string

        public string GetStringValue
        {
            get
            {
                byte[] ConvertedString;
                string ColumnLetter;
                int FirstLetter;

                if (Column == -1)
                {
                    ColumnLetter = "";
                }
                else if (Column < 26)
                {
                    ConvertedString = new byte[1];
                    ConvertedString[0] = (byte)((Column % 26) + 65); 
                    ColumnLetter = Encoding.ASCII.GetString(ConvertedString);
                }
                else if (Column < 702)
                {
                    ConvertedString = new byte[2];
                    // The first letter comes from the quotient and the second from the remainder:
                    // index 27 gives 27/26-1=0 ('A') and 27%26=1 ('B'), so "AB"; index 701 gives
                    // "ZZ".
                    FirstLetter = Column/26 - 1;
                    ConvertedString[0] = (byte) (FirstLetter + 65);
                    ConvertedString[1] = (byte)((Column % 26) + 65);
                    ColumnLetter = Encoding.ASCII.GetString(ConvertedString);

                }
                else
                {
                    ColumnLetter = "";
                    // Reading an index of 702 or more also resets the stored column to no column.
                    Column = -1;
                }

                return ColumnLetter;
            }
        }

        public Boolean SetStringValue(string Str, string Name, out string ErrorMsg )
        {            
            int CharIndex;
            string Ucstr;
            byte[] AsciiStr;

            if (Str.Length > 2)
            {
                ErrorMsg = string.Format("Error:  {0} - Input Too Long.  Must be A to ZZ", Name);
                return false;
            }
            else if (Str.Length == 0)
            {
                // Empty input is accepted and clears the column.
                Column = -1;
                ErrorMsg = "";
                return true;
            }
            else
            {
                for (CharIndex = 0; CharIndex < Str.Length; CharIndex++)
                {
                    // Rejects anything that is not an ASCII letter, so the byte arithmetic below
                    // only sees 'A' to 'Z' after upper-casing.
                    if ((Str[CharIndex] < 'A' || Str[CharIndex] > 'Z') && (Str[CharIndex] < 'a' || Str[CharIndex] > 'z'))
                    {
                        ErrorMsg = string.Format("Error:  {0} - Invalid characters in input", Name);
                        return false;
                    }
                }

                Ucstr = Str.ToUpperInvariant();

                AsciiStr = Encoding.ASCII.GetBytes(Ucstr);

                // This is the inverse of the getter: "AB" gives (0+1)*26+1=27.
                if (Ucstr.Length == 1)
                    this.Column = AsciiStr[0] - 65;
                else
                    this.Column = (AsciiStr[0] - 65 + 1) * 26 + (AsciiStr[1] - 65);

                ErrorMsg="";
                return true;

            }
        }

        public int GetColumnNumber
        {
            get
            {
                return Column;
            }
        }
        

    }
}
