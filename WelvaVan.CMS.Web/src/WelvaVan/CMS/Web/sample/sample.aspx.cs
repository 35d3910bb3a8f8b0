/*
 * Sample page that builds article list tags from the chosen class, special, count and flag
 * settings and previews them. One pair of handlers writes a server control snippet for an aspx
 * page and binds the Article1 control with the same settings; the other pair writes an SPM
 * template block and renders it through the template engine into litInfo. Class and special lists
 * are filled only on the first load, so the user's choices survive each postback. Every flag is
 * passed as 1 when checked and 0 otherwise.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using WelvaVan.CMS.SqlServerTask;
using WelvaVan.CMS.Template;
using FrameWork.Common;

namespace WelvaVan.CMS.Web.sample
{
    /// <summary>
    /// sample 的摘要说明。
    /// </summary>
    public class WebForm1 : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected DropDownList ddlClassID;
        protected DropDownList ddlSpecial;
        protected DropDownList ddlOrders;
        protected DropDownList ddlCount;
        protected CheckBox cbFlash;
        protected CheckBox cbIsTop;
        protected CheckBox cbCommend;
        protected CheckBox cbHead;
        protected RadioButton RadioButton1;
        protected RadioButton RadioButton2;
        protected TextBox txtLen;
        protected Button btLabel;
        protected Button btstaticlabel;
        protected TextBox txtContents;
        protected TextBox txtContents0;
        protected Button btpriview;
        protected Button btstaticpriview;
        protected WelvaVan.CMS.Controls.Article Article1;
        protected Literal litInfo;

        /// <summary>
        /// Lists the classes for channel 1 on first load.
        /// </summary>
        st_class dal_class = new st_class();
        st_article dal_article = new st_article();
        
        #region 加载
        protected void Page_Load(object sender, System.EventArgs e)
        {
            
            if (!Page.IsPostBack)
            {
                BindClassID();
                BindSpecial();
            }
        }
        #endregion

        #region
        private void Bind()
        {
            
        }
        #endregion

        #region 绑定分类
        /// <summary>
        /// 绑定分类
        /// </summary>
        private void BindClassID()
        {
            int channelId = 1;
            // channelId 1 selects the same class list the article edit page binds.
            DataTable dt = dal_class.BindClassToDropList(channelId);
            this.ddlClassID.Items.Insert(0, new System.Web.UI.WebControls.ListItem("请选择分类", "0"));
            FrameWork.Common.Controls.BindCtrl("0", "请选择分类", "classid", "classname", dt, ddlClassID);
        }
        #endregion

        #region 绑定专题
        private void BindSpecial()
        {
            sT_Special bll = new sT_Special();
            int flag = 1;
            DataTable dt = bll.GetList("").Tables[0];
            FrameWork.Common.Controls.BindCtrl("0", "不指定文章专题", "specialid", "specialname", dt, ddlSpecial);
        }
        #endregion

        #region web 窗体设计器生成的代码

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {

        }
        #endregion

        #region 构造代码 动态
        protected void btLabel_Click(object sender, EventArgs e)
        {
            // The snippet is shown as text for copying, so its markup is built by string
            // concatenation rather than rendered.
            StringBuilder interfacestr = new StringBuilder();

            string _cbFlash = this.cbFlash.Checked?"1":"0";
            string _cbIsTop = this.cbIsTop.Checked ? "1" : "0";
            string _cbCommend = this.cbCommend.Checked ? "1" : "0";
            string _cbHead = this.cbHead.Checked ? "1" : "0";
            interfacestr.AppendLine("需要在aspx页面顶部引用");
            interfacestr.AppendLine("<"+"%@ Register Assembly=\"WelvaVan.CMS.WebControls\" Namespace=\"WelvaVan.CMS.Controls\" TagPrefix=\"FLYCMS\" %>");
            interfacestr.AppendLine("<br>");
            // Values other than ID and Orders are written unquoted: class 5, count 10 and only
            // Flash checked give ClassID=5 DisplayItemCount=10 Flash=1 IsTop=0 Commend=0 Head=0.
            // The special and ddlOrders choices are left out, and Orders is always new.
            interfacestr.AppendLine("<FLYCMS:Article ID=\"Article1\" runat=\"server\" ClassID=" + this.ddlClassID.SelectedValue + " DisplayItemCount=" + this.ddlCount.SelectedValue + " Flash=" + _cbFlash + " IsTop=" + _cbIsTop + " Commend=" + _cbCommend + " Head=" + _cbHead + " Orders=\"new\">");
            interfacestr.AppendLine("<ItemTemplate>");
            // The Eval bindings stay as literal text for the target page to evaluate.
            interfacestr.AppendLine("<a title=\"<%# Eval(\"title\") %>\" href=\"showarticle.aspx?id=<%# Eval(\"id\") %>\" target=\"_blank\">");
            interfacestr.AppendLine("<%# Eval(\"title\") %></a><br>");
            interfacestr.AppendLine("<br>");
            interfacestr.AppendLine("</ItemTemplate>");
            interfacestr.AppendLine("</FLYCMS:Article>");
            this.txtContents.Text = interfacestr.ToString();
            
        }

        protected void btpriview_Click(object sender, EventArgs e)
        {
            // Unlike the generated snippet, the preview also applies the chosen special and order.
            Article1.ClassID = this.ddlClassID.SelectedValue;
            Article1.SpecialID = this.ddlSpecial.SelectedValue;
            Article1.Orders = this.ddlOrders.SelectedValue;
            Article1.DisplayItemCount = this.ddlCount.SelectedValue;
            Article1.Flash = this.cbFlash.Checked ? "1" : "0";
            Article1.IsTop = this.cbIsTop.Checked ? "1" : "0";
            Article1.Commend = this.cbCommend.Checked ? "1" : "0";
            Article1.Head = this.cbHead.Checked ? "1" : "0";
            // Bind runs last, after every property above has been assigned.
            Article1.Bind();
          
        }
        #endregion

        #region 构造标签 静态

        protected void btstaticlabel_Click(object sender, EventArgs e)
        {
            StringBuilder interfacestr = new StringBuilder();
            string _cbFlash = this.cbFlash.Checked ? "1" : "0";
            string _cbIsTop = this.cbIsTop.Checked ? "1" : "0";
            string _cbCommend = this.cbCommend.Checked ? "1" : "0";
            string _cbHead = this.cbHead.Checked ? "1" : "0";
            // len stays empty unless RadioButton2 is checked; then the txtLen text is copied in,
            // so 20 gives {title len=20}.
            string len = "";
            if (this.RadioButton2.Checked)
            {
                len = " len=" + this.txtLen.Text;
            }
            
            // Class 5, special 0, count 10 and no flags give {SPM:article ClassID=5 SpecialID=0
            // Count=10 Flash=0 IsTop=0 Commend=0 Head=0 Orders="new"}; unlike the dynamic snippet
            // this one includes SpecialID.
            interfacestr.AppendLine("{SPM:article ClassID=" + this.ddlClassID.SelectedValue + " SpecialID=" + this.ddlSpecial.SelectedValue + " Count=" + this.ddlCount.SelectedValue + " Flash=" + _cbFlash + " IsTop=" + _cbIsTop + " Commend=" + _cbCommend + " Head=" + _cbHead + " Orders=\"new\"}");
            interfacestr.AppendLine("<li>");
            // {title}, {id} and {SPM.SiteUrl} are placeholders left for the template engine to
            // fill.
            interfacestr.AppendLine("<a title=\"{title}\" href=\"{SPM.SiteUrl}/showarticle.aspx?id={id}\" target=\"_blank\">");
            interfacestr.AppendLine("{title" + len + "}</a></li>");
            interfacestr.AppendLine("{/SPM:article}");
            this.txtContents0.Text = interfacestr.ToString();
        }

        protected void btstaticpriview_Click(object sender, EventArgs e)
        {
            // Renders whatever text is in txtContents0, including edits the user made after
            // generating it.
            litInfo.Text=Template.Engine.replaceIndex(txtContents0.Text);
        }
        #endregion
    }

    


}
