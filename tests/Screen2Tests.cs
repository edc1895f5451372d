/*
 * Tests for screen two that drive clip, shower, ear bud, tissue, pin and salt tools by sending
 * drag messages and advancing the host clock, then assert on positions, image state, sounds,
 * particles and the lock counter. Clips builds the clip scene, and Tool builds one tray whose
 * moving child carries the collider. Dirt builds the targets. Drop, Move and Rub play pointer
 * gestures and advance one frame per pointer step so collisions are handled before the next step.
 * The instance fields hold the objects a test builds so its asserts can reach them, and xUnit
 * creates a fresh class instance for each test.
 */
using UnityEngine;
using Xunit;

public class Screen2Tests : Scene
{
	/// <summary>
	/// Taken from Managers(); tests read globalLockNo to see whether finishing a tool advanced the
	/// lock from 1 to 2.
	/// </summary>
	ToolLockCount lc;
	GameObject tray, other, nose, hint, mv;
	ParticleSystem ps;
	/// <summary>
	/// a and b hold the ClipA and ClipB moving parts of tray clips 1 to 4 by index; icons are the
	/// three video icons handed to the VideoLockManager.
	/// </summary>
	GameObject[] a = new GameObject[4], b = new GameObject[4], icons = new GameObject[3];
	ClipCollisionScript c1;

	void Clips()
	{
		// Set before any component is added, so every component created below sees character 2.
		Constants.CHAR_NO = 2;
		lc = Managers();
		new GameObject("anim").AddComponent<TrayAnimation>();
		new GameObject("gm").AddComponent<GameManagerScreen2>();
		new GameObject("ads").AddComponent<AdsController>();
		Tween<TweenPosition>(tray = Obj("bottomClipTray")).to = Vector3.one * 100;
		Tween<TweenPosition>(other = Obj("other")).to = Vector3.one * 100;
		Tween<TweenScale>(nose = Obj("nose")).to = Vector3.one * 2;
		hint = Obj("hint");
		for (int i = 0; i < 4; i++)
		{
			// Trays sit at x 0, 100, 200 and 300 and y -300; only clip A of the first tray starts
			// tagged TrayClip1Tag, while every clip B is tagged TrayClip2Tag with its image
			// hidden.
			GameObject t = Obj("trayClip" + (i + 1), null, "Untagged", i * 100, -300);
			a[i] = Clip(t, i + 1 + "ClipA", i == 0 ? "TrayClip1Tag" : "Untagged");
			Img(b[i] = Clip(t, i + 1 + "ClipB", "TrayClip2Tag")).enabled = false;
		}
		VideoLockManager v = new GameObject("video").AddComponent<VideoLockManager>();
		for (int i = 0; i < 3; i++) icons[i] = Obj("icon");
		v.videoIcon = icons;
		v.toolToUnlock = a[0];
		// Two nose colliders at x -200 and 200 share the same clip arrays and trays; c1 is kept so
		// J10 can check that a dropped clip is reparented under it.
		c1 = Nose("ClipCollideTag1", -200);
		Nose("ClipCollideTag2", 200);
	}

	GameObject Clip(GameObject t, string name, string tag)
	{
		GameObject c = Box(Obj("moving" + name, t, tag), 50, true);
		ClipTouchTools ct = c.AddComponent<ClipTouchTools>();
		ct.hint1GO = ct.hint2GO = hint;
		return c;
	}

	ClipCollisionScript Nose(string tag, float x)
	{
		ClipCollisionScript c = Box(Obj("clip", null, tag, x)).AddComponent<ClipCollisionScript>();
		c.nose = nose; c.Clip1 = a; c.Clip2 = b; c.clipTray = tray; c.otherToolTray = other; c.hint1GO = c.hint2GO = hint;
		return c;
	}

	/// <summary>
	/// One complete gesture: BeginDrag, a single move to (x, 0) with one frame, then EndDrag; arg
	/// is passed as the parameter of both messages, and J10 uses false for clip A and true for clip
	/// B.
	/// </summary>
	static void Drop(GameObject tool, float x, object arg = null)
	{
		tool.SendMessage("BeginDrag", arg);
		Move(tool, x, 0);
		tool.SendMessage("EndDrag", arg);
	}

