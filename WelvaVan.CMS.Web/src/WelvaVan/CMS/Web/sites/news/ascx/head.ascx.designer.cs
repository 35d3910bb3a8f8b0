namespace WelvaVan.CMS.Web.Sites.news.ascx {
    
    
    public partial class head {
    }
}
