using System;

namespace QuateBex
{
    /// <summary>
    /// Saved settings of a single order template: a column and row for each header cell, and the
    /// line where line items start. An unset cell is column -1, row -1.
    /// </summary>
    [Serializable]
    public class SingleOrderTemplateDataV1100
    {
        private CellSettingsType[] HeaderCells = new CellSettingsType[(int)SingleOrderHeaderCellIDV1100.MaxItems];

        // Zero based, as CSVLineNumber is.
        public int LineItemStart = 0;

        public SingleOrderTemplateDataV1100()
        {
            for (int i = 0; i < HeaderCells.Length; i++)
            {
                HeaderCells[i].Column = -1;
                HeaderCells[i].Row = -1;
            }
        }

        public CellSettingsType GetCellSettings(SingleOrderHeaderCellIDV1100 Cell)
        {
            return HeaderCells[(int)Cell];
        }

        public void SetCellSettings(SingleOrderHeaderCellIDV1100 Cell, int Column, int Row)
        {
            HeaderCells[(int)Cell].Column = Column;
            HeaderCells[(int)Cell].Row = Row;
        }
    }
}
