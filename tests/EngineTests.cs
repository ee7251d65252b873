// The rules the engine stand-in must keep for the game's scripts.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class zaznam : MonoBehaviour
{
	/// <summary>
	/// Static, so it outlives each test's objects. The EngineTests constructor clears it before
	/// every test; without that, entries from earlier tests would break the exact-order checks.
	/// </summary>
	public static List<string> udalosti = new List<string>();
	/// <summary>
	/// odkaz and zoznam exist only to be read after Instantiate. References into the copied tree
	/// must point at the clone's children, and references outside it stay as they were.
	/// </summary>
	public GameObject odkaz;
	public List<Transform> zoznam = new List<Transform>();
	void Awake() => udalosti.Add(name + " Awake");
	void Start() => udalosti.Add(name + " Start");
	void Update() => udalosti.Add(name + " Update");
	/// <summary>
	/// Trigger messages log the other collider's name, giving entries such as "ciel enter rex".
	/// </summary>
	void OnTriggerEnter2D(Collider2D c) => udalosti.Add(name + " enter " + c.name);
	void OnTriggerExit2D(Collider2D c) => udalosti.Add(name + " exit " + c.name);
}

public class EngineTests
{
	/// <summary>
	/// The log is cleared after hra.nova, so each test starts with an empty list.
	/// </summary>
	public EngineTests() { hra.nova(); zaznam.udalosti.Clear(); }

	[Fact]
	public void Instantiate_copies_the_tree_and_points_references_into_the_copy()
	{
		GameObject a = Host.make("auto", typeof(zaznam));
		GameObject kolo = Host.make("auto/kolo");
		GameObject von = Host.make("von");
		zaznam z = a.GetComponent<zaznam>();
		z.odkaz = kolo; z.zoznam.Add(kolo.transform); z.zoznam.Add(von.transform);

		// Cloning the component clones its whole GameObject tree at x 5. The child kolo then reads
		// world x 5 below because it moves with its cloned parent.
		zaznam k = Object.Instantiate(z, new Vector3(5, 0, 0), Quaternion.identity);

		Assert.Equal("auto(Clone)", k.name);
		Assert.Equal(k.transform.Find("kolo").gameObject, k.odkaz);
		Assert.Equal(k.transform.Find("kolo"), k.zoznam[0]);
		// von lies outside the copied tree, so the clone keeps the very same Transform.
		Assert.Equal(von.transform, k.zoznam[1]);
		Assert.Equal(5f, k.transform.Find("kolo").position.x);
		// No frame has passed, so Awake ran inside Instantiate itself, under the clone's name.
		Assert.Contains("auto(Clone) Awake", zaznam.udalosti);
	}

	[Fact]
	public void Find_takes_paths_and_Transform_Find_sees_inactive_children()
	{
		Host.make("Canvas/levelky/levs");
		GameObject skryty = Host.make("Canvas/failed/buttons");
		// Deactivating the parent leaves the child's own flag set. It still hides the child from
		// the hierarchy and from GameObject.Find, though Transform.Find still reaches it.
		GameObject.Find("Canvas/failed").SetActive(false);

		Assert.NotNull(GameObject.Find("Canvas/levelky/levs"));
		Assert.NotNull(GameObject.Find("levelky/levs"));
		Assert.Null(GameObject.Find("buttons"));
		Assert.Equal(skryty.transform, GameObject.Find("Canvas").transform.Find("failed/buttons"));
		Assert.False(skryty.activeInHierarchy);
		Assert.True(skryty.activeSelf);
	}

	[Fact]
	public void Destroyed_objects_equal_null_after_the_frame()
	{
		GameObject g = Host.make("krabica");
		Object.Destroy(g);
		// Destroy is deferred: the object compares non-null until the frame ends. After that, the
		// overloaded == reports null even though the variable still holds the reference.
		Assert.True(g != null);
		Host.frames(1);
		Assert.True(g == null);
		Assert.Null(GameObject.Find("krabica"));

		GameObject later = Host.make("neskor");
		Object.Destroy(later, 0.5f);
		// With a 0.5 s delay, the object is alive at 0.3 s and gone at 0.6 s.
		Host.seconds(0.3f);
		Assert.True(later != null);
		Host.seconds(0.3f);
		Assert.True(later == null);
	}

