using System.Linq;
using UnityEngine;
using Xunit;

public class BallTests
{
    static void MouseAt(float x, float y) => Scenes.MouseAt(new Vector3(x, y, 0));

    /// <summary>Moves the held mouse and lets the follower and the drag catch up.</summary>
    static void DragTo(float x, float y)
    {
        MouseAt(x, y);
        Engine.Step();
        Engine.Step();
    }

    static void PressBall()
    {
        // The press lands on the ball's spot, so every drag below is measured from (0, -2).
        MouseAt(0, -2);
        Input.Press(Scenes.Get("Ball"));
        Engine.Step();
    }

    static void Release()
    {
        Input.Release();
        Engine.Step();
    }

    static float Angle(string name) => Play.Angle(Scenes.Get(name).transform);

    static string[] Sounds() => Play.Sources().Select(s => s.clip?.name).ToArray();

    [Fact]
    public void DragFromTheBallAimsTheArrowAndReleaseFlingsIt()
    {
        Play.Load("BallScene");
        var arrow = Play.Get<SpriteRenderer>("Arrow");
        var body = Play.Get<Rigidbody2D>("Ball");
        Assert.False(arrow.enabled);
        PressBall();
        // Pulls of 0.3 and 0.5 give the small and middle arrows; a 1.2 pull to the left gives the
        // long arrow at -90 degrees.
        DragTo(0, -2.3f);
        Assert.Equal(new Vector2(0, -2.3f), (Vector2)Scenes.Get("InputFollower").transform.position);
        Assert.True(arrow.enabled);
        Assert.Equal(("ArrowSmall", 0f), (arrow.sprite.name, Angle("ArrowContainer")));
        DragTo(0, -2.5f);
        Assert.Equal("ArrowMiddle", arrow.sprite.name);
        DragTo(-1.2f, -2);
        Assert.Equal(("ArrowLong", -90f), (arrow.sprite.name, Angle("ArrowContainer")));
        // A pull of 1 straight down ends as velocity (0, 20): the fling points away from the pull,
        // here 20 per unit.
        DragTo(0, -3);
        Release();
        Assert.False(arrow.enabled);
        Assert.Equal(new Vector2(0, 20), body.velocity);
        Engine.Run(0.1f);
        Assert.True(Scenes.Get("Ball").transform.position.y > -0.5f);

        Play.Load("BallScene");
        PressBall();
        Release();
        Assert.Equal(Vector2.zero, Play.Get<Rigidbody2D>("Ball").velocity);
    }

    [Fact]
    public void BallTakesGoldDiesOnTheEnemyAndKnocksOnWalls()
    {
        Play.Load("BallScene");
        // Both pickups are expected to turn 45 degrees in the first second.
        float gold = Angle("Gold"), enemy = Angle("Enemy");
        Engine.Run(1f);
        Assert.Equal(45f, Angle("Gold") - gold, 1);
        Assert.Equal(45f, Angle("Enemy") - enemy, 1);
        PressBall();
        // A pull of 0.38 × (1.2, -3) sends the ball along (-1.2, 3), toward the gold at (-1.2, 1),
        // where its particles are expected.
        DragTo(1.2f * 0.38f, -2 - 3 * 0.38f);
        Release();
        Engine.Run(0.2f);
        Assert.True(Scenes.Get("Gold") == null);
        Assert.Contains("playerGoldSound", Sounds());
        Assert.Equal(new Vector3(-1.2f, 1, 0), Object.FindObjectOfType<ParticleSystem>().transform.position);
        Engine.Run(0.3f);
        Assert.Contains("wallHitSound", Sounds());

        Play.Load("BallScene");
        PressBall();
        // The mirror shot heads for the enemy; the explosion is accepted 0.5 to 1 unit from (1.2,
        // 1).
        DragTo(-1.2f * 0.38f, -2 - 3 * 0.38f);
        Release();
        Engine.Run(0.2f);
        Assert.True(Scenes.Get("Ball") == null);
        Assert.Contains("explosionSound", Sounds());
        Assert.InRange(Vector2.Distance(Object.FindObjectOfType<ParticleSystem>().transform.position, new Vector2(1.2f, 1)), 0.5f, 1f);
    }

    [Fact]
    public void ClicksAndDragsSetTheSpin()
    {
        Play.Load("BallScene");
        var rolling = Play.Get<Rigidbody2D>("RollingBall");
        // One unit right of the ball, which stands at x = -1.5 heading up.
        MouseAt(-0.5f, 0);
        Input.Press();
        Engine.Step();
        Release();
        // A click one unit right gives -60, so 60 per unit, negative to the right; the hold two
        // units right below gives -120.
        Assert.Equal(-60f, rolling.angularVelocity, 3);
        var start = rolling.transform.position;
        Engine.Run(1f);
        Assert.Equal(start.z, rolling.transform.position.z);
        var moved = rolling.transform.position - start;
        Assert.Equal(1.7f, moved.x, 1);
        Assert.Equal(2.9f, moved.y, 1);
        Assert.Equal(0.07f, Play.Get<BallMovement>("RollingBall").velocity, 4);

        // Two units right of the steered ball: held, it turns until it faces that point.
        var steered = Play.Get<Rigidbody2D>("SteeredBall");
        MouseAt(3.5f, -4);
        Input.Press(Scenes.Get("Steering"));
        Engine.Step();
        Assert.Equal(-120f, steered.angularVelocity, 3);
        Engine.Run(3f);
        // After 3 s held, the steered ball faces the point at -90 degrees.
        Assert.Equal(-90f, Angle("SteeredBall"), 0);
        Release();
    }
}
