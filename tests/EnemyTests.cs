/*
 * Drives enemies built by Spawn through fixed engine steps and checks what they do. Each test
 * places a player collider on the x axis and sets an enemy's fields while it is inactive. It then
 * activates the enemy and advances with Frames, at 0.1 s per frame unless told otherwise, before
 * reading positions, pathfinder flags, animator booleans, state, health and the count of active
 * bullets. Sound checks compare the console lines Log captures during an action. Fields must be
 * set before SetActive(true), and frame counts are picked to land just before and just after each
 * timed change.
 */
using Pathfinding;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>
/// The enemies, the boss and its room, the bullets and the animation-event sounds.
/// </summary>
public class EnemyTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this call gives every test its own freshly
    /// loaded scene and Steam state.
    /// </summary>
    public EnemyTests()
    {
        Clean();
    }

    /// <summary>
    /// An inactive enemy with its body, trigger, animator and path follower; the caller fills its
    /// fields and activates it.
    /// </summary>
    private static T Spawn<T>(float x, float health = 5) where T : Enemy, new()
    {
        // The object starts inactive so that every component and the caller's field values are in
        // place before T's start-up code runs on SetActive(true).
        GameObject body = Make("Enemy", x, false);
        // GetComponent<Collider2D> returns this first collider, so the death checks read this body
        // collider, while the one stored as triggerCollider is the one Knock switches off.
        body.AddComponent<Collider2D>();
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Animator>();
        // Search and movement start off, so a test can tell when the enemy's own code turns them
        // on.
        body.AddComponent<AILerp>().canSearch = false;
        body.GetComponent<AILerp>().canMove = false;
        T enemy = body.AddComponent<T>();
        // health starts from this value on activation, 5 by default, as the first knock test
        // checks.
        enemy.maxHealth = ScriptableObject.CreateInstance<FloatValue>();
        enemy.maxHealth.initialValue = health;
        enemy.triggerCollider = body.AddComponent<Collider2D>();
        return enemy;
    }

    /// <summary>
    /// FindGameObjectsWithTag returns only active objects, so the inactive bullet prefabs made with
    /// Make("Bullet", 0, false) are not counted, only fired bullets are.
    /// </summary>
    private static int Shots()
    {
        return GameObject.FindGameObjectsWithTag("Bullet").Length;
    }

    [Fact]
    public void AKnockTurnsTheTriggerOffHurtsAndThenSettlesTheEnemy()
    {
        Enemy enemy = Spawn<Enemy>(0);
        enemy.gameObject.SetActive(true);
        Assert.Equal(5, enemy.health);
        Rigidbody2D body = enemy.GetComponent<Rigidbody2D>();
        body.velocity = new Vector2(3, 0);
        enemy.currentState = EnemyState.stagger;
        // From 5 health a knock of damage 2 leaves 3 and disables the trigger at once; two frames
        // of 0.1 s cover the 0.2 s knock time, after which velocity is zero, the trigger is back
        // on and the state is idle.
        enemy.Knock(body, 0.2f, 2);
        Assert.False(enemy.triggerCollider.enabled);
        Assert.Equal(3, enemy.health);
        Frames(2);
        Assert.True(enemy.triggerCollider.enabled && body.velocity.x == 0);
        Assert.Equal(EnemyState.idle, enemy.currentState);
        // This knock's 3 damage takes the remaining 3 health to 0, and the state turns dead.
        enemy.Knock(body, 0.2f, 3);
        Frames(2);
        Assert.Equal(EnemyState.dead, enemy.currentState);
    }

    [Fact]
    public void CyborgChasesInItsBandStaggersAndDies()
    {
        Transform player = Player(-2).transform;
        Cyborg cyborg = Spawn<Cyborg>(5);
        cyborg.chaseRadius = 6;
        cyborg.attackRadius = 1;
        cyborg.gameObject.SetActive(true);
        AILerp lerp = cyborg.GetComponent<AILerp>();
        Animator anim = cyborg.GetComponent<Animator>();
        // With the cyborg at 5, x = 0 gives distance 5, inside chaseRadius 6 and outside
        // attackRadius 1, so it chases; x = 4.5 gives 0.5, inside the attack radius, so search,
        // movement and Walk are all off.
        foreach (float x in new[] { 0f, 4.5f, 0f })
        {
            player.position = new Vector3(x, 0, 0);
            Frames(1);
            bool inBand = x == 0;
            Assert.True(lerp.canSearch == inBand && lerp.canMove == inBand && anim.GetBool("Walk") == inBand);
        }
        Assert.Equal(EnemyState.walk, cyborg.currentState);

        cyborg.currentState = EnemyState.stagger;
        // A 0.1 s knock stops the pathfinder and sets Stagger within one frame, and both have
        // cleared three frames later.
        cyborg.Knock(cyborg.GetComponent<Rigidbody2D>(), 0.1f, 1);
        Frames(1);
        Assert.True(lerp.isStopped && !lerp.canMove && anim.GetBool("Stagger"));
        Frames(3);
        Assert.False(lerp.isStopped || anim.GetBool("Stagger"));

        // After one frame of death the body collider is off and Death is set; the object is still
        // active at 10 frames (1.0 s) and inactive at 11.
        cyborg.currentState = EnemyState.dead;
        Frames(1);
        Assert.False(cyborg.GetComponent<Collider2D>().enabled);
        Assert.True(anim.GetBool("Death"));
        Frames(9);
        Assert.True(cyborg.gameObject.activeSelf);
        Frames(1);
        Assert.False(cyborg.gameObject.activeSelf);
    }

    [Fact]
    public void AwesomoBacksOffOrFollowsFiringAndDies()
    {
        Player(0);
        Awesomo awesomo = Spawn<Awesomo>(10);
        awesomo.chaseRadius = 6;
        awesomo.walkbackRadius = 2;
        awesomo.moveSpeed = 5;
        awesomo.fireRate = 1;
        awesomo.bullet = Make("Bullet", 0, false);
        awesomo.gameObject.SetActive(true);
        AILerp lerp = awesomo.GetComponent<AILerp>();
        Frames(1);
        // At x = 1 it is inside walkbackRadius 2, so in one frame it moves 0.3 away to 1.3 with
        // search off and fires its first shot.
        awesomo.transform.position = new Vector3(1, 0, 0);
        Frames(1);
        Assert.Equal(1.3f, awesomo.transform.position.x, 3);
        Assert.False(lerp.canSearch);
        Assert.Equal(1, Shots());

        // At 4, between walkbackRadius 2 and chaseRadius 6, the pathfinder chases; the second shot
        // appears within the next ten frames, and at 8, outside chaseRadius, search and movement
        // go off.
        awesomo.transform.position = new Vector3(4, 0, 0);
        Frames(1);
        Assert.True(lerp.canSearch && lerp.canMove);
        Assert.Equal(1, Shots());
        Frames(10);
        Assert.Equal(2, Shots());
        awesomo.transform.position = new Vector3(8, 0, 0);
        Frames(1);
        Assert.False(lerp.canSearch || lerp.canMove);

        // The body collider is off after one frame; the object stays active for 12 frames (1.2 s)
        // and is inactive after the 13th.
        awesomo.currentState = EnemyState.dead;
        Frames(1);
        Assert.False(awesomo.GetComponent<Collider2D>().enabled);
        Frames(11);
        Assert.True(awesomo.gameObject.activeSelf);
        Frames(1);
        Assert.False(awesomo.gameObject.activeSelf);
    }

    [Fact]
    public void GargoyleApproachesOrRetreatsFiresUnlessStaggeredAndDies()
    {
        Player(0);
        EnnemyBabyGargoyle gargoyle = Spawn<EnnemyBabyGargoyle>(4);
        gargoyle.chaseRadius = 6;
        gargoyle.walkbackRadius = 2;
        gargoyle.moveSpeed = 5;
        gargoyle.fireRate = 1;
        gargoyle.bullet = Make("Bullet", 0, false);
        gargoyle.ToDestroy = Make("Untagged");
        gargoyle.gameObject.SetActive(true);
        // From 4 toward the player at 0 it closes 1 unit in two frames, which is moveSpeed 5 × 0.2
        // s, and fires once.
        Frames(2);
        Assert.Equal(3f, gargoyle.transform.position.x, 3);
        Assert.Equal(1, Shots());
        gargoyle.transform.position = new Vector3(1, 0, 0);
        Frames(1);
        // At 1, inside walkbackRadius 2, it backs off 0.3 in one frame; held in stagger for the
        // next 11 frames it fires nothing more.
        Assert.Equal(1.3f, gargoyle.transform.position.x, 3);
        gargoyle.currentState = EnemyState.stagger;
        Frames(11);
        Assert.Equal(1, Shots());

        gargoyle.currentState = EnemyState.dead;
        Animator anim = gargoyle.GetComponent<Animator>();
        // Death sets the Death flag only on the fourth frame; at 23 frames the object is active
        // and ToDestroy still exists, and after the 24th both are gone, which Unity's == reports
        // as null.
        Frames(3);
        Assert.False(anim.GetBool("Death"));
        Frames(1);
        Assert.True(anim.GetBool("Death"));
        Frames(19);
        Assert.True(gargoyle.gameObject.activeSelf && gargoyle.ToDestroy != null);
        Frames(1);
        Assert.True(!gargoyle.gameObject.activeSelf && gargoyle.ToDestroy == null);
    }

    [Fact]
    public void BossWalksFiresChangesWalkWithHealthAndDiesIntoHeadAndBlood()
    {
        Player(0);
        Boss boss = Spawn<Boss>(5, 30);
        boss.chaseRadius = 10;
        boss.attackRadius = 2;
        boss.moveSpeed = 2;
        boss.fireRate = 1;
        boss.bullet = Make("Bullet", 0, false);
        boss.head = Make("Head", 0, false);
        boss.blood = Make("Blood", 0, false);
        boss.currentMusic = Make("Untagged");
        boss.gameObject.SetActive(true);
        Frames(2);
        // Starting at 5 with moveSpeed 2, the boss walks 2 × 0.2 s = 0.4 toward the player over
        // two frames, to 4.6, and fires once.
        Assert.Equal(4.6f, boss.transform.position.x, 3);
        Assert.Equal(1, Shots());
        Animator anim = boss.GetComponent<Animator>();
        // Against 30 max health, 20 sets MidLife, and 10 clears it and sets QuarterLife.
        boss.health = 20;
        Frames(1);
        Assert.True(anim.GetBool("MidLife") && !anim.GetBool("QuarterLife"));
        boss.health = 10;
        Frames(1);
        Assert.True(!anim.GetBool("MidLife") && anim.GetBool("QuarterLife"));
        // At 1.5 the boss is inside attackRadius 2 and stays put.
        boss.transform.position = new Vector3(1.5f, 0, 0);
        Frames(1);
        Assert.Equal(1.5f, boss.transform.position.x, 3);

        boss.currentState = EnemyState.dead;
        int shots = Shots();
        // Over the 51 frames after death exactly one sound line is printed, no bullet is added and
        // the music object goes off; two frames later the boss is destroyed, leaving active Head
        // and Blood objects at its last x of 1.5.
        Assert.Equal("FMOD: play event:/InGame/BossVoiceExplosion", Log(() => Frames(51)).Trim());
        Assert.Equal(shots, Shots());
        Assert.False(boss.currentMusic.activeSelf);
        Assert.True(boss != null);
        Frames(2);
        Assert.True(boss == null);
        Assert.Equal(1.5f, GameObject.FindWithTag("Head").transform.position.x, 3);
        Assert.Equal(1.5f, GameObject.FindWithTag("Blood").transform.position.x, 3);
    }

    [Fact]
    public void BossRoomLocksThePlayerInAndStartsTheMusic()
    {
        GameObject wall = Make("Untagged", 0, false);
        GameObject bossObject = Make("Enemy", 0, false);
        GameObject musicObject = Make("Untagged", 0, false);
        MusicBossLvl2 music = musicObject.AddComponent<MusicBossLvl2>();
        // The music component is off while its object is active, so only the room's player entry
        // enables it and starts its event.
        music.enabled = false;
        musicObject.SetActive(true);
        GameObject roomObject = Make("Untagged");
        BossRoom room = roomObject.AddComponent<BossRoom>();
        room.Wall = wall;
        room.Boss = bossObject;
        room.music = music;
        // A Border collider entering changes nothing and prints nothing; only the player turns the
        // wall and boss on.
        Assert.Equal("", Log(() => Enter(roomObject, Make("Border").AddComponent<Collider2D>())));
        Assert.False(wall.activeSelf || bossObject.activeSelf || music.enabled);
        Assert.Contains("FMOD: start event:/Music/BossLvl2", Log(() => Enter(roomObject, Player())));
        Assert.True(wall.activeSelf && bossObject.activeSelf && music.enabled);
        Assert.Contains("FMOD: stop event:/Music/BossLvl2", Log(() => musicObject.SetActive(false)));
    }

    [Fact]
    public void BulletFliesAtThePlayerAndBreaksOnThePlayerOrABorder()
    {
        // The player at (3, 4) is 5 units from bullets at the origin, so moveSpeed 10 gives 10 ×
        // (3/5, 4/5) = (6, 8); the frame lets each bullet aim first.
        Collider2D player = Player();
        player.transform.position = new Vector3(3, 4, 0);
        GameObject prefab = Make("Bullet", 0, false);
        prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<Animator>();
        prefab.AddComponent<Bullet>().moveSpeed = 10;
        GameObject[] shots =
        {
            Object.Instantiate(prefab, Vector3.zero, Quaternion.identity),
            Object.Instantiate(prefab, Vector3.zero, Quaternion.identity)
        };
        Frames(1);
        Rigidbody2D body = shots[0].GetComponent<Rigidbody2D>();
        // An Enemy collider leaves the bullet flying, while the player or a Border stops it and
        // sets Destroy.
        Enter(shots[0], Make("Enemy").AddComponent<Collider2D>());
        Assert.True(body.velocity.x == 6 && body.velocity.y == 8);
        Enter(shots[0], player);
        Enter(shots[1], Make("Border").AddComponent<Collider2D>());
        Assert.True(body.velocity.x == 0 && shots[1].GetComponent<Rigidbody2D>().velocity.y == 0);
        Assert.True(shots[1].GetComponent<Animator>().GetBool("Destroy"));
        // Both shots remain two frames (0.2 s) after breaking and are gone after the third.
        Frames(2);
        Assert.Equal(2, Shots());
        Frames(1);
        Assert.Equal(0, Shots());
    }

    [Fact]
    public void AnimationEventsPlayTheirSoundsWhereTheObjectStands()
    {
        GameObject boss = Make("Untagged", 1);
        boss.AddComponent<BossWalk>();
        boss.AddComponent<Death>();
        string log = Log(() =>
        {
            // Each message calls the animation-event method of that name, which plays its event at
            // the object's position, here x = 1.
            boss.SendMessage("Bosswalk");
            boss.SendMessage("Hit");
            boss.SendMessage("DeathSound");
        });
        Assert.Contains("FMOD: play event:/InGame/BossWalk at (1.00, 0.00, 0.00)", log);
        Assert.Contains("FMOD: play event:/InGame/EnemyHit at (1.00, 0.00, 0.00)", log);
        Assert.Contains("FMOD: play event:/InGame/HeroDeath at (1.00, 0.00, 0.00)", log);
    }
}
