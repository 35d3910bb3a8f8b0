namespace WelvaVan.CMS.Web.manager {
    
    
    public partial class Preview {
    }
}
