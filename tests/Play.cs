using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the example does: its scenes, its typed commands.
static class Play
{
    public static void Start(string scene) => Commands.Start(scene);

    // the clinic has saved the illness; the sickbed loads as AutoAction loads it
    public static void Sickbed(IllnessType illness)
    {
        Commands.Start("GameEntrance");
        PlayerPrefs.SetInt("illnessType", (int)illness);
        SceneLoader.Instance.LoadScene("levelSickbed", true, true);
        Host.Run(0.1f);
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines) Commands.Do(line);
    }

    // the tool held, moved onto the target and off again, times over
    public static string[] Wipe(string target, int times) =>
        Enumerable.Range(0, times).SelectMany(_ => new[] { "move " + target, "move SickBed/mouth" }).ToArray();

    public static GameObject Find(string path) => Commands.Find(path);

    public static float Alpha(string path) => Find(path).GetComponent<SpriteRenderer>().color.a;

    public static bool Printed(string line) => Host.output.Contains(line);

    public static void NoException() => Assert.DoesNotContain(Host.output, line => line.Contains("Exception"));
}
