namespace ZendeMex.HDS.Config
{
	/// <summary>
	/// Class1 的摘要说明。
	/// </summary>
	public class Class1
	{
		/// <summary>
		/// Holds nothing; its namespace differs from every other type here.
		/// </summary>
		public Class1()
		{
		}
	}
}
