using System;

namespace CommUtils
{
    /// <summary>
    /// ExcelHelper.Export 导出列的特性：IsShow 为 "Y" 时导出该属性，Text 为列标题
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IsShowandTextAttribute : Attribute
    {
        public string IsShow { get; set; }

        public string Text { get; set; }
    }
}
