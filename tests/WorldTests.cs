/*
 * Exercises the world scripts in the test engine. These include trigger volumes that drop, move or
 * sound things once the player enters, wading and monologue audio, and a river current that pushes
 * flowees toward a waypoint. They also include the palette posterizer, which writes its colours
 * into the screen material, and the TextMesh Pro benchmark spawner. Each test builds objects with
 * Make, sends trigger messages with Enter or Exit, steps frames with Engine.Run and checks the
 * component state that results. The base constructor clears static flags such as
 * LoadCrack.stenbergEntered, so a test that sets them affects only itself.
 */
using System.Linq;
using TMPro;
using TMPro.Examples;
using UnityEngine;
using Xunit;

public class WorldTests : SceneTest
{
    [Fact]
    public void TriggerGravityDropsItsTargetsOnceAfterTheDelay()
    {
        // Two kinematic targets fall together. The first also carries the AudioSource that must
        // play as they drop, and the second starts with gravity off to show that the script turns
        // it on.
        TriggerGravity trigger = Make().AddComponent<TriggerGravity>();
        trigger.delay = 0.5f;
        trigger.targetsToFall = new[] { Make(), Make() };
        foreach (GameObject target in trigger.targetsToFall)
            target.AddComponent<Rigidbody>().isKinematic = true;
        AudioSource crash = trigger.targetsToFall[0].AddComponent<AudioSource>();
        Rigidbody last = trigger.targetsToFall[1].GetComponent<Rigidbody>();
        last.useGravity = false;

        // A Flowee entry must be ignored: 30 frames later the targets are still kinematic.
        Enter(trigger, Make("Flowee"));
        Engine.Run(30);
        Assert.True(last.isKinematic);
        Enter(trigger, Make("Player"));
        // With a 0.5 second delay, the drop must come between 20 and 30 frames after the player
        // enters.
        Engine.Run(20);
        Assert.True(last.isKinematic);
        Engine.Run(10);
        Assert.False(last.isKinematic);
        Assert.True(last.useGravity);
        Assert.True(crash.isPlaying);

        // The sound is stopped and the player enters again; 50 silent frames show that the drop
        // and its crash happen only once.
        crash.Stop();
        Enter(trigger, Make("Player"));
        Engine.Run(50);
        Assert.False(crash.isPlaying);
    }

    [Fact]
    public void SimpleMovementMovesInItsOwnSpaceOnceTriggered()
    {
        SimpleMovement mover = Make().AddComponent<SimpleMovement>();
        mover.isMoving = false;
        mover.speed = 2;
        mover.direction = Vector3.forward;
        // Turned 90 degrees about y, the local forward direction points along world +x, so
        // movement must grow x while y and z stay at zero.
        mover.transform.eulerAngles = new Vector3(0, 90, 0);
        TriggerSimpleMovement trigger = Make().AddComponent<TriggerSimpleMovement>();
        trigger.targetsToMove = new[] { mover.gameObject };
        trigger.delay = 0.1f;
        Enter(trigger, Make("Player"));
        // Five frames fall short of the 0.1 second delay, so the mover must still be idle.
        Engine.Run(5);
        Assert.False(mover.isMoving);
        Engine.Run(50);
        Assert.True(mover.isMoving);
        Assert.True(mover.transform.position.x > 1.5f);
        Assert.Equal(0, mover.transform.position.z, 3);
        Assert.Equal(0, mover.transform.position.y, 3);
    }

    [Fact]
    public void TriggerSoundPlaysItsClipOnceForThePlayer()
    {
        TriggerSound trigger = Make().AddComponent<TriggerSound>();
        trigger.audioSource = trigger.gameObject.AddComponent<AudioSource>();
        trigger.audioClip = new AudioClip();
        trigger.volume = 0.3f;
        // Only the Player tag counts. The clip and the 0.3 volume are copied onto the given
        // source, and a second entry after Stop must not play it again.
        Enter(trigger, Make("Flowee"));
        Assert.False(trigger.audioSource.isPlaying);
        Enter(trigger, Make("Player"));
        Assert.True(trigger.audioSource.isPlaying);
        Assert.Same(trigger.audioClip, trigger.audioSource.clip);
        Assert.Equal(0.3f, trigger.audioSource.volume);
        trigger.audioSource.Stop();
        Enter(trigger, Make("Player"));
        Assert.False(trigger.audioSource.isPlaying);
    }

