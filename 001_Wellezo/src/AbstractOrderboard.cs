/// <summary>What every order board tells its cells: an order trashed, its slot waiting out the skip time.</summary>
public abstract class AbstractOrderboard
{
	public static event OrderboardOrderEvent OrderSkipped;

	public static void RaiseOrderSkipped(string orderboardId, Order order, int index)
	{
		if (OrderSkipped != null)
		{
			OrderSkipped(orderboardId, order, index);
		}
	}
}
