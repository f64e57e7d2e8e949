/*
 * Drives a WIA scanner: it finds a connected scanner, connects to it, transfers one image in a
 * chosen format, and either saves it to a file or hands it back as a stream. ScanerImage and
 * GetImageStream both store the scanner they find in the shared deviceInfo field, and both wrap
 * the transfer in the StartScaner and StopScaner callbacks. GetVailbleScaners only lists scanner
 * names and does not change that field. The transfer format is a WIA format GUID string, picked
 * either from a file extension or from a System.Drawing ImageFormat.
 */
using System;
using System.Collections.Generic;
using WIA;

namespace CommUtils
{
    public class ScanerHelper
    {
        /// <summary>
        /// 开始扫描
        /// </summary>
        public Action StartScaner { get; set; }

        /// <summary>
        /// 结束扫描
        /// </summary>
        public Action StopScaner{ get; set; }

        /// <summary>
        /// Holds the last scanner found by a scan method and keeps it between calls, so a later
        /// scan that finds no scanner reuses the one stored earlier.
        /// </summary>
        WIA.DeviceInfo deviceInfo = null;
        /// <summary>
        /// 扫描图片
        /// </summary>
        /// <param name="存放图片的路径">绝对路径</param>
        public void ScanerImage(string 存放图片的路径)
        {
            // The loop does not stop at the first match, so with several scanners connected the
            // last one in DeviceInfos is used.
            DeviceManager deviceManager = new DeviceManager();
            //获取连接的设备列表
            foreach (DeviceInfo info in deviceManager.DeviceInfos)
            {
                //判断是否为扫描仪
                if (info.Type != WiaDeviceType.ScannerDeviceType)
                {
                    continue;
                }
                //保存
                deviceInfo = info;
            }

            // When no scanner has ever been found, the method returns without invoking either
            // callback and writes no file.
            if (deviceInfo != null)
            {
                //开始扫描
                StartScaner?.Invoke();
                // StopScaner runs in finally, so it always follows StartScaner even when
                // connecting or transferring throws; the exception still reaches the caller.
                try
                {
                    //连接到设备的扫描仪 
                    Device device = deviceInfo.Connect();
                    // WIA collections are indexed from 1, so this is the device's first item.
                    Item item = device.Items[1];
                    // The format GUID comes from the end of the target path; an unrecognized
                    // extension gets the same GUID as the jpg case.
                    ImageFile imageFile = (ImageFile)item.Transfer(GetImageFormat(存放图片的路径));
                    //扫描后保存文件
                    imageFile.SaveFile(存放图片的路径);
                }
                finally
                {
                    //扫描结束
                    StopScaner?.Invoke();
                }
            }
        }
        /// <summary>
        /// Scans one image into memory. The out stream stays null if no scanner is found or if the
        /// scan throws; otherwise it is a MemoryStream positioned at 0, which the caller owns and
        /// should dispose.
        /// </summary>
        public void GetImageStream(System.Drawing.Imaging.ImageFormat 图片格式,out System.IO.Stream stream)
        {
            stream = null;
            DeviceManager deviceManager = new DeviceManager();
            //获取连接的设备列表
            foreach (DeviceInfo info in deviceManager.DeviceInfos)
            {
                //判断是否为扫描仪
                if (info.Type != WiaDeviceType.ScannerDeviceType)
                {
                    continue;
                }
                //保存
                deviceInfo = info;
            }

            if (deviceInfo != null)
            { 
                // Each ImageFormat branch selects its own GUID; any other format keeps this
                // starting value, which is the same as the Jpeg branch.
                string format = "{B96B3CAE-0728-11D3-9D7B-0000F81EF32E}";
                if (图片格式 == System.Drawing.Imaging.ImageFormat.Jpeg)
                {
                    format = "{B96B3CAE-0728-11D3-9D7B-0000F81EF32E}";
                }
                else if (图片格式 == System.Drawing.Imaging.ImageFormat.Png)
                {
                    format = "{B96B3CAF-0728-11D3-9D7B-0000F81EF32E}";
                }
                else if (图片格式 == System.Drawing.Imaging.ImageFormat.Gif)
                {
                    format = "{B96B3CB0-0728-11D3-9D7B-0000F81EF32E}";
                }
                else if (图片格式 == System.Drawing.Imaging.ImageFormat.Bmp)
                {
                    format = "{B96B3CAB-0728-11D3-9D7B-0000F81EF32E}";
                }
                else if (图片格式 == System.Drawing.Imaging.ImageFormat.Tiff)
                {
                    format = "{B96B3CB1-0728-11D3-9D7B-0000F81EF32E}";
                }
                else
                {
                     
                }

                //开始扫描
                StartScaner?.Invoke();
                try
                {
                    //连接到设备的扫描仪 
                    Device device = deviceInfo.Connect();
                    Item item = device.Items[1];
                    ImageFile img = (ImageFile)item.Transfer(format);
                    // The transferred image's file bytes are copied into a new MemoryStream, and
                    // Position is reset so the caller reads from the first byte.
                    byte[] bytes = (byte[])img.FileData.BinaryData;
                    System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
                    memoryStream.Write(bytes, 0, bytes.Length);
                    memoryStream.Flush();
                    memoryStream.Position = 0;//从头读取
                    stream = memoryStream;
                }
                finally
                {
                    //扫描结束
                    StopScaner?.Invoke();
                }
            }
        }

        /// <summary>
        /// 获取可用的扫描仪列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetVailbleScaners()
        {
            // Returns the display names of connected scanners, read from each device's Name
            // property. Duplicate names are kept, and if any step throws, the names collected so
            // far are returned, which may be an empty list.
            List<string> scaners = new List<string>();
            try
            {
                DeviceManager deviceManager = new DeviceManager();
                //获取连接的设备列表
                foreach (DeviceInfo info in deviceManager.DeviceInfos)
                {
                    //判断是否为扫描仪
                    if (info.Type != WiaDeviceType.ScannerDeviceType)
                    {
                        continue;
                    }
                    //获取扫描仪名称
                    string name = info.Properties["Name"].get_Value().ToString();
                 
                    scaners.Add(name);
                }
            }
            catch (Exception e)
            { }
            return scaners;
        }

        /// <summary>
        /// Maps the end of a file name, compared in lower case, to a WIA format GUID. For example,
        /// scan.TIF lowers to scan.tif and takes the tif branch, while scan.pdf matches nothing and
        /// keeps the starting value, the same one used for jpg.
        /// </summary>
        private string GetImageFormat(string file)
        {
            string format = "{B96B3CAE-0728-11D3-9D7B-0000F81EF32E}";
            if (file.ToLower().EndsWith("jpg") || file.EndsWith("jpeg"))
            {
                format = "{B96B3CAE-0728-11D3-9D7B-0000F81EF32E}";
            }
            else if (file.ToLower().EndsWith("png"))
            {
                format = "{B96B3CAF-0728-11D3-9D7B-0000F81EF32E}";
            }
            else if (file.ToLower().EndsWith("bmp"))
            {
                format = "{B96B3CAB-0728-11D3-9D7B-0000F81EF32E}";
            }
            else if (file.ToLower().EndsWith("gif"))
            {
                format = "{B96B3CB0-0728-11D3-9D7B-0000F81EF32E}";
            }
            else if (file.ToLower().EndsWith("tiff") || file.ToLower().EndsWith("tif"))
            {
                format = "{B96B3CB1-0728-11D3-9D7B-0000F81EF32E}";
            }
            else
            {

            }
            return format;
        }
    }
}
