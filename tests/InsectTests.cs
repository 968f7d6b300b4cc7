/*
 * Exercises the insects on the windscreen: they spawn after their road sign or are added from
 * level-1 templates, grow, and are then tapped or left to attack. Each case checks what follows
 * for energy, score, combo, kill counts, car health and the cracked glass. Insects reads the live
 * children of the car's Insects layer in child order. Add clones a template into that layer and
 * takes the last child as the new insect. Grown is the point from which the tests expect a tap to
 * land as a HIT rather than a MISS.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InsectTests
{
	/// <summary>
	/// Looked up again on every access, so it always refers to the scene the latest Session built.
	/// </summary>
	static Transform Layer
	{
		get { return Session.Find("Game/Car/Insects").transform; }
	}

	static Insect[] Insects()
	{
		return Layer.Cast<Transform>().Select(t => t.GetComponent<Insect>()).ToArray();
	}

	// A copy of the type, added to the windscreen as its respawn and the Insects bonus do.
	static Insect Add(string type)
	{
		Session.Find<Insect>("Level Switch/Level 1/Insects/" + type).Add(Layer);
		// Relies on the new copy being appended as the layer's last child; otherwise an older
		// insect would be returned.
		return Insects().Last();
	}

	static bool Grown(Insect insect)
	{
		// Only the x scale is checked; the first test sees a new Komar start at 0.1 and waits for
		// it to reach 1.
		return insect.transform.localScale.x >= 1;
	}

	[Fact]
	public void InsectsComeAfterTheirSignAndATapKillsAFullGrownOne()
	{
		Session session = new Session();
		session.Drive();
		session.Run("wait 0.1");
		// Within 0.1 s of Drive exactly one Komar sign is on the road, and no insect may appear
		// for the next 2.5 s.
		Assert.Single(Session.Find("Road Signs").transform.Cast<Transform>(), t => t.name == "Sign Komar(Clone)");
		session.Run("wait 2.5");
		Assert.Empty(Insects());
		Assert.True(session.WaitFor(() => Insects().Length > 0, 10));
		Insect komar = Insects()[0];
		Assert.Equal(InsectType.Komar, komar.type);
		Assert.Equal(0.1f, komar.transform.localScale.x, 2);
		Vector3 start = komar.transform.localPosition;
		session.Run("wait 0.5");
		Assert.NotEqual(start.x, komar.transform.localPosition.x);
		// A tap on an insect that is still small logs MISS and leaves it alive.
		Assert.Contains("MISS", session.Tap(komar.transform.FindChild("Obj")));
		Assert.NotNull(komar);

		Assert.True(session.WaitFor(() => Grown(komar), 5));
		Assert.Same(komar.textureAttack, komar.transform.FindChild("Obj").FindChild("Model").renderer.material.mainTexture);
		float energy = Session.Car.energy;
		string log = session.Tap(komar.transform.FindChild("Obj"));
		Assert.Contains("HIT", log);
		// The expected value is energy - 10 - 0.667 + 0.333, a net loss of about 10.33 for the
		// hit, compared to two decimals.
		Assert.Equal(energy - 10 - 20f / 30 + 2 * 5f / 30, Session.Car.energy, 2);
		Assert.True(komar.transform.FindChild("Obj").FindChild("Parts").gameObject.active);
		Assert.Equal(1, Session.Find<GameManager>("Game").komar);
		Assert.Equal(100, Session.Find<Player>("Game/Car/Player").score);
		LabelSet flyText = Session.Find<LabelSet>("Fly Text(Clone)/Text");
		Assert.Equal(("100", Color.yellow), (flyText.text, flyText.color));
		session.Run("wait 2.1");
		// Unity's == treats a destroyed object as null, so this checks that the insect is gone
		// about two seconds after the kill.
		Assert.True(komar == null);
	}

	[Fact]
	public void HitsTakeAHealthEachAndASecondKillWithinASecondDoublesItsScore()
	{
		Session session = new Session();
		session.Drive();
		Insect muxa = Add("Muxa");
		Insect komar = Add("Komar");
		Assert.True(session.WaitFor(() => Grown(muxa) && Grown(komar), 6));
		session.Tap(muxa.transform.FindChild("Obj"));
		// One tap takes the Muxa from its starting health to 1 and plays "hit1", so it needs a
		// second tap to die.
		Assert.Equal(1, muxa.health);
		Assert.True(muxa.transform.FindChild("Obj").animation.IsPlaying("hit1"));
		session.Tap(muxa.transform.FindChild("Obj"));
		string log = session.Tap(komar.transform.FindChild("Obj"));
		Assert.Contains("HIT", log);
		Assert.Equal("Combo x2", Session.Find<LabelSet>("GUI/Info/Text Info").text);
		// 400 is the Muxa kill's 200 plus the Komar's 100 doubled, because the Komar dies inside
		// the combo window opened by the Muxa kill.
		Assert.Equal(200 + 100 * 2, Session.Find<Player>("Game/Car/Player").score);
		Assert.Equal((1, 1), (Session.Find<GameManager>("Game").muxa, Session.Find<GameManager>("Game").komar));

		Insect bee = Add("Bee");
		Assert.True(session.WaitFor(() => Grown(bee), 6));
		// Waiting 1.1 s lets the combo window close, so the Bee's 500 is taken once: 400 - 500 =
		// -100. The score can go below zero.
		session.Run("wait 1.1");
		session.Tap(bee.transform.FindChild("Obj"));
		Assert.Equal(400 - 500, Session.Find<Player>("Game/Car/Player").score);
		Assert.Contains(Engine.Objects, go => go.name == "Fly Text(Clone)" && go.transform.FindChild("Text").GetComponent<LabelSet>().color == Color.red);
	}

	[Fact]
	public void TheWeaponCostsEnergyAndHitsNothingUnderItsCost()
	{
		Session session = new Session();
		session.Drive();
		Insect komar = Add("Komar");
		Assert.True(session.WaitFor(() => Grown(komar), 6));
		float energy = Session.Car.energy;
		string log = session.Run("hold 640 700 1");
		Assert.DoesNotContain("HIT", log);
		// Holding for a second costs energy - 10 - 20.667 + 5.333, about 25.33 in all, compared to
		// one decimal.
		Assert.Equal(energy - 10 - 20 * 31f / 30 + 32 * 5f / 30, Session.Car.energy, 1);

		// 9 is below the shot's cost, so the tap must not hit and the Komar keeps its 1 health.
		Session.Car.energy = 9;
		log = session.Tap(komar.transform.FindChild("Obj"));
		Assert.DoesNotContain("HIT", log);
		Assert.Equal(1, komar.health);
	}

	[Fact]
	public void AnUnswattedInsectAttacksTheGlassAndABeeFliesOff()
	{
		Session session = new Session();
		session.Drive();
		Insect muxa = Add("Muxa");
		Insect bee = Add("Bee");
		Assert.True(session.WaitFor(() => muxa.transform.FindChild("Obj").animation.IsPlaying("atack"), 15));
		// The attack starts only once the insect has come within z 15 of the glass.
		Assert.True(muxa.transform.localPosition.z <= 15);
		Assert.True(session.WaitFor(() => muxa == null, 2));
		Car car = Session.Car;
		// The attack takes 15 health; the bar shows it as 0.85 after a further frame.
		Assert.Equal(85, car.health);
		session.Run("wait 0.1");
		Assert.Equal(0.85f, car.barHealth.barValue, 3);
		Transform blood = Session.Find("Game/Car/Glass/Blood Plane").transform.Cast<Transform>().Single();
		Vector3 toCamera = Camera.mainCamera.transform.position - blood.position;
		// A positive dot product means the decal's forward axis points within 90 degrees of the
		// camera direction.
		Assert.True(Vector3Dot(blood.rotation * Vector3.forward, toCamera) > 0);
		Assert.True(Session.Find("Game/Car/Glass").audio.isPlaying);
		Glass glass = Session.Find<Glass>("Game/Car/Glass");
		// The quarter is found by its damage value of 15 rather than by index.
		int quarter = System.Array.FindIndex(glass.damageGlasses, d => d == 15);
		Assert.Equal("crack 1", glass.glasses[quarter].material.name);
		Assert.True(bee == null || bee.removing);
	}

	/// <summary>
	/// A plain dot product: the sum of the products of the matching components.
	/// </summary>
	static float Vector3Dot(Vector3 a, Vector3 b)
	{
		return a.x * b.x + a.y * b.y + a.z * b.z;
	}

	[Fact]
	public void DamageCracksTheQuarterItHitsByStage()
	{
		Session session = new Session();
		session.Drive();
		Glass glass = Session.Find<Glass>("Game/Car/Glass");
		Transform blood = Session.Find("Blood").transform;
		float[][] points = { new float[] { 300, 600 }, new float[] { 1000, 600 }, new float[] { 300, 380 }, new float[] { 1000, 100 } };
		int[] damages = { 15, 25, 45, 65 };
		// Each ray is taken 15 units out from the camera through a screen point. Damages 15, 25,
		// 45 and 65 land in quarters 0 to 3, one quarter per point.
		for (int i = 0; i < 4; i++)
		{
			Ray ray = Camera.mainCamera.ScreenPointToRay(new Vector3(points[i][0], points[i][1], 0));
			EventDispatcher.Damage_Event(damages[i], ray.origin + ray.direction * 15, blood);
			Assert.Equal(damages[i], glass.damageGlasses[i]);
		}
		Assert.Equal(new[] { "crack 1", "crack 2", "crack 3", "crack 4" }, glass.glasses.Select(g => g.material.name));
		// Quarter 3 goes from 65 to 95 and moves from "crack 4" to "crack 5".
		EventDispatcher.Damage_Event(30, Camera.mainCamera.ScreenPointToRay(new Vector3(1000, 100, 0)).origin + Camera.mainCamera.ScreenPointToRay(new Vector3(1000, 100, 0)).direction * 15, blood);
		Assert.Equal("crack 5", glass.glasses[3].material.name);
	}

	[Fact]
	public void TheComboWindowClosesASecondAfterTheFirstKill()
	{
		Session session = new Session();
		session.Drive();
		session.Run("wait 1");
		EventDispatcher.InsectDie_Event(InsectType.Komar);
		Assert.Equal(1, GameManager.combo);
		session.Run("wait 0.5");
		EventDispatcher.InsectDie_Event(InsectType.Komar);
		Assert.Equal(2, GameManager.combo);
		// The third kill comes 1.1 s after the first, so the count restarts at 1. The window runs
		// from the first kill, not the latest one.
		session.Run("wait 0.6");
		EventDispatcher.InsectDie_Event(InsectType.Komar);
		Assert.Equal(1, GameManager.combo);
	}
}
