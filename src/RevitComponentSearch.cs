/*
 * Collects every FamilyInstance in a document and writes its ID, category name and name, one per
 * row, through NPOI. Both export methods create or load a workbook and hand it to WriteComponents,
 * which fills the sheet and writes the whole workbook to a new file at folder plus file name. An
 * existing workbook is loaded from a MemoryStream over its bytes, so the source file is not held
 * open while the target is written.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace WelviVio.WDPartManage
{
    /// <summary>
    /// 搜索文档中的构件,并导出到Excel
    /// </summary>
    public class RevitComponentSearch
    {
        private readonly Document m_Doc;

        /// <summary>构造搜索器</summary>
        public RevitComponentSearch(UIDocument uiDoc)
        {
            m_Doc = uiDoc.Document;
        }

        /// <summary>文档中的构件(族实例)</summary>
        public List<Element> GetComponents()
        {
            return new FilteredElementCollector(m_Doc).OfClass(typeof(FamilyInstance)).ToList();
        }

        #region 导出Excel
        /// <summary>导出到新建的Excel</summary>
        public void ExportExcel(string sheetName, string excelAddress, string excelName, bool isAppend)
        {
            IWorkbook workbook = new XSSFWorkbook();
            WriteComponents(workbook, workbook.CreateSheet(sheetName), excelAddress, excelName, isAppend);
        }

        /// <summary>导出到已有Excel的第一个工作表</summary>
        public void ExportExcelFromFilePath(string filePath, string excelAddress, string excelName, bool isAppend)
        {
            IWorkbook workbook = WorkbookFactory.Create(new MemoryStream(File.ReadAllBytes(filePath)));
            WriteComponents(workbook, workbook.GetSheetAt(0), excelAddress, excelName, isAppend);
        }

        /// <summary>写入构件行并保存:追加时写在已有行之后,否则从表头开始</summary>
        private void WriteComponents(IWorkbook workbook, ISheet sheet, string excelAddress, string excelName, bool isAppend)
        {
            // Append mode writes no header and starts after the last used row; the
            // PhysicalNumberOfRows check keeps an empty sheet starting at row 0. Example: rows 0
            // to 3 used gives LastRowNum 3, so the components start at row 4.
            int rowIndex = 0;
            if (!isAppend)
                WriteRow(sheet, rowIndex++, "ID", "类别", "名称");
            else if (sheet.PhysicalNumberOfRows > 0)
                rowIndex = sheet.LastRowNum + 1;

            foreach (Element component in GetComponents())
                WriteRow(sheet, rowIndex++, component.Id.IntegerValue.ToString(), component.Category.Name, component.Name);

            using (FileStream stream = File.Create(Path.Combine(excelAddress, excelName)))
            {
                workbook.Write(stream);
            }
        }

        private static void WriteRow(ISheet sheet, int rowIndex, params string[] values)
        {
            IRow row = sheet.CreateRow(rowIndex);
            for (int i = 0; i < values.Length; i++)
                row.CreateCell(i).SetCellValue(values[i]);
        }
        #endregion
    }
}
