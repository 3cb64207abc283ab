/*
 * Products for one island, with an initially empty ProductInfo list, index, type and start time.
 */
using System.Collections.Generic;

public class ProductList
{
	public long isLandId;

	public List<ProductInfo> info = new List<ProductInfo>();

	public int index;

	public int type;

	public long startTime;
}