	static void Move(GameObject tool, float x, float y)
	{
		// The pointer is placed before Drag is sent, so the tool follows this position, and the
		// frame run afterwards lets the collision scripts react.
		Host.Pointer(x, y);
		tool.SendMessage("Drag", null);
		Host.Run(Time.deltaTime);
	}

	/// <summary>
	/// BeginDrag is sent once and EndDrag never, so the tool stays held; each of the n touches goes
	/// in over the dirt's x and then out to (0, 300).
	/// </summary>
	static void Rub(GameObject tool, Component dirt, int n)
	{
		tool.SendMessage("BeginDrag", null);
		for (int i = 0; i < n; i++) { Move(tool, dirt.transform.position.x, 0); Move(tool, 0, 300); }
	}

	// An unlocked tray with TouchTools; its moving image mv carries the collider, an Animator and a child with particles.
	GameObject Tool(string tag)
	{
		// Level, sound and lock number are set before the tray exists; lock 1 matches imageLockNo
		// 1, and tests expect 2 once the tool's work is done.
		Constants.LEVEL_NO = 21;
		MyUtils.SetBool(Constants.SFX_KEY_SOUND, true);
		lc = Managers();
		lc.globalLockNo = 1;
		GameObject t = Obj("tray", null, "Tool", 0, -300);
		TouchTools tt = t.AddComponent<TouchTools>();
		tt.GameManager = lc.gameObject; tt.imageLockNo = 1; tt.returnPosition = t.transform.position;
		mv = Box(Obj("moving", t, tag), 50, true);
		mv.AddComponent<Animator>().enabled = false;
		// Particle child of the moving image; tests assert it plays while the salt works and stops
		// when the shower finishes.
		ps = Obj("p", mv).AddComponent<ParticleSystem>();
		return t;
	}

	static T Dirt<T>(string name, string tag, float x = 0) where T : Component, new()
	{
		// Each target gets a "hint" child, and the requested collision component is returned so
		// the test can wire its fields.
		GameObject d = Box(Obj(name, null, tag, x));
		Obj("hint", d);
		return d.AddComponent<T>();
	}

	/// <summary>
	/// True when finish particle i of the ParticlesManager is playing, which marks dirt i as done.
	/// </summary>
	static bool Fin(int i) => Object.FindObjectOfType<ParticlesManager>().finishParticles[i].GetComponent<ParticleSystem>().isPlaying;
	static float A(Component c) => Img(c.gameObject).color.a;

	[Fact]
	public void J10_ClipsAThenBOnTheNose()
	{
		Clips();
		// After 0.9 s the tray tween is still off; b[3] only shows its image once ChangeImages is
		// sent to it.
		Host.Run(0.9f);
		b[3].SendMessage("ChangeImages", null);
		Assert.True(Img(b[3]).enabled);
		Assert.False(tray.GetComponent<TweenPosition>().enabled);
		Host.Run(1.2f);
		Assert.Equal(100, tray.transform.localPosition.y);
		// Clip A on the left nose is parented to c1 and reveals the next B image, b[2]; clip B on
		// the right then untags every B clip.
		Drop(a[0], -200, false);
		Assert.True(a[0].transform.parent == c1.transform && Img(b[2]).enabled);
		Drop(b[0], 200, true);
		Assert.All(b, c => Assert.Equal("Untagged", c.tag));
		// After three seconds the nose has tweened to scale 2 and the trays have swapped places,
		// while the lock counter stays at 1.
		Host.Run(3);
		Assert.Equal(2, nose.transform.localScale.x);
		Assert.Equal(0, tray.transform.localPosition.y);
		Assert.Equal(100, other.transform.localPosition.y);
		Assert.Equal(1, lc.globalLockNo);
	}

