/*
 * Checks TemplateColumn's conversion between column letters and zero-based column numbers, and how
 * it handles bad or empty input.
 */
using Xunit;

// The panel tests create Windows Forms controls, and the hardware tests change the working
// directory: run the classes one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuateBex.Tests
{
    public class TemplateColumnTests
    {
        [Fact]
        public void LettersTurnIntoColumnsAndBack()
        {
            TemplateColumn Column = new TemplateColumn();
            string Msg;

            Assert.True(Column.SetStringValue("ab", "Part ID", out Msg));
            // A is 1 and B is 2, so AB is 1 × 26 + 2 = 28, stored zero-based as 27 and shown in
            // upper case.
            Assert.Equal(27, Column.GetColumnNumber);
            Assert.Equal("AB", Column.GetStringValue);

            Assert.True(Column.SetStringValue("ZZ", "Part ID", out Msg));
            // ZZ is 26 × 26 + 26 = 702, so 701 is the largest column.
            Assert.Equal(701, Column.GetColumnNumber);
            Assert.Equal("ZZ", new TemplateColumn(701).GetStringValue);
        }

        [Fact]
        public void BadLettersAreRefusedAndEmptyClears()
        {
            TemplateColumn Column = new TemplateColumn(4);
            string Msg;

            Assert.False(Column.SetStringValue("ABC", "Part ID", out Msg));
            Assert.Equal("Error:  Part ID - Input Too Long.  Must be A to ZZ", Msg);
            Assert.False(Column.SetStringValue("A1", "Part ID", out Msg));
            Assert.Equal("Error:  Part ID - Invalid characters in input", Msg);
            // Refused input leaves the earlier column 4 in place.
            Assert.Equal(4, Column.GetColumnNumber);

            Assert.True(Column.SetStringValue("", "Part ID", out Msg));
            // An empty string is accepted and clears the column to -1.
            Assert.Equal(-1, Column.GetColumnNumber);
            Assert.Equal("", Column.GetStringValue);
        }
    }
}
