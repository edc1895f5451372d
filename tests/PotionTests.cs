/*
 * Builds the potion screen in Potion, then plays it through. Opening the dropper tray shows a
 * popup with three bar items, and the matching shelf items are dropped into the beaker. The stick
 * then mixes, the beaker tilts into the cup, and the dropper cleans two dirt spots. Fields keep
 * every object, so tests can move items directly and check parents, tags, image alpha and tween
 * state. Static counters and flags in the scripts are set before Potion, so each test starts from
 * a known point.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PotionTests : Scene
{
	ToolLockCount lc;
	GameObject tray, mv, cap, popup, bar, bg, shelf, table, beaker, bc, stick, cup, mix, tilt;
	GameObject[] items = new GameObject[7], bars = new GameObject[3], jars = new GameObject[8];
	ParticleSystem pm;
	RandomNumberGen rng;
	DropperTouchTools dt;

	static TweenPosition TP(GameObject go, float x, float y)
	{
		TweenPosition t = Tween<TweenPosition>(go);
		// from is read from the current local position, so the object must be placed before TP is
		// called.
		t.from = go.transform.localPosition;
		t.to = new Vector3(x, y, 0);
		return t;
	}

	void Potion()
	{
		MyUtils.SetBool(Constants.SFX_KEY_SOUND, true);
		(lc = Managers()).globalLockNo = 1;
		tray = Obj("tray", null, "Untagged", 0, -400);
		mv = Box(Obj("mv", tray, "TrayDropperTag"), 50, true);
		cap = Obj("cap", tray);
		dt = tray.AddComponent<DropperTouchTools>();
		dt.GameManager = lc.gameObject; dt.movingDropperGO = mv; dt.capGO = cap; dt.imageLockNo = 1;
		HandlingTags ht = new GameObject("tags").AddComponent<HandlingTags>();
		TP(popup = Obj("popup"), 0, 50).duration = 0.3f;
		TP(bar = Obj("bar"), 0, 300);
		for (int i = 0; i < 3; i++) Tween<TweenScale>(bars[i] = Obj("b", bar));
		Img(bg = Obj("bg")).enabled = false;
		shelf = Obj("shelf", null, "Untagged", 0, 200);
		for (int i = 0; i < 7; i++)
		{
			// Shelf items sit at x = i * 100 - 300, from -300 to 300, each tagged with its index.
			// returnPosition copies these positions.
			items[i] = Box(Obj("shelfItem-" + i, shelf, "ShelfItemTag" + i, i * 100 - 300), 50, true);
			Tween<TweenScale>(items[i]); Tween<TweenRotation>(items[i]);
			Obj("swirl", items[i]).AddComponent<ParticleSystem>();
		}
		ht.ShelfObjects = items; ht.dropperPopup = popup; ht.bar = bar; ht.TransBg = bg;
		rng = new GameObject("rng").AddComponent<RandomNumberGen>();
		rng.barObj1 = bars[0]; rng.barObj2 = bars[1]; rng.barObj3 = bars[2]; rng.imageLocation = "bar/";
		for (int i = 0; i < 8; i++) jars[i] = Obj("jarItem-" + i);
		table = Obj("table", null, "Untagged", 0, -100);
		TP(beaker = Box(Obj("beaker", table)), 300, 0);
		bc = Box(Obj("bc", beaker, "beakerCollider"));
		// The stick starts off to the left at -600 under a holder and tweens to (0, -100).
		stick = Box(Obj("stick", Obj("holder"), "StickTag", -600, -100), 50, true);
		stick.AddComponent<Animator>().enabled = false;
		Tween<TweenRotation>(stick);
		TP(stick, 0, -100);
		ShelfItemBeakerCollisionScript sb = bc.AddComponent<ShelfItemBeakerCollisionScript>();
		sb.jarItems = jars; sb.shelf = shelf; sb.stick = stick;
		sb.returnPosition = items.Select(o => o.transform.localPosition).ToArray();
		bc.AddComponent<StickCollisionScript>().jarMixture = mix = Obj("mix");
		Img(tilt = Obj("tilt")).enabled = false;
		pm = new GameObject("pm").AddComponent<ParticleSystem>();
		// The cup starts at x = 600 and tweens to 300.
		TP(cup = Box(Obj("cup", null, "DropperCupTag", 600, -100), 50, true), 300, -100);
		DropperCollisionScript dc = cup.AddComponent<DropperCollisionScript>();
		dc.particleMixtureGO = pm.gameObject; dc.jarMixtureGO = mix; dc.jarMixtureTiltGO = tilt; dc.tableGO = table;
		dc.dropperPopupGO = popup; dc.TransBg = bg; dc.dropperTrayGO = tray;
		Host.Run(Time.deltaTime);
	}

	static void Until(Func<bool> done)
	{
		// Gives up after 1000 frames, so a stage that never arrives fails at the next assert
		// instead of hanging.
		for (int i = 0; i < 1000 && !done(); i++) Host.Run(Time.deltaTime);
	}

	[Fact]
	public void J17_PotionOfTheBarItemsFillsTheDropper()
	{
		// Setting itemCount to 2 replays a visit left part-way. The random picks are then expected
		// to be two distinct numbers below 6, with the third fixed at 6.
		Left<ShelfItemBeakerCollisionScript>("itemCount", 2);
		Potion();
		// Within 3.5 s of touching the tray, the popup is at y = 50, the bar at 300, and the
		// backdrop is shown.
		dt.BeginDrag();
		Host.Run(3.5f);
		Assert.True(popup.transform.localPosition.y == 50 && bar.transform.localPosition.y == 300 && Img(bg).enabled);
		int[] n = { rng.randomNo1, rng.randomNo2, rng.randomNo3 };
		Assert.True(n[0] != n[1] && n[0] < 6 && n[1] < 6 && n[2] == 6);
		Assert.Equal(3, bars.Select(o => o.transform.localPosition.x).Distinct().Count());
		for (int i = 0; i < 3; i++)
		{
			// Bar item i is named barItem-n with sprite bar/n. Placing shelf item n on the beaker
			// collider makes it the collider's child, shows jar n and dims the bar item to 0.5.
			// Within 3.4 s it is back on the shelf at n * 100 - 300.
			Transform item = items[n[i]].transform;
			Assert.True(bars[i].name == "barItem-" + n[i] && Img(bars[i]).sprite.name == "bar/" + n[i]);
			item.position = bc.transform.position;
			Host.Run(Time.deltaTime);
			Assert.True(item.parent == bc.transform && Img(jars[n[i]]).crossFadeAlpha == 1 && Img(bars[i]).crossFadeAlpha == 0.5f);
			Host.Run(3.4f);
			Assert.True(item.parent == shelf.transform);
			Assert.Equal(n[i] * 100 - 300, item.localPosition.x, 3);
		}
		// After the third item, the stick enters the beaker and the mix shows. Then the beaker
		// tilts over the cup with particles and liquid sound. Finally the tray becomes draggable
		// again and the beaker is back on the table at x = 139.
		Until(() => stick.GetComponent<TweenRotation>().enabled);
		Assert.True(stick.transform.parent == beaker.transform && Img(mix).crossFadeAlpha == 1);
		Until(() => Img(tilt).enabled);
		Assert.True(beaker.transform.parent == cup.transform && pm.isPlaying && Sound.liquid.isPlaying);
		Assert.True(stick.GetComponent<Animator>().GetBool("StickBackBool"));
		Until(() => tray.tag == "TrayDropperTag");
		Assert.True(iTween.Count(tray) == 1 && beaker.transform.parent == table.transform && DropperTouchTools.isMovingDropperAllow);
		Assert.Equal(139, beaker.transform.localPosition.x, 3);
		Assert.False(popup.transform.localPosition.y != 0 || Img(bg).enabled || pm.isPlaying);
	}

	[Fact]
	public void J17_ShelfItemNotOnTheBarIsIgnoredByTheBeaker()
	{
		Potion();
		// k is the first index below 6 that is not one of the first two picks, so it is not on the
		// bar.
		int k = Enumerable.Range(0, 6).First(i => i != rng.randomNo1 && i != rng.randomNo2);
		items[k].transform.position = bc.transform.position;
		Host.Run(0.5f);
		Assert.True(items[k].transform.parent == shelf.transform && items[k].tag == "ShelfItemTag" + k);
		Assert.Equal(0, Img(jars[k]).crossFadeAlpha);
	}

	[Fact]
	public void J18_DropperFourDropsOnEachDirtThenNextTool()
	{
		DropperPointerDown.pointerCount = 3; // taps made before the player left
		// Both drop flags are static and are reset, so an earlier run cannot leave a dirt spot
		// marked done.
		DropperOuterCollisionScript.isDrop1Done = DropperOuterCollisionScript.isDrop2Done = false;
		Potion();
		DropperPointerDown dp = mv.AddComponent<DropperPointerDown>();
		dp.trayDropper = tray; dp.capDropper = cap;
		GameObject[] dirt = new GameObject[2], hint = new GameObject[2];
		for (int j = 0; j < 2; j++)
		{
			dirt[j] = Obj("dirt", null, "Untagged", j * 300 - 150, -250);
			Box(Obj("outer", dirt[j], "DropperCollideTag")).AddComponent<DropperOuterCollisionScript>();
			Img(hint[j] = Obj("hint", dirt[j])).enabled = false;
			// Each dirt spot has an outer trigger, its child 0, and 50 to the right a
			// dropCollider1 or dropCollider2.
			Box(Obj("dropCollider" + (j + 1), dirt[j], "DropCollideTag", 50)).AddComponent<DropperOuterCollisionScript>();
		}
		dt.hint1GO = hint[0]; dt.hint2GO = hint[1];
		dt.BeginDrag(); // the first touch opens the potion popup; J17 then leaves the tray tagged
		Host.Run(4);
		tray.tag = "TrayDropperTag";
		DropperTouchTools.isMovingDropperAllow = true;
		Drop(tray, -300, -100); // let go off the nose: the way back crosses the left dirt
		Host.Run(0.5f);
		Assert.True(mv.transform.parent == tray.transform && Img(cap).enabled && tray.tag == "TrayDropperTag");
		for (int j = 0; j < 2; j++)
		{
			dt.BeginDrag();
			Assert.True(Img(mv).enabled && !Img(cap).enabled && Img(hint[j]).enabled);
			Host.Pointer(dirt[j].transform.position.x, -250);
			dt.Drag();
			Host.Run(0.2f);
			dt.EndDrag();
			Assert.Equal(dirt[j].transform.GetChild(0), mv.transform.parent);
			// Each of four taps puts a dropGO under the dropper and lowers the dirt's alpha by
			// 0.25: 0.75, 0.5, 0.25, 0. The hint then hides, and a fifth tap returns the dropper
			// to the tray with the cap shown.
			for (int k = 1; k <= 4; k++)
			{
				dp.PointerDown();
				Host.Run(0.1f);
				Assert.Equal(mv.transform, GameObject.Find("dropGO").transform.parent);
				Assert.Equal(1 - 0.25f * k, Img(dirt[j]).color.a, 3);
				Host.Run(0.2f);
			}
			Assert.False(Img(hint[j]).enabled);
			dp.PointerDown();
			Host.Run(0.8f);
			Assert.True(mv.transform.parent == tray.transform && Img(cap).enabled && !Img(mv).enabled);
		}
		// Cleaning both spots raises globalLockNo from 1 to 2.
		Assert.Equal(2, lc.globalLockNo);
	}
}
