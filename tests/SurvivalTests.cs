/*
 * Checks the survival shooter and several scene scripts: enemy waves from EnemyManager, chasing
 * NavMeshAgents, a player gun fired from a touch stick, scoring, the game-over reload, a target
 * gallery, a node path, time-of-day scripts and a sky read from a text file. Each test builds its
 * objects and advances time with Step, choosing the frame length. Player fills the player, gun and
 * stick fields that the shooting tests share. Waves calls Player and adds a spawner whose enemy is
 * an inactive prefab, so only its clones run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SurvivalTests : Scene
{
    /// <summary>
    /// Ten of these frames (0.15625 s) is the gap between shots that FireIntervalAndEffectTime
    /// expects.
    /// </summary>
    const float Tick = 1 / 64f;
    PlayerHealth player;
    PlayerShooting gun;
    Joystick stick;

    // Player (tagged, with PlayerHealth) at a place, its gun on a child looking along +z, the right stick.
    void Player(Vector3 at = default)
    {
        GameObject p = Make("Player", typeof(PlayerHealth));
        p.tag = "Player";
        p.transform.position = at;
        player = p.GetComponent<PlayerHealth>();
        // The barrel sits on a child at the player's position, so beams start at the player; it
        // carries the particles, line, sound and light that a shot turns on.
        gun = Child(p, "GunBarrelEnd", typeof(ParticleSystem), typeof(LineRenderer), typeof(AudioSource), typeof(Light)).AddComponent<PlayerShooting>();
        gun.joyStickRight = stick = Make("RightStick").AddComponent<Joystick>();
    }

    // A chasing enemy on the Shootable layer (9 in Layers.txt); a prefab when asked.
    static GameObject Enemy(Vector3 at, bool prefab = false)
    {
        var parts = new[] { typeof(BoxCollider), typeof(EnemyHealth), typeof(NavMeshAgent), typeof(EnemyMovement) };
        GameObject e = prefab ? Prefab("Enemy", parts) : Make("Enemy", parts);
        // Layer 9 is the layer the gun's ray hits; NavMeshAgent and EnemyMovement make the enemy
        // follow the Player.
        e.layer = 9;
        e.transform.position = at;
        return e;
    }

    // The spawner: an enemy prefab every second at Spawn1 (-5,0,20) or Spawn2 (5,0,20).
    EnemyManager Waves()
    {
        Player();
        var waves = Make("EnemyManager").AddComponent<EnemyManager>();
        waves.playerHealth = player;
        // The prefab is inactive, so it never moves or takes damage itself; only its clones do.
        waves.enemy = Enemy(Vector3.zero, true);
        waves.spawnTime = 1;
        waves.spawnPoints = new[] { Make("Spawn1").transform, Make("Spawn2").transform };
        waves.spawnPoints[0].position = new Vector3(-5, 0, 20);
        waves.spawnPoints[1].position = new Vector3(5, 0, 20);
        return waves;
    }

    // Active objects with this name not seen before (each seen one is renamed).
    static NavMeshAgent Nav(GameObject o) => o.GetComponent<NavMeshAgent>();

    /// <summary>
    /// With spawnTime 1 and quarter-second frames, a clone appears on every fourth frame: none in
    /// the first four, one on the fifth, and so on, six times over. Found renames each clone it
    /// sees, so it returns only the newest, and across six spawns both spawn points get used.
    /// </summary>
    [Fact]
    public void J35_EnemyWaves()
    {
        EnemyManager waves = Waves();
        var at = new List<Vector3>();
        Step(4, 0.25f);
        for (int i = 0; i < 6; i++)
        {
            Assert.Empty(Found("Enemy(Clone)"));
            Step(1, 0.25f);
            at.Add(Assert.Single(Found("Enemy(Clone)")).transform.position);
            Step(3, 0.25f);
        }
        Assert.Equal(waves.spawnPoints.Select(t => t.position).ToHashSet(), at.ToHashSet());
    }

    /// <summary>
    /// After half a second both enemies have moved toward the player at the origin. Killing a with
    /// 100 damage turns off its agent, while on the next frame b's destination follows the player
    /// to (0,0,-4).
    /// </summary>
    [Fact]
    public void J36_EnemyChase()
    {
        Player();
        GameObject a = Enemy(new Vector3(0, 0, 10)), b = Enemy(new Vector3(10, 0, 0));
        Step(2, 0.25f);
        Assert.True(a.transform.position.z < 10 && b.transform.position.x < 10);
        player.transform.position = new Vector3(0, 0, -4);
        a.GetComponent<EnemyHealth>().TakeDamage(100, a.transform.position);
        Step();
        Assert.False(Nav(a).enabled);
        Assert.True(Nav(b).enabled);
        Assert.Equal(player.transform.position, Nav(b).destination);
    }

    /// <summary>
    /// After 2 s a clone has left z 20. Once health is 0, five more seconds bring no new clones,
    /// and the chaser's agent is off and it stays where it stopped.
    /// </summary>
    [Fact]
    public void PlayerDeathStopsWavesAndChase()
    {
        Waves();
        Step(8, 0.25f);
        GameObject chaser = Found("Enemy(Clone)")[0];
        Assert.True(chaser.transform.position.z < 20);
        player.currentHealth = 0;
        Step();
        Vector3 stopped = chaser.transform.position;
        Step(20, 0.25f);
        Assert.Empty(Found("Enemy(Clone)"));
        Assert.False(Nav(chaser).enabled);
        Assert.Equal(stopped, chaser.transform.position);
    }

    /// <summary>
    /// The stick is pressed toward (0.3, -1), yet the beam still runs along the barrel's +z from
    /// (2,0,0) to the enemy's near face at z 19.5. Each shot does 20 damage and comes every 10
    /// frames, so health is 80 after 10 frames and 0 after 50, which scores 10. Effects are off 8
    /// frames later, the body is gone after 128 more, and the beam then runs its full 100 to z 100.
    /// </summary>
    [Fact]
    public void J37_PlayerShootingAndScore()
    {
        Player(new Vector3(2, 0, 0));
        Text score = Make("ScoreText", typeof(Text)).AddComponent<ScoreManager>().GetComponent<Text>();
        GameObject enemy = Enemy(new Vector3(2, 0, 20));
        var line = gun.GetComponent<LineRenderer>();
        stick.Press(new Vector2(0.3f, -1));
        Step(10, Tick);
        Assert.True(gun.audio.isPlaying && gun.GetComponent<Light>().enabled && gun.GetComponent<ParticleSystem>().isPlaying && line.enabled);
        Assert.Equal(new Vector3(2, 0, 0), line.GetPosition(0));
        Assert.True(enemy.transform.position - new Vector3(0, 0, 0.5f) == line.GetPosition(1));
        Assert.Equal(80, enemy.GetComponent<EnemyHealth>().currentHealth);
        Step(40, Tick);
        Assert.Equal(0, enemy.GetComponent<EnemyHealth>().currentHealth);
        Assert.Equal("Score: 10", score.text);
        Step(8, Tick);
        Assert.False(line.enabled || gun.GetComponent<Light>().enabled);
        Step(128, Tick);
        Assert.False(enemy);
        Step(10, Tick);
        Assert.True(new Vector3(2, 0, 100) == line.GetPosition(1));
    }

    /// <summary>
    /// Each character is one frame: | when the line and light are both on, . when both are off, ?
    /// when they differ. While the stick is pressed the gun fires every 10 frames and shows its
    /// effects for 2; three shots of 20 take the enemy from 100 to 40.
    /// </summary>
    [Fact]
    public void FireIntervalAndEffectTime()
    {
        Player();
        GameObject enemy = Enemy(new Vector3(0, 0, 30));
        var line = gun.GetComponent<LineRenderer>();
        string Frames(int n)
        {
            string seen = "";
            for (int i = 0; i < n; i++)
            {
                Step(1, Tick);
                seen += line.enabled != gun.GetComponent<Light>().enabled ? "?" : line.enabled ? "|" : ".";
            }
            return seen;
        }
        Step(2, Tick);
        Assert.Equal("....................", Frames(20));
        Assert.False(gun.audio.isPlaying || gun.GetComponent<ParticleSystem>().isPlaying);
        stick.Press(new Vector2(1, 0));
        Assert.Equal("||........||........||........", Frames(30));
        stick.Release();
        Assert.Equal("......................", Frames(22));
        Assert.Equal(40, enemy.GetComponent<EnemyHealth>().currentHealth);
    }

    /// <summary>
    /// The crate at z 3 is on the default layer, so the ray passes through it and hits the enemy's
    /// near face at 7.5. With 100 damage the first shot kills and scores 10; the second hits the
    /// body again but adds no score. Turned 90° the ray stops on the layer-9 wall at x 5.5, and
    /// turned -90° it hits nothing and ends 100 away.
    /// </summary>
    [Fact]
    public void OnlyTheShootableLayerIsHitAndTheDeadScoreOnce()
    {
        Player();
        gun.damagePerShot = 100;
        Box("Crate", new Vector3(0, 0, 3));
        GameObject enemy = Enemy(new Vector3(0, 0, 8)), wall = Box("Wall", new Vector3(6, 0, 0));
        wall.layer = 9;
        Nav(enemy).speed = 0;
        var line = gun.GetComponent<LineRenderer>();
        stick.Press(new Vector2(0, 1));
        Vector3 Shot(float turn)
        {
            player.transform.rotation = Quaternion.Euler(0, turn, 0);
            Step(10, Tick);
            return line.GetPosition(1);
        }
        Assert.Equal(new Vector3(0, 0, 7.5f), Shot(0));
        Assert.Equal(10, ScoreManager.score);
        Assert.Equal(new Vector3(0, 0, 7.5f), Shot(0));
        Assert.Equal(10, ScoreManager.score);
        Assert.True(new Vector3(5.5f, 0, 0) == Shot(90));
        Assert.True(new Vector3(-100, 0, 0) == Shot(-90));
    }

    /// <summary>
    /// Each level load runs this builder, which makes a new player and a new GameOverManager.
    /// </summary>
    [Fact]
    public void J38_GameOver()
    {
        GameOverManager over = null;
        Host.sceneLoader = level =>
        {
            GameObject p = Make("Player", typeof(PlayerHealth));
            over = Make("HUDCanvas", typeof(Animator)).AddComponent<GameOverManager>();
            over.playerHealth = p.GetComponent<PlayerHealth>();
        };
        Host.LoadLevel(3);
        Step(4, 0.5f);
        Animator anim = over.GetComponent<Animator>();
        Assert.False(anim.GetBool("GameOver"));
        GameOverManager first = over;
        // Health 0 sets the GameOver flag on the next half-second step; the reload comes on the
        // tenth such step counting that one, giving a new manager on level 3 whose player starts
        // at 100.
        over.playerHealth.currentHealth = 0;
        Step(1, 0.5f);
        Assert.True(anim.GetBool("GameOver"));
        Step(8, 0.5f);
        Assert.Same(first, over);
        Step(1, 0.5f);
        Assert.NotSame(first, over);
        Assert.Equal(3, Application.loadedLevel);
        Step();
        Assert.Equal(100, over.playerHealth.currentHealth);
    }

    /// <summary>
    /// Start fills a 5 by 5 grid of targets 10 apart at height 10, with world x changing fastest,
    /// shows Score: 4, and draws two empty boxes 10 wide at x 210 and 610, 240 down.
    /// </summary>
    [Fact]
    public void J39_TargetGallery()
    {
        var gallery = Make("GameController").AddComponent<ShooterGamecs>();
        gallery.targetPreFab = Prefab("Target", typeof(BoxCollider));
        gallery.scoretext = Make("ScoreText").AddComponent<TextMesh>();
        gallery.score = 4;
        Step();
        var grid = from x in Enumerable.Range(0, 5) from z in Enumerable.Range(0, 5) select new Vector3(10 * z, 10, 10 * x);
        Assert.Equal(grid, Found("Target(Clone)").Select(t => t.transform.position));
        Assert.Equal("Score: 4", gallery.scoretext.text);
        Assert.Equal(2, Drawn("Box", ""));
        Assert.Equal(new[] { (210f, 240f, 10f), (610f, 240f, 10f) }, GUI.controls.Select(c => (c.rect.x, c.rect.y, c.rect.width)));
    }

    /// <summary>
    /// Path gathers its children as nodes in order; once node 3 is moved to (3,0,0), one line per
    /// node is drawn, the third being the pair (3,1,0) and up.
    /// </summary>
    [Fact]
    public void J40_Path()
    {
        var path = Make("Path").AddComponent<Path>();
        foreach (string n in new[] { "Node1", "Node2", "Node3" }) Child(path.gameObject, n);
        Step(2);
        Assert.Equal(new[] { "Node1", "Node2", "Node3" }, path.nodes.Select(t => t.name));
        path.nodes[2].position = new Vector3(3, 0, 0);
        Step();
        Assert.Equal((new Vector3(3, 1, 0), Vector3.up), Debug.lines[2]);
        Assert.Equal(3, Debug.lines.Count);
    }

    // Each family's value: volume, intensity (0 while the light is off), emission, shown (1 or 0).
    static readonly (string family, Func<GameObject, float> value)[] Families =
    {
        ("Audio", o => o.audio.volume),
        ("Light", o => o.GetComponent<Light>().enabled ? o.GetComponent<Light>().intensity : 0),
        ("Particle", o => o.GetComponent<ParticleSystem>().emissionRate),
        ("Render", o => o.renderer.enabled ? 1 : 0),
    };

    // A script of the family for each phase (Day, Night, Weather set to Storm), started at full 1.
    static GameObject[] Phases(string family, float fadeTime = 1) => new[] { "Day", "Night", "Weather" }.Select(phase =>
    {
        // The type is looked up by name in the Game assembly, for example AudioAtDay; the Weather
        // script is set to Storm, and J41 expects it to be on only during a storm.
        GameObject o = Make(family + "At" + phase);
        dynamic s = o.AddComponent(Type.GetType(family + "At" + phase + ", Game"));
        if (phase == "Weather") s.type = TOD_WeatherType.Storm;
        if (family != "Render") s.fadeTime = fadeTime;
        if (o.audio) o.audio.volume = 1;
        if (o.GetComponent<ParticleSystem>()) o.GetComponent<ParticleSystem>().emissionRate = 1;
        return o;
    }).ToArray();

    /// <summary>
    /// Each call sets the hour and weather, runs 1.25 s, and expects the Day, Night and Weather
    /// scripts of every family at the given levels: hour 10 gives day only, hour 22 night only, a
    /// storm at night adds weather, and fog by day adds nothing.
    /// </summary>
    [Fact]
    public void J41_TimeOfDay()
    {
        var sky = Make("Sky").AddComponent<TOD_Sky>();
        var scripts = Families.ToDictionary(f => f.family, f => Phases(f.family));
        void Expect(float hour, TOD_WeatherType weather, params float[] full)
        {
            sky.Hour = hour;
            sky.Components.Weather.Weather = weather;
            Step(5, 0.25f);
            foreach (var (family, value) in Families) Assert.Equal(full, scripts[family].Select(value));
        }
        Expect(10, TOD_WeatherType.Clear, 1, 0, 0);
        Expect(22, TOD_WeatherType.Clear, 0, 1, 0);
        Expect(22, TOD_WeatherType.Storm, 0, 1, 1);
        Expect(10, TOD_WeatherType.Fog, 1, 0, 0);
    }

    /// <summary>
    /// With fadeTime 2 and half-second steps, each level moves 0.25 per step. At hour 22 the night
    /// light and sound rise from 0 to 1 in four steps. At hour 12, day rises and night falls at the
    /// same rate for four steps, Render scripts switch at once, and the night light ends disabled.
    /// </summary>
    [Fact]
    public void FadesTakeFadeTime()
    {
        var sky = Make("Sky").AddComponent<TOD_Sky>();
        sky.Hour = 22;
        GameObject[] lights = Phases("Light", 2), sounds = Phases("Audio", 2), shown = Phases("Render");
        float[] Levels() => lights.Select(Families[1].value).Concat(sounds.Select(Families[0].value)).ToArray();
        Step(1, 0.5f);
        Assert.Equal(new[] { 0, .25f, 0, 0, .25f, 0 }, Levels());
        Step(3, 0.5f);
        Assert.Equal(new[] { 0, 1f, 0, 0, 1f, 0 }, Levels());
        sky.Hour = 12;
        Step(1, 0.5f);
        Assert.Equal(new[] { .25f, .75f, 0, .25f, .75f, 0 }, Levels());
        Assert.Equal(new[] { true, false, false }, shown.Select(o => o.renderer.enabled));
        Step(2, 0.5f);
        Assert.Equal(new[] { .75f, .25f, 0, .75f, .25f, 0 }, Levels());
        Step(1, 0.5f);
        Assert.Equal(new[] { 1f, 0, 0, 1f, 0, 0 }, Levels());
        Assert.False(lights[1].GetComponent<Light>().enabled);
    }

    /// <summary>
    /// Without a textAsset the sky stays at hour 12 with clear weather; the file in the test output
    /// folder sets hour 20, storm and night.
    /// </summary>
    [Fact]
    public void J42_SkyFromFile()
    {
        var sky = Make("Sky").AddComponent<TOD_Sky>();
        Make("NoFile").AddComponent<LoadSkyFromFile>();
        Step();
        Assert.True(sky.Hour == 12 && sky.Components.Weather.Weather == TOD_WeatherType.Clear);
        string file = System.IO.Path.Combine(AppContext.BaseDirectory, "SkyParameters.txt");
        Make("FromFile").AddComponent<LoadSkyFromFile>().textAsset = new TextAsset(System.IO.File.ReadAllText(file));
        Step();
        Assert.True(sky.Hour == 20 && sky.Components.Weather.Weather == TOD_WeatherType.Storm && sky.IsNight);
    }
}
