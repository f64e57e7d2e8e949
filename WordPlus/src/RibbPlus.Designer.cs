using CommUtils;
using Microsoft.Office.Core;
using Microsoft.Office.Tools.Ribbon;

namespace WordPlus
{
    partial class RibbPlus : RibbonBase
    {

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public RibbPlus()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RibbPlus));
            this.tab1 = this.Factory.CreateRibbonTab();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.btn_create = this.Factory.CreateRibbonButton();
            this.separator1 = this.Factory.CreateRibbonSeparator();
            this.btn_play = this.Factory.CreateRibbonButton();
            this.separator2 = this.Factory.CreateRibbonSeparator();
            this.btn_close = this.Factory.CreateRibbonButton();
            this.group2 = this.Factory.CreateRibbonGroup();
            this.com_speaker = this.Factory.CreateRibbonComboBox();
            this.label1 = this.Factory.CreateRibbonLabel();
            this.lab_state = this.Factory.CreateRibbonLabel();
            this.说明 = this.Factory.CreateRibbonGroup();
            this.label3 = this.Factory.CreateRibbonLabel();
            this.label2 = this.Factory.CreateRibbonLabel();
            this.label4 = this.Factory.CreateRibbonLabel();
            RibbonDropDownItem ribbonDropDownItemImpl1 = this.Factory.CreateRibbonDropDownItem();
            RibbonDropDownItem ribbonDropDownItemImpl2 = this.Factory.CreateRibbonDropDownItem();
            RibbonDropDownItem ribbonDropDownItemImpl3 = this.Factory.CreateRibbonDropDownItem();
            RibbonDropDownItem ribbonDropDownItemImpl4 = this.Factory.CreateRibbonDropDownItem();
            RibbonDropDownItem ribbonDropDownItemImpl5 = this.Factory.CreateRibbonDropDownItem();
            RibbonDropDownItem ribbonDropDownItemImpl6 = this.Factory.CreateRibbonDropDownItem();
            RibbonDropDownItem ribbonDropDownItemImpl7 = this.Factory.CreateRibbonDropDownItem();
            RibbonDropDownItem ribbonDropDownItemImpl8 = this.Factory.CreateRibbonDropDownItem();
            this.tab1.SuspendLayout();
            this.group1.SuspendLayout();
            this.group2.SuspendLayout();
            this.说明.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab1
            // 
            this.tab1.Groups.Add(this.group1);
            this.tab1.Groups.Add(this.group2);
            this.tab1.Groups.Add(this.说明);
            this.tab1.Label = "Word阅读";
            this.tab1.Name = "tab1";
            // 
            // group1
            // 
            this.group1.Items.Add(this.btn_create);
            this.group1.Items.Add(this.separator1);
            this.group1.Items.Add(this.btn_play);
            this.group1.Items.Add(this.separator2);
            this.group1.Items.Add(this.btn_close);
            this.group1.Label = "语音合成";
            this.group1.Name = "group1";
            // 
            // btn_create
            // 
            this.btn_create.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btn_create.Image = ((System.Drawing.Image)(resources.GetObject("btn_create.Image")));
            this.btn_create.Label = "合成";
            this.btn_create.Name = "btn_create";
            this.btn_create.ScreenTip = "开始语音合成";
            this.btn_create.ShowImage = true;
            this.btn_create.SuperTip = "点击后请耐心等待语音合成结果，当弹出提醒“合成成功”，就可以点击播放按钮了";
            this.btn_create.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_create_Click);
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            // 
            // btn_play
            // 
            this.btn_play.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btn_play.Image = ((System.Drawing.Image)(resources.GetObject("btn_play.Image")));
            this.btn_play.Label = "播放";
            this.btn_play.Name = "btn_play";
            this.btn_play.ScreenTip = "播放和暂停按钮";
            this.btn_play.ShowImage = true;
            this.btn_play.SuperTip = "当播放状态下点击是会暂停播放，暂停状态下点击会恢复播放。";
            this.btn_play.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_play_Click);
            // 
            // separator2
            // 
            this.separator2.Name = "separator2";
            // 
            // btn_close
            // 
            this.btn_close.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btn_close.Enabled = false;
            this.btn_close.Image = ((System.Drawing.Image)(resources.GetObject("btn_close.Image")));
            this.btn_close.Label = "结束";
            this.btn_close.Name = "btn_close";
            this.btn_close.ScreenTip = "结束播放";
            this.btn_close.ShowImage = true;
            this.btn_close.SuperTip = "结束播放";
            this.btn_close.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btn_close_Click);
            // 
            // group2
            // 
            this.group2.Items.Add(this.com_speaker);
            this.group2.Items.Add(this.label1);
            this.group2.Items.Add(this.lab_state);
            this.group2.Label = "语音模型";
            this.group2.Name = "group2";
            // 
            // com_speaker
            // 
            ribbonDropDownItemImpl1.Label = "默认";
            ribbonDropDownItemImpl2.Label = "云溪";
            ribbonDropDownItemImpl3.Label = "云扬";
            ribbonDropDownItemImpl4.Label = "云野";
            ribbonDropDownItemImpl5.Label = "云登";
            ribbonDropDownItemImpl6.Label = "晓双";
            ribbonDropDownItemImpl7.Label = "晓晓";
            ribbonDropDownItemImpl8.Label = "晓北";
            this.com_speaker.Items.Add(ribbonDropDownItemImpl1);
            this.com_speaker.Items.Add(ribbonDropDownItemImpl2);
            this.com_speaker.Items.Add(ribbonDropDownItemImpl3);
            this.com_speaker.Items.Add(ribbonDropDownItemImpl4);
            this.com_speaker.Items.Add(ribbonDropDownItemImpl5);
            this.com_speaker.Items.Add(ribbonDropDownItemImpl6);
            this.com_speaker.Items.Add(ribbonDropDownItemImpl7);
            this.com_speaker.Items.Add(ribbonDropDownItemImpl8);
            this.com_speaker.Label = "人物";
            this.com_speaker.Name = "com_speaker";
            this.com_speaker.Text = null;
            this.com_speaker.TextChanged += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.com_speaker_TextChanged);
            // 
            // label1
            // 
            this.label1.Label = "  ";
            this.label1.Name = "label1";
            // 
            // lab_state
            // 
            this.lab_state.Label = "合成状态[0/0]";
            this.lab_state.Name = "lab_state";
            // 
            // 说明
            // 
            this.说明.Items.Add(this.label3);
            this.说明.Items.Add(this.label2);
            this.说明.Items.Add(this.label4);
            this.说明.Label = "微软引擎";
            this.说明.Name = "说明";
            // 
            // label3
            // 
            this.label3.Label = "说明：";
            this.label3.Name = "label3";
            // 
            // label2
            // 
            this.label2.Enabled = false;
            this.label2.Label = "By52破解论坛首发";
            this.label2.Name = "label2";
            // 
            // label4
            // 
            this.label4.Enabled = false;
            this.label4.Label = "昵称：writer01";
            this.label4.Name = "label4";
            // 
            // RibbPlus
            // 
            this.Name = "RibbPlus";
            this.RibbonType = "Microsoft.Word.Document";
            this.Tabs.Add(this.tab1);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.Ribbon1_Load);
            this.tab1.ResumeLayout(false);
            this.tab1.PerformLayout();
            this.group1.ResumeLayout(false);
            this.group1.PerformLayout();
            this.group2.ResumeLayout(false);
            this.group2.PerformLayout();
            this.说明.ResumeLayout(false);
            this.说明.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        internal RibbonTab tab1;
        internal RibbonButton btn_create;
        internal RibbonButton btn_play;
        internal RibbonButton btn_close;
        internal RibbonGroup group1;
        internal RibbonSeparator separator1;
        internal RibbonGroup group2;
        internal RibbonComboBox com_speaker;
        internal RibbonLabel lab_state;
        internal RibbonGroup 说明;
        internal RibbonLabel label2;
        internal RibbonLabel label3;
        internal RibbonSeparator separator2;
        internal RibbonLabel label4;
        internal RibbonLabel label1;
    }
}