	[Fact]
	public void Start_comes_before_the_first_Update()
	{
		Host.make("prvy", typeof(zaznam));
		Host.frames(2);
		// Two frames give Awake and Start once each, then one Update per frame.
		Assert.Equal(new[] { "prvy Awake", "prvy Start", "prvy Update", "prvy Update" }, zaznam.udalosti);
	}

	[Fact]
	public void LeanTween_delayedCall_and_alpha_run_over_frames()
	{
		SpriteRenderer s = Host.make("duch", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		bool zavolane = false;
		LeanTween.delayedCall(0.5f, () => zavolane = true);
		LeanTween.alpha(s.gameObject, 0f, 1f);
		Host.seconds(0.4f);
		Assert.False(zavolane);
		// A linear fade to 0 over 1 s stands near 0.6 at 0.4 s, hence the 0.5–0.7 range. At 1.1 s
		// it has ended at exactly 0, and the 0.5 s call has run.
		Assert.InRange(s.color.a, 0.5f, 0.7f);
		Host.seconds(0.7f);
		Assert.True(zavolane);
		Assert.Equal(0f, s.color.a);
	}

	[Fact]
	public void An_exception_in_a_tween_callback_is_logged_and_the_level_plays_on()
	{
		uroven.postav(3);
		LeanTween.delayedCall(0.1f, () => throw new System.InvalidOperationException());
		Host.seconds(3f);
		// The throw is caught and recorded exactly once. The level is not stopped, and R then
		// still restarts through _scene_medzi back to level003.
		Assert.IsType<System.InvalidOperationException>(Assert.Single(Host.exceptions));
		Assert.Contains(Host.log, l => l.StartsWith("exception: System.InvalidOperationException"));
		Assert.Equal("level003", SceneManager.GetActiveScene().name);
		Host.tap(KeyCode.R);
		Assert.True(Host.until(() => SceneManager.GetActiveScene().name == "_scene_medzi", 2f));
		Assert.True(Host.until(() => SceneManager.GetActiveScene().name == "level003", 5f));
	}

	[Fact]
	public void Prefabs_outlive_a_scene_load_and_Resources_Load_gives_the_one_asset_of_a_path()
	{
		// The prefab is registered before the scene load, so the decal calls after the load test
		// that it survived.
		Host.resource("krvavnicka01", Host.asset("krvavnicka01", typeof(SpriteRenderer), typeof(krvavnicka_skript)));
		Host.scene("s", () => { });
		Host.load("s");
		SpriteRenderer a = Host.make("a", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>(), b = Host.make("b", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
		_moje.krvavnicka(a.transform); _moje.krvavnicka(b.transform); // blood decals: their script gives the body the "surface" material
		Host.frames(1);
		// Two loads of the same path must return one and the same Material object.
		Assert.Same(Resources.Load("surface", typeof(Material)), Resources.Load("surface", typeof(Material)));
		Assert.Equal((3001, 3001), (a.material.renderQueue, b.material.renderQueue)); // each on its own copy of it
	}

	[Fact]
	public void Overlapping_trigger_sends_enter_then_exit()
	{
		GameObject ciel = Host.make("ciel", typeof(BoxCollider2D), typeof(zaznam));
		ciel.GetComponent<BoxCollider2D>().isTrigger = true;
		GameObject rex = Host.make("rex", typeof(Rigidbody2D), typeof(CircleCollider2D));
		rex.GetComponent<Rigidbody2D>().gravityScale = 0;
		rex.transform.position = new Vector3(-3, 0, 0);
		// At 10 units/s from x -3, the rex is over the trigger at the origin after 0.3 s and at x
		// 5, clear of it, after 0.8 s.
		rex.GetComponent<Rigidbody2D>().velocity = new Vector2(10, 0);

		Host.seconds(0.3f);
		Assert.Contains("ciel enter rex", zaznam.udalosti);
		Assert.DoesNotContain("ciel exit rex", zaznam.udalosti);
		Host.seconds(0.5f);
		Assert.Contains("ciel exit rex", zaznam.udalosti);
	}
}
