/*
 * Forwards each echoed stdin line to HostPlayer.Command until it returns false or input ends.
 */
using System;

static class Program {
	static void Main() {
		HostPlayer.Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			if (!HostPlayer.Command(line)) break;
		}
	}
}
