/*
 * Builds a cut list template in code, saves it in a parameter store at index 0, and imports the
 * CSV file named by the single argument through that index. It then prints each order with its
 * billing customer and parts, followed by the result code and any logged errors. The reader gets
 * the template only through the store, so SaveMOTemplateData must run before OpenCSVFile.
 */
using System;
using System.Collections.Generic;

namespace QuateBex
{
    /// <summary>
    /// Example: stores a cut list template, imports the cut list file named on the command line
    /// through it, and prints the orders read.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            // Exit codes are 2 for wrong usage, 1 when the import returns anything but Success,
            // and 0 otherwise.
            if (args.Length != 1)
            {
                Console.WriteLine("Usage: Example.exe <cut list file>");
                return 2;
            }

            // Template 0: one title line, then a part a line in columns A to I
            const int TemplateIndex = 0;
            CutlistTemplateDataV1100 Template = new CutlistTemplateDataV1100();
            // Line index 0 is the title line, so the import starts at index 1.
            Template.LineItemStart = 1;
            // Columns are zero based, so 0 is column A. Fields never set stay at -1 and are
            // skipped when parsing.
            Template.SetColumn(CutlistLineItemColumnIDV1100.OrderID, 0);
            Template.SetColumn(CutlistLineItemColumnIDV1100.BillCustomerName, 1);
            Template.SetColumn(CutlistLineItemColumnIDV1100.BillCity, 2);
            Template.SetColumn(CutlistLineItemColumnIDV1100.PartID, 3);
            Template.SetColumn(CutlistLineItemColumnIDV1100.QuantityRequired, 4);
            Template.SetColumn(CutlistLineItemColumnIDV1100.NominalWidth, 5);
            Template.SetColumn(CutlistLineItemColumnIDV1100.NominalHeight, 6);
            Template.SetColumn(CutlistLineItemColumnIDV1100.NominalThickness, 7);
            Template.SetColumn(CutlistLineItemColumnIDV1100.Material, 8);

            PersistentParametersV1100 PParams = new PersistentParametersV1100();
            PParams.SaveMOTemplateData(TemplateIndex, Template);

            List<string> ErrorLog = new List<string>();
            SystemOrders Orders = new SystemOrders();
            // Orders are printed even when Result is not Success, because lines without errors are
            // imported anyway.
            CSVReaderResultCodes Result = new CutlistCSVReader().OpenCSVFile(args[0], ref PParams, ref ErrorLog, ref Orders, TemplateIndex);

            foreach (Order CurOrder in Orders.Orders)
            {
                CustomerInfo BillTo;
                CurOrder.GetCustomerInfoData(out BillTo, CustomersTypes.Billing);
                Console.WriteLine("Order {0} - bill to {1}, {2}", CurOrder.OrderNumber, BillTo.CustomerName, BillTo.City);
                // Values is indexed by SingleOrderLineItemColumnIDV1100. Material prints as empty
                // text for a line whose Material cell is empty.
                foreach (OrderLineItem Item in CurOrder.LineItems)
                {
                    Console.WriteLine("  {0,-10} qty {1,2}  {2,7:F1} x {3,7:F1} x {4,5:F1}  {5}",
                        Item.Values[(int)SingleOrderLineItemColumnIDV1100.PartID].StringVal,
                        Item.Values[(int)SingleOrderLineItemColumnIDV1100.QuantityRequired].IntVal,
                        Item.Values[(int)SingleOrderLineItemColumnIDV1100.NominalWidth].FloatVal,
                        Item.Values[(int)SingleOrderLineItemColumnIDV1100.NominalHeight].FloatVal,
                        Item.Values[(int)SingleOrderLineItemColumnIDV1100.NominalThickness].FloatVal,
                        Item.Values[(int)SingleOrderLineItemColumnIDV1100.Material].StringVal);
                }
            }
            Console.WriteLine("Result: {0}", Result);
            foreach (string Error in ErrorLog) Console.WriteLine(Error);
            return (Result == CSVReaderResultCodes.Success) ? 0 : 1;
        }
    }
}
