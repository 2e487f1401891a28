namespace QuateBex
{
    /// <summary>
    /// The line item part of a saved single order template.
    /// </summary>
    public class SingleOrderLineItemTemplate
    {
        // Zero based, as CSVLineNumber is.
        private int LineItemStart = 0;

        // Initialize from Parameter Storage image
        //
        public SingleOrderLineItemTemplate(ref PersistentParametersV1100 PParams, int TemplateIndex)
        {
            SingleOrderTemplateDataV1100 OrderTemplate;

            if (PParams.GetSOTemplateData(TemplateIndex, out OrderTemplate))
            {
                LineItemStart = OrderTemplate.LineItemStart;
            }
        }

        // The row where line items start, shown as the header rows are: one based
        //
        public string GetLineItemStartString
        {
            get { return (LineItemStart + 1).ToString(); }
        }
    }
}
