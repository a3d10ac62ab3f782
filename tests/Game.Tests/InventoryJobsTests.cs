using System.Collections.Generic;
using Xunit;

// The inventory from the menu: cards, parts, costumes, bases, items; equip; supporters; decks.
public class InventoryJobsTests
{
	static Entity.KaizinCard Card(long no, int id)
	{
		Entity.KaizinCard card = new Entity.KaizinCard();
		card.itemNo = no;
		card.itemId = id;
		card.lv = 1;
		card.socks = new List<Entity.PartsSock>();
		card.sups = new List<long>();
		return card;
	}

	[Fact]
	public void Scratch()
	{
		using (GameSession s = new GameSession("inv", us => us.kaizinCards.AddRange(new[] { Card(1, 10000001), Card(2, 10000001), Card(3, 10000002) })))
		{
			foreach (string line in System.IO.File.ReadAllLines("/tmp/inv/cmds.txt"))
			{
				System.IO.File.AppendAllText("/tmp/inv/out.txt", "> " + line + "\n");
				if (line == "show") System.IO.File.AppendAllText("/tmp/inv/out.txt", Host.Show());
				else Host.Command(line);
			}
		}
	}
}
