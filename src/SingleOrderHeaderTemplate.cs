/*
 * Maps the columns of one CSV line onto the header fields of a single order and writes the
 * converted values into an Order. The PersistentParametersV1100 constructor builds one
 * TemplateCell per header field, with slot j matching both CellNames[j] and the
 * SingleOrderHeaderCellIDV1100 value j. ParseSingleOrderHeaderLine splits the line on commas. For
 * each defined cell it reads that cell's column and converts the text through the cell. It then
 * stores the result: Order ID goes directly into the order, and every other field goes through
 * UpdateOrderData. Parsing and cell lookups index HeaderTemplateItems, so they need an instance
 * from that constructor whose template lookup succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuateBex
{
	public class SingleOrderHeaderTemplate
	{
		private const string TemplateRegistryKeyStr = "Single Order Header";
		/// <summary>
		/// One cell per header field, indexed by the SingleOrderHeaderCellIDV1100 value cast to
		/// int; ParseSingleOrderHeaderLine casts the loop index back to that enum, so slot order
		/// and enum order must agree.
		/// </summary>
		TemplateCell[] HeaderTemplateItems;

		/// <summary>
		/// Appended, with the line number, field name and column, when a defined column lies past
		/// the last column of the split line.
		/// </summary>
		internal const string OutOfBoundsColumnErrorMsg = "Template defines a column that is outside the column range of the CSV file";
		internal const string BlankOrderIDErrorMsg = "The Order ID template is defined but the CSV file data cell is empty";

		/// <summary>
		/// Accepts only enum values from 0 up to, but not including, MaxItems; any other value
		/// yields null and false instead of indexing the array.
		/// </summary>
		public bool GetHeaderCellTemplate(SingleOrderHeaderCellIDV1100 Index, out TemplateCell HeaderCellTemplate)
		{
			if ((Index < SingleOrderHeaderCellIDV1100.MaxItems) && (Index >= 0))
			{
				HeaderCellTemplate = HeaderTemplateItems[(int)Index];
				return true;
			}
			else
			{
				HeaderCellTemplate = null;
				return false;
			}
		}

		/// <summary>
		/// Display names in enum order: entry j labels HeaderTemplateItems[j] and is what
		/// LocateHeaderFieldNameIndex searches, so inserting or reordering a name shifts every
		/// later field.
		/// </summary>
		private string[] CellNames = {
				"Order ID",
                "Pack List Template",
                "Part Label Template",
                "Order User Def 1",
				"Test Depth Dim",
				
				"Bill Customer Name",
				"Bill Address 1",
				"Bill Address 2",
				"Bill City",
				"Bill State",
				"Bill Zip",
				"Bill Country",
				"Bill Contact",
				"Bill Telephone",
				"Bill Email",
				
				"Ship Customer Name",
				"Ship Address 1",
				"Ship Address 2",
				"Ship City",
				"Ship State",
				"Ship Zip",
				"Ship Country",
				"Ship Contact",
				"Ship Telephone",
				"Ship Email"
									};

		public SingleOrderHeaderTemplate()
		{
		}

		// Initialize from Parameter Storage image
		//
		public SingleOrderHeaderTemplate(ref PersistentParametersV1100 PParams, int TemplateIndex)
		{
			SingleOrderTemplateDataV1100 OrderTemplate;

			// If no template data exists for TemplateIndex, the array is never created.
			if (PParams.GetSOTemplateData(TemplateIndex, out OrderTemplate))
			{
				// The array is sized from the enum, and the lines below fill slots 0 to 24, each
				// pairing a cell's stored settings with its name and the String data type.
				HeaderTemplateItems = new TemplateCell[(int)SingleOrderHeaderCellIDV1100.MaxItems];

				// Order ID
				//
				HeaderTemplateItems[0] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.OrderID), CellNames[0], ParameterDataType.String, false);
                HeaderTemplateItems[1] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.PacklistTemplate), CellNames[1], ParameterDataType.String, false);
                HeaderTemplateItems[2] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.PartLabelTemplate), CellNames[2], ParameterDataType.String, false);
                HeaderTemplateItems[3] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.OrderUserDefined1), CellNames[3], ParameterDataType.String, false);
				HeaderTemplateItems[4] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.TestThicknessDim), CellNames[4], ParameterDataType.String, false);

				// Bill Cutomer Fields
				//
				HeaderTemplateItems[5] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.BillCustomerName), CellNames[5], ParameterDataType.String, false);
				HeaderTemplateItems[6] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.BillAddress1), CellNames[6], ParameterDataType.String, false);
				HeaderTemplateItems[7] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.BillAddress2), CellNames[7], ParameterDataType.String, false);
				HeaderTemplateItems[8] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.BillCity), CellNames[8], ParameterDataType.String, false);
				HeaderTemplateItems[9] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.BillState), CellNames[9], ParameterDataType.String, false);
				HeaderTemplateItems[10] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.BillZip), CellNames[10], ParameterDataType.String, false);
				HeaderTemplateItems[11] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.BillCountry), CellNames[11], ParameterDataType.String, false);
				HeaderTemplateItems[12] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.BillContact), CellNames[12], ParameterDataType.String, false);
				HeaderTemplateItems[13] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.BillTelephone), CellNames[13], ParameterDataType.String, false);
				HeaderTemplateItems[14] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.BillEmail), CellNames[14], ParameterDataType.String, false);
				
				// Ship Customer Fields
				//
				HeaderTemplateItems[15] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.ShipCustomerName), CellNames[15], ParameterDataType.String, false);
				HeaderTemplateItems[16] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.ShipAddress1), CellNames[16], ParameterDataType.String, false);
				HeaderTemplateItems[17] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.ShipAddress2), CellNames[17], ParameterDataType.String, false);
				HeaderTemplateItems[18] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.ShipCity), CellNames[18], ParameterDataType.String, false);
				HeaderTemplateItems[19] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.ShipState), CellNames[19], ParameterDataType.String, false);
				HeaderTemplateItems[20] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.ShipZip), CellNames[20], ParameterDataType.String, false);
				HeaderTemplateItems[21] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.ShipCountry), CellNames[21], ParameterDataType.String, false);
				HeaderTemplateItems[22] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.ShipContact), CellNames[22], ParameterDataType.String, false);
				HeaderTemplateItems[23] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.ShipTelephone), CellNames[23], ParameterDataType.String, false);
				HeaderTemplateItems[24] = new TemplateCell(OrderTemplate.GetCellSettings(SingleOrderHeaderCellIDV1100.ShipEmail), CellNames[24], ParameterDataType.String, false);
			}
		}

		// Take the line as a whole and extract fields into columns
		//
		internal bool ParseLineToColumns(string InputStr, out string[] ColumnStrings)
		{
			bool NonEmptyLine;

			// Split does no quote handling, so every comma starts a new column; "a,,b" gives three
			// columns with an empty middle one.
			char[] delimiterchars = {','};

			ColumnStrings = InputStr.Split(delimiterchars);

			NonEmptyLine = false;
			// A line counts as non-blank as soon as any column has text; ",,," splits into four
			// empty strings and "" into one, so both return false.
			for (int i = 0; i < ColumnStrings.Count(); i++)
			{
				if (ColumnStrings[i].Length > 0)
				{
					NonEmptyLine = true;
					break;
				}
			}
			return NonEmptyLine;
		}

		public TemplateParsingResultCodes ParseSingleOrderHeaderLine(int CSVLineNumber, string CSVLineString, ref Order CurOrder, ref List<string> ErrorMsgLst)
		{
			String[] LineColumnElements;
			int ColIndex;
			string ColValStr;
			ParamStruct ColValParsedData;
			DataConversionResult ParseResult;

			// Blank lines return BlankLine without touching the order or the error list.
			if (ParseLineToColumns(CSVLineString, out LineColumnElements))
			{
				for (int j = 0; j < HeaderTemplateItems.Length; j++)
				{
					// The cell is asked with the line number whether it applies, so a template can
					// skip some lines.
					if (HeaderTemplateItems[j].IsDefined(CSVLineNumber))
					{
						ColIndex = HeaderTemplateItems[j].GetColumn;
						// ColIndex is compared only against the column count; with 3 columns, a
						// cell mapped to column 5 produces the out-of-bounds message instead of a
						// value.
						if (ColIndex < LineColumnElements.Length)
						{
							ColValStr = LineColumnElements[ColIndex];
							// Parse data
							//
							ColValParsedData = new ParamStruct();
							// Filled by the cell only on a conversion error and then copied into
							// the line's message.
							string CellErrorMsg = "";
							ParseResult = HeaderTemplateItems[j].GetParameterValue(ColValStr, ref ColValParsedData, ref CellErrorMsg);
							if (ParseResult == DataConversionResult.Error)
							{
								string ErrorMsg = String.Format("Error - Line: {0}, {1}", CSVLineNumber + 1, CellErrorMsg);
								ErrorMsgLst.Add(ErrorMsg);
							}
							else
							{
								// Check for Order ID cell, if it's zero length we don't want to add this order to the order list
								//
								if (j == 0)
								{
									// A defined but empty Order ID is reported as an error and
									// OrderNumber is left as it was.
									if (ColValParsedData.StringVal.Length == 0)
									{
										String ErrorMsg = String.Format("Error - Line: {0}, {1}", CSVLineNumber + 1, BlankOrderIDErrorMsg);
										ErrorMsgLst.Add(ErrorMsg);
									}
									else
									{
										CurOrder.OrderNumber = ColValParsedData.StringVal;
									}
								}
								else
								{
									// Safe to cast because j walks the array in enum order; slot 0
									// never reaches here, so UpdateOrderData has no Order ID case.
									UpdateOrderData(ref CurOrder, ref ColValParsedData,(SingleOrderHeaderCellIDV1100)j);
								}
							}
						}
						else
						{
							// Defined column is out of range of the fields in the CSV file
							//
							String ErrorMsg = String.Format("Error - Line: {0}, {1} at column {2}: {3}",
								CSVLineNumber + 1, HeaderTemplateItems[j].FieldName, HeaderTemplateItems[j].GetColumnString, OutOfBoundsColumnErrorMsg);
							ErrorMsgLst.Add(ErrorMsg);
						}
					}
				}
				// Counts every message in the list, including any the caller added before this
				// call, so a reused list makes later lines report Error too.
				if (ErrorMsgLst.Count > 0)
				{
					return TemplateParsingResultCodes.Error;
				}
				else
				{
					// Valid data parsed, return it to the caller
					//
					return TemplateParsingResultCodes.Success;
				}
			}
			else
			{
				// Skip blank lines
				//
				return TemplateParsingResultCodes.BlankLine;
			}
		}

		// Update an order from passed in data
		//
		internal void UpdateOrderData(ref Order CurOrder, ref ParamStruct Data,SingleOrderHeaderCellIDV1100 ID)
		{
			CustomerInfo CurCust;
			CustomerInfo ShipCust;

			// Both customer records are fetched on every call, whichever field is being set; the
			// switch then writes into only one of them.
			CurOrder.GetCustomerInfoData(out CurCust, CustomersTypes.Billing);
			CurOrder.GetCustomerInfoData(out ShipCust, CustomersTypes.Shipping);			

			// Each call sets one field; IDs without a case, such as OrderID, change nothing.
			switch (ID)
			{
				// Data for the Bill portion of the Order
				//
				case SingleOrderHeaderCellIDV1100.BillCustomerName: CurCust.CustomerName = Data.StringVal; break;
				case SingleOrderHeaderCellIDV1100.BillAddress1: CurCust.Address1 = Data.StringVal; break;
				case SingleOrderHeaderCellIDV1100.BillAddress2: CurCust.Address2 = Data.StringVal; break;
				case SingleOrderHeaderCellIDV1100.BillCity: CurCust.City = Data.StringVal; break;
				case SingleOrderHeaderCellIDV1100.BillState: CurCust.State = Data.StringVal; break;
				case SingleOrderHeaderCellIDV1100.BillZip: CurCust.Zip = Data.StringVal; break;
				case SingleOrderHeaderCellIDV1100.BillCountry: CurCust.Country = Data.StringVal; break;
				case SingleOrderHeaderCellIDV1100.BillContact: CurCust.ContactName = Data.StringVal; break;
				case SingleOrderHeaderCellIDV1100.BillTelephone: CurCust.TelephoneNumber = Data.StringVal; break;
				case SingleOrderHeaderCellIDV1100.BillEmail: CurCust.Email = Data.StringVal; break;
				
				// Data for the Ship portion of the Order
				//
				case SingleOrderHeaderCellIDV1100.ShipCustomerName: ShipCust.CustomerName = Data.StringVal; break;
				case SingleOrderHeaderCellIDV1100.ShipAddress1: ShipCust.Address1 = Data.StringVal; break;
				case SingleOrderHeaderCellIDV1100.ShipAddress2: ShipCust.Address2 = Data.StringVal; break;
				case SingleOrderHeaderCellIDV1100.ShipCity: ShipCust.City = Data.StringVal; break;
				case SingleOrderHeaderCellIDV1100.ShipState: ShipCust.State = Data.StringVal; break;
				case SingleOrderHeaderCellIDV1100.ShipZip: ShipCust.Zip = Data.StringVal; break;
				case SingleOrderHeaderCellIDV1100.ShipCountry: ShipCust.Country = Data.StringVal; break;
				case SingleOrderHeaderCellIDV1100.ShipContact: ShipCust.ContactName = Data.StringVal; break;
				case SingleOrderHeaderCellIDV1100.ShipTelephone: ShipCust.TelephoneNumber = Data.StringVal; break;
				case SingleOrderHeaderCellIDV1100.ShipEmail: ShipCust.Email = Data.StringVal; break;

                // Packlist, PartLabel and User Defined
				//
				case SingleOrderHeaderCellIDV1100.PacklistTemplate: 
												// The flag is set whenever this column is defined
												// and converts without error, even when the text is
												// empty.
												CurOrder.PackListTemplateText = Data.StringVal; 
												CurOrder.PacklistTemplateFieldDefined = true;
												break;
                case SingleOrderHeaderCellIDV1100.PartLabelTemplate:
												CurOrder.PartLabelTemplateText = Data.StringVal;
												CurOrder.PartLabelTemplateFieldDefined = true;
												break;
                case SingleOrderHeaderCellIDV1100.OrderUserDefined1: CurOrder.UserDefined1Text = Data.StringVal; break;
				case SingleOrderHeaderCellIDV1100.TestThicknessDim: 
												CurOrder.TestThicknessDimText = Data.StringVal;
												// Only exact "yes" or "YES" sets the flag; "Yes" or
												// "y" keeps the text but leaves the flag as it was,
												// since nothing here clears it.
												if ((CurOrder.TestThicknessDimText == "yes") || (CurOrder.TestThicknessDimText == "YES"))
													CurOrder.TestThicknessDimFieldDefined = true;
												break;
			}
		}

		// Check if this header template has the Order ID field defined
		//
		public bool IsOrderIDDefined()
		{
			// Uses the IsDefined overload without a line number, so it reports whether the
			// template maps Order ID at all.
			return HeaderTemplateItems[(int)SingleOrderHeaderCellIDV1100.OrderID].IsDefined();
		}

		// Get the human readable string name for the header field specified by the the index
		//
		public bool GetHeaderFieldText(out string FieldName, int Index)
		{
			bool FoundName = false;
			// Only the upper bound is checked; an index at or past MaxItems gives "" and false.
			if (Index < (int)SingleOrderHeaderCellIDV1100.MaxItems)
			{
				FoundName = true;
				FieldName = CellNames[Index];
			}
			else
			{
				FoundName = false;
				FieldName = "";
			}
			return FoundName;
		}
		// Inverse query to find the index given a field name
		//
		public bool LocateHeaderFieldNameIndex(string TargetName, out SingleOrderHeaderCellIDV1100 Index)
		{
			bool NameFound = false;
            // MaxItems, which is outside the valid range, is the result when no name matches.
            Index = SingleOrderHeaderCellIDV1100.MaxItems;

			for (SingleOrderHeaderCellIDV1100 i = SingleOrderHeaderCellIDV1100.OrderID; i < SingleOrderHeaderCellIDV1100.MaxItems; i++)
			{
				// String.Equals is case-sensitive and ordinal, so "order id" does not match "Order
				// ID"; the first matching entry wins.
				if (CellNames[(int)i].Equals(TargetName))
				{
					NameFound = true;
					Index = i;
					break;
				}
			}
			return NameFound;
		}
	}
}
