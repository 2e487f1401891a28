/*
 * Checks how a single-order header template turns one CSV line into an Order and looks up header
 * field names. HeaderTemplate saves template 3 in fresh persistent parameters, with seven cells on
 * stored row 1 and one cell on row 0, and then builds the template from them. Each test parses or
 * queries that template. Parsing fills the Order passed by reference and appends messages to the
 * error list, with line numbers reported one-based.
 */
using System.Collections.Generic;
using Xunit;

namespace QuateBex.Tests
{
    public class SingleOrderHeaderTemplateTests
    {
        // Template 3 with the header cells in columns A to G of the file's second line
        private static SingleOrderHeaderTemplate HeaderTemplate()
        {
            SingleOrderTemplateDataV1100 Data = new SingleOrderTemplateDataV1100();
            // Arguments are column then row, both zero-based: column 0, row 1 is cell A of the
            // second line.
            Data.SetCellSettings(SingleOrderHeaderCellIDV1100.OrderID, 0, 1);
            Data.SetCellSettings(SingleOrderHeaderCellIDV1100.PacklistTemplate, 1, 1);
            Data.SetCellSettings(SingleOrderHeaderCellIDV1100.BillCustomerName, 2, 1);
            Data.SetCellSettings(SingleOrderHeaderCellIDV1100.BillCity, 3, 1);
            Data.SetCellSettings(SingleOrderHeaderCellIDV1100.ShipCustomerName, 4, 1);
            Data.SetCellSettings(SingleOrderHeaderCellIDV1100.ShipCity, 5, 1);
            Data.SetCellSettings(SingleOrderHeaderCellIDV1100.TestThicknessDim, 6, 1);
            // Defined on another line, so never read from this one
            Data.SetCellSettings(SingleOrderHeaderCellIDV1100.BillEmail, 9, 0);
            PersistentParametersV1100 PParams = new PersistentParametersV1100();
            PParams.SaveSOTemplateData(3, Data);
            return new SingleOrderHeaderTemplate(ref PParams, 3);
        }

        [Fact]
        public void HeaderLineFillsTheOrder()
        {
            SingleOrderHeaderTemplate Template = HeaderTemplate();
            Order CurOrder = new Order();
            List<string> Errors = new List<string>();

            // Line index 1 matches the stored row, so the seven values map to columns A to G in
            // order.
            TemplateParsingResultCodes Result = Template.ParseSingleOrderHeaderLine(1, "A-100,PL7,Acme,Springfield,Beta,Shelbyville,YES", ref CurOrder, ref Errors);

            Assert.Equal(TemplateParsingResultCodes.Success, Result);
            Assert.Empty(Errors);
            Assert.Equal("A-100", CurOrder.OrderNumber);
            Assert.Equal("PL7", CurOrder.PackListTemplateText);
            Assert.True(CurOrder.PacklistTemplateFieldDefined);
            Assert.True(CurOrder.TestThicknessDimFieldDefined);
            CustomerInfo Bill, Ship;
            CurOrder.GetCustomerInfoData(out Bill, CustomersTypes.Billing);
            CurOrder.GetCustomerInfoData(out Ship, CustomersTypes.Shipping);
            Assert.Equal("Acme", Bill.CustomerName);
            Assert.Equal("Springfield", Bill.City);
            // Bill Email is set to row 0, so this line leaves it empty.
            Assert.Equal("", Bill.Email);
            Assert.Equal("Beta", Ship.CustomerName);
            Assert.Equal("Shelbyville", Ship.City);
        }

        [Fact]
        public void HeaderFieldNamesAreLookedUp()
        {
            SingleOrderHeaderTemplate Template = HeaderTemplate();
            string Name;
            SingleOrderHeaderCellIDV1100 Index;

            Assert.True(Template.IsOrderIDDefined());
            Assert.True(Template.GetHeaderFieldText(out Name, (int)SingleOrderHeaderCellIDV1100.BillCity));
            Assert.Equal("Bill City", Name);
            // MaxItems has no field name, so the lookup reports false.
            Assert.False(Template.GetHeaderFieldText(out Name, (int)SingleOrderHeaderCellIDV1100.MaxItems));

            Assert.True(Template.LocateHeaderFieldNameIndex("Ship Email", out Index));
            Assert.Equal(SingleOrderHeaderCellIDV1100.ShipEmail, Index);
            // Name matching is case-sensitive here, and a failed lookup leaves the index at
            // MaxItems.
            Assert.False(Template.LocateHeaderFieldNameIndex("order id", out Index));
            Assert.Equal(SingleOrderHeaderCellIDV1100.MaxItems, Index);

            PersistentParametersV1100 PParams = new PersistentParametersV1100();
            // Template 0 was never saved in these parameters, so no Order ID cell is defined.
            Assert.False(new SingleOrderHeaderTemplate(ref PParams, 0).IsOrderIDDefined());
        }

        [Fact]
        public void BlankShortAndOrderlessLines()
        {
            SingleOrderHeaderTemplate Template = HeaderTemplate();
            Order CurOrder = new Order();
            List<string> Errors = new List<string>();

            // Commas with no values count as a blank line and add no error.
            Assert.Equal(TemplateParsingResultCodes.BlankLine, Template.ParseSingleOrderHeaderLine(1, ",,,", ref CurOrder, ref Errors));
            Assert.Empty(Errors);

            Assert.Equal(TemplateParsingResultCodes.Error, Template.ParseSingleOrderHeaderLine(1, "A-100,PL7,Acme,Springfield,Beta,Shelbyville", ref CurOrder, ref Errors));
            Assert.Equal(new[] { "Error - Line: 2, Test Depth Dim at column G: Template defines a column that is outside the column range of the CSV file" }, Errors);

            Errors.Clear();
            CurOrder = new Order();
            Assert.Equal(TemplateParsingResultCodes.Error, Template.ParseSingleOrderHeaderLine(1, ",PL7,Acme,Springfield,Beta,Shelbyville,no", ref CurOrder, ref Errors));
            // An empty Order ID value is an error even though every other cell has data.
            Assert.Equal(new[] { "Error - Line: 2, The Order ID template is defined but the CSV file data cell is empty" }, Errors);
            // The order keeps no number, and the test thickness flag stays unset after this line.
            Assert.Equal("", CurOrder.OrderNumber);
            Assert.False(CurOrder.TestThicknessDimFieldDefined);
        }
    }
}
