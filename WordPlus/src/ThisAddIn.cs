/*
 * Hands the ribbon the full text of Word's active document for speech synthesis.
 */
namespace WordPlus
{
    public partial class ThisAddIn
    {
        /// <summary>
        /// 获取当前文档的文字
        /// </summary>
        /// <returns></returns>
        public static string GetDocStrs()
        {
            return Globals.ThisAddIn.Application.ActiveDocument.Content.Text;
        }
    }
}
