/*
 * Drives the whole scene through Program's Play with typed input lines and checks the outcome. One
 * test looks, walks and counts spawned targets; the other shoots a placed target, follows the
 * tracer and checks the frame-rate text. Each test calls Scene first because the object list and
 * the clock are static.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;

public class GameTests
{
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01);

    [Fact]
    public void LookWalkAndSpawn()
    {
        var player = Scene();
        Play("1 10 -5 0 1");
        // The expected position is five units along a 30 degree heading: 5 × sin 30° = 2.5 and 5 ×
        // cos 30° = 4.33.
        Near(new(2.5f, 1, 4.33f), player.transform.position);
        Near(new(0.48f, -0.26f, 0.84f), player.mainCamera.transform.forward);
        Assert.Equal(3, Find<EnemyScript>().Count(e => e.transform.position is { Z: 15, X: >= -14.5f and <= 14.5f, Y: >= 0.5f and <= 9.5f }));
    }

    [Fact]
    public void ShootAndFrameRate()
    {
        var player = Scene();
        Play("1 0 -9 0 0 Fire1");
        var target = Find<EnemyScript>()[0];
        target.transform.localPosition = new(0, 1.6f, 10);
        Play("0.1 0 9 0 0 Fire1");
        Assert.Equal(80, target.health);
        var tracer = Assert.Single(Find<LineRenderer>());
        Near(new(0, 1.6f, 9.5f), tracer.end);
        Play("0.1 0 0 0 1");
        Near(player.gun.transform.position, Assert.Single(Find<LineRenderer>()).start);
        Enumerable.Repeat("0.1 0 0 0 0 Fire1", 4).ToList().ForEach(Play);
        Assert.DoesNotContain(target, Find<EnemyScript>());
        Assert.DoesNotContain(tracer, Find<LineRenderer>());
        Assert.Equal("4", player.frameRate.text);
    }
}
