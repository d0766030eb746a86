using UnityEngine;

/// <summary>
/// A player's part in a run, with the content the host registers (host/Prefabs.cs): the start of
/// a run, the input a player gives during it, and waits for what it brings.
/// </summary>
public static class RunFixture
{
	const float cFRAME = 1f / 60f;

	/// <summary>Where a finger presses the pause button (the HUD camera's view of it).</summary>
	public static Vector2 PauseButtonScreenPoint
	{
		get { return new Vector2(Screen.width * (0.5f + 3.3f / (10f * Screen.width / Screen.height)), Screen.height * (0.5f + 4.5f / 10f)); }
	}

	// ------------------------------------------------------------ playing

	/// <summary>
	/// After Boot: a returning player's profile (the tutorial, which a first launch plays, already
	/// seen), then Play on the main menu.
	/// </summary>
	public static void Play()
	{
		clGameRefs.pProfileManager.mSetTutorial(false);
		GameTest.Press("NTF_BTN_PLAY");
	}

	public static int LaneOf(Component c)
	{
		return c.transform.position.x < clJumper.cTRACK_MIDDLE_POS_X ? clJumper.cTRACK_LEFT : clJumper.cTRACK_RIGHT;
	}

	/// <summary>A live object of this kind on the road between the z values (ahead of the player).</summary>
	public static T Ahead<T>(float zMin, float zMax) where T : clEnemyBase
	{
		foreach (clEnemyBase e in clGameRefs.pEngine.pScript.enemyFactory.enemyArray)
			if (e is T found && !e.isAvailable && !e.willDie && e.currentState == 0
				&& e.transform.position.z > zMin && e.transform.position.z < zMax)
				return found;
		return null;
	}

	/// <summary>
	/// Runs frames until the condition holds, failing after the given game seconds. The player
	/// jumps a mine, spool or barrel that comes on their lane.
	/// </summary>
	public static void Until(System.Func<bool> condition, float seconds, string what)
	{
		for (float t = 0f; !condition(); t += cFRAME)
		{
			Xunit.Assert.True(t < seconds, "no " + what + " within " + seconds + " s");
			clEnemyBase hazard = (clEnemyBase)Ahead<clEnemy_D>(3f, 6f) ?? (clEnemyBase)Ahead<clEnemy_F>(3f, 6f)
				?? (clEnemyBase)Ahead<clEnemy_B>(3f, 6f) ?? Ahead<clEnemy_C>(3f, 6f);
			if (hazard != null && LaneOf(hazard) == Jumper.playerTrack && Jumper.currentState == clJumper.ePlayerState.RUN)
				Swipe(0f, 200f);
			else
				StandIn.Frame(cFRAME);
		}
	}

	/// <summary>Swipes to the object's lane unless the player is on it, and lets the move end.</summary>
	public static void ToLaneOf(Component c)
	{
		if (Jumper.playerTrack != LaneOf(c)) Swipe(LaneOf(c) == clJumper.cTRACK_LEFT ? -200f : 200f, 0f);
		for (int i = 0; i < 15; i++) StandIn.Frame(cFRAME);
	}

	/// <summary>Waits for a coin ahead, goes to its lane and runs until the player touches it.</summary>
	public static void TouchACoin()
	{
		clCoin coin = null;
		Until(() => (coin = Ahead<clCoin>(10f, 100f)) != null, 10f, "coin");
		ToLaneOf(coin);
		Until(() => coin.willDie, 10f, "coin touched");
	}

	/// <summary>A finger drawn across the screen over three frames and lifted, as the host's swipe.</summary>
	public static void Swipe(float dx, float dy)
	{
		Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
		Input.SetTouches(centre);
		StandIn.Frame(cFRAME);
		Input.SetTouches(centre + new Vector2(dx, dy) * 0.5f);
		StandIn.Frame(cFRAME);
		Input.SetTouches(centre + new Vector2(dx, dy));
		StandIn.Frame(cFRAME);
		Input.SetTouches();
		StandIn.Frame(cFRAME);
	}

	public static clJumper Jumper { get { return clGameRefs.pEngine.pScript.jumper; } }

	/// <summary>Runs frames until the results menu is made (at most the given seconds).</summary>
	public static clSubGameOver WaitForResults(float seconds)
	{
		clSubGameOver results = null;
		for (float t = 0f; t < seconds && results == null; t += cFRAME)
		{
			StandIn.Frame(cFRAME);
			results = Object.FindObjectOfType<clSubGameOver>();
		}
		return results;
	}
}
