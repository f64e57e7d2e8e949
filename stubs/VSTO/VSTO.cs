/*
 * Stand-in for the VSTO runtime and Word (the host program, which can't be had here): plain
 * types with only what the WordPlus add-in uses. A host raises a ribbon's Load, a button's Click
 * and a combo box's TextChanged, and hears through Changed when a control's Label, Text or
 * Enabled is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace Microsoft.Office.Core
{
    public enum RibbonControlSize { RibbonControlSizeRegular = 0, RibbonControlSizeLarge = 1 }
}

namespace Microsoft.Office.Interop.Word
{
    public class Range
    {
        public string Text { get; set; } = string.Empty;
    }

    public class Document
    {
        public Range Content { get; } = new Range();
    }

    public class Application
    {
        public Document ActiveDocument { get; set; } = new Document();
    }
}

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    /// <summary>Holds nothing: the namespace is imported by the generated ribbon collection.</summary>
    internal static class RuntimeNamespace { }
}

namespace Microsoft.Office.Tools.Word.Extensions
{
    /// <summary>Holds nothing: the namespace is imported by the generated ribbon collection.</summary>
    internal static class ExtensionsNamespace { }
}

namespace Microsoft.Office.Tools.Word
{
    /// <summary>The Word application factory that hands an add-in its ribbon factory.</summary>
    public class Factory
    {
        private readonly Microsoft.Office.Tools.Ribbon.RibbonFactory ribbonFactory = new Microsoft.Office.Tools.Ribbon.RibbonFactory();

        public Microsoft.Office.Tools.Ribbon.RibbonFactory GetRibbonFactory()
        {
            return ribbonFactory;
        }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public class RibbonControlEventArgs : EventArgs { }

    public class RibbonUIEventArgs : EventArgs { }

    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public class RibbonFactory
    {
        public RibbonTab CreateRibbonTab() { return new RibbonTab(); }
        public RibbonGroup CreateRibbonGroup() { return new RibbonGroup(); }
        public RibbonButton CreateRibbonButton() { return new RibbonButton(); }
        public RibbonSeparator CreateRibbonSeparator() { return new RibbonSeparator(); }
        public RibbonComboBox CreateRibbonComboBox() { return new RibbonComboBox(); }
        public RibbonLabel CreateRibbonLabel() { return new RibbonLabel(); }
        public RibbonDropDownItem CreateRibbonDropDownItem() { return new RibbonDropDownItem(); }
    }

    public class RibbonComponent : Component
    {
        private string label;

        /// <summary>Raised when Label, Text or Enabled is set.</summary>
        public event EventHandler Changed;

        public string Name { get; set; }

        public string Label
        {
            get { return label; }
            set { label = value; OnChanged(); }
        }

        public void SuspendLayout() { }
        public void ResumeLayout(bool performLayout) { }
        public void PerformLayout() { }

        protected void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RibbonControl : RibbonComponent
    {
        private bool enabled = true;

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; OnChanged(); }
        }
    }

    public class RibbonTab : RibbonComponent
    {
        public List<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    public class RibbonGroup : RibbonComponent
    {
        public List<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public class RibbonSeparator : RibbonControl { }

    public class RibbonLabel : RibbonControl { }

    public class RibbonDropDownItem : RibbonComponent { }

    public class RibbonButton : RibbonControl
    {
        public event RibbonControlEventHandler Click;

        public Microsoft.Office.Core.RibbonControlSize ControlSize { get; set; }
        public Image Image { get; set; }
        public bool ShowImage { get; set; }
        public string ScreenTip { get; set; }
        public string SuperTip { get; set; }

        public void PerformClick()
        {
            Click?.Invoke(this, new RibbonControlEventArgs());
        }
    }

    public class RibbonComboBox : RibbonControl
    {
        private string text;

        public event RibbonControlEventHandler TextChanged;

        public List<RibbonDropDownItem> Items { get; } = new List<RibbonDropDownItem>();

        public string Text
        {
            get { return text; }
            set { text = value; OnChanged(); }
        }

        /// <summary>What the user does: types or picks a text.</summary>
        public void PerformTextChanged(string value)
        {
            Text = value;
            TextChanged?.Invoke(this, new RibbonControlEventArgs());
        }
    }

    public class RibbonBase : RibbonComponent
    {
        public RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
        }

        public event RibbonUIEventHandler Load;

        public RibbonFactory Factory { get; }
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();
        public string RibbonType { get; set; }

        public void PerformLoad()
        {
            Load?.Invoke(this, new RibbonUIEventArgs());
        }
    }

    public class RibbonCollectionBase
    {
        private readonly List<RibbonBase> ribbons = new List<RibbonBase>();

        public RibbonCollectionBase(RibbonFactory factory) { }

        /// <summary>The add-in's ribbon of that type, made the first time it is asked for.</summary>
        public T GetRibbon<T>() where T : RibbonBase, new()
        {
            var ribbon = ribbons.OfType<T>().FirstOrDefault();
            if (ribbon == null)
            {
                ribbon = new T();
                ribbons.Add(ribbon);
            }
            return ribbon;
        }
    }
}
