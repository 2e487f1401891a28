/*
 * Turns one CSV line into a part and files it under its order. For each
 * CutlistLineItemColumnIDV1100 field, the template's column is read and converted to text, integer
 * or float, and each failure is logged with the one based line number. A line with any error, or
 * with no Order ID, adds nothing. The first good line of an order number creates the order and
 * copies its mapped order fields; later lines only add line items.
 */
using System;
using System.Collections.Generic;

namespace QuateBex
{
    /// <summary>
    /// Reads one cut list line, one part with its order's fields, through a cut list template and
    /// adds the part to its order, which is found by its Order ID or added.
    /// </summary>
    public class CutlistTemplate
    {
        /// <summary>
        /// Positions follow SingleOrderLineItemColumnIDV1100. The order fields' names come from
        /// SingleOrderHeaderTemplate.
        /// </summary>
        private static readonly string[] LineItemNames = {
                "Line Item Number",
                "Part ID",
                "Quantity Required",
                "Nominal Width",
                "Nominal Height",
                "Nominal Thickness",
                "Material",
                "Style",
                "Hinging",
                "Finish",
                "Type",
                "Location",
                "Machining",
                "Assembly",
                "User Message",
                "Comment",
                "User Def 1",
                "User Def 2",
                "User Def 3"
                                                            };

        // Index of the first line to import; CSVLineNumber counts from 0.
        public int LineItemStart = 0;

        // Gives the order fields' names, splits lines and fills orders
        private static readonly SingleOrderHeaderTemplate HeaderFields = new SingleOrderHeaderTemplate();

        // Initialize from Parameter Storage image
        //
        public CutlistTemplate(ref PersistentParametersV1100 PParams, int TemplateIndex)
        {
            // GetMOTemplateData fails only for an index outside the store, which leaves
            // LineItemStart at 0. An index with no cut list template yields a new template, so
            // LineItemStart also becomes 0.
            CutlistTemplateDataV1100 TemplateData;

            if (PParams.GetMOTemplateData(TemplateIndex, out TemplateData))
            {
                LineItemStart = TemplateData.LineItemStart;
            }
        }

        // Get the human readable string name for the field
        //
        public static string GetFieldName(CutlistLineItemColumnIDV1100 Field)
        {
            string FieldName;

            // Fields before OrderID take their name from LineItemNames. OrderID and later fields
            // are passed as their distance from OrderID, so OrderID asks for header field 0.
            if (Field < CutlistLineItemColumnIDV1100.OrderID) return LineItemNames[(int)Field];
            HeaderFields.GetHeaderFieldText(out FieldName, Field - CutlistLineItemColumnIDV1100.OrderID);
            return FieldName;
        }

        /// <summary>
        /// Only the quantity and the three nominal dimensions convert to numbers. Every other
        /// field, including all order fields, stays text.
        /// </summary>
        private static ParameterDataType GetFieldType(CutlistLineItemColumnIDV1100 Field)
        {
            switch (Field)
            {
                case CutlistLineItemColumnIDV1100.QuantityRequired: return ParameterDataType.Integer;
                case CutlistLineItemColumnIDV1100.NominalWidth:
                case CutlistLineItemColumnIDV1100.NominalHeight:
                case CutlistLineItemColumnIDV1100.NominalThickness: return ParameterDataType.Float;
                default: return ParameterDataType.String;
            }
        }

        public TemplateParsingResultCodes ParseCutlistLineItem(int CSVLineNumber, string CSVLineString, ref SystemOrders OrdersList, ref List<string> ErrorMsgLst, CutlistTemplateDataV1100 TemplateData)
        {
            string[] LineColumnElements;
            ParamStruct[] Values = new ParamStruct[(int)CutlistLineItemColumnIDV1100.MaxItems];
            // ErrorMsgLst may already hold errors from earlier lines. Only growth past this count
            // marks this line as failed.
            int ErrorCount = ErrorMsgLst.Count;

            if (!HeaderFields.ParseLineToColumns(CSVLineString, out LineColumnElements))
            {
                // Skip blank lines
                //
                return TemplateParsingResultCodes.BlankLine;
            }

            for (CutlistLineItemColumnIDV1100 Field = CutlistLineItemColumnIDV1100.LineItemNumber; Field < CutlistLineItemColumnIDV1100.MaxItems; Field++)
            {
                CellSettingsType Settings = new CellSettingsType();
                Settings.Column = TemplateData.GetColumn(Field);
                Settings.Row = -1;
                TemplateCell Cell = new TemplateCell(Settings, GetFieldName(Field), GetFieldType(Field), false);

                // This is set before the skip, so an unmapped field reads as an empty string
                // rather than null. That way an unmapped Order ID reaches the blank ID error below
                // instead of failing on Length.
                Values[(int)Field].StringVal = "";
                if (Cell.GetColumn == -1) continue;

                // A short line logs one error for each mapped column past its end. A five column
                // line misses both Height at column F and Thickness at column G.
                if (Cell.GetColumn >= LineColumnElements.Length)
                {
                    ErrorMsgLst.Add(String.Format("Error - Line: {0}, {1} at column {2}: {3}",
                        CSVLineNumber + 1, Cell.FieldName, Cell.GetColumnString, SingleOrderHeaderTemplate.OutOfBoundsColumnErrorMsg));
                    continue;
                }

                string CellErrorMsg = "";
                // StringVal keeps the text even when conversion fails, and the loop carries on, so
                // one line can log several errors.
                if (Cell.GetParameterValue(LineColumnElements[Cell.GetColumn], ref Values[(int)Field], ref CellErrorMsg) == DataConversionResult.Error)
                {
                    ErrorMsgLst.Add(String.Format("Error - Line: {0}, {1}", CSVLineNumber + 1, CellErrorMsg));
                }
            }

            string OrderNumber = Values[(int)CutlistLineItemColumnIDV1100.OrderID].StringVal;
            if (OrderNumber.Length == 0)
            {
                ErrorMsgLst.Add(String.Format("Error - Line: {0}, {1}", CSVLineNumber + 1, SingleOrderHeaderTemplate.BlankOrderIDErrorMsg));
            }
            // A line with any error adds nothing
            if (ErrorMsgLst.Count > ErrorCount) return TemplateParsingResultCodes.Error;

            // Matching is by exact string. A later line of order 1001 therefore joins the order
            // its first line created, even after lines of other orders.
            Order CurOrder = OrdersList.FindOrder(OrderNumber);
            if (CurOrder == null)
            {
                CurOrder = new Order();
                CurOrder.OrderNumber = OrderNumber;
                // The loop starts after OrderID, whose value is already the order number. Only
                // mapped fields are copied, so the rest keep the Order defaults.
                for (CutlistLineItemColumnIDV1100 Field = CutlistLineItemColumnIDV1100.OrderID + 1; Field < CutlistLineItemColumnIDV1100.MaxItems; Field++)
                {
                    if (TemplateData.GetColumn(Field) != -1)
                        HeaderFields.UpdateOrderData(ref CurOrder, ref Values[(int)Field], (SingleOrderHeaderCellIDV1100)(Field - CutlistLineItemColumnIDV1100.OrderID));
                }
                OrdersList.Orders.Add(CurOrder);
            }

            OrderLineItem LineItem = new OrderLineItem();
            // This copies the first LineItem.Values.Length entries, the fields before OrderID, and
            // relies on them sharing indices with SingleOrderLineItemColumnIDV1100.
            Array.Copy(Values, LineItem.Values, LineItem.Values.Length);
            CurOrder.LineItems.Add(LineItem);
            return TemplateParsingResultCodes.Success;
        }
    }
}
