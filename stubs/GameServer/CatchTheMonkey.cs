// Part of the game-server stand-in: the catch-the-monkey round dealer. It deals each round's map
// of monkeys and crates (5 columns by 11 rows, the same for the two players of a round, laid out
// from the round's number), gives each player a start cell (the first at the bottom, the second
// at the top), relays the players' positions, and lets the first player to reach a monkey or a
// crate take it.
using System;
using System.Collections.Generic;

namespace GameServerStandIn
{
	public class CatchTheMonkey
	{
		public const int Width = 5;
		public const int Height = 11;
		public const int Empty = 0;
		public const int Monkey = 1;
		public const int Crate = 2;

		public class Round
		{
			public long MapId;
			public int[] Cells;
			public readonly Dictionary<string, int[]> Positions = new Dictionary<string, int[]>();
			public readonly Dictionary<string, int> MonkeysTaken = new Dictionary<string, int>();
		}

		readonly Dictionary<int, Round> _rounds = new Dictionary<int, Round>();

		/// <summary>The round's map, with the player joined to it at a start cell of their own.</summary>
		public Round Deal(int roundNum, string playerId)
		{
			Round round;
			if (!_rounds.TryGetValue(roundNum, out round))
			{
				var random = new Random(roundNum);
				round = new Round { MapId = 1000 + roundNum, Cells = new int[Width * Height] };
				for (int i = 0; i < round.Cells.Length; i++)
				{
					int roll = random.Next(10);
					round.Cells[i] = roll < 3 ? Monkey : roll < 5 ? Crate : Empty;
				}
				_rounds[roundNum] = round;
			}
			if (!round.Positions.ContainsKey(playerId))
			{
				int[] start = round.Positions.Count == 0 ? new[] { Width / 2, Height - 1 } : new[] { Width / 2, 0 };
				round.Cells[start[1] * Width + start[0]] = Empty;
				round.Positions[playerId] = start;
				round.MonkeysTaken[playerId] = 0;
			}
			return round;
		}

		/// <summary>Moves the player to the cell; gives what the cell held, which is gone for both players.</summary>
		public int Move(int roundNum, string playerId, int x, int y)
		{
			Round round = _rounds[roundNum];
			round.Positions[playerId] = new[] { x, y };
			int taken = round.Cells[y * Width + x];
			round.Cells[y * Width + x] = Empty;
			if (taken == Monkey)
			{
				round.MonkeysTaken[playerId]++;
			}
			return taken;
		}

		/// <summary>The other player's position in the round, or null while they have not joined (or the round is not dealt yet).</summary>
		public int[] OtherPosition(int roundNum, string playerId)
		{
			Round round;
			if (!_rounds.TryGetValue(roundNum, out round)) return null;
			foreach (KeyValuePair<string, int[]> position in round.Positions)
			{
				if (position.Key != playerId) return position.Value;
			}
			return null;
		}
	}
}