    [Fact]
    public void WadingSoundsPlayWhilePushingForwardInTheBand()
    {
        WadingSounds wading = Make().AddComponent<WadingSounds>();
        AudioSource splash = wading.gameObject.AddComponent<AudioSource>();
        // The band runs from y 0 to y 2 and the object sits at y 1, so only the Vertical axis
        // decides: silent at rest, playing at 1 and stopped again at 0.
        wading.lowerLimit = 0;
        wading.upperLimit = 2;
        wading.transform.position = new Vector3(0, 1, 0);
        Engine.Run();
        Assert.False(splash.isPlaying);
        Engine.SetAxis("Vertical", 1);
        Engine.Run();
        Assert.True(splash.isPlaying);
        Engine.SetAxis("Vertical", 0);
        Engine.Run();
        Assert.False(splash.isPlaying);

        Engine.SetAxis("Vertical", 1);
        Engine.Run();
        // Moving to y 3, above the band, must stop the splash even though Vertical is still 1.
        wading.transform.position = new Vector3(0, 3, 0);
        Engine.Run();
        Assert.False(splash.isPlaying);
    }

    static ChrissyMonologue Monologue()
    {
        // The voice is the object's own AudioSource; the tests read its clip to see what was
        // played last.
        ChrissyMonologue monologue = Make().AddComponent<ChrissyMonologue>();
        monologue.gameObject.AddComponent<AudioSource>();
        monologue.first = new AudioClip();
        monologue.second = new AudioClip();
        monologue.catCalls = new[] { new AudioClip(), new AudioClip() };
        monologue.delay = 1;
        return monologue;
    }

    [Fact]
    public void ChrissySpeaksHerTwoLinesOnTheFirstVisit()
    {
        ChrissyMonologue monologue = Monologue();
        AudioSource voice = monologue.GetComponent<AudioSource>();
        // With a delay of 1, the first clip must appear between frames 45 and 55 and the second
        // between frames 100 and 110.
        Engine.Run(45);
        Assert.Null(voice.clip);
        Engine.Run(10);
        Assert.Same(monologue.first, voice.clip);
        Engine.Run(45);
        Assert.Same(monologue.first, voice.clip);
        Engine.Run(10);
        Assert.Same(monologue.second, voice.clip);
    }

    [Fact]
    public void ChrissyCatcallsAtRandomIntervalsOnLaterVisits()
    {
        // With stenbergEntered set, the test expects only clips taken from catCalls.
        LoadCrack.stenbergEntered = true;
        ChrissyMonologue monologue = Monologue();
        AudioSource voice = monologue.GetComponent<AudioSource>();
        float time = 0, lastCall = 0;
        int calls = 0;
        // 1000 steps of 0.1 seconds cover 100 seconds. The clip is cleared after each call, so the
        // next call shows up as a fresh non-null clip.
        for (int frame = 0; frame < 1000; frame++)
        {
            Engine.Run(1, 0.1f);
            time += 0.1f;
            if (voice.clip == null)
                continue;
            Assert.Contains(voice.clip, monologue.catCalls);
            // Gaps must lie between 6 and 20.2 seconds. At one call per 20.2 seconds, 100 seconds
            // give about 5 calls, and at one per 6 seconds about 16, which is the range the count
            // is held to.
            Assert.InRange(time - lastCall, 6, 20.2f);
            lastCall = time;
            voice.clip = null;
            calls++;
        }
        Assert.InRange(calls, 5, 16);
    }