	[Fact]
	public void J11_VideoUnlocksAClipASkippedOneDoesNot()
	{
		Clips();
		Host.Run(0.1f);
		VideoLockManager v = Object.FindObjectOfType<VideoLockManager>();
		// Icon 3 plays the rewarded video; the next result is then set to Skipped before icon 2 is
		// pressed.
		v.VideoIconPointerDown(3);
		Host.Run(1.6f);
		Assert.Contains("rewardedVideo", AdNetwork.shown);
		AdNetwork.nextVideoResult = AdNetwork.Result.Skipped;
		v.VideoIconPointerDown(2);
		Host.Run(1.6f);
		// The second pass undoes the unlock, then adds a new ClipTouchTools and runs one frame,
		// expecting the start to hide icon 1 and retag a[2] again while icon 0 and a[1] stay as
		// they were.
		for (int pass = 0; pass < 2; pass++)
		{
			Assert.True(!icons[1].activeSelf && a[2].tag == "TrayClip1Tag");
			Assert.True(icons[0].activeSelf && a[1].tag == "Untagged");
			a[2].tag = "Untagged";
			icons[1].SetActive(true);
			ClipTouchTools ct = a[3].AddComponent<ClipTouchTools>(); // the screen's next start
			ct.hint1GO = ct.hint2GO = hint;
			Host.Run(Time.deltaTime);
		}
	}

	[Fact]
	public void J12_ShowerHeldOverTwoDirts()
	{
		Left<ShowerCollisionScript>("showerCount", 1);
		GameObject t = Tool("TrayShowerTag"), cap = Obj("cap");
		// The dropper cap starts invisible and must be fully opaque once both dirts are washed.
		Img(cap).color = new Color(1, 1, 1, 0);
		ShowerCollisionScript d1 = Dirt<ShowerCollisionScript>("d", "ShowerColliderTag", -100), d2 = Dirt<ShowerCollisionScript>("d", "ShowerColliderTag", 100);
		foreach (ShowerCollisionScript d in new[] { d1, d2 }) { d.trayShower = t; d.dropperCap = cap; d.returnPosition = t.transform.position; }
		Host.Run(Time.deltaTime);
		t.SendMessage("BeginDrag", null);
		Move(t, -100, 0);
		Host.Run(0.5f);
		Assert.True(A(d1) < 1 && Sound.shower.isPlaying);
		// Moving off the dirt to (0, 300) stops the shower sound, and returning restarts the
		// fading.
		Move(t, 0, 300);
		Assert.False(Sound.shower.isPlaying);
		Move(t, -100, 0);
		Host.Run(5);
		// Finishing the first dirt alone leaves the lock at 1; the second one completes the tool.
		Assert.Equal(1, lc.globalLockNo);
		Move(t, 100, 0);
		Host.Run(5);
		Assert.True(Fin(0) && !Sound.shower.isPlaying && !ps.isPlaying);
		Assert.Equal(-300, t.transform.position.y);
		Assert.Equal(2, lc.globalLockNo);
		Assert.Equal(1, Img(cap).color.a);
	}

	[Fact]
	public void J13_EarBudCleansThreeDirts()
	{
		Left<EarBudCollisionScript>("budDirtCount", 2);
		GameObject t = Tool("TrayBudTag");
		EarBudCollisionScript[] d = new EarBudCollisionScript[3];
		for (int i = 0; i < 3; i++) (d[i] = Dirt<EarBudCollisionScript>("earBudDirt" + (i + 1), "BudCollideTag", i * 100 - 100)).returnPosition = Vector3.one * 9;
		Host.Run(Time.deltaTime);
		Rub(t, d[0], 1);
		// One touch takes alpha from 1 to 0.93. The first dirt gets 1 + 13 = 14 touches and the
		// other two get 14 each, which are enough to finish all three.
		Assert.Equal(0.93f, A(d[0]), 3);
		Rub(t, d[0], 13);
		Rub(t, d[1], 14);
		Rub(t, d[2], 14);
		Host.Run(0.5f);
		Assert.True(Fin(0) && Fin(1) && Fin(2) && !Img(mv).enabled);
		// The moving image ends at the dirts' returnPosition y of 9 with its image hidden.
		Assert.Equal(9, mv.transform.localPosition.y);
		Assert.Equal(2, lc.globalLockNo);
	}

