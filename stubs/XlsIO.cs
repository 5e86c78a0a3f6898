// Stand-in for Syncfusion.XlsIO, which no registry here serves: only the members that
// src/Default.aspx.cs calls, written from those calls; ClosedXML does the work.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Web;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public enum ExcelVersion { Excel2013 }
    public enum ExcelDownloadType { PromptDialog }
    public enum ExcelHttpContentType { Excel2010 }

    public interface IApplication
    {
        ExcelVersion DefaultVersion { get; set; }
        Workbooks Workbooks { get; }
    }

    public interface IWorkbook
    {
        Worksheets Worksheets { get; }
        Styles Styles { get; }
        void SaveAs(string fileName, HttpResponse response, ExcelDownloadType downloadType, ExcelHttpContentType contentType);
        void Close();
    }

    public interface IWorksheet
    {
        string Name { get; set; }
        void SetDefaultRowStyle(int firstRow, int lastRow, IStyle style);
        void ImportData(IEnumerable data, int firstRow, int firstColumn, bool importFieldNames);
    }

    public interface IStyle
    {
        System.Drawing.Color Color { get; set; }
        StyleFont Font { get; }
    }

    public class ExcelEngine : IDisposable, IApplication
    {
        public IApplication Excel => this;
        /// <summary>
        /// Stored but never read, so the saved file is always xlsx, whereas Syncfusion uses this
        /// setting to choose the format of the workbooks it creates.
        /// </summary>
        public ExcelVersion DefaultVersion { get; set; }
        public Workbooks Workbooks { get; } = new Workbooks();

        /// <summary>
        /// Empty in this stub, whereas Syncfusion's engine frees its resources here. In this stub a
        /// workbook is freed only by Close.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class Workbooks
    {
        public IWorkbook Create(int worksheets)
        {
            Workbook workbook = new Workbook();
            for (int i = 0; i < worksheets; i++)
            {
                workbook.Worksheets.Create();
            }
            return workbook;
        }
    }

    public class Workbook : IWorkbook
    {
        readonly XLWorkbook book = new XLWorkbook();

        public Worksheets Worksheets => new Worksheets { Book = book };
        public Styles Styles { get; } = new Styles();

        // The workbook is the whole body: the response ends here, before the page renders.
        public void SaveAs(string fileName, HttpResponse response, ExcelDownloadType downloadType, ExcelHttpContentType contentType)
        {
            MemoryStream stream = new MemoryStream();
            book.SaveAs(stream);
            response.Clear();
            response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            response.AddHeader("Content-Disposition", "attachment; filename=" + fileName);
            response.BinaryWrite(stream.ToArray());
            response.End();
        }

        public void Close()
        {
            book.Dispose();
        }
    }

    public class Worksheets
    {
        public XLWorkbook Book;

        public IWorksheet Create()
        {
            return new Worksheet { Sheet = Book.Worksheets.Add() };
        }

        // index is 0-based; ClosedXML counts from 1.
        public void Remove(int index)
        {
            Book.Worksheet(index + 1).Delete();
        }
    }

    public class Worksheet : IWorksheet
    {
        public IXLWorksheet Sheet;

        public string Name
        {
            get { return Sheet.Name; }
            set { Sheet.Name = value; }
        }

        public void SetDefaultRowStyle(int firstRow, int lastRow, IStyle style)
        {
            IXLStyle rowStyle = Sheet.Rows(firstRow, lastRow).Style;
            rowStyle.Fill.BackgroundColor = XLColor.FromColor(style.Color);
            rowStyle.Font.Bold = style.Font.Bold;
        }

        public void ImportData(IEnumerable data, int firstRow, int firstColumn, bool importFieldNames)
        {
            int row = firstRow;
            foreach (object item in data)
            {
                PropertyInfo[] properties = item.GetType().GetProperties();
                if (importFieldNames && row == firstRow)
                {
                    for (int i = 0; i < properties.Length; i++)
                    {
                        Sheet.Cell(row, firstColumn + i).Value = properties[i].Name;
                    }
                    row++;
                }
                for (int i = 0; i < properties.Length; i++)
                {
                    Sheet.Cell(row, firstColumn + i).Value = properties[i].GetValue(item);
                }
                row++;
            }
        }
    }

    public class Styles
    {
        /// <summary>
        /// This stub ignores the name and does not register the style with the workbook, unlike
        /// Syncfusion, which adds a named style to the workbook's style collection.
        /// </summary>
        public IStyle Add(string name)
        {
            return new Style();
        }
    }

    public class Style : IStyle
    {
        public System.Drawing.Color Color { get; set; }
        public StyleFont Font { get; } = new StyleFont();
    }

    public class StyleFont
    {
        public bool Bold { get; set; }
    }
}