    [Fact]
    public void RiverPushesAFloweeTowardTheWaypointUpToMaxSpeed()
    {
        RiverCurrent river = Make().AddComponent<RiverCurrent>();
        Renderer look = river.gameObject.AddComponent<MeshRenderer>();
        river.wayPoint = Make();
        Renderer marker = river.wayPoint.AddComponent<MeshRenderer>();
        // The waypoint lies 100 units along +x. The pushed flowee must therefore move toward +x,
        // reach maxSpeed 3 within 51 frames and keep a y velocity of 0.
        river.wayPoint.transform.position = new Vector3(100, 0, 0);
        river.maxSpeed = 3;
        GameObject flowee = Make("Flowee");
        Rigidbody body = flowee.AddComponent<Rigidbody>();
        Engine.Run();
        // On start the waypoint's renderer is hidden, while the river's own renderer stays
        // visible.
        Assert.False(marker.enabled);
        Assert.True(look.enabled);
        Enter(river, flowee);
        Engine.Run();
        Assert.True(body.velocity.x > 0);
        Engine.Run(50);
        Assert.Equal(3, body.velocity.magnitude, 3);
        Assert.Equal(0, body.velocity.y);

        // After the exit the current must stop acting: a velocity set by hand stays unchanged for
        // 10 frames.
        body.velocity = new Vector3(1, 0, 0);
        Exit(river, flowee);
        Engine.Run(10);
        Assert.Equal(1, body.velocity.x);
    }

    [Fact]
    public void FloweeAtTheWaypointRemovesItsParent()
    {
        GameObject container = Make();
        DestroyWaypoint waypoint = Make().AddComponent<DestroyWaypoint>();
        // The waypoint is a child of the container. A Player entry leaves both alone, while a
        // Flowee entry destroys the container and the waypoint with it, which Unity's null
        // comparison then reports.
        waypoint.transform.parent = container.transform;
        Enter(waypoint, Make("Player"));
        Assert.True(container != null);
        Enter(waypoint, Make("Flowee"));
        Assert.True(container == null);
        Assert.True(waypoint == null);
    }

    static ProtoPalette Posterizer(ProtoPalette.relationMode relation, ProtoPalette.generateMode mode)
    {
        ProtoPalette palette = Make().AddComponent<ProtoPalette>();
        palette.posterizer = new Shader();
        palette.globalMode = relation;
        palette.paletteMode = mode;
        // color1 is green and color5 red, with contrast 2 and brightness 0.5, which the material
        // checks below must find.
        palette.paletteSet = new Palette_Five { color1 = Color.green, color5 = new Color(1, 0, 0), contrast = 2, brightness = 0.5f };
        return palette;
    }

    /// <summary>
    /// Reads the five colours back from the screen material's _Color1 to _Color5, in order.
    /// </summary>
    static Color[] Drawn() => Enumerable.Range(1, 5).Select(i => Engine.screen.drawnThrough.GetColor("_Color" + i)).ToArray();

    [Fact]
    public void ManualPaletteIsDrawnThroughTheMaterial()
    {
        ProtoPalette palette = Posterizer(ProtoPalette.relationMode.individual, ProtoPalette.generateMode.manual);
        palette.usesDithering = true;
        palette.ditheringSample = new Texture2D();
        Engine.Run();
        Material drawn = Engine.screen.drawnThrough;
        Assert.Equal(Color.green, Drawn()[0]);
        Assert.Equal(new Color(1, 0, 0), Drawn()[4]);
        Assert.Equal(2, drawn.GetFloat("_Contrast"));
        Assert.Equal(0.5f, drawn.GetFloat("_Brightness"));
        Assert.Equal(1, drawn.GetFloat("_UsesDithering"));
        Assert.Same(palette.ditheringSample, drawn.GetTexture("_Dithering"));

        palette.usesDithering = false;
        // Grayscale must rewrite the same material rather than make a new one. It must also take
        // up the cleared dithering flag, reset contrast to 1 and leave every colour with equal r,
        // g and b.
        palette.Grayscale();
        Assert.Same(drawn, Engine.screen.drawnThrough);
        Assert.Equal(0, drawn.GetFloat("_UsesDithering"));
        Assert.Equal(1, drawn.GetFloat("_Contrast"));
        Assert.All(Drawn(), c => Assert.True(c.r == c.g && c.g == c.b));
    }

