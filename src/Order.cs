using System.Collections.Generic;

namespace QuateBex
{
    /// <summary>
    /// One customer of an order, the billing or the shipping one.
    /// </summary>
    public class CustomerInfo
    {
        public string CustomerName = "";
        public string Address1 = "";
        public string Address2 = "";
        public string City = "";
        public string State = "";
        public string Zip = "";
        public string Country = "";
        public string ContactName = "";
        public string TelephoneNumber = "";
        public string Email = "";
    }

    /// <summary>
    /// One part of an order: the values of the line item columns, indexed by
    /// SingleOrderLineItemColumnIDV1100.
    /// </summary>
    public class OrderLineItem
    {
        public ParamStruct[] Values = new ParamStruct[(int)SingleOrderLineItemColumnIDV1100.MaxItems];
    }

    /// <summary>
    /// An order read from a file: its number, its header fields, its billing and shipping
    /// customers and its line items.
    /// </summary>
    public class Order
    {
        public string OrderNumber = "";
        public string PackListTemplateText = "";
        public bool PacklistTemplateFieldDefined = false;
        public string PartLabelTemplateText = "";
        public bool PartLabelTemplateFieldDefined = false;
        public string UserDefined1Text = "";
        public string TestThicknessDimText = "";
        public bool TestThicknessDimFieldDefined = false;
        public List<OrderLineItem> LineItems = new List<OrderLineItem>();

        // Indexed by CustomersTypes; callers change the object they are handed.
        private CustomerInfo[] Customers = { new CustomerInfo(), new CustomerInfo() };

        public void GetCustomerInfoData(out CustomerInfo Customer, CustomersTypes Type)
        {
            Customer = Customers[(int)Type];
        }
    }

    /// <summary>
    /// The orders read from files, in the order they were first met.
    /// </summary>
    public class SystemOrders
    {
        public List<Order> Orders = new List<Order>();

        //----------------------------------------------------
        // Returns the order with this number, or null
        //----------------------------------------------------
        public Order FindOrder(string OrderNumber)
        {
            return Orders.Find(o => o.OrderNumber == OrderNumber);
        }
    }
}
