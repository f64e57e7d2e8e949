/*
 * Moves tabular data between spreadsheet files and memory with NPOI. Export reflects over the
 * runtime type of the first list element and keeps the properties whose attribute has the named
 * argument IsShow equal to "Y". It writes each such attribute's Text into header row 0 and the
 * property values as text in the rows below, then saves the file. ExcelToDataTable reads only the
 * first sheet into a DataTable and can take column names from row 0. It returns null on any
 * exception. StartAction and FinishAction bracket an export: the first fires after the input
 * checks pass, the second after the file is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;
using System.Reflection;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.HSSF.Util;

namespace CommUtils
{
    public class ExcelHelper
    {
        /// <summary>
        /// 开始导出动作
        /// </summary>
        public Action StartAction { get; set;}

        /// <summary>
        /// 结束导出动作
        /// </summary>
        public Action FinishAction { get; set; }


        ///<summary>
        ///根据数据生成excel
        ///</summary>
        ///<param name="保存路径">Excel文件物理路径</param>
        ///<param name="List集合对象带有IsShowandText特性">集合List对象</param>
        public void Export(string 保存路径, object List集合对象带有IsShowandText特性)
        {
            // Precondition: the argument must implement IEnumerable<object>, which a List of a
            // reference type does through covariance. Otherwise "as" yields null and ToList throws
            // ArgumentNullException.
            List<object> List集合对象 = (List集合对象带有IsShowandText特性 as IEnumerable<object>).ToList();
            // An empty list, or an extension other than exactly ".xls" or ".xlsx", returns quietly
            // and fires no callback. The comparison is case-sensitive, so ".XLSX" is rejected.
            if (List集合对象.Count == 0 || (Path.GetExtension(保存路径) != ".xls" && Path.GetExtension(保存路径) != ".xlsx")) return;
            StartAction?.Invoke();
            IWorkbook workbook = null;
                try 
                {
                    if (保存路径.IndexOf(".xlsx") > 0)
                    {
                      workbook = new NPOI.XSSF.UserModel.XSSFWorkbook();
                    }   
                    else
                    {
                      workbook = new NPOI.HSSF.UserModel.HSSFWorkbook();
                    }
                    // Columns come from the first element's runtime type alone, and the same
                    // PropertyInfo objects read every later element. Every element must therefore
                    // be of that type or derived from it.
                    Type type = List集合对象[0].GetType();
                    PropertyInfo[] Propertys = type.GetProperties();
                    if (workbook != null) 
                    {
                        ISheet sheet = workbook.CreateSheet();
                        IRow HeaderRow = sheet.CreateRow(0);
                        int headIndex = 0;
                        //标头
                        for (int c = 0; c < Propertys.Count(); c++)
                        {
                            // GetCustomAttributesData reads attribute metadata without
                            // constructing the attributes. Only named arguments, such as
                            // IsShow="Y", are inspected, so values passed as constructor arguments
                            // are never seen.
                            var attrData = Propertys[c].GetCustomAttributesData();
                            foreach (var a in attrData)  //1、C#中的 foreach 语句是用来迭代对象数组或集合类的元素的
                            {
                                //2、GetCustomAttributesData返回对象的自定义特性列表。这样，称为"自省"，他允许你可以在运行期间检索某种类型的作用元数据
                                foreach (var s in a.NamedArguments)
                                {
                                    // A column is produced when an attribute has IsShow whose
                                    // value prints as "Y" and also a Text argument. With IsShow
                                    // but no Text, no cell is created. The data loop below repeats
                                    // this test exactly, which keeps values under their headers.
                                    if(s.MemberInfo.Name=="IsShow" && s.TypedValue.Value.ToString()=="Y")
                                    {
                                        foreach (var s1 in a.NamedArguments)
                                        {
                                            if (s1.MemberInfo.Name == "Text")
                                            {
                                                // headIndex advances only when a header is written,
                                                // so shown columns pack to the left. For properties
                                                // A shown, B hidden and C shown, the headers land in
                                                // columns 0 and 1.
                                                HeaderRow.CreateCell(headIndex).SetCellValue(s1.TypedValue.Value.ToString());
                                                headIndex++;
                                            }
                                        }
                                    }
                                }
                                
                                //3、返回数据集，数据集合中的每组数据由属性名称fieldName，属性类型constructorArgument和属性值value组成
                            }
                        }
                        //数据
                        for (int r = 0; r < List集合对象.Count; r++)
                        {
                            // List item r goes to sheet row r+1, just under the header row.
                            IRow row = sheet.CreateRow(r + 1);
                            int columnIndex = 0;
                            for (int c = 0; c < Propertys.Count(); c++)
                            {
                                var attrData = Propertys[c].GetCustomAttributesData();
                                foreach (var a in attrData)
                                {
                                    //2、GetCustomAttributesData返回对象的自定义特性列表。这样，称为"自省"，他允许你可以在运行期间检索某种类型的作用元数据
                                    foreach (var s in a.NamedArguments) 
                                    {
                                        if (s.MemberInfo.Name == "IsShow" && s.TypedValue.Value.ToString() == "Y")
                                        {
                                            foreach (var s1 in a.NamedArguments)
                                            {
                                                if (s1.MemberInfo.Name == "Text")
                                                {
                                                    // Every value is stored as its ToString text, and
                                                    // null becomes an empty string. Numbers and dates
                                                    // therefore arrive as text cells.
                                                    row.CreateCell(columnIndex).SetCellValue(Propertys[c].GetValue(List集合对象[r], null) == null ? "" : Propertys[c].GetValue(List集合对象[r], null).ToString());
                                                    columnIndex++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // File.Create overwrites any existing file at the path.
                        using (FileStream stream = File.Create(保存路径))
                        {
                            workbook.Write(stream);
                            stream.Close();
                        }                        
                        // Fires only after a successful write. If an exception occurs, StartAction
                        // has run but FinishAction never does.
                        FinishAction?.Invoke();
                    }  
                }
                catch (Exception ex) 
                {
                    // Failures propagate to the caller. Because of "throw ex", the reported stack
                    // trace begins here.
                    throw ex;
                }        
        }

       

        /// <summary>
        /// 把Excel文件转换成DataTable
        /// </summary>
        /// <param name="excel文件路径">Excel文件物理路径</param>
        /// <returns>DataTable</returns>
        public DataTable ExcelToDataTable(string excel文件路径, bool 第一列是否为列名称)
        {
            // These locals sit outside the try so the catch block can still reach the stream.
            DataTable dtTable = null;
            FileStream stream = null;
            DataColumn dc = null;
            DataRow dr = null;
            IWorkbook workbook = null;
            ISheet sheet = null;
            IRow row = null;
            ICell cell = null;
            
            int startRow = 0;
            try
            {
                // A missing or locked file throws here, and the catch turns that into a null
                // result.
                using (stream = File.OpenRead(excel文件路径))
                {
                    // ".xlsx" is tested first because ".xls" is a prefix of it. A path containing
                    // neither leaves workbook null, so the method returns null.
                    if (excel文件路径.IndexOf(".xlsx") > 0) //2007版本
                        workbook = new XSSFWorkbook(stream);
                    else if(excel文件路径.IndexOf(".xls") > 0) //2003版本
                        workbook = new HSSFWorkbook(stream);

                    if (workbook != null)
                    {
                        // Only the first sheet is read.
                        sheet = workbook.GetSheetAt(0);//读取第一个sheet，当然也可以循环读取每个sheet
                        dtTable = new DataTable();
                        if (sheet != null)
                        {
                            // LastRowNum is the zero-based index of the last row, which is why the
                            // row loop uses <=.
                            int rowCount = sheet.LastRowNum;//最后一行的索引
                            // A sheet with no physical rows yields an empty DataTable with no
                            // columns, not null.
                            if (sheet.PhysicalNumberOfRows > 0)
                            {
                                IRow firstRow = sheet.GetRow(0);//第一行
                                // LastCellNum is one past the last cell index, so cells A to D
                                // give 4. Later rows are read only up to this count, and cells
                                // beyond it are dropped.
                                int cellCount = firstRow.LastCellNum;//列数
                                //构建datatable的列
                                if (第一列是否为列名称)
                                {
                                    startRow = 1;//如果第一行是列名，则从第二行开始读取
                                    for (int i = 0; i < cellCount; ++i)
                                    {
                                        cell = firstRow.GetCell(i);
                                        if (cell != null)
                                        {
                                            // For a numeric header cell, NPOI throws when the
                                            // string value is read, and the whole call returns
                                            // null. A duplicate header name makes Columns.Add
                                            // throw with the same result. A missing cell instead
                                            // gets an auto-named column so indexes stay aligned.
                                            if (cell.StringCellValue != null)
                                            {
                                                dc = new DataColumn(cell.StringCellValue);
                                                dtTable.Columns.Add(dc);
                                            }
                                        }
                                        else
                                            dtTable.Columns.Add(new DataColumn());//空的列名也占一列，与单元格的索引对齐
                                    }
                                }
                                else
                                {
                                    for (int i = 0; i < cellCount; ++i)
                                    {
                                        // Default names are numbered from 1. With cellCount 3 they
                                        // are column1, column2 and column3.
                                        dc = new DataColumn("column" + (i + 1));
                                        dtTable.Columns.Add(dc);
                                    }
                                }

                                for (int i = startRow; i <= rowCount; ++i)
                                {
                                    row = sheet.GetRow(i);
                                    // Missing rows are skipped, so DataTable row positions can
                                    // differ from sheet row numbers.
                                    if (row == null) 
                                        continue;//没有数据的行默认是null　　　　　　　

                                    dr = dtTable.NewRow();
                                    // Reading starts at the row's first cell, and columns before
                                    // it keep DBNull. Cell j is written to column j, so the table
                                    // needs at least cellCount columns.
                                    for (int j = row.FirstCellNum; j < cellCount; ++j)
                                    {
                                        cell = row.GetCell(j);
                                        if (cell == null)
                                        {
                                            dr[j] = "";
                                        }
                                        else
                                        {
                                            //CellType(Unknown = -1,Numeric = 0,String = 1,Formula = 2,Blank = 3,Boolean = 4,Error = 5,)
                                            switch (cell.CellType)
                                            {
                                                case CellType.Blank:
                                                    dr[j] = "";
                                                    break;
                                                case CellType.Numeric:
                                                    // Cells with the four listed format indexes are
                                                    // stored as DateTime. Every other numeric cell,
                                                    // including one with a custom date format, is stored
                                                    // as a double.
                                                    short format = cell.CellStyle.DataFormat;
                                                    //对时间格式（2015.12.5、2015/12/5、2015-12-5等）的处理
                                                    if (format == 14 || format == 31 || format == 57 || format == 58)
                                                        dr[j] = cell.DateCellValue;
                                                    else
                                                        dr[j] = cell.NumericCellValue;
                                                    break;
                                                case CellType.String:
                                                    dr[j] = cell.StringCellValue;
                                                    break;
                                                case CellType.Boolean:
                                                    dr[j] = cell.BooleanCellValue;
                                                    break;
                                                case CellType.Formula://取公式计算后的值
                                                    // Formulas are not evaluated again; the cached
                                                    // result is used. An error or blank result leaves
                                                    // the column DBNull.
                                                    if (cell.CachedFormulaResultType == CellType.Numeric)
                                                        dr[j] = cell.NumericCellValue;
                                                    else if (cell.CachedFormulaResultType == CellType.String)
                                                        dr[j] = cell.StringCellValue;
                                                    else if (cell.CachedFormulaResultType == CellType.Boolean)
                                                        dr[j] = cell.BooleanCellValue;
                                                    break;
                                            }
                                        }
                                    }
                                    // Rows whose cells are all blank are still added.
                                    dtTable.Rows.Add(dr);
                                }
                            }
                        }
                    }
                }
                return dtTable;
            }
            catch (Exception ex)
            {
                if (stream != null)
                {
                    stream.Close();
                }
                // Every failure collapses to null, so callers cannot tell a missing file from a
                // malformed sheet. Only success returns a table, even an empty one.
                return null;
            }
        }

    }
}
