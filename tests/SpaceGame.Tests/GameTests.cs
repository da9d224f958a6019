using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using SpaceGame;
using Xunit;

// Every test swaps Console's input and output, so none may run beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>Hands the game one pad line per frame and calls before(n) just before line n is read.</summary>
    class Pad : TextReader
    {
        readonly string[] lines;
        readonly Action<int> before;
        int next;

        public Pad(string[] lines, Action<int> before) { this.lines = lines; this.before = before; }

        public override string ReadLine()
        {
            if (next == lines.Length)
                return null;
            before(next);
            return lines[next++];
        }
    }

    /// <summary>Runs a new game on the pad lines and returns the printed lines of each frame.</summary>
    static List<string[]> Play(Action<GameObject[], int> before, params string[] pad)
    {
        Game1 game = new Game1();
        FieldInfo enemyShips = typeof(Game1).GetField("enemyShips", BindingFlags.NonPublic | BindingFlags.Instance);
        StringWriter screen = new StringWriter();
        Console.SetIn(new Pad(pad, n => before((GameObject[])enemyShips.GetValue(game), n)));
        Console.SetOut(screen);
        game.Run();
        return screen.ToString().Split("frame ", StringSplitOptions.RemoveEmptyEntries)
            .Select(frame => frame.Split('\n', StringSplitOptions.RemoveEmptyEntries)).ToList();
    }

    static string[] Lines(string[] frame, string asset) => frame.Where(line => line.StartsWith(asset + " ")).ToArray();

    /// <summary>The numbers of a draw line: x y z scale for a model.</summary>
    static float[] Numbers(string line) =>
        line.Split(' ').Skip(1).Where(word => word != "scale").Select(word => float.Parse(word, CultureInfo.InvariantCulture)).ToArray();

    static float[] Ship(string[] frame) => Numbers(Lines(frame, "Models/Ship").Single());

    /// <summary>Stops the three starting enemies far from the ship and from the missiles' path.</summary>
    static void Park(GameObject[] enemies)
    {
        for (int i = 0; i < 3; i++)
        {
            enemies[i].position.X = 300 + 75 * i;
            enemies[i].position.Z = 0;
            enemies[i].velocity = Vector3.Zero;
        }
    }

    /// <summary>Moves the dead enemies far from the ship, so that none comes back on it.</summary>
    static void Clear(GameObject[] enemies)
    {
        foreach (GameObject enemy in enemies.Where(x => !x.alive))
            enemy.position = new Vector3(-300, 45, 0);
    }

    static void Place(GameObject enemy, float x, float y, float z, float scale)
    {
        enemy.position = new Vector3(x, y, z);
        enemy.velocity = Vector3.Zero;
        enemy.scale = scale;
    }

    [Fact]
    public void StartShowsTheFieldAndTheWindmillsMoveAcrossTheEdge()
    {
        List<string[]> frames = Play((e, n) => { if (n == 0) { Park(e); e[0].position.X = 499; e[0].velocity.X = 3; } }, "", "", "", "", "");
        string[] first = frames[0];
        Assert.StartsWith("Models/Terrain ", first[1]);
        Assert.Equal("Models/Ship 0 45 0 scale 0.5", first[2]);
        float[][] windmills = Lines(first, "Models/Windmill").Select(Numbers).ToArray();
        Assert.Equal(3, windmills.Length);
        Assert.All(windmills, w => { Assert.Equal(45, w[1]); Assert.Equal(20, w[3]); });
        // 499 + 3 crosses 500 and comes back in at the opposite edge, then goes on moving.
        Assert.Equal(-502, windmills[0][0]);
        Assert.Equal(-499, Numbers(Lines(frames[1], "Models/Windmill")[0])[0]);
        Assert.Equal("Models/HUD 0 0 source 0 0 800 600", first[^2]);
        Assert.Equal(new[] { "Models/Light 384 28 source 0 0 32 32", "Models/Light 384 28 source 32 0 32 32",
            "Models/Light 384 28 source 0 32 32 32", "Models/Light 384 28 source 32 32 32 32", "Models/Light 384 28 source 0 0 32 32" },
            frames.Select(f => f[^1]));
    }

    [Fact]
    public void TheStickTurnsTheShoulderThrustsAndTheShipDriftsAcrossTheEdge()
    {
        string[] pad = new[] { "1" }.Concat(Enumerable.Repeat("RightShoulder", 150)).Concat(new[] { "", "" }).ToArray();
        List<float[]> ships = Play((e, n) => { if (n == 0) Park(e); }, pad).Select(Ship).ToList();
        Assert.Equal(new float[] { 0, 45, 0 }, ships[0][..3]);
        // Turned 0.1 rad by the full stick, the ship thrusts 0.05 along (sin -0.1, cos -0.1).
        Assert.Equal(0.05 * Math.Sin(-0.1), ships[1][0], 5);
        Assert.Equal(0.05 * Math.Cos(-0.1), ships[1][2], 5);
        Assert.True(ships[2][2] - ships[1][2] > ships[1][2] - ships[0][2]);
        Assert.Single(Enumerable.Range(1, ships.Count - 1), i => ships[i - 1][2] > 450 && ships[i][2] < -450);
        float drift = ships[^1][2] - ships[^2][2];
        Assert.True(drift > 7);
        Assert.Equal(drift, ships[^2][2] - ships[^3][2], 3);
    }

    [Fact]
    public void AFiresOneMissileAlongTheHeadingAndTwentyAtMost()
    {
        string[] pad = new[] { "1", "A", "A" }.Concat(Enumerable.Repeat(new[] { "", "A" }, 20).SelectMany(p => p))
            .Concat(Enumerable.Repeat("", 85)).Append("A").ToArray();
        List<string[]> frames = Play((e, n) => { if (n == 0) Park(e); }, pad);
        float[] shot = Numbers(Lines(frames[1], "Models/Shot").Single());
        Assert.Equal(50 * Math.Sin(-0.1), shot[0], 3);
        Assert.Equal(47, shot[1]);
        Assert.Equal(50 * Math.Cos(-0.1), shot[2], 3);
        // Held down, A fires nothing more; the missile goes on 50 a frame.
        Assert.Equal(100 * Math.Cos(-0.1), Numbers(Lines(frames[2], "Models/Shot").Single())[2], 3);
        Assert.Equal(20, Lines(frames[42], "Models/Shot").Length);
        // A missile over 6000 out is retired, and its slot fires again.
        Assert.Contains(Lines(frames[^1], "Models/Shot").Select(Numbers), s => Math.Abs(s[2] - shot[2]) < 0.01);
    }

    [Fact]
    public void AHitEnemyComesBackAtHalfScaleWithItsOtherHalfBeside()
    {
        List<string[]> frames = Play((e, n) => { if (n == 0) { Park(e); Place(e[0], 0, 45, 200, 20); } }, "A", "", "", "");
        // The missile meets it at 0 47 150 in the third frame.
        Assert.Equal(3, Lines(frames[1], "Models/Windmill").Length);
        Assert.Empty(Lines(frames[2], "Models/Shot"));
        Assert.Equal(2, Lines(frames[2], "Models/Windmill").Length);
        float[][] halves = Lines(frames[3], "Models/Windmill").Select(Numbers).Where(w => w[3] == 10).ToArray();
        Assert.Equal(2, halves.Length);
        Assert.All(halves, w => Assert.True(Math.Abs(w[0]) < 125 && Math.Abs(w[2] - 200) < 125));
    }

    [Fact]
    public void AShipThatMeetsAnEnemyIsPutBackAndTheEnemySplits()
    {
        // The ship thrusts along Z and the enemy is put beside it on X. Their spheres' radii add up
        // to 2√3 × 20 / 2 + 2√3 × 0.5 / 2 ≈ 35.5.
        List<string[]> frames = Play((e, n) =>
        {
            Park(e);
            Clear(e);
            if (n < 2) Place(e[0], 36 - 6 * n, 45, 0, 20);
        }, "RightShoulder", "RightShoulder", "");
        Assert.Equal(new float[] { 0, 45, 0.05f }, Ship(frames[0])[..3]);
        Assert.Equal(3, Lines(frames[0], "Models/Windmill").Length);
        Assert.Equal(new float[] { 0, 45, 0 }, Ship(frames[1])[..3]);
        Assert.Equal(2, Lines(frames[1], "Models/Windmill").Length);
        Assert.Equal(2, Lines(frames[2], "Models/Windmill").Count(line => line.EndsWith(" scale 10")));
    }

    [Fact]
    public void BPutsTheShipAtTheCentre()
    {
        List<float[]> ships = Play((e, n) => { if (n == 0) Park(e); }, "RightShoulder", "RightShoulder", "B").Select(Ship).ToList();
        Assert.NotEqual(0, ships[1][2]);
        Assert.Equal(new float[] { 0, 45, 0 }, ships[2][..3]);
    }

    [Fact]
    public void AShotSmallestEnemyStaysDeadAndCountsAsOneKill()
    {
        string[] pad = new[] { "A" }.Concat(Enumerable.Repeat("", 12)).ToArray();
        List<string[]> frames = Play((e, n) => { if (n == 0) { Park(e); Place(e[0], 0, 45, 200, 2.5f); } }, pad);
        // The missile meets it at 0 47 200 in the fourth frame, and a killed 2.5 stays dead.
        Assert.Equal(3, Lines(frames[2], "Models/Windmill").Length);
        Assert.All(frames.Skip(3), f => Assert.Equal(2, Lines(f, "Models/Windmill").Length));
        Assert.All(frames, f => Assert.StartsWith("Models/HUD ", f[^2]));
    }

    [Fact]
    public void ShootingAllTwentyFourSmallestEnemiesAtOnceWinsTheGame()
    {
        // Every fourth frame all living enemies are gathered at 0 45 150 and one missile kills them
        // together: 3 at scale 20, 6 at 10, 12 at 5 and then 24 at 2.5, so the count steps from -3 to 21.
        string[] pad = Enumerable.Repeat(new[] { "A", "", "", "" }, 4).SelectMany(p => p).Append("").ToArray();
        List<string[]> frames = Play((e, n) =>
        {
            if (n % 4 == 0)
                foreach (GameObject enemy in e.Where(x => x.alive))
                    Place(enemy, 0, 45, 150, enemy.scale);
        }, pad);
        Assert.Equal(24, Lines(frames[13], "Models/Windmill").Count(line => line.EndsWith(" scale 2.5")));
        Assert.StartsWith("Models/HUD ", frames[13][^2]);
        Assert.Empty(Lines(frames[^1], "Models/Windmill"));
        Assert.StartsWith("Models/Win ", frames[^1][^2]);
    }

    [Fact]
    public void TheFifthCrashLosesTheGameEvenWhenTwoComeTogether()
    {
        // One enemy is put on the resting ship in each of the first four frames, and two in the fifth.
        List<string[]> frames = Play((e, n) =>
        {
            if (n == 0) Park(e);
            Clear(e);
            foreach (GameObject enemy in e.Where(x => x.alive).Take(n < 4 ? 1 : n == 4 ? 2 : 0).ToList())
                Place(enemy, 0, 45, 0, 20);
        }, Enumerable.Repeat("", 6).ToArray());
        Assert.StartsWith("Models/HUD ", frames[3][^2]);
        Assert.StartsWith("Models/Lose ", frames[4][^2]);
        Assert.StartsWith("Models/Lose ", frames[5][^2]);
    }

    [Fact]
    public void BackEndsTheGameWithoutDrawingOrReadingOn()
    {
        int read = 0;
        List<string[]> frames = Play((e, n) => read = n + 1, "", "Back", "");
        Assert.Single(frames);
        Assert.Equal(2, read);
    }
}
