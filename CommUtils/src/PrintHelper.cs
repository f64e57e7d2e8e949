/*
 * Fills a FastReport template from a file and either prints it or exports it to PDF or an image
 * file. Each public method loads the template and forwards the report's start and finish events to
 * the StartPrint and FinishPrint callbacks. It then applies Password when it is set, copies
 * matching public property values of a plain object into the report's parameters, optionally
 * registers a DataSet, and calls Prepare before Print or Export. PrinterName, Password and Copies
 * are read on every call, so they must be set on the instance beforehand; only the two print
 * methods use PrinterName. The report is disposed at the end of each call.
 */
using FastReport;
using FastReport.Export.Image;
using FastReport.Export.Pdf;
using System;
using System.Reflection;

namespace CommUtils
{
    public class PrintHelper
    {
        /// <summary>
        /// Empty means the template's own printer setting is left unchanged; any other value is
        /// assigned to PrintSettings.Printer before printing.
        /// </summary>
        public string PrinterName { get; set; } = string.Empty;

        /// <summary>
        /// Assigned to report.Password in every method, but only when it is not empty.
        /// </summary>
        public string Password { get; set; } = string.Empty;

        /// <summary>
        /// Written to PrintSettings.Copies by both print methods and by ExportReportToPDFByDataSet;
        /// it defaults to one copy.
        /// </summary>
        public int Copies { get; set; } = 1;

        /// <summary>
        /// Invoked from the report's StartReport event in every method, exports included; it may be
        /// left null, and then nothing is called.
        /// </summary>
        public Action StartPrint { get; set; }

        /// <summary>
        /// Invoked from the report's FinishReport event in every method, exports included; it may
        /// be left null.
        /// </summary>
        public Action FinishPrint { get; set; }

        /// <summary>
        /// 打印标签
        /// </summary>
        /// <param name="模板路径">模板路径</param>
        /// <param name="传入模板参数对象">对象,需要保证对象属性名称和标签的参数一样</param>
        public void PrintLabelByObject(string 模板路径, object 传入模板参数对象)
        {
            // Loading, filling and printing all happen inside one using block, so the report and
            // its handlers are released once Print returns or any step throws.
            using (Report report = Report.FromFile(模板路径))
            {
                // The handlers are attached to this report instance only, so the callbacks fire
                // for this call alone and go away with the disposed report.
                report.StartReport += Report_StartReport;
                report.FinishReport += Report_FinishReport;
                if (Password != string.Empty)
                    report.Password = Password;
                var paramters = report.Parameters;
                // With a null object no parameters are touched, and the template's own parameter
                // values are used.
                if (传入模板参数对象 != null)
                {
                    Type type = 传入模板参数对象.GetType();
                    PropertyInfo[] infos = type.GetProperties();
                    foreach (FastReport.Data.Parameter item in paramters)
                    {
                        foreach (PropertyInfo p in infos)
                        {
                            // Names match without regard to case: a parameter named Barcode takes
                            // the value of a property named BARCODE. Every parameter is compared
                            // with every property, so when two properties differ only in case,
                            // both are set in turn and the later one's value remains.
                            if (item.Name.ToUpper() == p.Name.ToUpper())
                            {
                                // Only parameters with a matching property are set; properties
                                // without a parameter are ignored, and the value is read through
                                // the property getter at this point.
                                report.SetParameterValue(item.Name, p.GetValue(传入模板参数对象, null));
                            }
                        }
                    }
                }
                // Parameters must be set before Prepare builds the pages, because Print and Export
                // work on the prepared result.
                report.Prepare();
            
                // With the dialog turned off, Print sends the job straight to the printer without
                // asking the user.
                report.PrintSettings.ShowDialog = false;
                if (PrinterName != string.Empty)
                    report.PrintSettings.Printer = PrinterName;
                report.PrintSettings.Copies = Copies;
                report.Print();
            }
        }

    
        /// <summary>
        /// 打印报表
        /// </summary>
        /// <param name="frpPath">报表路径</param>
        /// <param name="dataset"></param>
        /// <param name="OBJ">包含参数的对象</param>
        public void PrintReportByDataSet(string frpPath, System.Data.DataSet dataset, object OBJ = null)
        {
            // Same flow as PrintLabelByObject, except that the parameter object is optional and
            // the DataSet is registered as report data.
            using (Report report = Report.FromFile(frpPath))
            {
                report.StartReport += Report_StartReport;
                report.FinishReport += Report_FinishReport;
                if (Password != string.Empty)
                    report.Password = Password;
                var paramters = report.Parameters;
                if (OBJ != null)
                {
                    Type type = OBJ.GetType();
                    PropertyInfo[] infos = type.GetProperties();
                    foreach (FastReport.Data.Parameter item in paramters)
                    {
                        foreach (PropertyInfo p in infos)
                        {
                            if (item.Name.ToUpper() == p.Name.ToUpper())
                            {
                                report.SetParameterValue(item.Name, p.GetValue(OBJ, null));
                            }
                        }
                    }
                }
                // The tables are registered before Prepare so that the template's data bands can
                // read from them while the pages are built.
                report.RegisterData(dataset);
          
                report.Prepare();
                report.PrintSettings.ShowDialog = false;
                if (PrinterName != string.Empty)
                    report.PrintSettings.Printer = PrinterName;
                report.PrintSettings.Copies = Copies;
                report.Print();

            }
        }

