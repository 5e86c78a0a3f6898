/*
 * Tests the page end to end: it fetches Default.aspx, posts its hidden fields back as a click of
 * the Create Excel button, and checks that the answer is an xlsx attachment with one sheet. That
 * sheet must hold a bold, cadet-blue header row and then the Customers.xml records, repeated five
 * times in file order.
 */
using System;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ClosedXML.Excel;
using Xunit;

namespace CreateSpreadsheet.Tests
{
    /// <summary>
    /// Runs against the site that ./start serves.
    /// </summary>
    public class DownloadTest
    {
        const string Page = "http://127.0.0.1:8080/Default.aspx";

        [Fact]
        public async Task ButtonDownloadsTheSalesWorkbook()
        {
            HttpClient client = new HttpClient();
            string html = await client.GetStringAsync(Page);
            // Copies each hidden field whose name starts with two underscores so that the postback
            // carries the page's state, but only inputs written in name, id, value order match.
            var form = Regex.Matches(html, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"").ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            form["btnCreateExcel"] = "Create Excel";
            HttpContent answer = (await client.PostAsync(Page, new FormUrlEncodedContent(form))).Content;

            Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", answer.Headers.ContentType.MediaType);
            Assert.Equal("attachment", answer.Headers.ContentDisposition.DispositionType);
            Assert.Equal("Nominales.xlsx", answer.Headers.ContentDisposition.FileName);
            IXLWorksheet sheet = Assert.Single(new XLWorkbook(await answer.ReadAsStreamAsync()).Worksheets);
            Assert.Equal("Nominales", sheet.Name);
            Assert.Equal(new[] { "SalesPerson", "SalesJanJune", "SalesJulyDec", "Change" }, sheet.Row(1).Cells(1, 4).Select(c => c.GetString()));
            Assert.All(sheet.Row(1).Cells(1, 4), c => Assert.True(c.Style.Font.Bold && c.Style.Fill.BackgroundColor == XLColor.CadetBlue));

            DataSet data = new DataSet();
            data.ReadXml("Customers.xml", XmlReadMode.ReadSchema);
            DataRowCollection rows = data.Tables[0].Rows;
            // One header row plus five copies of the XML rows, so 4 records would put the last
            // used row at 1 + 20 = 21.
            Assert.Equal(1 + 5 * rows.Count, sheet.LastRowUsed().RowNumber());
            for (int i = 0; i < 5 * rows.Count; i++)
            {
                DataRow row = rows[i % rows.Count];
                IXLRow written = sheet.Row(i + 2);
                Assert.Equal(row[0], written.Cell(1).Value);
                for (int column = 1; column < 4; column++)
                {
                    // Columns 2 to 4 hold the sales figures, so each XML value is converted to
                    // double before it is compared with the stored number.
                    Assert.Equal(Convert.ToDouble(row[column]), written.Cell(column + 1).Value);
                }
            }
        }
    }
}
