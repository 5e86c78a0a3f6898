using System;
using System.Data;
using System.Linq;
using CreateSpreadsheet_2010;

namespace CreateSpreadsheet
{
    public partial class _Default : System.Web.UI.Page
    {
        DataTable northwindDt;
        /// <summary>
        /// This list lives for one page instance and is returned by reference, so every call to
        /// GetCustomerAsObjects appends to the same list.
        /// </summary>
        System.Collections.Generic.IList<Customer> tmpCustomers = new System.Collections.Generic.List<Customer>();
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        //Loads the sample dataset
        private System.Collections.Generic.IList<Customer> GetCustomerAsObjects()
        {
            DataSet ds1 = new DataSet();
            // ReadSchema applies the schema stored inside the file, so column types come from the
            // XML rather than being inferred.
            ds1.ReadXml(Server.MapPath("App_data/Customers.xml"), XmlReadMode.ReadSchema);
            // Only the first table in the file is used; a file with no tables throws here.
            northwindDt = ds1.Tables[0];

            foreach (DataRow dr in northwindDt.Rows)
            {
                Customer tmpCustomer = new Customer();
                // Columns are read by position, so the file's columns must stay in the order
                // salesperson, first half, second half, change.
                tmpCustomer.SalesPerson = dr[0].ToString();
                // Convert.ToInt32 throws on DBNull or non-numeric text, so one bad cell fails the
                // whole download.
                tmpCustomer.SalesJanJune = Convert.ToInt32(dr[1]);
                tmpCustomer.SalesJulyDec = Convert.ToInt32(dr[2]);
                tmpCustomer.Change = Convert.ToInt32(dr[3]);
                tmpCustomers.Add(tmpCustomer);
            }
            // Callers receive the field itself, not a copy.
            return tmpCustomers;
        }

        /// <summary>
        /// Click event of the "BtnCreateExcel" Button
        /// Creates an Excel document with sample data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnCreateExcel_Click(object sender, EventArgs e)
        {
            //New instance of ExcelEngine is created.Equivalent to launching Microsoft Excel with no worksheets.
            //The ExcelEngine class implements the IDisposable interface, so it must
            //be disposed after it is used in the application.
            using (Syncfusion.XlsIO.ExcelEngine excelEngine = new Syncfusion.XlsIO.ExcelEngine())
            {
                //The instance of the application is created.
                Syncfusion.XlsIO.IApplication excelApp = excelEngine.Excel;
                // The default version sets the file format the workbook is created in; it should
                // agree with the .xlsx name and content type used when saving.
                excelApp.DefaultVersion = Syncfusion.XlsIO.ExcelVersion.Excel2013;

                //A new workbook is created.[Equivalent to creating a new workbook in MS Excel]
                //The new workbook will have 1 worksheets
                Syncfusion.XlsIO.IWorkbook workBook = excelApp.Workbooks.Create(1);

                //Creating a Worksheet named "Nominales"
                Syncfusion.XlsIO.IWorksheet worksheet = workBook.Worksheets.Create();
                // The name must be unique in the workbook and no longer than Excel's 31-character
                // sheet name limit.
                worksheet.Name = "Nominales";

                //Creating Style for the header row
                Syncfusion.XlsIO.IStyle headerStyle = workBook.Styles.Add("RowStyle");
                // This style is applied to row 1, where ImportData writes the property names as
                // headers.
                headerStyle.Color = System.Drawing.Color.CadetBlue;
                headerStyle.Font.Bold = true;

                //Apply the header style to the first row
                worksheet.SetDefaultRowStyle(1, 1, headerStyle);

                // Data is imported to the worksheet, starting from 1st row and 1st column.
                System.Collections.Generic.IEnumerable<object> customerQuery = GetCustomerAsObjects();
                customerQuery.Concat(GetCustomerAsObjects()).Concat(GetCustomerAsObjects()).Concat(GetCustomerAsObjects()).Concat(GetCustomerAsObjects());

                //Import data from the collection of customer to worksheet. 
                //The first argument is a collection of customer which inherits the IEnumerable interface
                //The second argument is the first row index. The first row index is 1 not 0.
                //The third argument is the first column index. The first column index is 1 not 0.
                //The fourth argument is a boolean value to import header.
                worksheet.ImportData(customerQuery, 1, 1, true);

                //Removes the new empty worksheets
                workBook.Worksheets.Remove(0);

                //Save the Workbook as a file with name as "Nominales.xlsx"
                workBook.SaveAs("Nominales.xlsx", Response, Syncfusion.XlsIO.ExcelDownloadType.PromptDialog, Syncfusion.XlsIO.ExcelHttpContentType.Excel2010);

                //Close the Workbook
                workBook.Close();
            }
        }
    }
}
