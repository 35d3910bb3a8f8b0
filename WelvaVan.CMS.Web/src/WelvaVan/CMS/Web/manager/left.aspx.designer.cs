namespace WelvaVan.CMS.Web.manager {
    
    
    public partial class left {
        
        /// <summary>
        /// Leftpanel1 控件。
        /// </summary>
        /// <remarks>
        /// 自动生成的字段。
        /// 若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        /// </remarks>
        protected global::WelvaVan.CMS.Web.manager.controls.leftpanel Leftpanel1;
    }
}