	[Fact]
	public void J14_TissueCleansTwoDirtsOnScreen2()
	{
		Left<TissueDirtCollisionScript>("tissueDirtCount", 1);
		GameObject t = Tool("TrayTissueTag");
		TissueDirtCollisionScript d1 = Dirt<TissueDirtCollisionScript>("tissueDirt1", "TissueScreen2CollideTag", -100);
		TissueDirtCollisionScript d2 = Dirt<TissueDirtCollisionScript>("tissueDirt2", "TissueScreen2CollideTag", 100);
		Host.Run(Time.deltaTime);
		Rub(t, d1, 1);
		// One touch fades tissue dirt from 1 to 0.95; the first dirt alone completing does not
		// advance the lock.
		Assert.Equal(0.95f, A(d1), 3);
		Assert.True(Sound.tissue.isPlaying);
		Rub(t, d1, 21);
		Assert.True(Fin(0) && lc.globalLockNo == 1);
		Rub(t, d2, 22);
		Host.Run(0.5f);
		// After the second dirt the tray is untagged, so it cannot be dragged again, and the lock
		// moves to 2.
		Assert.True(Fin(1) && !Sound.tissue.isPlaying && t.tag == "Untagged" && !Img(mv).enabled);
		Assert.Equal(2, lc.globalLockNo);
	}

	[Fact]
	public void J15_PinBurstsTheBubble()
	{
		GameObject t = Tool("TrayPinTag"), smash = Obj("smash"), d1 = Obj("d"), d2 = Obj("d");
		Img(smash).enabled = false;
		BubbleCollisionScript bubble = Dirt<BubbleCollisionScript>("bubble", "PinCollideTag");
		bubble.bubbleSmashGO = smash; bubble.trayPin = t; bubble.bubbleDirt1GO = d1; bubble.bubbleDirt2GO = d2;
		TweenScale s1 = Tween<TweenScale>(d1), s2 = Tween<TweenScale>(d2);
		Host.Run(Time.deltaTime);
		Drop(t, 0);
		// Dropping the pin on the bubble starts the burst sound and the moving part's Animator at
		// once.
		Assert.True(Sound.bubbleBurst.isPlaying && mv.GetComponent<Animator>().enabled);
		Host.Run(0.5f);
		// Half a second later the bubble is hidden, the smash image shows while fading to alpha 0,
		// and both dirt tweens run.
		Assert.True(!Img(bubble.gameObject).enabled && Img(smash).enabled && s1.enabled && s2.enabled);
		Assert.Equal(0, Img(smash).crossFadeAlpha);
		Host.Run(0.7f);
		Assert.Equal(-259, t.transform.position.x, 3);
		Assert.True(Img(t).enabled && !Img(mv).enabled && lc.globalLockNo == 2);
		Host.Run(1.4f);
		// The smash image is hidden only after a further 1.4 s.
		Assert.False(Img(smash).enabled);
	}

	[Fact]
	public void J16_SaltMakesTheNoseSneeze()
	{
		GameObject t = Tool("TraySaltTag"), n = Obj("nose"), splash = Obj("splash");
		TweenScale tw = Tween<TweenScale>(splash);
		SaltCollisionScript s = Dirt<SaltCollisionScript>("salt", "SaltCollideTag");
		s.traySalt = t; s.nose = n; s.sneezeSplash = splash; s.returnPos = t.transform.position;
		Host.Run(Time.deltaTime);
		Drop(t, 0);
		Assert.True(mv.GetComponent<Animator>().enabled);
		Host.Run(2.6f);
		// After 2.6 s the sneeze is underway with the nose at scale 1.3, but the lock is still 1.
		Assert.True(ps.isPlaying && Sound.sneeze.isPlaying && tw.enabled && lc.globalLockNo == 1);
		Assert.Equal(1.3f, n.transform.localScale.x, 3);
		Host.Run(3.6f);
		Assert.True(Img(splash).crossFadeAlpha == 0 && !Img(splash).enabled && Img(t).enabled);
		// The splash has faded and been hidden, and the tray has returned to y -300 before the
		// lock advances.
		Assert.Equal(-300, t.transform.position.y, 3);
		Assert.Equal(2, lc.globalLockNo);
	}
}
