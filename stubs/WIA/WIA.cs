/*
 * Stand-in for WIA, the scanner interop that no registry serves (a device): one simulated
 * scanner whose transfer is a blank white page in the format that the WIA format id names.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace WIA
{
    public enum WiaDeviceType
    {
        UnspecifiedDeviceType = 0,
        ScannerDeviceType = 1,
        CameraDeviceType = 2,
        VideoDeviceType = 3
    }

    public class DeviceManager
    {
        /// <summary>
        /// Always lists this one scanner, whereas WIA's DeviceManager lists the devices actually
        /// connected.
        /// </summary>
        public List<DeviceInfo> DeviceInfos { get; } = new List<DeviceInfo> { new DeviceInfo(WiaDeviceType.ScannerDeviceType, "Simulated Scanner") };
    }

    public class Property
    {
        private readonly object value;
        public Property(object value) { this.value = value; }
        public object get_Value() { return value; }
    }

    public class DeviceInfo
    {
        public DeviceInfo(WiaDeviceType type, string name)
        {
            Type = type;
            Properties = new Dictionary<string, Property> { { "Name", new Property(name) } };
        }

        public WiaDeviceType Type { get; }
        public Dictionary<string, Property> Properties { get; }
        public Device Connect() { return new Device(); }
    }

    public class Device
    {
        /// <summary>WIA numbers its items from 1.</summary>
        public Dictionary<int, Item> Items { get; } = new Dictionary<int, Item> { { 1, new Item() } };
    }

    public class Item
    {
        private static readonly Dictionary<string, ImageFormat> Formats = new Dictionary<string, ImageFormat>
        {
            { "{B96B3CAB-0728-11D3-9D7B-0000F81EF32E}", ImageFormat.Bmp },
            { "{B96B3CAE-0728-11D3-9D7B-0000F81EF32E}", ImageFormat.Jpeg },
            { "{B96B3CAF-0728-11D3-9D7B-0000F81EF32E}", ImageFormat.Png },
            { "{B96B3CB0-0728-11D3-9D7B-0000F81EF32E}", ImageFormat.Gif },
            { "{B96B3CB1-0728-11D3-9D7B-0000F81EF32E}", ImageFormat.Tiff },
        };

        public object Transfer(string FormatID)
        {
            // Every transfer yields a blank white 413 by 585 page rather than an image read by a
            // scanner.
            using (var page = new Bitmap(413, 585))
            using (var graphics = Graphics.FromImage(page))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(Color.White);
                page.Save(stream, Formats[FormatID.ToUpper()]);
                return new ImageFile(stream.ToArray());
            }
        }
    }

    public class Vector
    {
        public object BinaryData { get; set; }
    }

    public class ImageFile
    {
        public ImageFile(byte[] data) { FileData = new Vector { BinaryData = data }; }
        public Vector FileData { get; }
        public void SaveFile(string Filename) { File.WriteAllBytes(Filename, (byte[])FileData.BinaryData); }
    }
}
