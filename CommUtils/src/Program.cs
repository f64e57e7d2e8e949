/*
 * Console entry point that attaches the embedded-assembly loader, prints a banner listing the
 * helper classes, and then waits for console input before exiting.
 */
using System;

namespace CommUtils
{
    class Program
    {
        static void Main(string[] args)
        {
            // This must run first so that embedded dependencies resolve before any other library
            // type is used.
            CosturaUtility.Initialize();
            Console.Title = "集成插件 仅支持 net4.0  By ixtevan QQ:10000000";
            Console.WriteLine("更新日期2022.10.24");
            Console.WriteLine("仅支持net4.0!!!");
            Console.WriteLine("打印类PrintHelper,配置文件ConfigHelper,导入导出ExcelHelper,FtpHelper,MD5Helper,语音合成TextToSpeech,系统信息SysHelper,解压缩ZIPHelper");
            Console.WriteLine("字体类FontHelper,GDIHelper,JsonHelper,键盘监控KeyboardHook,名称NameHelper,RsaHelper,格式化StringHelper,XmlHelper");
            Console.Read();
        }
    }
}
