using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace BraleMex.Classes
{
    /// <summary>
    /// Builds a one-sheet Excel (.xls) document cell by cell and saves it. Rows and columns are
    /// counted from 1, as in Excel.
    /// </summary>
    public class CreateExcelDoc
    {
        private HSSFWorkbook workbook = new HSSFWorkbook();
        private ISheet worksheet;
        private Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();

        public CreateExcelDoc()
        {
            worksheet = workbook.CreateSheet("Sheet1");
        }

        /// <summary>
        /// Writes a header cell at row, col: bold when font is true, filled with the colour b
        /// ("GRAY", "YELLOW", anything else leaves it unfilled), its column size characters wide,
        /// merged over cell1:cell2 when mergeColumns is not 0.
        /// </summary>
        public void createHeaders(int row, int col, string htext, string cell1, string cell2, int mergeColumns, string b, bool font, int size, string fcolor)
        {
            ICell cell = GetCell(row, col);
            cell.SetCellValue(htext);
            cell.CellStyle = GetStyle("header|" + b + "|" + font, "", b, font);
            worksheet.SetColumnWidth(col - 1, size * 256);
            if (mergeColumns != 0)
            {
                worksheet.AddMergedRegion(CellRangeAddress.ValueOf(cell1 + ":" + cell2));
            }
        }

        /// <summary>
        /// Writes data at row, col as Excel would take it when typed: a leading apostrophe keeps
        /// it as text, a number or a date becomes one; format is the cell's number format.
        /// </summary>
        public void addData(int row, int col, string data, string cell1, string cell2, string format)
        {
            ICell cell = GetCell(row, col);
            double number;
            DateTime date;
            if (data == null)
            {
                data = "";
            }
            if (data.StartsWith("'"))
            {
                cell.SetCellValue(data.Substring(1));
            }
            else if (double.TryParse(data, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                cell.SetCellValue(number);
            }
            else if (DateTime.TryParse(data, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                cell.SetCellValue(date);
            }
            else
            {
                cell.SetCellValue(data);
            }
            cell.CellStyle = GetStyle("data|" + format, format, "", false);
        }

        public void SaveToFile(string filename)
        {
            using (FileStream stream = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(stream);
            }
        }

        private ICell GetCell(int row, int col)
        {
            IRow sheetRow = worksheet.GetRow(row - 1) ?? worksheet.CreateRow(row - 1);
            return sheetRow.GetCell(col - 1) ?? sheetRow.CreateCell(col - 1);
        }

        private ICellStyle GetStyle(string key, string format, string fill, bool bold)
        {
            ICellStyle style;
            if (styles.TryGetValue(key, out style)) return style;

            style = workbook.CreateCellStyle();
            style.BorderTop = style.BorderBottom = style.BorderLeft = style.BorderRight = BorderStyle.Thin;
            if (format.Length > 0)
            {
                style.DataFormat = workbook.CreateDataFormat().GetFormat(format);
            }
            if (fill == "GRAY" || fill == "YELLOW")
            {
                style.FillForegroundColor = fill == "GRAY" ? NPOI.HSSF.Util.HSSFColor.Grey25Percent.Index : NPOI.HSSF.Util.HSSFColor.Yellow.Index;
                style.FillPattern = FillPattern.SolidForeground;
            }
            if (bold)
            {
                IFont headerFont = workbook.CreateFont();
                headerFont.IsBold = true;
                style.SetFont(headerFont);
            }
            styles.Add(key, style);
            return style;
        }
    }
}
