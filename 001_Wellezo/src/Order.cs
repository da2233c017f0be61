/// <summary>
/// One order on an order board; a timed order's half-price boost lasts boost50Duration seconds.
/// </summary>
public class Order
{
	public bool IsTimedOrder;

	public int boost50Duration;
}
