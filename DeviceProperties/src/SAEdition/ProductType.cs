namespace WindowsEdition
{
	/// <summary>
	/// The Windows product type that GetProductInfo answers (PRODUCT_* values); NotVista before Vista.
	/// </summary>
	public enum ProductType
	{
		/// <summary>
		/// Numbers equal the native codes; unnamed codes pass through as raw values.
		/// </summary>
		NotVista = 0,
		HomeBasic = 2,
		HomeBasicN = 5
	}
}
