using System;
using System.Windows.Forms;
using System.Reflection;

namespace QuateBex
{
    // **************************
    // Collection of structures, enums, and XLation tables used to preform all elements of CSV data file parsing and import.
    // **************************

    public enum CSVReaderResultCodes
    {
        /// <summary>
        /// The sign carries the outcome: negative means the file could not be opened, and zero that
        /// it was read with parsing errors.
        /// </summary>
        FileOpenError = -1,
        ParsingErrors = 0,
        Success = 1
    }

    public enum TemplateDataType
    {
        None,
        SOData,
        MOData
    }
    public enum LineItemMatchResults
    {
        None,
        Normal,
        Rotated
    }
    public enum LineItemMatches
    {
        None,
        One,
        OneRotated,
        Multiple,
        MultipleRotated,
        AlreadyCompleted
    }
    public enum TemplateParsingResultCodes
    {
        Error = -1,
        BlankLine = 0,
        Success = 1,
    }

    public enum SingleOrderHeaderTemplateResultCodes
    {
        Error = -1,
        BlankLine = 0,
        Success = 1,
    }
    public enum OrderCSVCreationResultCodes
    {
        Failure = -1,
        /// <summary>
        /// Success is 0 here but 1 in the other result enums, so compare against the named members,
        /// not numbers.
        /// </summary>
        Success = 0,
    }

    public struct Tolerances
    {
        public double WidthPlusTol;
        public double WidthMinusTol;
        public double HeightPlusTol;
        public double HeightMinusTol;
        public double ThicknessPlusTol;
        public double ThicknessMinusTol;
        public double AnglePlusTol;
        public double AngleMinusTol;
    }

    // **************
    // Single order format - version 1.10 - these values are used in conjunction with the DOM to tell
    // the user in the event of a parsing error, what part of the file contained the error.  Cell is the Excel
    // cell.
    // **************
    public enum SingleOrderHeaderCellIDV1100
    {
        OrderID,
        PacklistTemplate,
        PartLabelTemplate,
        OrderUserDefined1,
        TestThicknessDim,
        BillCustomerName,
        BillAddress1,
        BillAddress2,
        BillCity,
        BillState,
        BillZip,
        BillCountry,
        BillContact,
        BillTelephone,
        BillEmail,
        ShipCustomerName,
        ShipAddress1,
        ShipAddress2,
        ShipCity,
        ShipState,
        ShipZip,
        ShipCountry,
        ShipContact,
        ShipTelephone,
        ShipEmail,
        /// <summary>
        /// MaxItems counts the members before it, 25 here, so it must stay last.
        /// </summary>
        MaxItems
    }

    // *************
    // Line Item ID array
    // *************

    public enum SingleOrderLineItemColumnIDV1100
    {
        LineItemNumber,
        PartID,
        QuantityRequired,
        NominalWidth,
        NominalHeight,
        NominalThickness,
        Material,
        Style,
        Hinging,
        Finish,
        Type,
        Location,
        Machining,
        Assembly,
        UserMessage,
        Comment,
        UserDef1,
        UserDef2,
        UserDef3,
        /// <summary>
        /// MaxItems counts the 19 line-item columns, so it must stay last.
        /// </summary>
        MaxItems
    }
    /// <summary>
    /// The first 19 members match SingleOrderLineItemColumnIDV1100 in name and order. The members
    /// from OrderID on follow the order of SingleOrderHeaderCellIDV1100. Reordering one enum
    /// without the others breaks that match.
    /// </summary>
    public enum CutlistLineItemColumnIDV1100
    {
        LineItemNumber,
        PartID,
        QuantityRequired,
        NominalWidth,
        NominalHeight,
        NominalThickness,
        Material,
        Style,
        Hinging,
        Finish,
        Type,
        Location,
        Machining,
        Assembly,
        UserMessage,
        Comment,
        UserDef1,
        UserDef2,
        UserDef3,
        OrderID,
        PackListTemplate,
        PartLabelTemplate,
        OrderUserDefined1,
        TestThicknessDim,
        BillCustomerName,
        BillAddress1,
        BillAddress2,
        BillCity,
        BillState,
        BillZip,
        BillCountry,
        BillContact,
        BillTelephone,
        BillEmail,
        ShipCustomerName,
        ShipAddress1,
        ShipAddress2,
        ShipCity,
        ShipState,
        ShipZip,
        ShipCountry,
        ShipContact,
        ShipTelephone,
        ShipEmail,
        /// <summary>
        /// 44 = 19 line-item columns plus 25 header fields.
        /// </summary>
        MaxItems
    }


    public enum DataConversionResult
    {
        Error=-1,
        Undefined=0,
        String=1,
        Integer=2,
        Float=3
    }

    /// <summary>
    /// The values match String, Integer and Float in DataConversionResult, so a cast between the
    /// two keeps the type. There is no member for 0.
    /// </summary>
    public enum ParameterDataType
    {
        String=1,
        Integer=2,
        Float=3
    }
    public enum CSVFileType
    {
        SingleOrderFile,
        CutlistFile
    }

    public enum MeasuringUnits
    {
        Inches,
        Millimeters,
        Degrees
    }

    // ************
    // Options for Print Report / Print Label:
    //      None    - Don't Print
    //      Always - Always print, regardless of the Template learning - i.e., it was
    //                   import ID'd as called for to be printed
    //      ByTemplate  - Print if template received, do not print otherwise
    // ************
    public enum PrintReportTypes
    {
        None,
        Always,
        ByTemplate
    }
    public enum PrintLabelTypes
    {
        None,
        Always,
        ByTemplate
    }

    // **************
    // Define the two customer types - billing and shipping - used for
    //  format importation in the csv format.  
    //
    // **************
    public enum CustomersTypes
    {
        Billing,
        Shipping,
        /// <summary>
        /// MaxCustomers counts the customer types, 2, so it must stay last.
        /// </summary>
        MaxCustomers
    }

    [Serializable]
    public struct CellSettingsType
    {
        public int Column;
        public int Row;
    }
}
