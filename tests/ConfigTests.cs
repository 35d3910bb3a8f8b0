using WelvaVan.CMS.Config;
using Xunit;

namespace WelvaVan.CMS.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void LoginStateHasSucceed()
        {
            Assert.NotEqual(EnumUser.EnumLoginState.Succeed, EnumUser.EnumLoginState.ErrorNameOrPwdError);
        }
    }
}
