// The start: does the Unity player's part. Builds LogoScene, then runs the typed commands.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Shell shell = new Shell(args);
		string line;
		while (!shell.Finished && (line = Console.ReadLine()) != null) shell.Run(line);
		shell.Run("quit");
		return 0;
	}
}
