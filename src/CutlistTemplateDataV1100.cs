using System;

namespace QuateBex
{
    /// <summary>
    /// Saved settings of a cut list template: a column for each CutlistLineItemColumnIDV1100 field
    /// (-1 when unset), and the first line to import.
    /// </summary>
    [Serializable]
    public class CutlistTemplateDataV1100
    {
        private int[] Columns = new int[(int)CutlistLineItemColumnIDV1100.MaxItems];

        // Zero based, as CSVLineNumber is; lines before it are skipped.
        public int LineItemStart = 0;

        public CutlistTemplateDataV1100()
        {
            for (int i = 0; i < Columns.Length; i++) Columns[i] = -1;
        }

        public int GetColumn(CutlistLineItemColumnIDV1100 Field)
        {
            return Columns[(int)Field];
        }

        public void SetColumn(CutlistLineItemColumnIDV1100 Field, int Column)
        {
            Columns[(int)Field] = Column;
        }
    }
}
