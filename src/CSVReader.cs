/*
 * Opens a CSV order file and hands it to a subclass for parsing, reporting the outcome as a result
 * code and appending any messages to the caller's error log. OpenCSVFile checks the path and the
 * selected template, opens the stream into the shared CSVFileStreamIn field, records the base file
 * name, then calls the virtual ProcessCSVFile. The override reads that stream and closes it with
 * CloseCSVFile. The base ProcessCSVFile only logs an error, and the protected constructor lets
 * only subclasses create instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;


namespace QuateBex
{
    public class CSVReader
    {
        protected const string FileNotFoundErrorMsg = "does not exist.";
        protected const string InvalidProcessCall = "The virtual 'ProcessCSVFile()' call not allowed";

        /// <summary>
        /// Set by OpenCSVFile and read by the subclass's ProcessCSVFile; null until a file has been
        /// opened.
        /// </summary>
        protected StreamReader CSVFileStreamIn;
        protected int LineItemStart = 0;     
        /// <summary>
        /// Zero-based count of lines read so far; a subclass compares it with its template's line
        /// item start to skip leading lines.
        /// </summary>
        protected int CSVLineNumber = 0;
        protected string BaseFileName = "";
        /// <summary>
        /// Set by a subclass when any line fails to parse and never cleared here, so one bad line
        /// makes the whole file report ParsingErrors.
        /// </summary>
        protected bool ParseErrors = false;

        //----------------------------------------------------
        // Default Constuctor
        //----------------------------------------------------
        protected CSVReader()
        {
        }

        //----------------------------------------------------
        // OpenCSVFile function
        //----------------------------------------------------
        public CSVReaderResultCodes OpenCSVFile(string CSVFileName,ref PersistentParametersV1100 PParams, ref List<string> ErrorLog, ref SystemOrders OrdersList,int TemplateIndex)
        {
            // Does the file exist?
            if (!File.Exists(CSVFileName))
            {
                string ErrMsg = string.Format("Error - File: {0} {1}", CSVFileName, CSVReader.FileNotFoundErrorMsg);
                ErrorLog.Add(ErrMsg);
                return CSVReaderResultCodes.FileOpenError;
            }
            else
            {
                // An index of -1 is reported as a parsing error without opening the file.
                if(TemplateIndex != -1)
                {
                    string MissingFields;
                    // MissingFields is only used in the message when the template is not fully
                    // configured.
                    if( PParams.IsSelectedTemplateConfigured(out MissingFields,TemplateIndex))
                    {
                        try
                        {
                            CSVFileStreamIn = File.OpenText(CSVFileName);

                            // Text after the last backslash; with no backslash LastIndexOf returns
                            // -1 and the whole name is kept.
                            string FileName = CSVFileName.Substring(CSVFileName.LastIndexOf("\\") + 1);

                            // Drops the last four characters, so orders.csv becomes orders.
                            BaseFileName = FileName.Substring(0, FileName.Length - 4);
                            return ProcessCSVFile(ref PParams, ref ErrorLog, ref OrdersList, TemplateIndex);
                        }
                        catch (Exception e)
                        {
                            // Exceptions thrown while parsing inside ProcessCSVFile also land here
                            // and are reported as FileOpenError; the stream is closed only if the
                            // field is set.
                            if (CSVFileStreamIn != null) CSVFileStreamIn.Close();
                            ErrorLog.Add(e.Message);
                            return CSVReaderResultCodes.FileOpenError;
                        }
                    }
                    else
                    {
                        string ErrMsg = string.Format("{0} template does not have all required fields configured.",MissingFields);
                        ErrorLog.Add(ErrMsg);
                        return CSVReaderResultCodes.ParsingErrors;
                    }
                }
               else
                {
                    string ErrMsg = "Invalid Template defined in batch file";
                    ErrorLog.Add(ErrMsg);
                    return CSVReaderResultCodes.ParsingErrors;
                }
            }
        }

        //----------------------------------------------------
        // Close File
        //----------------------------------------------------
        protected void CloseCSVFile()
        {
            // The stream opened by OpenCSVFile; a subclass calls this once it has finished
            // reading.
            CSVFileStreamIn.Close();
        }

        //----------------------------------------------------
        // Process CSV Reader Virtual Function
        //----------------------------------------------------
        protected virtual CSVReaderResultCodes ProcessCSVFile(ref PersistentParametersV1100 PParams, ref List<string> ErrorLog, ref SystemOrders SystemOrders,int TemplateIndex)
        {
            // Reached only when a subclass does not override this method, so the file is read by
            // nothing and the call counts as a parsing error.
            string ErrMsg = string.Format("Error - {0}", CSVReader.InvalidProcessCall);
            ErrorLog.Add(ErrMsg);
            return CSVReaderResultCodes.ParsingErrors;
        }
    }
}
