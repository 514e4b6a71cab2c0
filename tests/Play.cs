using System;
using System.IO;
using System.Linq;
using com.welverio.socialplugin;
using Xunit;

/// <summary>Drives the game through the host's calls, as typed commands do; no test may print an error.</summary>
static class Play
{
	static StringWriter output;
	static int mark;

	/// <summary>A new launch of the app, then the commands; what it all printed.</summary>
	public static string Start(params string[] commands)
	{
		Console.SetOut(output = new StringWriter());
		mark = 0;
		SocialPlugin.AnswerPaid = false;
		Host.Start();
		return Then(commands);
	}

	/// <summary>The store SKU of the item that the game's IxreLix lists under this name.</summary>
	public static string Sku(string itemName)
	{
		return IxreLix.getInstance.InappItems.First(item => item.itemName == itemName).itemSKU;
	}

	/// <summary>More commands on the same launch; what was printed since the last call.</summary>
	public static string Then(params string[] commands)
	{
		foreach (string command in commands)
		{
			Host.Run(command);
		}
		string printed = output.ToString().Substring(mark);
		mark += printed.Length;
		Assert.DoesNotContain("error:", printed);
		return printed;
	}
}
