/*
 * Checks single effects one at a time: an AI action's rule for starting and its settings, the
 * camera shakes, the spinning ship, the boat man's animation triggers, the sound manager's three
 * audio sources and the cover box. Each test sets up its scene with Play's helpers, either Level
 * with a number or Game.Launch with a scene name. It then reads component state straight off named
 * objects.
 */
using System.Linq;
using UltimateSurvival.AI;
using UltimateSurvival.AI.Actions;
using UnityEngine;
using Xunit;

public class EffectsTests : Play
{
    [Fact]
    public void FindFoodGoesForFoodOnlyWhenHungry()
    {
        var brain = new GameObject("Boar").AddComponent<AIBrain>();
        var action = new FindFood { m_Points = { new Vector3(1, 0, 0), new Vector3(2, 0, 0) } };
        // A fresh brain is not hungry, so the action refuses to start. The same action accepts
        // once IsHungry is set. A FindFood with no points refuses even when the brain is hungry.
        Assert.False(action.CanActivate(brain));
        brain.Settings.Vitals.IsHungry = true;
        Assert.True(action.CanActivate(brain));
        Assert.False(new FindFood().CanActivate(brain));
        action.OnStart(brain);
        Assert.Equal(8, action.m_Priority);
        Assert.True(action.m_IsInterruptable);
        Assert.Equal(ET.ActionRepeatType.Single, action.m_RepeatType);
        Assert.True(action.Preconditions["Is Hungry"]);
        Assert.True(action.Effects["Next To Food"]);
        // Of the two points at x = 1 and x = 2, OnStart takes the one at x = 1 as its destination.
        Assert.Equal(1, action.m_Destination.x);
    }

    [Fact]
    public void CameraShakesJitterThenSettle()
    {
        Level(1);
        Transform shot = Obj("Shot 3").transform;
        Get<StaticCameraShake>("Shot 3").shakeDuration = 0.5f;
        // With a 0.5 s shake, the shot is still off centre at 0.2 s. By 0.6 s, after the next 0.4
        // s, it is back at x = 0.
        Do("wait 0.2");
        Assert.NotEqual(0, shot.localPosition.x);
        Do("wait 0.4");
        Assert.Equal(0, shot.localPosition.x);
        // The rewards scene is launched with CalledFromAnotherScene set to 2, as in the other
        // rewards-scene tests here.
        CanvasMorpher.CalledFromAnotherScene = 2;
        Game.Launch("RewardsScene");
        Transform camera = Obj("Main Camera").transform;
        Do("\"Main Camera\" SetCameraShake");
        Assert.NotEqual(0, camera.localPosition.x);
        Do("wait 1");
        Assert.Equal(0, camera.localPosition.x);
    }

    [Fact]
    public void TheShipSpinsUntilTouched()
    {
        Level(1);
        Do("wait 0.5");
        Transform ship = Obj("Ship").transform;
        // The z angle has grown during the first half second. After the trigger it holds the same
        // value through another 0.5 s, the ship's audio is muted and the explosion plays.
        Assert.True(ship.eulerAngles.z > 0);
        Do("Ship OnTriggerEnter");
        float stopped = ship.eulerAngles.z;
        Do("wait 0.5");
        Assert.Equal(stopped, ship.eulerAngles.z);
        Assert.True(Get<AudioSource>("Ship").mute);
        Assert.True(Get<ParticleSystem>("BlueExplosion").isPlaying);
    }

    [Fact]
    public void TheBoatManPlaysHisFourAnimations()
    {
        Level(4);
        Do("BoatMan PlayHeadShift", "BoatMan PlayShoot", "BoatMan PlayIdle", "BoatMan PlayLookAway");
        // The first "LookAway" is already in the list before any call. The four calls then append
        // Shift, Shoot, Idle and LookAway in call order.
        Assert.Equal(new[] { "LookAway", "Shift", "Shoot", "Idle", "LookAway" }, Get<Animator>("BoatMan").triggers);
    }

    [Fact]
    public void SoundManagerLoopsPlaysOnceAndMutes()
    {
        CanvasMorpher.CalledFromAnotherScene = 2;
        Game.Launch("RewardsScene");
        SoundManager sound = SoundManager.Instance;
        Do("SoundManager ButtonCall", "SoundManager BlingCall", "SoundManager MuteBack true", "SoundManager MuteFront true");
        // Both one-shots go to Frontend in call order. PlayLooped then unmutes Backend even though
        // MuteBack had just muted it.
        Assert.Equal(new[] { "Button", "Bling" }, sound.Frontend.oneShots.Select(c => c.name));
        Assert.True(sound.Backend.mute);
        Assert.True(sound.Frontend.mute);
        sound.PlayLooped(sound.Gameplay);
        Assert.False(sound.Backend.mute);
        Assert.True(sound.Backend.isPlaying);
        Assert.Equal("Gameplay", sound.Backend.clip.name);
        sound.PlayOnceSecondSource(sound.Blast);
        // PlayOnceSecondSource plays exactly one clip, on SecondFrontend rather than Frontend.
        Assert.Equal("Blast", sound.SecondFrontend.oneShots.Single().name);
    }

    [Fact]
    public void TheCoverBoxReopens()
    {
        CanvasMorpher.CalledFromAnotherScene = 2;
        Game.Launch("RewardsScene");
        Obj("Box").SetActive(false);
        // The box is hidden first, so the assert shows that OpenBox itself makes it visible again.
        Do("CoverFireBox OpenBox");
        Assert.True(Shown("Box"));
    }
}
