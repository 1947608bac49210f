using System.Data;
using System.IO;
using NPOI.SS.UserModel;

namespace BraleMex.Classes
{
    public class ExcelUtils
    {
        /// <summary>
        /// Reads one sheet of an Excel file into a table. Every row is data (the first row is not
        /// a header) and the columns are named F1, F2, ... in sheet order. Cells are read as the
        /// text Excel shows for them; rows that hold nothing are skipped.
        /// </summary>
        public DataTable GetSheetData(string fileName, int sheetIndex)
        {
            DataTable table = new DataTable();
            DataFormatter formatter = new DataFormatter();
            IWorkbook workbook;

            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                workbook = WorkbookFactory.Create(stream);
            }
            ISheet sheet = workbook.GetSheetAt(sheetIndex);

            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null || row.LastCellNum <= 0) continue;
                while (table.Columns.Count < row.LastCellNum)
                {
                    table.Columns.Add("F" + (table.Columns.Count + 1));
                }
                DataRow dataRow = table.NewRow();
                for (int c = 0; c < row.LastCellNum; c++)
                {
                    ICell cell = row.GetCell(c);
                    dataRow[c] = cell == null ? "" : formatter.FormatCellValue(cell);
                }
                table.Rows.Add(dataRow);
            }
            return table;
        }
    }
}