    [Fact]
    public void MasterSharesItsMaterialWithSlavesAndIndividualsKeepTheirOwn()
    {
        // The master's manual colours are what the screen shows, even with a random slave present.
        // Once the master is disabled, the slave keeps drawing through the same material, while an
        // individual palette brings its own.
        ProtoPalette master = Posterizer(ProtoPalette.relationMode.master, ProtoPalette.generateMode.manual);
        ProtoPalette slave = Posterizer(ProtoPalette.relationMode.slave, ProtoPalette.generateMode.random);
        Engine.Run();
        Material shared = Engine.screen.drawnThrough;
        Assert.Equal(Color.green, Drawn()[0]);
        master.enabled = false;
        Engine.Run();
        Assert.Same(shared, Engine.screen.drawnThrough);

        slave.enabled = false;
        Posterizer(ProtoPalette.relationMode.individual, ProtoPalette.generateMode.manual);
        Engine.Run();
        Assert.NotSame(shared, Engine.screen.drawnThrough);
    }

    [Fact]
    public void GeneratedPalettesFollowTheirRules()
    {
        ProtoPalette palette = Posterizer(ProtoPalette.relationMode.individual, ProtoPalette.generateMode.random);
        Engine.Run();
        // Lerp spaces the middle colours evenly between the first and last. With green at 0 in
        // color1 and 1 in color5, colours 2 to 4 would get 0.25, 0.5 and 0.75.
        palette.Lerp();
        Color[] lerp = Drawn();
        for (int i = 1; i < 4; i++)
            Assert.Equal(lerp[0].g + (lerp[4].g - lerp[0].g) * i / 4, lerp[i].g, 4);

        palette.Gradient();
        Color[] gradient = Drawn();
        palette.SatGradient();
        Color[] satGradient = Drawn();
        for (int i = 1; i < 5; i++)
        {
            // Gradient makes every channel non-increasing from color1 to color5, and SatGradient
            // lowers saturation by 0.2 per step, checked to two decimals.
            Assert.True(gradient[i].r <= gradient[i - 1].r && gradient[i].g <= gradient[i - 1].g && gradient[i].b <= gradient[i - 1].b);
            Color.RGBToHSV(satGradient[i - 1], out float h0, out float s0, out float v0);
            Color.RGBToHSV(satGradient[i], out float h1, out float s1, out float v1);
            Assert.Equal(s0 - 0.2f, s1, 2);
        }

        // The static randomColor follows the same rules without a component: grayscale colours
        // have equal channels, and lerp colours sit at quarter steps between the ends.
        Color[] gray = ProtoPalette.randomColor(Palette_Five.randomMode.grayscale);
        Assert.All(gray, c => Assert.True(c.r == c.g && c.g == c.b));
        Color[] staticLerp = ProtoPalette.randomColor(Palette_Five.randomMode.lerp);
        Assert.Equal(staticLerp[0].b + (staticLerp[4].b - staticLerp[0].b) / 2, staticLerp[2].b, 4);
        Assert.Equal(staticLerp[0].r + (staticLerp[4].r - staticLerp[0].r) / 4, staticLerp[1].r, 4);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void Benchmark03SpawnsYellowAtLabels(int spawnType)
    {
        Benchmark03 benchmark = Make().AddComponent<Benchmark03>();
        // SpawnType 0 spawns TextMeshPro labels and 1 spawns plain TextMesh labels. Either way
        // there is one yellow @ per NPC, three here.
        benchmark.SpawnType = spawnType;
        benchmark.NumberOfNPC = 3;
        benchmark.TheFont = new Font { material = new Material(new Shader()) };
        Engine.Run();
        Color yellow = new Color(1, 1, 0);
        if (spawnType == 0)
        {
            TextMeshPro[] labels = Engine.objects.Select(o => o.GetComponent<TextMeshPro>()).Where(t => t != null).ToArray();
            Assert.Equal(3, labels.Length);
            Assert.All(labels, t => Assert.True(t.text == "@" && t.color.Equals(yellow) && t.alignment == TextAlignmentOptions.Center));
        }
        else
        {
            TextMesh[] labels = Engine.objects.Select(o => o.GetComponent<TextMesh>()).Where(t => t != null).ToArray();
            Assert.Equal(3, labels.Length);
            Assert.All(labels, t => Assert.True(t.text == "@" && t.color.Equals(yellow) && t.font == benchmark.TheFont));
            // The TextMesh path must also reuse the given font and render with that font's
            // material.
            Assert.All(labels, t => Assert.Same(benchmark.TheFont.material, t.GetComponent<Renderer>().sharedMaterial));
        }
    }
}
