/*
 * Example host: does Word's part for the WordPlus add-in and no more. It opens a text file as the
 * active document (an editable text box), creates ThisAddIn as VSTO would, raises the ribbon's Load,
 * and shows the ribbon's tab, groups and controls as WinForms controls whose clicks and text
 * changes go to the ribbon objects, keeping Label, Text and Enabled in step with them.
 * Usage: mono WordHost.exe document.txt
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;

namespace WordHost
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            var word = new Microsoft.Office.Interop.Word.Application();
            // The text is stored before the add-in exists, so GetDocStrs returns the file
            // contents; with no argument the document is empty and synthesis will refuse.
            word.ActiveDocument.Content.Text = args.Length > 0 ? File.ReadAllText(args[0]) : string.Empty;
            var addIn = new WordPlus.ThisAddIn(new Microsoft.Office.Tools.Word.Factory(), word);

            var form = new Form { Text = args.Length > 0 ? Path.GetFileName(args[0]) : "Word", Width = 900, Height = 600 };
            var document = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Text = word.ActiveDocument.Content.Text };
            // Each edit is copied back into the document, so synthesis always reads the current
            // text.
            document.TextChanged += (s, e) => word.ActiveDocument.Content.Text = document.Text;
            form.Controls.Add(document);
            foreach (var ribbon in addIn.CreateRibbonObjects())
            {
                foreach (var tab in ribbon.Tabs)
                    form.Controls.Add(ShowTab(form, tab));
                // Runs after the tab controls are built and subscribed, so changes Load makes,
                // such as the combo box text, reach them through Changed.
                ribbon.PerformLoad();
            }
            Application.Run(form);
        }

        static Control ShowTab(Form form, RibbonTab tab)
        {
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            bar.Controls.Add(new Label { Text = tab.Label, AutoSize = true, Font = new Font(Control.DefaultFont, FontStyle.Bold) });
            foreach (var group in tab.Groups)
            {
                var box = new GroupBox { Text = group.Label, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
                var items = new FlowLayoutPanel { Location = new Point(6, 18), AutoSize = true, WrapContents = false };
                foreach (var item in group.Items)
                {
                    var control = ShowControl(item);
                    if (control == null)
                        continue;
                    // Copies Enabled and text from the ribbon object; combo boxes take Text, other
                    // controls take Label.
                    Action sync = () =>
                    {
                        control.Enabled = item.Enabled;
                        if (item is RibbonComboBox combo)
                        {
                            // Setting the text only when it differs stops the loop of
                            // list.TextChanged, PerformTextChanged, Changed and sync feeding each
                            // other.
                            if (control.Text != (combo.Text ?? string.Empty))
                                control.Text = combo.Text ?? string.Empty;
                        }
                        else
                            control.Text = item.Label;
                    };
                    if (item is RibbonComboBox)
                        items.Controls.Add(new Label { Text = item.Label, AutoSize = true });
                    // Changed can come from the synthesis thread when the state label updates, so
                    // once the form has a handle sync is marshalled to the UI thread; before that
                    // it runs directly.
                    item.Changed += (s, e) => { if (form.IsHandleCreated) form.BeginInvoke(sync); else sync(); };
                    // Brings the new control in line with the ribbon object before it is shown.
                    sync();
                    items.Controls.Add(control);
                }
                box.Controls.Add(items);
                bar.Controls.Add(box);
            }
            return bar;
        }

        /// <summary>
        /// Returns null for control types it does not map, and ShowTab skips those.
        /// </summary>
        static Control ShowControl(RibbonControl item)
        {
            switch (item)
            {
                case RibbonButton button:
                    var shown = new Button { AutoSize = true };
                    shown.Click += (s, e) => button.PerformClick();
                    return shown;
                case RibbonComboBox combo:
                    var list = new ComboBox { Width = 100 };
                    foreach (var choice in combo.Items)
                        list.Items.Add(choice.Label);
                    // The comparison mirrors the one in sync, so text copied in from the ribbon is
                    // not sent straight back.
                    list.TextChanged += (s, e) => { if (list.Text != combo.Text) combo.PerformTextChanged(list.Text); };
                    return list;
                case RibbonLabel label:
                    // Starts blank; sync fills it from the ribbon label and refreshes it on each
                    // Changed.
                    return new Label { AutoSize = true };
                default:
                    return null;
            }
        }
    }
}
