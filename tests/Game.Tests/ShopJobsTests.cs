using Xunit;

public class ShopJobsTests
{
	[Fact]
	public void Scratch()
	{
		if (System.Environment.GetEnvironmentVariable("SHOP_SCRATCH") == null) return;
		GameServer.StorePaid = true;
		System.Console.SetOut(new System.IO.StreamWriter("/tmp/shop/log.txt") { AutoFlush = true });
		using (new GameSession())
		{
			foreach (string line in System.IO.File.ReadAllLines("/tmp/shop/cmds.txt"))
			{
				System.IO.File.AppendAllText("/tmp/shop/out.txt", "> " + line + "\n");
				if (line == "show") System.IO.File.AppendAllText("/tmp/shop/out.txt", Host.Show());
				else Host.Command(line);
			}
		}
	}
}
