/*
 * Builds a bordered WinForms panel for editing where each single-order header field is found in a
 * CSV file, as a column and row pair per field, and writes accepted values back to the stored
 * template. The constructor creates a label and two text boxes per header cell id, lays out the
 * billing and shipping customer groups side by side through SetCustomerGroup, and then places the
 * order-level fields below them. Both steps move the shared YPos cursor down the panel.
 * VerifyTemplateEntries later reads the text boxes, checks each entry against its cell template
 * and the line item start row, and saves the template data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace QuateBex
{
    public class SingleOrderHeaderConfiguration
    {
        // X and Y Position offsets
        private const int BillToTitleXPos = 50;   
        private const int ShipToTitleXPos = 315; 
        private const int TitleYPos = 5;
        
        // Label Positions
        private const int BillNameLabelXPos = 10;

        // Box column positions
        private const int BillColumnDataTextBoxXPos = 165;
 
        // Box Row positions
        private const int BillRowDataTextBoxXPos = 220;
   
        // Label Positions
        private const int ShipNameLabelXPos = 270;

        // Box column positions
        private const int ShipColumnDataTextBoxXPos = 435;
 
        // Box Row positions
        private const int ShipRowDataTextBoxXPos = 490;
       
        // Increment value for each row
        private const int RowIncrementYPos = 28;
        /// <summary>
        /// Extra vertical gap added once between the customer groups and the order-level fields.
        /// </summary>
        private const int OrderMiscFieldsYInc = 35;
        /// <summary>
        /// Y of the first row in each customer group; both groups restart here so their rows line
        /// up side by side.
        /// </summary>
        private const int StartYPos = 65;

        // Size of boxes
        private const int TextBoxXSize = 40;
        private const int TextBoxYSize = 20;
        private const int PanelXSize = 550;
        /// <summary>
        /// The panel is a fixed 550 by 650 pixels.
        /// </summary>
        private const int PanelYSize = 650;

        // Title Positions
        private const int BillColumnTitleXPos = 153;
        private const int BillRowTitleXPos = 220;
        /// <summary>
        /// The Column and Row headings sit 25 pixels above the first data row at StartYPos.
        /// </summary>
        private const int ColumnTitleYPos = 40;

        /// <summary>
        /// Shipping headings sit 270 pixels right of their billing counterparts, the same offset as
        /// between the billing and shipping text box columns.
        /// </summary>
        private const int ShipColumnTitleXPos = 423;
        private const int ShipRowTitleXPos = 490;
        private const int RowTitleYPos = 40;

        // Text Constants
        private const string OrderIDText = "Order ID";
        private const string BillCustomerTitleText = "Bill To Customer";
        private const string ShipToCustomerTitleText = "Ship To Customer";


        private Panel MainPanel;
        /// <summary>
        /// Indexed by the integer value of a header cell id; each array holds one entry per id
        /// below MaxItems.
        /// </summary>
        private Label[] TemplateNames;
        private TextBox[] TemplateColumnData;
        private TextBox[] TemplateRowData;

        /// <summary>
        /// Supplies each cell's field name and current column and row strings, and the cell objects
        /// that VerifyTemplateEntries validates.
        /// </summary>
        private SingleOrderHeaderTemplate HeaderTemplate;

        private Label BillToTitle; 
        private Label ShipToTitle;
        /// <summary>
        /// Reassigned on each SetCustomerGroup call, so after construction these refer to the
        /// shipping headings; the billing headings stay on the panel through its Controls
        /// collection.
        /// </summary>
        private Label ColumnTitle;
        private Label RowTitle;

        /// <summary>
        /// Kept from the constructor so VerifyTemplateEntries can load and save the template data
        /// for the same index.
        /// </summary>
        private PersistentParametersV1100 LocalParams;
        private int LocalTemplateIndex;
        /// <summary>
        /// Running Y cursor advanced by RowIncrementYPos after each row; SetCustomerGroup reads and
        /// advances it, so it has to be set before each call.
        /// </summary>
        private int YPos;

        //------------------------------------------------
        // Default Constructor
        //------------------------------------------------
        public SingleOrderHeaderConfiguration()
        {
        }

        //------------------------------------------------
        // Constructor
        //------------------------------------------------
        public SingleOrderHeaderConfiguration(Point PanelLocation, PersistentParametersV1100 PParams, int TemplateIndex)
        {
            MainPanel = new Panel();
            // Layout is suspended while controls are added and resumed at the end of the
            // constructor.
            MainPanel.SuspendLayout();

            TemplateNames = new Label[(int)SingleOrderHeaderCellIDV1100.MaxItems];
            TemplateColumnData = new TextBox[(int)SingleOrderHeaderCellIDV1100.MaxItems];
            TemplateRowData = new TextBox[(int)SingleOrderHeaderCellIDV1100.MaxItems];

            // Get the template from storage
            HeaderTemplate = new SingleOrderHeaderTemplate(ref PParams,TemplateIndex);

            // Controls are created for every cell from OrderID up to MaxItems.
            // SetCustomerGroup and VerifyTemplateEntries index these arrays by cell id, and
            // VerifyTemplateEntries reads the text of every one of them.
            for (SingleOrderHeaderCellIDV1100 CellID=SingleOrderHeaderCellIDV1100.OrderID;CellID< SingleOrderHeaderCellIDV1100.MaxItems;CellID++)
            {
                TemplateNames[(int)CellID] = new Label();
                TemplateColumnData[(int)CellID] = new TextBox();
                TemplateRowData[(int)CellID] = new TextBox();
            }
            LocalParams = PParams;
            LocalTemplateIndex = TemplateIndex;
            // Billing rows run down from StartYPos, e.g. the first row at 65 and the second at 93.
            YPos = StartYPos;

            SetCustomerGroup(CustomersTypes.Billing);

            // Reset so shipping rows start at the same heights as billing rows, in the right-hand
            // columns.
            YPos = StartYPos;
            SetCustomerGroup(CustomersTypes.Shipping);

            // Apply the extra blank space
           YPos += OrderMiscFieldsYInc;

            // Set Order ID
            TemplateCell Cell;

            // Order-level fields use the billing X positions and start 35 pixels below the row
            // after the last shipping cell, since YPos was left there by the shipping group.
            HeaderTemplate.GetHeaderCellTemplate(SingleOrderHeaderCellIDV1100.OrderID, out Cell);
            TemplateNames[(int)SingleOrderHeaderCellIDV1100.OrderID].Text = Cell.FieldName;

            TemplateNames[(int)SingleOrderHeaderCellIDV1100.OrderID].Location = new System.Drawing.Point(BillNameLabelXPos, YPos);
            TemplateNames[(int)SingleOrderHeaderCellIDV1100.OrderID].Size = new System.Drawing.Size(TextBoxXSize, TextBoxYSize);
            TemplateNames[(int)SingleOrderHeaderCellIDV1100.OrderID].AutoSize = true;

            TemplateColumnData[(int)SingleOrderHeaderCellIDV1100.OrderID].Text = Cell.GetColumnString;
            TemplateColumnData[(int)SingleOrderHeaderCellIDV1100.OrderID].Location = new System.Drawing.Point(BillColumnDataTextBoxXPos, YPos);
            TemplateColumnData[(int)SingleOrderHeaderCellIDV1100.OrderID].Size = new System.Drawing.Size(TextBoxXSize, TextBoxYSize);

            TemplateRowData[(int)SingleOrderHeaderCellIDV1100.OrderID].Text = Cell.GetRowString;
            TemplateRowData[(int)SingleOrderHeaderCellIDV1100.OrderID].Location = new System.Drawing.Point(BillRowDataTextBoxXPos, YPos);
            TemplateRowData[(int)SingleOrderHeaderCellIDV1100.OrderID].Size = new System.Drawing.Size(TextBoxXSize, TextBoxYSize);

            // Each order-level field moves the cursor down one 28-pixel row.
            YPos += RowIncrementYPos;

            // Set the Packlist Template
            HeaderTemplate.GetHeaderCellTemplate(SingleOrderHeaderCellIDV1100.PacklistTemplate, out Cell);
            TemplateNames[(int)SingleOrderHeaderCellIDV1100.PacklistTemplate].Text = Cell.FieldName;

            TemplateNames[(int)SingleOrderHeaderCellIDV1100.PacklistTemplate].Location = new System.Drawing.Point(BillNameLabelXPos, YPos);
            TemplateNames[(int)SingleOrderHeaderCellIDV1100.PacklistTemplate].Size = new System.Drawing.Size(TextBoxXSize, TextBoxYSize);
            TemplateNames[(int)SingleOrderHeaderCellIDV1100.PacklistTemplate].AutoSize = true;

            TemplateColumnData[(int)SingleOrderHeaderCellIDV1100.PacklistTemplate].Text = Cell.GetColumnString;
            TemplateColumnData[(int)SingleOrderHeaderCellIDV1100.PacklistTemplate].Location = new System.Drawing.Point(BillColumnDataTextBoxXPos, YPos);
            TemplateColumnData[(int)SingleOrderHeaderCellIDV1100.PacklistTemplate].Size = new System.Drawing.Size(TextBoxXSize, TextBoxYSize);

            TemplateRowData[(int)SingleOrderHeaderCellIDV1100.PacklistTemplate].Text = Cell.GetRowString;
            TemplateRowData[(int)SingleOrderHeaderCellIDV1100.PacklistTemplate].Location = new System.Drawing.Point(BillRowDataTextBoxXPos, YPos);
            TemplateRowData[(int)SingleOrderHeaderCellIDV1100.PacklistTemplate].Size = new System.Drawing.Size(TextBoxXSize, TextBoxYSize);

            YPos += RowIncrementYPos;

            // Set the Label Template
            HeaderTemplate.GetHeaderCellTemplate(SingleOrderHeaderCellIDV1100.PartLabelTemplate, out Cell);
            TemplateNames[(int)SingleOrderHeaderCellIDV1100.PartLabelTemplate].Text = Cell.FieldName;

            TemplateNames[(int)SingleOrderHeaderCellIDV1100.PartLabelTemplate].Location = new System.Drawing.Point(BillNameLabelXPos, YPos);
            TemplateNames[(int)SingleOrderHeaderCellIDV1100.PartLabelTemplate].Size = new System.Drawing.Size(TextBoxXSize, TextBoxYSize);
            TemplateNames[(int)SingleOrderHeaderCellIDV1100.PartLabelTemplate].AutoSize = true;

            TemplateColumnData[(int)SingleOrderHeaderCellIDV1100.PartLabelTemplate].Text = Cell.GetColumnString;
            TemplateColumnData[(int)SingleOrderHeaderCellIDV1100.PartLabelTemplate].Location = new System.Drawing.Point(BillColumnDataTextBoxXPos, YPos);
            TemplateColumnData[(int)SingleOrderHeaderCellIDV1100.PartLabelTemplate].Size = new System.Drawing.Size(TextBoxXSize, TextBoxYSize);

            TemplateRowData[(int)SingleOrderHeaderCellIDV1100.PartLabelTemplate].Text = Cell.GetRowString;
            TemplateRowData[(int)SingleOrderHeaderCellIDV1100.PartLabelTemplate].Location = new System.Drawing.Point(BillRowDataTextBoxXPos, YPos);
            TemplateRowData[(int)SingleOrderHeaderCellIDV1100.PartLabelTemplate].Size = new System.Drawing.Size(TextBoxXSize, TextBoxYSize);

            YPos += RowIncrementYPos;

            // Set the User Defined Field
            HeaderTemplate.GetHeaderCellTemplate(SingleOrderHeaderCellIDV1100.OrderUserDefined1, out Cell);
            TemplateNames[(int)SingleOrderHeaderCellIDV1100.OrderUserDefined1].Text = Cell.FieldName;

            TemplateNames[(int)SingleOrderHeaderCellIDV1100.OrderUserDefined1].Location = new System.Drawing.Point(BillNameLabelXPos, YPos);
            TemplateNames[(int)SingleOrderHeaderCellIDV1100.OrderUserDefined1].Size = new System.Drawing.Size(TextBoxXSize, TextBoxYSize);
            TemplateNames[(int)SingleOrderHeaderCellIDV1100.OrderUserDefined1].AutoSize = true;

            TemplateColumnData[(int)SingleOrderHeaderCellIDV1100.OrderUserDefined1].Text = Cell.GetColumnString;
            TemplateColumnData[(int)SingleOrderHeaderCellIDV1100.OrderUserDefined1].Location = new System.Drawing.Point(BillColumnDataTextBoxXPos, YPos);
            TemplateColumnData[(int)SingleOrderHeaderCellIDV1100.OrderUserDefined1].Size = new System.Drawing.Size(TextBoxXSize, TextBoxYSize);

            TemplateRowData[(int)SingleOrderHeaderCellIDV1100.OrderUserDefined1].Text = Cell.GetRowString;
            TemplateRowData[(int)SingleOrderHeaderCellIDV1100.OrderUserDefined1].Location = new System.Drawing.Point(BillRowDataTextBoxXPos, YPos);
            TemplateRowData[(int)SingleOrderHeaderCellIDV1100.OrderUserDefined1].Size = new System.Drawing.Size(TextBoxXSize, TextBoxYSize);

            YPos += RowIncrementYPos;

            // Set the Test Thickness
            HeaderTemplate.GetHeaderCellTemplate(SingleOrderHeaderCellIDV1100.TestThicknessDim, out Cell);
            TemplateNames[(int)SingleOrderHeaderCellIDV1100.TestThicknessDim].Text = Cell.FieldName;

            TemplateNames[(int)SingleOrderHeaderCellIDV1100.TestThicknessDim].Location = new System.Drawing.Point(BillNameLabelXPos, YPos);
            TemplateNames[(int)SingleOrderHeaderCellIDV1100.TestThicknessDim].Size = new System.Drawing.Size(TextBoxXSize, TextBoxYSize);
            TemplateNames[(int)SingleOrderHeaderCellIDV1100.TestThicknessDim].AutoSize = true;

            TemplateColumnData[(int)SingleOrderHeaderCellIDV1100.TestThicknessDim].Text = Cell.GetColumnString;
            TemplateColumnData[(int)SingleOrderHeaderCellIDV1100.TestThicknessDim].Location = new System.Drawing.Point(BillColumnDataTextBoxXPos, YPos);
            TemplateColumnData[(int)SingleOrderHeaderCellIDV1100.TestThicknessDim].Size = new System.Drawing.Size(TextBoxXSize, TextBoxYSize);

            TemplateRowData[(int)SingleOrderHeaderCellIDV1100.TestThicknessDim].Text = Cell.GetRowString;
            TemplateRowData[(int)SingleOrderHeaderCellIDV1100.TestThicknessDim].Location = new System.Drawing.Point(BillRowDataTextBoxXPos, YPos);
            TemplateRowData[(int)SingleOrderHeaderCellIDV1100.TestThicknessDim].Size = new System.Drawing.Size(TextBoxXSize, TextBoxYSize);

            // Group headings sit at the top of the panel above the Column and Row headings, in a
            // 16 point font while the panel itself uses 12 point.
            BillToTitle = new System.Windows.Forms.Label();
            BillToTitle.Location = new System.Drawing.Point(BillToTitleXPos, TitleYPos);
            BillToTitle.Text = BillCustomerTitleText;
            BillToTitle.AutoSize = true;
            BillToTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);

            ShipToTitle = new System.Windows.Forms.Label();
            ShipToTitle.Location = new System.Drawing.Point(ShipToTitleXPos, TitleYPos);
            ShipToTitle.Text = ShipToCustomerTitleText;
            ShipToTitle.AutoSize = true;
            ShipToTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F);

            //
            // Add the controls to the panel
            // 
            MainPanel.Controls.Add(BillToTitle);
            MainPanel.Controls.Add(ShipToTitle);

            // Only the order-level controls are added here; the customer group controls were added
            // inside SetCustomerGroup.
            MainPanel.Controls.Add(TemplateNames[(int)SingleOrderHeaderCellIDV1100.OrderID]);
            MainPanel.Controls.Add(TemplateColumnData[(int)SingleOrderHeaderCellIDV1100.OrderID]);
            MainPanel.Controls.Add(TemplateRowData[(int)SingleOrderHeaderCellIDV1100.OrderID]);

            MainPanel.Controls.Add(TemplateNames[(int)SingleOrderHeaderCellIDV1100.PacklistTemplate]);
            MainPanel.Controls.Add(TemplateColumnData[(int)SingleOrderHeaderCellIDV1100.PacklistTemplate]);
            MainPanel.Controls.Add(TemplateRowData[(int)SingleOrderHeaderCellIDV1100.PacklistTemplate]);

            MainPanel.Controls.Add(TemplateNames[(int)SingleOrderHeaderCellIDV1100.PartLabelTemplate]);
            MainPanel.Controls.Add(TemplateColumnData[(int)SingleOrderHeaderCellIDV1100.PartLabelTemplate]);
            MainPanel.Controls.Add(TemplateRowData[(int)SingleOrderHeaderCellIDV1100.PartLabelTemplate]);

            MainPanel.Controls.Add(TemplateNames[(int)SingleOrderHeaderCellIDV1100.OrderUserDefined1]);
            MainPanel.Controls.Add(TemplateColumnData[(int)SingleOrderHeaderCellIDV1100.OrderUserDefined1]);
            MainPanel.Controls.Add(TemplateRowData[(int)SingleOrderHeaderCellIDV1100.OrderUserDefined1]);

            MainPanel.Controls.Add(TemplateNames[(int)SingleOrderHeaderCellIDV1100.TestThicknessDim]);
            MainPanel.Controls.Add(TemplateColumnData[(int)SingleOrderHeaderCellIDV1100.TestThicknessDim]);
            MainPanel.Controls.Add(TemplateRowData[(int)SingleOrderHeaderCellIDV1100.TestThicknessDim]);

            // 
            // Layout the panel
            //
            MainPanel.Location = PanelLocation;
            MainPanel.Size = new System.Drawing.Size(PanelXSize, PanelYSize);
            MainPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            MainPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

            // Layout the complete panel
            MainPanel.ResumeLayout(false);
        }

        //------------------------------------------------
        // Get Panel
        //------------------------------------------------
        public Panel GetConfigurationPanel()
        {
            // Returns the panel built by the constructor; it is null when the default constructor
            // was used.
            return MainPanel;
        }

        //------------------------------------------------
        // Update template with user data
        //------------------------------------------------
        public bool VerifyTemplateEntries(ref List<string> Errors)
        {
            // Starts true and turns false on any rejected or conflicting entry, but the loop
            // carries on so every problem is reported in one pass.
            bool Success = true;
            string ErrMsg = "";

            SingleOrderLineItemTemplate LineItemTemplate = new SingleOrderLineItemTemplate(ref LocalParams, LocalTemplateIndex);

            // Row where line items begin; header fields are expected on rows above it.
            string LIStart = LineItemTemplate.GetLineItemStartString;
 
             TemplateCell ProcessingField;
             SingleOrderTemplateDataV1100 TemplateData;

             // TemplateData is filled with the accepted cell settings during the loop and saved
             // after it.
             LocalParams.GetSOTemplateData(LocalTemplateIndex, out TemplateData);

            // Walks every header cell id below MaxItems, including any the constructor and
            // SetCustomerGroup did not position; each still has text boxes because the constructor
            // creates them for every id.
            for (SingleOrderHeaderCellIDV1100 Cell = SingleOrderHeaderCellIDV1100.OrderID; Cell < SingleOrderHeaderCellIDV1100.MaxItems; Cell++)
            {
                // Get the specific cell template;
                HeaderTemplate.GetHeaderCellTemplate(Cell,out ProcessingField);

                // Update the column fields
                if(!ProcessingField.SetColumnString(TemplateColumnData[(int)Cell].Text, out ErrMsg))
                {
                    // The box is refilled from the cell's column string after the rejected set,
                    // and the row entry is not checked for this cell.
                    Errors.Add(ErrMsg);
                    TemplateColumnData[(int)Cell].Text = ProcessingField.GetColumnString;
                    Success = false;
                }
                else
                {
                    // Update the Row Fields
                    if (!ProcessingField.SetRowString(TemplateRowData[(int)Cell].Text, out ErrMsg))
                    {
                        // The box is refilled from the cell's row string after the rejected set.
                        Errors.Add(ErrMsg);
                        TemplateRowData[(int)Cell].Text = ProcessingField.GetRowString;
                        Success = false;
                    }
                    else
                    {
                        // A non-empty row at or past the line item start clashes with line item
                        // rows: with a start of 10, a row of 12 is flagged while a row of 9 is
                        // stored. An empty row skips the comparison and is stored.
                        if (TemplateRowData[(int)Cell].Text.Length > 0  && (Convert.ToInt32(TemplateRowData[(int)Cell].Text) >= Convert.ToInt32(LIStart)))
                        {
                            // We have a problem
                            Errors.Add(string.Format("Warning:  {0} is defined at a row used for Line Items!", ProcessingField.FieldName));
                            // Cell settings are not stored for a cell flagged here, so only cells
                            // whose column and row both pass the checks reach SetCellSettings.
                            Success = false;
                        }
                        else
                        {
                            // Set the template
                            TemplateData.SetCellSettings(Cell, ProcessingField.GetColumn, ProcessingField.GetRow);
                        }
                    }
                }
            }
            // Save the data
            LocalParams.SaveSOTemplateData(LocalTemplateIndex, TemplateData);
            // The template data is saved even when Success is false, so cells that passed are kept
            // while failed cells keep whatever TemplateData held when it was loaded.
            return Success;
        }

        //------------------------------------------------
        // Initialize Customer Groupings
        //------------------------------------------------
        public void SetCustomerGroup(CustomersTypes Customer)
        {
            SingleOrderHeaderCellIDV1100 Start,Stop;
            TemplateCell Cell;
            int NameLabelXPos;
            int ColumnDataXPos;
            int RowDataXPos;
            int ColumnTitleXPos;
            int RowTitleXPos;
            SingleOrderHeaderCellIDV1100 CellID;

            // Billing selects the left-hand positions; any other value, including Shipping,
            // selects the right-hand ones.
            if (Customer == CustomersTypes.Billing)
            {
                Start = SingleOrderHeaderCellIDV1100.BillCustomerName;
                Stop = SingleOrderHeaderCellIDV1100.BillEmail;
                NameLabelXPos = BillNameLabelXPos;
                ColumnDataXPos = BillColumnDataTextBoxXPos;
                RowDataXPos = BillRowDataTextBoxXPos;
                ColumnTitleXPos = BillColumnTitleXPos;
                RowTitleXPos = BillRowTitleXPos;
            }
            else
            {
                Start = SingleOrderHeaderCellIDV1100.ShipCustomerName;
                Stop = SingleOrderHeaderCellIDV1100.ShipEmail;
                NameLabelXPos = ShipNameLabelXPos;
                ColumnDataXPos = ShipColumnDataTextBoxXPos;
                RowDataXPos = ShipRowDataTextBoxXPos;
                ColumnTitleXPos = ShipColumnTitleXPos ;
                RowTitleXPos = ShipRowTitleXPos;
            }


            // Inclusive range from the group's name id to its email id, which depends on a group's
            // ids being consecutive in the enumeration.
            for (CellID= Start; CellID <= Stop;CellID++)
            {
                // Each row takes its label text and the column and row text box values from the
                // stored cell template.
                HeaderTemplate.GetHeaderCellTemplate(CellID, out Cell);

                TemplateNames[(int)CellID].Text = Cell.FieldName;
                TemplateColumnData[(int)CellID].Text = Cell.GetColumnString;
                TemplateRowData[(int)CellID].Text = Cell.GetRowString;

                TemplateNames[(int)CellID].Location = new System.Drawing.Point(NameLabelXPos, YPos);
                TemplateNames[(int)CellID].AutoSize = true;

                TemplateColumnData[(int)CellID].Location = new System.Drawing.Point(ColumnDataXPos, YPos);
                TemplateColumnData[(int)CellID].Size = new System.Drawing.Size(TextBoxXSize, TextBoxYSize);

                TemplateRowData[(int)CellID].Location = new System.Drawing.Point(RowDataXPos, YPos);
                TemplateRowData[(int)CellID].Size = new System.Drawing.Size(TextBoxXSize, TextBoxYSize);

                // E.g. starting at 65, a group of five cells uses rows 65, 93, 121, 149 and 177
                // and leaves YPos at 205 for the caller.
                YPos += RowIncrementYPos;

                MainPanel.Controls.Add(TemplateNames[(int)CellID]);        
                MainPanel.Controls.Add(TemplateColumnData[(int)CellID]); 
                MainPanel.Controls.Add(TemplateRowData[(int)CellID]);
            }

            // A new Column and Row heading pair is created on each call, at the fixed heading
            // height above the group's text box columns.
            ColumnTitle = new System.Windows.Forms.Label();
            ColumnTitle.Location = new System.Drawing.Point(ColumnTitleXPos, ColumnTitleYPos);
            ColumnTitle.Text = "Column";
            ColumnTitle.AutoSize = true;

            RowTitle = new System.Windows.Forms.Label();
            RowTitle.Location = new System.Drawing.Point(RowTitleXPos, RowTitleYPos);
            RowTitle.Text = "Row";
            RowTitle.AutoSize = true;

            MainPanel.Controls.Add(ColumnTitle);
            MainPanel.Controls.Add(RowTitle);
        }
    }
}
