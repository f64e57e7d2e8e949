using Word = Microsoft.Office.Interop.Word;

namespace WordPlus
{
    /// <summary>
    /// The host makes the add-in as VSTO does: with its application factory and Word's Application.
    /// </summary>
    public sealed partial class ThisAddIn
    {
        internal Word.Application Application;

        public ThisAddIn(Microsoft.Office.Tools.Word.Factory factory, Word.Application application)
        {
            Globals.Factory = factory;
            Globals.ThisAddIn = this;
            this.Application = application;
        }

        /// <summary>
        /// The add-in's ribbons, which the host loads and shows.
        /// </summary>
        public Microsoft.Office.Tools.Ribbon.RibbonBase[] CreateRibbonObjects()
        {
            return new Microsoft.Office.Tools.Ribbon.RibbonBase[] { Globals.Ribbons.Ribbon1 };
        }
    }

    internal sealed partial class Globals
    {
        private static ThisRibbonCollection _ThisRibbonCollection;

        internal static ThisAddIn ThisAddIn { get; set; }

        internal static Microsoft.Office.Tools.Word.Factory Factory { get; set; }

        internal static ThisRibbonCollection Ribbons
        {
            get
            {
                if (_ThisRibbonCollection == null)
                {
                    _ThisRibbonCollection = new ThisRibbonCollection(Factory.GetRibbonFactory());
                }
                return _ThisRibbonCollection;
            }
        }
    }
}
