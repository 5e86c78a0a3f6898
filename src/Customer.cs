namespace CreateSpreadsheet_2010
{
    /// <summary>
    /// One salesperson's sales figures, as read from App_data/Customers.xml.
    /// </summary>
    public class Customer
    {
        public string SalesPerson { get; set; }
        public int SalesJanJune { get; set; }
        public int SalesJulyDec { get; set; }
        public int Change { get; set; }
    }
}
