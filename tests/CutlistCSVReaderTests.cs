/*
 * Checks cut list import end to end. Each test writes a CSV file with a title line into a fresh
 * temporary folder and imports it through a template saved at index 1 with columns A to G. Within
 * one test, every import shares the parameter store, error log and order list, so errors and
 * orders accumulate across calls. xUnit builds a new instance and runs Dispose for each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace QuateBex.Tests
{
    public class CutlistCSVReaderTests : IDisposable
    {
        /// <summary>
        /// Index 0 is left empty, so importing through it exercises a template with no columns set.
        /// </summary>
        private const int TemplateIndex = 1;
        private string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private PersistentParametersV1100 PParams = new PersistentParametersV1100();
        private List<string> ErrorLog = new List<string>();
        private SystemOrders Orders = new SystemOrders();

        public CutlistCSVReaderTests()
        {
            Directory.CreateDirectory(Folder);
            // A title line, then Order, Customer, Part, Qty, Width, Height, Thickness
            CutlistTemplateDataV1100 Template = new CutlistTemplateDataV1100();
            // The reader skips line index 0, which is the title line that Import writes.
            Template.LineItemStart = 1;
            Template.SetColumn(CutlistLineItemColumnIDV1100.OrderID, 0);
            Template.SetColumn(CutlistLineItemColumnIDV1100.BillCustomerName, 1);
            Template.SetColumn(CutlistLineItemColumnIDV1100.PartID, 2);
            Template.SetColumn(CutlistLineItemColumnIDV1100.QuantityRequired, 3);
            Template.SetColumn(CutlistLineItemColumnIDV1100.NominalWidth, 4);
            Template.SetColumn(CutlistLineItemColumnIDV1100.NominalHeight, 5);
            Template.SetColumn(CutlistLineItemColumnIDV1100.NominalThickness, 6);
            PParams.SaveMOTemplateData(TemplateIndex, Template);
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// Every call rewrites the same file, so only the last parts given are on disk.
        /// </summary>
        private CSVReaderResultCodes Import(int Index, params string[] Parts)
        {
            string FileName = Path.Combine(Folder, "cutlist.csv");
            List<string> Lines = new List<string> { "Order,Customer,Part,Qty,Width,Height,Thickness" };
            Lines.AddRange(Parts);
            File.WriteAllLines(FileName, Lines);
            return new CutlistCSVReader().OpenCSVFile(FileName, ref PParams, ref ErrorLog, ref Orders, Index);
        }

        private static ParamStruct Value(OrderLineItem Item, SingleOrderLineItemColumnIDV1100 Column)
        {
            return Item.Values[(int)Column];
        }

        private static readonly string[] SampleParts = {
            "1001,Acme,DOOR,2,396.5,720,19",
            "1001,Acme,DRAWER,4,396.5,140,19",
            "1002,Beta,SHELF,3,560,300,19",
            "1001,Acme,PANEL,1,580,720,19",
            "1002,Beta,SIDE,2,560,900,19.5" };

        [Fact]
        public void CutlistImportsIntoOrdersAndLineItems()
        {
            Assert.Equal(CSVReaderResultCodes.Success, Import(TemplateIndex, SampleParts));
            Assert.Empty(ErrorLog);

            // Orders appear in the order first met, and each keeps its parts in file order, even
            // though the two orders' lines interleave.
            Assert.Equal(2, Orders.Orders.Count);
            Order First = Orders.Orders[0];
            Order Second = Orders.Orders[1];
            Assert.Equal("1001", First.OrderNumber);
            Assert.Equal(new[] { "DOOR", "DRAWER", "PANEL" }, First.LineItems.ConvertAll(i => Value(i, SingleOrderLineItemColumnIDV1100.PartID).StringVal));
            Assert.Equal("1002", Second.OrderNumber);
            Assert.Equal(2, Second.LineItems.Count);

            OrderLineItem Side = Second.LineItems[1];
            Assert.Equal(2, Value(Side, SingleOrderLineItemColumnIDV1100.QuantityRequired).IntVal);
            Assert.Equal(560.0, Value(Side, SingleOrderLineItemColumnIDV1100.NominalWidth).FloatVal);
            Assert.Equal(900.0, Value(Side, SingleOrderLineItemColumnIDV1100.NominalHeight).FloatVal);
            Assert.Equal(19.5, Value(Side, SingleOrderLineItemColumnIDV1100.NominalThickness).FloatVal);
            // No Material column is mapped, so its value is empty text. Likewise, the order's pack
            // list field stays undefined.
            Assert.Equal("", Value(Side, SingleOrderLineItemColumnIDV1100.Material).StringVal);

            CustomerInfo Bill;
            Second.GetCustomerInfoData(out Bill, CustomersTypes.Billing);
            Assert.Equal("Beta", Bill.CustomerName);
            Assert.False(Second.PacklistTemplateFieldDefined);
        }

        [Fact]
        public void BadLinesAreReportedAndTheRestImported()
        {
            Assert.Equal(CSVReaderResultCodes.ParsingErrors, Import(TemplateIndex,
                "1001,Acme,DOOR,2,396.5,720,19",
                "1001,Acme,DRAWER,two,396.5,140,19",
                ",,,,,,",
                "1002,Beta,SHELF,3,560",
                ",Beta,SIDE,2,560,900,19",
                "1002,Beta,TOP,1,560,20.5,19"));

            Assert.Equal(new[] {
                "Error - Line: 3, Quantity Required: \"two\" is not a valid Integer value",
                "Error - Line: 5, Nominal Height at column F: Template defines a column that is outside the column range of the CSV file",
                "Error - Line: 5, Nominal Thickness at column G: Template defines a column that is outside the column range of the CSV file",
                "Error - Line: 6, The Order ID template is defined but the CSV file data cell is empty" }, ErrorLog);
            Assert.Equal(2, Orders.Orders.Count);
            Assert.Single(Orders.Orders[0].LineItems);
            Assert.Equal("TOP", Value(Orders.Orders[1].LineItems[0], SingleOrderLineItemColumnIDV1100.PartID).StringVal);
        }

        [Fact]
        public void MissingFileAndTemplatesAreRefused()
        {
            // Each refusal logs one message in turn, so indices 0 to 3 follow the four calls.
            Assert.Equal(CSVReaderResultCodes.FileOpenError, new CutlistCSVReader().OpenCSVFile(Path.Combine(Folder, "none.csv"), ref PParams, ref ErrorLog, ref Orders, TemplateIndex));
            Assert.EndsWith("none.csv does not exist.", ErrorLog[0]);

            Assert.Equal(CSVReaderResultCodes.ParsingErrors, Import(-1, SampleParts));
            Assert.Equal("Invalid Template defined in batch file", ErrorLog[1]);

            CutlistTemplateDataV1100 Template;
            // GetMOTemplateData returns the stored object, so clearing Part ID here changes the
            // saved template.
            PParams.GetMOTemplateData(TemplateIndex, out Template);
            Template.SetColumn(CutlistLineItemColumnIDV1100.PartID, -1);
            Assert.Equal(CSVReaderResultCodes.ParsingErrors, Import(TemplateIndex, SampleParts));
            Assert.Equal("Part ID template does not have all required fields configured.", ErrorLog[2]);

            // Index 0 holds no template, so all five required fields are listed, in order.
            Assert.Equal(CSVReaderResultCodes.ParsingErrors, Import(0, SampleParts));
            Assert.Equal("Order ID, Part ID, Quantity Required, Nominal Width, Nominal Height template does not have all required fields configured.", ErrorLog[3]);
            // None of the refused imports adds an order.
            Assert.Empty(Orders.Orders);
        }
    }
}
