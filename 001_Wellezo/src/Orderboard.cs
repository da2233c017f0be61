/// <summary>
/// The farm's order board: tells its cells when it adjusted a slot's order to what the player
/// holds, so the order can be delivered (nothing in this fragment adjusts orders yet).
/// </summary>
public class Orderboard : AbstractOrderboard
{
	public static event OrderboardOrderEvent OrdersAdjusted;

}
