// Reads commands from standard input, one a line, until end of input, quit or the game's own quit.
using System;

public static class Program
{
	public static void Main()
	{
		// The driver writes where Debug.Log writes, so the game's log and the answers come in order.
		Driver driver = Driver.Start(Console.Out);
		string line;
		while (!driver.Quit && (line = Console.ReadLine()) != null)
			driver.Execute(line);
	}
}
