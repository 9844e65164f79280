using System;
using System.Diagnostics;
using System.Linq;
using Xunit;

// Each test plays the start's scenes from typed lines and reads the last status line.
public class GameTests {
	static string Play(params string[] lines) {
		Program.Begin();
		return On(lines);
	}

	static string On(params string[] lines) => lines.Select(Program.Play).ToList().Last() + " ";

	[Fact]
	public void StartLoadsTheIntro() => Assert.StartsWith("scene=1 ", Play("click StartGame 1"));

	[Fact]
	public void CreditsRollThenHideAndGoBack() {
		Assert.EndsWith("credits=-298.00 ", Play("click StartCredits"));
		Assert.EndsWith("credits=2.00 ", On("x300"));
		Assert.EndsWith("credits=off ", On("x300"));
		Assert.EndsWith("credits=-298.00 ", On("click StartCredits"));
	}

	[Fact]
	public void ExitQuitsTheProgram() {
		using Process game = Process.Start(new ProcessStartInfo("dotnet", AppContext.BaseDirectory + "Game.dll") { RedirectStandardInput = true, RedirectStandardOutput = true });
		game.StandardInput.Write("x5\nclick ExitGame\nx5\n");
		game.StandardInput.Close();
		Assert.EndsWith("off\nquit\n", game.StandardOutput.ReadToEnd());
		game.WaitForExit();
		Assert.Equal(0, game.ExitCode);
	}

	[Fact]
	public void IntroLoadsTheLevelInStay() {
		Assert.EndsWith("camera=Intro ", Play("click StartGame 1", "x170"));
		Assert.StartsWith("scene=2 ", On("x20"));
	}
}
