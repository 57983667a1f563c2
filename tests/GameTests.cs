using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class GameTests
{
    static GameObject Player => Scenes.Get("Player");
    static Transform CameraAt => Camera.main.transform;

    static GameObject[] Monsters() => new[] { "monsterRed", "monsterBlue", "monsterGreen" }.SelectMany(GameObject.FindGameObjectsWithTag).ToArray();

    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;

    /// <summary>
    /// Finds live copies by a component they carry and the "(Clone)" name that a copy of the prefab
    /// has.
    /// </summary>
    static GameObject[] Clones<T>(string prefab)
        => UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<Component>().Select(c => c.gameObject).Where(o => o.name == prefab + "(Clone)").ToArray();

    /// <summary>Puts a copy of the prefab on the creature, as the spawner would, and lets physics run.</summary>
    static GameObject Touch(string prefab)
    {
        var thing = UnityEngine.Object.Instantiate(Scenes.Get(prefab), Player.transform.position, Quaternion.identity);
        Engine.Step();
        Engine.Step();
        return thing;
    }

    static void Drag(Vector3 from, Vector3 to)
    {
        Input.mousePosition = from;
        Input.Press(Scenes.Get("TouchArea"));
        Engine.Step();
        Input.mousePosition = to;
        Engine.Step();
    }

    [Fact]
    public void RoundStartShowsTheLevelAndCountsTime()
    {
        // Level 3 asks for 15 red monsters; the default load asks for 10, as the "1/10" score in
        // later tests shows.
        Play.Load("MonsterGameScene", ("LEVEL", 3));
        Assert.True(Scenes.Get("LevelPanel").activeSelf);
        Assert.Equal("Level 3", Play.Text("LevelText"));
        Assert.Equal("Collect 15 Red Monster", Play.Text("LevelInfoText"));
        Assert.True(Scenes.Get("Level-3").activeInHierarchy);
        Assert.Equal("0/15", Play.Text("ScoreText"));
        Assert.Equal(GameState.Playing, GameManager.Instance.gameState);
        // 1.05 s, just past the first whole second, so the timer shows 1.
        Engine.Run(1.05f);
        Assert.Equal("1", Play.Text("TimeText"));
        Engine.Run(1f);
        Assert.Equal("2", Play.Text("TimeText"));
        Assert.True(Scenes.Get("LevelPanel").activeSelf);
        Engine.Run(1.5f);
        Assert.False(Scenes.Get("LevelPanel").activeSelf);

        Play.Load("MonsterGameScene", ("LEVEL", 4));
        Assert.DoesNotContain(Scenes.All, o => o.name.StartsWith("Level-") && o.activeInHierarchy);
    }

    [Fact]
    public void SpawnerFillsTheMapAndKeepsAddingWhileTheCreatureLives()
    {
        Play.Load("MonsterGameScene");
        // With the creature's collider off, nothing spawned on it is eaten or hurts it, so the
        // counts below only grow.
        Play.Get<CircleCollider2D>("Player").enabled = false;
        float start = Time.time;
        // Stepping until the first monsters exist measures the spawner's delay, expected to be
        // about 4 s.
        while (Monsters().Length == 0)
            Engine.Step();
        Assert.Equal(4f, Time.time - start, 1);
        // The first wave places 200 monsters at once, each 2 to 16 units from the centre across
        // and 2 to 29 up or down.
        Assert.Equal(200, Monsters().Length);
        Assert.All(Monsters(), m => Assert.InRange(Math.Abs(m.transform.position.x), 2f, 16f));
        Assert.All(Monsters(), m => Assert.InRange(Math.Abs(m.transform.position.y), 2f, 29f));
        Assert.Equal((1, 1, 1, 0), (Count("skull"), Count("heart"), Count("headphone"), Count("colorChangerRed") + Count("colorChangerBlue") + Count("colorChangerGreen")));
        // From here a monster is added about every 5 s: 201 after 5.1 s, 204 after 15 s more, 206
        // after 10 s more, while skulls, hearts, headphones and colour changers come on slower
        // timers.
        Engine.Run(5.1f);
        Assert.Equal(201, Monsters().Length);
        Engine.Run(15f);
        Assert.Equal((204, 2), (Monsters().Length, Count("skull")));
        Engine.Run(5f);
        Assert.Equal((2, 1), (Count("heart"), Count("headphone")));
        Engine.Run(5f);
        Assert.Equal((206, 1, 2), (Monsters().Length, Count("colorChangerRed") + Count("colorChangerBlue") + Count("colorChangerGreen"), Count("headphone")));

        // Once the creature is gone the test waits 31 s, then expects the monster count to stay
        // the same for 30 s more.
        UnityEngine.Object.Destroy(Player);
        Engine.Run(31f);
        int left = Monsters().Length;
        Engine.Run(30f);
        Assert.Equal(left, Monsters().Length);
    }

    [Fact]
    public void MonstersWalkStraightAndTurnEveryTwoToSixSeconds()
    {
        Play.Load("MonsterGameScene");
        Play.Get<CircleCollider2D>("Player").enabled = false;
        Engine.Run(4.2f);
        var monster = Monsters()[0].transform;
        var turns = new List<float>();
        Vector3 last = monster.position, heading = Vector3.zero;
        for (int i = 0; i < 60 * 14; i++)
        {
            Engine.Step();
            var step = monster.position - last;
            last = monster.position;
            // Each step moves a monster exactly Time.deltaTime, so it walks at 1 unit per second.
            Assert.Equal(Time.deltaTime, step.magnitude, 4);
            // A heading change longer than 0.01 between unit vectors counts as a turn, stamped
            // with the step's time.
            if (heading != Vector3.zero && (heading - step.normalized).magnitude > 0.01f)
                turns.Add(Time.time);
            heading = step.normalized;
        }
        Assert.True(turns.Count >= 2);
        for (int i = 1; i < turns.Count; i++)
            Assert.InRange(turns[i] - turns[i - 1], 1.98f, 6.02f);
    }

    [Fact]
    public void DragOnTheTouchAreaSteersTheCreature()
    {
        Play.Load("MonsterGameScene");
        Assert.False(Scenes.Get("Joystick").activeSelf);
        // Offsets below are measured from this screen point on the touch area.
        var centre = new Vector3(540, 960, 0);
        Drag(centre, centre + new Vector3(100, 0, 0));
        var start = Player.transform.position;
        Engine.Run(1f);
        Assert.Equal(1f, Player.transform.up.x, 3);
        // Dragged 100 pixels right, the creature faces +x and covers about 8 / 3.5 ≈ 2.29 units in
        // one second.
        Assert.Equal(8 / 3.5f, Player.transform.position.x - start.x, 1);

        // A 10-pixel offset leaves the creature standing, where 100 pixels moved it.
        Input.mousePosition = centre + new Vector3(10, 0, 0);
        Engine.Step();
        start = Player.transform.position;
        Engine.Run(0.5f);
        Assert.Equal(start, Player.transform.position);

        Input.mousePosition = centre + new Vector3(0, 100, 0);
        Engine.Step();
        Assert.Equal(1f, Player.transform.up.y, 3);
        Input.Release();
        Engine.Step();
        start = Player.transform.position;
        Engine.Run(0.5f);
        Assert.Equal(start, Player.transform.position);

        // A second finger on the touch area while the zoom button is held.
        Input.Press(Scenes.Get("ZoomButton"));
        Engine.Step();
        // With the zoom button holding the first finger, this drag left is ignored: heading stays
        // up and the creature does not move.
        Drag(centre, centre - new Vector3(100, 0, 0));
        Engine.Run(0.5f);
        Assert.Equal(1f, Player.transform.up.y, 3);
        Assert.Equal(start, Player.transform.position);
    }

    [Fact]
    public void JoystickTurnsAndMovesTheCreature()
    {
        // IS_JOYSTICK = 1 makes the joystick pad visible at load.
        Play.Load("MonsterGameScene", ("IS_JOYSTICK", 1));
        var pad = Scenes.Get("Joystick");
        var knob = Play.Get<RectTransform>("Knob");
        Vector2 corner = pad.transform.position;
        Assert.True(pad.activeSelf);
        // Pausing first shows that pressing the pad resumes play.
        GameManager.Instance.PauseGame();

        // A press 300 right and 150 up from the pad's position puts the knob at (100, 0), turns
        // the creature to +x and moves it at speed 6 along its up vector.
        EventSystem.Send<IPointerDownHandler>(pad, h => h.OnPointerDown(new PointerEventData { position = corner + new Vector2(300, 150) }));
        Assert.Equal(GameState.Playing, GameManager.Instance.gameState);
        Assert.Equal(new Vector2(100, 0), knob.anchoredPosition);
        var start = Player.transform.position;
        Engine.Run(0.5f);
        Assert.Equal(1f, Player.transform.up.x, 3);
        Assert.True(Player.transform.position.x > start.x);
        Assert.Equal(Player.transform.up.normalized, ((Vector3)Play.Get<Rigidbody2D>("Player").velocity).normalized);
        Assert.Equal(6f, Play.Get<Rigidbody2D>("Player").velocity.magnitude, 3);

        // A drag far outside still leaves the knob 100 from its anchor, so its travel is clamped
        // to that radius.
        EventSystem.Send<IDragHandler>(pad, h => h.OnDrag(new PointerEventData { position = corner + new Vector2(900, 900) }));
        Assert.Equal(100f, knob.anchoredPosition.magnitude, 3);
        Engine.Step();
        // Letting go recentres the knob; the creature then stops and keeps its last heading.
        EventSystem.Send<IPointerUpHandler>(pad, h => h.OnPointerUp(new PointerEventData()));
        Assert.Equal(Vector2.zero, knob.anchoredPosition);
        Engine.Step();
        start = Player.transform.position;
        float turned = Play.Angle(Player.transform);
        Engine.Run(0.5f);
        Assert.Equal(start, Player.transform.position);
        Assert.Equal(turned, Play.Angle(Player.transform));
    }

    [Fact]
    public void CreatureEatsItsColourGrowsOnOthersAndTakesPickups()
    {
        Play.Load("MonsterGameScene");
        // The spawner is removed so only the copies placed here can touch the creature.
        UnityEngine.Object.Destroy(Scenes.Get("Spawner"));
        // A red monster, the creature's starting colour, is eaten: it is destroyed, the score
        // rises to 1/10 and a red splash and BonusUp appear.
        Assert.True(Touch("MonsterRed") == null);
        Assert.Equal("1/10", Play.Text("ScoreText"));
        Assert.Single(Clones<SpriteRenderer>("SplashRed"));
        Assert.Single(Clones<SpriteRenderer>("BonusUp"));
        // A blue one is destroyed too, brings a BonusDown and grows the creature to scale 1.2.
        Assert.True(Touch("MonsterBlue") == null);
        Assert.Single(Clones<SpriteRenderer>("SplashBlue"));
        Assert.Single(Clones<SpriteRenderer>("BonusDown"));
        Assert.Equal(1.2f, Player.transform.localScale.x, 3);
        Engine.Run(1.1f);
        Assert.Empty(Clones<SpriteRenderer>("SplashRed"));

        // Two hearts give two PlusOne effects and bring the scale back to 1; a green monster then
        // grows it to 1.2 again.
        Assert.True(Touch("Heart") == null);
        Touch("Heart");
        Assert.Equal(2, Clones<SpriteRenderer>("PlusOne").Length);
        Assert.Equal(1f, Player.transform.localScale.x, 3);
        Touch("MonsterGreen");
        Assert.Equal(1.2f, Player.transform.localScale.x, 3);

        // The blue changer turns the sprite blue, so a blue monster now scores (2/10) without
        // changing the scale.
        Assert.True(Touch("ColorChangerBlue") == null);
        Assert.Equal("PlayerBlue", Play.Get<SpriteRenderer>("Player").sprite.name);
        Touch("MonsterBlue");
        Assert.Equal("2/10", Play.Text("ScoreText"));
        Assert.Equal(1.2f, Player.transform.localScale.x, 3);

        // The headphone adds the headphone sprite, shows the notes and plays a Track clip at
        // volume 0.3; a second headphone stays in place while the first is active.
        Assert.True(Touch("Headphone") == null);
        var track = Play.Get<AudioSource>("HeadMusic");
        Assert.Equal("PlayerBlueHeadphone", Play.Get<SpriteRenderer>("Player").sprite.name);
        Assert.True(Scenes.Get("MusicalNotes").activeSelf);
        Assert.True(track.isPlaying);
        Assert.Equal(0.3f, track.volume);
        Assert.StartsWith("Track", track.clip.name);
        Assert.False(Touch("Headphone") == null);
        // After 30 s the headphone effect ends and sprite, notes and track go back.
        Engine.Run(30f);
        Assert.Equal("PlayerBlue", Play.Get<SpriteRenderer>("Player").sprite.name);
        Assert.False(Scenes.Get("MusicalNotes").activeSelf);
        Assert.False(track.isPlaying);
    }

    [Fact]
    public void ReachingTheGoalSpawnsTheKeyAndTouchingItCompletesTheLevel()
    {
        Play.Load("MonsterGameScene");
        // Nine reds leave the score one short of the goal, so no key exists yet.
        for (int i = 0; i < 9; i++)
            Touch("MonsterRed");
        Assert.Equal(0, Count("levelKey"));
        Assert.False(Scenes.Get("Sparks").activeSelf);
        Touch("MonsterRed");
        Assert.Equal("10/10", Play.Text("ScoreText"));
        // One more step after the tenth red brings the level-complete sound at full volume, a key
        // at least 2 units out on both axes, the sparks and the info text.
        Engine.Step();
        Assert.Contains(Play.Sources(), s => s.clip?.name == "gameLevelCompleteSound" && s.volume == 1);
        var key = GameObject.FindGameObjectWithTag("levelKey").transform.position;
        Assert.True(Math.Abs(key.x) >= 2 && Math.Abs(key.y) >= 2);
        Assert.True(Scenes.Get("Sparks").activeSelf);
        Assert.True(Scenes.Get("GameInfoPanel").activeSelf);
        Assert.Equal("Find the key to complete level..", Play.Text("GameInfoText"));
        // Eating past the goal keeps the score at 10/10 and adds no second key.
        Touch("MonsterRed");
        Assert.Equal("10/10", Play.Text("ScoreText"));
        Assert.Equal(1, Count("levelKey"));

        // Standing on the key hides the creature, shows the level-complete panel and saves LEVEL
        // as 2.
        Player.transform.position = key;
        Engine.Step();
        Engine.Step();
        Assert.False(Player.activeSelf);
        Assert.True(Scenes.Get("LevelCompletePanel").activeSelf);
        Assert.False(Scenes.Get("GamePanel").activeSelf);
        Assert.False(Scenes.Get("GameOverPanel").activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("LEVEL", 0));
        Engine.Run(4f);
        Assert.False(Scenes.Get("GameInfoPanel").activeSelf);
    }

    [Fact]
    public void HittingAWallEndsTheRunWithAShakeAndTheScore()
    {
        // BESTSCORE starts at 1, so the score of 2 made here counts as a new best.
        Play.Load("MonsterGameScene", ("BESTSCORE", 1));
        Touch("MonsterRed");
        Touch("MonsterRed");
        // At x = 16 the creature lives and the camera sits on it at z = -10; moved to x = 17 it is
        // gone two steps later and the game is over.
        Player.transform.position = new Vector3(16, 0, 0);
        Engine.Step();
        var stood = new Vector3(16, 0, -10);
        Assert.Equal(stood, CameraAt.position);
        Player.transform.position = new Vector3(17, 0, 0);
        Engine.Step();
        Engine.Step();
        Assert.True(Player == null);
        Assert.Equal(GameState.GameOver, GameManager.Instance.gameState);
        Assert.Single(Clones<ParticleSystem>("PlayerExplosion"));
        Assert.Contains(Play.Sources(), s => s.clip?.name == "explosionSound");
        Assert.False(Play.Get<CameraController>("Main Camera").enabled);
        // The camera is off its spot at 0.2 s, back by 0.45 s and at the map centre (0, 0, -10) by
        // 0.55 s; the game-over panel follows by 0.65 s.
        Engine.Run(0.2f);
        Assert.NotEqual(stood, CameraAt.position);
        Engine.Run(0.25f);
        Assert.Equal(stood, CameraAt.position);
        Engine.Run(0.1f);
        Assert.Equal(new Vector3(0, 0, -10), CameraAt.position);
        Assert.False(Scenes.Get("GameOverPanel").activeSelf);
        Engine.Run(0.1f);
        Assert.True(Scenes.Get("GameOverPanel").activeSelf);
        Assert.False(Scenes.Get("GamePanel").activeSelf);
        // The shown score starts at 0 and reaches 2 within 0.35 s more, while the background music
        // is muted and the explosion plays at full volume.
        Assert.Equal("0", Play.Text("GameOverScoreText"));
        Engine.Step();
        Assert.Equal(0f, Play.Get<AudioSource>("BackgroundMusic").volume);
        Assert.Contains(Play.Sources(), s => s.clip?.name == "explosionSound" && s.volume == 1);
        Engine.Run(0.35f);
        Assert.Equal("2", Play.Text("GameOverScoreText"));
        Assert.True(UIManagerScript.Instance.HasNewBestScore);
        Assert.Equal(2, PlayerPrefs.GetInt("BESTSCORE", 0));
        Assert.Empty(Clones<ParticleSystem>("PlayerExplosion"));
    }

    [Theory]
    [InlineData("Skull", 1)]
    [InlineData("MonsterGreen", 6)]
    public void SkullsAndTooManyHitsEndTheRunToo(string prefab, int touches)
    {
        Play.Load("MonsterGameScene");
        // The run survives touches - 1 contacts and ends on the last: one skull, or the sixth
        // green monster, a colour the creature cannot eat.
        for (int i = 1; i < touches; i++)
            Touch(prefab);
        Assert.False(Player == null);
        Touch(prefab);
        Assert.True(Player == null);
        Assert.Equal(GameState.GameOver, GameManager.Instance.gameState);
        Engine.Run(1f);
        Assert.True(Scenes.Get("GameOverPanel").activeSelf);
        // A score of 0 sets no new best.
        Assert.False(UIManagerScript.Instance.HasNewBestScore);
    }

    [Theory]
    [InlineData("PlayAgainButton", 0.5f, "MonsterGameScene")]
    [InlineData("HomeButton", 0.2f, "Main")]
    public void GameOverButtonsLoadTheirSceneAfterADelay(string button, float delay, string scene)
    {
        Play.Load("MonsterGameScene");
        Touch("Skull");
        Engine.Run(0.7f);
        var before = Scenes.Get("Main Camera");
        Play.Click(button);
        // The old scene must still exist 0.05 s before the button's delay and be gone 0.05 s after
        // it, with the named scene active.
        Engine.Run(delay - 0.05f);
        Assert.False(before == null);
        Engine.Run(0.1f);
        Assert.True(before == null);
        Assert.Equal(scene, UnityEngine.SceneManagement.SceneManager.activeSceneName);
    }

    [Fact]
    public void HoldingZoomShowsTheWholeMap()
    {
        Play.Load("MonsterGameScene");
        // With the creature at (3, 4), holding zoom centres the camera on the map at size 30,
        // stops the follow script and marks the creature with an ArrowDown 3 units above it at z =
        // 1.
        Player.transform.position = new Vector3(3, 4, 0);
        Engine.Step();
        Input.Press(Scenes.Get("ZoomButton"));
        Engine.Step();
        Assert.Equal(new Vector3(0, 0, -10), CameraAt.position);
        Assert.Equal(30f, Camera.main.orthographicSize);
        Assert.False(Play.Get<CameraController>("Main Camera").enabled);
        var arrow = Clones<SpriteRenderer>("ArrowDown").Single();
        Assert.Equal(new Vector3(3, 7, 1), arrow.transform.position);

        // Releasing removes the arrow, restores size 11 and puts the camera back over the
        // creature.
        Input.Release();
        Engine.Step();
        Assert.True(arrow == null);
        Assert.Equal(11f, Camera.main.orthographicSize);
        Assert.Equal(new Vector3(3, 4, -10), CameraAt.position);
    }

    [Fact]
    public void CameraFollowsTheCreatureUntilItIsGone()
    {
        Play.Load("MonsterGameScene");
        Player.transform.position = new Vector3(5, -2, 0);
        Engine.Step();
        Assert.Equal(new Vector3(5, -2, -10), CameraAt.position);
        // Once the creature is destroyed the camera keeps its last spot.
        UnityEngine.Object.Destroy(Player);
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(5, -2, -10), CameraAt.position);
    }

    [Fact]
    public void PauseFreezesTheGameAndMuteSilencesIt()
    {
        Play.Load("MonsterGameScene");
        Play.Click("PauseButton");
        Assert.Equal(GameState.Pause, GameManager.Instance.gameState);
        float time = Time.time;
        Engine.Run(1f);
        Assert.Equal(time, Time.time);
        Play.Click("ResumeButton");
        Assert.Equal((GameState.Playing, 1f), (GameManager.Instance.gameState, Time.timeScale));
        Play.Click("SoundOffButton");
        Assert.Equal(0f, AudioListener.volume);
        Play.Click("SoundOnButton");
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void MusicPlaysAndEachSoundIsATemporarySource()
    {
        Play.Load("MonsterGameScene");
        var music = Play.Get<AudioSource>("BackgroundMusic");
        Assert.True(music.isPlaying);
        Assert.Equal(0.2f, music.volume);
        // Each one-shot sound is a source of its own that is still playing at 0.9 s and destroyed
        // by 1.1 s.
        SoundHelper.Instance.MakeWallHitSound();
        var shot = Play.Sources().Single(s => s.clip?.name == "wallHitSound");
        Engine.Run(0.9f);
        Assert.True(shot.isPlaying);
        Engine.Run(0.2f);
        Assert.True(shot == null);
        SoundHelper.Instance.MakeLoseSound();
        Assert.Contains(Play.Sources(), s => s.clip?.name == "loseSound");

        // StopAllAudio(0.5) leaves the music at 0.2 at 0.4 s and has every source at 0 by 0.6 s.
        SoundHelper.Instance.StopAllAudio(0.5f);
        Engine.Run(0.4f);
        Assert.Equal(0.2f, music.volume);
        Engine.Run(0.2f);
        Assert.All(Play.Sources(), s => Assert.Equal(0f, s.volume));

        // A second headphone track is not cut off when the first one's 30 seconds end.
        SoundHelper.Instance.MakeHeadPhoneSound();
        Engine.Run(10f);
        SoundHelper.Instance.MakeHeadPhoneSound();
        Engine.Run(25f);
        Assert.True(Play.Get<AudioSource>("HeadMusic").isPlaying);
    }

    [Fact]
    public void DecorationsSpinAndExpire()
    {
        Play.Load("MonsterGameScene", ("LEVEL", 7));
        Assert.Equal(7, Play.Get<EffectHelper>("EffectHelper").GetLevel());
        UnityEngine.Object.Destroy(Scenes.Get("Spawner"));
        var heart = UnityEngine.Object.Instantiate(Scenes.Get("Heart"), new Vector3(5, 5, 1), Quaternion.identity).transform;
        var key = UnityEngine.Object.Instantiate(Scenes.Get("LevelKey"), new Vector3(-5, 5, 1), Quaternion.identity).transform;
        var changer = UnityEngine.Object.Instantiate(Scenes.Get("ColorChangerRed"), new Vector3(5, -5, 1), Quaternion.identity);
        Engine.Run(2f);
        // In 2 s the heart turns 0.9 degrees and the key the same amount the other way.
        Assert.Equal(0.9f, Play.Angle(heart), 2);
        Assert.Equal(-0.9f, Play.Angle(key), 2);
        // One step of 497 s after the earlier 2 s, then one of 2 s: the changer must last past 499
        // s and be gone by 501 s.
        Engine.Step(497f);
        Assert.False(changer == null);
        Engine.Step(2f);
        Assert.True(changer == null);

        PlayerPrefs.DeleteAll();
        // With PlayerPrefs cleared, GetLevel is expected to give 150.
        Assert.Equal(150, Play.Get<EffectHelper>("EffectHelper").GetLevel());
    }
}
