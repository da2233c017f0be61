/// <summary>
/// A full-cycle sequence over 0 … num-1: each value comes once per cycle of num draws, in an order
/// set by the step (made coprime to num), so rolls spread evenly instead of repeating by chance.
/// </summary>
public class FullCycle
{
	public readonly int num;

	private readonly int _step;

	public int Position { get; private set; }

	public FullCycle(int num, int step, int position = 0)
	{
		this.num = num;
		_step = step % num;
		while (Gcd(_step, num) != 1)
		{
			_step++;
		}
		Position = position % num;
	}

	private static int Gcd(int a, int b)
	{
		return b == 0 ? a : Gcd(b, a % b);
	}

	/// <summary>The next value of the cycle plus the offset.</summary>
	public int NextInt(int offset)
	{
		Position = (Position + _step) % num;
		return Position + offset;
	}
}
