using System.Linq;
using UnityEngine;
using Xunit;

public class CityTest : PlayerTest
{
    CityRandomizer city;
    GameObject car;

    // A match with the car moved off the city's street, where only what a test places stands.
    void StartMatch()
    {
        Start("FraScene");
        Engine.Frame();
        city = GameManager.singleton.GetComponent<CityRandomizer>();
        car = GameManager.singleton.player;
        car.transform.position = new Vector3(100, 0, 0);
    }

    /// <summary>
    /// Grandchildren of the Roads object: every child of every road piece counts as a placed
    /// obstacle.
    /// </summary>
    static Transform[] Obstacles() => Children(GameObject.Find("Roads").transform).SelectMany(Children).ToArray();

    [Fact]
    public void CityPlacesTheEndMarkerNPCsAndObstacles()
    {
        StartMatch();
        var end = city.GetEndModule();
        Assert.StartsWith("Road_End", end.name);
        Assert.True(end.GetComponent<CityBlock>().isEndPoint);
        // Positions are compared as one-decimal strings, so a tiny float difference between the
        // end piece and the marker still passes.
        Assert.Equal(end.transform.position.ToString(), GameObject.Find("GPSEndMarker(Clone)").transform.position.ToString());
        var points = GameObject.FindGameObjectsWithTag("NPCSpawnPoint");
        Assert.Equal(6, points.Length);
        // Each spawn point holds at most one NPC, and at least one holds an NPC standing exactly
        // on it.
        Assert.All(points, p => Assert.InRange(p.transform.childCount, 0, 1));
        Assert.Contains(points, p => p.transform.childCount == 1 && p.transform.GetChild(0).position.ToString() == p.transform.position.ToString());
        Assert.NotEmpty(Obstacles());
        // Every obstacle sits at local z of -1.5 or 0 within its road piece.
        Assert.All(Obstacles(), o => Assert.Contains(o.localPosition.z, new[] { -1.5f, 0f }));
    }

    [Fact]
    public void MignottaPullsTheWheelForHalfASecondAndTheNPCsCallOut()
    {
        StartMatch();
        var controls = car.GetComponent<CarControlSystem>();
        // The car stands at x = 100, so this NPC is 4 units to one side and the next one 4 units
        // to the other.
        Object.Instantiate(city.prefabMignotta, new Vector3(104, 0, 0), Quaternion.identity);
        Object.Instantiate(city.prefabBarbone, new Vector3(96, 0, 0), Quaternion.identity);
        // The pull is on at 0.3 s and over by 0.6 s, which bounds it near half a second.
        Program.RunUntil(0.3);
        Assert.True(controls.problem > 0);
        Program.RunUntil(0.6);
        Assert.Equal(0f, controls.problem);
        Program.RunUntil(16);
        // The x coordinate in each prefix, printed with one decimal, tells the two NPCs' calls
        // apart in the log.
        foreach (var call in new[] { "Whistle at (104.0", "Scream at (96.0" })
        {
            var times = Times(call);
            Assert.InRange(times.Length, 3, 4);
            // Consecutive call times must differ by 5 s to one decimal; in 16 s that gives 3 or 4
            // calls, for example 1, 6 and 11, or 0.5, 5.5, 10.5 and 15.5.
            Assert.All(times.Skip(1).Zip(times, (next, last) => next - last), gap => Assert.Equal(5, gap, 1));
        }
    }

    [Fact]
    public void PropsSoundWhenTheCarHitsThemAtMostOnceInTwoSeconds()
    {
        StartMatch();
        // One prop per obstacle prefab, prefab i at z = 10 + 10i on the car's line at x = 100.
        var props = city.obstacles.Select((prefab, i) => Object.Instantiate(prefab, new Vector3(100, 0, 10 + 10 * i), Quaternion.identity)).ToArray();
        Program.RunUntil(8);
        foreach (var prop in new[] { "Dumpster", "LetterBox", "LightPole", "RoadBlock", "RoadCone", "Barrier", "TrashBin", "TrashBinGround" })
            Assert.Single(Times("event:/Hit/" + prop + " at"));
        // After their hit, props tagged Bidone must not be kinematic and every other prop must be.
        Assert.All(props, p => Assert.Equal(p.tag != "Bidone", p.GetComponent<Rigidbody>().isKinematic));

        // The car goes back behind the Dumpster at z = 10 and is then moved to z = 5; by 10 s
        // exactly one more Dumpster sound must have played.
        car.transform.position = new Vector3(100, 0, 0);
        Program.RunUntil(9.2);
        car.transform.position = new Vector3(100, 0, 5);
        Program.RunUntil(10);
        Assert.Equal(2, Times("event:/Hit/Dumpster at").Length);
    }

