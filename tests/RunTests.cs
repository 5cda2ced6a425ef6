/*
 * Exercises Level 1 end to end, with scenes built in code rather than loaded from assets. Each
 * test calls Load, which starts a fresh world through Play, builds Level 1 plus any extra objects
 * the test adds inside the builder, loads the scene and steps one frame. Tests then drive the game
 * through Runner with timed runs, single steps, key presses, and clicks or touches at world points
 * turned into screen points. They check positions, velocities, animator values, static score and
 * fire state, and private fields read by reflection. Most tests end by asserting that
 * Runner.Errors is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests
{
    /// <summary>
    /// Read on every use, so it always gives whatever Level1.Player holds after the latest Load.
    /// </summary>
    static GameObject P { get { return Level1.Player; } }

    /// <summary>
    /// extra runs after Level1.Build inside the same builder, so it can use Level1.Player,
    /// Level1.Enemy and Level1.Hud and add objects before the first frame; a null extra adds
    /// nothing.
    /// </summary>
    static void Load(Action extra = null)
    {
        Play.Fresh();
        Play.Scene("Level 1", () =>
        {
            Level1.Build();
            extra?.Invoke();
        });
        Runner.Load("Level 1");
        // The times passed to later Runner.Run calls count from this first frame.
        Runner.Step();
    }

    /// <summary>
    /// Level1.Make plus a position on the z = 0 plane; the tag defaults to "Untagged", as other
    /// Make calls here pass it.
    /// </summary>
    static GameObject At(string name, float x, float y, string tag = "Untagged")
    {
        GameObject go = Level1.Make(name, tag);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Projects the world point through the main camera to screen coordinates, then steps one frame
    /// so scripts reading input see the click.
    /// </summary>
    static void Click(Vector3 world)
    {
        Runner.Click(Camera.main.WorldToScreenPoint(world));
        Runner.Step();
    }

    /// <summary>
    /// Clicks one unit below the enemy, then steps up to 40 more frames until its health changes,
    /// so no fixed wait is needed; if nothing lands it simply returns and the caller's asserts
    /// report it.
    /// </summary>
    static void HitOnce(BasicEnemy enemy)
    {
        int health = enemy.getHealth();
        Click(enemy.transform.position - Vector3.up);
        for (int i = 0; i < 40 && enemy.getHealth() == health; i++)
        {
            Runner.Step();
        }
    }

    /// <summary>
    /// Looks up clip number id in the AudioRecycler's private clips array and is true if any pooled
    /// entry's aSource has that clip assigned; it does not check whether the source is playing, and
    /// an id past the array's end throws.
    /// </summary>
    static bool Played(int id)
    {
        AudioRecycler rec = UnityEngine.Object.FindObjectOfType<AudioRecycler>();
        AudioClip clip = Play.Get<AudioClip[]>(rec, "clips")[id];
        return Play.Get<IList>(rec, "audioSources").Cast<object>().Any(a => Play.Get<AudioSource>(a, "aSource").clip == clip);
    }

    [Fact]
    public void RunAndJump()
    {
        Load();
        PlatformerCharacter2D pc = P.GetComponent<PlatformerCharacter2D>();
        Runner.Run(0.7f);
        // After 0.7 s of running, the speed must be 1.7 and the x velocity 17, ten times that,
        // with the player at y 1 and the camera within 4 units of it horizontally.
        Assert.Equal(1.7f, pc.speed);
        Assert.Equal(17f, pc.m_Rigidbody2D.velocity.x, 2);
        Assert.Equal(1f, P.transform.position.y, 2);
        Assert.InRange(Camera.main.transform.position.x - P.transform.position.x, -4f, 4f);
        Runner.Press(KeyCode.Space);
        Runner.Run(0.1f);
        Runner.Press(KeyCode.Space);
        Runner.Run(0.1f);
        // Two presses 0.1 s apart must leave clips 10 and 14 each assigned to some recycled
        // source.
        Assert.True(Played(10) && Played(14));
        Runner.Press(KeyCode.Space);
        Runner.Run(0.1f);
        // After a third press, the upward velocity must not exceed 4.
        Assert.InRange(pc.m_Rigidbody2D.velocity.y, -10f, 4f);
        Assert.Empty(Runner.Errors);
    }

    [Fact]
    public void CameraAndSceneryMove()
    {
        // These stay null until Runner.Load runs the builder, which fills them.
        GameObject cm = null, fp = null, fo = null, px = null, rec = null, wheel = null, tiles = null, wave = null;
        Load(() =>
        {
            // The camera targets the player, so after 2 s its x must match the player's x to two
            // decimals.
            Level1.Add<CameraMove>(cm = Level1.Make("Cam")).target = P.transform;
            Level1.Add<FollowPlayer>(fp = Level1.Make("Follow"));
            Level1.Add<FocalPointFollow>(fo = At("Focal", 0, 7), "Player", P.transform);
            px = Level1.Make("Hills", "Parallax");
            px.transform.position = new Vector3(0, 0, 10);
            Level1.Add<Parallaxing>(Level1.Make("Parallaxing"));
            // A tile ten units wide with two sprites to pick from; the recycler gets it and a
            // MAX_DISTANCE of 5 as name-value pairs through Level1.Add.
            GameObject tile = Runner.Prefab("Tile");
            tile.transform.localScale = new Vector3(10, 1, 1);
            Level1.Add<SpriteRenderer>(tile);
            Level1.Add<SpriteRandomizer>(tile).sprites = new List<Sprite> { new Sprite(), new Sprite() };
            Level1.Add<SpriteRecycler>(rec = Level1.Make("Background"), "recyclerPrefab", tile, "MAX_DISTANCE", 5);
            wheel = Level1.Make("Wheel");
            // Eight Car children give the wheel something to rotate.
            for (int i = 0; i < 8; i++)
            {
                Level1.Make("Car", "Untagged", wheel);
            }
            Level1.Add<FerrisWheel>(wheel);
            Level1.Add<SpriteRenderer>(tiles = Level1.Make("Water"));
            Level1.Add<MovingTilesTexture>(tiles);
            Level1.Add<Image>(wave = Level1.Make("Wave", "Untagged", Level1.Hud));
            Level1.Add<Waves>(wave);
        });
        Runner.Run(2);
        float x = P.transform.position.x;
        Assert.Equal(x, cm.transform.position.x, 2);
        // The follower must lag behind: past x 1 but at least one unit short of the player.
        Assert.InRange(fp.transform.position.x, 1f, x - 1);
        // The focal point starts at y 7, yet its local y must be 2.2 after 2 s.
        Assert.Equal(2.2f, fo.transform.localPosition.y, 3);
        Assert.True(px.transform.position.x > 1);
        // Some recycled tile must have been placed at x 30 or beyond with a sprite set.
        Assert.Contains(rec.GetComponentsInChildren<SpriteRenderer>(), r => r.transform.position.x >= 30 && r.sprite != null);
        Assert.NotEqual(0f, wheel.transform.eulerAngles.z);
        Assert.True(tiles.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x > 0);
        Assert.True(wave.transform.localPosition.y > 0 && wave.GetComponent<Image>().color.a > 0);
        Assert.Empty(Runner.Errors);
    }

    [Fact]
    public void ThrowWeapons()
    {
        // The enemy is disabled, so the thrown weapon has nothing to hit.
        Load(() => Level1.Enemy.SetActive(false));
        Runner.Run(0.3f);
        // A click 6 right of and 4 above the player must count one throw at once and start the
        // weapon below 0.9 scale; 0.3 s later it has grown past 0.95 and flown ahead and above y
        // 4.
        Click(P.transform.position + new Vector3(6, 4));
        Weapon w = P.GetComponentInChildren<Weapon>();
        Assert.Equal(1f, Play.Get<float>(UnityEngine.Object.FindObjectOfType<Score>(), "throws"));
        Assert.True(w.transform.localScale.x < 0.9f);
        Runner.Run(0.3f);
        Assert.True(w.transform.localScale.x > 0.95f);
        Assert.True(w.transform.position.x > P.transform.position.x + 1 && w.transform.position.y > 4);
        Runner.Run(2.2f);
        // After a further 2.2 s the weapon is inactive.
        Assert.False(w.gameObject.activeSelf);
        P.GetComponent<PlatformerCharacter2D>().TurnOnShield();
        // With the shield on, a touch 12 right of and 1 below the player must throw a weapon named
        // "Shield Weapon…" that stays low, below y 3.
        Runner.Touch(Camera.main.WorldToScreenPoint(P.transform.position + new Vector3(12, -1)));
        Runner.Run(0.1f);
        // Fetched again, because the earlier weapon is now inactive.
        w = P.GetComponentInChildren<Weapon>();
        Assert.StartsWith("Shield Weapon", w.name);
        Assert.True(w.transform.position.x > P.transform.position.x + 1 && w.transform.position.y < 3);
        Assert.Empty(Runner.Errors);
    }

    [Fact]
    public void HitEnemies()
    {
        Load(() =>
        {
            // Health 2 means the first hit only wounds, turning the sprite red, and the second
            // scores.
            Level1.Set(Level1.Enemy.GetComponent<BasicEnemy>(), "health", 2);
            Level1.Enemy.GetComponent<Rigidbody2D>().mass = 20;
        });
        GameObject e = Level1.Enemy;
        BasicEnemy be = e.GetComponent<BasicEnemy>();
        // Score is static and carries over between tests, so later checks compare with this
        // baseline rather than with zero.
        int score = Score.getScore(), multiplier = Score.GetMultiplyer();
        Runner.Run(1);
        Assert.True(e.GetComponent<SpriteRenderer>().enabled && e.transform.position.x < 39);
        HitOnce(be);
        Assert.Equal(1, be.getHealth());
        Assert.Equal(Color.red, e.GetComponent<SpriteRenderer>().color);
        HitOnce(be);
        // The scoring hit adds 100, raises the multiplier by one, gives an accuracy of 1, shows
        // "+100" in the HUD popup and starts a camera shake.
        Assert.Equal(score + 100, Score.getScore());
        Assert.Equal(multiplier + 1, Score.GetMultiplyer());
        Assert.Equal(1f, Score.getAccuracy());
        Assert.Equal("+100", Level1.Hud.GetComponentInChildren<scorePoolObject>()._text.text);
        Assert.True(Play.Get<float>(Camera.main.GetComponent<Camera2DFollow>(), "shakeTime") > 0);
        Runner.Run(1.5f);
        // 1.5 s after the kill, the enemy is inactive.
        Assert.False(e.activeSelf);
        Assert.Empty(Runner.Errors);
    }

    [Fact]
    public void CrittersReact()
    {
        GameObject car = null, gull = null, bin = null, can = null, coon = null, bins = null, lid = null, cart = null, lob = null;
        Load(() =>
        {
            Level1.Enemy.SetActive(false);
            car = At("Car", 75, 1, "Enemy");
            Level1.Add<BoxCollider2D>(car).size = new Vector2(1, 2);
            Level1.Add<Cars>(car, "m_Anim", Level1.Add<Animator>(car), "sr", Level1.Add<SpriteRenderer>(car),
                "rb", Level1.Add<Rigidbody2D>(car), "speed", 3f);
            gull = At("Seagull", 8, 2.5f);
            Level1.Add<Animator>(gull);
            Level1.Add<BoxCollider2D>(gull).isTrigger = true;
            Level1.Add<Rigidbody2D>(gull).isKinematic = true;
            Level1.Add<Seagull>(gull, "speed", 5f);
            Level1.Add<BoxCollider2D>(bin = At("Bin", 55, 0.5f), "isTrigger", true, "size", new Vector2(2, 1));
            Level1.Add<BoxCollider2D>(can = Level1.Make("Can", "Untagged", bin));
            coon = Level1.Make("Racoon", "Enemy", can);
            // The raccoon sits in Bin → Can → Racoon, and TrashControl gets it both as an object
            // and as its Racoon component.
            Level1.Add<Racoon>(coon, "rb", Level1.Add<Rigidbody2D>(coon, "mass", 50f), "col", Level1.Add<BoxCollider2D>(coon),
                "sr", Level1.Add<SpriteRenderer>(coon), "anim", Level1.Add<Animator>(coon));
            Level1.Add<TrashCan>(can);
            Level1.Add<Rigidbody2D>(lid = Level1.Make("Lid")).gravityScale = 0;
            Level1.Add<Rigidbody2D>(bins = At("Dumpster", 45, 5), "mass", 100f, "gravityScale", 0f);
            Level1.Add<TrashControl>(bins, "player", P.transform, "Lid", lid.GetComponent<Rigidbody2D>(), "racoon", coon, "flyman", coon.GetComponent<Racoon>());
            cart = At("Trolley", 25, 0.6f);
            Level1.Add<BoxCollider2D>(cart);
            Level1.Add<AudioSource>(cart);
            Level1.Add<Rigidbody2D>(cart, "constraints", RigidbodyConstraints2D.FreezeAll);
            Level1.Add<Trolley>(cart, "player", P.transform);
            lob = At("Lobster", 35, 1.5f);
            Level1.Add<BoxCollider2D>(lob);
            Level1.Add<Rigidbody2D>(lob);
            Level1.Add<SpriteRenderer>(lob);
            Level1.Add<Lobster>(lob);
        });
        Runner.Run(0.5f);
        // At 0.5 s the raccoon is still in the bin at y 0.5; by 0.7 s it is unparented and higher.
        Assert.True(coon.transform.parent == bin.transform && coon.transform.position.y == 0.5f);
        Runner.Run(0.2f);
        Assert.True(coon.transform.parent == null && coon.transform.position.y > 0.5f);
        // Steps up to 100 frames until the raccoon is within 12 units ahead of the player, so the
        // click below can reach it.
        for (int i = 0; i < 100 && coon.transform.position.x - P.transform.position.x > 12; i++)
        {
            Runner.Step();
        }
        // Clicks 2 units below the raccoon, then waits up to 30 frames for its Dead flag.
        Click(coon.transform.position - new Vector3(0, 2, 0));
        for (int i = 0; i < 30 && !coon.GetComponent<Animator>().GetBool("Dead"); i++)
        {
            Runner.Step();
        }
        Assert.True(coon.GetComponent<Animator>().GetBool("Dead"));
        // By now the car has moved left of 73, the gull is dead and falling, the dumpster has
        // shrunk with its lid moving right, and the trolley rolls left with its sound muted.
        Assert.True(car.GetComponent<SpriteRenderer>().enabled && car.transform.position.x < 73);
        Assert.True(gull.GetComponent<Animator>().GetBool("Dead") && !gull.GetComponent<Rigidbody2D>().isKinematic);
        Assert.True(bins.transform.localScale.x < 0.9f && lid.GetComponent<Rigidbody2D>().velocity.x > 0);
        Assert.True(cart.GetComponent<Rigidbody2D>().velocity.x < 0 && cart.GetComponent<AudioSource>().mute);
        float vx = lob.GetComponent<Rigidbody2D>().velocity.x;
        // The lobster moves at exactly speed 2 either way, and its sprite is flipped exactly when
        // it moves left.
        Assert.Equal(2f, Mathf.Abs(vx));
        Assert.Equal(vx < 0, lob.GetComponent<SpriteRenderer>().flipX);
        Runner.Run(1.6f);
        // 1.6 s later, the can is on the Invincible layer and the bin's trigger is off.
        Assert.True(can.layer == LayerMask.NameToLayer("Invincible") && !bin.GetComponent<BoxCollider2D>().enabled);
        Assert.Empty(Runner.Errors);
    }

    [Fact]
    public void HazardsAndProps()
    {
        GameObject spawner = null, fire = null, boom = null, skillet = null, platform = null;
        Load(() =>
        {
            GameObject bird = Runner.Prefab("Bird");
            Level1.Add<MovingObject>(bird).speed = 4;
            // Bird clones with speed 4 come from the spawner at x 12, using a delay of 0.2 and a
            // spawn time of 0.5.
            Level1.Add<Spawner>(spawner = At("Spawner", 12, 3), "enemies", new[] { bird }, "spawnDelay", 0.2f, "spawnTime", 0.5f);
            Level1.Add<ParticleSystem>(Level1.Make("Smoke", "Untagged", spawner));
            // The fireball and rock share a visible, kinematic trigger setup; only their scripts
            // differ.
            foreach (GameObject h in new[] { fire = At("FireBall", 6, 1), boom = At("Rock", 4, 1) })
            {
                Level1.Add<SpriteRenderer>(h);
                Level1.Add<BoxCollider2D>(h).isTrigger = true;
                Level1.Add<Rigidbody2D>(h).isKinematic = true;
            }
            Level1.Add<FireBall>(fire);
            Level1.Add<Explode>(boom).destroys = true;
            Level1.Add<SpriteRenderer>(skillet = At("Skillet", 0, 4));
            Level1.Add<Rigidbody2D>(skillet).gravityScale = 0;
            Level1.Add<Skillet>(skillet);
            Level1.Add<SpriteRenderer>(platform = At("Platform", 2, 3));
            Level1.Add<PlatformControl>(platform);
            Level1.Add<BouncePad>(At("Pad", 20, 0.5f));
            Level1.Add<BoxCollider2D>(GameObject.Find("Pad")).isTrigger = true;
        });
        // Checked after only Load's single frame, before anything has had time to remove them.
        Assert.True(skillet.activeSelf && platform.activeSelf);
        float top = 0;
        // top records the player's highest y over 90 frames and must pass 5.
        for (int i = 0; i < 90; i++)
        {
            Runner.Step();
            top = Mathf.Max(top, P.transform.position.y);
        }
        Assert.True(top > 5);
        Assert.False(fire.activeSelf || boom.activeSelf || skillet.activeSelf || platform.activeSelf);
        // If no clone exists, Find returns null and the test fails on the next line.
        GameObject clone = GameObject.Find("Bird(Clone)");
        Assert.True(clone.transform.position.x < 12 && spawner.GetComponentInChildren<ParticleSystem>().isPlaying);
        Assert.Empty(Runner.Errors);
    }

    [Fact]
    public void FireMode()
    {
        Load();
        Animator anim = P.GetComponent<Animator>();
        PlatformerCharacter2D pc = P.GetComponent<PlatformerCharacter2D>();
        Runner.Run(1.2f);
        // Set to 19 so that the single hit from HitOnce is what puts the player on fire.
        anim.SetInteger("ConsecutiveHits", 19);
        HitOnce(Level1.Enemy.GetComponent<BasicEnemy>());
        Assert.True(HealthBarGod.GetIsPlayerOnFire());
        Image bar = GameObject.Find("Fire").GetComponent<Image>();
        Color color = bar.color;
        Assert.Equal(1f, bar.fillAmount);
        Runner.Run(0.1f);
        // While on fire, the full bar's colour changes within 0.1 s.
        Assert.NotEqual(color, bar.color);
        int score = Score.getScore();
        // On fire, adding 50 must add 100.
        Score.addScore(50);
        Assert.Equal(score + 100, Score.getScore());
        Runner.Run(1.3f);
        Assert.Equal(2.3f, pc.speed);
        // A 2×2 EnemyWeapon trigger just ahead of the player; clicking it must clear the hit
        // streak and end fire mode within 0.2 s.
        GameObject rock = At("Rock", P.transform.position.x + 2, 4, "EnemyWeapon");
        Level1.Add<BoxCollider2D>(rock, "isTrigger", true, "size", new Vector2(2, 2));
        Click(rock.transform.position);
        Runner.Run(0.2f);
        Assert.Equal(0, anim.GetInteger("ConsecutiveHits"));
        Assert.False(HealthBarGod.GetIsPlayerOnFire());
        // once the ramps down to 1.7 end, a new speed ramp up replaces the one still running
        Runner.Run(1);
        pc.speed = 0;
        pc.ChangeSpeed(1.7f);
        Runner.Run(0.4f);
        pc.ChangeSpeed(2.3f);
        Runner.Run(0.4f);
        // Each ramp runs for 0.4 s from speed 0, and the speed must read 0.4 to one decimal.
        Assert.Equal(0.4f, pc.speed, 1);
        Assert.Empty(Runner.Errors);
    }

    [Theory]
    [InlineData(false, 8, 3, 100)]
    [InlineData(true, 5, 4, 200)]
    [InlineData(false, 0, 0, 100)]
    public void Score_MultiplierStepsDownAndFireDoubles(bool onFire, int from, int to, int gain)
    {
        Load();
        // A fire value of 20 turns fire on and 0 turns it off; rows check 8 → 3 off fire, 5 → 4 on
        // fire with doubled gain, and 0 staying at 0.
        HealthBarGod.ModifyFireToPlayer(onFire ? 20 : 0);
        Score.setMultiplier(from);
        Score.DeincramentMultiplyer();
        int score = Score.getScore();
        Score.addScore(100);
        // The popup shows the doubled gain on fire even though 100 is passed here.
        ScoreUI.TakePosition(Vector3.zero, 100);
        Assert.Equal(to, Score.GetMultiplyer());
        Assert.Equal(score + gain, Score.getScore());
        Assert.Equal("+" + gain, Level1.Hud.GetComponentInChildren<scorePoolObject>()._text.text);
        // Turns fire back off after the checks, since this state is reached through static calls.
        HealthBarGod.ModifyFireToPlayer(0);
    }

    [Fact]
    public void WeaponPool_GrowsAndReusesPutAwayWeapons()
    {
        Load();
        Func<GameObject> get = () => WeaponPoolController.getWeapon(null, Vector3.one, Quaternion.identity);
        // Four fetches with none returned must give four distinct active weapons.
        GameObject[] thrown = { get(), get(), get(), get() };
        Assert.Equal(4, thrown.Distinct().Count(g => g.activeSelf));
        thrown[1].SetActive(false);
        // Once a weapon is inactive, the next fetch returns that same object, and the pool's list
        // stays at four.
        Assert.Same(thrown[1], get());
        Assert.Equal(4, Play.Get<List<Weapon>>(P.GetComponentInChildren<WeaponPoolController>(), "weapons").Count);
    }
}
