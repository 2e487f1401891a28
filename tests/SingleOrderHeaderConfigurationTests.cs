/*
 * Drives the single-order header configuration panel as a user would: entries typed beside a
 * field's label are checked by VerifyTemplateEntries and then read back from template 2 in the
 * persistent parameters. The constructor stores a line-item start of row 9 before building the
 * panel, so the row checks have a line-item row to collide with. Stored cells are zero-based,
 * while the boxes show letters and one-based rows.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace QuateBex.Tests
{
    public class SingleOrderHeaderConfigurationTests
    {
        private const int TemplateIndex = 2;
        private PersistentParametersV1100 PParams = new PersistentParametersV1100();
        private SingleOrderHeaderConfiguration Configuration;

        public SingleOrderHeaderConfigurationTests()
        {
            // Line items start at row 10, the file's tenth line
            SingleOrderTemplateDataV1100 Data = new SingleOrderTemplateDataV1100();
            Data.LineItemStart = 9;
            PParams.SaveSOTemplateData(TemplateIndex, Data);
            Configuration = new SingleOrderHeaderConfiguration(new Point(0, 0), PParams, TemplateIndex);
        }

        // The column box and the row box beside a field's label, as a person finds them
        private TextBox[] BoxesBeside(string FieldName)
        {
            Panel MainPanel = Configuration.GetConfigurationPanel();
            // Single throws unless exactly one label has this exact text, so a renamed or
            // duplicated label fails the test here.
            Label NameLabel = MainPanel.Controls.OfType<Label>().Single(l => l.Text == FieldName);
            // These are the boxes on the label's line to its right, ordered left to right: index 0
            // is the column box and index 1 is the row box.
            return MainPanel.Controls.OfType<TextBox>()
                .Where(b => b.Location.Y == NameLabel.Location.Y && b.Location.X > NameLabel.Location.X)
                .OrderBy(b => b.Location.X).Take(2).ToArray();
        }

        private TextBox[] Type(string FieldName, string Column, string Row)
        {
            TextBox[] Boxes = BoxesBeside(FieldName);
            Boxes[0].Text = Column;
            Boxes[1].Text = Row;
            return Boxes;
        }

        private CellSettingsType SavedCell(SingleOrderHeaderCellIDV1100 Cell)
        {
            SingleOrderTemplateDataV1100 Data;
            Assert.True(PParams.GetSOTemplateData(TemplateIndex, out Data));
            return Data.GetCellSettings(Cell);
        }

        [Fact]
        public void TypedCellIsVerifiedAndSaved()
        {
            Type("Order ID", "B", "2");
            List<string> Errors = new List<string>();

            Assert.True(Configuration.VerifyTemplateEntries(ref Errors));
            Assert.Empty(Errors);
            // Column B and typed row 2 are both stored as 1, being zero-based.
            Assert.Equal(1, SavedCell(SingleOrderHeaderCellIDV1100.OrderID).Column);
            Assert.Equal(1, SavedCell(SingleOrderHeaderCellIDV1100.OrderID).Row);

            // A new panel on the saved template shows the cell as it was typed
            Configuration = new SingleOrderHeaderConfiguration(new Point(0, 0), PParams, TemplateIndex);
            // The reloaded boxes turn stored 1 and 1 back into B and 2, while an untouched field
            // stays at -1.
            Assert.Equal(new[] { "B", "2" }, BoxesBeside("Order ID").Select(b => b.Text));
            Assert.Equal(-1, SavedCell(SingleOrderHeaderCellIDV1100.ShipEmail).Column);
        }

        [Fact]
        public void BadEntriesAreRefused()
        {
            TextBox[] OrderID = Type("Order ID", "B", "2");
            List<string> Errors = new List<string>();
            // This first pass stores B and 2 for Order ID, the value the bad column edit below
            // falls back to.
            Configuration.VerifyTemplateEntries(ref Errors);

            OrderID[0].Text = "B1";
            TextBox[] BillCity = Type("Bill City", "D", "0");
            TextBox[] ShipCity = Type("Ship City", "E", "10");

            Assert.False(Configuration.VerifyTemplateEntries(ref Errors));
            Assert.Equal(new[] {
                "Error:  Order ID - Invalid characters in input",
                "Error:  Bill City - Row must be a whole number of 1 or more",
                "Warning:  Ship City is defined at a row used for Line Items!" }, Errors);
            // A refused column reverts its box to the last accepted letters, while a refused row
            // empties its box.
            Assert.Equal("B", OrderID[0].Text);
            Assert.Equal("", BillCity[1].Text);
            Assert.Equal(1, SavedCell(SingleOrderHeaderCellIDV1100.OrderID).Column);
            // Neither the refused row nor the line-item warning lets Bill City or Ship City be
            // stored.
            Assert.Equal(-1, SavedCell(SingleOrderHeaderCellIDV1100.BillCity).Column);
            Assert.Equal(-1, SavedCell(SingleOrderHeaderCellIDV1100.ShipCity).Row);

            // Row 9 is the last one before the line items
            ShipCity[1].Text = "9";
            Errors.Clear();
            Configuration.VerifyTemplateEntries(ref Errors);
            // Typed 9 is stored as 8, one short of the stored line-item start 9, so it passes;
            // typed 10 became 9 and collided.
            Assert.Equal(8, SavedCell(SingleOrderHeaderCellIDV1100.ShipCity).Row);
        }
    }
}