    [Fact]
    public void ATrashBinOnTheWindshieldStartsTheWipers()
    {
        StartMatch();
        var wipers = Find<Animator>("Wipers");
        // The first prop leaves the wipers untouched; only the second one, at z = 30, must set the
        // go trigger, and only once.
        Object.Instantiate(city.obstacles[0], new Vector3(100, 0, 10), Quaternion.identity);
        Program.RunUntil(2);
        Assert.Empty(wipers.triggers);
        Object.Instantiate(city.obstacles[6], new Vector3(100, 0, 30), Quaternion.identity);
        Program.RunUntil(4);
        Assert.Equal(new[] { "go" }, wipers.triggers);
    }

    [Fact]
    public void SpawnPointGizmosDrawTwoCubes()
    {
        StartMatch();
        GameObject.Find("NPCSpawnPoint").SendMessage("OnDrawGizmos");
        // The color prints its components without decimals and the vectors with one, so these
        // strings must match the log exactly.
        Assert.Contains("Gizmo cube RGBA(1, 0, 0, 1) at (7.0, 1.0, 10.0) size (2.0, 2.0, 2.0)", Printed);
        Assert.Contains("Gizmo cube RGBA(1, 0, 0, 1) at (7.0, 0.5, 11.0) size (1.0, 1.0, 1.0)", Printed);
    }

    [Fact]
    public void GridCityAndSpaceRollsItsObstaclesAgain()
    {
        Start("CityScene");
        Engine.Frame();
        // Twelve crosses must be found, one of them at (60, 0, 40).
        var crosses = GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "Cross(Clone)").ToArray();
        Assert.Equal(12, crosses.Length);
        Assert.Contains(crosses, c => c.transform.position.ToString() == "(60.0, 0.0, 40.0)");
        // Each script line is a time in seconds and an action; the Space press at 1 s places the
        // obstacles that are then read.
        Play("1 press Space", "1.1 release Space", "1.2 quit");
        var first = Obstacles();
        Assert.NotEmpty(first);
        // In this city each obstacle sits at local x of 7 or 10.
        Assert.All(first, o => Assert.Contains(o.localPosition.x, new[] { 7f, 10f }));
        Play("2 press Space", "2.1 release Space", "2.2 quit");
        // The second press must destroy the first obstacles; a destroyed object compares equal to
        // null.
        Assert.All(first, o => Assert.True(o == null));
        Assert.NotEmpty(Obstacles());
    }

    [Fact]
    public void MapGrowsFromTheStartPieceThenTrimsToItsBudget()
    {
        // With seed 1 the map first grows past its block budget, then trims back to it while
        // keeping the start piece at index 0.
        Start("MapScene", seed: 1);
        var map = ProceduralMapBehavior.mapSingleton;
        var start = map.blocksList[0];
        Program.RunUntil(3);
        Assert.True(map.blocksList.Count > map.blocks);
        Program.RunUntil(6);
        Assert.Equal(map.blocks, map.blocksList.Count);
        Assert.All(map.blocksList, piece => Assert.True(piece != null));
        Assert.Same(start, map.blocksList[0]);
    }

    [Fact]
    public void ShortMapRestartsAndSpaceForcesAPick()
    {
        // With seed 9 the map is still short of its budget at 2.5 s; by 10 s it has started over
        // with a new start piece and reached the budget.
        Start("MapScene", seed: 9);
        var map = ProceduralMapBehavior.mapSingleton;
        var start = map.blocksList[0];
        Program.RunUntil(2.5);
        Assert.True(map.blocksList.Count < map.blocks);
        Program.RunUntil(10);
        Assert.True(start == null);
        Assert.Equal("Start(Clone)", map.blocksList[0].name);
        Assert.Equal(map.blocks, map.blocksList.Count);

        // Without a seed, a Space press at 0.1 s must already have added a piece by 0.15 s.
        Start("MapScene");
        Play("0.1 press Space", "0.15 quit");
        Assert.True(ProceduralMapBehavior.mapSingleton.blocksList.Count > 1);

        // Space in the frame a slot is due to pick, as a new piece makes it busy.
        Start("MapScene", seed: 0);
        Play("0.3 press Space", "0.4 quit");
        Assert.True(ProceduralMapBehavior.mapSingleton.blocksList.Count > 1);
    }
}
