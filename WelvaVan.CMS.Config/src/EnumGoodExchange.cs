/*
 * Holds two small code sets, Unit and PriceName, each numbered from 1, inside an otherwise empty
 * class.
 */
namespace WelvaVan.CMS.Config
{
	/// <summary>
	/// EnumGoodExchange 的摘要说明。
	/// </summary>
	public class EnumGoodExchange
	{
		public EnumGoodExchange()
		{
		}
        public enum Unit
        {
            元 = 1,
            分 = 2,
        }

        public enum PriceName
        {
            e家俱乐部卡积分 = 1,
            号百商旅卡积分 = 2,
        }
	}
}