        /// <summary>
        /// 导出标签为PDF
        /// </summary>
        /// <param name="frpPath">标签路径</param>
        /// <param name="OBJ">参数对象</param>
        /// <param name="PdfFilePath">导出PDF的路径</param>
        public void ExportLabelToPDFByObject(string frpPath, object OBJ, string PdfFilePath)
        {
            // Fills the template as PrintLabelByObject does, but writes the prepared pages to a
            // PDF file; no printer settings are applied here.
            using (Report report = Report.FromFile(frpPath))
            {
                report.StartReport += Report_StartReport;
                report.FinishReport += Report_FinishReport;
                if (Password != string.Empty)
                    report.Password = Password;
                var paramters = report.Parameters;
                if (OBJ != null)
                {
                    Type type = OBJ.GetType();
                    PropertyInfo[] infos = type.GetProperties();
                    foreach (FastReport.Data.Parameter item in paramters)
                    {
                        foreach (PropertyInfo p in infos)
                        {
                            if (item.Name.ToUpper() == p.Name.ToUpper())
                            {
                                report.SetParameterValue(item.Name, p.GetValue(OBJ, null));
                            }
                        }
                    }
                }
                report.Prepare();
                PDFExport pdfexport = new PDFExport();
                // Export writes the prepared report to the given path using PDFExport's default
                // options.
                report.Export(pdfexport, PdfFilePath);
            }
        }

        /// <summary>
        /// 导出报表为PDF
        /// </summary>
        /// <param name="frpPath"></param>
        /// <param name="PdfFilePath"></param>
        /// <param name="dataset"></param>
        /// <param name="OBJ"></param>
        public void ExportReportToPDFByDataSet(string frpPath, string PdfFilePath, System.Data.DataSet dataset, object OBJ = null)
        {
            // Combines the DataSet handling of PrintReportByDataSet with the PDF output of
            // ExportLabelToPDFByObject.
            using (Report report = Report.FromFile(frpPath))
            {
                report.StartReport += Report_StartReport;
                report.FinishReport += Report_FinishReport;
                if (Password != string.Empty)
                    report.Password = Password;
                var paramters = report.Parameters;
                if (OBJ != null)
                {
                    Type type = OBJ.GetType();
                    PropertyInfo[] infos = type.GetProperties();
                    foreach (FastReport.Data.Parameter item in paramters)
                    {
                        foreach (PropertyInfo p in infos)
                        {
                            if (item.Name.ToUpper() == p.Name.ToUpper())
                            {
                                report.SetParameterValue(item.Name, p.GetValue(OBJ, null));
                            }
                        }
                    }
                }
                report.RegisterData(dataset);
                report.PrintSettings.Copies = Copies;
                report.Prepare();
                PDFExport pdfexport = new PDFExport();
                report.Export(pdfexport, PdfFilePath);
            }
        }

        /// <summary>
        /// 导出标签为图像
        /// </summary>
        /// <param name="frpPath">报表路径</param>
        /// <param name="OBJ">包含参数的对象</param>
        /// <param name="ImageFilePath">图像导出路径</param>
        public void ExportLabelToImageByObject(string frpPath, object OBJ, string ImageFilePath)
        {
            // Works like the PDF label export, but the image type is taken from the end of
            // ImageFilePath.
            using (Report report = Report.FromFile(frpPath))
            {
                report.StartReport += Report_StartReport;
                report.FinishReport += Report_FinishReport;
                if (Password != string.Empty)
                    report.Password = Password;
                var paramters = report.Parameters;
                if (OBJ != null)
                {
                    Type type = OBJ.GetType();
                    PropertyInfo[] infos = type.GetProperties();

                    foreach (FastReport.Data.Parameter item in paramters)
                    {
                        foreach (PropertyInfo p in infos)
                        {
                            if (item.Name.ToUpper() == p.Name.ToUpper())
                            {
                                report.SetParameterValue(item.Name, p.GetValue(OBJ, null));
                            }
                        }
                    }
                }
            
                report.Prepare();
                ImageExport imageExport = new ImageExport();
                // The format has to be set before Export; GetImageFormat maps the file name to it.
                imageExport.ImageFormat = GetImageFormat(ImageFilePath);
                report.Export(imageExport, ImageFilePath);
            }
        }

        /// <summary>
        /// Chooses the export format from the end of the file name, compared in lower case, so a
        /// dot is not required. For example, label.PNG lowers to label.png and gives Png, while
        /// report.emf matches nothing and stays Jpeg, the default.
        /// </summary>
        private ImageExportFormat GetImageFormat(string file)
        {
            ImageExportFormat format = ImageExportFormat.Jpeg;
            // The jpeg test uses the name as given, yet an upper-case .JPEG still ends up as Jpeg
            // because that is also the default.
            if (file.ToLower().EndsWith("jpg") || file.EndsWith("jpeg"))
            {
                format = ImageExportFormat.Jpeg;
            }
            else if (file.ToLower().EndsWith("png"))
            {
                format = ImageExportFormat.Png;
            }
            else if (file.ToLower().EndsWith("bmp"))
            {
                format = ImageExportFormat.Bmp;
            }
            else if (file.ToLower().EndsWith("gif"))
            {
                format = ImageExportFormat.Gif;
            }
            else if (file.ToLower().EndsWith("tiff") || file.ToLower().EndsWith("tif"))
            {
                format = ImageExportFormat.Tiff;
            }
            else if (file.ToLower().EndsWith("metafile"))
            {
                // A name that ends with the word metafile, in any case, selects the Metafile
                // format.
                format = ImageExportFormat.Metafile;
            }
            else
            {
            }
            return format;
        }

        /// <summary>
        /// Forwards the finish event to the optional FinishPrint callback.
        /// </summary>
        private void Report_FinishReport(object sender, EventArgs e)
        {
            FinishPrint?.Invoke();
        }

        private void Report_StartReport(object sender, EventArgs e)
        {
            StartPrint?.Invoke();
        }
    }
}
