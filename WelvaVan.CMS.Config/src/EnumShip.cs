namespace WelvaVan.CMS.Config
{
	/// <summary>
	/// EnumShip 的摘要说明。
	/// </summary>
	public class EnumShip
	{
		public EnumShip()
		{
		}
		
		/// <summary>
		/// Runs 1 to 3; a zero-initialised value matches no member.
		/// </summary>
		public enum ShipType
		{
			平邮=1,
			快递=2,
			ems=3,
		}
	}
}
