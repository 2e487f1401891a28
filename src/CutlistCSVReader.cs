/*
 * Reads a cutlist CSV file line by line, parsing each line at or past the template's line item
 * start into the shared order list and copying each failing line's errors into the error log. It
 * runs as the ProcessCSVFile override after OpenCSVFile has opened the stream, and closes that
 * stream once the end of the file is reached.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuateBex
{
    public class CutlistCSVReader : CSVReader
    {
        //----------------------------------------------------
        // Default Constuctor
        //----------------------------------------------------
        public CutlistCSVReader()
        {
        }

        //----------------------------------------------------
        // ProcessCSVFile Function
        //----------------------------------------------------
        protected override CSVReaderResultCodes  ProcessCSVFile(ref PersistentParametersV1100  PParams, ref List<string> ErrorLog, ref SystemOrders OrdersList,int TemplateIndex)
        {
            CutlistTemplate LocalTemplate = new CutlistTemplate(ref PParams, TemplateIndex);
            CutlistTemplateDataV1100 TemplData;
            PParams.GetMOTemplateData(TemplateIndex,out TemplData);           

            string CSVLineString="";
            while( (CSVLineString = CSVFileStreamIn.ReadLine()) != null)
            {
                // Lines are counted from zero, so a line item start of 2 skips the first two
                // lines; the counter still advances on skipped lines.
                if(CSVLineNumber >= LocalTemplate.LineItemStart)
                {
                    List<string> LineItemErrors = new List<string>();
                    TemplateParsingResultCodes Status = LocalTemplate.ParseCutlistLineItem(CSVLineNumber, CSVLineString, ref OrdersList, ref LineItemErrors,TemplData);
                    // Only an Error status is acted on; any other status leaves the log and the
                    // error flag untouched.
                    if( Status == TemplateParsingResultCodes.Error)
                    {
                        // Record the Parsing Errors
                        ParseErrors = true;
                        for(int LoopCount=0;LoopCount < LineItemErrors.Count;LoopCount++)
                        {
                            ErrorLog.Add(LineItemErrors[LoopCount]);
                        }
                    }
                }
                CSVLineNumber++;
            }
    
            // Closes the stream opened by OpenCSVFile before the result is returned.
            CloseCSVFile();

            // All done return Success
            if (ParseErrors) return CSVReaderResultCodes.ParsingErrors;
            else return CSVReaderResultCodes.Success;
        }
    }
}
